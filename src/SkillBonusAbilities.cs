/*
 * Level-up skill that raises one ability by a fixed amount for a cost, with helpers that format
 * the bonus and the cost as display text.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AttackBonus", menuName = "Data/LevelUpConfig_AttackBonus", order = 2)]
public class SkillBonusAbilities : SkillLevelUp
{
    public int valueBonus;

    public int cost;

    public TypeAbilitiesBonus typeAbilityBonus;

    /// <summary>Is unit of ability</summary>
    public Unit unit;

    public string DescritionValueBonus() { return nameSkill + " : " + valueBonus; }
    public string DescripttionCost() { return "Cost : " + cost; }
}
