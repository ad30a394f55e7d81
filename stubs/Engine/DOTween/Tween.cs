// Stand-in for DOTween (DG.Tweening): the tween types, their clock on UnityEngine.Engine's frame loop, and the eases.
// Only what the game's scripts use: Tweener, Sequence, loops (Restart), OnComplete, SetUpdate, SetRelative, SetSpeedBased.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    // Real DOTween's numbers, so that a serialized value means the same ease. Unset (a field left blank) is the default ease.
    public enum Ease { Unset = 0, Linear = 1, InSine = 2, OutSine = 3, InQuad = 5, OutQuad = 6, InExpo = 17, OutExpo = 18, OutElastic = 24, OutBack = 27 }
    public enum RotateMode { Fast = 0 }
    public enum PathType { Linear = 0, CatmullRom = 1 }

    public abstract class Tween
    {
        internal float duration;               // one loop, in seconds (a speed until startup when speed-based)
        internal int loops = 1;                // -1: infinite, each loop restarts
        internal Ease ease = Ease.OutQuad;     // DOTween's default ease
        internal bool independentUpdate, isRelative, isSpeedBased;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;    // destroyed (Unity null): the tween is killed silently
        internal Sequence parent;              // a nested tween is moved by its sequence, not by the clock
        internal bool killed, complete, startupDone;
        internal float elapsed;                // time run so far (root tweens)
        internal int loopsDone;

        internal Tween(UnityEngine.Object _target, float _duration)
        {
            target = _target;
            duration = _duration;
            TweenManager.Add(this);
        }

        /// <summary>Kills the tween; with complete, it first jumps to its end and fires OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && loops >= 0 && !TargetGone)
            {
                try { Goto(float.PositiveInfinity); } catch (Exception e) { Debug.LogException(e); }
            }
            killed = true;
        }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        internal bool TargetGone { get { return !ReferenceEquals(target, null) && !target; } }

        // Moves to time t since the start: finishes and restarts the loops passed, renders the position in the
        // current loop and, at the end, fires OnComplete once.
        internal void Goto(float t)
        {
            if (complete || killed) return;
            if (!startupDone) { startupDone = true; Startup(); }
            bool end = t >= FullDuration;
            int loop = end ? loops - 1 : (duration > 0f ? (int)(t / duration) : 0);
            while (loopsDone < loop)
            {
                Render(duration);
                if (killed) return;
                loopsDone++;
                RestartLoop();
            }
            Render(end ? duration : t - loop * duration);
            if (!end || killed) return;
            complete = true;
            Fire(onComplete);
        }

        internal abstract void Startup();
        internal abstract void Render(float position);
        internal abstract void RestartLoop();
        internal abstract void Rewind();

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Func<float> startup;     // captures the start value; returns the distance to go (for speed-based)
        internal Action<float> apply;     // sets the value for an eased progress (0 to 1, Back and Elastic overshoot)

        internal Tweener(UnityEngine.Object _target, float _duration) : base(_target, _duration) { }

        internal override void Startup()
        {
            float distance = startup != null ? startup() : 0f;
            if (isSpeedBased) duration = duration > 0f ? Math.Abs(distance) / duration : 0f;
        }

        internal override void Render(float position)
        {
            if (apply != null) apply(duration > 0f ? Easing.Evaluate(ease, position / duration) : 1f);
        }

        internal override void RestartLoop() { }

        internal override void Rewind()
        {
            complete = false;
            loopsDone = 0;
            if (startupDone) Render(0f);
        }
    }

    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> m_items = new List<Item>();   // in time order (stable)

        internal Sequence() : base(null, 0f) { }

        internal Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null) tween.parent = this;
            int i = 0;
            while (i < m_items.Count && m_items[i].at <= at) i++;
            m_items.Insert(i, new Item { at = at, tween = tween, callback = callback });
            duration = Math.Max(duration, at + (tween != null ? tween.FullDuration : 0f));
            return this;
        }

        internal override void Startup() { }

        // Runs the callbacks and moves the nested tweens reached by this position, in time order.
        internal override void Render(float position)
        {
            foreach (Item it in m_items.ToArray())
            {
                if (killed) return;
                if (it.done || position < it.at) continue;
                if (it.callback != null) { it.done = true; Fire(it.callback); continue; }
                Tween t = it.tween;
                if (t.killed || t.TargetGone) { t.killed = true; it.done = true; continue; }
                t.Goto(Math.Min(position - it.at, t.FullDuration));
                it.done = t.complete;
            }
        }

        // A new loop: the nested tweens go back to their start, last first, as DOTween rewinds them.
        internal override void RestartLoop()
        {
            for (int i = m_items.Count - 1; i >= 0; i--)
            {
                m_items[i].done = false;
                if (m_items[i].tween != null && !m_items[i].tween.killed) m_items[i].tween.Rewind();
            }
        }

        internal override void Rewind()
        {
            complete = false;
            loopsDone = 0;
            RestartLoop();
        }
    }

    // The clock: once a frame, after Update and the coroutines, each live root tween moves by the scaled
    // (or, with SetUpdate(true), the unscaled) delta. A tween created in a frame starts on the next clock tick.
    internal static class TweenManager
    {
        static readonly List<Tween> s_active = new List<Tween>();

        static TweenManager() { Engine.onUpdate += Update; }

        internal static void Add(Tween t) { s_active.Add(t); }

        internal static int KillAll(bool complete)
        {
            int n = 0;
            foreach (Tween t in s_active.ToArray())
                if (!t.killed && t.parent == null) { t.Kill(complete); n++; }
            return n;
        }

        static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in s_active.ToArray())
            {
                if (t.killed || t.parent != null) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                t.elapsed += t.independentUpdate ? unscaledDeltaTime : deltaTime;
                try { t.Goto(t.elapsed); }
                catch (Exception e) { Debug.LogException(e); t.killed = true; }
                if (t.complete) t.killed = true;   // auto-kill
            }
            s_active.RemoveAll(t => t.killed || t.parent != null);
        }
    }

    // DOTween's easing equations, on a normalized time (0 to 1).
    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InQuad: return t * t;
                case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;   // overshoot 1.70158
                case Ease.OutElastic:
                    {
                        if (t == 0f || t == 1f) return t;
                        const double amplitude = 1.70158, period = 0.3;
                        double s = period / (2 * Math.PI) * Math.Asin(1 / amplitude);
                        return (float)(amplitude * Math.Pow(2, -10 * t) * Math.Sin((t - s) * 2 * Math.PI / period) + 1);
                    }
                default: return -t * (t - 2f);   // OutQuad, and Unset (DOTween's default ease)
            }
        }
    }
}
