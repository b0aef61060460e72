// Stands in for NGUI's NGUITools helpers. Written from the project's calls; each does what its name says on the
// engine stand-in (AddChild instantiates under a parent and resets the local transform and layer, SetActive and
// SetActiveChildren switch objects, Destroy detaches then destroys, ...).
using System.IO;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A new empty child of parent, with parent's layer and an identity local transform.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>An instance of prefab under parent, local position/rotation reset, scale one, parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
    }

    /// <summary>A new child object named after T carrying a new T.</summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (go == null || parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>A new widget of type T under go, drawn above the widgets already there.</summary>
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = 0;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) if (w.depth >= depth) depth = w.depth + 1;
        T widget = AddChild<T>(go);
        widget.depth = depth;
        return widget;
    }

    /// <summary>Gives go a BoxCollider (or keeps the one it has). The widgets have no measured size here.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        return box;
    }

    /// <summary>Detaches the object from its parent at once, then destroys it.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>The hex digits of a colour, "RRGGBB"; the caller puts the brackets of a label's colour tag around them.</summary>
    public static string EncodeColor(Color c)
    {
        int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
        int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
        int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
        return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
    }

    /// <summary>The first camera on an object of that layer (cameras have no culling mask here); else Camera.main, else any camera.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        Camera any = null;
        foreach (GameObject go in GameObject.all.ToArray())
        {
            if (go == null) continue;
            foreach (Camera cam in go.GetComponents<Camera>())
            {
                if (go.layer == layer) return cam;
                if (any == null) any = cam;
            }
        }
        return Camera.main ?? any;
    }

    /// <summary>The T on go or its nearest ancestor that has one.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    /// <summary>Switches each direct child of go on or off.</summary>
    public static void SetActiveChildren(GameObject go, bool state)
    {
        if (go == null) return;
        foreach (Transform child in go.transform) child.gameObject.SetActive(state);
    }

    /// <summary>Sets the layer of go and of everything below it.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }

    /// <summary>Rounds the local position to whole units (there is no art size here to snap the scale to).</summary>
    public static void MakePixelPerfect(Transform t)
    {
        if (t == null) return;
        foreach (UIWidget w in t.GetComponents<UIWidget>()) w.MakePixelPerfect();
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
        foreach (Transform child in t) MakePixelPerfect(child);
    }

    /// <summary>A random whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    /// <summary>Writes the bytes to a file under Application.persistentDataPath.</summary>
    public static bool Save(string fileName, byte[] bytes)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName);
        if (bytes == null) { if (File.Exists(path)) File.Delete(path); return true; }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
        return true;
    }
}
