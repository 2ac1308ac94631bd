using UnityEngine;

public class ConnectingShaft_2 : MonoBehaviour {
	public GameObject aa;
	public GameObject bb;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// Copies only position each frame; aa keeps its own rotation and scale.
		aa.transform.position = bb.transform.position;
	}
}
