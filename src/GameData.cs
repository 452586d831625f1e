/*
 * Stores the player's gem count and item quantities in a ScriptableObject, saved and loaded
 * through Utility under one PlayerPrefs key, with a default asset path passed to the loader. Item
 * quantities sit in a list that is searched linearly by type.
 */
using Dralaza;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable, CreateAssetMenu(fileName = "GameData", menuName = "Data/InitialGameData", order = 2)]
public class GameData : ScriptableObject
{
    public int gem;

    public List<ItemData> items;

    private const string const_key = "GameData";
    private const string const_pathAsset = "Data/SaveData/InitialGameData";


    public static void SaveData(GameData gameData)
    {
        Utility.SaveData(gameData, const_key);
    }


    public static GameData LoadData()
    {
        return Utility.LoadDataScriptableObj<GameData>(const_key, const_pathAsset);
    }


    public static void DeleteData()
    {
        PlayerPrefs.DeleteKey(const_key);
    }


    /// <summary>
    /// Overwrites the first entry of that type, or appends a new one when none exists.
    /// </summary>
    public void SetItemValue(TypeItemShop typeItem, int value)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].typeItem == typeItem)
            {
                items[i] = new ItemData { typeItem = typeItem, quantify = value };
                return;
            }
        }
        items.Add(new ItemData { typeItem = typeItem, quantify = value });
    }

    /// <summary>
    /// Get value of item current.
    /// </summary>
    public int GetItemValue(TypeItemShop typeItem)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].typeItem == typeItem)
            {
                return items[i].quantify;
            }
        }
        // A missing type is added with quantity 0, so even a read can grow the list.
        items.Add(new ItemData { typeItem = typeItem, quantify = 0 });
        return 0;
    }

    private void OnValidate()
    {
        // Stops gem from going negative when it is edited in the Inspector.
        gem = Mathf.Clamp(gem, 0, int.MaxValue);
    }
}
