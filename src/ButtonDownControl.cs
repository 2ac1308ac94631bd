/*
 * Each frame, eases a local Euler rotation toward the pressed or released pose, chosen by
 * buttonDownFlag, and applies it to the transform.
 */
using UnityEngine;

public class ButtonDownControl : MonoBehaviour {
	public bool buttonDownFlag;
	public Vector3 btnDownRotation;
	public Vector3 btnNormalRotation;
	public Vector3 currentRotation;
	public float downRotationSpeed = 8.0f;
	public float UpRotationSpeed = 8.0f;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		Fresh ();
	}

	private void Fresh (){
		if (buttonDownFlag) {
			// MoveTowards caps each step, so at speed 8 and a deltaTime of 0.02 the vector moves
			// at most 0.16 per frame and never overshoots.
			currentRotation = Vector3.MoveTowards (currentRotation, btnDownRotation, downRotationSpeed * Time.deltaTime);
		} else {
			currentRotation = Vector3.MoveTowards (currentRotation, btnNormalRotation, UpRotationSpeed * Time.deltaTime);
		}
		transform.localRotation = Quaternion.Euler (currentRotation);
	}
}
