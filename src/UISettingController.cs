/*
 * Settings panel that keeps three toggle buttons in line with the tutorial, music and sound-effect
 * settings. OnEnable reads each setting when the panel opens. Each switch method changes the
 * setting on GameManager or AudioManager, then reads it back to set its button, so the button
 * shows the stored state rather than an assumed one.
 */
using UnityEngine;

public class UISettingController : MonoBehaviour
{
    public SmartButton tutorialButton;
    public SmartButton soundBackgroundButton;
    public SmartButton soundfxButton;
    public GameObject uiGuide;
    public GameObject uiAbout;

    /// <summary>
    /// Looked up on every access, so the panel uses whatever singleton instances exist at that
    /// moment.
    /// </summary>
    GameManager gameManager { get { return GameManager.Instance; } }
    AudioManager audioManager { get { return AudioManager.Instance; } }

    void OnEnable()
    {
        SetButtonActive(tutorialButton, gameManager.IsTutorialActive());
        SetButtonActive(soundBackgroundButton, audioManager.CheckSoundBackgroundActive());
        SetButtonActive(soundfxButton, audioManager.CheckSoundEffectActive());
    }

    public void SwitchTutorial()
    {
        if (!gameManager.IsTutorialActive())
        {
            gameManager.ActiveShowTutorial();
        }
        else
        {
            gameManager.DiactiveShowTutorial();
        }
        SetButtonActive(tutorialButton, gameManager.IsTutorialActive());
    }

    public void SwitchSoundBackground()
    {
        audioManager.SwitchSoundBackground();
        SetButtonActive(soundBackgroundButton, audioManager.CheckSoundBackgroundActive());
    }

    public void SwitchSoundFx()
    {
        audioManager.SwitchSoundEffect();
        SetButtonActive(soundfxButton, audioManager.CheckSoundEffectActive());
    }

    public void ShowGuide()
    {
        uiGuide.SetActive(true);
    }

    public void ShowAbout()
    {
        uiAbout.SetActive(true);
    }

    /// <summary>
    /// Maps the flag to the button's active or inactive look.
    /// </summary>
    void SetButtonActive(SmartButton button, bool isActive)
    {
        if (isActive)
        {
            button.ActiveButton();
        }
        else
        {
            button.DeactiveButton();
        }
    }

}
