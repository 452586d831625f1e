using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a value as bar length through localScale.x; a negative x mirrors the bar, and the sign is
/// kept.
/// </summary>
public class UIHealthController : MonoBehaviour
{
    public int maxHealth;
    public float speed = 1;
    
    Transform thisTranform;
    IEnumerator coroutineChangeHealth;

    public Transform tranform
    {
        get
        {
            if (thisTranform == null)
            {
                thisTranform = transform;
            }
            return thisTranform;
        }
    }

    public void InitialHealth(int maxHealth)
    {
        transform.localScale = new Vector3(Mathf.Sign(tranform.localScale.x), 1, 1);
        this.maxHealth = maxHealth;
    }

    public void SmoothChangeHealth(int currentHealth)
    {
        if (coroutineChangeHealth != null)
        {
            StopCoroutine(coroutineChangeHealth);
        }
        coroutineChangeHealth = WaitForChangeHealth(currentHealth);
        StartCoroutine(coroutineChangeHealth);
    }

    public void ChangeHealth(int currentHealth)
    {
        // Mirrored example: 30 of 120 gives -0.25.
        float scaleX = ((float)currentHealth / maxHealth) * Mathf.Sign(tranform.localScale.x);
        tranform.localScale = new Vector3(scaleX, tranform.localScale.y, tranform.localScale.z);
    }

    IEnumerator WaitForChangeHealth(float currentHealth)
    {
        // currentHealth is a float here, so the ratio is not integer division (30/120 would be 0).
        // The loop runs only while the bar is longer than the target; a mirrored bar's length is
        // its absolute scale.
        while (Mathf.Abs(tranform.localScale.x) > (currentHealth / maxHealth) + 0.01f)
        {
            tranform.localScale = Vector3.MoveTowards(tranform.localScale, new Vector3
                (currentHealth / maxHealth * Mathf.Sign(tranform.localScale.x), tranform.localScale.y, tranform.localScale.z), Time.deltaTime * speed);
            yield return null;
        }
    }
}
