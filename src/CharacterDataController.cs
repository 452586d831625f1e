/*
 * Turns a character's config and its saved upgrade counts into live ability values. InitialData
 * reads the counts from PlayerPrefs under the character's name, or creates and stores a fresh
 * record when none exists. It then builds every ability from the config's base values, with the
 * strength, vitality and stamina groups scaled through RPGSys by those counts. Each Upgrade method
 * raises one count, rebuilds only that stat group from the base values and saves the counts.
 * Unlock state sits under a separate key made of the name plus a suffix.
 */
using System;
using UnityEngine;


[Serializable]
public class CharacterDataController
{
    public CharacterConfig config;

    /// <summary>
    /// Per-stat upgrade counts. This stays null until InitialData runs, so the count properties and
    /// the Upgrade methods need InitialData to have run first.
    /// </summary>
    private DataUpgrade dataUpgrade;

    /// <summary>
    /// Built only by InitialData, then replaced group by group by the Upgrade methods.
    /// </summary>
    private Abilities abilities;

    private string prefixKey = "_Unlock";

    public Abilities GetCurrentAbilities { get {
            // The first read runs InitialData, which also loads dataUpgrade.
            if (abilities == null) InitialData();
            return abilities; } }

    public bool IsUnlock { get {
            // A config flag of true unlocks outright. Otherwise only the existence of the
            // name-plus-suffix key written by UnlockCharacter matters; its value is never read.
            if (!config.unlock) return PlayerPrefs.HasKey(config.nameCharacter.ToString() + prefixKey);
            return config.unlock; } }

    public int NumberUpgradeStregth { get { return dataUpgrade.timeUpgradeStr; } }
    public int NumberUpgradeVitality { get { return dataUpgrade.timeUpgradeVit; } }
    public int NumberUpgradeStamina { get { return dataUpgrade.timeUpgradeSta; } }

    public void UpgradeStrength()
    {
        dataUpgrade.timeUpgradeStr++;

        Abilities baseData = config.baseAbility;

        // Scaled from the config's base value by the new total count, not from the current value.
        // The cast drops any fraction.
        int atkPower = (int)RPGSys.GetValueAbiltiesUpgrade(baseData.strength.attackPower, dataUpgrade.timeUpgradeStr);

        // Attack speed uses RPGSys's separate speed formula rather than the value formula.
        float atkSpeed = RPGSys.GetSpeedAbiltiesUpgrade(baseData.strength.attackSpeed, dataUpgrade.timeUpgradeStr);

        abilities.strength = new Strength
        {
            attackPower = atkPower,
            attackSpeed = atkSpeed
        };
        // Only the counts are stored; the abilities are rebuilt from them by the next InitialData.
        SaveDataUpgrade();
    }


    public void UpgradeVitality()
    {
        dataUpgrade.timeUpgradeVit++;

        Abilities baseData = config.baseAbility;

        int healthPoint = (int)RPGSys.GetValueAbiltiesUpgrade(baseData.vitality.healthPoints, dataUpgrade.timeUpgradeVit);

        float healthRegain = RPGSys.GetValueAbiltiesUpgrade(baseData.vitality.healthRegain, dataUpgrade.timeUpgradeVit);

        abilities.vitality = new Vitality
        {
            healthPoints = healthPoint,
            healthRegain = healthRegain
        };
        SaveDataUpgrade();
    }


    public void UpgradeStamina()
    {
        dataUpgrade.timeUpgradeSta++;

        Abilities baseData = config.baseAbility;

        int staminaPoint = (int)RPGSys.GetValueAbiltiesUpgrade(baseData.stamina.staminaPoints, dataUpgrade.timeUpgradeSta);

        float staminaRegain = RPGSys.GetValueAbiltiesUpgrade(baseData.stamina.staminaRegain, dataUpgrade.timeUpgradeSta);

        // The new object carries over the current stamina cost, because upgrades never scale cost.
        abilities.stamina = new Stamina
        {
            staminaPoints = staminaPoint,
            staminaRegain = staminaRegain,
            cost = abilities.stamina.cost
      
        };

        SaveDataUpgrade();
    }


    public void UnlockCharacter()
    {
        // IsUnlock checks only that this key exists, so the stored value does not matter.
        PlayerPrefs.SetString(config.nameCharacter.ToString() + prefixKey, string.Empty);
    }

    /// <summary>
    /// Save data after upgrade an ability
    /// </summary>
    public void SaveDataUpgrade()
    {
        // The name key is created by InitialData, so when it is missing, nothing is written and an
        // error is logged instead.
        if (PlayerPrefs.HasKey(config.nameCharacter.ToString()))
        {
            PlayerPrefs.SetString(config.nameCharacter.ToString(), JsonUtility.ToJson(dataUpgrade));
        }
        else
        {
            Debug.LogError("Save data when don't unlock character!");
        }
    }

    /// <summary>
    /// Initial data when start game
    /// </summary>
    public void InitialData()
    {
        // Load Current Data Upgrade
        if (PlayerPrefs.HasKey(config.nameCharacter.ToString()))
        {
            dataUpgrade = JsonUtility.FromJson<DataUpgrade>(PlayerPrefs.GetString(config.nameCharacter.ToString()));
        }
        else
        {
            dataUpgrade = new DataUpgrade();
            // Storing the empty record at once creates the key that SaveDataUpgrade requires.
            PlayerPrefs.SetString(config.nameCharacter.ToString(), JsonUtility.ToJson(dataUpgrade));
        }

        //  Generate Ability By Data Upgrade
        Abilities baseData = config.baseAbility;

        int atkPower = (int)RPGSys.GetValueAbiltiesUpgrade(baseData.strength.attackPower, dataUpgrade.timeUpgradeStr);

        float atkSpeed = RPGSys.GetSpeedAbiltiesUpgrade(baseData.strength.attackSpeed, dataUpgrade.timeUpgradeStr);

        int healthPoint = (int)RPGSys.GetValueAbiltiesUpgrade(baseData.vitality.healthPoints, dataUpgrade.timeUpgradeVit);

        float healthRegain = RPGSys.GetValueAbiltiesUpgrade(baseData.vitality.healthRegain, dataUpgrade.timeUpgradeVit);

        int staminaPoint = (int)RPGSys.GetValueAbiltiesUpgrade(baseData.stamina.staminaPoints, dataUpgrade.timeUpgradeSta);

        float staminaRegain = RPGSys.GetValueAbiltiesUpgrade(baseData.stamina.staminaRegain, dataUpgrade.timeUpgradeSta);

        // Only the strength, vitality and stamina values depend on upgrade counts; every other
        // field is copied straight from the base config.
        abilities = new Abilities(
            new Strength
            {
                attackPower = atkPower,
                attackSpeed = atkSpeed
            },
            new Vitality
            {
                healthPoints = healthPoint,
                healthRegain = healthRegain
            },
            new Stamina
            {
                staminaPoints = staminaPoint,
                staminaRegain = staminaRegain,
                cost = baseData.stamina.cost
            },
            rangeAttack: baseData.rangeAttack,
            bonusExp: baseData.bonusExp,
            pushForce: baseData.pushForce,
            hpPotionEffect: baseData.hpPotionEffect,
            stPotionEffect: baseData.stPotionEffect,
            limitedZombie: baseData.limitedZombie
            );
    }
}
