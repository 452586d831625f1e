/*
 * Plays the particle system on each enable and returns the object to SmartPool after timeAlive
 * seconds, so pooled effects recycle themselves.
 */
using System.Collections;
using UnityEngine;

public class FX_AutoDeactive : MonoBehaviour
{
    private ParticleSystem fx;

    public float timeAlive = 4;

    private void Awake()
    {
        fx = GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        fx.Play();
        StartCoroutine(DeactiveByTime(timeAlive));
    }

    private IEnumerator DeactiveByTime(float time)
    {
        yield return new WaitForSeconds(timeAlive);
        SmartPool.Despawn(gameObject);
    }

}
