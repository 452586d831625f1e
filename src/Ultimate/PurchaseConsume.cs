using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Ultimate
{
    /// <summary>
    /// Buys one gem pack of IapConsumeScriptable from the store.
    /// </summary>
    public class PurchaseConsume
    {
        IapConsumeItem item;

        public PurchaseConsume(int index)
        {
            item = IapConsumeScriptable.Init.IapConsumeList[index];
        }

        /// <summary>
        /// onSuccess runs only when the store confirms the payment.
        /// </summary>
        public void Buy(Action onSuccess)
        {
            BillingStore.Purchase(item.productId, (bool paid) =>
            {
                if (paid)
                {
                    Debug.Log("Purchase succeeded: " + item.productId);
                    onSuccess();
                }
                else
                {
                    Debug.Log("Purchase failed: " + item.productId);
                }
            });
        }
    }
}
