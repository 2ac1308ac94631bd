using UnityEngine;

public class HydraulicArm_2 : MonoBehaviour {
	public Transform craneJib;
	private Transform mTransform;
	// Use this for initialization
	void Awake () {
		mTransform = gameObject.transform;
	}
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		// Copies the jib's local angles every frame; position is untouched.
		mTransform.localEulerAngles = craneJib.localEulerAngles;	
	}
}
