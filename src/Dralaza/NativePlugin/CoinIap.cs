using System;

namespace Dralaza.NativePlugin
{
    /// <summary>
    /// A gem pack for sale: the gems it gives and its price in US dollars.
    /// </summary>
    [Serializable]
    public class CoinIap
    {
        public int coin;
        public float usd;

        public CoinIap(int coin, float usd)
        {
            this.coin = coin;
            this.usd = usd;
        }
    }
}
