// Stand-in for the engine's Java bridge (AndroidJavaClass, AndroidJavaObject). There is no Java here:
// a call goes to the stand-in registered under the Java class name (its method, field or property of
// the same name, through reflection); calls to classes with no stand-in are recorded and logged and
// return the type's default (a recording object where a Java object is asked for).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call that reached no stand-in, as "class.member(args)".</summary>
        internal static readonly List<string> unhandledCalls = new List<string>();

        internal readonly string className;
        /// <summary>The stand-in: an object (its instance and static members) or a Type (its static members); null if none.</summary>
        internal readonly object handler;

        internal AndroidJavaObject(string className, object handler)
        {
            this.className = className;
            this.handler = handler;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args, typeof(void)); }

        public void Dispose() { }

        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

        Type HandlerType { get { return handler as Type ?? handler.GetType(); } }
        object Target { get { return handler is Type ? null : handler; } }

        internal object Invoke(string methodName, object[] args, Type returnType)
        {
            args = args ?? new object[0];
            if (handler != null)
            {
                MethodInfo[] candidates = HandlerType.GetMethods(Members).Where(m => m.Name == methodName).ToArray();
                foreach (MethodInfo m in candidates)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == args.Length && (Target != null || m.IsStatic))
                        return Convert(m.Invoke(m.IsStatic ? null : Target, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray()), returnType);
                }
                foreach (MethodInfo m in candidates)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType == typeof(object[]) && (Target != null || m.IsStatic))
                        return Convert(m.Invoke(m.IsStatic ? null : Target, new object[] { args }), returnType);
                }
            }
            return Unhandled(methodName + "(" + string.Join(", ", args) + ")", returnType);
        }

        internal object Get(string fieldName, Type type)
        {
            if (handler != null)
            {
                FieldInfo f = HandlerType.GetField(fieldName, Members);
                if (f != null && (Target != null || f.IsStatic)) return Convert(f.GetValue(f.IsStatic ? null : Target), type);
                PropertyInfo p = HandlerType.GetProperty(fieldName, Members);
                if (p != null && p.GetMethod != null && (Target != null || p.GetMethod.IsStatic)) return Convert(p.GetValue(p.GetMethod.IsStatic ? null : Target), type);
            }
            return Unhandled(fieldName, type);
        }

        object Unhandled(string call, Type type)
        {
            string record = className + "." + call;
            lock (unhandledCalls) unhandledCalls.Add(record);
            Debug.Log("AndroidJava (no stand-in): " + record);
            if (typeof(AndroidJavaObject).IsAssignableFrom(type)) return new AndroidJavaObject(record, null);
            return type == typeof(void) || !type.IsValueType ? null : Activator.CreateInstance(type);
        }

        /// <summary>A value as the caller's type: a stand-in object wrapped when a Java object is asked for.</summary>
        static object Convert(object value, Type type)
        {
            if (type == typeof(void) || value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(AndroidJavaObject)) return new AndroidJavaObject(value.GetType().Name, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
            return value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, object> handlers = new Dictionary<string, object>();

        /// <summary>Registers the stand-in for a Java class: an object, or a Type for a static class.</summary>
        public static void Register(string javaClassName, object handler) { lock (handlers) handlers[javaClassName] = handler; }

        static object HandlerFor(string className)
        {
            lock (handlers) return handlers.TryGetValue(className, out object h) ? h : null;
        }

        public AndroidJavaClass(string className) : base(className, HandlerFor(className)) { }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, typeof(void)); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args, typeof(T))); }
        public T GetStatic<T>(string fieldName) { return As<T>(Get(fieldName, typeof(T))); }
        static T As<T>(object value) { return value == null ? default(T) : (T)value; }
    }
}
