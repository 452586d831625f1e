/*
 * On every enable, writes a random tip from tipData into text after a red "Tip :" label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITipShowController : MonoBehaviour
{
    public TipData tipData;
    public Text text;

    void OnEnable()
    {
        string _tipText = "<size=40> <color=red> Tip : </color></size> ";
        // The integer Random.Range excludes its maximum, so the index runs from 0 to Length - 1.
        _tipText += "<i>" 
            + tipData.tips[Random.Range(0, tipData.tips.Length)]
            + "</i>";
        text.text = _tipText;
    }
}
