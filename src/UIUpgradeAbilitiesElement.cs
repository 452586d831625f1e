/*
 * One in-game upgrade button whose price rises with each purchase. A click, ignored while the
 * player is dead, charges the current price through UIUpgradeAbilitiesManager, then raises the
 * price and plays the upgrade animation. The manager decides when the button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeAbilitiesElement : MonoBehaviour
{
    public int CurrentCost { get { return currentCost; } }

    public TypeUpgradeAbilities typeUpgrade;
    public int initialCost;
    public int costChange = 2;
    public UISpriteTextDisplay priceDisplay;
    public Button button;

    UIUpgradeAbilitiesManager upgradeAbilitiesManager;
    Animator anim;

    int numberUpgrade = 0;
    int currentCost;

    // Use this for initialization
    void Awake()
    {
        currentCost = initialCost;
        button.onClick.AddListener(OnButtonClick);
        priceDisplay.DisplayNumber(currentCost);

        upgradeAbilitiesManager = FindObjectOfType<UIUpgradeAbilitiesManager>();
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Acts only on a real change, so the Normal and Disabled triggers fire once per switch rather
    /// than on every recheck.
    /// </summary>
    public void ActiveButton()
    {
        if (!button.IsInteractable())
        {
            button.interactable = true;
            anim.SetTrigger("Normal");
        }
    }

    public void DeactiveButton()
    {
        if (button.IsInteractable())
        {
            button.interactable = false;
            anim.SetTrigger("Disabled");
        }
    }

    void OnButtonClick()
    {
        if (GameManager.Instance.isPlayerDie) {
            return;
        }
        // The price before the increase is the one charged.
        int tempCost = currentCost;
        ++numberUpgrade;

        CostChange();
        upgradeAbilitiesManager.ProcessUpgradeAbilities(typeUpgrade, tempCost, numberUpgrade);
        AudioManager.Instance.GameplaySound.PlaySoundUpgradeAbilities();
    }

    void CostChange()
    {
        GetComponent<Animator>().SetTrigger("Upgrade");
        currentCost = UpgradeCost(currentCost);
        priceDisplay.DisplayNumber(currentCost);
    }

    /// <summary>
    /// Adds costChange times the purchase count, so with cost 10 and step 2 the price goes to 12,
    /// 16 and 22 after the first three purchases.
    /// </summary>
    int UpgradeCost(int currentCost)
    {
        return currentCost + costChange * numberUpgrade;
    }
}
