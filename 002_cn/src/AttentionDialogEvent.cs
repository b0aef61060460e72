/*
 * Button handlers for the attention dialog: cancel, close and leave-message each just close it
 * through WndMgr.
 */
using UnityEngine;

public class AttentionDialogEvent : BaseEvent{

    public void OnCancelAttentionBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ATTENTIONDIALOG);
    }

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ATTENTIONDIALOG);
    }

    public void OnLeaveMsgBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ATTENTIONDIALOG);
    }
}
