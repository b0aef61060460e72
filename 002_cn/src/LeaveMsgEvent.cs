/*
 * Closing the leave-message window always reopens the grudge window, and sending performs the same
 * close-and-return.
 */
using UnityEngine;

public class LeaveMsgEvent : BaseEvent
{
    public LeaveMsgEvent()
    :base ()
    {

    }

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LEAVEMSG);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_GRUDGE);
    }

    public void OnSendBtnClick()
    {

        OnCloseBtnClick();
    }

}
