/*
 * Keeps one audio manager alive across scenes and stores the two sound toggles as PlayerPrefs
 * keys, where the key merely existing means "disabled". Awake applies the saved effect setting to
 * the two button-click sources. The Switch methods flip a key, update those sources in the effect
 * case, and pass the change on to a SoundController found in the current scene. The Check methods
 * read the same keys, so UI can show the state without touching audio.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }
    private SoundGameplay gameplaySound;

    /// <summary>
    /// Cached on first use. Unity's null check also treats a destroyed object as null, so an
    /// instance in a new scene is looked up again.
    /// </summary>
    public SoundGameplay GameplaySound  {  get { if(gameplaySound == null)  gameplaySound = FindObjectOfType<SoundGameplay>(); return gameplaySound;}}

    private SoundShop shopSound;

    public SoundShop ShopSound  {  get { if(shopSound == null)  shopSound = FindObjectOfType<SoundShop>(); return shopSound;}}

    public AudioSource buttonClickAudioSource;
    public AudioClip buttonClickSound;

    public AudioSource buttonClickFocusAudioSource;
    public AudioClip buttonClickForcusSound;

    /// <summary>
    /// Every method checks only whether this key exists; the stored value 1 carries no meaning.
    /// </summary>
    private readonly string const_KeySoundEffect = "SoundEffectDisable";
    private readonly string const_KeySoundBackground = "SoundBackgroundDisable"; 

    void Awake()
    {
        // A second copy, such as one in a reloaded scene, destroys itself so the first one keeps
        // its sources and settings.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            if(PlayerPrefs.HasKey(const_KeySoundEffect))
            {
                buttonClickFocusAudioSource.mute = true;
                buttonClickAudioSource.mute = true;
            }else
            {
                buttonClickAudioSource.mute = false;
                buttonClickFocusAudioSource.mute = false;
            }
        }
    }

    public void SwitchSoundEffect()
    {
        if(!PlayerPrefs.HasKey(const_KeySoundEffect))
        {
            PlayerPrefs.SetInt(const_KeySoundEffect, 1);
            buttonClickAudioSource.mute = true;
            buttonClickFocusAudioSource.mute = true;
            // Requires a SoundController in the loaded scene when this is called.
            FindObjectOfType<SoundController>().DisableSoundEffect() ;
        }else
        {
            PlayerPrefs.DeleteKey(const_KeySoundEffect);
            buttonClickAudioSource.mute = false;
            buttonClickFocusAudioSource.mute = false;
            FindObjectOfType<SoundController>().EnableSoundEffect();
        }
    }

    public void SwitchSoundBackground()
    {
        if(!PlayerPrefs.HasKey(const_KeySoundBackground))
        {
            PlayerPrefs.SetInt(const_KeySoundBackground,1);
            FindObjectOfType<SoundController>().DisableSoundBackground() ;
        }else
        {
            PlayerPrefs.DeleteKey(const_KeySoundBackground);
            FindObjectOfType<SoundController>().EnableSoundBackground();
        }
    }

    public bool CheckSoundEffectActive()
    {
        return !PlayerPrefs.HasKey(const_KeySoundEffect);
    }

    public bool CheckSoundBackgroundActive()
    {
        return !PlayerPrefs.HasKey(const_KeySoundBackground);
    }

    public void PlaySoundButtonClick()
    {
        buttonClickAudioSource.PlayOneShot(buttonClickSound);
    }

    public void PlaySoundButtonFocus()
    {
        buttonClickFocusAudioSource.PlayOneShot(buttonClickForcusSound);
    }

}
