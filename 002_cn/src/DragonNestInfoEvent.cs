/*
 * Drives the dragon nest info window: a countdown label, occupy and give-up buttons, and reactions
 * to battle messages. Show subscribes to four Messenger events and Close removes the same four, so
 * the handlers run only while the window is open. Occupying opens the battle loading window and
 * sends the occupy request. The battle-start message then closes this window, the battle-end
 * message shows a win or loss tip, and a shown-message event closes the loading window. Giving up
 * asks for confirmation, sends the request, and closes both dialogs when the reply is broadcast.
 */
using UnityEngine;

public class DragonNestInfoEvent : BaseEvent
{
    DragonNestInfoWnd wnd;
    UILabel lblTime;
    GameObject animationParent;
    bool isSpend = false;
    /// <summary>
    /// Cleared by the close button, so any later close or occupy click is ignored.
    /// </summary>
    bool canPress = true;
    // Use this for initialization
    void Start()
    {
        wnd = (DragonNestInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DragonNestInfo);
        lblTime = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_Time", gameObject);
        animationParent = GameTools.GetTransform("DragonNestInfo_panel", gameObject).FindChild("StretchAnchor").gameObject;
        StartCutDown();
    }
    public override void Show()
    {
        base.Show();
        Messenger.AddListener((int)EventID.ShowIconList, OnGoToBattle);   // the battle's start as the Loader broadcasts it
        Messenger.AddListener(9999, OnBattleEnd);   // the battle's end as InitBattle broadcasts it
        Messenger.AddListener<int>((int)EventID.shownMessage, OnError);
        Messenger.AddListener(14048, OnGiveUpDragonArea);   // as HandleGiveUpDragonArea broadcasts it
    }
    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener((int)EventID.ShowIconList, OnGoToBattle);
        Messenger.RemoveListener(9999, OnBattleEnd);
        Messenger.RemoveListener<int>((int)EventID.shownMessage, OnError);
		 Messenger.RemoveListener(14048, OnGiveUpDragonArea);
    }

    /// <summary>
    /// Both outcomes show the occupy reward text; only the tip ID differs.
    /// </summary>
    void OnBattleEnd()
    {
        if (BattleMgr.GetIns().IsBattleWin)
        {
            GameTools.ShowTips((int)TIPS_CONFIG.OCCUPY_SUCCESS, Manager<DragonVeinMgr>.GetIns().GetOccupyRewardToString());
        }
        else
        {
            GameTools.ShowTips((int)TIPS_CONFIG.OCCUPY_FAIL, Manager<DragonVeinMgr>.GetIns().GetOccupyRewardToString());

        }
    }
    void OnGoToBattle()
    {
        DelayClose();
    }
    void DelayClose()
    {
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DragonNestInfo);
    }
    /// <summary>
    /// Any shown message while this window is open closes the battle loading window. The error code
    /// is not inspected.
    /// </summary>
    void OnError(int error)
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
    }

    void StartCutDown()
    {
        InvokeRepeating("CutDown", 1.0f, 1.0f);
    }
    /// <summary>
    /// Runs once a second, starting after a 1 s delay. Nests owned by the player use quality colour
    /// 2 and others use 1. Once TimeCutDown reaches zero the label is no longer updated, so it
    /// keeps its last text.
    /// </summary>
    void CutDown()
    {
        DragonHoleVo vo = wnd.GetDragNest();
        if (vo != null)
        {
            if (vo.TimeCutDown.TotalSeconds > 0)
            {
                if (vo.IsSelf)
                {
                    lblTime.text = GameTools.GetColorByQuality(2) + vo.TimeCutDown.ToString();
                }
                else
                {
					lblTime.text = GameTools.GetColorByQuality(1) + vo.TimeCutDown.ToString();
                }
            }
        }
    }

    void OnCloseBtnClick()
    {
        if (!canPress)
        {
            return;
        }
        canPress = false;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DragonNestInfo);
    }


    /// <summary>
    /// With RemainTime at 0 or below, the player needs at least 10 gold. With 9 or fewer, this
    /// window is swapped for the recharge dialog. Otherwise both branches go to OccupyJudge.
    /// </summary>
    void OnOccupyBtnClick()
    {
        if (!canPress)
        {
            return;
        }
        DragonHoleVo vo = wnd.GetDragNest();
        if (vo != null)
        {
            if (vo.RemainTime <= 0)
            {
                if (PlayerInfo.GetIns().gold < 10)
                {
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                    WndMgr.Instance().CloseWnd(WndID.WND_ID_DragonNestInfo);
                    return;
                }
                OccupyJudge();
            }
            else
            {
                OccupyJudge();
            }
        }
    }
    /// <summary>
    /// If the player already holds a vein of this quality, a confirmation dialog sends the OK click
    /// to OnOccupyOkBtnClick. Otherwise the battle loading window opens and the request is sent at
    /// once, with skipping disabled.
    /// </summary>
    void OccupyJudge()
    {
        DragonHoleVo vo = wnd.GetDragNest();
        if (Manager<DragonVeinMgr>.GetIns().IsSelfOccupy(vo.Quality))
        {
            DialogWnd dialog = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (dialog == null)
            {
                return;
            }
            dialog.SetTitle("矿脉提醒");
            dialog.SetTxt(BaseData.GetInst().GetTips((int)TIPS_CONFIG.OCCUPY_HAVE_ALREADY));
            dialog.SetOKBtnClickDelegate(gameObject, "OnOccupyOkBtnClick");
        }
        else
        {
            BattleMgr.GetIns().ToggleID = -5; //专用于检测龙穴战斗 标识
            BattleMgr.GetIns().CanSkip = false;
            WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
            SessionMgr.Instance().SendOccupyDragonArea(vo.Quality, vo.Position);
            // The flying effect plays, and isSpend is set, only when RemainTime is exactly 0.
            if (vo.RemainTime == 0)
            {
                isSpend = true;
                GameTools.PlayEffect_ProptyFly("星钻",-10,animationParent, new Vector3(0, -295, 0), 255, 0.3f,"Default");
            }
            else
            {
                isSpend = false;
            }
        }
    }

    /// <summary>
    /// Runs the same steps as OccupyJudge's direct branch after closing the confirmation dialog. It
    /// is reached only from that dialog's OK button.
    /// </summary>
    void OnOccupyOkBtnClick()
    {
        DragonHoleVo vo = wnd.GetDragNest();
        BattleMgr.GetIns().ToggleID = -5; //专用于检测龙穴战斗 标识
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
        BattleMgr.GetIns().CanSkip = false;
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        SessionMgr.Instance().SendOccupyDragonArea(vo.Quality, vo.Position);
        Debug.Log("RemainTime : " + vo.RemainTime);
        if (vo.RemainTime == 0)
        {
            isSpend = true;
            GameTools.PlayEffect_ProptyFly("星钻", -10, animationParent, new Vector3(0, -295, 0), 255, 0.3f, "Default");
        }
        else
        {
            isSpend = false;
        }

    }

    void OnQuitBtnClick()
    {
         DialogWnd dialog = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
         if (dialog == null)
         {
             return;
         }
         dialog.SetTitle("矿脉提醒");
         dialog.SetTxt(BaseData.GetInst().GetTips((int)TIPS_CONFIG.OCCUPY_RESULT_OK));
         dialog.SetOKBtnClickDelegate(gameObject, "OnQuitOkBtnClick");
    }

    /// <summary>
    /// Only sends the give-up request. The dialogs close in OnGiveUpDragonArea when event 14048
    /// arrives.
    /// </summary>
    void OnQuitOkBtnClick()
    {
        DragonHoleVo vo = wnd.GetDragNest();
        SessionMgr.Instance().SendGiveUpDragonArea(vo.Quality, vo.Position);
    }
    // 放弃矿脉后 的回调
    void OnGiveUpDragonArea()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DragonNestInfo);
    }
}
