using System.Collections.Generic;
using UnityEngine;

namespace Ultimate
{
    /// <summary>
    /// One consumable store product: a gem pack.
    /// </summary>
    [System.Serializable]
    public class IapConsumeItem
    {
        public string productId;
        public float coin;
        /// <summary>
        /// The price in US dollars, shown as is.
        /// </summary>
        public float price;
    }

    [System.Serializable]
    public class IapConsumeScriptable : ScriptableObject
    {
        static IapConsumeScriptable iapConsumeScriptable;

        public List<IapConsumeItem> IapConsumeList = new List<IapConsumeItem>();

        /// <summary>
        /// Loaded once from Resources and kept; a null load is tried again on the next call.
        /// </summary>
        public static IapConsumeScriptable Init
        {
            get
            {
                if (iapConsumeScriptable == null)
                {
                    iapConsumeScriptable = Ultility.LoadScriptableObject<IapConsumeScriptable>("IapConsumeScriptable");
                }
                return iapConsumeScriptable;
            }
        }
    }
}
