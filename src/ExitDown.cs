/*
 * When Escape is pressed outside the Loading and ingame scenes, shows an interstitial ad and
 * spawns the ExitGame prefab.
 */
using UnityEngine;
public class ExitDown : MonoBehaviour
{
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (Application.loadedLevelName == "Loading" || Application.loadedLevelName == "ingame") {
								return;
						}
						// The name check stops repeated presses from stacking dialogs.
						if (GameObject.Find ("ExitGame") == null) {
								SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
								(Instantiate (Resources.Load ("ExitGame")) as GameObject).name = "ExitGame";
						}
				}
		}
}
