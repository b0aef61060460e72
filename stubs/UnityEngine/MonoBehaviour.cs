// Stand-in for UnityEngine.MonoBehaviour: the script life cycle (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy), Invoke/InvokeRepeating by method name and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs scripts in the shape of Unity's life cycle: Activate, Deactivate and Destroyed call
    /// Awake, OnEnable, OnDisable and OnDestroy by name, and each Coroutine keeps a stack of nested
    /// routines that Step advances until a yield that Engine says to wait on.
    /// </summary>
    public class YieldInstruction
    {
        /// <summary>True while the coroutine that yielded this must wait.</summary>
        internal virtual bool KeepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float seconds;
        float until = -1f;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override bool KeepWaiting
        {
            get
            {
                if (until < 0f) until = Time.time + seconds;
                return Time.time < until;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal object waitingOn;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
        internal override bool KeepWaiting { get { return !done; } }

        /// <summary>Runs the routine up to its next yield; false once it has ended. An exception
        /// ends the whole coroutine and is logged, as the engine does; the caller goes on.</summary>
        internal bool Step()
        {
            while (stack.Count > 0)
            {
                if (waitingOn != null && Engine.Waits(waitingOn)) return true;
                waitingOn = null;
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
                    stack.Clear();
                    break;
                }
                if (!more) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = current ?? Engine.NextFrame;
                if (!Engine.Waits(waitingOn)) { waitingOn = Engine.NextFrame; }
                return true;
            }
            done = true;
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> invocations = new List<Engine.Invocation>();

        internal void CallMessage(string method)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method);
            // An exception thrown by the message reaches the caller wrapped in
            // TargetInvocationException, unlike Unity, which logs an exception from Awake,
            // OnEnable and the like and carries on.
            if (m != null && m.GetParameters().Length == 0) m.Invoke(this, null);
        }

        internal void Activate()
        {
            if (!awoken) { awoken = true; CallMessage("Awake"); }
            if (enabled && !destroyed && gameObject.activeInHierarchy) CallMessage("OnEnable");
        }

        internal void Deactivate()
        {
            if (awoken && enabled) CallMessage("OnDisable");
            coroutines.Clear();
        }

        internal void Destroyed(bool wasActive)
        {
            if (destroyed) return;
            if (wasActive && awoken && enabled) CallMessage("OnDisable");
            if (awoken) CallMessage("OnDestroy");
            coroutines.Clear();
            invocations.Clear();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (c.Step()) coroutines.Add(c);
            return c;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { invocations.Clear(); }
        public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
