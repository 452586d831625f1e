using UnityEngine;

/// <summary>
/// Base for level-up skill assets. It has no create menu entry, so only subclasses are made from
/// the menu.
/// </summary>
public class SkillLevelUp : ScriptableObject
{
    public string nameSkill;
    public string description;
    public Sprite images;

    /// <summary>
    /// Limit level upgrade ability. If limit = 0 -> unlimit.
    /// </summary>
    public int limitLevelUp = 100;
}
