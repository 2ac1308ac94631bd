/*
 * Loading screen. Start resets the time scale and game data, caps the current level, and schedules
 * an asynchronous load of the scene named by the game manager one second later, while a spinner
 * rotates. The dot methods form a self-repeating chain through Invoke that shows zero to six dots
 * half a second apart, though Start does not begin that chain.
 */
using UnityEngine;
using Holoville.HOTween;

public class UI_Load : MonoBehaviour {
	public GameObject[] dots;
	public GameObject obj;
	// Use this for initialization
	void Start () {
		TimeManager.scale = 1; 
		MyGameManager.GetInstance().ResetGameData();
		// Levels above 24 are capped at 24, so advancing past the last level loads it again.
		if(MyGameManager.GetInstance().curLevel >= 24) {
			MyGameManager.GetInstance().curLevel = 24;
		}

		// Invoke finds the method by its string name, so renaming Load without updating this
		// string stops the call.
		Invoke("Load",1);
		// Each 0.2 s loop adds -180 degrees to the current rotation with linear easing. This gives
		// an endless steady spin of 900 degrees per second that ignores the time scale.
		HOTween.To(obj.transform,0.2f,new TweenParms().Prop("localRotation",new Vector3(0,0,-180),true).Loops(-1,LoopType.Incremental).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.Linear));
		if(PlayerPrefs.HasKey("showAd")) {
			
		}
	}

	void Load() {
		Application.LoadLevelAsync(MyGameManager.GetInstance().loadingSceneName);
	}
	
	/// <summary>
	/// Each step sets dots 0 to 5, so dots needs at least six entries. ShowSixDot schedules
	/// ShowZeroDot again, making a 3.5 s cycle of seven states.
	/// </summary>
	void ShowZeroDot() {
		dots[0].transform.localScale = Vector3.zero;
		dots[1].transform.localScale = Vector3.zero;
		dots[2].transform.localScale = Vector3.zero;
		dots[3].transform.localScale = Vector3.zero;
		dots[4].transform.localScale = Vector3.zero;
		dots[5].transform.localScale = Vector3.zero;
		Invoke("ShowOneDot",0.5f);
	}
	
	void ShowOneDot() {
		dots[0].transform.localScale = Vector3.one;
		dots[1].transform.localScale = Vector3.zero;
		dots[2].transform.localScale = Vector3.zero;
		dots[3].transform.localScale = Vector3.zero;
		dots[4].transform.localScale = Vector3.zero;
		dots[5].transform.localScale = Vector3.zero;
		Invoke("ShowTwoDot",0.5f);
	}
	
	void ShowTwoDot() {
		dots[0].transform.localScale = Vector3.one;
		dots[1].transform.localScale = Vector3.one;
		dots[2].transform.localScale = Vector3.zero;
		dots[3].transform.localScale = Vector3.zero;
		dots[4].transform.localScale = Vector3.zero;
		dots[5].transform.localScale = Vector3.zero;
		Invoke("ShowThreeDot",0.5f);
	}
	
	void ShowThreeDot() {
		dots[0].transform.localScale = Vector3.one;
		dots[1].transform.localScale = Vector3.one;
		dots[2].transform.localScale = Vector3.one;
		dots[3].transform.localScale = Vector3.zero;
		dots[4].transform.localScale = Vector3.zero;
		dots[5].transform.localScale = Vector3.zero;
		Invoke("ShowFourDot",0.5f);
	}
	
	void ShowFourDot() {
		dots[0].transform.localScale = Vector3.one;
		dots[1].transform.localScale = Vector3.one;
		dots[2].transform.localScale = Vector3.one;
		dots[3].transform.localScale = Vector3.one;
		dots[4].transform.localScale = Vector3.zero;
		dots[5].transform.localScale = Vector3.zero;
		Invoke("ShowFiveDot",0.5f);
	}
	
	void ShowFiveDot() {
		dots[0].transform.localScale = Vector3.one;
		dots[1].transform.localScale = Vector3.one;
		dots[2].transform.localScale = Vector3.one;
		dots[3].transform.localScale = Vector3.one;
		dots[4].transform.localScale = Vector3.one;
		dots[5].transform.localScale = Vector3.zero;
		Invoke("ShowSixDot",0.5f);
	}
	
	void ShowSixDot() {
		dots[0].transform.localScale = Vector3.one;
		dots[1].transform.localScale = Vector3.one;
		dots[2].transform.localScale = Vector3.one;
		dots[3].transform.localScale = Vector3.one;
		dots[4].transform.localScale = Vector3.one;
		dots[5].transform.localScale = Vector3.one;
		Invoke("ShowZeroDot",0.5f);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
