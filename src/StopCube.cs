/*
 * A trigger zone that remembers the rigidbody of the last CarBox-tagged collider to enter. It adds
 * one fixed time step on each stay callback and resets the timer when one leaves.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {

	public float time;
	public GameObject hitObject;

	// Use this for initialization
	void Awake () {
			
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "CarBox")
			hitObject = other.attachedRigidbody.gameObject;
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "CarBox")
			time += Time.fixedDeltaTime;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "CarBox")
			time = 0;
	}
	
}
