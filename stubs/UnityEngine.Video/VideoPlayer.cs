// Stand-in for UnityEngine.Video.VideoPlayer: holds its URL and whether it plays; no video is decoded.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public string url { get; set; } = "";

        public bool isPlaying { get; private set; }

        /// <summary>Plays if the player is active and enabled and has a URL.</summary>
        public void Play() => isPlaying = isActiveAndEnabled && !string.IsNullOrEmpty(url);

        void OnDisable() => isPlaying = false;
    }
}
