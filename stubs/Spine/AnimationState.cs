// Stand-in for Spine's AnimationState, TrackEntry and Animation: records the animation set or queued on each track (nothing is played or timed).
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        // Entry playing on each track (index = track), null where nothing was set.
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>Plays the animation on the track now, replacing what was there and its queue.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(trackIndex, animationName, loop, 0f);
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues the animation after the last one on the track (it becomes current at once when the track is
        /// empty). Queued entries are only recorded: no time passes here.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null) return SetAnimationQueued(trackIndex, animationName, loop, delay);
            while (last.Next != null) last = last.Next;
            var entry = new TrackEntry(trackIndex, animationName, loop, delay);
            last.Next = entry;
            return entry;
        }

        TrackEntry SetAnimationQueued(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = SetAnimation(trackIndex, animationName, loop);
            entry.Delay = delay;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;

        /// <summary>Stand-in extra: each track's animation and its queue, e.g. "0: in-time_open, then open_idle (loop)".</summary>
        public override string ToString()
        {
            var parts = new List<string>();
            for (int i = 0; i < tracks.Count; i++)
                if (tracks[i] != null) parts.Add(i + ": " + tracks[i]);
            return string.Join("; ", parts);
        }
    }

    /// <summary>One animation set or queued on a track.</summary>
    public class TrackEntry
    {
        internal TrackEntry(int trackIndex, string name, bool loop, float delay)
        {
            TrackIndex = trackIndex;
            Animation = new Animation(name);
            Loop = loop;
            Delay = delay;
        }

        TrackEntry() { }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; private set; }
        public float Delay { get; internal set; }

        /// <summary>The entry queued after this one by AddAnimation, or null.</summary>
        public TrackEntry Next { get; internal set; }

        public override string ToString() =>
            Animation.Name + (Loop ? " (loop)" : "") + (Next != null ? ", then " + Next : "");
    }

    /// <summary>An animation, known here only by its name.</summary>
    public class Animation
    {
        public Animation(string name) => Name = name;

        Animation() { }

        public string Name { get; private set; }

        public override string ToString() => Name;
    }
}
