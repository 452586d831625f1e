/*
 * Fills each gem purchase button with an offer and its index. The offers come from the local
 * IAPShopData when the scene has no ServiceManager, and from the service otherwise.
 */
using UnityEngine;
using Dralaza.NativePlugin;

public class UIIAPController : MonoBehaviour
{
    public IAPShopData dataConfigGem;
    public IAPCoinElement[] buttonBuyGem;

    private void Awake()
    {
        // A size mismatch is only logged, and the loop in OnEnable indexes coinIaps by button, so
        // it needs at least as many entries as buttons.
        if (dataConfigGem.coinIaps.Count != buttonBuyGem.Length)
        {
            Debug.LogError("Button config not match!");
        }
    }

    private void OnEnable()
    {
        if (!FindObjectOfType<ServiceManager>())
        {
            for (int i = 0; i < buttonBuyGem.Length; i++)
            {
                buttonBuyGem[i].Initial(dataConfigGem.coinIaps[i], i);
            }
        }
        else
        {
            for (int i = 0; i < buttonBuyGem.Length; i++)
            {
                buttonBuyGem[i].Initial(ServiceManagerExtension.GetIAPDataFromService(i), i);
            }
        }
    }
}
