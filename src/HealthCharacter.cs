/*
 * Player health whose maximum and regeneration rate are read from AbilityCharacterController's
 * vitality each time it is enabled, then refilled by ResetHealth.
 */
using UnityEngine;

public class HealthCharacter : HealthController
{
    public float speedRegainHP = 4f;

    private AbilityCharacterController abilitiesController;
    private float healthRegain;

    private void Awake()
    {
        abilitiesController = FindObjectOfType<AbilityCharacterController>();
    }

    private void OnEnable()
    {
        healthRegain = 0;
        speedRegainHP = abilitiesController.GetAbilities.vitality.healthRegain;
        MaxHealth = abilitiesController.GetAbilities.vitality.healthPoints;
        ResetHealth();
    }

    /// <summary>
    /// Only whole points are added and the fraction carries over: at 4 HP/s, 0.3 s gives 1.2,
    /// adding 1 and keeping 0.2. Nothing regenerates at full health or at 0.
    /// </summary>
    private void Update()
    {
        if (CurrentHealth < MaxHealth && CurrentHealth > 0)
        {
            healthRegain += (Time.deltaTime * speedRegainHP);
            if (healthRegain >= 1)
            {
                CurrentHealth += (int)healthRegain;
                healthRegain -= (int)healthRegain;
            }
        }
    }

    public void RecoverHp(int numberRecover)
    {
        CurrentHealth += numberRecover;
    }
}
