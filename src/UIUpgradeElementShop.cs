/*
 * One upgrade row for a single stat group, which charges gems when its button is pressed. It shows
 * the selected character's level for that group, the price of the next upgrade and a slider at
 * level / 10. The level is the stored upgrade count plus one. A count of 3 therefore shows level
 * 4, a slider of 0.4 and the price GetPrice(type, 4).
 */
using Dralaza.UI;
using UnityEngine;

public class UIUpgradeElementShop : MonoBehaviour
{
    public UISpriteTextDisplay levelDisplay;
    public UISpriteTextDisplay priceDisplay;
    public SliderDisplayValueController sliderUpgradeValue;
    public UIUpgradeViewer.TypeUpgrade typeUpgrade;
    public SimpleButton buttonController;

    private UIUpgradeViewer uiUpggradeViewer;
    private int limitedUpgrade;
    private int currentPrice;
    private int currentLevel;
    public void Intial(int limitedUpgrade)
    {
        this.limitedUpgrade = limitedUpgrade;
    }
    private void OnEnable()
    {
        uiUpggradeViewer = FindObjectOfType<UIUpgradeViewer>();
        UpdateUpgradeViewer();
        sliderUpgradeValue.SetValue(currentLevel / 10.0f);
    }

    private void UpdateUpgradeViewer()
    {
        CharacterDataController targetCharacter = CharacterManagers.Instance.CharacterSelected;
        switch (typeUpgrade)
        {
            case UIUpgradeViewer.TypeUpgrade.Strength:
                currentLevel = targetCharacter.NumberUpgradeStregth + 1;
                break;
            case UIUpgradeViewer.TypeUpgrade.Vitality:
                currentLevel = targetCharacter.NumberUpgradeVitality + 1;
                break;
            case UIUpgradeViewer.TypeUpgrade.Stamina:
                currentLevel = targetCharacter.NumberUpgradeStamina + 1;
                break;
        }
        // At level 10 or more the upgrade button is hidden, and the price label keeps its previous
        // value.
        if (currentLevel < 10)
        {
            buttonController.gameObject.SetActive(true);
            currentPrice = uiUpggradeViewer.GetPrice(typeUpgrade, currentLevel);
            priceDisplay.DisplayNumber(currentPrice);
        }
        else
        {
            buttonController.gameObject.SetActive(false);
        }
        levelDisplay.DisplayNumber(currentLevel);
    }

    public void ButtonUpgradeProcess()
    {
        // Gems are deducted before ProcessUpgrade changes the character, and then the row reads
        // the new level and price again. Too few gems post DONT_ENOUGHGEM, which opens the gem
        // table.
        if(currentPrice <= GameManager.Instance.CurrentGem)
        {
            GameManager.Instance.CurrentGem -= currentPrice;
            uiUpggradeViewer.ProcessUpgrade(typeUpgrade);
            UpdateUpgradeViewer();
            sliderUpgradeValue.SetValue(currentLevel / 10.0f); 
            AudioManager.Instance.ShopSound.PlaySoundUpgradeAbilities();
        }
        else
        {
            AudioManager.Instance.ShopSound.PlaySoundMissGem();
            EventGameHandleExtension.PostEvent(this, EventID.DONT_ENOUGHGEM);
        }
    }
}
