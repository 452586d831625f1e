/*
 * Draws a non-negative integer with one Image per digit, using child Images as right-aligned slots
 * and spriteNumber[d] for digit d. Slots are collected lazily, in Awake or on the first
 * DisplayNumber call, and that step also fixes the largest value that can be shown. Unused leading
 * slots are hidden in Default mode or show the zero sprite in ShowAll mode.
 */
using System.Collections.Generic;
using Dralaza;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Display number by sprite
/// </summary>
public class UISpriteTextDisplay : MonoBehaviour {

	public Sprite[] spriteNumber;

    public TypeDisplay typeDisplay;
    public enum TypeDisplay
    {
        Default,
        ShowAll
    }

	private List<Image> elementDigit;

	/// <summary>
	/// Reused buffer for the digit string; every DisplayNumber call clears it at the end.
	/// </summary>
	private System.Text.StringBuilder cachedString = new System.Text.StringBuilder(32);

	private int limitedNumber;

	void Awake()
	{
        if (elementDigit == null)
        {
            Initial();
        }
    }

	public void DisplayNumber(int number)
	{
        if (elementDigit == null)
        {
            Initial();
        }
        // Negatives show as 0. The upper bound is limitedNumber, so three slots show at most 999.
        number = Mathf.Clamp(number, 0, limitedNumber);
		cachedString.Append(number.ToString());
		
        // Handles the leading slots that get no digit. With 3 slots and 42 the string is "42", so
        // only slot 0 is handled here.
        for (int i = 0; i < elementDigit.Count - cachedString.Length; i++)
        {
            switch (typeDisplay)
            {
                case TypeDisplay.Default:
                    if (elementDigit[i].gameObject.activeSelf)
                    {
                        elementDigit[i].gameObject.SetActive(false);
                    }

                    break;
                case TypeDisplay.ShowAll:
                    if (!elementDigit[i].gameObject.activeSelf)
                    {
                        elementDigit[i].gameObject.SetActive(true);
                    }
                    elementDigit[i].sprite = spriteNumber[0];
                    elementDigit[i].SetNativeSize();
                    break;
            }
		}
		int _index = 0;
		// Fills the last slots left to right: for 42, slot 1 gets spriteNumber[4] and slot 2 gets
		// spriteNumber[2].
		for (int i = elementDigit.Count - cachedString.Length; i < elementDigit.Count; i++)
        {
            if (!elementDigit[i].gameObject.activeSelf)
            {
                elementDigit[i].gameObject.SetActive(true);
            }
            char _char = cachedString.ToString()[_index];
            int _number = (int)char.GetNumericValue(_char);
            elementDigit[i].sprite = spriteNumber[_number];
            elementDigit[i].SetNativeSize();
            _index++;
        }
        cachedString.Clear();
	}
    
    private void Initial()
    {
        elementDigit = new List<Image>();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Image>())
            {
                elementDigit.Add(transform.GetChild(i).GetComponent<Image>());
            }
        }
        // Computed as 10^n - 1 for n slots. Children without an Image are skipped and do not
        // count.
        limitedNumber
            = (int)(Mathf.Pow(10, elementDigit.Count)) - 1;
    }
}
