using UnityEngine;

/// <summary>
/// HUD counter for coins or gems. Keeps the total and counts the sprite digits towards it through
/// the UISpriteTextDisplayLerp (and its UISpriteTextDisplay) on the same object.
/// </summary>
[RequireComponent(typeof(UISpriteTextDisplayLerp))]
public class SmartScore : MonoBehaviour
{
    private int total;
    private UISpriteTextDisplayLerp displayLerp;

    void Awake()
    {
        displayLerp = GetComponent<UISpriteTextDisplayLerp>();
    }

    /// <summary>
    /// Sets the total. The digits show 0 and count up to it, as the lerp starts from 0.
    /// </summary>
    public void Inital(int value)
    {
        total = value;
        displayLerp.SetValue(total);
    }

    /// <summary>
    /// Adds delta (negative for a spend) and counts the digits to the new total.
    /// </summary>
    public void AddSccore(int delta)
    {
        total += delta;
        displayLerp.SetValue(total);
    }
}
