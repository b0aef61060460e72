/*
 * Controls a generic dialog whose targets, callback names and price are held on DialogWnd. Show
 * animates the dialog in and re-arms canPress. Close, Exit and Ok send the stored callback name to
 * the stored target with SendMessage and close the dialog; the other buttons close it and open
 * another window. Ok and the shortcut buttons act once per Show, since the first press clears
 * canPress.
 */
using UnityEngine;

public class DialogEvent : BaseEvent
{
	private DialogWnd wnd;
	private GameObject dialog_panel;
	private GameObject dialog_mask;
	/// <summary>
	/// Read in OnClickFormationBtn to pick which line-up to open.
	/// </summary>
	private TrainingWnd trainingWnd;

	public DialogEvent()
	{
	}

	void Start()
	{
		wnd = (DialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG);
		trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
	}
    public static bool dialogMarketBtn = false;
	/// <summary>
	/// Single-press guard, reset only in Show.
	/// </summary>
	private bool canPress = true;

	public override void Show()
	{
		base.Show();

		WndMgr.Instance().SetShowing(true);

		// Re-arms the guard so a press during an earlier showing does not block this one.
		canPress = true;
		dialog_panel = GameTools.GetGameObject("dialog_panel", gameObject);
		dialog_mask = GameTools.GetGameObject("dialog_mask", gameObject);

		dialog_mask.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		TweenColor.Begin(dialog_mask, 0.5f, new Color(0, 0, 0, 0.75f));

		iTween.ScaleFrom(dialog_panel, iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "easeOutCubic"));
		// Timed to the 0.5 s scale tween; ScaleEnd clears the showing flag and tells the window
		// the animation is done.
		Invoke("ScaleEnd", 0.5f);
	}

	private void ScaleEnd()
	{
		WndMgr.Instance().SetShowing(false);
		wnd.ShowCompleted();
	}

	public void OnCloseBtnClick()
	{
		// 关闭，回调 Close
		GameObject t_c = wnd.Target_Close;
		string cb_c = wnd.CallBack_Close;

		// A null target skips the callback, but the dialog still closes.
		if (t_c != null)
		{
			t_c.SendMessage(cb_c);
		}

		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
	}

	public void OnExitBtnClick()
	{
		// 取消，回调 Exit
		GameObject t_e = wnd.Target_Exit;
		string cb_e = wnd.CallBack_Exit;

		if (t_e != null)
		{
			t_e.SendMessage(cb_e);
		}
		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
	}

	public void OnOkBtnClick()
	{
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);

		if (!canPress)
		{
			return;
		}
		canPress = false;

		// A price above gold opens the recharge dialog instead of the Ok callback. Example: Price
		// 100 with gold 80 goes to recharge, while Price 80 with gold 80 runs the callback.
		if (wnd.Price > PlayerInfo.GetIns().gold)
		{
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
		}
		else
		{
			// 确定费用较小，回调 Confirm
			GameObject t_o = wnd.Target_Ok;

			string cb_o = wnd.CallBack_Ok;

			if (t_o != null)
			{
				t_o.SendMessage(cb_o);
			}
		}
	}

	public void OnVIPBtnClick()
	{
		if (!canPress)
		{
			return;
		}
		canPress = false;

		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);

		// Requests VIP award state only when it is not loaded yet; the VIP window opens either
		// way.
		if (!Manager<VipPriviligeMgr>.GetIns().Loaded)
		{
			SessionMgr.Instance().SendIsGotVipPrivilegeAward();
		}
        WndMgr.Instance().ShowWnd(WndID.WND_ID_VIP_PRIVILEGE);
	}

	public void OnClickNingLianBtn()
	{
		if (!canPress)
		{
			return;
		}
		canPress = false;

		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
		AdventureWnd adventureWnd = (AdventureWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure);
		adventureWnd.isListener = false;
		adventureWnd.ShowCondensePanel();
	}

	public void OnClickFormationBtn()
	{
		if (!canPress)
		{
			return;
		}
		canPress = false;

		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_TRAINING);
		// This local wnd is the line-up window and hides the dialog field of the same name.
		LineUpWnd wnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        // curSuppressIndex 4, 3, 2 and 1 map to Purple, Blue, Green and White; any other value
        // opens the line-up without choosing one.
        if (trainingWnd.curSuppressIndex == 4)
        {
            wnd.ShowCertainLineUp(LineUpMgr.LineUpType.Purple);
        }
        else if (trainingWnd.curSuppressIndex == 3)
        {
            wnd.ShowCertainLineUp(LineUpMgr.LineUpType.Blue);
        }
        else if (trainingWnd.curSuppressIndex == 2)
        {
            wnd.ShowCertainLineUp(LineUpMgr.LineUpType.Green);
        }
        else if (trainingWnd.curSuppressIndex == 1)
        {
            wnd.ShowCertainLineUp(LineUpMgr.LineUpType.White);
        }
	}

	public void OnClickMarketBtn()
	{
		if (!canPress)
		{
			return;
		}
		canPress = false;

        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PACKAGE);
		// ShowWnd's return value is used as the market window; when it is null, the option type is
		// not set.
		MarketWnd wnd = (MarketWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_MARKET);
		if (wnd == null)
		{
			return;
		}
		wnd.marketOptType = MarketWnd.OptType.Prop;
	}

	public void OnClickSaleBtn()
	{
		if (!canPress)
		{
			return;
		}
		canPress = false;

		// Hides every window before opening the equipment view on its Sell panel.
		WndMgr.Instance().HideAllWnd();

		EquipWnd wnd = (EquipWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
		if (wnd != null)
		{
			wnd.ShowCertainPanel(EquipWnd.OptType.Sell);
		}
	}

	public void OnSkillBtnClick()
	{
		if (!canPress)
		{
			return;
		}
		canPress = false;

		WndMgr.Instance().HideAllWnd();

		SkillsWnd wnd = (SkillsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLS);
		if (wnd != null)
		{
			wnd.ShowCertainPanel(SkillsWnd.OptType.Skill);
		}
	}
}
