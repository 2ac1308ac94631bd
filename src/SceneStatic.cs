using UnityEngine;

public class SceneStatic : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Combines static children under this object once at start, so they must not be moved
		// afterwards.
		StaticBatchingUtility.Combine(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
