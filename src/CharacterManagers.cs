using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent singleton holding every character's data and the current selection.
/// </summary>
public class CharacterManagers : MonoBehaviour
{
    private CharacterDataController characterSelected;


    public static CharacterManagers Instance
    {
        get;
        private set;
    }


    public List<CharacterDataController> listCharaters;

    /// <summary>
    /// Get selected character
    /// </summary>
    public CharacterDataController CharacterSelected { get { return characterSelected; } }


    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // A second copy, as from reloading the scene, destroys itself so the first keeps its
            // loaded data and selection.
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // All data is loaded before selecting index 0, so listCharaters must not be empty.
            LoadData();
            SelectedCharacter(0);
        }
    }


    /// <summary>
    /// Load data of character before play game
    /// </summary>
    private void LoadData()
    {

        for (int i = 0; i < listCharaters.Count; i++)
        {
            listCharaters[i].InitialData();
        }

    }

    /// <summary>
    /// Load character prefab
    /// </summary>
    public GameObject LoadCharacter()
    {
        // Needs a prefab at Resources/Characters/Char_ plus the character name. Returns null if
        // none is found.
        return Resources.Load("Characters/Char_" + characterSelected.config.nameCharacter.ToString()) as GameObject;
    }


    /// <summary>
    /// Selected character by collector select character
    /// </summary>
    public void SelectedCharacter(int index)
    {
        characterSelected = listCharaters[index];
    }
}
