// Stand-in for DOTween's Transform shortcuts (DOMoveY, DOLocalMoveX, DOLocalRotate, DOLocalJump, DOScale) and the DOKill extension on components.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position's y to endValue (x and z are left as they are).</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.position.y,
                u =>
                {
                    Vector3 p = target.position;
                    p.y = Easing.Lerp(start, endValue, u);
                    target.position = p;
                });
        }

        /// <summary>Moves the local position's x to endValue (y and z are left as they are).</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.localPosition.x,
                u =>
                {
                    Vector3 p = target.localPosition;
                    p.x = Easing.Lerp(start, endValue, u);
                    target.localPosition = p;
                });
        }

        /// <summary>
        /// Turns the local rotation to the Euler angles endValue, through the whole difference from the current
        /// angles (FastBeyond360: 0 to -360 is a full turn).
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localRotation.eulerAngles,
                u => target.localRotation = Quaternion.Euler(u == 1f ? endValue : Easing.Lerp(start, endValue, u)));
        }

        /// <summary>
        /// Moves the local position to endValue while jumping: numJumps parabolic hops in y, each rising
        /// jumpPower above the straight line from start to end, and landing exactly on endValue.
        /// </summary>
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            int jumps = numJumps < 1 ? 1 : numJumps;
            return new Sequence(target, duration,
                () => start = target.localPosition,
                u =>
                {
                    Vector3 p = Easing.Lerp(start, endValue, u);
                    if (u != 0f && u != 1f)
                    {
                        float s = u * jumps;
                        float f = s - (float)System.Math.Floor(s);
                        p.y += jumpPower * 4f * f * (1f - f);
                    }
                    target.localPosition = p;
                });
        }

        /// <summary>Scales the local scale to endValue.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.one;
            return new Tweener(target, duration,
                () => start = target.localScale,
                u => target.localScale = Easing.Lerp(start, endValue, u));
        }

        /// <summary>Kills the live tweens whose target is this component (e.g. the Transform, the Image); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) => TweenManager.Kill(target, complete);
    }
}
