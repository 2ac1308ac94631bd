using UnityEngine;

/// <summary>
/// Only caches its own transform; nothing runs per frame.
/// </summary>
public class CubeTest : MonoBehaviour {
	private Transform mTransform;
	// Use this for initialization
	void Start () {
		mTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
