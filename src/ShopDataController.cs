/*
 * Holds the shop configs and the selected character index. Configs are loaded once, on the first
 * GetCharacterConfig call, from Resources under Data/Shop/ConfigShop_ plus each character's name.
 * They follow the order of CharacterManagers' list, so one index addresses both. Selection is
 * forwarded to CharacterManagers and the info panel, and the last played index is kept in
 * PlayerPrefs, read by IntialSelectCharacter and written by SetLastCharacterPlay and on quit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopDataController : MonoBehaviour
{
    public CharacterShopConfig currentCharacterSelected { get; private set; }

    UIInformationCharacter uiInformationCharacter;
    List<CharacterShopConfig> characterShopConfig;
    int currentSelected = 0;
    int indexLastCharacterPlay = 0;
    readonly string keyLastCharacterPlay = "LastCharacterPlay";
    readonly string prefixPath = "Data/Shop/";
    readonly string prefixName = "ConfigShop_";


    void Awake()
    {
        characterShopConfig = new List<CharacterShopConfig>();
        uiInformationCharacter = FindObjectOfType<UIInformationCharacter>();
    }

    /// <summary>
    /// Reads the config list by index, so the configs must already be loaded and the index must be
    /// valid in both lists.
    /// </summary>
    public void SelectCharacter(int index)
    {
        CharacterManagers.Instance.SelectedCharacter(index);

        uiInformationCharacter.SelectCharacter(CharacterManagers.Instance.CharacterSelected);
        currentCharacterSelected = characterShopConfig[index];
        currentSelected = index;
    }

    public void SetLastCharacterPlay() {
        indexLastCharacterPlay = currentSelected;
        SaveLastCharacterPlay(indexLastCharacterPlay);
    }

    public int GetPriceCurrentCharacter()
    {
        return characterShopConfig[currentSelected].costBuy;
    }

    public bool CheckCharacterUnlock(int index)
    {
        return CharacterManagers.Instance.listCharaters[index].IsUnlock;
    }

    /// <summary>
    /// Loads the saved index, selects it and returns it for the layout.
    /// </summary>
    public int IntialSelectCharacter()
    {
        indexLastCharacterPlay = GetLastCharacterPlay();
        SelectCharacter(indexLastCharacterPlay);
        return indexLastCharacterPlay;
    }

    public List<CharacterShopConfig> GetCharacterConfig()
    {
        // Loads only while the list is empty, so later calls return the same list.
        if (characterShopConfig.Count == 0)
        {
            LoadShopConfig();
        }
        return characterShopConfig;
    }

    void LoadShopConfig()
    {
        List<CharacterDataController> characters = CharacterManagers.Instance.listCharaters;
        uiInformationCharacter.Intial(characters);

        for (int i = 0; i < characters.Count; i++)
        {
            // Resources.Load returns null when no asset matches, and that null is still added,
            // which keeps the indices aligned.
            CharacterShopConfig config = Resources.Load<CharacterShopConfig>(prefixPath + prefixName + characters[i].config.nameCharacter);
            characterShopConfig.Add(config);
        }
    }

    /// <summary>
    /// Falls back to 0 when no value is stored and writes it back, so the key exists afterwards.
    /// </summary>
    int GetLastCharacterPlay() {
        int index;
        if (PlayerPrefs.HasKey(keyLastCharacterPlay)) {
            index = PlayerPrefs.GetInt(keyLastCharacterPlay);
        } else {
            index = 0;
        }
        SaveLastCharacterPlay(index);
        return index;
    }

    void SaveLastCharacterPlay(int indexLastCharacterPlay) {
        PlayerPrefs.SetInt(keyLastCharacterPlay, indexLastCharacterPlay);
    }

    /// <summary>
    /// Saves the index from the last SetLastCharacterPlay or from startup, not the one merely
    /// browsed.
    /// </summary>
    void OnApplicationQuit() {
        SaveLastCharacterPlay(indexLastCharacterPlay);
    }
}
