// Stands in for NGUI's panels and layout (UIPanel, UIGrid, UITable, UIDraggablePanel, UIScrollBar, SpringPanel,
// UICenterOnChild, UIDraggableCamera, UIDragCamera, UIViewport, UIStretch, UIDragPanelContents).
// Written from the project's calls. Grid/table Reposition lay out the active children in order; SpringPanel
// moves its panel to the target over frames and then calls onFinished; the rest keep what is set on them.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public bool cullWhileDragging = true;
    public bool widgetsAreStatic;
    Vector4 mClipRange = new Vector4(0f, 0f, 0f, 0f);

    public Transform cachedTransform { get { return transform; } }
    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}

public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool hideInactive = true;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    /// <summary>Places the active children (by name if <see cref="sorted"/>, else in order) on a grid of cells, in rows
    /// of <see cref="maxPerLine"/> (0: one row).</summary>
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>1 by default: a table of a placeholder prefab (art absent) holds one column, the one-row-per-child
    /// layout Reposition gives 0 too, so code that divides by it (GameTools' table padding) finds one.</summary>
    public int columns = 1;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    List<Transform> mChildren = new List<Transform>();

    /// <summary>The active children, in the order Reposition laid them out (by name if sorted).</summary>
    public List<Transform> children
    {
        get
        {
            mChildren.Clear();
            foreach (Transform t in transform)
                if (t != null && (!hideInactive || t.gameObject.activeSelf)) mChildren.Add(t);
            if (sorted) mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
            return mChildren;
        }
    }

    void Start() { Reposition(); }

    void LateUpdate()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    /// <summary>Lays out the active children downward in rows of <see cref="columns"/> (0 = one row per child). Widgets
    /// have no measured size here, so each cell is one unit plus the padding on each side.</summary>
    public void Reposition()
    {
        List<Transform> list = children;
        float stepX = 1f + padding.x * 2f, stepY = 1f + padding.y * 2f;
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            t.localPosition = new Vector3(padding.x + stepX * x, -stepY * y - padding.y, t.localPosition.z);
            if (columns > 0 && ++x >= columns) { x = 0; ++y; }
            else if (columns <= 0) ++y;
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnDragFinished();
    public OnDragFinished onDragFinished;
}

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public Vector3 scale = Vector3.one;
    public Vector3 currentMomentum = Vector3.zero;
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;

    UIPanel mPanel;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    /// <summary>Moves the panel's content by <paramref name="relative"/>, keeping the clip area over the same place.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector4 cr = p.clipRange;
            cr.x -= relative.x;
            cr.y -= relative.y;
            p.clipRange = cr;
        }
    }

    /// <summary>There are no scroll bar positions here to update.</summary>
    public void UpdateScrollbars(bool recalculateBounds) { }
}

/// <summary>Moves a panel to a target local position over frames (a spring), then calls onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    UIPanel mPanel;
    UIDraggablePanel mDrag;

    void Start()
    {
        mPanel = GetComponent<UIPanel>();
        mDrag = GetComponent<UIDraggablePanel>();
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        float step = Mathf.Clamp01(strength * Time.deltaTime);
        Vector3 after = before + (target - before) * step;
        bool done = (after - target).magnitude < 0.01f || step >= 1f;
        if (done) after = target;
        Vector3 offset = after - before;
        transform.localPosition = after;
        if (mPanel == null) mPanel = GetComponent<UIPanel>();
        if (mPanel != null)
        {
            Vector4 cr = mPanel.clipRange;
            cr.x -= offset.x;
            cr.y -= offset.y;
            mPanel.clipRange = cr;
        }
        if (mDrag == null) mDrag = GetComponent<UIDraggablePanel>();
        if (mDrag != null) mDrag.UpdateScrollbars(false);
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        if (!sp.enabled) sp.enabled = true;
        return sp;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
}

public class UIStretch : MonoBehaviour
{
    public Camera uiCamera;
}

public class UIDragPanelContents : MonoBehaviour
{
}
