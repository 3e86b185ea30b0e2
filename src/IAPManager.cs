using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// Talks to the app store: registers the products for sale at start, shows their prices, and buys
    /// them by inAppid. Only a paid answer gives the item's rewards.
    /// </summary>
    public class IAPManager : GameClass
    {
        public IAPItem[] bundleIAPs;
        public BundleIAP bundleIAPTemplate;

        // Every product the store sells and the price it lists for it, in the same order. Items that
        // share an inAppid are sold as one product; the first listed decides what a purchase gives.
        public IAPItem[] products;
        public string[] prices;

        void Start()
        {
            for (int i = 0; i < products.Length; i++)
            {
                StoreFront.Register(products[i].inAppid, prices[i]);
            }
        }

        public bool IsStoreOpen()
        {
            return StoreFront.IsOpen;
        }

        public string GetPrice(string inAppid)
        {
            return StoreFront.GetPrice(inAppid);
        }

        public void BuyProductID(string inAppid)
        {
            if (IsStoreOpen())
            {
                StoreFront.Purchase(inAppid, ProcessPurchase);
            }
        }

        /// <summary>
        /// A refused or failed purchase gives nothing. A paid one gives the product's rewards:
        /// the seasonal and weekly event offers through their own managers, as they stand for the
        /// offer that is on now.
        /// </summary>
        void ProcessPurchase(string inAppid, bool paid)
        {
            if (!paid)
            {
                return;
            }

            for (int i = 0; i < products.Length; i++)
            {
                if (products[i].inAppid == inAppid)
                {
                    if (products[i].weeklyEvent)
                    {
                        GetWeeklyEventManager().BuyWeeklyEventPackage();
                    }
                    else if (products[i].seasonal)
                    {
                        GetGameManager().BuySeasonalPackage();
                    }
                    else
                    {
                        products[i].ClaimReward();
                    }
                    break;
                }
            }

            GetUIManager().UpdatePanels();
        }
    }
}
