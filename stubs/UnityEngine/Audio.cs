// Stand-in for UnityEngine.AudioSource and AudioClip: no sound is made; a source holds its clip, settings and play state.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_Playing;

        public AudioClip clip { get; set; }
        /// <summary>True by default, as in Unity: the clip starts when the source becomes active and enabled.</summary>
        public bool playOnAwake { get; set; } = true;

        /// <summary>True from Play until Stop or disabling: the clips are blank, with no length to end.</summary>
        public bool isPlaying => m_Playing;

        // Unity only warns when asked to play a disabled source; nothing is printed here.
        bool CanPlay() => isActiveAndEnabled;

        /// <summary>Restarts the clip from the beginning. A disabled or inactive source, or no clip, plays nothing.</summary>
        public void Play()
        {
            if (!CanPlay() || clip == null) return;
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => Stop();
    }
}
