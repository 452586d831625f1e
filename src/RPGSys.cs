using UnityEngine;

/// <summary>
/// The game's balance formulas: character upgrades, upgrade prices and experience. With 0
/// upgrades every value is its base value.
/// </summary>
public static class RPGSys
{
    /// <summary>
    /// +10% of the base per upgrade: base × (1 + 0.1 × upgrades).
    /// </summary>
    public static float GetValueAbiltiesUpgrade(float baseValue, int upgrades)
    {
        return baseValue * (1f + 0.1f * upgrades);
    }

    /// <summary>
    /// The attack interval shrinks 5% per upgrade: interval × 0.95^upgrades.
    /// </summary>
    public static float GetSpeedAbiltiesUpgrade(float baseAttackInterval, int upgrades)
    {
        return baseAttackInterval * Mathf.Pow(0.95f, upgrades);
    }

    /// <summary>
    /// Gems for upgrade level `level` (1 to 9): a tenth of the character's buy cost, at least 10,
    /// times the level, so free characters still pay a rising price.
    /// </summary>
    public static int GetPriceUpgradeAbilities(int costBuy, int level)
    {
        return Mathf.Max(costBuy / 10, 10) * level;
    }

    /// <summary>
    /// A turn's experience budget, spent on the zombies it spawns: 150 + 60 per turn (turns
    /// count from 0).
    /// </summary>
    public static int ExpEachTurn(int turn)
    {
        return 150 + 60 * turn;
    }

    /// <summary>
    /// Experience for killing a zombie of this type spawned at this level (the turn): a base by
    /// type, +10% per level, always at least the base.
    /// </summary>
    public static int ExpRewardZombieDie(ZombieData.ZombieType type, int level)
    {
        int baseExp;
        switch (type)
        {
            case ZombieData.ZombieType.WeakZombie:
                baseExp = 10;
                break;
            case ZombieData.ZombieType.NormalZombie:
                baseExp = 15;
                break;
            case ZombieData.ZombieType.RangerZombie:
            case ZombieData.ZombieType.Underground:
                baseExp = 20;
                break;
            case ZombieData.ZombieType.StrongZombie:
                baseExp = 30;
                break;
            case ZombieData.ZombieType.SpecialZombie:
                baseExp = 40;
                break;
            default:
                // Boss.
                baseExp = 100;
                break;
        }
        return baseExp + baseExp * level / 10;
    }

    /// <summary>
    /// Experience needed to go from this level to the next: 100 × level (level starts at 1).
    /// </summary>
    public static int ExpReachNewLevel(int level)
    {
        return 100 * level;
    }
}
