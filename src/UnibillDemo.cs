/*
 * Keeps one persistent object that wires the Unibiller purchase and download events to logging and
 * to SDKManager, then starts Unibiller. Start does all the setup, and the handlers run only when
 * Unibiller raises events.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Unibill;
using Unibill.Impl;
using System.IO;
using System.Collections.Generic;

[AddComponentMenu("Unibill/UnibillDemo")]
public class UnibillDemo : MonoBehaviour
{
    static UnibillDemo instance = null;
    public static UnibillDemo Instance
    {
        get
        {
            return instance;
        }
    }

    void Start()
    {
        // Unity's object-to-bool test treats a destroyed earlier instance as absent, so a new
        // object would take over in that case.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Without the inventory resource, the object is deactivated before any handler is
            // attached or Initialise is called.
            if (Resources.Load("unibillInventory.json") == null)
            {
                UnityEngine.Debug.LogError("You must define your purchasable inventory within the inventory editor!");
                gameObject.SetActive(false);
                return;
            }
            // Handlers are attached before Initialise so that events raised during initialisation
            // reach them.
            Unibiller.onBillerReady += onBillerReady;
            Unibiller.onTransactionsRestored += onTransactionsRestored;
            Unibiller.onPurchaseCancelled += onCancelled;
            Unibiller.onPurchaseFailed += onFailed;
            Unibiller.onPurchaseCompleteEvent += onPurchased;
            Unibiller.onPurchaseDeferred += onDeferred;
            // Download progress and download failures are only logged.
            Unibiller.onDownloadProgressedEvent += (item, progress) =>
            {
                print(item + " " + progress);
            };
            Unibiller.onDownloadFailedEvent += (arg1, arg2) =>
            {
                UnityEngine.Debug.LogError(arg2);
            };
            Unibiller.onDownloadCompletedEventString += (obj, dir) =>
            {
                print("Completed download: " + obj);
                // List files in the download dir.
                var directoryInfo = new DirectoryInfo(dir);
                foreach (var fileInfo in directoryInfo.GetFiles())
                {
                    print(fileInfo.Name);
                    // If its a text file smaller than 10K, dump it to the log as a sample.
                    if (fileInfo.Name.EndsWith("txt") && fileInfo.Length < 10000)
                    {
                        print(Unibill.Impl.Util.ReadAllText(fileInfo.FullName));
                    }
                }
            };
            Unibiller.Initialise();
        }

    }

    void onBillerReady(UnibillState state)
    {
        UnityEngine.Debug.Log("onBillerReady:" + state);
        // From here, you are free to call any of the unibill methods.
    }

    void onTransactionsRestored(bool success)
    {
        UnityEngine.Debug.Log("Transactions restored.");
        // The restore result is passed on to SDKManager as it is, whether or not it succeeded.
        SDKManager.Instance().onTransactionsRestoredEvent(success);
    }

    void onPurchased(PurchaseEvent e)
    {
        // SDKManager is notified before anything is logged.
        SDKManager.Instance().OnBuy();

        UnityEngine.Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        UnityEngine.Debug.Log("Receipt: " + e.Receipt);

        UnityEngine.Debug.Log(string.Format("{0} has now been purchased {1} times.",
            e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

    }

    /// <summary>
    /// Cancelled, deferred and failed purchases are only logged, with no call to SDKManager.
    /// </summary>
    void onCancelled(PurchasableItem item)
    {
        UnityEngine.Debug.Log("Purchase cancelled: " + item.Id);
    }

    void onDeferred(PurchasableItem item)
    {
        UnityEngine.Debug.Log("Purchase deferred blud: " + item.Id);
    }

    void onFailed(PurchasableItem item)
    {
        UnityEngine.Debug.Log("Purchase failed: " + item.Id);
    }
}
