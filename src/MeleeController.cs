/*
 * Melee weapon with a timed combo. Each swing hits every collider within range and scales damage
 * by the current combo index. Each swing also restarts a coroutine that advances the index, or
 * resets it if the next swing does not come within timeCombo. The index also drives the Combo
 * integer on the root's animator.
 */
using System.Collections;
using UnityEngine;

public class MeleeController : WeaponController
{
    public GameObject prefEffectAttackBoostGetHit;
    public GameObject prefEffectRangeBoost;
    public float offsetRaycastY = -0.5f;
    public float timeCombo = 0.2f;
    public int numberCombo = 3;
    public float valueBonusCombo = 10;

    private Animator anim;
    private IEnumerator ienumComboCouting;
    private int currentComboIndex;
    private float timer;

    protected override void Awake()
    {
        base.Awake();
        anim = transform.root.GetComponent<Animator>();
    }
    /// <summary>
    /// Awake has already cached anim by this point; the animator starts at combo 0.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        anim.SetInteger("Combo", 0);
    }
    protected override void AttackProcess(TypeBoost typeBoostAttack)
    {
        base.AttackProcess(typeBoostAttack);

        // Kiểm tra hướng attack
        float _direct = Mathf.Sign(transform.root.localScale.x);
        float tempRange;
        // RangeBoost extends the reach by rangeBonus and spawns the range effect at y 0.
        if (((typeBoostAttack & TypeBoost.RangeBoost) != 0))
        {
            tempRange = rangeAttack + rangeBonus;
            ActiveEffectBoostRangeAttack(prefEffectRangeBoost, _direct);
        }
        else
        {
            tempRange = rangeAttack;
        }

        hits = Physics2D.RaycastAll(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * _direct, tempRange, layerMask);
        for (int i = 0; i < hits.Length; i++)
        {
            AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);
            // The index still holds this swing's value, because the coroutine started below raises
            // it only after the hits. Stamina drops by the index for each target hit: the first
            // swing costs nothing and the third costs 2 per target, never going below 0.
            hits[i].transform.GetComponent<ITakeDamageZombie>().GetHurt(GetComboDamage(damage, currentComboIndex), hits[i].point, TypeDamagePlayer.Normal);
            currentStamina -= currentComboIndex;
            currentStamina = Mathf.Clamp(currentStamina, 0, float.MaxValue);
            if ((typeBoostAttack & TypeBoost.AttackBoost) != 0)
            {
                ActiveEffectBoostAttack(prefEffectAttackBoostGetHit, hits[i].point, hits[i].transform);
            }
        }
        if (hits.Length == 0)
        {
            AttackMiss();
        }
        if (ienumComboCouting != null)
        {
            StopCoroutine(ienumComboCouting);
        }
        ienumComboCouting = CoroutineComboCouting();
        StartCoroutine(ienumComboCouting);
    }

    private void ActiveEffectBoostRangeAttack(GameObject prefEffect, float direct)
    {
        GameObject effect = SmartPool.Spawn(prefEffect, new Vector3(transform.position.x, 0, 0), prefEffect.transform.rotation);
        effect.transform.localScale = new Vector3(-direct, 1, 1);
    }

    /// <summary>
    /// Adds valueBonusCombo percent per combo step, rounded down: power 20 at index 2 with bonus 10
    /// gives 20 + floor(4) = 24.
    /// </summary>
    private int GetComboDamage(int attackPower, int currentCombo)
    {
        return attackPower + Mathf.FloorToInt(attackPower * currentCombo * valueBonusCombo / 100);
    }

    /// <summary>
    /// Runs synchronously up to its first yield, so the index is raised inside the AttackProcess
    /// call. A swing within timeCombo keeps the chain going; otherwise the index and the animator
    /// go back to 0.
    /// </summary>
    private IEnumerator CoroutineComboCouting()
    {
        anim.SetInteger("Combo", currentComboIndex);
        currentComboIndex += 1;
        // After the last swing (numberCombo) the index returns to 0 at once, but the animator keeps
        // showing the last combo value.
        if (currentComboIndex >= numberCombo)
        {
            currentComboIndex = 0;
            yield break;
        }
        yield return new WaitForSeconds(timeCombo);
        currentComboIndex = 0;
        anim.SetInteger("Combo", currentComboIndex);
    }
}
