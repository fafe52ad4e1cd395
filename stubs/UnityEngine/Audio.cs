// Stand-in for UnityEngine.AudioSource and AudioClip: no sound is made; a source holds its clip, settings and play state.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        /// <summary>Seconds: samples / frequency (0 for a clip made without samples).</summary>
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = Math.Max(0, lengthSamples), channels = channels, frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_Time;
        [NonSerialized] int m_PlayCount;
        [NonSerialized] AudioClip m_LastOneShot;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        /// <summary>True by default, as in Unity: the clip starts when the source becomes active and enabled.</summary>
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        /// <summary>True from Play until Stop, disabling, or the end of a non-looping clip (a clip of length 0 plays until stopped).</summary>
        public bool isPlaying => m_Playing && !m_Paused;
        /// <summary>Seconds into the clip.</summary>
        public float time { get => m_Time; set => m_Time = value; }

        /// <summary>Stand-in extra: how many times Play or PlayOneShot actually started a sound on this source.</summary>
        public int playCount => m_PlayCount;
        /// <summary>Stand-in extra: the last clip given to PlayOneShot.</summary>
        public AudioClip lastOneShot => m_LastOneShot;

        // Unity only warns when asked to play a disabled source; nothing is printed here.
        bool CanPlay() => isActiveAndEnabled;

        /// <summary>Restarts the clip from the beginning. A disabled or inactive source, or no clip, plays nothing.</summary>
        public void Play()
        {
            if (!CanPlay() || clip == null) return;
            m_Time = 0f;
            m_Playing = true;
            m_Paused = false;
            m_PlayCount++;
        }

        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayScheduled(double time) => Play();

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !CanPlay()) return;
            m_LastOneShot = clip;
            m_PlayCount++;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Pause()
        {
            if (m_Playing) m_Paused = true;
        }

        public void UnPause() => m_Paused = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable() => Stop();

        void Update()
        {
            if (!m_Playing || m_Paused) return;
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
