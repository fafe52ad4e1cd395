// Stand-in for DOTween's enums and callback delegate: Ease, LoopType, RotateMode and TweenCallback.
namespace DG.Tweening
{
    /// <summary>Called by a tween (OnComplete).</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves: each maps 0 to 0 and 1 to 1 (OutQuad is the default, Linear the one the scripts set).</summary>
    public enum Ease
    {
        Linear = 0,
        OutQuad = 5,
    }

    /// <summary>How a looping tween repeats: Restart jumps back to the start value, Yoyo plays back and forth.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    /// <summary>FastBeyond360 turns through the full difference (-360 is a full turn), the only mode the scripts use.</summary>
    public enum RotateMode
    {
        FastBeyond360 = 1,
    }
}
