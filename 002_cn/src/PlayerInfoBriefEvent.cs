/*
 * Links the brief player-info window to messages and clicks: Start caches the window and
 * subscribes to user-info and power updates, each forwarded to a refresh on the window, and Close
 * removes both listeners before the base close.
 */
using UnityEngine;

public class PlayerInfoBriefEvent : BaseEvent
{
    private PlayerInfoBriefWnd wnd;

	private void Start(){
		wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_PLAYERINFO_BRIEF) as PlayerInfoBriefWnd;

        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfor);
        Messenger.AddListener(EventID.CLIENT_Power, UpdatePower);
	}
	
	public override void Close()
	{
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfor);
        Messenger.RemoveListener(EventID.CLIENT_Power, UpdatePower);
		base.Close();
	}
	
	#region 消息
	/// <summary>
	/// 更新角色信息
	/// </summary>
	private void UpdateInfor()
	{
		wnd.UpdatePlayerInfor();
	}

    private void UpdatePower()
    {
       
        wnd.UpdatePlayerPower();
    }

    #endregion

    #region 点击事件
    /// <summary>
    /// Opens the leader-info window; the VIP button below opens the VIP privilege window the same
    /// way.
    /// </summary>
    private void OnBtnClick()
    {
        
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LEADERINFO);
    }

    private void OnVipBtnClick()
    {
        
        WndMgr.Instance().ShowWnd(WndID.WND_ID_VIP_PRIVILEGE);
    }
    #endregion
}
