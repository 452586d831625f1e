using UnityEngine;

/// <summary>
/// Timed skill asset. It lasts timeEffect and reloads after countdown, and the upgrade fields hold
/// the change applied to bonusValue and countdown.
/// </summary>
[CreateAssetMenu(fileName = "SkillBonus", menuName = "Data/LevelUpConfig_SkillBonus", order = 2)]
public class SkillSupportBonus : SkillLevelUp
{
    public string descriptionEffect;

    /// <summary>Value bonus affter apply skill</summary>
    public float bonusValue;

    /// <summary>Bonus value upgrade bonusValue</summary>

    public float upgradeBonusValue;

    /// <summary>Countdown before reload skill</summary>
    public float countdown;

    /// <summary>Countdown before reload skill</summary>
    public float upgradeCountdown;

    /// <summary>Time active skill</summary>
    public float timeEffect;

    /// <summary>Type of bonus ability</summary>
    public TypeSkillBonus typeSkillBonus;

    /// <summary>Is value of ability</summary>
    public Unit unit;
}
