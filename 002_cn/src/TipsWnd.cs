/*
 * Tips window that shows one line of text for showTime seconds and then closes itself. The
 * ShowTips overloads differ only in where the text comes from: it is either given directly or
 * built by BaseData.GetTips from an id and up to three parameters. They are coroutines, so they do
 * nothing until a caller starts them. InitEvent must already have run so that lblTxt is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipsWnd : BaseWnd
{
	private UILabel lblTxt;
	/// <summary>
	/// How long each tip stays up, in seconds; WaitForSeconds counts scaled time, so a
	/// Time.timeScale of zero keeps the tip open.
	/// </summary>
	private float showTime = 1.5f;
	public TipsWnd()
	{
	}

	public override void InitEvent ()
	{
		base.InitEvent();
		lblTxt = GameTools.GetComponent<UILabel>("Tips_Lbl_Txt", wndObject);
	}
	
	public IEnumerator ShowTips(string txt){
		lblTxt.text = txt;
		yield return new WaitForSeconds(showTime);
		// Every overload ends the same way: it clears the WndMgr showing flag and then closes the
		// tips window.
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_TIPS);
		
	}

	public IEnumerator ShowTips(int id){
		string txt = BaseData.GetInst().GetTips(id);
		lblTxt.text = txt;
		yield return new WaitForSeconds(showTime);
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_TIPS);

	}

	public IEnumerator ShowTips(int id, string parm){
		string txt = BaseData.GetInst().GetTips(id, parm);
		lblTxt.text = txt;
		yield return new WaitForSeconds(showTime);
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_TIPS);
		
	}

	public IEnumerator ShowTips(int id, string parm1, string parm2){
		string txt = BaseData.GetInst().GetTips(id, parm1, parm2);
		lblTxt.text = txt;
		yield return new WaitForSeconds(showTime);
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_TIPS);
		
	}

	public IEnumerator ShowTips(int id, string parm1, string parm2, string parm3){
		string txt = BaseData.GetInst().GetTips(id, parm1, parm2, parm3);
		lblTxt.text = txt;
		yield return new WaitForSeconds(showTime);
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_TIPS);
		
	}
}
