/*
 * Runs a pop-up where the player picks one of four jackpot packs and signs up for it in one of
 * four timed rounds. Show animates the dialog in and subscribes to message 14039. Each pack button
 * stores its index and calls SignIn, which compares server-adjusted time with the JackPotVo
 * boundaries. If a round is open, SignIn records it in singType and sends the request. When
 * message 14039 arrives, GetPoolSingInfo turns the stored pack and round into a tip and closes the
 * window, so both fields must stay unchanged between request and reply.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ChoosePackPotDialogEvent : BaseEvent
{
	private ChoosePackPotDialogWnd wnd;
	private GameObject dialog_panel;
	private GameObject dialog_mask;
   
    /// <summary>
    /// Round number 1 to 4, chosen by SignIn and read back by GetPoolSingInfo to pick the tip id;
    /// it stays 0 until a request is sent.
    /// </summary>
    private int singType;
    /// <summary>
    /// Pack index set by a button handler before SignIn; it is sent with the request and mapped to
    /// a pack name when the reply comes.
    /// </summary>
    private int jackPotindex;
    //1：耐久大礼包: 2：攻击大礼包: 3：防御大礼包: 4：速度大礼包
	public ChoosePackPotDialogEvent()
	{
	}

	public override void Show()
	{
		base.Show();

		WndMgr.Instance().SetShowing(true);

		dialog_panel = GameTools.GetGameObject("ChoosePackPotDialog_panel", gameObject);
		dialog_mask = GameTools.GetGameObject("ChoosePackPotDialog_mask", gameObject);

		// The mask starts fully transparent and fades to 75% black over 0.5 s, matching the 0.5 s
		// scale-in of the panel.
		dialog_mask.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		TweenColor.Begin(dialog_mask, 0.5f, new Color(0, 0, 0, 0.75f));

		iTween.ScaleFrom(dialog_panel, iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "easeOutCubic"));
		// ScaleEnd is timed to the tween length; until it runs, WndMgr's showing flag stays set.
		Invoke("ScaleEnd", 0.5f);
		wnd = (ChoosePackPotDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_ChoosePackPotDialogWnd);
        // Close removes this listener, so each Show must be paired with a Close.
        Messenger.AddListener(14039, GetPoolSingInfo);

	}

	public override void Close()
	{
		base.Close();
        Messenger.RemoveListener(14039, GetPoolSingInfo);
	}

    private void GetPoolSingInfo()
    {
        string packName = string.Empty;
        // An index outside 1 to 4 leaves packName empty, but the tip is still shown.
        if (jackPotindex == 1)
        {
            packName = "耐久";
        }
        else if (jackPotindex == 2)
        {
            packName = "攻击";
        }
        else if (jackPotindex == 3)
        {
            packName = "防御";
        }
        else if (jackPotindex == 4)
        {
            packName = "速度";
        }
        // A singType of 0 (no request sent yet) shows no tip, but the window still closes.
        if (singType == 1)
        {
            GameTools.ShowTips(201027, packName);
        }
        else if (singType == 2)
        {
            GameTools.ShowTips(201089, packName);
        }
        else if (singType == 3)
        {
            GameTools.ShowTips(201254, packName);
        }
        else if (singType == 4)
        {
            GameTools.ShowTips(201256, packName);
        }
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChoosePackPotDialogWnd);
    }

    IEnumerator closeWnd()
    {
        yield return new WaitForSeconds(0.2f);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChoosePackPotDialogWnd);
    }

    private void ScaleEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    private void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChoosePackPotDialogWnd);
    }

    void SignIn()
    {
        // The local clock is shifted by the server offset, so the checks below compare against
        // server time.
        DateTime t = DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
        long timeStamp = (long)GameTools.GetTimeStamp(t);
        // Branch order matters: blocking cases come first, then only the first open round whose
        // signType flag is 0 is sent. timeStamp holds five boundaries, index 0 to 4, around four
        // rounds, and round i+1 is only sent while signType[i] is 0. Example: time between
        // timeStamp[1] and timeStamp[2] with signType {1,0,0,0} matches no blocking branch, so
        // singType becomes 2.
        if (timeStamp < Manager<JackPotVo>.GetIns().timeStamp[0])
        {
            GameTools.ShowTips(201022);
        }
        else if (timeStamp >= Manager<JackPotVo>.GetIns().timeStamp[1] && timeStamp <= Manager<JackPotVo>.GetIns().timeStamp[4] && Manager<JackPotVo>.GetIns().signType[0] == 0)
        {
            GameTools.ShowTips(201142);
        }
        else if ((Manager<JackPotVo>.GetIns().signType[0] == 1 && timeStamp < Manager<JackPotVo>.GetIns().timeStamp[1]) || (Manager<JackPotVo>.GetIns().signType[1] == 1 && timeStamp < Manager<JackPotVo>.GetIns().timeStamp[2]) || (Manager<JackPotVo>.GetIns().signType[2] == 1 && timeStamp < Manager<JackPotVo>.GetIns().timeStamp[3]))
        {
            GameTools.ShowTips("未到改签时间");
        }
        else if (Manager<JackPotVo>.GetIns().signType[3] == 1 && timeStamp < Manager<JackPotVo>.GetIns().timeStamp[4])
        {
            GameTools.ShowTips("改签机会用完");
        }
        else if (timeStamp > Manager<JackPotVo>.GetIns().timeStamp[4])
        {
            GameTools.ShowTips("活动结束");
        }
        else if (Manager<JackPotVo>.GetIns().signType[0] == 0 && timeStamp >= Manager<JackPotVo>.GetIns().timeStamp[0] && timeStamp <= Manager<JackPotVo>.GetIns().timeStamp[1])
        {
            singType = 1;
                SessionMgr.Instance().SendPoolSingInfo(jackPotindex, singType);
        }
        else if (Manager<JackPotVo>.GetIns().signType[1] == 0 && timeStamp >= Manager<JackPotVo>.GetIns().timeStamp[1] && timeStamp <= Manager<JackPotVo>.GetIns().timeStamp[2])
        {
            singType = 2;
            SessionMgr.Instance().SendPoolSingInfo(jackPotindex, singType);
        }
        else if (Manager<JackPotVo>.GetIns().signType[2] == 0 && timeStamp >= Manager<JackPotVo>.GetIns().timeStamp[2] && timeStamp <= Manager<JackPotVo>.GetIns().timeStamp[3])
        {
            singType = 3;
            SessionMgr.Instance().SendPoolSingInfo(jackPotindex, singType);
        }
        else if (Manager<JackPotVo>.GetIns().signType[3] == 0 && timeStamp >= Manager<JackPotVo>.GetIns().timeStamp[3] && timeStamp <= Manager<JackPotVo>.GetIns().timeStamp[4])
        {
            singType = 4;
            SessionMgr.Instance().SendPoolSingInfo(jackPotindex, singType);
        }
    }

    /// <summary>
    /// The four button handlers differ only in the pack index they store before SignIn.
    /// </summary>
    private void OnAttackBtnClick()
    {
        jackPotindex = 2;
        SignIn();
    }

    private void OnDefenceBtnClick()
    {
        jackPotindex = 3;
        SignIn();
    }

    private void OnHpBtnClick()
    {
        jackPotindex = 1;
        SignIn();
    }

    private void OnAgilityBtnClick()
    {
        jackPotindex = 4;
        SignIn();
    }
   
}
