/*
 * Lose panel. On Awake it greys out and disables joystick and touch input, sets TimeManager.scale
 * to zero, places itself, and shows an interstitial ad. Its buttons forward social, ad and
 * navigation actions to the game manager.
 */
using UnityEngine;

public class UI_Lose : MonoBehaviour {
	public BoxCollider bg;
	void Awake() {

		EasyJoystick.instance.areaColor = Color.gray;
		EasyJoystick.instance.touchColor = Color.gray;
		EasyTouch.SetEnabled(false);
		if(TimeManager.scale != 0) {
			TimeManager.scale = 0;
		}
		transform.position = new Vector3(0,300,-6);
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
	}
	// Use this for initialization
	void Start () {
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

	void PressReStartBtn(tk2dUIItem item) {
		// The pressed item is disabled before the scene change starts, and the other navigation
		// handlers follow the same order.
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
}
