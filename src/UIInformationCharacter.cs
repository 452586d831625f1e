/*
 * Drives the character stat bars, where each bar shows the selected character's current value, a
 * preview of the next upgrade level and a scale maximum. Intial computes once the largest
 * top-level value of each bar's stat across all given characters and stores it per display
 * controller. SelectCharacter refreshes every bar when the selection changes, and UpgradeAbilities
 * refreshes only the bars tied to the upgraded stat group. The Show and Hide methods toggle the
 * preview on all bars except Range and Cost. Values are read from
 * CharacterManagers.Instance.CharacterSelected.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIInformationCharacter : MonoBehaviour
{
    public UIBarDisplayElement[] uiDisplayAbilites;

    private CharacterDataController lastSelected;
    /// <summary>
    /// Maps each display controller to the maximum its bar is scaled to. Intial fills it and every
    /// refresh reads it.
    /// </summary>
    private Dictionary<UIAbilitiesDisplayController, float> dictionaryControlAbiltiesUI;
    /// <summary>
    /// Number of upgrade levels, so level indices run from 0 to limitedUpgradeTime - 1. The default
    /// 9 gives 0..8, and the same top index sets the bar maxima in GetMaxValue.
    /// </summary>
    public int limitedUpgradeTime = 9;

    [System.Serializable]public struct UIBarDisplayElement
    {
        public TypeDisplay typeDisplay;
        public UIAbilitiesDisplayController uiAbilitiesDisplay;
    }

    public enum TypeDisplay
    {
        AP,
        Speed,
        Hp,
        RegainHp,
        Stamina,
        RegainStamina,
        Cost,
        Range
    }

    private void Awake()
    {
        // Created here, so Intial must run after Awake.
        dictionaryControlAbiltiesUI = new Dictionary<UIAbilitiesDisplayController, float>();
    }
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so Intial may run only once per instance, and no
    /// display controller may appear in two elements.
    /// </summary>
    public void Intial(List<CharacterDataController> charactersConfig)
    {
        for(int i = 0; i < uiDisplayAbilites.Length; i++)
        {
            float localMax = GetMaxValue(charactersConfig, uiDisplayAbilites[i].typeDisplay);
            dictionaryControlAbiltiesUI.Add(uiDisplayAbilites[i].uiAbilitiesDisplay, localMax);
        }
    }
    public void SelectCharacter(CharacterDataController currentSelected)
    {
        // The argument only decides whether to refresh, since the refresh reads the selected
        // character from CharacterManagers, so both should name the same character. Selecting the
        // same character again does nothing.
        if(lastSelected != currentSelected)
        {
            lastSelected = currentSelected;
            UpdateValueUIAbilities();
        }
    }
    public void ShowUpgradeValue()
    {
        for(int i = 0; i < uiDisplayAbilites.Length; i++)
        {
            // Range and Cost are not raised by any upgrade type here, so they get no preview.
            if (uiDisplayAbilites[i].typeDisplay != TypeDisplay.Range && uiDisplayAbilites[i].typeDisplay != TypeDisplay.Cost)
                uiDisplayAbilites[i].uiAbilitiesDisplay.ShowUpgradeValue();
        }
    }

    public void HideUpgradeValue()
    {
        for (int i = 0; i < uiDisplayAbilites.Length; i++)
        {
            if (uiDisplayAbilites[i].typeDisplay != TypeDisplay.Range && uiDisplayAbilites[i].typeDisplay != TypeDisplay.Cost)
                uiDisplayAbilites[i].uiAbilitiesDisplay.HideUpgradeValue();
        }
    }
    /// <summary>
    /// Each upgrade type refreshes a fixed pair of bars: Strength the AP and Speed bars, Vitality
    /// Hp and RegainHp, and Stamina Stamina and RegainStamina. Each refreshed bar also plays its
    /// upgrade effect. The upgrade must already be applied to the selected character so the refresh
    /// reads the new level.
    /// </summary>
    public void UpgradeAbilities(UIUpgradeViewer.TypeUpgrade typeUpgrade)
    {
        CharacterDataController currentCharacterSelected = CharacterManagers.Instance.CharacterSelected;
        for (int i = 0; i < uiDisplayAbilites.Length; i++)
        {
            switch (typeUpgrade)
            {
                case UIUpgradeViewer.TypeUpgrade.Strength:
                    if (uiDisplayAbilites[i].typeDisplay == TypeDisplay.AP || uiDisplayAbilites[i].typeDisplay == TypeDisplay.Speed)
                    {
                        UpdateValueUIAbilitiesElement(currentCharacterSelected,
                            uiDisplayAbilites[i].typeDisplay,
                            uiDisplayAbilites[i].uiAbilitiesDisplay);
                        uiDisplayAbilites[i].uiAbilitiesDisplay.ActiveEffectUpgrade();
                    }
                    break;
                case UIUpgradeViewer.TypeUpgrade.Vitality:
                    if (uiDisplayAbilites[i].typeDisplay == TypeDisplay.Hp || uiDisplayAbilites[i].typeDisplay == TypeDisplay.RegainHp)
                    {
                        UpdateValueUIAbilitiesElement(currentCharacterSelected,
                            uiDisplayAbilites[i].typeDisplay,
                            uiDisplayAbilites[i].uiAbilitiesDisplay);
                        uiDisplayAbilites[i].uiAbilitiesDisplay.ActiveEffectUpgrade();
                    }
                    break;
                case UIUpgradeViewer.TypeUpgrade.Stamina:
                    if (uiDisplayAbilites[i].typeDisplay == TypeDisplay.Stamina || uiDisplayAbilites[i].typeDisplay == TypeDisplay.RegainStamina)
                    {
                        UpdateValueUIAbilitiesElement(currentCharacterSelected,
                            uiDisplayAbilites[i].typeDisplay,
                            uiDisplayAbilites[i].uiAbilitiesDisplay);
                        uiDisplayAbilites[i].uiAbilitiesDisplay.ActiveEffectUpgrade();
                    }
                    break;
                default:
                    break;
            }
        }
        // Shows the previews again on all upgradable bars once the values are refreshed.
        ShowUpgradeValue();
    }
    private void UpdateValueUIAbilities()
    {
        CharacterDataController currentCharacterSelected = CharacterManagers.Instance.CharacterSelected;
        for (int i = 0; i < uiDisplayAbilites.Length; i++)
        {
            UpdateValueUIAbilitiesElement(currentCharacterSelected,
                uiDisplayAbilites[i].typeDisplay,
                uiDisplayAbilites[i].uiAbilitiesDisplay);
        }
    }
    /// <summary>
    /// Passes the current value, the value at the next level and the bar maximum. The next level is
    /// the stat's upgrade count plus one, clamped to 0..limitedUpgradeTime - 1. With the default 9,
    /// a count of 3 previews level 4, and a count of 8 or more previews level 8. The last argument
    /// is 0 for whole-number stats and 2 for the rest.
    /// </summary>
    private void UpdateValueUIAbilitiesElement(CharacterDataController currentCharacterSelected, TypeDisplay typeDisplay, UIAbilitiesDisplayController targetDisplayUI)
    {
        // Previews are computed from the base config, not from the current values.
        Abilities currentAbilities = currentCharacterSelected.GetCurrentAbilities;
        Abilities characterAbilityConfig = currentCharacterSelected.config.baseAbility;
        int numberUpgrade = 0;
        // Every branch reads the bar maximum from the dictionary, which throws
        // KeyNotFoundException for a controller that Intial did not register.
        switch (typeDisplay)
        {
            case TypeDisplay.AP:
                numberUpgrade = currentCharacterSelected.NumberUpgradeStregth + 1;
                numberUpgrade = Mathf.Clamp(numberUpgrade, 0, limitedUpgradeTime - 1);
                // The cast truncates toward zero, so 57.9 becomes 57.
                int apUpgraded = (int)RPGSys.GetValueAbiltiesUpgrade(characterAbilityConfig.strength.attackPower, numberUpgrade);
                targetDisplayUI.InitialDisplayValue(currentAbilities.strength.attackPower, apUpgraded, dictionaryControlAbiltiesUI[targetDisplayUI], string.Empty, 0);
                break;
            case TypeDisplay.Speed:
                numberUpgrade = currentCharacterSelected.NumberUpgradeStregth + 1;
                numberUpgrade = Mathf.Clamp(numberUpgrade, 0, limitedUpgradeTime - 1);
                // Attack speed is inverted for both the current value and the preview, so an
                // attackSpeed of 0.5 displays as 2.
                float speedUpgraded = 1 / RPGSys.GetSpeedAbiltiesUpgrade(characterAbilityConfig.strength.attackSpeed, numberUpgrade);
                targetDisplayUI.InitialDisplayValue(1/currentAbilities.strength.attackSpeed, speedUpgraded, dictionaryControlAbiltiesUI[targetDisplayUI], string.Empty, 2);
                break;
            case TypeDisplay.Hp:
                numberUpgrade = currentCharacterSelected.NumberUpgradeVitality + 1;
                numberUpgrade = Mathf.Clamp(numberUpgrade, 0, limitedUpgradeTime - 1);
                int hpUpgraded = (int)RPGSys.GetValueAbiltiesUpgrade(characterAbilityConfig.vitality.healthPoints, numberUpgrade);
                targetDisplayUI.InitialDisplayValue(currentAbilities.vitality.healthPoints, hpUpgraded, dictionaryControlAbiltiesUI[targetDisplayUI], string.Empty, 0);
                break;
            case TypeDisplay.RegainHp:
                numberUpgrade = currentCharacterSelected.NumberUpgradeVitality + 1;
                numberUpgrade = Mathf.Clamp(numberUpgrade, 0, limitedUpgradeTime - 1);
                float regainHpUpgraded = RPGSys.GetValueAbiltiesUpgrade(characterAbilityConfig.vitality.healthRegain, numberUpgrade);
                targetDisplayUI.InitialDisplayValue(currentAbilities.vitality.healthRegain, regainHpUpgraded, dictionaryControlAbiltiesUI[targetDisplayUI], "HP/s", 2);
                break;
            case TypeDisplay.Stamina:
                numberUpgrade = currentCharacterSelected.NumberUpgradeStamina + 1;
                numberUpgrade = Mathf.Clamp(numberUpgrade, 0, limitedUpgradeTime - 1);
                int stUpgraded = (int)RPGSys.GetValueAbiltiesUpgrade(characterAbilityConfig.stamina.staminaPoints, numberUpgrade);
                targetDisplayUI.InitialDisplayValue(currentAbilities.stamina.staminaPoints, stUpgraded, dictionaryControlAbiltiesUI[targetDisplayUI], string.Empty, 0);
                break;
            case TypeDisplay.RegainStamina:
                numberUpgrade = currentCharacterSelected.NumberUpgradeStamina + 1;
                numberUpgrade = Mathf.Clamp(numberUpgrade, 0, limitedUpgradeTime - 1);
                float regainStUpgraded = RPGSys.GetValueAbiltiesUpgrade(characterAbilityConfig.stamina.staminaRegain, numberUpgrade);
                targetDisplayUI.InitialDisplayValue(currentAbilities.stamina.staminaRegain, regainStUpgraded, dictionaryControlAbiltiesUI[targetDisplayUI], "ST/s", 2);
                break;
            case TypeDisplay.Range:
                // Range and Cost pass the same value as current and preview, since no upgrade here
                // changes them.
                targetDisplayUI.InitialDisplayValue(currentAbilities.rangeAttack, currentAbilities.rangeAttack, dictionaryControlAbiltiesUI[targetDisplayUI],string.Empty, 2);
                break;
            case TypeDisplay.Cost:
                targetDisplayUI.InitialDisplayValue(currentAbilities.stamina.cost, currentAbilities.stamina.cost, dictionaryControlAbiltiesUI[targetDisplayUI], string.Empty, 2);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Scans each character's base abilities and returns the largest value of the stat at the top
    /// level index, limitedUpgradeTime - 1. Cost and Range use the base values unchanged, and Speed
    /// uses the inverted value to match its bar. localMax starts at 0, so an empty list, or one
    /// with only negative values, yields 0.
    /// </summary>
    private float GetMaxValue(List<CharacterDataController> charactersConfigs, TypeDisplay typeDisplay)
    {
        float localMax = 0;
        for(int i = 0; i < charactersConfigs.Count; i++)
        {
            Abilities configInfor = charactersConfigs[i].config.baseAbility;
            float configLocalMax = 0;
            switch (typeDisplay)
            {
                case TypeDisplay.AP:
                    configLocalMax = RPGSys.GetValueAbiltiesUpgrade(configInfor.strength.attackPower, limitedUpgradeTime-1);
                    break;
                case TypeDisplay.Speed:
                    configLocalMax = 1/RPGSys.GetSpeedAbiltiesUpgrade(configInfor.strength.attackSpeed, limitedUpgradeTime - 1);
                    break;
                case TypeDisplay.Hp:
                    configLocalMax = RPGSys.GetValueAbiltiesUpgrade(configInfor.vitality.healthPoints, limitedUpgradeTime - 1);
                    break;
                case TypeDisplay.RegainHp:
                    configLocalMax = RPGSys.GetValueAbiltiesUpgrade(configInfor.vitality.healthRegain, limitedUpgradeTime - 1);
                    break;
                case TypeDisplay.Stamina:
                    configLocalMax = RPGSys.GetValueAbiltiesUpgrade(configInfor.stamina.staminaPoints, limitedUpgradeTime - 1);
                    break;
                case TypeDisplay.RegainStamina:
                    configLocalMax = RPGSys.GetValueAbiltiesUpgrade(configInfor.stamina.staminaRegain, limitedUpgradeTime - 1);
                    break;
                case TypeDisplay.Cost:
                    configLocalMax = configInfor.stamina.cost;
                    break;
                case TypeDisplay.Range:
                    configLocalMax = configInfor.rangeAttack;
                    break;
                default:
                    break;
            }
            localMax = Mathf.Max(localMax, configLocalMax);
        }
        return localMax;
    }
}
