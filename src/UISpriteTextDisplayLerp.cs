using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates a UISpriteTextDisplay from the last shown value to a new one.
/// </summary>
[RequireComponent(typeof(UISpriteTextDisplay))]
public class UISpriteTextDisplayLerp : MonoBehaviour {

	public float speed = 2f;

	private IEnumerator ienumLerpToNewValue;

	private UISpriteTextDisplay uiTextDisplay;

	private float currentValue;

	void Awake()
	{
		uiTextDisplay = GetComponent<UISpriteTextDisplay>();
	}

	void OnDisable()
	{
		// The next count after re-enabling starts from 0.
		currentValue = 0;
	}

	public void SetValue(int value)
	{
		// Stops the old run so two coroutines never write currentValue at once.
		if (ienumLerpToNewValue != null)
		{
			StopCoroutine(ienumLerpToNewValue);
		}
		ienumLerpToNewValue = CoroutineLerpToNewValue(value);
		StartCoroutine(ienumLerpToNewValue);
	}

	IEnumerator CoroutineLerpToNewValue(int targetValue)
	{
		int _displayIntValue = Mathf.RoundToInt(currentValue);
		// Draws the start, so after re-enabling the old digits give way to 0 even when the target is 0.
		uiTextDisplay.DisplayNumber(_displayIntValue);
		// The step scales with the starting distance, so any change takes about 1/speed seconds.
		// For example, 0 to 500 at speed 2 takes 0.5 s.
		float _distance = Mathf.Abs(targetValue - currentValue);
		while (Mathf.Abs(targetValue - currentValue) > 0.02f)
		{
			currentValue = Mathf
				.MoveTowards(currentValue,targetValue,
			Time.deltaTime * speed* _distance);
			int _roundedValue = Mathf.RoundToInt(currentValue);
			// Redraws only when the rounded value changes; rounding shows the target when the loop stops just short of it.
			if (_roundedValue != _displayIntValue)
			{
				_displayIntValue = _roundedValue;
				uiTextDisplay.DisplayNumber(_displayIntValue);
			}
			yield return null;
		}
	}
}
