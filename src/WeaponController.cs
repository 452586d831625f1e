/*
 * Base weapon: it takes its stats from the character's abilities, manages stamina and gates
 * attacks, leaving hit logic to subclasses through AttackProcess. OnEnable loads power, speed,
 * stamina and range from AbilityCharacterController and refills stamina. Attack checks the
 * cooldown and stamina, spends the cost, raises OnStateAttack, plays the sound and calls
 * AttackProcess. Update regenerates stamina and reports whole-number changes through the
 * CurrentStamina setter.
 */
using System;
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    /// <summary>Event is invoked when player use ability attack of weapon</summary>
    public event Action<float> OnStateAttack;
    public event Action<int> OnStaminaChange;

    public LayerMask layerMask;

    public int maxStamina;

    /// <summary>
    /// Recover stamina speed p/s
    /// </summary>
    public float recoverSpeedStamina;

    /// <summary>Current stamina of weapon</summary>
    protected float currentStamina;

    /// <summary>
    /// The last whole value sent to OnStaminaChange, used to suppress repeats.
    /// </summary>
    private int lastStamina;

    public int CurrentStamina
    {
        get
        {
            return (int)currentStamina;
        }
        // The setter never stores stamina. It only raises OnStaminaChange when the value differs
        // from the last one sent, and lastStamina updates only when a listener exists.
        set
        {
            if (lastStamina != value && OnStaminaChange != null)
            {
                OnStaminaChange.Invoke(value);
                lastStamina = value;
            }
        }
    }
    /// <summary>Attack range of weapon</summary>
    public float rangeAttack = 4f;

    /// <summary>Add plus range attack of weapon in skill boost</summary>
    public float rangeBonus = 2f;


    public int damage;

    /// <summary>Speed attack speed (second/time)</summary>
    public float attackSpeed = 0.4f;

    public AudioClip weaponSound;

    public AudioClip weaponHit;

    protected RaycastHit2D[] hits;

    protected Transform characterTranform;

    /// <summary>
    /// Const max hit zombie is one time.
    /// </summary>
    private readonly int const_maxHit = 20;

    private float lastAttackTime = 0;

    /// <summary>
    /// Require stamina to attack
    /// </summary>
    public float costStamina = 8;

    private AbilityCharacterController abilityController;

    protected virtual void Awake()
    {
        hits = new RaycastHit2D[const_maxHit];
        abilityController = FindObjectOfType<AbilityCharacterController>();
        characterTranform = transform.root;
    }

    protected virtual void OnEnable()
    {
        // Stats are reloaded on every enable, so ability values that changed since the last enable
        // take effect.
        ApplyCharacterPower();
        currentStamina = maxStamina;
        currentStamina = (int)currentStamina;
    }

    public void Attack(TypeBoost typeBoostAttack, float directAttack)
    {
        // Both gates must pass. With attackSpeed 0.4 and the last attack at 10.0, the next attack
        // succeeds only once the time passes 10.4, and stamina must be at least costStamina.
        if (lastAttackTime + attackSpeed < Time.time && currentStamina >= costStamina)
        {
            // Spending here raises no event; Update reports the drop next frame because stamina is
            // now below max.
            currentStamina -= costStamina;
            
            lastAttackTime = Time.time;

            OnStateAttack?.Invoke(directAttack);

            AudioManager.Instance.GameplaySound.PlaySoundWeapon(weaponSound);

            AttackProcess(typeBoostAttack);
        }
    }

    public void RecoverSt(int numberRecover)
    {
        currentStamina += numberRecover;
        // The clamp keeps recovery from overfilling past maxStamina before the new whole value is
        // reported.
        currentStamina = Mathf.Clamp(currentStamina, 0, maxStamina);
        CurrentStamina = (int)currentStamina;
    }

    public void ResetStamina()
    {
        // The refill raises no OnStaminaChange, and Update will not report it either, since
        // stamina is no longer below max.
        currentStamina = maxStamina;
    }

    public void PlaySound()
    {
        if (weaponSound != null)
        {
            AudioManager.Instance.GameplaySound.PlaySoundWeapon(weaponSound);
        }
    }

    protected virtual void AttackProcess(TypeBoost typeBoostAttack)
    {
    }


    /// <summary>
    /// Event attack miss
    /// </summary>
    protected void AttackMiss()
    {
        this.PostEvent(EventID.RESET_COMBO);
    }


    protected void ActiveEffectBoostAttack(GameObject prefEffectBoostGetHit, Vector3 hitPosition, Transform targetGetHit)
    {
        GameObject effect = SmartPool.Spawn(prefEffectBoostGetHit, hitPosition, prefEffectBoostGetHit.transform.rotation);
        
        // direct is 1 when the hit is left of the weapon. Example: with the weapon at x 2 and a
        // hit at x 0, the effect sits at -0.5, half a unit past the hit away from the weapon, with
        // x scale 1.
        float direct = Mathf.Sign(transform.position.x - hitPosition.x);

        effect.transform.position = new Vector3(hitPosition.x - direct * 0.5f, hitPosition.y);

        effect.transform.localScale = new Vector3(direct, 1, 1);

        // Sorting uses the target's y, so the effect layers with the zombie that was hit.
        effect.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(targetGetHit.position.y);
    }


    private void ApplyCharacterPower()
    {
        damage = abilityController.GetAbilities.strength.attackPower;
        attackSpeed = abilityController.GetAbilities.strength.attackSpeed;
        maxStamina = abilityController.GetAbilities.stamina.staminaPoints;
        recoverSpeedStamina = abilityController.GetAbilities.stamina.staminaRegain;
        costStamina = abilityController.GetAbilities.stamina.cost;
        rangeAttack = abilityController.GetAbilities.rangeAttack;
  }


    private void Update()
    {
        if (currentStamina < maxStamina)
        {
            // Regenerates recoverSpeedStamina per second; at 5 per second and 60 frames per
            // second, that adds about 0.083 a frame. The integer cast means OnStaminaChange fires
            // only when the whole part changes.
            currentStamina = Mathf.Clamp(currentStamina + Time.deltaTime*recoverSpeedStamina, 0, maxStamina);
            CurrentStamina = Mathf.Clamp((int)currentStamina, 0, maxStamina);
        }
    }
}
