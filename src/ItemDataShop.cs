/*
 * Describes one shop item: its type, name sprite, description text and price.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemShop", menuName = "Data/Shop/ItemShop", order = 1)]
[Serializable]
public class ItemDataShop : ScriptableObject
{
    public TypeItemShop typeItem;

    public Sprite textName;

    public string description;

    public int cost;
}
