/*
 * Applies the saved sound settings at start and offers methods to mute or unmute sound. Background
 * muting touches only the AudioSource on soundBackgroundContainer itself; effect muting walks
 * every AudioSource under soundEffectContainer, its own included.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public Transform soundEffectContainer;
    public Transform soundBackgroundContainer;

    // Use this for initialization
    void Start()
    {
        // AudioManager's settings are read once here; later changes need the Enable and Disable
        // methods.
        if (AudioManager.Instance.CheckSoundBackgroundActive())
        {
            EnableSoundBackground();
        }
        else
        {
            DisableSoundBackground();
        }
        if (AudioManager.Instance.CheckSoundEffectActive())
        {
            EnableSoundEffect();
        }
        else
        {
            DisableSoundEffect();
        }
    }

    public void DisableSoundBackground()
    {
        soundBackgroundContainer.GetComponent<AudioSource>().mute = true;
    }

    public void DisableSoundEffect()
    {
        // GetComponentsInChildren without includeInactive skips inactive objects, so their sources
        // keep their mute state.
        AudioSource[] sounds = soundEffectContainer.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i].mute = true;
        }
    }

    public void EnableSoundBackground()
    {
        soundBackgroundContainer.GetComponent<AudioSource>().mute = false;
    }

    public void EnableSoundEffect()
    {
        AudioSource[] sounds = soundEffectContainer.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i].mute = false;
        }
    }
}
