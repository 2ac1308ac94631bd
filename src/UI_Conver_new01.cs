using UnityEngine;

/// <summary>
/// Its button handlers have empty bodies, so pressing them does nothing.
/// </summary>
public class UI_Conver_new01 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void PressSoundBtn() {
	}

	void PressMusicBtn() {
	}

	void PressStartBtn() {
	}
}
