/*
 * Asset holding one character's shop data, loaded from Resources by ShopDataController in
 * character order.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterShopConfig", menuName = ("Data/Shop/InitialCharacterConfig"), order = 0)]
public class CharacterShopConfig : ScriptableObject
{
    public Sprite nameImg;
    public GameObject characterSelectPrefab;
    public Sprite avatarImgShop;
    public string conversionShop;
    public string[] talent;
    public string weaponType;
    public int costBuy;
}
