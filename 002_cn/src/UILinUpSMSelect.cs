/*
 * Setting centeredObject scrolls the parent UIDraggablePanel so the object comes into view, using
 * the UIGrid cell width to work out which cells are already visible. Recenter finds the drag panel
 * and grid lazily and returns without moving when the object lies in the visible range. Otherwise
 * it picks a target point and turns the gap between the object and that target into a panel-space
 * offset. It then starts a SpringPanel by that offset.
 */
using System;
using UnityEngine;

public class UILinUpSMSelect : MonoBehaviour
{
    public float springStrength = 8f;

    public SpringPanel.OnFinished onFinished;
    private UIDraggablePanel mDrag;
    private UIGrid mGrid;

    /// <summary>
    /// World position of this object when Start ran; it is the target when scrolling back toward
    /// the start of the list.
    /// </summary>
    private Vector3 mOriginTrf;

    //需要移动到中心的物体
    private GameObject mCenteredObject;

    // Use this for initialization
    private void Start()
    {
        mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        mOriginTrf = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    public GameObject centeredObject
    {
        //外部调用赋值操作
        set
        {
            mCenteredObject = value;
            Recenter();
        }
    }

    private void OnDragFinished()
    {
    }

    public void Recenter()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            if (mDrag == null)
            {
                Debug.LogWarning(GetType() + " requires " + typeof (UIDraggablePanel) +
                                 " on a parent object in order to work", this);
                enabled = false;
                return;
            }
            // Assigning replaces any handler already on the drag panel and its scroll bars with
            // the empty OnDragFinished.
            mDrag.onDragFinished = OnDragFinished;
            if (mDrag.horizontalScrollBar != null)
            {
                mDrag.horizontalScrollBar.onDragFinished = OnDragFinished;
            }
            if (mDrag.verticalScrollBar != null)
            {
                mDrag.verticalScrollBar.onDragFinished = OnDragFinished;
            }
        }

        if (mGrid == null)
        {
            mGrid = NGUITools.FindInParents<UIGrid>(gameObject);
        }

        if (mDrag.panel == null) return;

        if (mCenteredObject == null) return;

        if (transform == null || transform.childCount <= 0) return;

        // For example, with cellWidth 100 and drag x -250, start is 2; because 200 < 250, l
        // becomes 4 and r is 6, so 1-based cells 4 to 6 need no scroll. At drag x -200, l is 3 and
        // r is 6.
        int start = (int) (-mDrag.transform.localPosition.x/mGrid.cellWidth);
        int l = start + 1;
        if (start*mGrid.cellWidth < (int) (-mDrag.transform.localPosition.x))
        {
            l++;
        }

        int r = start + 4;

        // This is a 1-based position among the grid's children. It stays 1 when the object is not
        // a grid child, so such an object is handled like the first cell.
        int findNum = 1;
        for (int i = 0; i < mGrid.transform.childCount; i++)
        {
            if (mGrid.transform.GetChild(i).gameObject.Equals(mCenteredObject))
            {
                findNum = i + 1;
                break;
            }
        }

        Vector4 clip = mDrag.panel.clipRange;
        Transform pivotTrf = mDrag.panel.cachedTransform;
        Vector3 panelOffset = pivotTrf.localPosition;

        if (findNum >= l && findNum <= r)
        {
            return;
        }
        if (findNum < l)
        {
            // Scrolls back to the position recorded in Start.
            panelOffset = mOriginTrf;
        }
        else if (findNum > r)
        {
            panelOffset.x += clip.x;
            panelOffset.y += clip.y;
            // Offset this value to be relative to the clipped panel's parent's (because it's easier that way)
            panelOffset = pivotTrf.parent.TransformPoint(panelOffset);
            // Moves the target as far again past the clip center as it lies from the origin, e.g.
            // x 3 with origin x 1 gives x 5.
            Vector3 temp = new Vector3(panelOffset.x - mOriginTrf.x, panelOffset.y - mOriginTrf.y, 0);
            panelOffset = new Vector3(panelOffset.x + temp.x, panelOffset.y + temp.y, panelOffset.z);
        }

        // Clearing momentum stops leftover drag motion from fighting the spring.
        mDrag.currentMomentum = Vector3.zero;

        Vector3 mCenterPos = pivotTrf.InverseTransformPoint(mCenteredObject.transform.position);
        Vector3 panelPos = pivotTrf.InverseTransformPoint(panelOffset);
        Vector3 offset = mCenterPos - panelPos;
        // Axes the drag panel cannot move on get no offset.
        if (mDrag.scale.x == 0f) offset.x = 0f;
        if (mDrag.scale.y == 0f) offset.y = 0f;
        if (mDrag.scale.z == 0f) offset.z = 0f;

        // Spring it to the stop point
        SpringPanel.Begin(mDrag.gameObject, pivotTrf.localPosition -  offset, springStrength).onFinished = onFinished;
    }
}
