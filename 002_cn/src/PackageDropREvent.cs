/*
 * Drives the drop-result window: Show sets the window manager's busy flag, resets the bag panel
 * clip after 0.3 s, and at 0.5 s clears the flag and calls ShowCompleted; the close button empties
 * the series-open list before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// ================================================
/// 功能描述：掉落统计UI事件
/// ================================================
public class PackageDropREvent : BaseEvent {

    private PackageDropRWnd wnd;
    
	public override void Show()
	{
		base.Show();
		WndMgr.Instance().SetShowing(true);
        wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_PackageDropRWnd) as PackageDropRWnd;
		StartCoroutine(Delay());
		Invoke("moveEnd", 0.5f);
	}
	
	private void moveEnd()
	{
		WndMgr.Instance().SetShowing(false);
		wnd.ShowCompleted();
	}
	
    private void onCloseBtnClick()
    {
        Manager<PackageMgr>.GetIns().GetSeriesOpenList().Clear();
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PackageDropRWnd);
    }

	IEnumerator Delay()
	{
        yield return new WaitForSeconds(0.3f);
        GameTools.ResetPanelClip_Origin(wnd.pnlBag, true);
	}
	
}
