/*
 * Shows one result on the results screen and flags it when it beats the stored best.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRecordElement : MonoBehaviour 
{
    public Animator anim;
    public Text displayText;

    int highestValue;

    public void IntialHighestValue(int highestValue)
    {
        this.highestValue = highestValue;
    }

    public void Display(int value, ref bool getHighScore)
    {
        // A tie with the best does not count. The flag is only ever set to true, so it builds up
        // across calls.
        if (value > highestValue)
        {
            anim.SetTrigger("HighScore");
            getHighScore = true;
        }
        Display(value.ToString());
    }

    public void Display(string value)
    {
        anim.SetTrigger("Appear");
        displayText.text = value;
    }

}
