/*
 * Works like the grid-based centering, but picks the target from the selected object's place among
 * this object's own children. The first child scrolls back to the position recorded in Start, the
 * last to a point mirrored past the clip center, and any other child to the clip center itself.
 * The panel then springs by the panel-space gap between the object and the target, leaving out
 * axes it cannot move on.
 */
using UnityEngine;

public class UISelectCenter : MonoBehaviour {

	public float springStrength = 8f;

	public SpringPanel.OnFinished onFinished;
	UIDraggablePanel mDrag;

	Vector3 mOriginTrf;
	
	//需要移动到中心的物体
	GameObject mCenteredObject;

	// Use this for initialization
	void Start () {
		mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		mOriginTrf = new Vector3(transform.position.x,transform.position.y,transform.position.z);
	}

	public GameObject centeredObject
	{
		//外部调用赋值操作
		set { mCenteredObject = value; Recenter(); }
	}

	void OnDragFinished ()
	{
	}

	public void Recenter ()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			
			if (mDrag == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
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

		if (mDrag.panel == null) return;
		
		if (mCenteredObject == null) return;

		// Returns without moving when this object has no children, because the cases below index
		// the first and last child.
		if(transform == null || transform.childCount <= 0) return;

		Vector4 clip = mDrag.panel.clipRange;
		Transform pivotTrf = mDrag.panel.cachedTransform;
		Vector3 panelOffset = pivotTrf.localPosition;

		if (mCenteredObject.Equals(transform.GetChild(0).gameObject))
		{
			panelOffset = mOriginTrf;
		}
		else if (mCenteredObject.Equals(transform.GetChild(transform.childCount-1).gameObject))
		{
			panelOffset.x += clip.x;
			panelOffset.y += clip.y;
			// Offset this value to be relative to the clipped panel's parent's (because it's easier that way)
			panelOffset = pivotTrf.parent.TransformPoint(panelOffset);
			// Doubles the distance from the origin: a clip center at x 3 with origin x 1 gives a
			// target at x 5.
			Vector3 temp = new Vector3(panelOffset.x-mOriginTrf.x,panelOffset.y-mOriginTrf.y,0);
			panelOffset = new Vector3(panelOffset.x+temp.x,panelOffset.y+temp.y,panelOffset.z);
		}
		else
		{
			// Any middle child is brought to the clip region's center, converted to world space
			// the same way as in the last-child case.
			panelOffset.x += clip.x;
			panelOffset.y += clip.y;
			// Offset this value to be relative to the clipped panel's parent's (because it's easier that way)
			panelOffset = pivotTrf.parent.TransformPoint(panelOffset);
		}

		// Clearing momentum stops leftover drag motion from fighting the spring.
		mDrag.currentMomentum = Vector3.zero;
		
		Vector3 mCenterPos = pivotTrf.InverseTransformPoint (mCenteredObject.transform.position);
		Vector3 panelPos = pivotTrf.InverseTransformPoint (panelOffset);
		Vector3 offset = mCenterPos - panelPos;
		if (mDrag.scale.x == 0f) offset.x = 0f;
		if (mDrag.scale.y == 0f) offset.y = 0f;
		if (mDrag.scale.z == 0f) offset.z = 0f;

		// Spring it to the stop point
		SpringPanel.Begin(mDrag.gameObject, pivotTrf.localPosition - offset , springStrength).onFinished = onFinished;
	}
}
