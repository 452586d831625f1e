/*
 * Acts as a pistol whose every hit has a percentageIngmoreDamage percent chance to use
 * typeSpecialDamage instead of the normal damage type, at the same damage.
 */
using UnityEngine;

public class ArcherController : PistolController
{
    public TypeDamagePlayer typeSpecialDamage;
    public float percentageIngmoreDamage = 30;

    protected override void GiveDamageTarget(RaycastHit2D _hit)
    {
        float perRandom = UnityEngine.Random.Range(0f, 100f);
        // E.g. with 30, a roll of 29.9 takes the special branch and 30.0 the base hit.
        if (perRandom < percentageIngmoreDamage)
        {
            AudioManager.Instance.GameplaySound.PlaySoundWeaponHit(weaponHit);
            _hit.transform.GetComponent<ITakeDamageZombie>().GetHurt(damage, _hit.point, typeSpecialDamage);
        }
        else
        {
            base.GiveDamageTarget(_hit);
        }
    }
}
