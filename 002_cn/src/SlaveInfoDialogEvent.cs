/*
 * Handles the slave info dialog: Show holds WndMgr's showing flag for 0.5 s, the close button
 * closes it, and release sends the chosen slave index to the server.
 */
using UnityEngine;

public class SlaveInfoDialogEvent : BaseEvent 
{
	private SlaveInfoDialogWnd	wnd;


	#region life cycle
	
	void Start()
	{
		wnd = (SlaveInfoDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_SlaveInfoDialog);
	}

	public override void Show()
	{
		base.Show ();
		WndMgr.Instance().SetShowing(true);
		Invoke("ScaleEnd",0.5f);
	}
	
		
	void ScaleEnd()
	{
		WndMgr.Instance().SetShowing(false);

	}

	#endregion

	public void OnCloseBtnClick()
	{
		WndMgr.Instance ().CloseWnd (WndID.WND_ID_SlaveInfoDialog);
	}


	private void OnReleaseBtnClick()
	{
		int index = wnd.GetSlaveIndex ();
		// Only indexes 0 to 3 reach the server; any other value leaves the dialog open.
		if (index < 0 || index >= 4) 
		{		
			return;		
		}

		SessionMgr.Instance().SendReleaseSlave(index);
		WndMgr.Instance ().CloseWnd (WndID.WND_ID_SlaveInfoDialog);
	}

}
