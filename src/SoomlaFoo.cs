/*
 * Initializes the Soomla store with the product IDs set in the Inspector and subscribes to store
 * events. Purchase callbacks compare the item ID against fixed slots of purchaseIDs. Slot 0 sets
 * the persisted ad-removal flag that MainMenuUI reads, and slot 1 sends a message to the
 * StoreDialgue object. Each event is also logged to the console and appended to eventLog.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
public class SoomlaFoo : MonoBehaviour
{
    /// <summary>
    /// Order matters: index 0 must be the ad-removal product and index 1 the store-dialog product,
    /// and SoomlaTest builds goods in this same order.
    /// </summary>
    public string[] purchaseIDs;
    private string eventLog = "<nothing>";
    
    void Start()
    {
        Debug.Log("Initialize Soomla Foo Purchase Items No-" + purchaseIDs.Length);
        SoomlaStore.Initialize(new Soomla.SoomlaTest(purchaseIDs));
        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
        
    }

    public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);
        eventLog += "OnMarketPurchaseStarted: " + pvi.ItemId;
    }

    public void OnItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
        eventLog += "OnItemPurchaseStarted: " + pvi.ItemId;
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string item, Dictionary<string, string> parameters)
    {
        Debug.Log("OnMarketPurchase: " + pvi.ItemId);
        // If the ID is not slot 0, the next check reads purchaseIDs[1], so the array needs at
        // least two entries.
        if (pvi.ItemId == purchaseIDs[0])
        {
            remove_ads();
            Debug.Log("Test Purchased Successfully !");
        }
        else if (pvi.ItemId == purchaseIDs[1])
        {
            // StoreDialgue must be active in the scene, since Find cannot see inactive objects.
            GameObject.Find("StoreDialgue").SendMessage("onsuccessFulBuyfromSoomla");
            Debug.Log("Test Purchased Successfully !");
        }

        eventLog += "OnMarketPurchase: " + pvi.ItemId;
    }

    public void OnItemPurchased(PurchasableVirtualItem pvi, string item)
    {
        Debug.Log("OnItemPurchased: " + pvi.ItemId);
        if (pvi.ItemId == purchaseIDs[1])
        {
            GameObject.Find("StoreDialgue").SendMessage("onsuccessFulBuyfromSoomla");
            Debug.Log("Test Purchased Successfully !");
        }

        eventLog += "OnItemPurchased: " + pvi.ItemId;
    }


    public void OnStoreControllerInitialized()
    {
        Debug.Log("OnStoreControllerInitialized");
        eventLog += "OnStoreControllerInitialized";
    }

    public void OnUnexpectedErrorInStore(string err)
    {


        Debug.Log("OnUnexpectedErrorInStore" + err);

        eventLog += "OnUnexpectedErrorInStore" + err;
    }

    public void remove_ads()
    {
        // The guard means repeated purchase events hide the banner and write the flag only once.
        if (!PlayerPrefsX.GetBool("cts_unlock_remove_ads"))
        {
            ConsoliAds.Instance.HideBanner();
            PlayerPrefsX.SetBool("cts_unlock_remove_ads", true);
        }
    }
}
