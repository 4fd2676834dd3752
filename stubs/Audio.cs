// Stand-in for the Unity engine (UnityEngine.AudioClip, AudioSource): a plain replacement so the game scripts build and run without Unity; not the real engine. No sound is played.
using System;

namespace UnityEngine
{
    /// <summary>Blank placeholder clip with no sound data, e.g. new AudioClip { name = "BGM0" }.</summary>
    public class AudioClip : Object { }

    /// <summary>Keeps its settings; makes no sound and prints nothing.</summary>
    public class AudioSource : Behaviour
    {
        float m_Volume = 1f;

        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool mute { get; set; }
        public bool loop { get; set; }

        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
