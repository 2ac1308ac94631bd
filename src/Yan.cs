using UnityEngine;

public class Yan : MonoBehaviour {
	public ParticleSystem yan;
	public Car car;
	// Use this for initialization
	void Start () {
		// Fixed emission of 20 particles per second.
		yan.emissionRate = 20;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {
	}
}
