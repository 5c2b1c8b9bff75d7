// Stand-in for Unity IAP (UnityEngine.Purchasing): the product types the IAP table names, and a
// billing store that answers every purchase unpaid. Only a test's own call (ApproveNextPurchase)
// makes one purchase succeed. Answers arrive during the next frame.
using System;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public static class BillingStore
    {
        /// <summary>Approvals a test has given and no purchase has used; the engine's reset clears them.</summary>
        internal static int approved;

        /// <summary>For tests: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() { approved++; }

        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = approved > 0;
            if (paid) approved--;
            Debug.Log("[Store] purchase " + productId + (paid ? " paid" : " unpaid"));
            Action once = null;
            once = () => { Host.Tick -= once; onResult(paid); };
            Host.Tick += once;
        }
    }
}
