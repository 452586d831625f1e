using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating number on a pooled world-space canvas (damage taken, health or stamina restored, an
/// upgrade's gain): shows the value, rises for timeAlive seconds and returns itself to the pool.
/// </summary>
public class TextNumber : MonoBehaviour
{
    public Text textNumber;
    public float speedUp = 1f;
    public float timeAlive = 0.8f;

    private Canvas canvas;
    private int defaultSortingOrder;

    /// <summary>Same scale as FXSortingLayerBaseOnYAxis, so numbers sort with the effects.</summary>
    private readonly int offset = 1000;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
        defaultSortingOrder = canvas.sortingOrder;
    }

    /// <summary>
    /// A lower yForSorting draws in front, as for the effects.
    /// </summary>
    public void InitialDigit(int value, float yForSorting)
    {
        textNumber.text = value.ToString();
        canvas.sortingOrder = defaultSortingOrder - (int)(yForSorting * offset);
        StopAllCoroutines();
        StartCoroutine(CoroutineRise());
    }

    private IEnumerator CoroutineRise()
    {
        for (float timer = 0; timer < timeAlive; timer += Time.deltaTime)
        {
            transform.position += Vector3.up * speedUp * Time.deltaTime;
            yield return null;
        }
        SmartPool.Despawn(gameObject);
    }
}
