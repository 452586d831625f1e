// Stand-in for the Unity engine: AudioSource (no sound).

namespace UnityEngine
{
    /// <summary>Plays clips silently; playing a disabled source logs a warning.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        public void Play() => Playable();

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Playable();
        }

        public void Stop() { }

        bool Playable()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }
    }
}
