using UnityEngine;

/// <summary>
/// ZOMBIE_DEAD payload read by RewardPlayerController: the dead zombie's stats, the level it was
/// spawned at, whether it was boosted, and where it died.
/// </summary>
public class DataZombieDead
{
    public ZombieData data;
    public int level;
    public bool isBoost;
    public Vector3 positionDead;

    public DataZombieDead(ZombieData data, int level, bool isBoost, Vector3 positionDead)
    {
        this.data = data;
        this.level = level;
        this.isBoost = isBoost;
        this.positionDead = positionDead;
    }
}
