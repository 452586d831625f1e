/*
 * One coin pack entry in the purchase list: Initial shows its coin amount and dollar price and
 * stores its index, a click requests that index's purchase, and the success callback credits the
 * pack's coin count.
 */
using UnityEngine;
using UnityEngine.UI;


public class IAPCoinElement : MonoBehaviour
{
    public Text quantifyGemDisplay;
    public Text priceDisplay;
    Dralaza.NativePlugin.CoinIap coinIAP;
    int index;

    public void Initial(Dralaza.NativePlugin.CoinIap coinIAP, int index)
    {
        this.coinIAP = coinIAP;
        this.index = index;
        quantifyGemDisplay.text = coinIAP.coin.ToString();
        priceDisplay.text = coinIAP.usd.ToString() + "$";
    }

    public void ButtonClick() {
        ServiceManagerExtension.PurchaseCoin(index, BuySucceed);
    }

    void BuySucceed() {
        IAPShopExtension.PurchaseGem(coinIAP.coin);
    }
}
