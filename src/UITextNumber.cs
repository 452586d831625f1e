using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class UITextNumber : MonoBehaviour {

    public Sprite[] spriteNumber;
    private Image firstText;
    private Image secondText;

    void Awake()
    {
        firstText = transform.GetChild(0).GetComponent<Image>();
        secondText = transform.GetChild(1).GetComponent<Image>();
    }

    /// <summary>
    /// Shows 1 to 99 with the first two children. The second child is hidden for one-digit values,
    /// and 0 shows as 1. spriteNumber needs the ten digit sprites.
    /// </summary>
    public void InitialNumber(int number)
    {
        number = Mathf.Clamp(number, 1, 99);
        int _numeric = (int)char.GetNumericValue(number.ToString()[0]);
        firstText.sprite = spriteNumber[_numeric];
        if (number.ToString().Length > 1)
        {
            secondText.gameObject.SetActive(true);
            _numeric = (int)char.GetNumericValue(number.ToString()[1]);
            secondText.sprite = spriteNumber[_numeric];
        }
        else
        {
            secondText.gameObject.SetActive(false);
        }
    }
}
