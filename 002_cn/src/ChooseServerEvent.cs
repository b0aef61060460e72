/*
 * Handles the server list: a click closes the list, re-enables login on the first-login window,
 * and stores the chosen region in both PlayerInfo and PlayerPrefs.
 */
using UnityEngine;

public class ChooseServerEvent : BaseEvent
{
	private ChooseServerWnd wnd;
	private FirstLoginWnd firstLoginWnd;

	public ChooseServerEvent()
	{
	}

	/// <summary>
	/// Caches both windows; OnChooseServerClick uses firstLoginWnd, so it relies on Start having
	/// run.
	/// </summary>
	void Start ()
	{
		wnd = (ChooseServerWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_CHOOSESERVER);
		firstLoginWnd = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);
	}

	public override void Close ()
	{
		base.Close();
	}

	public void OnChooseServerClick()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_CHOOSESERVER);
		firstLoginWnd.SetLoginActive();

		GameObject go = UICamera.currentTouch.current;
		// The clicked object's parent carries a UIData whose Data must be a RegionVo; with no
		// UIData, no region is stored.
		UIData ud = go.transform.parent.GetComponent<UIData>();
		if (ud != null) {
			RegionVo vo = (RegionVo)ud.Data;
			PlayerInfo.GetIns().area = vo.RegionID;
			PlayerPrefs.SetInt(LocalData.Instance().ChooseSeverId, vo.RegionID);
            firstLoginWnd.SetLastLoginSelectedArea();
		}
	}

	public void ShowEnd()
	{
		wnd.ShowEnd();
	}
}
