using System.Collections;
using UnityEngine;

public class FX_FollowDeactive : MonoBehaviour
{
    /// <summary>
    /// flag when despawn blood.
    /// In despawn this pool and SmartPool call OnDisable so we  cal skip disable call when we use SmartPool.
    /// </summary>
    private bool isReset = false;

    public float timeAlive = 0.2f;

    /// <summary>
    /// isReset stays true from spawn until the timer despawns. Enabling again while it is set sends
    /// the object straight back to the pool instead of replaying.
    /// </summary>
    private void OnEnable()
    {
        if (isReset)
        {
            isReset = false;
            transform.SetParent(null);
            SmartPool.Despawn(gameObject);
            return;
        }

        GetComponent<ParticleSystem>().Play();
        StartCoroutine(DeactiveByTime(timeAlive));
        isReset = true;
    }

    private IEnumerator DeactiveByTime(float time)
    {
        yield return new WaitForSeconds(timeAlive);

        // Detached first so the pooled object no longer follows or deactivates with its former
        // parent.
        transform.SetParent(null);
        isReset = false;
        SmartPool.Despawn(gameObject);
    }
}
