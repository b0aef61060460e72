// Stand-in for UnityEngine.Object, GameObject and Component: the object model the scripts run on
// (components by type and by class name, messages by method name, Instantiate as a deep copy,
// Destroy at the end of the frame, a destroyed object equal to null, placeholders for missing art).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models scene objects: each GameObject sits in the static all list, owns a component list
    /// that starts with its Transform, and passes activation changes to its MonoBehaviours'
    /// Activate and Deactivate. Lookups and messages walk that list by type, by class name or by
    /// method name, skipping destroyed components. Instantiate copies the hierarchy first, mapping
    /// each original to its copy, then copies component fields through that map so references
    /// inside the copied tree point at the copies. Destroy hands the object to
    /// Engine.ScheduleDestroy; DestroyNow does the work, after which the object compares equal to
    /// null.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        public static Object Instantiate(Object original) { return original.Clone(); }
        /// <summary>
        /// MemberwiseClone also copies the readonly instanceId, so this copy shares the original's
        /// hash code, unlike Unity, where each instantiated object gets its own instance ID.
        /// </summary>
        internal virtual Object Clone() { Object o = (Object)MemberwiseClone(); return o; }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder;
        /// <summary>A prefab asset (loaded, not in the scene): never active, its scripts don't run; its copies are.</summary>
        internal bool asset;
        bool activeSelfValue = true;
        Transform transformValue;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transformValue = new Transform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
        }

        /// <summary>A blank object standing for a prefab or child that no file holds.</summary>
        internal static GameObject Placeholder(string name)
        {
            return new GameObject(name) { placeholder = true };
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && !asset && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>Active in its hierarchy, counting a prefab asset as if it were in the scene (for component queries).</summary>
        bool ActiveInPrefab
        {
            get { return !destroyed && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.ActiveInPrefab); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue || destroyed) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            if (before != activeInHierarchy) HierarchyActiveChanged(!before);
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform child in transformValue.children.ToArray()) child.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }

        internal void HierarchyActiveChanged(bool nowActive)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (nowActive) mb.Activate(); else mb.Deactivate();
                }
            foreach (Transform child in transformValue.children.ToArray())
                if (child.gameObject.activeSelfValue) child.gameObject.HierarchyActiveChanged(nowActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.type != null && GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectValue = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (activeInHierarchy) mb.Activate();
            }
            return c;
        }
        /// <summary>Adds the component whose class has this name in any loaded assembly.</summary>
        public Component AddComponent(string className)
        {
            Type type = FindType(className);
            if (type == null)
            {
                Debug.LogError("Can't add component because class '" + className + "' doesn't exist!");
                return null;
            }
            return AddComponent(type);
        }

        internal static Type FindType(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // A placeholder creates any engine or Plugins component asked of it and returns that,
            // unlike Unity, where GetComponent gives null for a component the object lacks.
            if (placeholder && !type.IsAbstract && !type.IsInterface && ArtCarries(type)) return AddComponent(type);
            return null;
        }
        /// <summary>What a prefab's art can carry: the engine's and the stand-in packages' (NGUI's...) components,
        /// not the project's own scripts, which are there only once the code adds them.</summary>
        static bool ArtCarries(Type type)
        {
            return type.Assembly == typeof(GameObject).Assembly || type.Assembly.GetName().Name == "Plugins";
        }
        public Component GetComponent(string className)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == className) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            CollectComponents(found, includeInactive);
            return found.ToArray();
        }
        void CollectComponents<T>(List<T> found, bool includeInactive) where T : Component
        {
            if (destroyed || (!includeInactive && !ActiveInPrefab)) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transformValue.children.ToArray()) child.gameObject.CollectComponents(found, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Calls the method of that name, public or not, with 0 or 1 argument, on each script of an active object;
        /// a receiver's exception is logged, as the engine does, and the next receiver gets the message.</summary>
        internal bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Engine.Guard(() =>
                {
                    object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                    if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
                });
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                GameObject root = all.FirstOrDefault(g => g.activeInHierarchy && g.transformValue.parent == null && g.name == parts[0]);
                Transform t = root == null ? null : root.transformValue.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transformValue.children.ToArray()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Destroyed(wasActive);
            foreach (Component c in components) c.destroyed = true;
            if (transformValue.parent != null) transformValue.parent.children.Remove(transformValue);
            destroyed = true;
            all.Remove(this);
        }

        internal override Object Clone() { return CloneWith(new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance)); }

        internal GameObject CloneWith(Dictionary<Object, Object> map)
        {
            GameObject copy = CopyHierarchy(map, null);
            copy.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (copy.activeInHierarchy) copy.HierarchyActiveChanged(true);
            return copy;
        }

        GameObject CopyHierarchy(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(name) { placeholder = placeholder, layer = layer, tag = tag, activeSelfValue = activeSelfValue };
            map[this] = copy;
            map[transformValue] = copy.transformValue;
            copy.transformValue.CopyLocal(transformValue);
            if (parent != null) { copy.transformValue.parentValue = parent; parent.children.Add(copy.transformValue); }
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObjectValue = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb) Engine.behaviours.Add(mb);
                map[c] = cc;
            }
            foreach (Transform child in transformValue.children) child.gameObject.CopyHierarchy(map, copy.transformValue);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Skipping Behaviour's fields leaves the copy's enabled flag at true even when
                    // the original is disabled, unlike Unity, whose copies keep the original's
                    // enabled state.
                    if (f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour)) continue;
                    // Copies every instance field, private and non-serialized ones included,
                    // unlike Unity's Instantiate, which copies only serialized fields.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
        public bool active { get { return gameObjectValue.active; } set { gameObjectValue.active = value; } }

        public T GetComponent<T>() where T : Component { return gameObjectValue.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObjectValue.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() where T : Component { return gameObjectValue.GetComponents<T>(); }

        public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }

        public Collider collider { get { return gameObjectValue.collider; } }
        public Renderer renderer { get { return gameObjectValue.renderer; } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform destroys its whole GameObject here, unlike Unity, which
            // refuses to destroy a Transform and logs an error.
            if (this is Transform) { gameObjectValue.DestroyNow(); return; }
            if (this is MonoBehaviour mb) mb.Destroyed(gameObjectValue.activeInHierarchy);
            destroyed = true;
            gameObjectValue.components.Remove(this);
        }

        internal override Object Clone()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            gameObjectValue.CloneWith(map);
            return map[this];
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                {
                    if (value) mb.CallMessage("OnEnable"); else mb.CallMessage("OnDisable");
                }
            }
        }
    }
}
