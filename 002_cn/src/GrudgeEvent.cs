using UnityEngine;

/// <summary>
/// Buttons of the enemy list window.
/// </summary>
public class GrudgeEvent : BaseEvent
{

    public GrudgeEvent()
	{

	}

    /// <summary>
    /// The list window is toggled before the next window opens.
    /// </summary>
    public  void OnAddFriendClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.GrudgeUI);
        WndMgr.Instance().ShowWnd(WndID.AddFriend);
    }

    public void OnLeaveMegBtnClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.GrudgeUI);
        WndMgr.Instance().ShowWnd(WndID.ExtractUI);
    }
    public void OnSwordBtnClick()
    {
    }

    public void OnEnemyNameClick()
    {
        WndMgr.Instance().ShowWnd(WndID.HereEnemy);
    }

    public void OnAttentionNameClick()
    {
        WndMgr.Instance().ShowWnd(WndID.Intimate);
    }
}
