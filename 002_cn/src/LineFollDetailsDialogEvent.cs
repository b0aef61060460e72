/*
 * Closes its details dialog when the mask object is clicked; Start hooks this up by method name.
 */
using UnityEngine;

public class LineFollDetailsDialogEvent : BaseEvent
{
    public LineFollDetailsDialogEvent() : base() { }

    void Start()
    {
        GameTools.EventClick("LineFollDetailsDialog_mask", gameObject, "onCloseBtnClick");
    }

    void onCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LineFollDetailsDialogWnd);
    }
}
