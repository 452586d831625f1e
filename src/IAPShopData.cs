using UnityEngine;

public class IAPShopData : ScriptableObject
{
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
