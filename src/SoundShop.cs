using UnityEngine;

/// <summary>
/// The shop scene's sound bank. Effects play as one-shots on effectSource; the selected
/// character's animation sounds play on characterSource, which the non-character tabs silence.
/// Both sources sit under SoundController's soundEffectContainer, so it mutes them by the sound
/// settings.
/// </summary>
public class SoundShop : MonoBehaviour
{
    public AudioSource effectSource;
    public AudioSource characterSource;

    public AudioClip buySucceedSound;
    public AudioClip coinRunSound;
    public AudioClip missGemSound;
    public AudioClip panelAppearSound;
    public AudioClip unlockCharacterSound;
    public AudioClip upgradeAbilitiesSound;

    /// <summary>
    /// Set while a tab other than the character info is open; the character keeps animating, so
    /// its sounds are dropped rather than queued.
    /// </summary>
    private bool isCharacterSoundStopped;

    public void PlaySoundCharacter(AudioClip clip)
    {
        if (!isCharacterSoundStopped)
        {
            characterSource.PlayOneShot(clip);
        }
    }

    public void StopSoundCharacter()
    {
        isCharacterSoundStopped = true;
        characterSource.Stop();
    }

    public void ResumeSoundCharacter()
    {
        isCharacterSoundStopped = false;
    }

    public void PlaySoundBuySucceed()
    {
        effectSource.PlayOneShot(buySucceedSound);
    }

    public void PlaySoundCoinRun()
    {
        effectSource.PlayOneShot(coinRunSound);
    }

    public void PlaySoundMissGem()
    {
        effectSource.PlayOneShot(missGemSound);
    }

    public void PlaySoundPanelAppear()
    {
        effectSource.PlayOneShot(panelAppearSound);
    }

    public void PlaySoundUnlockCharacter()
    {
        effectSource.PlayOneShot(unlockCharacterSound);
    }

    public void PlaySoundUpgradeAbilities()
    {
        effectSource.PlayOneShot(upgradeAbilitiesSound);
    }
}
