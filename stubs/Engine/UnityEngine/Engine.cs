// Stand-in for Unity's player loop: a frame loop on a simulated clock (a fixed step), Time, coroutines and
// their yield instructions, end-of-frame Destroy, and Debug's log to standard output.
// Engine.Step() runs one frame; the start (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one simulated frame, in unscaled seconds.</summary>
        public static float frameStep = 1f / 60f;
        /// <summary>Run once a frame after Update and the coroutines (DOTween's clock hangs here): scaled and unscaled delta.</summary>
        public static event Action<float, float> onUpdate;

        internal static int s_loading, s_buildingAsset;
        internal static readonly List<MonoBehaviour> s_pendingAwake = new List<MonoBehaviour>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        static float s_fixedAccum;

        /// <summary>A new run of the player: every object goes (DontDestroyOnLoad ones too), and the clock's scale is 1.</summary>
        public static void Restart()
        {
            foreach (GameObject go in GameObject.s_all.ToList())
                if (!go.m_destroyed && !go.m_isAsset && go.transform.m_parent == null) Object.DestroyImmediate(go);
            s_destroyQueue.Clear();
            Time.timeScale = 1f;
        }

        /// <summary>Builds objects as Unity loads a scene: Awake and OnEnable run once all of them exist.</summary>
        public static void Load(Action build)
        {
            s_loading++;
            try { build(); }
            finally { s_loading--; }
            WakePending();
        }

        internal static void WakePending()
        {
            if (s_loading > 0) return;
            List<MonoBehaviour> list = s_pendingAwake.ToList();
            s_pendingAwake.Clear();
            foreach (MonoBehaviour mb in list) Placeholders.Fill(mb);
            foreach (MonoBehaviour mb in list) if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) Messages.Wake(mb);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            SceneManagement.SceneManager.LoadPending();
            // Each frame advances by exactly frameStep unscaled seconds, whatever time really
            // passed; Unity's frames take the real time between them.
            Time.Advance(frameStep);
            Input.BeginFrame();

            List<Component> live = Messages.s_live.ToList();
            foreach (Component c in live)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed && !mb.m_started && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy)
                { mb.m_started = true; Messages.Call(mb, "Start"); }
            }
            s_fixedAccum += Time.deltaTime;
            while (s_fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_fixedAccum -= Time.fixedDeltaTime;
                // Time.deltaTime and Time.time keep their frame values during FixedUpdate here;
                // inside FixedUpdate, Unity's return fixedDeltaTime and the fixed-step time.
                Send(live, "FixedUpdate");
                Physics2D.SendTriggerEnter();
            }
            Send(live, "Update");
            RunCoroutines(false);
            if (onUpdate != null) onUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            Send(live, "LateUpdate");
            RunCoroutines(true);
            foreach (Object o in s_destroyQueue.ToList()) Object.DestroyImmediate(o);
            s_destroyQueue.Clear();
        }

        /// <summary>Runs frames for the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / frameStep));
            for (int i = 0; i < n; i++) Step();
        }

        /// <summary>Runs frames until the condition holds or the unscaled seconds run out; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            float end = Time.realtimeSinceStartup + maxSeconds;
            while (!done())
            {
                if (Time.realtimeSinceStartup >= end) return false;
                Step();
            }
            return true;
        }

        static void Send(List<Component> live, string msg)
        {
            foreach (Component c in live)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.activeInHierarchy) Messages.Call(mb, msg);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Component c in Messages.s_live.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.m_coroutines.ToList())
                    if (!co.m_done && !mb.m_destroyed && co.Ready(endOfFrame)) co.Step();
                mb.m_coroutines.RemoveAll(co => co.m_done);
            }
        }
    }

    public static class Time
    {
        static float s_time, s_unscaled, s_dt, s_udt;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return s_time; } }
        /// <summary>
        /// Counts only the simulated frame steps, so it moves only when Step runs; Unity's reads
        /// the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_unscaled; } }
        public static float deltaTime { get { return s_dt; } }
        public static float unscaledDeltaTime { get { return s_udt; } }
        internal static void Advance(float step)
        {
            s_udt = step; s_dt = step * timeScale;
            s_unscaled += step; s_time += s_dt;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_waitUntil;
        internal bool m_done;
        internal Coroutine(MonoBehaviour owner, IEnumerator e) { m_owner = owner; m_stack.Push(e); }

        internal bool Ready(bool endOfFrame)
        {
            if (m_wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (m_wait is WaitForSeconds) return Time.time >= m_waitUntil;
            if (m_wait is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= m_waitUntil;
            if (m_wait is CustomYieldInstruction) return !((CustomYieldInstruction)m_wait).keepWaiting;
            if (m_wait is Coroutine) return ((Coroutine)m_wait).m_done;
            if (m_wait is AsyncOperation) return ((AsyncOperation)m_wait).isDone;
            return true;
        }

        internal void Step()
        {
            while (!m_done)
            {
                if (m_stack.Count == 0) { m_done = true; return; }
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); m_done = true; return; }
                if (m_done) return;
                if (!more) { m_stack.Pop(); m_wait = null; continue; }
                object y = top.Current;
                if (y is IEnumerator) { m_stack.Push((IEnumerator)y); continue; }
                m_wait = y;
                if (y is WaitForSeconds) m_waitUntil = Time.time + ((WaitForSeconds)y).m_seconds;
                if (y is WaitForSecondsRealtime) m_waitUntil = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).waitTime;
                if (Ready(false) && y is CustomYieldInstruction) continue;
                return;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float s) { m_seconds = s; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        float m_until = -1f;
        public WaitForSecondsRealtime(float t) { waitTime = t; }
        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0f) m_until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_until) return true;
                m_until = -1f;
                return false;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_pred;
        public WaitUntil(Func<bool> p) { m_pred = p; }
        public override bool keepWaiting { get { return !m_pred(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_pred;
        public WaitWhile(Func<bool> p) { m_pred = p; }
        public override bool keepWaiting { get { return m_pred(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Ignores context; Unity's uses it to point at that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { Console.WriteLine("Error: " + message); }
        /// <summary>Every exception a message, coroutine or callback threw (Unity logs and goes on; tests read this).</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static void LogException(Exception e) { exceptions.Add(e); Console.WriteLine("Exception: " + e); }
    }
}
