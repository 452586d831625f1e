/*
 * Connects the potion buttons to the player. Start sets each button's count from GameManager,
 * capped at maximumInitilaPotion. HPPOTION_ADD and STPOTION_ADD events change the counts.
 * ProcessPotion uses a potion: it restores a percentage of the player's maximum, lowers both the
 * saved count and the displayed count, and records the use for analytics.
 */
using UnityEngine;
using System;

public class UIPotionManager : MonoBehaviour
{
    public UIPotionController hpPotion;
    public UIPotionController stPotion;

    public int maximumInitilaPotion = 3;

    HealthCharacter healthPlayer;
    WeaponController weaponPlayer;
    CharacterController playerController;

    AbilityCharacterController abilitiesController;
    private Action<Component, object> OnReceiveEventAddHpPotionRef;
    private Action<Component, object> OnReceiveEventAddStPotionRef;

    private void Awake()
    {
        abilitiesController = FindObjectOfType<AbilityCharacterController>();
        OnReceiveEventAddHpPotionRef = (sender, param) => UpdateUIHpPotion((int)param);
        OnReceiveEventAddStPotionRef = (sender, param) => UpdateUIStPotion((int)param);
    }

    // Registered on every enable, as OnDisable removes them.
    private void OnEnable()
    {
        this.RegisterListener(EventID.HPPOTION_ADD, OnReceiveEventAddHpPotionRef);
        this.RegisterListener(EventID.STPOTION_ADD, OnReceiveEventAddStPotionRef);
    }

    void Start()
    {

        healthPlayer = GameManager.Instance.Player.GetComponent<HealthCharacter>();
        weaponPlayer = GameManager.Instance.Player.GetComponentInChildren<WeaponController>();
        playerController = GameManager.Instance.Player.GetComponent<CharacterController>();

        // The saved count can be higher than the cap: with 5 saved and a cap of 3, the HUD shows
        // 3.
        int potionHp = Mathf.Clamp(GameManager.Instance.CurrentHpPotion, 0, maximumInitilaPotion);
        int potionSt = Mathf.Clamp(GameManager.Instance.CurrentStPotion, 0, maximumInitilaPotion);
        hpPotion.CurrentQuantify = potionHp;
        stPotion.CurrentQuantify = potionSt;
    }

    private void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.HPPOTION_ADD, OnReceiveEventAddHpPotionRef);
        EventGameHandleExtension.UnRegistListener(EventID.STPOTION_ADD, OnReceiveEventAddStPotionRef);
    }

    void UpdateUIHpPotion(int value)
    {
        hpPotion.CurrentQuantify += value;
    }

    void UpdateUIStPotion(int value)
    {
        stPotion.CurrentQuantify += value;
    }

    /// <summary>
    /// A full bar ends the call early, so no potion is spent. A type other than HP or ST passes
    /// both checks and the switch, so the effect receives 0.
    /// </summary>
    public void ProcessPotion(TypePotion typePotion)
    {
        if (typePotion == TypePotion.HP)
        {
            if (healthPlayer.MaxHealth == healthPlayer.CurrentHealth)
            {
                return;
            }
        }
        else if (typePotion == TypePotion.ST)
        {
            if (weaponPlayer.maxStamina == weaponPlayer.CurrentStamina)
            {
                return;
            }
        }

        int valueRecover = 0;
        switch (typePotion)
        {
            case TypePotion.HP:
                // The amount is truncated: max health 250 with a 30 percent effect restores 75.
                valueRecover = (int)(healthPlayer.MaxHealth * abilitiesController.GetAbilities.hpPotionEffect / 100f);
                healthPlayer.RecoverHp(valueRecover);

                // Both counts are lowered, keeping the saved stock and the button in step.
                GameManager.Instance.CurrentHpPotion--;
                hpPotion.CurrentQuantify--;
                AnalysisCollectionExtension.RegistData(AnalysisCommonAction.HP_POTION, 1);
                break;
            case TypePotion.ST:
                valueRecover = (int)(weaponPlayer.maxStamina * abilitiesController.GetAbilities.stPotionEffect / 100f);
                weaponPlayer.RecoverSt(valueRecover);

                GameManager.Instance.CurrentStPotion--;
                stPotion.CurrentQuantify--;
                AnalysisCollectionExtension.RegistData(AnalysisCommonAction.ST_POTION, 1);
                break;
        }

        playerController.ActiveEffectRecover(typePotion, valueRecover);
    }
}
