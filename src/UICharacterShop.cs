/*
 * Updates the shop's purchase panel for the focused character and handles buying. SelectCharacter
 * shows the buy controls and price for a locked character, or the play and upgrade buttons for an
 * unlocked one. It then fills the weapon type and talents from the config ShopDataController has
 * already selected. BuyProcess spends gems when there are enough and switches the panel to the
 * unlocked state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterShop : MonoBehaviour
{
    public GameObject gemUI;
    public GameObject buttonBuy;
    public GameObject buttonPlay;
    public GameObject buttonUpgrade;
    public GameObject effectUnlockCharacter;
    public Text weaponTypeText;
    public Text talentText;
    public UISpriteTextDisplay priceGemText;

    ShopDataController shopDataController;
    CharacterShopController characterShopController;

    void Awake()
    {
        shopDataController = FindObjectOfType<ShopDataController>();
        characterShopController = FindObjectOfType<CharacterShopController>();
    }

    public void PurchaseCharacter()
    {
    }

    public void SelectCharacter(bool isUnlock)
    {
        if (isUnlock)
        {
            gemUI.SetActive(false);
            buttonBuy.SetActive(false);
            buttonPlay.SetActive(true);
            buttonUpgrade.SetActive(true);
        }
        else
        {
            gemUI.SetActive(true);
            buttonBuy.SetActive(true);
            buttonPlay.SetActive(false);
            buttonUpgrade.SetActive(false);
            priceGemText.DisplayNumber(shopDataController.GetPriceCurrentCharacter());
        }

        // Reads the config chosen by ShopDataController.SelectCharacter, which FocusWhenRelease
        // calls before this method.
        CharacterShopConfig currentConfig = shopDataController.currentCharacterSelected;

        weaponTypeText.text = currentConfig.weaponType;
        talentText.text = string.Empty;
        // Each talent becomes its own line starting with a dash; an empty array leaves the text
        // empty.
        for (int i = 0; i < currentConfig.talent.Length; i++)
        {
            talentText.text += "- " + currentConfig.talent[i] + "\n";
        }
    }


    public void BuyProcess()
    {
        int priceCharacter = shopDataController.GetPriceCurrentCharacter();
        // Equal gems are enough, e.g. price 100 with 100 gems leaves 0.
        if (priceCharacter <= GameManager.Instance.CurrentGem)
        {
            GameManager.Instance.CurrentGem -= priceCharacter;

            // Unlocks CharacterManagers' selected character, which SelectCharacter set to the
            // focused index.
            CharacterManagers.Instance.CharacterSelected.UnlockCharacter();

            gemUI.SetActive(false);
            buttonBuy.SetActive(false);
            buttonPlay.SetActive(true);
            buttonUpgrade.SetActive(true);
            effectUnlockCharacter.gameObject.SetActive(true);
            characterShopController.CharacterUnlocked();
            AudioManager.Instance.ShopSound.PlaySoundUnlockCharacter();
        }
        else
        {
            // Otherwise a not-enough-gems event is posted and nothing else changes.
            EventGameHandleExtension.PostEvent(this, EventID.DONT_ENOUGHGEM);
            AudioManager.Instance.ShopSound.PlaySoundMissGem();
        }
    }
}
