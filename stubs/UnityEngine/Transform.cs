// Stand-in for UnityEngine.Transform: the parent/child hierarchy, Find by path, and local and world
// position, rotation and scale (plain vector math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the hierarchy as plain child lists and works out world position and rotation by
    /// walking up the parents with vector math.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentValue;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyLocal(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }

        /// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
        public Transform parent
        {
            get { return parentValue; }
            set
            {
                if (value == parentValue) return;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                bool wasActive = gameObject.activeInHierarchy;
                if (parentValue != null) parentValue.children.Remove(this);
                parentValue = value;
                if (value != null) value.children.Add(this);
                // Only the world position and rotation are kept here; localScale stays as it was,
                // whereas Unity's parent setter also changes it to keep the world scale.
                position = worldPosition;
                rotation = worldRotation;
                if (wasActive != gameObject.activeInHierarchy) gameObject.HierarchyActiveChanged(!wasActive);
            }
        }

        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        /// <summary>On a placeholder a missing child is made as a placeholder, as Find does.</summary>
        public Transform GetChild(int index)
        {
            while (index >= children.Count && gameObject.placeholder)
            {
                Transform child = GameObject.Placeholder("Child" + children.Count).transform;
                child.parentValue = this;
                children.Add(child);
            }
            return children[index];
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>Finds a child by name or by a path "a/b". On a placeholder a missing child is made as a placeholder.</summary>
        public Transform Find(string path)
        {
            if (path.Length == 0) return this;   // an empty path names the object itself
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null && t.gameObject.placeholder)
                {
                    next = GameObject.Placeholder(part).transform;
                    next.parentValue = t;
                    t.children.Add(next);
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            Vector3 r = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
