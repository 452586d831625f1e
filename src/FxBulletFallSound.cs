/*
 * Plays the bullet fall sound whenever the particle system reports a collision.
 */
using UnityEngine;

public class FxBulletFallSound : MonoBehaviour
{
    private void OnParticleCollision()
    {        
        AudioManager.Instance.GameplaySound.PlaySoundBulletFall();
    }
}
