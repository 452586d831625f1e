/*
 * Defines one zombie type's combat stats and drop list as an asset. OnValidate keeps damage,
 * health and armor in range and makes sure the drop list is never empty when edited.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(fileName = "ZombieData", menuName = "Data/InitialZombieData", order = 2)]
public class ZombieData : ScriptableObject
{
    public enum ZombieType
    {
        WeakZombie,
        NormalZombie,
        RangerZombie,
        StrongZombie,
        SpecialZombie,
        Boss,
        Underground,
    }

    public int damage;

    public float armor;

    public int health;

    public float speed;

    public List<DropItems> itemList;

    public ZombieType typeZombie;

    private void OnValidate()
    {
        damage = Mathf.Clamp(damage, 0, int.MaxValue);
        health = Mathf.Clamp(health, 1, int.MaxValue);
        // Armor is capped at health, which is why it is clamped after health has been forced to at
        // least 1.
        armor = Mathf.Clamp(armor, 0, health);

        if (itemList.Count == 0)
        {
            // An empty drop list gets a None entry with priority 10.
            itemList.Add(new DropItems(TypeItem.None, 10));
        }
    }
}

[System.Serializable]
public struct DropItems
{
    public TypeItem item;
    [Range(0, 10)]
    public int priority;

    public DropItems(TypeItem _item, int _priority)
    {
        item = _item;
        priority = _priority;
    }
}
