// Stand-in for UnityEngine.Video.VideoPlayer: holds its source (url or clip) and play state; no video is decoded.
using System;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }

    public sealed class VideoClip : Object
    {
        public double length { get; set; }
        public string originalPath { get; set; } = "";
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        [NonSerialized] bool m_Playing, m_Paused, m_Prepared;
        [NonSerialized] double m_Time;
        [NonSerialized] int m_PlayCount;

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
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.MaterialOverride;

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
        public bool waitForFirstFrame { get; set; } = true;
        public bool skipOnDrop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isPrepared => m_Prepared;
        public double time { get => m_Time; set => m_Time = value; }
        public long frame => (long)(m_Time * 30.0);

        /// <summary>Stand-in extra: how many times Play started playback.</summary>
        public int playCount => m_PlayCount;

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
            if (m_Playing && !m_Paused) return;
            if (!m_Paused) m_Time = 0;
            m_Playing = true;
            m_Paused = false;
            m_PlayCount++;
            started?.Invoke(this);
        }

        public void Pause()
        {
            if (m_Playing) m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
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
            if (!m_Playing || m_Paused) return;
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
