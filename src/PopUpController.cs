/*
 * Shows the pop-up object and sets its text to the given message.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpController : MonoBehaviour
{
    public GameObject popUpObject;
    public Text textMsg;
    public void InitilaMessage(string msg)
    {
        popUpObject.SetActive(true);
        textMsg.text = msg;
    }
}
