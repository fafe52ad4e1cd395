// Stand-in for DOTween's static DOTween class: Kill by target.
namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// Kills every live tween of targetOrId (the Transform for Transform shortcuts, the RectTransform for
        /// DOAnchorPos, the Graphic for DOColor); with complete, finite tweens first jump to their end and fire
        /// OnComplete. Returns how many tweens were killed.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false) => TweenManager.Kill(targetOrId, complete);
    }
}
