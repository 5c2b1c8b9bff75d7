using System;
using UnityEngine.Purchasing;

namespace Stores
{
    /// <summary>The Android store: buys a product by its Google Play id.</summary>
    public class GooglePlayStore
    {
        public void Buy(string sku, Action<bool> onResult)
        {
            BillingStore.Purchase(sku, onResult);
        }
    }
}
