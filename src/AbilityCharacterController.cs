/*
 * Keeps the player's live ability values for a run and pushes each change onto the player's
 * weapon, health component and gameplay UI. GetAbilities must be read first: on that first read it
 * builds the working Abilities from the selected character's current abilities and caches the
 * player's HealthCharacter, WeaponController, the UI controller and the reward controller, which
 * every other method uses without a null check. Percentage upgrades are measured against
 * BaseAbilities while Change methods add flat amounts, and each attack change recomputes weapon
 * damage with the running attack boost.
 */
using UnityEngine;

public class AbilityCharacterController : MonoBehaviour
{
    private Abilities characterAbilities;
    private HealthCharacter playerHealth;
    private WeaponController playerWeapon;
    private UIGameplayController uiGameplay;

    private RewardPlayerController rewardController;

    /// <summary>
    /// Sum of active attack boosts in percent; timed boosts add here and take back their own share
    /// when they expire, so overlapping boosts stack additively.
    /// </summary>
    private float boostAttackValue;

    public Abilities GetAbilities
    {
        get
        {
            if (characterAbilities == null)
            {
                Abilities baseability = CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities;

                characterAbilities = new Abilities(baseability.strength, baseability.vitality, baseability.stamina, baseability.rangeAttack, baseability.bonusExp, baseability.pushForce, baseability.hpPotionEffect, baseability.stPotionEffect, baseability.limitedZombie);
                playerHealth = GameManager.Instance.Player.GetComponent<HealthCharacter>();
                playerWeapon = GameManager.Instance.Player.GetComponentInChildren<WeaponController>();
                uiGameplay = FindObjectOfType<UIGameplayController>();
                rewardController = FindObjectOfType<RewardPlayerController>();
            }

            return characterAbilities;
        }
    }

    public Abilities BaseAbilities
    {
        get
        {
            return CharacterManagers.Instance.CharacterSelected.GetCurrentAbilities;
        }
    }

    public void UpgradeAttackPower(int percentage)
    {
        // The step is computed from BaseAbilities rather than the working value, so repeated
        // upgrades add the same rounded amount each time: a base of 40 at 10 percent adds 4 on
        // every call.
        float percentValue = (float)BaseAbilities.strength.attackPower * percentage / 100f;
        characterAbilities.strength.attackPower += Mathf.RoundToInt(percentValue);

        // Damage is attack power plus the boost percent of it, truncated to an int: attack 30 with
        // a 50 percent boost gives 30 + 15 = 45.
        playerWeapon.damage = characterAbilities.strength.attackPower + (int)(boostAttackValue * characterAbilities.strength.attackPower / 100);
    }

    public void ChangeAttackPower(int value)
    {
        characterAbilities.strength.attackPower += value;

        playerWeapon.damage = characterAbilities.strength.attackPower + (int)(boostAttackValue * characterAbilities.strength.attackPower / 100);
    }

    /// <summary>
    /// Permanent boost: it raises the running percent with no timer to remove it again.
    /// </summary>
    public void BoostAttack(float boostValue)
    {
        boostAttackValue += boostValue;

        playerWeapon.damage = characterAbilities.strength.attackPower + (int)(boostAttackValue * characterAbilities.strength.attackPower / 100);
    }

    /// <summary>
    /// Each call runs its own coroutine, so several timed boosts can be active at once.
    /// </summary>
    public void BoostAttack(float boostValue, float timeLive)
    {
        StartCoroutine(CoroutineBoostAttack(boostValue, timeLive));
    }

    /// <summary>
    /// Applies the boost for timeLive seconds, then subtracts exactly that amount and recomputes
    /// damage, leaving any other boosts added meanwhile in place.
    /// </summary>
    private System.Collections.IEnumerator CoroutineBoostAttack(float boostValue, float timeLive)
    {
        boostAttackValue += boostValue;

        playerWeapon.damage = characterAbilities.strength.attackPower + (int)(boostAttackValue * characterAbilities.strength.attackPower / 100);

        yield return new WaitForSeconds(timeLive);

        boostAttackValue -= boostValue;
        playerWeapon.damage = characterAbilities.strength.attackPower + (int)(boostAttackValue * characterAbilities.strength.attackPower / 100);
    }

    public void ChangeAttackSpeed(float value)
    {
        // Lowers the value by value percent of its current amount, so cuts compound: 1.0 with two
        // 20 percent cuts becomes 0.8, then 0.64.
        characterAbilities.strength.attackSpeed -= characterAbilities.strength.attackSpeed * value / 100;
        playerWeapon.attackSpeed = characterAbilities.strength.attackSpeed;
    }

    /// <summary>
    /// Raises the maximum and the UI maximum only; unlike UpgradeMaxHP it does not refill current
    /// health.
    /// </summary>
    public void ChangeMaxHp(int value)
    {
        characterAbilities.vitality.healthPoints += value;
        playerHealth.MaxHealth = characterAbilities.vitality.healthPoints;
        uiGameplay.ChangeGUIMaxHealth(playerHealth.MaxHealth);
    }

    public void UpgradeMaxHP(int percentage)
    {
        float percentValue = (float)BaseAbilities.vitality.healthPoints * percentage / 100f;
        characterAbilities.vitality.healthPoints += Mathf.RoundToInt(percentValue);

        playerHealth.MaxHealth = characterAbilities.vitality.healthPoints;
        // Both the GUI and the health component are reset to the new maximum, so a percentage
        // upgrade also heals fully.
        uiGameplay.ResetGUIHealth(playerHealth.MaxHealth);
        playerHealth.ResetHealth();
    }

    public void ChangeRecoverHp(int value)
    {
        characterAbilities.vitality.healthRegain += value;
        playerHealth.speedRegainHP = characterAbilities.vitality.healthRegain;
    }

    public void ChangeMaxStamina(int value)
    {
        characterAbilities.stamina.staminaPoints += value;
        playerWeapon.maxStamina = characterAbilities.stamina.staminaPoints;
        uiGameplay.ChangeGUIMaxStamina(playerWeapon.maxStamina);
    }

    public void UpgradeMaxStamina(int percentage)
    {
        float percentValue = (float)BaseAbilities.stamina.staminaPoints * percentage / 100f;
        characterAbilities.stamina.staminaPoints += Mathf.RoundToInt(percentValue);

        playerWeapon.maxStamina = characterAbilities.stamina.staminaPoints;
        uiGameplay.ResetGUIStamina(playerWeapon.maxStamina);
        // As with health, the percentage upgrade refills stamina to the new maximum.
        playerWeapon.ResetStamina();
    }

    public void ChangeRecoverStamina(int value)
    {
        characterAbilities.stamina.staminaRegain += value;
        playerWeapon.recoverSpeedStamina = characterAbilities.stamina.staminaRegain;
    }

    public void ChangeCost(int value)
    {
        characterAbilities.stamina.cost += value;
        // A cost pushed below zero is set to 1; a cost of exactly 0 is kept.
        characterAbilities.stamina.cost = characterAbilities.stamina.cost >= 0 ? characterAbilities.stamina.cost : 1;

        playerWeapon.costStamina = characterAbilities.stamina.cost;
    }

    /// <summary>
    /// bonusExp and pushForce only change the stored values; nothing is pushed to another component
    /// here.
    /// </summary>
    public void ChangeExp(int value)
    {
        characterAbilities.bonusExp += value;
    }

    public void ChangePush(int value)
    {
        characterAbilities.pushForce += value;
    }

    public void ChangeEventUp(int value)
    {
        // Forwards straight to the reward controller; no ability value is stored.
        rewardController.IncreaseChangeSpawnPumpkin(value);
    }
}
