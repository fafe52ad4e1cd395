// Stand-in for DOTween's UI module shortcuts: DOAnchorPos, DOAnchorPos3D (RectTransform) and DOColor (Graphic/Image).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>Moves anchoredPosition to endValue; the target is the RectTransform.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(target, duration,
                () => start = target.anchoredPosition,
                u => target.anchoredPosition = Easing.Lerp(start, endValue, u));
        }

        /// <summary>Moves anchoredPosition3D to endValue; the target is the RectTransform.</summary>
        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.anchoredPosition3D,
                u => target.anchoredPosition3D = Easing.Lerp(start, endValue, u));
        }

        /// <summary>Fades the colour to endValue; the target is the Graphic (an Image, a Text).</summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = Color.white;
            return new Tweener(target, duration,
                () => start = target.color,
                u => target.color = Easing.Lerp(start, endValue, u));
        }
    }
}
