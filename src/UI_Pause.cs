/*
 * Pause panel. Awake freezes play and input the same way the lose and win panels do. Leaving the
 * pause restores the joystick colour, touch input and a time scale of 1, then destroys the panel.
 * PressContinueBtn does this at once, while Hide first tweens the panel out. The remaining buttons
 * forward to the game manager.
 */
using UnityEngine;
using Holoville.HOTween;

public class UI_Pause : MonoBehaviour {
	public GameObject itemObj;
	public GameObject star;
	public BoxCollider bg;
	void Awake() {
		EasyJoystick.instance.areaColor = Color.gray;
		EasyJoystick.instance.touchColor = Color.gray;
		EasyTouch.SetEnabled(false);
		if(TimeManager.scale != 0) {
			TimeManager.scale = 0;
		}
		transform.position = new Vector3(0,300,-6);
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ShowStar() {
		// Runs two endless tweens on the star: its scale goes to half and back every 1.5 s, and it
		// turns a further 180 degrees every 2 s. Both use time-scale-independent updates.
		HOTween.To(star.transform,1.5f,new TweenParms().Prop("localScale",Vector3.one*0.5f).UpdateType(UpdateType.TimeScaleIndependentUpdate).Loops(-1,LoopType.YoyoInverse));
		HOTween.To(star.transform,2,new TweenParms().Prop("localRotation",new Vector3(0,0,180)).Loops(-1,LoopType.Incremental).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.Linear));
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

	void PressContinueBtn(tk2dUIItem item) {
		// Input is restored here without the slide-out tween, and unlike HideComplete this leaves
		// SliderTouchIsActive unchanged.
		UI_Game.instance.ToogleJoystick(true);
		EasyJoystick.instance.areaColor = Color.white;
		EasyJoystick.instance.touchColor = Color.white;
		EasyTouch.SetEnabled(true);
		item.enabled = false;
		Debug.Log("PressContinueBtn");
		if(TimeManager.scale != 1) {
			TimeManager.scale = 1;
		}
		Destroy(gameObject);
	}

	void Show() {

		// Slides the item group to x = -4.3 over 0.5 s, independent of the time scale.
		HOTween.To(itemObj.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(-4.3f,0,-0.5f)).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}

	void Hide() {
	

		// The panel slides out first; time, touch and the joystick come back only in HideComplete,
		// once the tween has finished.
		HOTween.To(itemObj.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(-9.5f,0,-0.5f)).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(HideComplete));
	}

	void HideComplete() {
		UI_Game.instance.ToogleJoystick(true);
		EasyJoystick.instance.areaColor = Color.white;
		EasyJoystick.instance.touchColor = Color.white;
		EasyTouch.SetEnabled(true);
		if(TimeManager.scale != 1) {
			TimeManager.scale = 1;
		}
		MyGameManager.GetInstance().SliderTouchIsActive =true;
		Destroy(gameObject);
	}

}
