// Stand-ins for rendering: renderers, materials, shaders, colliders, cameras, the screen and layers.
// Plain objects that keep the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material materialValue;
        public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        public Shader shader;
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// <summary>The shader of that name (one object per name).</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    /// <summary>An orthographic camera of half-height 1 looking down +z: screen points map to world
    /// points around its position (as NGUI's UI cameras are set up).</summary>
    public class Camera : Behaviour
    {
        public float depth;
        const float orthographicSize = 1f;

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all.ToArray())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Camera c in go.GetComponents<Camera>())
                            if (c.enabled) return c;
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Math.Max(Screen.height, 1); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x / UnitsPerPixel + Screen.width / 2f, p.y / UnitsPerPixel + Screen.height / 2f, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
            return transform.position + p;
        }
    }

    public static class Screen
    {
        static int widthValue = 1440, heightValue = 900;
        public static int width { get { return widthValue; } }
        public static int height { get { return heightValue; } }
        public static int sleepTimeout;
        public static void SetResolution(int width, int height, bool fullscreen) { widthValue = width; heightValue = height; }
    }

    public static class SystemInfo
    {
        static string id;
        /// <summary>One id per machine and user, made from their names (stable across runs).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return id;
            }
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        /// <summary>The layer of that name: the built-in ones, and a new layer (8 on) for each other name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (layers)
            {
                if (!layers.TryGetValue(layerName, out int layer))
                    layers[layerName] = layer = Math.Min(8 + layers.Count - 5, 31);
                return layer;
            }
        }
    }
}
