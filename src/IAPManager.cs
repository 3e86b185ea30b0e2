using UnityEngine;

namespace CompleteProject
{
    public class IAPManager : GameClass
    {
        public IAPItem[] bundleIAPs;
        public BundleIAP bundleIAPTemplate;

        public bool IsStoreOpen()
        {
            return false;
        }

        public string GetPrice(string inAppid)
        {
            return string.Empty;
        }
    }
}
