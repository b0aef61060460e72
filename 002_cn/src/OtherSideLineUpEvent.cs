/*
 * Handles the other side's line-up window: on show it waits 0.2 s and resets the clips of its two
 * panels, and clicking a small item scrolls the large list to an index taken from the parent
 * object's name.
 */
using UnityEngine;

public class OtherSideLineUpEvent : BaseEvent
{
    private OtherSideLineUpWnd otherSideLineUpWnd;
    // Use this for initialization
    void Start()
    {
        otherSideLineUpWnd = (OtherSideLineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_OtherSideLineUp);
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Show()
    {
        Invoke("WaitOtherWnd", 0.2f);
    }

    private void WaitOtherWnd()
    {
        GameTools.ResetPanelClip(otherSideLineUpWnd.pnlLG.panel, false);
        GameTools.ResetPanelClip_Origin(otherSideLineUpWnd.pnlSM, false);
    }

    public void OnDiscipleItemSMFrameClick()
    {
        string curName = UICamera.currentTouch.current.transform.parent.name;

        // Only the first character is parsed, so a name starting with "3" gives index 3.
        int curIndex = int.Parse((curName.Substring(0, 1)));

        otherSideLineUpWnd.ScrollLGItemList(curIndex);
    }

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_OtherSideLineUp);
    }

}
