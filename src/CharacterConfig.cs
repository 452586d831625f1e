using UnityEngine;

/// <summary>
/// When unlock is false, the character counts as unlocked only once its PlayerPrefs unlock key
/// exists.
/// </summary>
[CreateAssetMenu(fileName = "CharacterConfig", menuName = "Data/InitialCharacterConfig", order = 1)]
public class CharacterConfig : ScriptableObject
{
    public CharacterName nameCharacter;

    public Abilities baseAbility;

    /// <summary>Character is unlock if flag is true. Or is check by key play prefs</summary>
    public bool unlock = true;
}
