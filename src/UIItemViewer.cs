/*
 * Lets the player pick a shop item by button, shows its name image, description and owned count,
 * and buys one for gems. OnEnable fills the price labels and selects item 0. SelectItem caches the
 * type and cost that ButtonBuyProcess later charges.
 */
using Dralaza.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIItemViewer : MonoBehaviour
{
    public SmartButton[] smartButton;
    public ItemDataShop[] itemInShops;
    public UISpriteTextDisplay[] priceDisplays;
    public Text displayOwnerNumber;
    public Image nameImage;
    public Text description;
    
    private TypeItemShop currentItemSelected;
    private int currentCost;

    private void OnEnable()
    {
        InitialSprite();
        SelectItem(0);
    }
    public void SelectItem(int index)
    {
        // Enabling every button again and then disabling the chosen one marks it as the current
        // selection.
        for(int i = 0; i < smartButton.Length; i++)
        {
            smartButton[i].ActiveButton();
        }
        smartButton[index].DeactiveButton();
        ItemSelected(index);
    }
    public void ButtonBuyProcess()
    {
        int curerntOwnerGem = GameManager.Instance.CurrentGem;
        // Equality is enough, so 50 gems buy a 50-gem item and leave 0. On failure DONT_ENOUGHGEM
        // is posted, and both the gem counter and the shop root listen for it.
        if (curerntOwnerGem >= currentCost)
        {
            int itemValueInGame = GameManager.Instance.GetGameData.GetItemValue(currentItemSelected);
            GameManager.Instance.GetGameData.SetItemValue(currentItemSelected, itemValueInGame + 1);
            // The gem change saves GameData, so the new count is set before it.
            GameManager.Instance.CurrentGem -= currentCost;
            displayOwnerNumber.text = (itemValueInGame + 1).ToString();
            AudioManager.Instance.ShopSound.PlaySoundBuySucceed();
        }
        else
        {
            EventGameHandleExtension.PostEvent(this, EventID.DONT_ENOUGHGEM);
            AudioManager.Instance.ShopSound.PlaySoundMissGem();
        }
    }

    private void ItemSelected(int index)
    {
        currentItemSelected = itemInShops[index].typeItem;
        currentCost = itemInShops[index].cost;
        nameImage.sprite = itemInShops[index].textName;
        description.text = itemInShops[index].description;
        int numberOwner = GameManager.Instance.GetGameData.GetItemValue(itemInShops[index].typeItem);
        displayOwnerNumber.text = numberOwner.ToString();
    }

    private void InitialSprite()
    {
        // itemInShops is read by the price display index, so it needs at least as many entries as
        // there are price displays.
        for (int i = 0; i < priceDisplays.Length; i++)
        {
            priceDisplays[i].DisplayNumber(itemInShops[i].cost);
        }
    }
}
