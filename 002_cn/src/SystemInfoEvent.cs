/*
 * Handles the system info window. Start builds the system list only if SystemInfoMgr has not
 * loaded it, Show sets the showing flag and finds the panel, and the back button closes the
 * window.
 */
using UnityEngine;

public class SystemInfoEvent:BaseEvent
{
	private SystemInfoWnd wnd;
	private GameObject systemPanel;	//面板根节点
	
	private GameObject rewardParent;
	private bool isStartReward;
	private void Start()
	{
		wnd=(SystemInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_SystemInfo);
		// The list is added only while Loaded is false, which avoids building it twice.
		if(Manager<SystemInfoMgr>.GetIns().Loaded == false)
		{
			wnd.AddSystemList();

			Debug.Log("create list~~~~~~~~~~~~~");
		}

	}
	
	public override void Show()
	{
		base.Show();
		WndMgr.Instance().SetShowing(true);
		
		
		systemPanel=GameTools.GetGameObject("System_system_panel",gameObject);
	}

	//从PlayerInfo界面获得
	public void GetInfoFromPlayerInfo(int Info)
	{
	}
	
	//返回
	private void OnCloseClick()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_SystemInfo);
		// Closing goes through WndMgr first and then through base.Close.
		base.Close();
		Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvv");
	}
	
	/*
	 * 阵列按钮回调
	 */
	public void ItemButtonClick(int type)
	{
	}
}
