using UnityEngine;

public class AssociationEvent : BaseEvent {
    public void OnBackBtnClick()
    {
        // Toggles window 463 shut before 300 is shown, so the back button swaps one window for the
        // other.
        WndMgr.Instance().ToggleWnd(463);
        WndMgr.Instance().ShowWnd(300);
    }

    public void OnConfirmBtnClick()
    {
        WndMgr.Instance().CloseWnd(463);
    }

    public void OnLeaveMsgBtnClick()
    {
        WndMgr.Instance().CloseWnd(463);
    }
}
