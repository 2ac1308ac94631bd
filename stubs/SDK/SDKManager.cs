// Stand-in for the publisher's ads and billing SDK (not here): no ads, no store, no network. It
// counts the interstitials asked for and answers every purchase unpaid, unless a test has set
// SimulatePurchaseSuccess, in which case the purchase completes at once through OnBuy.
using UnityEngine;

public class SDKManager
{
	public enum InterstitialAdsType
	{
		InterstitialHouseAd
	}

	/// <summary>Host-facing: only a test sets this, to make the next purchases succeed.</summary>
	public static bool SimulatePurchaseSuccess;

	static SDKManager instance;

	/// <summary>Interstitials the game asked to show while they were allowed.</summary>
	public int interstitialsShown;
	/// <summary>Set once the game closes interstitials for good (ads removed).</summary>
	public bool interstitialsClosed;
	/// <summary>The item last asked for.</summary>
	public string lastBillItem;
	SDKComponent buyer;

	static SDKManager()
	{
		EngineHost.Resetting += () =>
		{
			instance = null;
			SimulatePurchaseSuccess = false;
		};
	}

	public static SDKManager Instance()
	{
		if (instance == null)
			instance = new SDKManager();
		return instance;
	}

	public void ShowInterstitialAds(InterstitialAdsType type)
	{
		if (!interstitialsClosed)
			interstitialsShown++;
	}

	public void CloseAdMobeInterstitialAllTheTime()
	{
		interstitialsClosed = true;
	}

	/// <summary>Asks the store for itemId on behalf of component; unpaid, it fails.</summary>
	public void BillItem(SDKComponent component, string itemId)
	{
		lastBillItem = itemId;
		buyer = component;
		if (SimulatePurchaseSuccess)
			OnBuy();
		else
			buyer = null;
	}

	/// <summary>The store reports the pending purchase paid: the component that asked is told.</summary>
	public void OnBuy()
	{
		SDKComponent component = buyer;
		buyer = null;
		if (component != null)
			component.BuySucceeded();
	}

	public void onTransactionsRestoredEvent(bool success)
	{
	}
}
