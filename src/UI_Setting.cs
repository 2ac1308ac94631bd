/*
 * Settings panel whose toggles mirror the game manager's sound and music flags. Awake copies the
 * flags into the buttons, and each press writes the new state back.
 */
using UnityEngine;

public class UI_Setting : MonoBehaviour {
	public tk2dUIToggleButton soundBtn;
	public tk2dUIToggleButton musicBtn;
	public GameObject musicXieGang;
	public GameObject soundXieGang;
	// Use this for initialization
	void Awake () {
		soundBtn.IsOn = MyGameManager.GetInstance().IsSoundOn;
		musicBtn.IsOn = MyGameManager.GetInstance().IsBgmOn;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void PressSoundBtn(tk2dUIToggleButton item) {
		Debug.Log(item.IsOn);
		MyGameManager.GetInstance().IsSoundOn = item.IsOn;
	}

	void PressMusicBtn(tk2dUIToggleButton item) {
		Debug.Log(item.IsOn);
		MyGameManager.GetInstance().IsBgmOn = item.IsOn;
		// Turning music on starts the main menu track, and turning it off stops the background
		// music.
		if (item.IsOn) {
			MySoundManager.GetInstance().PlayBgm(MySoundManager.BgmType.MainmenuBgm); 
				} else {
			MySoundManager.GetInstance().StopBgm();
		}
	}

}
