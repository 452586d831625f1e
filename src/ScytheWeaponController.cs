/*
 * Implements a melee sweep with a combo. Each attack casts a ray along -transform.right, flipped
 * by the character's facing, and damages every zombie it hits with damage that grows per combo
 * step. Each of those hits also drains stamina by the combo index. On the step with index 2, a
 * second ray in the opposite direction hits as well. A coroutine advances the combo index, drives
 * the animator's Combo parameter and resets both after timeCombo unless another attack comes
 * first.
 */
using System.Collections;
using UnityEngine;

public class ScytheWeaponController : WeaponController
{
    public GameObject prefEffectAttackBoostGetHit;
    public GameObject prefEffectRangeBoost;
    public float offsetRaycastY = -0.5f;
    public float timeCombo = 0.2f;
    public int numberCombo = 3;
    public float valueBonusCombo = 20;
    private Animator anim;
    private IEnumerator ienumComboCouting;
    private int currentComboIndex = 0;
    private float timer;


    protected override void Awake()
    {
        base.Awake();
        anim = transform.root.GetComponent<Animator>();
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        anim.SetInteger("Combo", 0);
    }


    protected override void AttackProcess(TypeBoost typeBoostAttack)
    {
        base.AttackProcess(typeBoostAttack);

        // The sign of the root's x scale gives the facing, 1 or -1 (a zero scale counts as 1), and
        // flips the rays and effects.
        float direct = Mathf.Sign(transform.root.localScale.x);

        float range = 0f;

        // Check Boost
        if ((typeBoostAttack & TypeBoost.RangeBoost) != 0)
        {
            range = rangeAttack + rangeBonus;
            ActiveEffectBoostRangeAttack(prefEffectRangeBoost, direct);

            // Index 2 sweeps both ways, so the range effect is also shown on the other side.
            if (currentComboIndex == 2)
            {
                ActiveEffectBoostRangeAttack(prefEffectRangeBoost, -direct);
            }
        }
        else
        {
            range = rangeAttack;
        }

        // The ray starts at the character's x but at the weapon's y plus offsetRaycastY.
        // RaycastAll returns a new array, which replaces hits.
        hits = Physics2D.RaycastAll(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY),
            -transform.right * direct, range, layerMask);


        for (int i = 0; i < hits.Length; i++)
        {
            AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);

            // Apply damage Zombie
            hits[i].transform.GetComponent<ITakeDamageZombie>().GetHurt(
                GetComboDamage(damage, currentComboIndex),
                hits[i].point, TypeDamagePlayer.Normal);
            // Each forward hit costs stamina equal to the combo index, so step 0 costs nothing
            // extra and step 2 costs 2 per zombie. The clamp keeps stamina from going below zero.
            currentStamina -= currentComboIndex;
            currentStamina = Mathf.Clamp(currentStamina, 0, float.MaxValue);

            // Spawn fx boost get hit
            if ((typeBoostAttack & TypeBoost.AttackBoost) != 0)
            {
                ActiveEffectBoostAttack(prefEffectAttackBoostGetHit, hits[i].point, hits[i].transform);
            }
        }


        //  Raycast and trail hit effect
        int forwardHits = hits.Length;
        // The forward hit count is saved before this point because the reverse sweep overwrites
        // hits.
        if (currentComboIndex == 2)
        {
            hits = Physics2D.RaycastAll(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY),
        transform.right * direct, range, layerMask);


            for (int i = 0; i < hits.Length; i++)
            {
                AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);

                // Apply damage Zombie
                hits[i].transform.GetComponent<ITakeDamageZombie>().GetHurt(
                    GetComboDamage(damage, currentComboIndex),
                    hits[i].point, TypeDamagePlayer.Normal);

                // Spawn fx boost get hit
                if ((typeBoostAttack & TypeBoost.AttackBoost) != 0)
                {
                    ActiveEffectBoostAttack(prefEffectAttackBoostGetHit, hits[i].point, hits[i].transform);
                }
            }
        }



        // Check attack miss: a miss only when neither sweep hit
        if (forwardHits == 0 && hits.Length == 0) AttackMiss();

        // Coutdown combo couting
        if (ienumComboCouting != null) StopCoroutine(ienumComboCouting);
        // Restarting the countdown on every attack keeps the combo going while attacks land within
        // timeCombo.
        ienumComboCouting = CoroutineComboCouting();

        StartCoroutine(ienumComboCouting);
    }


    private void ActiveEffectBoostRangeAttack(GameObject prefEffect, float direct)
    {
        // Range effects spawn at the weapon's x at y 0 and are mirrored by an x scale of -direct.
        GameObject effect = SmartPool.Spawn(prefEffect,
            new Vector3(transform.position.x, 0, 0), prefEffect.transform.rotation);

        effect.transform.localScale = new Vector3(-direct, 1, 1);
    }


    private int GetComboDamage(int attackPower, int currentCombo)
    {
        // Adds valueBonusCombo percent per combo step, rounded down. With 50 power and 20 percent,
        // step 0 gives 50, step 1 gives 60 and step 2 gives 70.
        return attackPower + Mathf.FloorToInt((attackPower) * currentCombo * valueBonusCombo / 100);
    }


    /// <summary>
    /// Sets the animator to the step just performed, then advances. After the last step
    /// (numberCombo) the index wraps to 0 at once, otherwise it returns to 0 after timeCombo.
    /// </summary>
    private IEnumerator CoroutineComboCouting()
    {
        anim.SetInteger("Combo", currentComboIndex);
        currentComboIndex++;

        // With numberCombo 3, the attack at index 2 brings the index to 3, which resets it to 0
        // with no timer.
        if (currentComboIndex >= numberCombo) { currentComboIndex = 0; yield break; }

        yield return new WaitForSeconds(timeCombo);
        currentComboIndex = 0;
        anim.SetInteger("Combo", currentComboIndex);
    }
}
