// Stand-in for DOTween (DG.Tweening): DOTween, DOVirtual, the Transform shortcuts, the settings and Sequence
// extensions, and the DOTweenPath component; only the members the game's scripts call.
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
        /// <summary>Kills every tween (completing each first when asked); returns how many.</summary>
        public static int KillAll(bool complete = false) { return TweenManager.KillAll(complete); }
        /// <summary>Nothing to reserve here.</summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
    }

    public static class DOVirtual
    {
        /// <summary>A tween from one value to another, calling back with the value on each update.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float change = 0f;
            Tweener tw = new Tweener(null, duration);
            tw.startup = () => { change = tw.isRelative ? to : to - from; return change; };
            tw.apply = e =>
            {
                try { onVirtualUpdate(from + change * e); } catch (Exception ex) { Debug.LogException(ex); }
            };
            return tw;
        }

        /// <summary>Calls back once after the delay; by default on unscaled time, as DOTween.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = new Sequence();
            s.AppendInterval(delay).AppendCallback(callback);
            s.independentUpdate = ignoreTimeScale;
            return s;
        }

        /// <summary>The value at a fraction (0 to 1) of an ease from one value to another.</summary>
        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
        {
            return from + (to - from) * Easing.Evaluate(easeType, lifetimePercentage);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ToVector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ToVector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Moves the local y only; x and z stay as they are at each update.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f, change = 0f;
            Tweener tw = new Tweener(target, duration);
            tw.startup = () => { from = target.localPosition.y; change = tw.isRelative ? endValue : endValue - from; return change; };
            tw.apply = e =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(from + change * e, snapping);
                target.localPosition = p;
            };
            return tw;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return ToEuler(target, () => target.rotation, q => target.rotation = q, endValue, duration);
        }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return ToEuler(target, () => target.localRotation, q => target.localRotation = q, endValue, duration);
        }

        /// <summary>Shakes the local position through random points (fading out when asked) and ends where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = Vector3.zero;
            Vector3[] points = null;   // offsets from the start; the first and the last are zero
            Tweener tw = new Tweener(target, duration);
            tw.startup = () =>
            {
                from = target.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                points = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    float k = fadeOut ? 1f - (float)i / n : 1f;
                    points[i] = new Vector3(Random.Range(-1f, 1f) * strength.x, Random.Range(-1f, 1f) * strength.y,
                        Random.Range(-1f, 1f) * strength.z) * k;
                }
                return 0f;
            };
            tw.apply = e =>
            {
                int n = points.Length - 1;
                float f = Mathf.Clamp01(e) * n;
                int i = Math.Min((int)f, n - 1);
                Vector3 v = from + points[i] + (points[i + 1] - points[i]) * (f - i);
                target.localPosition = snapping ? Snap(v) : v;
            };
            return tw;
        }

        static Tweener ToVector(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            Tweener tw = new Tweener(target, duration);
            tw.startup = () => { from = get(); change = tw.isRelative ? endValue : endValue - from; return change.magnitude; };
            tw.apply = e => { Vector3 v = from + change * e; set(snapping ? Snap(v) : v); };
            return tw;
        }

        // RotateMode.Fast: Euler angles from the current ones, each axis the short way round (at most 180 degrees).
        static Tweener ToEuler(Transform target, Func<Quaternion> get, Action<Quaternion> set, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            Tweener tw = new Tweener(target, duration);
            tw.startup = () =>
            {
                from = get().eulerAngles;
                change = tw.isRelative ? endValue
                    : new Vector3(Shortest(endValue.x, from.x), Shortest(endValue.y, from.y), Shortest(endValue.z, from.z));
                return change.magnitude;
            };
            tw.apply = e => set(Quaternion.Euler(from + change * e));
            return tw;
        }

        static float Shortest(float end, float from)
        {
            if (end > 360f) end %= 360f;
            float c = end - from, a = Math.Abs(c);
            return a > 180f ? (c > 0f ? -(360f - a) : 360f - a) : c;
        }
        static float Snap(float f, bool snapping) { return snapping ? (float)Math.Round(f) : f; }
        static Vector3 Snap(Vector3 v) { return new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>true: the tween runs on unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>The end value is an offset from the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        /// <summary>The duration given is a speed (units, or degrees, per second).</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.isSpeedBased = isSpeedBased; return t; }
        /// <summary>-1: loops forever; each loop restarts.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }

        public static Sequence Append(this Sequence s, Tween t) { return s.Add(s.duration, t, null); }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { return s.Add(atPosition, t, null); }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Add(s.duration, null, callback); }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { return s.Add(atPosition, null, callback); }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
    }

    /// <summary>The path tween component: holds the settings the game gives it; nothing in the game plays it.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public bool autoKill = true, autoPlay = true, isSpeedBased;
        public Ease easeType = Ease.OutQuad;
        public PathType pathType = PathType.Linear;
    }
}
