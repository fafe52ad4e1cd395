// Stand-in for UnityEngine.ParticleSystem: holds its play state (Play, Stop, Pause, isPlaying) and the legacy start settings; no particles are simulated.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_Time;
        [NonSerialized] int m_PlayCount;

        /// <summary>Duration of one cycle in seconds (5 by default, as in Unity).</summary>
        public float duration { get; set; } = 5f;
        /// <summary>Looping systems play until stopped; others stop by themselves after duration.</summary>
        public bool loop { get; set; } = true;
        /// <summary>When true, the system starts playing as its object becomes active.</summary>
        public bool playOnAwake { get; set; } = true;

        // Legacy settable start values (obsolete in Unity, still used by the scripts).
        public float startRotation { get; set; }
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing && !m_Paused;
        public bool isEmitting => isPlaying;
        /// <summary>Seconds into the current cycle.</summary>
        public float time { get => m_Time; set => m_Time = value; }
        public int particleCount => 0;

        /// <summary>Stand-in extra: how many times Play has started this system.</summary>
        public int playCount => m_PlayCount;

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            if (!m_Playing || m_Paused)
            {
                if (!m_Paused) m_Time = 0f;
                m_Playing = true;
                m_Paused = false;
                m_PlayCount++;
            }
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            if (withChildren) ForChildren(p => p.Stop(false, stopBehavior));
        }

        public void Pause() => Pause(true);

        public void Pause(bool withChildren)
        {
            if (m_Playing) m_Paused = true;
            if (withChildren) ForChildren(p => p.Pause(false));
        }

        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) => m_Time += t;

        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => m_Playing;

        void ForChildren(Action<ParticleSystem> action)
        {
            if (gameObject == null) return;
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                if (!ReferenceEquals(p, this)) action(p);
        }

        void OnEnable()
        {
            if (playOnAwake) Play(false);
        }

        void OnDisable()
        {
            m_Playing = false;
            m_Paused = false;
        }

        void Update()
        {
            if (!m_Playing || m_Paused) return;
            m_Time += Time.deltaTime * playbackSpeed;
            if (!loop && m_Time >= startDelay + duration + startLifetime) m_Playing = false;
        }
    }
}
