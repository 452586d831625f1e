/*
 * A short-lived pooled trigger that damages each object entering it on the chosen layers, then
 * returns to the pool after timeLife seconds.
 */
using System.Collections;
using UnityEngine;

public class ExplosionBox : MonoBehaviour
{
    public float timeLife = 1f;
    [Header("Component Field")]
    public LayerMask layerInteract;

    private int damage;

    /// <summary>
    /// Write-only; RocketAirCratf sets it right after spawning the box.
    /// </summary>
    public int Damage
    {
        set { damage = value; }
    }

    void OnEnable()
    {
        StartCoroutine(ReturnPool(timeLife));
    }

    IEnumerator ReturnPool(float wait)
    {
        yield return new WaitForSeconds(wait);
        SmartPool.Despawn(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Shifts 1 by the collider's layer to test the mask, e.g. layer 8 needs bit 256 set; the
        // object must also carry ITakeDamageZombie.
        if (((1 << coll.gameObject.layer) & layerInteract.value) > 0 && coll.gameObject.GetComponent<ITakeDamageZombie>() != null)
        {
            coll.gameObject.GetComponent<ITakeDamageZombie>().GetHurt(damage, transform.position, TypeDamagePlayer.Normal);
        }
    }
}
