// Stand-in for UnityEngine.ParticleSystem: holds its play state (Play, Stop, isPlaying) and the legacy start settings; no particles are simulated.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_Time;

        /// <summary>Duration of one cycle in seconds (5 by default, as in Unity).</summary>
        public float duration { get; set; } = 5f;
        /// <summary>Looping systems play until stopped; others stop by themselves after duration.</summary>
        public bool loop { get; set; } = true;
        /// <summary>When true, the system starts playing as its object becomes active.</summary>
        public bool playOnAwake { get; set; } = true;

        // Legacy settable start values (obsolete in Unity, still used by the scripts).
        public float startRotation { get; set; }
        public float startLifetime { get; set; } = 5f;

        public bool isPlaying => m_Playing;

        /// <summary>Plays this system and its children.</summary>
        public void Play()
        {
            PlaySelf();
            ForChildren(p => p.PlaySelf());
        }

        void PlaySelf()
        {
            if (m_Playing) return;
            m_Time = 0f;
            m_Playing = true;
        }

        /// <summary>Stops this system and its children.</summary>
        public void Stop()
        {
            StopSelf();
            ForChildren(p => p.StopSelf());
        }

        void StopSelf()
        {
            m_Playing = false;
            m_Time = 0f;
        }

        void ForChildren(Action<ParticleSystem> action)
        {
            if (gameObject == null) return;
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                if (!ReferenceEquals(p, this)) action(p);
        }

        void OnEnable()
        {
            if (playOnAwake) PlaySelf();
        }

        void OnDisable() => m_Playing = false;

        void Update()
        {
            if (!m_Playing) return;
            m_Time += Time.deltaTime;
            if (!loop && m_Time >= duration + startLifetime) m_Playing = false;
        }
    }
}
