// Stand-in for the engine's frame loop and UnityEngine.Time. The host (the Player, or a test) runs
// frames: each advances Time, starts new scripts, runs Update, due Invokes and coroutines, LateUpdate,
// then the destroys that are due.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static int frameCount;
        public static float timeScale = 1f;
    }

    /// <summary>The frame loop: tests call Step; the Player calls Run until Application.Quit.</summary>
    public static class Engine
    {
        internal class Invocation { public string method; public float at; public float rate; }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly object NextFrame = new object();
        static readonly object gate = new object();
        static readonly Queue<Action> mainThread = new Queue<Action>();

        internal static bool quit;

        /// <summary>Starts a new scene at time 0: every object is gone (for tests).</summary>
        internal static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) go.DestroyNow();
            behaviours.Clear();
            destroys.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            quit = false;
        }

        internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        /// <summary>Queues work from another thread to run on the loop's thread at the next frame.</summary>
        internal static void Post(Action action) { lock (gate) mainThread.Enqueue(action); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static bool Waits(object instruction)
        {
            if (instruction == NextFrame) return false;
            return instruction is YieldInstruction y && y.KeepWaiting;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        /// <summary>Runs one frame of the given length in seconds (scaled by Time.timeScale).</summary>
        public static void Step(float seconds)
        {
            // What the host did between frames (a tap, a typed line) belongs to the frame before:
            // the objects it destroyed are gone before this frame starts anything.
            DestroyDue();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Action[] posted;
            lock (gate) { posted = mainThread.ToArray(); mainThread.Clear(); }
            foreach (Action a in posted) Guard(a);

            behaviours.RemoveAll(mb => mb.destroyed);
            MonoBehaviour[] now = behaviours.ToArray();
            foreach (MonoBehaviour mb in now)
                if (!mb.started && mb.awoken && Live(mb)) { mb.started = true; Guard(() => mb.CallMessage("Start")); }
            foreach (MonoBehaviour mb in now)
                if (mb.started && Live(mb)) Guard(() => mb.CallMessage("Update"));
            foreach (MonoBehaviour mb in now)
            {
                foreach (Invocation inv in mb.invocations.ToArray())
                {
                    if (mb.destroyed || inv.at > Time.time || !mb.invocations.Contains(inv)) continue;
                    if (inv.rate >= 0f) inv.at += Math.Max(inv.rate, 0.0001f); else mb.invocations.Remove(inv);
                    MethodInfo m = FindMethod(mb.GetType(), inv.method);
                    if (m != null) Guard(() => m.Invoke(mb, null));
                }
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!mb.destroyed && mb.coroutines.Contains(c)) Guard(() => { if (!c.Step()) mb.coroutines.Remove(c); });
            }
            foreach (MonoBehaviour mb in now)
                if (mb.started && Live(mb)) Guard(() => mb.CallMessage("LateUpdate"));

            DestroyDue();
        }

        static void DestroyDue()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time) { destroys.Remove(d); Guard(() => d.Key.DestroyNow()); }
        }

        /// <summary>Runs frames in real time until Application.Quit; between frames calls the host's hook.</summary>
        public static void Run(Action betweenFrames)
        {
            Stopwatch watch = Stopwatch.StartNew();
            double last = 0;
            while (!quit)
            {
                double now = watch.Elapsed.TotalSeconds;
                Step((float)(now - last));
                last = now;
                betweenFrames?.Invoke();
                int wait = (int)(1000 / Math.Max(Application.targetFrameRate, 1) - (watch.Elapsed.TotalSeconds - now) * 1000);
                if (wait > 0) Thread.Sleep(wait);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed) Guard(() => mb.CallMessage("OnApplicationQuit"));
        }

        /// <summary>A script's exception is logged, as the engine does, and the frame goes on.</summary>
        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Debug.LogException(inner);
            }
        }
    }
}
