/*
 * Machine-gun weapon: each attack spawns one muzzle effect, then a coroutine fires numberChain
 * rays spaced speedChain seconds apart. Without RangeBoost a ray damages only the first collider
 * it meets; with RangeBoost it damages every collider along the same rangeAttack. Rays start at
 * the character root's x and at the weapon's y plus offsetRaycastY, and point along
 * -transform.right times the facing sign.
 */
using System.Collections;
using UnityEngine;

public class MachineGunController : WeaponController
{
    public GameObject effectShot;
    public GameObject prefEffectAttackBoostGetHit;
    public GameObject prefEffectRangeBoostGetHit;

    public float offsetRaycastY = -0.5f;
    public int numberChain = 3;
    public float speedChain = 0.03f;

    /// <summary>
    /// Calls the base attack first, then reads the facing once, so turning during the burst does
    /// not change where the remaining shots go.
    /// </summary>
    protected override void AttackProcess(TypeBoost typeBoostAttack)
    {
        base.AttackProcess(typeBoostAttack);
        GameObject shot = SmartPool.Spawn(effectShot, transform.position, Quaternion.identity);
        shot.transform.localScale = new Vector3(Mathf.Sign(transform.root.localScale.x), 1, 1);
        float tempDirect = Mathf.Sign(transform.root.localScale.x);
        StartCoroutine(ChainGun(typeBoostAttack, tempDirect));
    }

    /// <summary>
    /// With the defaults, 3 rays at 0.03 s intervals: the last fires 0.06 s after the first.
    /// </summary>
    private IEnumerator ChainGun(TypeBoost typeBoostAttack, float _direct)
    {
        for (int i = 0; i < numberChain; i++)
        {
            GunProcess(typeBoostAttack, _direct);
            yield return new WaitForSeconds(speedChain);
        }
    }

    /// <summary>
    /// Each ray resolves on its own, so one burst can call AttackMiss up to numberChain times.
    /// </summary>
    private void GunProcess(TypeBoost typeBoostAttack, float _direct)
    {
        if (((typeBoostAttack & TypeBoost.RangeBoost) == 0))
        {
            RaycastHit2D hit = Physics2D.Raycast(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * _direct, rangeAttack, layerMask);

            if (hit)
            {
                AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);
                hit.transform.GetComponent<ITakeDamageZombie>().GetHurt(damage, hit.point, TypeDamagePlayer.Normal);
                if ((typeBoostAttack & TypeBoost.AttackBoost) != 0)
                {
                    ActiveEffectBoostAttack(prefEffectAttackBoostGetHit, hit.point, hit.transform);
                }
                if (((typeBoostAttack & TypeBoost.RangeBoost)) != 0)
                {
                    ActiveEffectBoostAttack(prefEffectRangeBoostGetHit, hit.point, hit.transform);
                }
            }
            else
            {
                AttackMiss();
            }
        }
        else
        {
            // Every collider on the ray takes full damage, its own hit sound and the boost
            // effects; AttackMiss runs only when the list is empty.
            RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * _direct, rangeAttack, layerMask);
            for (int i = 0; i < hits.Length; i++)
            {
                AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);
                hits[i].transform.GetComponent<ITakeDamageZombie>().GetHurt(damage, hits[i].point, TypeDamagePlayer.Normal);
                if ((typeBoostAttack & TypeBoost.AttackBoost) != 0)
                {
                    ActiveEffectBoostAttack(prefEffectAttackBoostGetHit, hits[i].point, hits[i].transform);
                }
                if (((typeBoostAttack & TypeBoost.RangeBoost)) != 0)
                {
                    ActiveEffectBoostAttack(prefEffectRangeBoostGetHit, hits[i].point, hits[i].transform);
                }
            }
            if (hits.Length == 0)
            {
                AttackMiss();
            }
        }
    }

    /// <summary>
    /// Sets characterTranform itself so the ray, of length rangeAttack, can be drawn in the editor
    /// outside play mode.
    /// </summary>
    private void OnDrawGizmos()
    {
        characterTranform = transform.root;
        Gizmos.DrawRay(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * Mathf.Sign(transform.root.localScale.x) * rangeAttack);
    }
}
