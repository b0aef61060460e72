/*
 * Drives the follower info window: it plays the portrait animation and routes each button to
 * another window, such as Groop, skill info, line-up, transfer, daily challenge or a share call.
 * Start caches the info and recruit windows and subscribes to NetBagData. Close unsubscribes and,
 * unless the window is in CloseAndNotRelease mode, unloads the card asset. Show schedules MoveEnd,
 * which turns clicks back on and, for sexType 1, starts a scale tween followed by a looping breath
 * effect. The transfer button sets isEnterTransfer and asks the server for bag data when the
 * package list is empty, and OnGetBagInfoDelegate opens the transfer window once that data
 * arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowerInfoEvent : BaseEvent
{
    /// <summary>
    /// The window this component serves; GetResID, GetFoll and GetGiftSkill supply the follower
    /// being shown.
    /// </summary>
    private FollowerInfoWnd wnd;
    /// <summary>
    /// Looked up again on every Show and used 0.75 s later by MoveEnd and the breath effect.
    /// </summary>
    private GameObject followerPic;
    /// <summary>
    /// Cached once in Start and used only as a null check before returning to the recruit window.
    /// </summary>
    private RecruitWnd recruitWnd;
    /// <summary>
    /// Set when a transfer has to wait for bag data, and cleared by OnTransferBtnClick or
    /// OnGetBagInfoDelegate once the transfer window opens.
    /// </summary>
    private bool isEnterTransfer = false;    // 是否进入转职
    /// <summary>
    /// Turned off by OnExitBtnClick and back on by MoveEnd; the Groop, skill and change buttons
    /// ignore clicks while it is false.
    /// </summary>
    private bool canClick = true;               // 是否能点击

    public bool CanClick
    {
        get { return canClick; }
        set { canClick = value;}
    }

    void Start()
    {
        wnd = (FollowerInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FOLLOWINFO);
        // 获取招募窗体对象
        recruitWnd = (RecruitWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_RECRUIT);
        // Stays registered until Close removes it.
        Messenger.AddListener(EventID.NetBagData, OnGetBagInfoDelegate);
    }

    public override void Show()
    {
        base.Show();
        followerPic = GameTools.GetGameObject("FollowerInfo_Sprt_Icon", gameObject);
        // MoveEnd runs after 0.75 s, so clicks are only re-enabled from then on.
        Invoke("MoveEnd", 0.75f);
    }

    private void MoveEnd()
    {
        CanClick = true;

        // Mix data keyed by the resource ID; a null result skips the animation entirely.
        IDictionary trf = BaseData.GetInst().GetMixData(wnd.GetResID());

        if (trf != null)
        {
            // sexType must parse as an integer, or int.Parse throws.
            int sexType = int.Parse(trf["sexType"].ToString());

            if (sexType == 1)
            {
                // The tween lasts 5.5 s and the breath effect is scheduled for the same 5.5 s, so
                // the loop starts as the tween ends.
                TweenScale.Begin(followerPic, 5.5f, new Vector3(350.0f, 420.0f, 1.0f));
                Invoke("BeginBreathEffect", 5.5f);
            }
        }

    }

    private void BeginBreathEffect()
    {
        // Ping-pong loop with linear easing, 7.5 s per leg and no delay.
        iTween.ScaleBy(followerPic, iTween.Hash("amount", new Vector3(1.0f, 1.0f, 1.0f), "time", 7.5f,
                                                "looptype", "pingPong", "easetype", "linear", "delay", 0.0f));
    }

    public override void Close()
    {
        base.Close();
        // Removed before the early return below, so the listener goes away on every close.
        Messenger.RemoveListener(EventID.NetBagData, OnGetBagInfoDelegate);
        // In CloseAndNotRelease mode the card asset stays loaded for later use.
        if (wnd.GetCurrType() == FollowerInfoWnd.BtnShowType.CloseAndNotRelease)
        {
            return;
        }

        IDictionary dicTrf = BaseData.GetInst().GetMixData(wnd.GetResID());

        if (dicTrf == null)
            return;

        // Unloads the prefab asset named by the entry's cardID.
        PrefabMgr.Instance().DelAsset(dicTrf["cardID"].ToString(), false);
    }

    public void OnExitBtnClick()
    {
        // Blocks the other buttons until the next MoveEnd.
        CanClick = false;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);

        // 如果是从获得武将对话框跳转到此页的
        if ( RecruitEvent.getSoulHightFrameBtn || RecruitEvent.recruitCollisionDown )
        {
            // Both flags are reset so that a later exit does not return to the recruit window
            // again.
            RecruitEvent.getSoulHightFrameBtn = false;
            RecruitEvent.recruitCollisionDown = false;

            if ( recruitWnd != null )
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECRUIT);
                // After 0.5 s, move reactivates the recruit main panel.
                Invoke("move", 0.5f);
            }
        }
    }

    private void move()
    {
        // Fetches the recruit window again instead of using the cached field.
        RecruitWnd recruitWnd = (RecruitWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_RECRUIT);
        GameObject recruitMainPanel = GameTools.GetGameObject("recruit_main_panel", recruitWnd.GetWndGameObject());
        recruitMainPanel.SetActive( true );
    }

    public void OnCloseBtClick()
    {
        // Same behaviour as the exit button.
        OnExitBtnClick();
    }

    public void OnGroopBtnClick()
    {
        if (!CanClick)
        {
            return;
        }

        FollowerVo foll = Manager<FollowerMgr>.GetIns().GetFoll(wnd.GetResID());

        // 武将的潜力值是0时，不给转生
        if (foll == null ||
            (foll != null && Manager<FollowerMgr>.GetIns().GetPotentialCaps(foll) == 0))
        {
            // The same tip is shown for a missing follower and for zero potential.
            GameTools.ShowTips(201273);
            return;
        }

        // The info window closes first; if the Groop window fails to open, nothing is shown.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);
        GroopWnd wndGroop = (GroopWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_GROOP);

        if (wndGroop == null)
        {
            return;
        }

        wndGroop.SetFoll(foll);
    }

    public void OnSkillSMClick()
    {
        if (!CanClick)
        {
            return;
        }

        // 防止当武将没有天赋时出现点击技能的弹窗
        int skillID = wnd.GetGiftSkill();

        if (skillID == 0)
        {
            return;
        }

        // Only a gift of the Skill prop type opens the skill window.
        if (BaseData.GetInst().GetPropType(skillID) != PropType.Skill)
        {
           return;
        }

        // Toggled rather than closed, unlike the other buttons.
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_FOLLOWINFO);
        SkillInfoWnd skillInfoWnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);

        if (skillInfoWnd == null)
        {
            return;
        }

        // Without a follower instance, only a close button is offered; with one, the understand
        // button and the follower are passed through.
        if (wnd.GetFoll() == null)
        {
            skillInfoWnd.ShowInfo(
                -1,
                wnd.GetGiftSkill(),
                WndID.WND_ID_FOLLOWINFO,
                SkillInfoWnd.BtnShowType.CloseOnly
                , false
                , null);
        }
        else
        {
            skillInfoWnd.ShowInfo(
                -1,
                wnd.GetGiftSkill(),
                WndID.WND_ID_FOLLOWINFO,
                SkillInfoWnd.BtnShowType.UnderstandAndClose
                , true
                , wnd.GetFoll());
        }
    }

    void OnChangeBtnClick()
    {
        if (!CanClick)
        {
            return;
        }

        LineUpWnd lineupWnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        // Acts only while the line-up window is visible; SendMessage calls SelectFoll by name on
        // that window's components.
        if (lineupWnd != null && lineupWnd.IsShow)
        {
            GameObject wndGameObj = lineupWnd.GetWndGameObject();
            if (wndGameObj != null)
            {
                WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);
                wndGameObj.SendMessage("SelectFoll");
            }
        }
    }

    void OnRecruitBtnClick()
    {
        // Closes both challenge windows and this window, then opens the daily challenge window.
        WndMgr.Instance().CloseWnd(WndID.MonsChallengeConfirm);
        WndMgr.Instance().CloseWnd(WndID.MonsChallengeInfoWnd);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);
        WndMgr.Instance().ShowWnd(WndID.DailyChallengeWnd);
    }

    void OnGameSharingBtnClick()
    {
        IDictionary trf = BaseData.GetInst().GetMixData(wnd.GetResID());
        // The entry's name is formatted into tip 201438 together with the share URL text.
        string titleName = trf["name"].ToString();
        // 原文本key：201438
        string tipsContent = BaseData.GetInst().GetTips(201438, titleName, GameTools.GetShareUrlText);
        GameTools.GetMain().GetComponent<Main>().CallShare(
            tipsContent,
            "擎天柱 OnLine",
            "test description",   /*分享的链接文字描述*/
            GameTools.GetShareUrl,
            System.Convert.ToString((int)MessageID.TYPE_SHARE_NOTICE_PUT),
            GameTools.GetShareUrl,
            "擎天柱 OnLine",
            string.Empty,
            Main.shareTypes,
            "ScreenShot.png");
    }

    public void OnTransferBtnClick()
    {
        if (wnd.GetFoll().lv >= 100)
        {
            GameTools.ShowTips(201280);      // 满级武将不可转职
            return;
        }

        // The follower must stay under the player level plus 10; at player level 30, level 39
        // passes and level 40 is refused.
        if (wnd.GetFoll().lv >= PlayerInfo.GetIns().lv + 10)
        {
            GameTools.ShowTips( 201242 );
            return;
        }

        // Set before the bag check and cleared again at once when bag data is already present.
        isEnterTransfer = true;

        // 没有背包数据时发送请求
        // 进入背包页面前先从服务器拉背包数据。
        if ((Manager<PackageMgr>.GetIns().GetList() == null) || Manager<PackageMgr>.GetIns().GetList().Count == 0)
        {
            // The transfer window is opened later by OnGetBagInfoDelegate when NetBagData arrives.
            SessionMgr.Instance().SendGetBagInfoRQ();
            return;
        }

        isEnterTransfer = false;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);
        TransferWnd transferWnd = (TransferWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRANSFER);

        if (transferWnd == null)
        {
            return;
        }

        transferWnd.SetFoll(this.wnd.GetFoll());

        LineUpWnd lineWnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        if (lineWnd != null && lineWnd.IsShow)
        {
            // When the line-up window is open, the showing flag is cleared, player info is
            // refreshed and the top follower image is hidden.
            WndMgr.Instance().SetShowing( false );

            GameTools.GetPlayerInfoNotGongGao();
            lineWnd.HideFollImgTop();
        }
    }

    private void OnGetBagInfoDelegate()
    {
        // Bag data that arrives without a pending transfer is ignored.
        if (isEnterTransfer)
        {
            isEnterTransfer = false;
            WndMgr.Instance().CloseWnd(WndID.WND_ID_FOLLOWINFO);
            // This local shadows the field; this.wnd below still refers to the info window.
            TransferWnd wnd = (TransferWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRANSFER);

            if (wnd == null)
            {
                return;
            }

            wnd.SetFoll(this.wnd.GetFoll());

            LineUpWnd lineWnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
            if (lineWnd != null && lineWnd.IsShow)
            {
                WndMgr.Instance().SetShowing( false );

                GameTools.GetPlayerInfoNotGongGao();
                lineWnd.HideFollImgTop();
            }
        }
    }
}
