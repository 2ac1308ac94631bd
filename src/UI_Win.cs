/*
 * Win panel. Awake freezes play and input, stops the helicopter rotor sound, and scores the level
 * by the time remaining. Start records the best star count and the unlocked level in PlayerPrefs,
 * then runs a chain of star tweens. Their completions lead to the rate-me dialog, and its callback
 * shows the menu buttons. Next level, restart, level select and main menu hand off to the game
 * manager.
 */
using UnityEngine;
using Holoville.HOTween;

public class UI_Win : MonoBehaviour {
	public BoxCollider bg;
	public GameObject itemsObj;
	public GameObject[] stars;
	int gainStarNum = 0;
	void Awake() {
		UITween.SetTweenHide("winOverButton");
		UI_Game.instance.helicopter.airscrewAudio.Stop();
		EasyJoystick.instance.areaColor = Color.gray;
		EasyJoystick.instance.touchColor = Color.gray;
		EasyTouch.SetEnabled(false);
		if(TimeManager.scale != 0) {
			TimeManager.scale = 0;
		}
		transform.position = new Vector3(0,300,-6);
		// Stars come from remaining time divided by total time: 0.8 or more gives 3, 0.5 up to 0.8
		// gives 2, and below 0.5 gives 1. Example: 45 s left of 60 s is 0.75, so 2 stars. Both
		// values are cast to float so the ratio keeps its fraction.
		if((float)MyGameManager.GetInstance().residueGameTime/(float)MyGameManager.GetInstance().allGameTime >= 0.8f) {
			MyGameManager.GetInstance().curLevelGainStarNum = 3;
		}
		else if((float)MyGameManager.GetInstance().residueGameTime/(float)MyGameManager.GetInstance().allGameTime <= 0.8f&&(float)MyGameManager.GetInstance().residueGameTime/(float)MyGameManager.GetInstance().allGameTime >= 0.5f) {
			MyGameManager.GetInstance().curLevelGainStarNum = 2;
		}
		else {
						MyGameManager.GetInstance().curLevelGainStarNum = 1;
		} 

		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
	}

	void Start () {
		UI_Game.instance.ToogleJoystick(false);
		// The best star count for each level is stored under levelGainStar plus the level number
		// and is only ever raised, so a replay with fewer stars keeps the record.
		int pastGotStarNum = PlayerPrefs.GetInt("levelGainStar" + MyGameManager.GetInstance().curLevel,0);
		if(MyGameManager.GetInstance().curLevelGainStarNum > pastGotStarNum) {
			PlayerPrefs.SetInt("levelGainStar" + MyGameManager.GetInstance().curLevel,MyGameManager.GetInstance().curLevelGainStarNum);
		}

		ShowFirstStar();
		// The unlocked-level counter grows by one when the current level is at or beyond it.
		// Example: stored 3 and level 3 writes 4, while replaying level 1 changes nothing.
		int pastGotLevel = PlayerPrefs.GetInt("level",0);
		if(MyGameManager.GetInstance().curLevel >= pastGotLevel) {
			PlayerPrefs.SetInt("level",pastGotLevel+1);
		}
		if(PlayerPrefs.HasKey("showAd")) {
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void PressFbBtn() {
		   MyGameManager.GetInstance().PressFbBtn();
	}
	
	void PressTtBtn() {
		   MyGameManager.GetInstance().PressTtBtn();
	}
	
	void PressMoreGamesBtn() {
		   MyGameManager.GetInstance().PressMoreGamesBtn();
	}
	
	void PressRemoveAdsBtn() {
		   MyGameManager.GetInstance().PressRemoveAdsBtn();
	}

	void PressNextLevelBtn(tk2dUIItem item) {
		item.enabled = false;
		Debug.Log("PressNextLevelBtn");
		// curLevel is increased before loading, and the loading screen caps it at 24.
		MyGameManager.GetInstance().curLevel ++;
		MyGameManager.GetInstance().GotoLoadingScene();
		bg.center = new Vector3(0,0,-2);
	}

	void PressReStartBtn(tk2dUIItem item) {
		item.enabled = false;
		Debug.Log("PressReStartBtn");
		MyGameManager.GetInstance().GotoLoadingScene();
		bg.center = new Vector3(0,0,-2);
	}

	void PressSelectLevelBtn(tk2dUIItem item) {
		item.enabled = false;
		Debug.Log("PressSelectLevelBtn");
		MyGameManager.GetInstance().GotoLoadingLevelSelect();
		bg.center = new Vector3(0,0,-2);
	}

	void PressMainmenuBtn(tk2dUIItem item) {
		item.enabled = false;
		MyGameManager.GetInstance().GotoLoadingConver();
		bg.center = new Vector3(0,0,-2);
	}
	void ShowTween() {
	}

	void ShowGainStar(int num) {
	}

	void ShowFirstStar() {
		// All three stars start hidden. The first always grows in, since every result earns at
		// least one star.
		stars[0].transform.localScale = Vector3.zero;
		stars[1].transform.localScale = Vector3.zero;
		stars[2].transform.localScale = Vector3.zero;
		HOTween.To(stars[0].transform,0.3f,new TweenParms().Prop("localScale",Vector3.one).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ShowSecendStar));
		AudioController.Play("showStar");
	}

	void ShowSecendStar() {
		// A star that was not earned is skipped by calling the next step directly, so the chain
		// always reaches ShowRatemeDialog.
		if(MyGameManager.GetInstance().curLevelGainStarNum >= 2) {
			HOTween.To(stars[1].transform,0.3f,new TweenParms().Prop("localScale",Vector3.one).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ShowThirdStar));	
			AudioController.Play("showStar");

		}
		else {
			ShowThirdStar();
		}
	}

	void ShowThirdStar() {
		if(MyGameManager.GetInstance().curLevelGainStarNum >= 3) {
			HOTween.To(stars[2].transform,0.3f,new TweenParms().Prop("localScale",Vector3.one).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(ShowRatemeDialog));	
			AudioController.Play("showStar");

		}
		else {
			ShowRatemeDialog();
		}
	}

	public void ShowRatemeDialog() {
		// The menu buttons appear only when CompleteLevel invokes this callback.
		RatemeLevelHandler.GetInstance().CompleteLevel(MyGameManager.GetInstance().curLevel.ToString(),()=>
	{
			ShowWinMenuButtons();
		
	});
	}

	public void ShowWinMenuButtons() {
		UITween.ShowTween("winOverButton");
	}
}
