/*
 * Keeps particle effects layered by vertical position. Each child particle renderer's sorting
 * order becomes its authored order minus the y position times offset, so effects lower on screen
 * draw in front. Awake records the authored orders once, and OnEnable applies them from the
 * object's own y when typeSorting is OneTime. Initial applies them from a given y and, with a
 * follow target, starts a per-frame coroutine that OnDisable stops.
 */
using System.Collections;
using UnityEngine;

public class FXSortingLayerBaseOnYAxis : MonoBehaviour
{
    public TypeSorting typeSorting;

    private ParticleSystemRenderer[] particleRenders;
    /// <summary>
    /// Authored orders are captured before any change and reused as the base, so repeated updates
    /// do not accumulate.
    /// </summary>
    private int[] defaultSortingOrders;
    private Transform followTranform;
    private float lastPosYAxist;

    private IEnumerator coroutineUpdateFX;

    /// <summary>
    /// Example: y 1.25 gives default minus 1250, and y -0.5 gives default plus 500; the 16-bit
    /// sorting order holds y within about ±32.
    /// </summary>
    private readonly int offset = 1000;

    private void Awake()
    {
        particleRenders = GetComponentsInChildren<ParticleSystemRenderer>();
        defaultSortingOrders = new int[particleRenders.Length];

        for (int i = 0; i < particleRenders.Length; i++)
        {
            defaultSortingOrders[i] = particleRenders[i].sortingOrder;
        }
    }


    private void OnEnable()
    {
        switch (typeSorting)
        {
            // Manual leaves ordering entirely to calls to Initial.
            case TypeSorting.Manual:
                break;
            case TypeSorting.OneTime:
                for (int i = 0; i < particleRenders.Length; i++)
                {
                    particleRenders[i].sortingOrder = -(int)(transform.position.y * offset) + defaultSortingOrders[i];
                }
                break;
            default:
                break;
        }
    }

    private void OnDisable()
    {
        if (coroutineUpdateFX != null) StopCoroutine(coroutineUpdateFX);
    }

    /// <summary>
    /// Initial effect with start position and follow target
    /// </summary>
    /// <param name="yAxis"></param>
    /// <param name="followTranform"></param>
    public void Initial(float yAxis, Transform followTranform = null)
    {
        // Load Render
        if (particleRenders == null)
        {
            // When the renderer cache is still unset, it is built here exactly as Awake does, so
            // the loop below has renderers and defaults to work from.
            particleRenders = GetComponentsInChildren<ParticleSystemRenderer>();
            defaultSortingOrders = new int[particleRenders.Length];

            for (int i = 0; i < particleRenders.Length; i++)
            {
                defaultSortingOrders[i] = particleRenders[i].sortingOrder;
            }
        }

        for (int i = 0; i < particleRenders.Length; i++)
        {
            particleRenders[i].sortingOrder = -(int)(yAxis * offset) + defaultSortingOrders[i];
        }

        // Without a follow target, the order is set once and no coroutine runs.
        if (followTranform)
        {
            lastPosYAxist = transform.position.y;
            this.followTranform = followTranform;
            coroutineUpdateFX = UpdateFX();
            StartCoroutine(coroutineUpdateFX);
        }
    }

    private IEnumerator UpdateFX()
    {
        while (true)
        {
            // Moves of 0.01 or less skip the update. Otherwise the order is recomputed from the
            // followed transform's y: y 0.75 gives the default minus 750.
            if (Mathf.Abs(lastPosYAxist - followTranform.position.y) > 0.01f)
            {
                for (int i = 0; i < particleRenders.Length; i++)
                {
                    particleRenders[i].sortingOrder = -(int)(followTranform.position.y * offset) + defaultSortingOrders[i];
                }
            }
            lastPosYAxist = transform.position.y;
            yield return null;
        }
    }
}
