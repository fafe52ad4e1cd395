// Stand-in for DOTween's enums and callback delegate: Ease, LoopType, RotateMode and TweenCallback.
namespace DG.Tweening
{
    /// <summary>Called by a tween (OnComplete).</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves: each maps 0 to 0 and 1 to 1 (the Back ones overshoot in between).</summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InBack,
        OutBack,
        InOutBack,
    }

    /// <summary>How a looping tween repeats: Restart jumps back to the start value, Yoyo plays back and forth.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    /// <summary>Fast takes the shortest way to the end angles; FastBeyond360 turns through the full difference (-360 is a full turn).</summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
    }
}
