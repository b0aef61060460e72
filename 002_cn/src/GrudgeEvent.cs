/*
 * Button handlers for the grudge window: add-friend and leave-message toggle the grudge window and
 * open their dialog, while clicks on enemy or followed names open the matching dialog.
 */
using UnityEngine;

public class GrudgeEvent : BaseEvent
{

    public GrudgeEvent()
	{

	}

    public  void OnAddFriendClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_GRUDGE);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ChiefOfficerDiaLog);
    }

    public void OnLeaveMegBtnClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_GRUDGE);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LEAVEMSG);
    }
    public void OnSwordBtnClick()
    {
    }

    public void OnEnemyNameClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ENEMYDIALOG);
    }

    public void OnAttentionNameClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ATTENTIONDIALOG);
    }
}
