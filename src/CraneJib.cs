/*
 * While active, turns this transform about its local X axis at speed times dir degrees per second
 * and clamps the angle between minRotation_x and maxRotation_x.
 */
using UnityEngine;

public class CraneJib : MonoBehaviour {
	public float speed = 1.0f;
	public float maxRotation_x = 10.0f;
	public float minRotation_x;
	public int dir = -1;
	public bool isActive;
	private Transform mTransform;
	private GameObject car;
	public bool isMax;
	// Use this for initialization
	void Start () {
		mTransform = gameObject.transform;
		car = GameObject.FindGameObjectWithTag ("Car");
	}
	
	// Update is called once per frame
	void Update () {
		if (isActive) {
			mTransform.Rotate (Vector3.right * speed * Time.deltaTime * dir);
			float angleX = mTransform.localEulerAngles.x;
			// Unity reports X in the range 0 to 360, so 180 or more is remapped to a negative
			// angle; 350 becomes -10, which then clamps to a minRotation_x of 0.
			if (mTransform.localEulerAngles.x >= 180) {
				angleX = mTransform.localEulerAngles.x - 360;
			}
			mTransform.localEulerAngles = new Vector3 (Mathf.Clamp (angleX, minRotation_x, maxRotation_x), 0, 0);
			mTransform.localEulerAngles = new Vector3(mTransform.localEulerAngles.x, 0, 0);
		}
	}
}
