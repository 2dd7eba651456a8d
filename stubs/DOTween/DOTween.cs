// Stand-in for DOTween (namespace DG.Tweening): the shortcuts the game calls return a Tweener
// that moves its value from where it stood to the end value over the duration, frame by frame in
// game time; SetLoops(-1) restarts it without end and Kill stops it, safely on null. Written for
// this project from its callers; not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public class Tween
    {
        internal Object target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal bool killed;
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        static Tweener To(Object target, float duration, Action<float> apply) =>
            TweenRunner.Add(new Tweener { target = target, duration = duration, apply = apply });

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.position;
            return To(t, duration, k => t.position = from + (endValue - from) * k);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.localPosition;
            return To(t, duration, k => t.localPosition = from + (endValue - from) * k);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.localScale;
            return To(t, duration, k => t.localScale = from + (endValue - from) * k);
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            float from = t.anchoredPosition.x;
            return To(t, duration, k => t.anchoredPosition = new Vector2(from + (endValue - from) * k, t.anchoredPosition.y));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.killed = true;
        }
    }

    /// Advances every running tween once a frame.
    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner() { Engine.FrameUpdate += Update; }

        internal static Tweener Add(Tweener t)
        {
            tweens.Add(t);
            return t;
        }

        internal static void KillAll() => tweens.Clear();

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                Engine.Guard(() => t.apply(k));
                if (k < 1) continue;
                t.loopsDone++;
                if (t.loops < 0 || t.loopsDone < t.loops) t.elapsed = 0;
                else tweens.Remove(t);
            }
        }
    }
}
