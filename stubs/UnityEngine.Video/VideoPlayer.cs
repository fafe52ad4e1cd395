// Stand-in for UnityEngine.Video.VideoPlayer: holds its source (url or clip) and play state; no video is decoded.
using System;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }

    public sealed class VideoClip : Object
    {
        public double length { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        [NonSerialized] bool m_Playing, m_Prepared;
        [NonSerialized] double m_Time;

        string m_Url = "";

        public VideoSource source { get; set; } = VideoSource.VideoClip;
        VideoClip m_Clip;

        /// <summary>Setting a clip switches the source to VideoClip, as in Unity.</summary>
        public VideoClip clip
        {
            get => m_Clip;
            set
            {
                m_Clip = value;
                source = VideoSource.VideoClip;
                m_Prepared = false;
            }
        }

        /// <summary>Setting a URL switches the source to Url, as in Unity.</summary>
        public string url
        {
            get => m_Url;
            set
            {
                m_Url = value ?? "";
                source = VideoSource.Url;
                m_Prepared = false;
            }
        }

        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;

        public event EventHandler prepareCompleted;
        public new event EventHandler started;
        public event EventHandler loopPointReached;

        bool HasSource => source == VideoSource.Url ? !string.IsNullOrEmpty(m_Url) : clip != null;

        /// <summary>Prepares at once when there is a source.</summary>
        public void Prepare()
        {
            if (!HasSource || m_Prepared) return;
            m_Prepared = true;
            prepareCompleted?.Invoke(this);
        }

        /// <summary>Starts playback if the player is active and enabled and has a source (url or clip).</summary>
        public void Play()
        {
            if (!isActiveAndEnabled || !HasSource) return;
            Prepare();
            if (m_Playing) return;
            m_Time = 0;
            m_Playing = true;
            started?.Invoke(this);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Prepared = false;
            m_Time = 0;
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() => Stop();

        void Update()
        {
            if (!m_Playing) return;
            m_Time += Time.deltaTime * playbackSpeed;
            double length = source == VideoSource.VideoClip && clip != null ? clip.length : 0;
            if (length > 0 && m_Time >= length)
            {
                loopPointReached?.Invoke(this);
                if (isLooping) m_Time %= length;
                else m_Playing = false;
            }
        }
    }
}
