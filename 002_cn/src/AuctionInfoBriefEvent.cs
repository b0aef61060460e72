/*
 * Keeps a brief player-info panel current: Start fetches the window, draws it once and redraws it
 * on every SESSION_UPDATE_USER_INFO. The two buttons open the leader-info and VIP windows.
 */
using UnityEngine;

public class AuctionInfoBriefEvent : BaseEvent {
    private AuctionInfoBriefWnd wnd;

	void Start () {
        wnd = (AuctionInfoBriefWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_AuctionInfoBrief);
        UpdateInfor();
        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfor);
	}

    public override void Close()
    {
        // The listener is removed before base.Close destroys the object.
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfor);
        base.Close();
    }

    void UpdateInfor()
    {
        wnd.UpdatePlayerInfor();
    }

    void OnBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LEADERINFO);
    }

    void OnVipBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_VIP_PRIVILEGE);
    }
}
