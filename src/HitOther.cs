/*
 * Logs a fixed message for every collision this object enters.
 */
using UnityEngine;

public class HitOther : MonoBehaviour {
	public AudioSource hitSound;

	void OnCollisionEnter (Collision collision){
		Debug.Log ("lose");
	}
}
