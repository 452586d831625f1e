/*
 * Animates an Image's fill toward a target fraction. Each SetValue call stops the running
 * animation and starts a new one from the last shown value, so only one runs at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SliderDisplayValueController : MonoBehaviour
{
    public float speed = 2;

    private Image image;
    private float currentValue;
    private IEnumerator ienumLerpToNewValue;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    private void OnDisable()
    {
        // Only the tracked value is reset, not the fill, so the next SetValue after re-enabling
        // animates up from 0.
        currentValue = 0;
    }

    public void SetValue(float value)
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }

        // An out-of-range value is only logged; it is still animated to below.
        if (value > 1 || value < 0f)
        {
            Debug.Log("Invalid value!");
        }

        if (ienumLerpToNewValue != null)
        {
            StopCoroutine(ienumLerpToNewValue);
        }

        ienumLerpToNewValue = CoroutineLerpToNewValue(value);
        StartCoroutine(ienumLerpToNewValue);
    }

    private IEnumerator CoroutineLerpToNewValue(float value)
    {
        // The step is scaled by the starting gap, so any change takes about 1/speed seconds: with
        // speed 2, a 0.2 change and a 0.8 change both take about 0.5 s.
        var _distance = Mathf.Abs(value - currentValue);
        while (Mathf.Abs(value - currentValue) > 0.02f)
        {
            currentValue = Mathf.MoveTowards(currentValue, value, Time.deltaTime * speed * _distance);
            image.fillAmount = currentValue;
            yield return null;
        }

        // The loop stops within 0.02 of the target, so the last step snaps to it exactly.
        currentValue = value;
        image.fillAmount = currentValue;
    }
}
