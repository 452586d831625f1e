/*
 * Home menu button handlers: start loads the shop scene with a short black fade, rate and Facebook
 * go through ServiceManagerExtension, and settings opens its panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Dralaza.UI;
using Facebook.Unity;

public class UIHomeRoot : MonoBehaviour
{
    public GameObject uiSetting;

    public void StartButtonClick()
    {
        SceneManager.LoadScene("Scn_Shop");
        FadeTransition.LoadLevel(0.1f, Color.black);
    }
    
    public void Rate() {
        ServiceManagerExtension.Rate();
    }

    public void FacebookButton() {
        ServiceManagerExtension.ConnectFacebook();
    }

    public void SetttingButton() {
        uiSetting.SetActive(true);
    }

}
