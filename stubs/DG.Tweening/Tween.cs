// Stand-in for DOTween's Tween, Tweener and Sequence and the tween update loop: tweens advance on PlayerLoop.FrameUpdate by Time.deltaTime (scaled time) and end exactly on their end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A running animation of one value of a target. It starts (reads its start value) on its first update,
    /// plays its loops, then sets the exact end value, fires OnComplete once and is killed. A tween whose
    /// target has been destroyed is killed without completing.
    /// </summary>
    public abstract class Tween
    {
        internal readonly object target;
        internal readonly float duration;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal int loops = 1;            // -1: loops until killed
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool started;
        internal bool killed;

        readonly Action startup;
        readonly Action<float> apply;

        /// <param name="startup">reads the start value</param>
        /// <param name="apply">sets the value at a fraction of the way from start to end (0 and 1 exactly the start and end values)</param>
        internal Tween(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            TweenManager.Add(this);
        }

        bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        internal void Advance(float dt)
        {
            if (killed) return;
            if (TargetDestroyed) { killed = true; return; }
            if (!started)
            {
                started = true;
                startup();
            }
            elapsed += dt;
            if (duration <= 0f || loops >= 0 && elapsed >= duration * loops - 1e-5f)
            {
                Complete();
                return;
            }
            int loop = (int)(elapsed / duration);
            float local = Mathf.Clamp01((elapsed - loop * duration) / duration);
            bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
            apply(Easing.Evaluate(ease, backward ? 1f - local : local));
        }

        /// <summary>Sets the final value (the start value after an even number of yoyo loops), fires OnComplete once and kills the tween.</summary>
        internal void Complete()
        {
            if (killed) return;
            killed = true;
            if (TargetDestroyed) return;
            if (!started)
            {
                started = true;
                startup();
            }
            bool endsAtStart = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            apply(endsAtStart ? 0f : 1f);
            if (onComplete == null) return;
            try
            {
                onComplete();
            }
            catch (Exception ex)
            {
                PlayerLoop.Report(ex);
            }
        }
    }

    /// <summary>A tween of one value (what the DO... shortcuts return).</summary>
    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
            : base(target, duration, startup, apply)
        {
        }
    }

    /// <summary>A compound tween (DOLocalJump returns one); here it is played as a single tween.</summary>
    public class Sequence : Tween
    {
        internal Sequence(object target, float duration, Action startup, Action<float> apply)
            : base(target, duration, startup, apply)
        {
        }
    }

    /// <summary>Chained settings: SetEase, SetLoops, OnComplete.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>Number of loops (-1: until killed; 0 counts as 1), each Restart or Yoyo.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.started) return t;
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        /// <summary>Called once when the tween ends (after its last loop); not called when it is killed.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }
    }

    /// <summary>The list of live tweens, updated on PlayerLoop.FrameUpdate while it is not empty.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();

        internal static void Add(Tween t)
        {
            active.Add(t);
            // Re-subscribing each time keeps the updater attached after PlayerLoop.Reset cleared FrameUpdate,
            // and never attaches it twice.
            PlayerLoop.FrameUpdate -= Update;
            PlayerLoop.FrameUpdate += Update;
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
                if (!t.killed) t.Advance(dt);
            active.RemoveAll(t => t.killed);
            if (active.Count == 0) PlayerLoop.FrameUpdate -= Update;
        }

        /// <summary>Kills (or completes) the live tweens of target; returns how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            if (target == null) return 0;
            int count = 0;
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                count++;
                if (complete && t.loops >= 0) t.Complete();
                else t.killed = true;
            }
            active.RemoveAll(t => t.killed);
            return count;
        }
    }

    /// <summary>Ease curves and exact interpolation helpers.</summary>
    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                default: return t;
            }
        }

        /// <summary>a + (b - a) * u, giving exactly a at 0 and exactly b at 1.</summary>
        internal static float Lerp(float a, float b, float u) => u == 0f ? a : u == 1f ? b : a + (b - a) * u;

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float u) =>
            new Vector3(Lerp(a.x, b.x, u), Lerp(a.y, b.y, u), Lerp(a.z, b.z, u));

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float u) => new Vector2(Lerp(a.x, b.x, u), Lerp(a.y, b.y, u));

        internal static Color Lerp(Color a, Color b, float u) =>
            new Color(Lerp(a.r, b.r, u), Lerp(a.g, b.g, u), Lerp(a.b, b.b, u), Lerp(a.a, b.a, u));
    }
}
