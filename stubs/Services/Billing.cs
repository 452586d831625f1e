// Stand-in for the app store's in-app billing (UnityEngine.Purchasing): it refuses every purchase unless a test sets it to pay.
using System;

namespace UnityEngine.Purchasing
{
    /// <summary>The store behind Ultimate.PurchaseConsume. Unpaid: every purchase fails, unless a test's own call sets it to pay.</summary>
    public static class BillingStore
    {
        static bool paid;

        /// <summary>Answers true only when a test has called SetPaidForTest(true).</summary>
        public static void Purchase(string productId, Action<bool> onResult)
        {
            Console.WriteLine("Billing: purchase of " + productId + (paid ? " paid (test)" : " refused (no store here)"));
            onResult(paid);
        }

        /// <summary>For tests only: makes later purchases succeed (true) or fail (false).</summary>
        public static void SetPaidForTest(bool paid)
        {
            BillingStore.paid = paid;
        }
    }
}
