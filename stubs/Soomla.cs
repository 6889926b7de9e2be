// Plain stand-in for the Soomla store (billing): it keeps the goods it is set up with, and its market
// answers unpaid: BuyItem raises OnMarketPurchaseStarted, then OnUnexpectedErrorInStore, and nothing is
// bought. Only a test's own call to SoomlaStore.PayNextPurchase makes the market pay, once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
        VirtualGood[] GetGoods();
    }

    public class VirtualCurrency { }
    public class VirtualCurrencyPack { }
    public class VirtualCategory { }

    public class MarketItem
    {
        public enum Consumable { NONCONSUMABLE, CONSUMABLE, SUBSCRIPTION }

        public readonly double Price;

        /// <summary>
        /// The productId and consumable arguments are dropped and only Price is kept, whereas
        /// Soomla's MarketItem keeps its ProductId as well.
        /// </summary>
        public MarketItem(string productId, Consumable consumable, double price) { Price = price; }
    }

    public class PurchaseWithMarket
    {
        public readonly MarketItem MarketItem;
        public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
    }

    public class PurchasableVirtualItem
    {
        public readonly string ItemId;
        public readonly PurchaseWithMarket PurchaseType;

        /// <summary>
        /// The name and description arguments are dropped here, while Soomla's virtual items keep
        /// them.
        /// </summary>
        public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
        {
            ItemId = itemId;
            PurchaseType = purchaseType;
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted, OnItemPurchaseStarted;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<string> OnUnexpectedErrorInStore;
    }

    public static class SoomlaStore
    {
        internal static VirtualGood[] goods = new VirtualGood[0];
        internal static bool pays;

        public static void Initialize(IStoreAssets storeAssets) { goods = storeAssets.GetGoods(); }

        /// <summary>For a test's own call only: the market pays for the next purchase.</summary>
        public static void PayNextPurchase() { pays = true; }

        internal static void Reset()
        {
            goods = new VirtualGood[0];
            pays = false;
            StoreEvents.OnMarketPurchaseStarted = StoreEvents.OnItemPurchaseStarted = null;
            StoreEvents.OnMarketPurchase = null;
            StoreEvents.OnItemPurchased = null;
            StoreEvents.OnUnexpectedErrorInStore = null;
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            var good = SoomlaStore.goods.First(g => g.ItemId == itemId);
            StoreEvents.OnMarketPurchaseStarted?.Invoke(good);
            if (!SoomlaStore.pays)
            {
                StoreEvents.OnUnexpectedErrorInStore?.Invoke("the market answered unpaid for " + itemId);
                return;
            }
            SoomlaStore.pays = false;
            Debug.Log("Soomla: market paid for " + itemId);
            StoreEvents.OnMarketPurchase?.Invoke(good, "", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased?.Invoke(good, "");
        }
    }
}
