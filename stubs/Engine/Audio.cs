// Stand-in for the Unity engine: AudioSource (no sound).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plays clips silently. isPlaying is true from Play until Stop, or for the clip's length (real time) unless it loops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float left;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => left > 0f;

        public void Play()
        {
            if (!Playable()) return;
            left = clip == null ? 0f : loop ? float.PositiveInfinity : clip.length;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !Playable()) return;
            left = Math.Max(left, clip.length);
        }

        public void Stop() => left = 0f;

        bool Playable()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => left = 0f;

        void Update() => left -= Time.unscaledDeltaTime;
    }
}
