/*
 * Setting centeredObject scrolls the parent drag panel horizontally, only as far as needed to
 * bring the object's cell fully inside a window ShowWidth wide. It does nothing when the cell
 * already fits.
 */
using UnityEngine;

public class UITrainingSelect : MonoBehaviour {

	public float springStrength = 8f;

	public SpringPanel.OnFinished onFinished;
	UIDraggablePanel mDrag;
	UIGrid mGrid;

	Vector3 mOriginTrf;
	
	//需要移动到中心的物体
	GameObject mCenteredObject;

	//表示该列表可以显示的宽度
	public float ShowWidth = 510;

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

		if (mGrid == null)
		{
			mGrid = NGUITools.FindInParents<UIGrid>(gameObject);
		}

		if (mDrag.panel == null) return;
		
		if (mCenteredObject == null) return;
		
		if(transform == null || transform.childCount <= 0) return;

		float panelPosX = mDrag.transform.localPosition.x;
		float grideWidth = mGrid.cellWidth;
		float centerPosX = mCenteredObject.transform.localPosition.x;
		Vector3 offset;
		offset = new Vector3();
		// The sum is the item's left edge relative to the visible area. A value of -30 springs the
		// panel 30 units so that edge lands at zero.
		if (panelPosX + centerPosX < 0) 
		{
			offset.x = panelPosX + centerPosX;
		}
		else if (panelPosX + centerPosX + grideWidth - ShowWidth > 0) 
		{
			offset.x = panelPosX + centerPosX + grideWidth - ShowWidth;
		}
		else 
		{
			return;
		}

		Transform pivotTrf = mDrag.panel.cachedTransform;
		// Spring it to the stop point
		SpringPanel.Begin(mDrag.gameObject, pivotTrf.localPosition - offset , springStrength).onFinished = onFinished;
	}
}
