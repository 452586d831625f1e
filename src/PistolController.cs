/*
 * Single-shot gun weapon: each attack spawns a shot effect facing the character. It casts a ray
 * from the character root's x, at the weapon's height plus offsetRaycastY. Without RangeBoost only
 * the first collider hit is damaged; with it, every collider on the ray within the same
 * rangeAttack is. Damage goes through the virtual GiveDamageTarget, which subclasses can override
 * to change the damage type.
 */
using UnityEngine;

public class PistolController : WeaponController
{
    public GameObject effectShot;
    public GameObject prefEffectAttackBoostGetHit;
    public GameObject prefEffectRangeBoostGetHit;
    public float offsetRaycastY = -0.5f;

    protected override void AttackProcess(TypeBoost typeBoostAttack)
    {
        base.AttackProcess(typeBoostAttack);

        GameObject shot = SmartPool.Spawn(effectShot, transform.position, effectShot.transform.rotation);
        shot.transform.localScale = new Vector3(Mathf.Sign(transform.root.localScale.x), 1, 1);
        // A positive root x scale fires along -transform.right, a negative one along +right.
        float _direct = Mathf.Sign(transform.root.localScale.x);

        if (((typeBoostAttack & TypeBoost.RangeBoost) == 0))
        {
            RaycastHit2D hit = Physics2D.Raycast(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * _direct, rangeAttack, layerMask);

            if (hit)
            {
                GiveDamageTarget(hit);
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
            // Stores the hits in the inherited hits array. Each target gets its own damage call
            // and boost effects, and AttackMiss fires only when nothing is hit.
            hits = Physics2D.RaycastAll(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * _direct, rangeAttack, layerMask);
            for (int i = 0; i < hits.Length; i++)
            {
                GiveDamageTarget(hits[i]);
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
    /// Looks up ITakeDamageZombie on the hit transform and passes the ray's hit point as the damage
    /// position.
    /// </summary>
    protected virtual void GiveDamageTarget(RaycastHit2D _hit)
    {
        AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);
        _hit.transform.GetComponent<ITakeDamageZombie>().GetHurt(damage, _hit.point, TypeDamagePlayer.Normal);
    }

    /// <summary>
    /// Sets characterTranform itself so the ray of length rangeAttack can be drawn in the editor
    /// outside play mode.
    /// </summary>
    private void OnDrawGizmos()
    {
        characterTranform = transform.root;
        Gizmos.DrawRay(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * Mathf.Sign(transform.root.localScale.x) * rangeAttack);
    }
}
