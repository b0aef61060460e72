/*
 * Closes the suppression battle result window; its back button clears battle objects before
 * closing the window.
 */
using UnityEngine;
/**
 * 战斗结束后，镇压界面的数据
 */
public class SuppressBattleResultEvent :BaseEvent 
{
	public SuppressBattleResultEvent()
	{	
	}
	
	public override void Show()
	{
		base.Show();
	}
	
	public override void Close()
	{	
		base.Close();
	}

	/*
	 * 返回按钮
	 */
	private void OnCloseBtnClick()
	{
		InitBattle.ib.ClearBattleObjects(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_SuppressBattleResult);
	}
}
