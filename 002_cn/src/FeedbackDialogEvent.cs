/*
 * Closes the feedback dialog window; the quit button reuses the close handler.
 */
using UnityEngine;

public class FeedbackDialogEvent : BaseEvent
{
    void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FeedbackDialogWnd);
    }

    void OnQuitBtnClick()
    {
        this.OnCloseBtnClick();
    }
    void OnSendBtnClick()
    {
    }
}
