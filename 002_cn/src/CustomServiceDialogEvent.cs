/*
 * Back button that closes the customer-service dialog and returns to the settings window.
 */
using UnityEngine;

public class CustomServiceDialogEvent : BaseEvent
{
	public CustomServiceDialogEvent()
	{
	}
	
	void OnBackBtnClick()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_CustomServiceDialogWnd);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_SETTING);
	}
}
