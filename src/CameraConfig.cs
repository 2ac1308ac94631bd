/*
 * Sets the attached camera to a fixed width-to-height ratio once at start.
 */
using UnityEngine;

public class CameraConfig : MonoBehaviour {

	void Start () {
		GetComponent<Camera>().aspect=1.6666f;
	}

	void Update () {
	}
}
