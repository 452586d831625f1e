/*
 * Fires a shotgun blast in two stages. A first ray up to rangeAttack finds the nearest target. A
 * second ray from that hit point then covers rangeSpread, widened by rangeBonus under the range
 * boost, and damages every zombie along it. A first ray that hits nothing counts as a miss.
 */
using UnityEngine;

public class ShotGunController : WeaponController
{
    /// <summary>Instantiate on muzzle shotgun</summary>
    public GameObject effectShot;
    /// <summary>Instatiate on zombie when zombie get hit</summary>
    public GameObject prefEffectAttackBoostGetHit;
    public GameObject preEffectLongRangeHit;

    /// <summary>Range spread of shotgun</summary>
    public float rangeSpread = 1f;
    /// <summary>Add plus range spread of shotgun in skill boost</summary>
    public float rangeUpgradeSpread = 3;

    /// <summary>Offset raycast on Y axis</summary>
    public float offsetRaycastY = -0.5f;


    protected override void AttackProcess(TypeBoost typeBoostAttack)
    {
        base.AttackProcess(typeBoostAttack);

        var effect = SmartPool.Spawn(effectShot, transform.position, Quaternion.identity);
        // The muzzle effect is mirrored to the character's facing through the sign of the root's x
        // scale.
        effect.transform.localScale = new Vector3(Mathf.Sign(transform.root.localScale.x), 1, 1);

        var direct = Mathf.Sign(transform.root.localScale.x);
        var rangeByBoost = (typeBoostAttack & TypeBoost.RangeBoost) != 0 ? rangeSpread + rangeBonus : rangeSpread;

        // Raycast returns only the first collider hit; the result converts to true only when
        // something was hit.
        var first = Physics2D.Raycast(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY), -transform.right * direct, rangeAttack, layerMask);

        if (first)
        {
            // The spread starts at the first hit point, so the first target is included. With
            // spread 1 and bonus 2, the cast reaches 3 units from that point.
            hits = Physics2D.RaycastAll(first.point, -transform.right * direct, rangeByBoost, layerMask);

            for (int i = 0; i < hits.Length; i++)
            {
                // Apply damage Zombie
                hits[i].transform.GetComponent<ITakeDamageZombie>().GetHurt(damage, hits[i].point, TypeDamagePlayer.Normal);


                // Spawn fx boost get hit
                if ((typeBoostAttack & TypeBoost.AttackBoost) != 0)
                {
                    ActiveEffectBoostAttack(prefEffectAttackBoostGetHit, hits[i].point, hits[i].transform);
                }


                if ((typeBoostAttack & TypeBoost.RangeBoost) != 0)
                {
                    ActiveEffectBoostAttack(preEffectLongRangeHit, hits[i].point, hits[i].transform);
                }
            }
        }
        else
        {
            AttackMiss();
        }
    }


    private void OnDrawGizmos()
    {
        // Set here so the gizmo has a root even when Awake has not run, as in edit mode.
        characterTranform = transform.root;
        Gizmos.DrawRay(new Vector3(characterTranform.position.x, transform.position.y + offsetRaycastY),
              -transform.right * Mathf.Sign(transform.root.localScale.x) * rangeAttack);
    }
}
