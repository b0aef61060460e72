/*
 * Drives the prisoner-capture window. Each of the three catch buttons records a position (0, 1 or
 * 2) and asks the server to judge a hunt on the window's current slave index. A judge reply of
 * type 0 starts the battle at once. Any other type first shows a confirmation dialog, and its OK
 * button sends the same rush request. Listeners are added in Start and removed in Close.
 */
using UnityEngine;

public class CatchSlaveEvent : BaseEvent
{
	private CatchSlaveWnd wnd;
	/// <summary>
	/// Set by the catch buttons before the judge request and read again when the rush is sent, so
	/// the rush always targets the last clicked position.
	/// </summary>
	private uint selectPosition;
	// Use this for initialization
	void Start ()
	{
		wnd = (CatchSlaveWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_CATCH_SLAVE);
		
		Messenger.AddListener(10320, OnHuntSlaveRush);
		Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, OnUserUpdate);
		Messenger.AddListener<int, string>(10311, OnHuntSlaveJudge);

		Messenger.AddListener(EventID.ShowIconList, OnGoToBattle);
	}

	public override void Close()
	{
		Messenger.RemoveListener(10320, OnHuntSlaveRush);
		Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, OnUserUpdate);
		Messenger.RemoveListener<int, string>(10311, OnHuntSlaveJudge);

		Messenger.RemoveListener(EventID.ShowIconList, OnGoToBattle);
		base.Close();
	}

	private void OnUserUpdate()
	{
		wnd.UpDateSilver();
	}

	private void OnHuntSlaveRush()
	{
		Debug.LogWarning("SlaveRush");
	}

	private void OnGoToBattle()
	{
        WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd (220);
	}

	/// <summary>
	/// Both branches end in the same ToggleID, loading window and rush request; the non-zero branch
	/// only delays them until OnOkBtnClick.
	/// </summary>
	private void OnHuntSlaveJudge(int type, string name)
	{
		if(type == 0)
		{
			BattleMgr.GetIns().ToggleID = -2;
			WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
			SessionMgr.Instance().SendHuntSlaveRush((uint)wnd.SlaveIndex, selectPosition);
		}
		else
		{
			DialogWnd dialogWnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (null == dialogWnd) { return; }
			dialogWnd.SetTitle("抓战俘");
			dialogWnd.SetTxt(BaseData.GetInst().GetTips(201014,name));		//消耗XXX0银币进行战斗，战斗必须胜利，是否确定抓捕{0}
			dialogWnd.SetOKBtnClickDelegate(this.gameObject, "OnOkBtnClick");
		}
		
	}
	
	private void OnOkBtnClick()
	{
		BattleMgr.GetIns().ToggleID = -2;
		WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
		SessionMgr.Instance().SendHuntSlaveRush((uint)wnd.SlaveIndex, selectPosition);
	}
	/// <summary>
	/// 确认1按钮点击事件
	/// </summary>
	private void OnCatch1BtnClick()
	{
		
		selectPosition = 0;
		SessionMgr.Instance().SendHuntSlaveJudge((uint)wnd.SlaveIndex, selectPosition);
	}
	/// <summary>
	/// 确认2按钮点击事件
	/// </summary>
	private void OnCatch2BtnClick()
	{
		selectPosition = 1;
		SessionMgr.Instance().SendHuntSlaveJudge((uint)wnd.SlaveIndex, selectPosition);
	}
	/// <summary>
	/// 确认3按钮点击事件
	/// </summary>
	private void OnCatch3BtnClick()
	{
		selectPosition = 2;
		SessionMgr.Instance().SendHuntSlaveJudge((uint)wnd.SlaveIndex, selectPosition);
	}
	/// <summary>
	/// 刷新按钮点击时间
	/// </summary>
	private void OnRefreshBtnClick()
	{
		// Refresh costs level times 50 silver; at level 12 that is 600, and with less silver only
		// the tip is shown and no request is sent.
		int silver = (int)PlayerInfo.GetIns().lv * 50;
		if(silver > PlayerInfo.GetIns().silver)
		{
             GameTools.ShowTips(201017);
		}
		else
		{
			SessionMgr.Instance().SendHuntSlaveRefresh(1);
		}
		
	}
	/// <summary>
	/// 返回按钮点击事件
	/// </summary>
	private void OnBackBtnClick()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_CATCH_SLAVE);
        
	}
}
