/*
 * A lazily created singleton keeps open windows in a hashtable keyed by integer window type. Show
 * requests create a window through WndFactory on first use, cache it, then show it. While the
 * shared showing flag set through SetShowing is true, ShowWnd, ToggleWnd, HideWnd and CloseWnd do
 * nothing. ShowWndNoEffect ignores that flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WndMgr{
	private static WndMgr instWndMgr = null;
	
	public WndMgr(){}

	public static WndMgr Instance(){
		if(instWndMgr == null)
		{
			instWndMgr = new WndMgr();
		}
		return instWndMgr;
	}

	public BaseWnd ShowWnd(int wndType){
		//选将页面记录，如果是选将页面显示过了就直接返回
		if(wndType == WndID.DAREBATTLE_WND){
			// A request for DAREBATTLE_WND returns null without showing anything while
			// CHOOSEHERO_WND is still in the map.
			if(GetWnd(WndID.CHOOSEHERO_WND) != null)
				return null;
		}

		//如果界面正在隐藏状态，直接返回
		if(showing)
			return null;

		//获取窗口
		BaseWnd bWnd = GetWnd(wndType);
		//应该不存在窗口，先加上窗口
		if(bWnd == null){
			bWnd = WndFactory.CreateWnd(wndType);

			//固定窗口
			wndMap.Add(wndType, bWnd);
		}
		
		//存在该窗口
		if(bWnd != null){
			bWnd.Show();
		}

		//显示强力帮助
		if(PlayerInfo.GetIns().lv < BeginnerGuideWnd.LevelRestrict){
			// The guide event is broadcast only below the level limit.
			BeginnersGuideMessenger.Broadcast((int)BeginnersGuideMessenger.BGQEvent.BGQ_SHOWWND, wndType);
		}



		return bWnd;
	}

	/// <summary>
	/// Unlike ShowWnd, this skips the showing check, the DAREBATTLE check and the guide broadcast.
	/// </summary>
	public BaseWnd ShowWndNoEffect(int wndType){
		//获取窗口
		BaseWnd bWnd = GetWnd(wndType);
		//应该不存在窗口，先加上窗口
		if(bWnd == null){
			bWnd = WndFactory.CreateWnd(wndType);
			
			//固定窗口
			wndMap.Add(wndType, bWnd);
		}
		
		//存在该窗口
		if(bWnd != null){
			bWnd.ShowNoEffect();
		}

		return bWnd;

	}

	public void ToggleWnd(int wndType){
		//如果界面正在隐藏状态，直接返回
		if(showing)
			return;

		BaseWnd bWnd = GetWnd(wndType);
		if(bWnd != null)
			bWnd.Toggle();
	}
	
	public void HideWnd(int wndType){
		//如果界面正在隐藏状态，直接返回
		if(showing)
			return;

		BaseWnd bWnd = GetWnd(wndType);
		if(bWnd != null)
			bWnd.Hide();
	}

	public void CloseWnd(int wndType){
		//如果界面正在隐藏状态，直接返回
		if(showing)
			return;

		BaseWnd bWnd = GetWnd(wndType);
		if(bWnd != null){
			// The entry is removed before Close, so a later ShowWnd builds a new window.
			wndMap.Remove(wndType);
			bWnd.Close();
		}
	}

	public BaseWnd GetWnd(int wndType){
		BaseWnd bWnd = null;
		if(wndMap.Count > 0 && wndMap.Contains(wndType))
			bWnd = (BaseWnd)wndMap[wndType];
		return bWnd;
	}

	public void HideAllWnd(){
		// The keys are copied first because CloseWnd removes entries while the loop runs.
		ArrayList arrMyArrayList = new ArrayList(wndMap.Keys);
		for (int i=0; i< arrMyArrayList.Count; i++) 
		{
			// The home and guide windows stay open, and the lineup window is only hidden.
			if((int)arrMyArrayList[i] != WndID.WND_ID_HOMECOMMON && (int)arrMyArrayList[i] != WndID.WND_ID_LINEUP && (int)arrMyArrayList[i] != WndID.WND_ID_BeginnerGuide)
				CloseWnd((int)arrMyArrayList[i]);
			else if((int)arrMyArrayList[i] ==  WndID.WND_ID_LINEUP){
				HideWnd((int)arrMyArrayList[i]);
			}
		}
	}

	public void SetShowing(bool flag){
		showing = flag;
	}

	public bool GetShowing(){
		return showing;
	}

	private Hashtable wndMap = new Hashtable();
	private bool showing = false;

	public List<BaseWnd> baseWndList = new List<BaseWnd>();
}
