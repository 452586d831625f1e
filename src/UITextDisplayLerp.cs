/*
 * Animates a Text from its previous value to a new one, shown truncated to numberDisplay decimals
 * and followed by a unit suffix. SetValue cancels any running animation, plays the coin-run sound
 * and restarts from currentValue. Disabling resets currentValue to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UITextDisplayLerp : MonoBehaviour {

	public float speed = 2f;

	private IEnumerator ienumLerpToNewValue;

	private Text uiTextDisplay;

	private float currentValue;

	void Awake()
	{
		uiTextDisplay = GetComponent<Text>();
	}

	void OnDisable()
	{
		currentValue = 0;
	}

	public void SetValue(float value,string unitSuffix,int numberDisplay)
	{
		if (ienumLerpToNewValue != null)
		{
			StopCoroutine(ienumLerpToNewValue);
		}
        AudioManager.Instance.ShopSound.PlaySoundCoinRun();
		ienumLerpToNewValue = CoroutineLerpToNewValue(value, unitSuffix,numberDisplay);
		StartCoroutine(ienumLerpToNewValue);
	}

	IEnumerator CoroutineLerpToNewValue(float targetValue, string unitSuffix,int numberDisplay)
	{
		// Step size scales with the starting distance, so any change takes about 1 / speed
		// seconds, which is 0.5 s at the default speed.
		float _distance = Mathf.Abs(currentValue - targetValue);
		while (Mathf.Abs(targetValue - currentValue) > 0.02f)
		{
			currentValue = Mathf.MoveTowards(currentValue, targetValue,
						   Time.deltaTime * speed * _distance);
            float _displayValue 
                = (int)(currentValue *  Mathf.Pow(10,numberDisplay)) / Mathf.Pow(10,numberDisplay);
			uiTextDisplay.text = _displayValue.ToString() + " " + unitSuffix;
			yield return null;
		}
		// The loop stops within 0.02 of the target, so the value snaps to the target here. The
		// truncated result becomes the start of the next animation.
		currentValue = targetValue;
	    currentValue = (int)(currentValue *  Mathf.Pow(10,numberDisplay)) / Mathf.Pow(10,numberDisplay);	
		uiTextDisplay.text = currentValue.ToString() + " " + unitSuffix;
	}
}
