// Stand-in for DOTween (DG.Tweening): tweens that really move, turn, shake and fade their targets over game time,
// updated once a frame by the host; written from what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum UpdateType { Normal, Late, Fixed, Manual }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int loopsDone;
        internal bool started;
        internal bool eased = true;
        internal bool killed;
        internal Action begin;
        internal Action<float> apply;
    }

    public sealed class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Does nothing here, and nothing in this class reads either capacity; DOTween uses these
        /// values to size its tween pools before they have to grow.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        public static bool IsTweening(object targetOrId) => tweens.Exists(t => !t.killed && t.target == targetOrId);

        internal static Tweener Add(object target, float duration, Action begin, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (((UnityEngine.Object)t.target).destroyed)
                {
                    t.killed = true;
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.begin();
                }
                t.elapsed += deltaTime;
                while (t.elapsed >= t.duration && (t.loops < 0 || t.loopsDone < t.loops - 1) && t.duration > 0)
                {
                    t.elapsed -= t.duration;
                    t.loopsDone++;
                }
                if (t.elapsed >= t.duration)
                {
                    Complete(t);
                    continue;
                }
                float progress = t.elapsed / t.duration;
                t.apply(t.eased ? progress * (2f - progress) : progress);
            }
            tweens.RemoveAll(t => t.killed);
        }

        private static void Complete(Tween t)
        {
            t.killed = true;
            if (!t.started) t.begin();
            t.apply(1f);
        }

        internal static int Kill(object target, bool complete)
        {
            List<Tween> killed = tweens.FindAll(t => !t.killed && t.target == target);
            foreach (Tween t in killed)
            {
                if (complete) Complete(t);
                else t.killed = true;
            }
            return killed.Count;
        }

        internal static void KillAll() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(target, duration, () => from = target.position, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.Add(target, duration, () => from = target.localPosition, t => target.localPosition = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = default;
            Quaternion to = Quaternion.Euler(endValue);
            return DOTween.Add(target, duration, () => from = target.rotation, t => target.rotation = Quaternion.Slerp(from, to, t));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = default;
            Quaternion to = Quaternion.Euler(endValue);
            return DOTween.Add(target, duration, () => from = target.localRotation, t => target.localRotation = Quaternion.Slerp(from, to, t));
        }

        /** Shakes around the starting position, weaker towards the end, and comes back to it. */
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            Vector3 from = default;
            Tweener tween = DOTween.Add(target, duration, () => from = target.localPosition,
                t => target.localPosition = t >= 1f ? from : from + UnityEngine.Random.insideUnitSphere * strength * (1f - t));
            tween.eased = false;
            return tween;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.color.a,
                t => target.color = new Color(target.color.r, target.color.g, target.color.b, Mathf.Lerp(from, endValue, t)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(target, duration, () => from = target.alpha, t => target.alpha = Mathf.Lerp(from, endValue, t));
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        /// <summary>
        /// Both overloads return the tween unchanged, so it still advances only by the time handed
        /// to Update; DOTween uses these settings to choose the update loop and to ignore
        /// Time.timeScale.
        /// </summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween => tween;

        public static T SetUpdate<T>(this T tween, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween => tween;
    }
}
