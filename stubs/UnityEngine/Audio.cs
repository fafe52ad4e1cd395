// Stand-in for UnityEngine.AudioSource and AudioClip: no sound is made; a source holds its clip, settings and play state.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        /// <summary>Seconds: samples / frequency (0 for a clip made without samples).</summary>
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = Math.Max(0, lengthSamples), frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_Time;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>True by default, as in Unity: the clip starts when the source becomes active and enabled.</summary>
        public bool playOnAwake { get; set; } = true;

        /// <summary>True from Play until Stop, disabling, or the end of a non-looping clip (a clip of length 0 plays until stopped).</summary>
        public bool isPlaying => m_Playing;

        // Unity only warns when asked to play a disabled source; nothing is printed here.
        bool CanPlay() => isActiveAndEnabled;

        /// <summary>Restarts the clip from the beginning. A disabled or inactive source, or no clip, plays nothing.</summary>
        public void Play()
        {
            if (!CanPlay() || clip == null) return;
            m_Time = 0f;
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => Stop();

        void Update()
        {
            if (!m_Playing) return;
            // Sound runs on real time, not scaled game time.
            m_Time += Time.unscaledDeltaTime * Math.Abs(pitch);
            float length = clip != null ? clip.length : 0f;
            if (length <= 0f) return;
            if (m_Time >= length)
            {
                if (loop) m_Time %= length;
                else Stop();
            }
        }
    }
}
