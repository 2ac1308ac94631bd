// Stand-in for the Unibill in-app purchase package (not here): there is no store and no network.
// Initialise reports a critical error (no billing service), nothing is ever bought, and the
// events are there for the game to attach to.
using System;
using System.IO;
using UnityEngine;

namespace Unibill
{
	public enum UnibillState
	{
		CRITICAL_ERROR
	}

	public class PurchasableItem
	{
		public string Id;
		public string name;
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;
		public string Receipt;
	}

	public static class Unibiller
	{
		public static event Action<UnibillState> onBillerReady;
		public static event Action<bool> onTransactionsRestored;
		public static event Action<PurchasableItem> onPurchaseCancelled;
		public static event Action<PurchasableItem> onPurchaseFailed;
		public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
		public static event Action<PurchasableItem> onPurchaseDeferred;
		public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
		public static event Action<PurchasableItem, string> onDownloadFailedEvent;
		public static event Action<PurchasableItem, string> onDownloadCompletedEventString;

		static Unibiller()
		{
			EngineHost.Resetting += () =>
			{
				onBillerReady = null;
				onTransactionsRestored = null;
				onPurchaseCancelled = null;
				onPurchaseFailed = null;
				onPurchaseCompleteEvent = null;
				onPurchaseDeferred = null;
				onDownloadProgressedEvent = null;
				onDownloadFailedEvent = null;
				onDownloadCompletedEventString = null;
			};
		}

		/// <summary>No billing service can be reached here, so the biller is never ready to sell.</summary>
		public static void Initialise()
		{
			if (onBillerReady != null)
				onBillerReady(UnibillState.CRITICAL_ERROR);
		}

		/// <summary>Nothing is ever bought here.</summary>
		public static int GetPurchaseCount(PurchasableItem item)
		{
			return 0;
		}
	}
}

namespace Unibill.Impl
{
	public static class Util
	{
		/// <summary>The file's text, null when there is no such file.</summary>
		public static string ReadAllText(string path)
		{
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}
	}
}
