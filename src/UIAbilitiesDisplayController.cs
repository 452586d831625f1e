/*
 * Shows one upgradeable stat: one slider for the current value and one for the upgraded value,
 * both divided by a shared maximum, plus text for the current value and the gain.
 * InitialDisplayValue must run first, because ShowUpgradeValue reads the gain and digit count it
 * stores.
 */
using UnityEngine;

public class UIAbilitiesDisplayController : MonoBehaviour
{
    public SliderDisplayValueController sliderCurrentValue;
    public SliderDisplayValueController sliderUpgradeValue;
    public UITextDisplayLerp displayCurrentValue;
    public UITextDisplayLerp displayUpgradeValue;
    public GameObject effectUpgrade;

    private int numberDisplay;
    private float valueIncresed;

    public bool IsMax { get; set; }

    /// <summary>
    /// Example: current 30, upgrade 45, max 100 gives slider fills 0.3 and 0.45 and a stored gain
    /// of 15.
    /// </summary>
    public void InitialDisplayValue(float currentValue, float upgradeValue, float maxValue, string unitSuffix, int numberDisplay)
    {
        sliderCurrentValue.SetValue(currentValue / maxValue);
        sliderUpgradeValue.SetValue(upgradeValue / maxValue);
        displayCurrentValue.SetValue(currentValue, unitSuffix, numberDisplay);
        this.numberDisplay = numberDisplay;
        valueIncresed = upgradeValue - currentValue;
    }

    private void InitialDisplayUpgradeValue()
    {
        displayUpgradeValue.SetValue(valueIncresed, string.Empty, numberDisplay);
    }

    /// <summary>
    /// The gain text appears only for a positive gain, shown with no unit suffix; a gain of zero or
    /// less hides it.
    /// </summary>
    public void ShowUpgradeValue()
    {
        if (valueIncresed > 0)
        {
            displayUpgradeValue.gameObject.SetActive(true);
            InitialDisplayUpgradeValue();
        }
        else
        {
            displayUpgradeValue.gameObject.SetActive(false);
        }
    }

    public void HideUpgradeValue()
    {
        displayUpgradeValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// An already active effect is turned off and on again, so its enable-time behaviour starts
    /// over.
    /// </summary>
    public void ActiveEffectUpgrade()
    {
        if (!effectUpgrade.activeSelf)
        {
            effectUpgrade.SetActive(true);
        }
        else
        {
            effectUpgrade.SetActive(false);
            effectUpgrade.SetActive(true);
        }
    }
}
