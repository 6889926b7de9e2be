/*
 * Builds the Soomla store catalog from a list of product IDs. Each ID becomes one virtual good,
 * and a substring match on the ID picks its kind, title and price. The goods array is static, so
 * the last instance built decides what GetGoods returns and what MainMenuUI reads as goods[0]. No
 * currencies, packs or categories are defined.
 */
using UnityEngine;
using Soomla.Store;
namespace Soomla
{
    public class SoomlaTest : IStoreAssets
    {
        /// <summary>
        /// Kept in the same order as the purchases array, so goods[i] belongs to purchases[i].
        /// </summary>
        public static VirtualGood[] goods;


        /** IStoreAssets implementation **/

        public SoomlaTest(string[] purchases)
        {
            goods = new VirtualGood[purchases.Length];

            for (int i = 0; i < purchases.Length; i++)
            {
                // Checks run in order and the first match wins, so an ID containing both
                // remove_ads and buy_Morocco becomes the ad-removal item. Contains is
                // case-sensitive.
                if (purchases[i].Contains("remove_ads"))
                {
                    // A LifetimeVG is kept once bought; its market item is non-consumable and
                    // priced at 7.99.
                    goods[i] = new LifetimeVG("Remove Ads", "LifeTime removal of Ads.", purchases[i],
                        new PurchaseWithMarket(new MarketItem(purchases[i],
                                                    MarketItem.Consumable.NONCONSUMABLE, 7.99)));
                }
                else if (purchases[i].Contains("Legendary_Animal")) 
                {

                    goods[i] = new SingleUseVG("Legendary Animal", "To Acess LogoD Legendary Animals.", purchases[i],
                        new PurchaseWithMarket(new MarketItem(purchases[i],
                                                    MarketItem.Consumable.NONCONSUMABLE, 0.80)));
                }
                else if (purchases[i].Contains("buy_Morocco"))
                {

                    goods[i] = new SingleUseVG("Morocco Animal", "To Acess LogoD Morocco Region Animals.", purchases[i],
                        new PurchaseWithMarket(new MarketItem(purchases[i],
                                                    MarketItem.Consumable.NONCONSUMABLE, 0.80)));
                }
                else
                {
                    // Any ID that matches none of the patterns above gets this 0.99 item.
                    goods[i] = new SingleUseVG("No Ads (Consumable)", "Test purchase of MANAGED item.", purchases[i],
                                                        new PurchaseWithMarket(new MarketItem(purchases[i],
                                                                      MarketItem.Consumable.NONCONSUMABLE, 0.99)       ));
                }

                Debug.Log("purchaseID:" + purchases[i]);

            }
            Debug.Log("Constructor Ends ..!");

            Debug.Log("Soomla Test Num of Purchase items in Goods Array- " + goods.Length);
        }

        public int GetVersion()
        {
            return 0;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[0];
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[0];
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[0];
        }

        public VirtualGood[] GetGoods()
        {
            Debug.Log("Get Goods call !");

            return goods;
        }
    }
}
