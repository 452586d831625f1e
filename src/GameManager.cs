/*
 * Holds global game state: a lazily created singleton, the player object found by tag, and the
 * saved GameData with gem and potion counts. Start subscribes to the GEM_ADD, HPPOTION_ADD and
 * STPOTION_ADD events and routes each to the matching property setter. A gem change also posts
 * GEM_CHANGE with the difference and saves at once. The class also switches game speed through
 * Time.timeScale and stores whether the tutorial popup is disabled as a PlayerPrefs key.
 */
using Dralaza;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum TypeSpeedGame { x1 , x2 };
    private static GameManager instance = null;
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                // On first access with nothing cached, the instance comes from
                // SingletonManager.AddComponent.
                instance = SingletonManager.AddComponent<GameManager>();
            }
            return instance;
        }
        private set
        {

        }
    }

    private GameObject player;
    public GameObject Player
    {
        get
        {
            if (player == null)
            {
                // Found by the "Player" tag once and then cached; LoadCharacter overwrites the
                // cache with the spawned character.
                player = GameObject.FindGameObjectWithTag("Player");
            }
            return player;
        }
    }

    private GameData gameData;
    /// <summary>
    /// Loads saved data on first read. The setters below use the field directly, so this getter
    /// must have run before any of them.
    /// </summary>
    public GameData GetGameData { get { if (gameData == null)  gameData = GameData.LoadData(); return gameData;} }

    public int CurrentGem
    {
        get { return GetGameData.gem; }
        set 
        {
            // Posts the difference, e.g. going from 50 to 30 posts -20. Setting the same value
            // posts nothing but still saves.
            if(value != gameData.gem)
                this.PostEvent(EventID.GEM_CHANGE, value - gameData.gem);
            if (value < gameData.gem)
            {
                gameData.gem = value;
            }               
            else
            {
                gameData.gem = value;
            }
            SaveData();
        }
    }

    public int CurrentHpPotion
    {
        get { return GetGameData.GetItemValue(TypeItemShop.HPPotion); }
        // This setter does not call SaveData; potion counts reach storage on the next save, such
        // as from CallEndGame or a gem change.
        set { gameData.SetItemValue(TypeItemShop.HPPotion, value);}
    }

    public int CurrentStPotion
    {
        get { return GetGameData.GetItemValue(TypeItemShop.STPotion); }
        set { gameData.SetItemValue(TypeItemShop.STPotion, value); }
    }

    /// <summary>
    /// used for check when player die
    /// </summary>
    public bool isPlayerDie { get; set; }

    #region RgisterEvent

    System.Action<Component, object> OnReceiveEventAddGemRef;
    System.Action<Component, object> OnReceiveEventAddHpPotionRef;
    System.Action<Component, object> OnReceiveEventAddStPotionRef;

    #endregion RegisterEvent

    #region SPEED GAME
    private TypeSpeedGame currentSpeedGame = TypeSpeedGame.x1;
    /// <summary>
    /// The x2 mode runs at 1.5 times normal speed, not twice.
    /// </summary>
    private readonly float speedx2 = 1.5f;
    public TypeSpeedGame CurrentSpeedGame
    {
        get { return currentSpeedGame; }
    }
    #endregion

    #region PopUpTutorialSetting
    private readonly string keyDisableTutorial = "DisablePopUpTutorial";
    #endregion

    void Start()
    {
        // Each event parameter is cast to int, so whoever posts these events must pass an int.
        OnReceiveEventAddGemRef = (Component sender, object param) => { AddGem((int)param); };
        OnReceiveEventAddHpPotionRef = (Component sender, object param) => { AddHpPotion((int)param); };
        OnReceiveEventAddStPotionRef = (Component sender, object param) => { AddStPotion((int)param); };
        this.RegisterListener(EventID.GEM_ADD, OnReceiveEventAddGemRef);
        this.RegisterListener(EventID.HPPOTION_ADD, OnReceiveEventAddHpPotionRef);
        this.RegisterListener(EventID.STPOTION_ADD, OnReceiveEventAddStPotionRef);
    }

    void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.GEM_ADD, OnReceiveEventAddGemRef);
        EventGameHandleExtension.UnRegistListener(EventID.HPPOTION_ADD, OnReceiveEventAddHpPotionRef);
        EventGameHandleExtension.UnRegistListener(EventID.STPOTION_ADD, OnReceiveEventAddStPotionRef);
    }

    void AddGem(int value)
    {
        // The += reads through the getter, which loads gameData if needed, before the setter uses
        // the field.
        CurrentGem += value;
    }

    void AddHpPotion(int value)
    {
        CurrentHpPotion += value;
    }


    void AddStPotion(int value)
    {
        CurrentStPotion += value;
    }

    public void CallEndGame()
    {
        SaveData();
    }

    public void CallLoadToGamePlay()
    {
        isPlayerDie = false;
    }

    public void ResumeGame()
    {
        // Reapplies the scale of the current mode, e.g. 1.5 in x2, rather than always 1.
        Time.timeScale = (currentSpeedGame == TypeSpeedGame.x1) ? 1 : speedx2;
    }

    public void ResetSpeedGame()
    {
        currentSpeedGame = TypeSpeedGame.x1;
        Time.timeScale = 1f;
    }

    public void ChangeSpeedGame()
    {
        // Toggles the mode, then applies 1 or 1.5 to match it.
        currentSpeedGame = (currentSpeedGame == TypeSpeedGame.x1) ? TypeSpeedGame.x2 : TypeSpeedGame.x1;
        switch (currentSpeedGame)
        {
            case TypeSpeedGame.x1:
                Time.timeScale = 1f;
                break;
            case TypeSpeedGame.x2:
                Time.timeScale = speedx2;
                break;
        }
    }

    public bool IsTutorialActive()
    {
        // Only the key's presence matters; the "Save" string written below is never read back.
        return !PlayerPrefs.HasKey(keyDisableTutorial);
    }

    public void ActiveShowTutorial()
    {
        PlayerPrefs.DeleteKey(keyDisableTutorial);
    }

    public void DiactiveShowTutorial()
    {
        PlayerPrefs.SetString(keyDisableTutorial, "Save");
    }

    public void LoadCharacter()
    {
        player = Instantiate(CharacterManagers.Instance.LoadCharacter());
        player.transform.position = Vector3.zero;
    }

    private void SaveData()
    {
        GameData.SaveData(gameData);
    }
}
