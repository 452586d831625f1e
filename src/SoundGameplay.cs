using UnityEngine;

/// <summary>
/// The gameplay scene's sound bank. Effects play as one-shots on effectSource; map and boss music
/// loop on backgroundSource. The scene puts effectSource under SoundController's
/// soundEffectContainer and backgroundSource on its soundBackgroundContainer, so SoundController
/// mutes them by the sound settings.
/// </summary>
public class SoundGameplay : MonoBehaviour
{
    public AudioSource effectSource;
    public AudioSource backgroundSource;

    /// <summary>
    /// Music by map number: BackgroundManager's map 1 plays backgroundClips[0]; more maps than
    /// clips wrap round the list.
    /// </summary>
    [Header("Music")]
    public AudioClip[] backgroundClips;
    public AudioClip bossMusic;

    [Header("Effects")]
    public AudioClip levelUpSound;
    public AudioClip buffSkillSound;
    public AudioClip bulletFallSound;
    public AudioClip clickItemSound;
    public AudioClip coinHitUISound;
    public AudioClip explosionSound;
    public AudioClip footStepSound;
    public AudioClip gameOverSound;
    public AudioClip hitGroundSound;
    public AudioClip itemHitUISound;
    public AudioClip panelAppearSound;
    public AudioClip readySound;
    public AudioClip reviveSound;
    public AudioClip upgradeAbilitiesSound;
    public AudioClip usePotionSound;
    public AudioClip warningLowHpSound;
    public AudioClip waveClearSound;

    void Start()
    {
        // BackgroundManager starts on map 1 and asks for music only when the map changes.
        PlaySoundBackground(1);
    }

    public void PlaySoundBackground(int map)
    {
        PlayMusic(backgroundClips[(map - 1) % backgroundClips.Length]);
    }

    /// <summary>
    /// Replaces the map music until the next map's PlaySoundBackground.
    /// </summary>
    public void PlayBossMusic()
    {
        PlayMusic(bossMusic);
    }

    public void PlaySoundWeapon(AudioClip clip)
    {
        effectSource.PlayOneShot(clip);
    }

    public void PlaySoundWeaponHit(AudioClip clip)
    {
        effectSource.PlayOneShot(clip);
    }

    public void PlaySoundPlayerDie(AudioClip clip)
    {
        effectSource.PlayOneShot(clip);
    }

    public void PlayLevelUpSound()
    {
        effectSource.PlayOneShot(levelUpSound);
    }

    public void PlaySoundBuffSkill()
    {
        effectSource.PlayOneShot(buffSkillSound);
    }

    public void PlaySoundBulletFall()
    {
        effectSource.PlayOneShot(bulletFallSound);
    }

    public void PlaySoundClickItem()
    {
        effectSource.PlayOneShot(clickItemSound);
    }

    public void PlaySoundCoinHitUI()
    {
        effectSource.PlayOneShot(coinHitUISound);
    }

    public void PlaySoundExplosion()
    {
        effectSource.PlayOneShot(explosionSound);
    }

    public void PlaySoundFootStep()
    {
        effectSource.PlayOneShot(footStepSound);
    }

    public void PlaySoundGameOver()
    {
        effectSource.PlayOneShot(gameOverSound);
    }

    public void PlaySoundHitGround()
    {
        effectSource.PlayOneShot(hitGroundSound);
    }

    public void PlaySoundItemHitUI()
    {
        effectSource.PlayOneShot(itemHitUISound);
    }

    public void PlaySoundPanelAppear()
    {
        effectSource.PlayOneShot(panelAppearSound);
    }

    public void PlaySoundReady()
    {
        effectSource.PlayOneShot(readySound);
    }

    public void PlaySoundRevive()
    {
        effectSource.PlayOneShot(reviveSound);
    }

    public void PlaySoundUpgradeAbilities()
    {
        effectSource.PlayOneShot(upgradeAbilitiesSound);
    }

    public void PlaySoundUsePotion()
    {
        effectSource.PlayOneShot(usePotionSound);
    }

    public void PlaySoundWarningLowHp()
    {
        effectSource.PlayOneShot(warningLowHpSound);
    }

    public void PlaySoundWaveClear()
    {
        effectSource.PlayOneShot(waveClearSound);
    }

    private void PlayMusic(AudioClip clip)
    {
        backgroundSource.clip = clip;
        backgroundSource.loop = true;
        backgroundSource.Play();
    }
}
