/*
 * Remove-ads purchase button built on SDKComponent. Start destroys it when the saved
 * "removeAdsStr" flag is already 1. Click starts a billing request through SDKManager and logs an
 * analytics event. BuySucceeded, overriding the base callback, turns off interstitials, saves the
 * flag and removes the button.
 */
using UnityEngine;

public class RemoveAdBilling : SDKComponent
{
	// Use this for initialization
	void Start () 
	{
	        if(PlayerPrefs.GetInt("removeAdsStr", 0) == 1)
	        {
	                Destroy(gameObject);
	        }
	}

        void Click()
        {
                SDKManager.Instance().BillItem(this, "8ads_1.99");
				GoogleAnalyticsV4.instance.LogEvent("PressRemoveADsBtn", Application.loadedLevelName, "money", 0);
        }

        public override void BuySucceeded()
        {
                base.BuySucceeded();

                SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();

                // The same key MyGameManager.removeAdsStr names, so Start on a later run sees it
                // and destroys the button.
                PlayerPrefs.SetInt("removeAdsStr", 1);

                Destroy(gameObject);
        }
}
