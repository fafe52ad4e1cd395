// Stand-in for Spine's AnimationState and TrackEntry: animations set or queued on a track are taken and not kept (nothing is played, timed or read back).
namespace Spine
{
    public class AnimationState
    {
        /// <summary>Plays the animation on the track now (nothing to do here).</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => new TrackEntry();

        /// <summary>Queues the animation after the last one on the track (nothing to do here).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => new TrackEntry();
    }

    /// <summary>One animation set or queued on a track.</summary>
    public class TrackEntry
    {
        internal TrackEntry() { }
    }
}
