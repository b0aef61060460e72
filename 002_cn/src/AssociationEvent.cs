/*
 * Button handlers for the chief-officer dialog: back toggles it and shows the grudge window, while
 * confirm and leave-message only close it.
 */
using UnityEngine;

public class AssociationEvent : BaseEvent {
    public void OnBackBtnClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_ChiefOfficerDiaLog);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_GRUDGE);
    }

    public void OnConfirmBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChiefOfficerDiaLog);
    }

    public void OnLeaveMsgBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChiefOfficerDiaLog);
    }
}
