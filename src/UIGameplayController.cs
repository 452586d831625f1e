/*
 * Drives the in-game HUD. It shows health and stamina bars and numbers, coin and gem counters,
 * wave and level numbers, the character avatar, the low-health warning and the pause panel. Start
 * looks up the player's health and weapon components and subscribes to their change events, and it
 * registers coin and gem listeners through stored delegates so the same instances can be removed
 * in OnDisable. The first values come from the ability controller and GameManager, and other game
 * code updates the HUD through the public Change and Reset methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGameplayController : MonoBehaviour
{
    [Serializable]
    public struct AvatarSetting
    {
        public Sprite sprite;
        public CharacterName name;
    }

    [Header("UI Component")]
    public UIHealthController uiHealth;
    public UIHealthController uiStamina;
    public Animator pauseAnim;

    [Header("Avatar")]
    public Image avatarImageGameplay;
    public AvatarSetting[] avatars;

    [Space(20)]
    [Header("Text setting:")]
    public UISpriteTextDisplay currentHealthDisplay;
    public UISpriteTextDisplay maxHealthDisplay;
    public UISpriteTextDisplay currentStaminaDisplay;
    public UISpriteTextDisplay maxStaminaDisplay;
    public UISpriteTextDisplay waveDisplay;
    public UISpriteTextDisplay levelDisplay;
    public SmartScore gemDisplay;
    public SmartScore coinDisplay;

    [Space(20)]
    [Header("Effect")]
    public GameObject healthWarningEffect;
    public GameObject uiPanelExp;
    public Animator waveAnim;
    [Range(0, 100)]
    public float percentageWarning = 20;

    AbilityCharacterController abilitiesController;

    HealthController healthPlayer;
    WeaponController weaponPlayer;
    /// <summary>
    /// These are kept in fields because unregistering needs the same delegate instances that were
    /// registered.
    /// </summary>
    private Action<Component, object> OnReveiveEventCoinChangeRef;
    private Action<Component, object> OnReceiveEventGemChangeRef;

    /// <summary>
    /// Awake runs before any Start, so the character has been loaded by the time Start reads
    /// GameManager.Instance.Player.
    /// </summary>
    private void Awake()
    {
        abilitiesController = FindObjectOfType<AbilityCharacterController>();
        GameManager.Instance.LoadCharacter();
    }

    void Start()
    {
        healthPlayer = GameManager.Instance.Player.GetComponent<HealthController>();
        uiHealth.InitialHealth(healthPlayer.MaxHealth);
        healthPlayer.OnHealthChange += ChangeHealth;

        weaponPlayer = GameManager.Instance.Player.GetComponentInChildren<WeaponController>();
        uiStamina.InitialHealth(weaponPlayer.maxStamina);
        weaponPlayer.OnStaminaChange += ChangeStamina;

        // The event payload is cast to int, so these events must carry an int.
        OnReveiveEventCoinChangeRef = (sender, param) => ChangeCoin((int)param);
        OnReceiveEventGemChangeRef = (sender, param) => ChangeGem((int)param);
        this.RegisterListener(EventID.COIN_CHANGE,OnReveiveEventCoinChangeRef);
        this.RegisterListener(EventID.GEM_CHANGE, OnReceiveEventGemChangeRef);


        // The first values come from the ability stats rather than the components' current values.
        ChangeHealth(abilitiesController.GetAbilities.vitality.healthPoints);
        ChangeStamina(abilitiesController.GetAbilities.stamina.staminaPoints);
        coinDisplay.Inital(0);
        gemDisplay.Inital(GameManager.Instance.CurrentGem);
        ChangeWaveNumber(1);
        ChangeLevelCharacter(1);

        avatarImageGameplay.sprite = GetAvatarImage();
    }

    private void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.COIN_CHANGE, OnReveiveEventCoinChangeRef);
        EventGameHandleExtension.UnRegistListener(EventID.GEM_CHANGE, OnReceiveEventGemChangeRef);
        healthPlayer.OnHealthChange -= ChangeHealth;
    }

    private void OnDestroy()
    {
        // The weapon may outlive the HUD, so its stamina event lets go of this handler.
        weaponPlayer.OnStaminaChange -= ChangeStamina;
    }

    /// <summary>
    /// The parameter shadows the field, so this.healthPlayer is the player's health component.
    /// </summary>
    public void ChangeHealth(int healthPlayer)
    {
        uiHealth.ChangeHealth(healthPlayer);
        currentHealthDisplay.DisplayNumber(healthPlayer);
        maxHealthDisplay.DisplayNumber(this.healthPlayer.MaxHealth);

        // At zero health the warning is turned off rather than on.
        if (healthPlayer == 0)
        {
            if (healthWarningEffect.activeSelf)
            {
                healthWarningEffect.SetActive(false);
            }
            return;
        }

        // The cast avoids integer division. With MaxHealth 200 and warning at 20, health 30 is 15
        // percent, which turns the warning on. The sound plays only when the warning first turns
        // on.
        if (((float)healthPlayer / this.healthPlayer.MaxHealth) * 100 < percentageWarning)
        {
            if (!healthWarningEffect.activeSelf)
            {
                healthWarningEffect.SetActive(true);
                AudioManager.Instance.GameplaySound.PlaySoundWarningLowHp();
            }
        }
        else
        {
            if (healthWarningEffect.activeSelf)
            {
                healthWarningEffect.SetActive(false);

            }
        }
    }

    public void ChangeStamina(int staminaPlayer)
    {
        currentStaminaDisplay.DisplayNumber(staminaPlayer);
        maxStaminaDisplay.DisplayNumber(weaponPlayer.maxStamina);
        uiStamina.ChangeHealth(staminaPlayer);
    }

    public void ResetStamina()
    {
        ChangeStamina(weaponPlayer.maxStamina);
    }

    public void ResetHealth()
    {
        ChangeHealth(healthPlayer.MaxHealth);
    }

    public void ChangeCoin(int valueChange)
    {
        coinDisplay.AddSccore(valueChange);
    }

    public void ChangeGem(int gemValue)
    {
        gemDisplay.AddSccore(gemValue);
    }

    public void ChangeWaveNumber(int waveValue)
    {
        waveDisplay.DisplayNumber(waveValue);
    }

    public void ChangeLevelCharacter(int levelValue)
    {
        levelDisplay.DisplayNumber(levelValue);
    }

    public void ResetGUIHealth(int maxHealth)
    {
        uiHealth.InitialHealth(maxHealth);
        ChangeHealth(maxHealth);
    }

    /// <summary>
    /// Only the bar's divisor changes here. The bar's scale is redrawn on the next ChangeHealth.
    /// </summary>
    public void ChangeGUIMaxHealth(int maxHealth)
    {
        uiHealth.maxHealth = maxHealth;

        currentHealthDisplay.DisplayNumber(healthPlayer.CurrentHealth);
        maxHealthDisplay.DisplayNumber(healthPlayer.MaxHealth);
    }

    public void ResetGUIStamina(int maxStamina)
    {
        uiStamina.InitialHealth(maxStamina);
        ChangeStamina(maxStamina);
    }

    public void ChangeGUIMaxStamina(int maxStamina)
    {
        uiStamina.maxHealth = maxStamina;
        currentStaminaDisplay.DisplayNumber(weaponPlayer.CurrentStamina);
        maxStaminaDisplay.DisplayNumber(maxStamina);
    }

    /// <summary>
    /// Only negative values are clamped. The panel stretches vertically by the given factor with no
    /// upper limit.
    /// </summary>
    public void ChangeExpPanel(float value)
    {
        value = Mathf.Clamp(value, 0f, float.MaxValue);
        uiPanelExp.transform.localScale = new Vector3(1, value, 1);
    }

    /// <summary>
    /// Get image avatar by the character name.
    /// </summary>
    /// <returns>Return sprite image.</returns>
    public Sprite GetAvatarImage()
    {
        // The first avatar entry whose name matches is used. If none matches, an error is logged
        // and null is returned. The game-over screen also uses this method.
        CharacterName currentCharacter = CharacterManagers.Instance.CharacterSelected.config.nameCharacter;
        for (int i = 0; i < avatars.Length; i++)
        {
            if (avatars[i].name == currentCharacter)
            {
                return avatars[i].sprite;
            }
        }
        Debug.LogError("Avatar not found!");
        return null;
    }

    #region Wave and Level
    public void Really()
    {
        waveAnim.SetTrigger("Really");
    }

    public void Warning()
    {
        waveAnim.SetTrigger("Warning");
    }

    public void NextTurn()
    {
        waveAnim.SetTrigger("NextTurn");
    }

    public void WaveClear()
    {
        waveAnim.SetTrigger("Clear");
    }
    #endregion

    #region ButtonPauseController
    /// <summary>
    /// Time is frozen before the panel animation is triggered.
    /// </summary>
    public void PauseGame()
    {
        pauseAnim.gameObject.SetActive(true);
        Time.timeScale = 0f;
        pauseAnim.SetTrigger("Appear");
    }
    public void Resume()
    {
        GameManager.Instance.ResumeGame();
        pauseAnim.SetTrigger("Disappear");
        pauseAnim.gameObject.SetActive(false);
    }

    public void ReturnHome()
    {
        GameManager.Instance.ResetSpeedGame();
        LoadingExtension.LoadSycLevel("Scn_Shop", 1);
    }
    #endregion
}
