using UnityEngine;

public class HydraulicArm_1 : MonoBehaviour {
	public Transform hydraulicArm_1Pos;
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
		// Follows the anchor's world position every frame; rotation is left alone.
		mTransform.position = hydraulicArm_1Pos.position;
	}
}
