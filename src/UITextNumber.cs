/*
 * Shows a number from 1 to 99 with the Images on the first two children, and hides the second
 * Image for one-digit numbers.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class UITextNumber : MonoBehaviour {

    public Sprite[] spriteNumber;
    private Image firstDigit;
    private Image secondDigit;

    void Awake()
    {
        firstDigit = transform.GetChild(0).GetComponent<Image>();
        secondDigit = transform.GetChild(1).GetComponent<Image>();
    }

    public void InitialNumber(int number)
    {
        // 0 shows as 1 and 150 as 99. 7 fills only the first slot; 42 fills 4 and 2.
        number = Mathf.Clamp(number, 1, 99);
        int _numeric = (int)char.GetNumericValue(number.ToString()[0]);
        firstDigit.sprite = spriteNumber[_numeric];
        if (number.ToString().Length > 1)
        {
            secondDigit.gameObject.SetActive(true);
            _numeric = (int)char.GetNumericValue(number.ToString()[1]);
            secondDigit.sprite = spriteNumber[_numeric];
        }
        else
        {
            secondDigit.gameObject.SetActive(false);
        }
    }
}
