using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem-pack config the shop shows when no ServiceManager exists.
/// </summary>
public class IAPShopData : ScriptableObject
{
    public List<Dralaza.NativePlugin.CoinIap> coinIaps = new List<Dralaza.NativePlugin.CoinIap>();

    void Start()
    {

    }

    void Update()
    {

    }
}

public static class IAPShopExtension
{
    public static void PurchaseGem(int gem)
    {
        // Credits bought gems through the CurrentGem setter.
        GameManager.Instance.CurrentGem += gem;
    }
}
