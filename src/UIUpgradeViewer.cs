/*
 * Fills the upgrade panel's header from a character's shop config, hands each upgrade row the
 * level cap from UIInformationCharacter, prices upgrades and applies them. UIRootShop calls
 * IntialVieweInfor when the upgrade tab opens. Each row calls GetPrice for its label and calls
 * ProcessUpgrade after taking gems. ProcessUpgrade then refreshes the stat bars in
 * UIInformationCharacter.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeViewer : MonoBehaviour
{
    public enum TypeUpgrade { Strength, Vitality, Stamina }

    public Image nameImg;
    public Image avatarImg;
    public Text textConversation;

    public UIUpgradeElementShop[] elements;

    private UIInformationCharacter uiInformationCharacter;
    private ShopDataController shopDataController;
    private void Awake()
    {
        shopDataController = FindObjectOfType<ShopDataController>();
        uiInformationCharacter = FindObjectOfType<UIInformationCharacter>();
    }
    private void InitialData()
    {
        CharacterDataController targetCharacter = CharacterManagers.Instance.CharacterSelected;
        for(int i = 0; i < elements.Length; i++)
        {
            elements[i].Intial(uiInformationCharacter.limitedUpgradeTime);
        }
    }
    public void IntialVieweInfor(CharacterShopConfig _config)
    {
        nameImg.sprite = _config.nameImg;
        avatarImg.sprite = _config.avatarImgShop;
        textConversation.text = _config.conversionShop;
        // Resizes both images to their new sprites' native size, so sprites of different sizes are
        // not stretched.
        nameImg.SetNativeSize();
        avatarImg.SetNativeSize();
        InitialData();
    }
    
    /// <summary>
    /// All three types use the same formula on the character's costBuy, so the price depends only
    /// on timeUpgrade, the level the row passes.
    /// </summary>
    public int GetPrice(TypeUpgrade typeUpgrade, int timeUpgrade)
    {
        int price = 0;
        CharacterShopConfig characterConfig = shopDataController.currentCharacterSelected;
        switch (typeUpgrade)
        {
            case TypeUpgrade.Strength:
                price = RPGSys.GetPriceUpgradeAbilities(characterConfig.costBuy, timeUpgrade);
                break;
            case TypeUpgrade.Vitality:
                price = RPGSys.GetPriceUpgradeAbilities(characterConfig.costBuy, timeUpgrade);
                break;
            case TypeUpgrade.Stamina:
                price = RPGSys.GetPriceUpgradeAbilities(characterConfig.costBuy, timeUpgrade);
                break;
            default:
                break;
        }
        return price;
    }

    public void ProcessUpgrade(TypeUpgrade typeUpgrade)
    {
        switch (typeUpgrade)
        {
            case TypeUpgrade.Strength:
                CharacterManagers.Instance.CharacterSelected.UpgradeStrength();
                break;
            case TypeUpgrade.Vitality:
                CharacterManagers.Instance.CharacterSelected.UpgradeVitality();
                break;
            case TypeUpgrade.Stamina:
                CharacterManagers.Instance.CharacterSelected.UpgradeStamina();
                break;
            default:
                break;
        }
        // Runs after the character's upgrade count changes, so the refreshed bars and previews
        // move to the next level.
        uiInformationCharacter.UpgradeAbilities(typeUpgrade);
    }
}
