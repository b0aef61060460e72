/*
 * Drives the post-battle information window: replay, jumps to other screens, and the close flow
 * that picks the reward or follow-up window. Each jump handler first clears battle objects, hides
 * every window and clears the showing flag, then opens its target and selects a panel. closes()
 * tracks two flags, showNormalReward and autoClosing. A later window that takes over finishing the
 * battle clears autoClosing; only if it is still set does the method broadcast 9999 itself. The
 * window reference fetched in Show is used by closes and the effect methods.
 */
using UnityEngine;

public class FightingInformationEvent : BaseEvent
{
    FightingInformationWnd fightingInfoWnd;

    public override void Show()
    {        
        base.Show();
        // Cached here because closes reads the window after closing it, and the effect methods use
        // its item list and particle object.
        fightingInfoWnd = (FightingInformationWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FightingInformation);
    }

    void Replay()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FightingInformation);
        InitBattle.ib.ReplayBattle();
    }

    void goSkill()
    {
        InitBattle.ib.ClearBattleObjects();
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        SkillsWnd skillWnd = (SkillsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLS);
        if (skillWnd != null)
        {
            skillWnd.ShowCertainPanel(SkillsWnd.OptType.Skill);
        }
    }

    void goMarket()
    {
        InitBattle.ib.ClearBattleObjects();
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_MARKET);
    }
    void goUpequip()
    {
        InitBattle.ib.ClearBattleObjects();
        WndMgr.Instance().HideAllWnd();

        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
        // Selecting the upgrade panel waits 1 s and is called by name, so delaySet must keep its
        // name; if the equip window is not found by then, no panel is chosen.
        Invoke("delaySet", 1f);
    }
    void delaySet()
    {
        EquipWnd equip = (EquipWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_EQUIP);
        if (equip != null)
        {
            equip.ShowCertainPanel(EquipWnd.OptType.UpGrade);
        }
    }
    void gofoll()
    {
        InitBattle.ib.ClearBattleObjects();
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        DiscipleWnd discipleWnd = (DiscipleWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE);
        if (discipleWnd != null)
        {
            discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
        }
    }

    void closes()
    {
        bool showNormalReward = false;
        bool autoClosing = false;
        // The skip flag is cleared before any follow-up window is opened.
        BattleMgr.GetIns().CanSkip = false;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FightingInformation);
        // On a repeated battle only the rewards list matters: with rewards the rewards window
        // opens, and with none, finishing is left to the broadcast at the end.
        if (fightingInfoWnd.GetRepeated())
        {
            if (Manager<DropMgr>.GetIns().rewards != null && Manager<DropMgr>.GetIns().rewards.Count > 0)
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RewardsShow);   // the list of rewards (DropMgr.rewards) checked above; its close finishes the battle (9999)
                showNormalReward = true;
            }
            else {
                autoClosing = true;
            }
        }
        else
        {
            
            InitBattle.ib.ClearBattleObjects(false);
            PropType prop = PropType.None;
            // A resid of 0 means nothing dropped, so finishing goes to the broadcast.
            if (Manager<DropMgr>.GetIns().resid != 0)
            {
                PropType type = BaseData.GetInst().GetPropType(Manager<DropMgr>.GetIns().resid);
                int ua = Manager<DropMgr>.GetIns().resid;
                if (type == PropType.Skill)
                {
                    // For a skill drop the resid is first mapped to its itemid in mix data. For
                    // example, skill resid R reads itemid I, and the cType read below comes from
                    // prop I. Other types read cType from the resid's own prop data.
                    ua = int.Parse(BaseData.GetInst().GetMixData(Manager<DropMgr>.GetIns().resid)["itemid"].ToString());
                }
                prop = (PropType)(uint)int.Parse(BaseData.GetInst().GetPropData(ua)["cType"].ToString());

                // 装备
                if (prop == PropType.Weapon  //武器
                    || prop == PropType.Clothes // 衣服
                    || prop == PropType.Belt //腰带
                    || prop == PropType.Decoration) //装饰
                {
                    // Equipment drops (weapon, clothes, belt, decoration) open the equip drop
                    // window, and that window counts as a normal reward.
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_equipDrop);
                    showNormalReward = true;
                }
                // 装备宝箱
                else if (prop == PropType.Box)
                {
                    WndMgr.Instance().ShowWnd(WndID.broadBoxGot);
                    showNormalReward = true;
                }
                // 随从碎片
                else if (prop == PropType.Follower ||
                    prop == PropType.Fragment ||
                    prop == PropType.Silk ||
                    prop == PropType.Darksteel ||
                    prop == PropType.Powder)
                {
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_Drop2);
                    showNormalReward = true;
                }
                // 技能
                else if (prop == PropType.Skill)
                {
                    // Skill drops and every other prop type open no window here and leave
                    // finishing to the broadcast.
                    autoClosing = true;
                }
                // 道具
                else
                {
                    autoClosing = true;
                }
            }
            else
            {
                autoClosing = true;
            }

        }

        // A level-up opens the upgrade window on top of any reward window. If it cannot be shown,
        // the method returns at once: the chapter story check, the broadcast and the time scale
        // reset are all skipped.
        if (PlayerInfo.GetIns().WhetherUpgrade)
        {
            GDebug.Log5("Upgrade~~~~~");
            WndMgr.Instance().SetShowing(false);
            MFUpgradeWnd upWnd = (MFUpgradeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_MFUpgradeWnd);
            if (upWnd == null)
                return;
            GDebug.Log5("MFUWnd is not null");
            WndMgr.Instance().CloseWnd(WndID.WND_ID_FightingInformation);
            // The flag is cleared so the upgrade window appears once per level-up.
            PlayerInfo.GetIns().WhetherUpgrade = false;

            // 如果再挑战 可能会显示普通奖励界面(showNormalReward) 见时优先显示这个界面 为ture的时候
            if (!showNormalReward)
            {
                // With no normal reward window open, the upgrade window takes over finishing the
                // battle.
                autoClosing = false;
                upWnd.IsBroadBattleFinish = true;
            }
        }

        int BattleId = BattleMgr.GetIns().ToggleID;

        // Only ids between FIRSTTOGGLEID and FINALTOGGLEID, inclusive, are chapter stages. Their
        // parentCrossing field in mix data gives the chapter id.
        if (BattleId >= Manager<ToggleMgr>.GetIns().FIRSTTOGGLEID && BattleId <= Manager<ToggleMgr>.GetIns().FINALTOGGLEID)
        {
            int chapterId = int.Parse(BaseData.GetInst().GetMixData(BattleId)["parentCrossing"].ToString());
            // The story window needs a win, and both IsPassed and IsPassing must be true for the
            // chapter.
            if (BattleMgr.GetIns().IsBattleWin && Manager<ToggleMgr>.GetIns().IsPassed(chapterId) && Manager<ToggleMgr>.GetIns().IsPassing(chapterId))
            {
                WndMgr.Instance().SetShowing(false);
                ToggleStoryWnd toggleWnd = (ToggleStoryWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_ToggleStory);
                if (toggleWnd == null)
                    return;
                toggleWnd.SetChapter(chapterId);

                // The story window takes over finishing only if no earlier window did. If the
                // upgrade window already cleared autoClosing, the story window's flag stays unset.
                if (autoClosing)
                {
                    autoClosing = false;
                    toggleWnd.IsBroadBattleFinish = true;
                }
            }
        }

        if (autoClosing)
        {
            // Reached only when no reward, upgrade or story window took over finishing the battle.
            Messenger.Broadcast(9999);
        }

        // 必须要加这句 因为再挑战的时候 可能会点到这里
        Time.timeScale = 1;
    }

    void goLine_up()
    {
        InitBattle.ib.ClearBattleObjects();
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        LineUpWnd wnd = (LineUpWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        if (wnd != null)
        {
            wnd.ShowLinUpView();
        }
    }

    private void BeginnersGuideBroadcast()
    {
        // Each info item's FI_Effect_Upgrade child fades its alpha from 0 to 1 and moves to local
        // y 50 over 0.5 s with ease-out.
        for (int index = 0; index < fightingInfoWnd.fightingInfoItemList.Count; index++)
        {
            GameObject tempEffect = GameTools.GetGameObject("FI_Effect_Upgrade", fightingInfoWnd.fightingInfoItemList[index]);
            TweenColor tweenColor = TweenColor.Begin(tempEffect, 0.5f, new Color(1, 1, 1, 1));
            tweenColor.from = new Color(1, 1, 1, 0);
            iTween.MoveTo(tempEffect, iTween.Hash("y", 50f, "time", 0.5f, "islocal", true, "easetype", "easeOutCubic"));
        }

        BeginnerGuideWnd beginnerGuilde = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        // Guide step 2 is broadcast only below level 5, and only while the guide window exists and
        // its strong guide is unfinished.
        if (PlayerInfo.GetIns().lv < 5 && beginnerGuilde != null && !beginnerGuilde.isStrongGuideFinished)//监听强制引导步骤
        {
            BeginnersGuideMessenger.Broadcast<bool>(2, true);
        }
    }

    private void playZhanDouShengLi()
    {
        // The victory effect starts 1 s later through a name-based Invoke.
        Invoke("playZhanDouShengLiDongHua", 1f);
    }

    void playZhanDouShengLiDongHua()
    {
        ParticleSystem zhandoushengliParticle = fightingInfoWnd.zhandoushengliGameObject.GetComponent<ParticleSystem>();
        // Starts only when not already playing. Stop then Play restarts from the beginning, and a
        // pause is scheduled 10 s later.
        if (!zhandoushengliParticle.isPlaying)
        {
            zhandoushengliParticle.Stop();
            zhandoushengliParticle.Play();
            fightingInfoWnd.zhandoushengliGameObject.SetActive(true);

            Invoke("zhandoushengliPause", 10);
        }
    }

    void zhandoushengliPause()
    {
        ParticleSystem zhandoushengliParticle = fightingInfoWnd.zhandoushengliGameObject.GetComponent<ParticleSystem>();
        // Pause freezes the particles where they are instead of clearing them.
        zhandoushengliParticle.Pause();
    }
}
