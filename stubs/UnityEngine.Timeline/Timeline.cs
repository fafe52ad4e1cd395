// Stand-in for UnityEngine.Timeline: ITimelineClipAsset and ClipCaps (declarations only: no timeline is ever played here).
using System;

namespace UnityEngine.Timeline
{
    [Flags]
    public enum ClipCaps
    {
        None = 0,
    }

    public interface ITimelineClipAsset
    {
    }
}
