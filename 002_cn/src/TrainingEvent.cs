/*
 * Drives the training screen's tabs (Boss, Sword, Slave, BreakArray, DragVein, Suppress and
 * Residue) as the event side of TrainingWnd. Show registers the message handlers, slides the
 * panels in and opens the first tab, and Close removes the same handlers and empties the managers'
 * lists. Most tabs load lazily: a click on an unloaded tab records firstItemType and sends a
 * request, and the reply handler sets the tab's loaded flag and calls the click method again to
 * draw it. Timing runs through Invoke, InvokeRepeating and zero-length iTween or LeanTween calls
 * whose callbacks name methods here by string, so renaming such a method silently breaks its
 * chain. The break-array flow shares curBlock, curBlockType, boxRewardIndx and the blocking
 * collider across a fight or destroy reply, block removal, box rewards and the final completion
 * check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrainingEvent : BaseEvent
{
    /// <summary>
    /// Which slave fight is under way: set by OnHuntSlaveRush and OnResistSlaveRush, then read and
    /// reset to None by OnBattleEnd to pick the win or loss tip.
    /// </summary>
    enum SlaveBattleType
    {
        Catch,
        Resist,
        None,
    }
    /// <summary>
    /// Window this event drives; it is fetched from WndMgr in Show, so every method that touches it
    /// needs Show to have run first.
    /// </summary>
    private TrainingWnd trainingWnd;
    /// <summary>
    /// Deadline of the boss countdown as a timestamp from GameTools.GetTimeStamp; GetDataCircle
    /// turns it back into the time left on each tick.
    /// </summary>
    private double betweenTime = 0;
    /// <summary>
    /// Millisecond values copied from CombatBossMgr; only their difference, startTime - enterTimes,
    /// is used, as the offset from now to the boss deadline.
    /// </summary>
    private long enterTimes = 0;
    private long startTime = 0;
    /// <summary>
    /// Boss state copied from CombatBossMgr; 1 makes GetDataCircle run the live countdown, and any
    /// other value shows either the dead-boss time or the through button.
    /// </summary>
    private int flag = 0;
    private SlaveBattleType slaveBattleType = SlaveBattleType.None;
    /// <summary>
    /// Silver of the row last clicked in OnClickLingQuBtn, kept so that getSwordGetMoneyInfo can
    /// put the amount in its tip when the reply arrives.
    /// </summary>
    public int getGlod = 0;
    /// <summary>
    /// Static flags and values, so they are shared by every instance. lunJianLineUPQiang marks that
    /// the last rush came from the grab button, which decides the dialog getExtraSwordTimesINfo
    /// builds; lunJianIndex is the row OnLeftNumOkBtnClick rushes after extra tries are bought.
    /// </summary>
    public static bool lunJianLineUpDown = false;
    public static bool lunJianLineUPQiang = false;
    public static bool lunJianFanJiDown = false;
    public static uint lunJianIndex;
    public static int lunJianLeftFightNum = 1;
    /// <summary>
    /// Result of the last material check in OnComposeClick. It is a field, so with an empty
    /// material list the loop does not run and the previous click's value stays.
    /// </summary>
    private bool canCompound = false;
    /// <summary>
    /// Break-array block last clicked. OnBlockItemClick sets it, and the fight, destroy and
    /// MoveBlock steps read it later, so it must stay the same block until those replies are
    /// handled.
    /// </summary>
    private GameObject curBlock = null;
    /// <summary>
    /// Parsed from the block's label as 'type,listIndex'. Type 1 and 2 blocks skip the win
    /// animation in OnBattleEnd, and DisplayGuardReward gives no reward for types 1, 2 and 4.
    /// </summary>
    private int curBlockType;
    private int curBlockListIndex;
    /// <summary>
    /// Reward items spawned by DisPlayRewardItem; Des removes each clone from the list as it
    /// destroys it, and SetITweenPauseState walks it.
    /// </summary>
    private List<GameObject> rewardItemList = new List<GameObject>();
    private bool isBlocksDropped = false;
    public static double lunJianAddition;
    private BeginnerGuideWnd beginnerGuideWnd = null;
    private GameObject trainingSMPanel = null;
    private GameObject trainingLGPanel = null;
    private OpenNewFunctionWnd openNewFunctionWnd = null;
	/// <summary>
	/// Overlay added by RefreshActions to block board clicks during a refresh; SetRefreshBtnActive
	/// fades it out, schedules its destruction and clears this reference.
	/// </summary>
	private GameObject breakArrayMask = null;
    private bool bIsSkillLoad = false;
    private bool bIsEquipLoad = false;
    private bool addSkill = false;
    private bool isFirstSwordItemClick = false;
    public static bool throughtBtnDown = false;
    public bool resdiueComposeBtnDown = false;
    private bool isAddSkillOnResidue = false;//当合成碎片成功才为true
    /// <summary>
    /// Running offset into DestroysMgr's reward list for box rewards already shown after the
    /// current fight or destroy. GetBreakArrayFight and GetDestroyBreakArrayBrick reset it to 0,
    /// and CheckBoxOnGround advances it.
    /// </summary>
    private int boxRewardIndx = 0;
    /// <summary>
    /// Becomes false when the nest's quit button is pressed and true again when a nest is opened;
    /// OnDragonHoleBtnClick ignores clicks while it is false.
    /// </summary>
    private bool canPressDragon = true;
    /// <summary>
    /// chooseNest is the nest picked in OnDragVeinBtnClick. isInDragon marks that the lineup
    /// request came from there, so OnGetAssistLineUpInfo acts only on that reply.
    /// </summary>
    private DragonNestVo chooseNest;
    private bool isInDragon = false;
    /// <summary>
    /// Guards StartCutDown so that only one CutDown repetition runs at a time.
    /// </summary>
    private bool isStartCutDown = false;
    /// <summary>
    /// Set by a hole click so that the next area-player reply opens the info window; every such
    /// reply clears it.
    /// </summary>
    private bool isGoInfor = false;
    /// <summary>
    /// Suppress cooldown in ms, or -1 for none; coolBetweenTime is its end as a timestamp.
    /// </summary>
    private long coolTime = 0;
    private double coolBetweenTime = 0;
    /// <summary>
    /// Start and end of the suppress countdown in ms, taken from the reply; countDownBetweenTime
    /// and countDownBetweenTime2 are the matching timestamps that GetDataCircle reads.
    /// </summary>
    private long StartcountDownTime = 0;
    private long EndcountDownTime = 0;
    private double countDownBetweenTime = 0;
    private double countDownBetweenTime2 = 0;
    /// <summary>
    /// Cached particle systems for the compose effect, found lazily under the residue panel.
    /// </summary>
    private ParticleSystem _suipian_liangdian;
	private ParticleSystem _suipian_text;
    private bool isLoadResidue = false;
    private bool isLoadDragVein = false;
    private bool isLoadSuppress = false;
    /// <summary>
    /// Residue item whose compose button was clicked last; the highlight effect is parented under
    /// it.
    /// </summary>
    private Transform _lastClickSuiPianItem;
    /// <summary>
    /// Skill instance id from the last MODSKILL message, used when the compose effect ends.
    /// </summary>
    private int _lastAddSkillId;
    /// <summary>
    /// True while a compose effect plays, so that stopHeChengSuiPian is delayed by 1 s instead of
    /// running at once.
    /// </summary>
    private bool _playSuiPianDongHua = false;
    /// <summary>
    /// Boxes found on the ground by the last CheckBoxOnGround; this caps how many reward items
    /// DisPlayRewardItem spawns. boxRewardShowIndx is the list offset for that landing.
    /// </summary>
    private int boxNum = 0;
    private int boxRewardShowIndx = 0;
    /// <summary>
    /// Limits the suppress countdown request in GetDataCircle to one until
    /// GetSuppressCountDownCallback clears this; Show clears it too.
    /// </summary>
    private bool isCountDownRequested = false;

    /// <summary>
    /// Marks a window as showing until MoveEnd or HideGameObject clears it. Then it looks up the
    /// guide, new-function and training windows and both panels, starts the wait before the
    /// slide-in, fades in the music and registers every handler. The handlers are registered at
    /// once, so a reply can arrive before MoveEnd has opened a tab.
    /// </summary>
    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        beginnerGuideWnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        openNewFunctionWnd = (OpenNewFunctionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_OpenNewFunction);
        trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        trainingSMPanel = GameTools.GetGameObject("trainingSMPanel", gameObject);
        trainingLGPanel = GameTools.GetGameObject("trainingLGGrid", gameObject);
        // WaitOtherWnd runs after 0.6 s and passes straight on to BeginMove, so the slide-in
        // starts about 0.6 s after Show.
        Invoke("WaitOtherWnd", 0.6f);
        Music.getInit().FadeInBGMusic("TrainingBM", 2.5f, 2.5f, true);
        isCountDownRequested = false;
        ListenMsg();
    }
    #region 装载方式
	/// <summary>
	/// Finds the highlight particle system under the residue panel on first use and caches it. If
	/// the object or component is missing it returns null and searches again on the next call;
	/// trainingWnd.trainingResidueLg must exist.
	/// </summary>
	ParticleSystem getSuiPianDongHuaLiangDian()
	{
		if (_suipian_liangdian == null)
		{
			GameObject obj = GameTools.GetGameObject("zhuang_bei_he_cheng_2", trainingWnd.trainingResidueLg);
			if (obj != null)
			{
				ParticleSystem ps = obj.GetComponent<ParticleSystem>();
				if (ps != null)
				{
					_suipian_liangdian = ps;
				}
			}
		}
		
		return _suipian_liangdian;
	}

	/// <summary>
	/// Same lazy lookup for the compose text effect; a null result makes playHeChengSuiPian skip
	/// that part.
	/// </summary>
	ParticleSystem getSuiPianDongHuaText()
	{
		if (_suipian_text == null)
		{
			GameObject obj = GameTools.GetGameObject("zhuang_bei_he_cheng_text", trainingWnd.trainingResidueLg);
			if (obj != null)
			{
				ParticleSystem ps = obj.GetComponent<ParticleSystem>();
				if (ps != null)
				{
					_suipian_text = ps;
				}
			}
		}
		
		return _suipian_text;
	}
    void WaitOtherWnd()
    {
        Invoke("BeginMove", 0);
    }
    /// <summary>
    /// Activates both panels and tweens them in over 0.5 s, the small panel from y 1.3 and the
    /// large grid from x 1.3. DelaySetPanel sets the mask clipping 0.2 s in, mid-slide, and MoveEnd
    /// runs at 0.5 s, when the slide is done.
    /// </summary>
    void BeginMove()
    {
        trainingSMPanel.SetActive(true);
        trainingLGPanel.SetActive(true);
        iTween.MoveFrom(trainingSMPanel, iTween.Hash("y", 1.3f, "time", 0.5f, "easetype", "easeOutCubic"));
        iTween.MoveFrom(trainingLGPanel, iTween.Hash("x", 1.3f, "time", 0.5f, "easetype", "easeOutCubic"));
        Invoke("MoveEnd", 0.5f);
        Invoke("DelaySetPanel", 0.2f);
        Music.getInit().PlaySound("FaerieShow");
    }
    /// <summary>
    /// 延迟设置背景遮罩的裁剪区
    /// </summary>
    void DelaySetPanel()
    {
        trainingWnd.SetClippingPanel();
    }
    /// <summary>
    /// Opens the boss panel after 1 s through showbossPanel, which reloads the boss timing and also
    /// starts a GetDataCircle repetition.
    /// </summary>
    public void trainingshowBossPanle()
    {
        Invoke("showbossPanel", 1);
    }
    void showbossPanel()
    {
        // The deadline is now plus startTime - enterTimes ms; for example, values 90000 ms apart
        // give a countdown that starts at 00:01:30.
        enterTimes = Manager<CombatBossMgr>.GetIns().enterTime;
        startTime = Manager<CombatBossMgr>.GetIns().startTime;
        flag = Manager<CombatBossMgr>.GetIns().flag;
        betweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(startTime - enterTimes));
        InvokeRepeating("GetDataCircle", 0, 0.1f);
        trainingWnd.ShowBossPanel();
    }
    /// <summary>
    /// Runs when the slide-in ends: sets the top item, starts the 0.1 s GetDataCircle loop,
    /// releases the showing flag and opens the first tab.
    /// </summary>
    void MoveEnd()
    {
        trainingWnd.setTopSMItem();
        InvokeRepeating("GetDataCircle", 0, 0.1f);
        WndMgr.Instance().SetShowing(false);
        trainingWnd.ShowCompleted();
        // When no tab was asked for, the first of the seven slots whose pos entry is 1 picks the
        // tab by its index; for example, pos {0,0,1,...} selects ItemType 2. If no slot is 1 the
        // type stays None and the switch falls to the residue default.
        if (trainingWnd.firstItemType == TrainingWnd.ItemType.None) //为了给外部入口调用的
        {
            for (int i = 0; i < 7; i++)
            {
                if (trainingWnd.pos[i] == 1)
                {
                    trainingWnd.firstItemType = (TrainingWnd.ItemType)i;
                    break;
                }
            }
        }

        // Each case calls the same click handler the tab button uses, so a loaded tab shows at
        // once and an unloaded one sends its request.
        switch (trainingWnd.firstItemType)
        {
            case TrainingWnd.ItemType.BreakArray:
                OnBreakArrayItemClick();
                break;
            case TrainingWnd.ItemType.Sword:
                OnSwordItemClick();
                break;
            case TrainingWnd.ItemType.Slave:
                OnSlaveItemClick();
                break;
            case TrainingWnd.ItemType.Boss:
                OnBossItemClick();
                break;
            case TrainingWnd.ItemType.Suppress:
                OnSuppressSMClick();
                break;
            case TrainingWnd.ItemType.DragVein:
                OnDragVeinItemClick();
				break;
            default:
                OnResidueItemClick();
                break;
        }
    }

    /// <summary>
    /// Polls CanShowResiduePanel every 0.2 s when the residue page was reached through the trace
    /// button or help; the poll cancels itself once chips are loaded.
    /// </summary>
    void showResidue()
    {
        if (Drop2Event.residueBtnDown || GameHelpEvent.gameHelpResidueDown)
        {
            InvokeRepeating("CanShowResiduePanel", 0, 0.2f);
        }
    }
    /// <summary>
    /// 判断是否能弹出对话框
    /// </summary>
    public void CanShowBossPanel()
    {
        // Meant to be polled under its own name. It cancels that repetition only when the boss
        // list is non-empty and the guide or jump flag is set, then reloads the boss timing as
        // showbossPanel does and opens the panel.
        List<int> bigbattlelist = Manager<CombatBossMgr>.GetIns().getbattleList();
        if ((OpenNewFunctionEvent.bossGuidTraining || trainingWnd.jumpBossInterface) && bigbattlelist.Count > 0)
        {
            CancelInvoke("CanShowBossPanel");
            enterTimes = Manager<CombatBossMgr>.GetIns().enterTime;
            startTime = Manager<CombatBossMgr>.GetIns().startTime;
            flag = Manager<CombatBossMgr>.GetIns().flag;
            betweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(startTime - enterTimes));
            trainingWnd.ShowBossPanel();
        }
    }
    public void CanShowDragVein()
    {
        // The dragon vein panel opens only when none of the help, info, trace or package entry
        // flags is set.
        if(!GameHelpEvent.gameHelpResidueDown
                && !GameHelpEvent.gameHelpDown
                && !InforEvent.inforFanJi
                && !Drop2Event.residueBtnDown
                && !PackageEvent.packageBtnDown){
            trainingWnd.SetIsNestShow(false);
            trainingWnd.ShowDragVein();
        }
    }
    public void CanBreakArrayPanel()
    {
        // Same guard, plus the training guide flag and a loaded lineup list. The first pass that
        // meets all of them cancels the CanBreakArrayPanel repetition and opens the panel.
        if(!GameHelpEvent.gameHelpResidueDown 
                && !GameHelpEvent.gameHelpDown 
                && !InforEvent.inforFanJi 
                && !Drop2Event.residueBtnDown 
                && !OpenNewFunctionEvent.curGuidTraining
                && !PackageEvent.packageBtnDown 
                && Manager<DestroysMgr>.GetIns().lineUplist != null) 
        {
            CancelInvoke("CanBreakArrayPanel");
            trainingWnd.ShowBreakArray();
        }
    }
    void CanShowSlavePanel()
    {
        // Opens the slave panel on the guide path only, cancelling its own polling when it does.
        List<PlayerInfo> slaveList = Manager<SlaveMgr>.GetIns().GetSlavelist();
        if (beginnerGuideWnd.isFromGuide && OpenNewFunctionEvent.slaveGuidTraining && slaveList.Count >= 0)
        {
            CancelInvoke("CanShowSlavePanel");
            trainingWnd.ShowSlavePanel();
        }
    }
    void CanShowLunJianPanel()
    {
        // Waits for a non-empty sword fight list when entered from info, guide or package. After
        // it opens the panel, the clipping is reset 0.4 s later, once the panel has settled.
        List<PlayerInfo> swordfightList = Manager<SwordfightMgr>.GetIns().GetList();
        if (InforEvent.inforFanJi || OpenNewFunctionEvent.swordFightGuidTraining || PackageEvent.packageBtnDown )
        {
            if (swordfightList.Count > 0)
            {
                CancelInvoke("CanShowLunJianPanel");
                trainingWnd.ShowLunJianPanel();
                Invoke("DelayResetSwordClipping", 0.4f);
            }
        }
    }
    void CanShowResiduePanel()
    {
        // Shows the residue panel once chips exist but keeps the large residue view hidden;
        // MoveLGPanel shows it 0.4 s later if the entry came from the guide or the trace button.
        List<SkillChipVo> list = Manager<SkillChipMgr>.GetIns().GetList();
        if (Drop2Event.residueBtnDown || OpenNewFunctionEvent.residueGuidTraining) //碎片合成后台刷新时的刷新界面，忽略
        {
            if (list.Count > 0)
            {
                CancelInvoke("CanShowResiduePanel");
                trainingWnd.ShowResiduePanel();
                if (trainingWnd.trainingResidueLg != null)
                {
                    NGUITools.SetActive(trainingWnd.trainingResidueLg, false);
                }
                Invoke("MoveLGPanel", 0.4f);
            }
        }
    }
    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the condition reads (guide window present and from
    /// guide) or trace button down; the trace button alone is enough.
    /// </summary>
    void MoveLGPanel()
    {
        //beginnerGuideWnd.isFromGuide是引导
        //Drop2Event.residueBtnDown是追踪按键
        if (beginnerGuideWnd != null && beginnerGuideWnd.isFromGuide || Drop2Event.residueBtnDown)
        {
            NGUITools.SetActive(trainingWnd.trainingResidueLg, true);
        }
    }
    #endregion

    #region 抛出，监听，移除消息
    /// <summary>
    /// 监听消息传过来的信息
    /// </summary>
    private void ListenMsg()
    {
        // Close removes each handler with the same id and signature; a handler added here without
        // its matching removal there would stay subscribed after the screen closes.
        Messenger.AddListener(10220, getBossBattleInfo); //BOSS战
        Messenger.AddListener(10040, OnSlaveInfoUpdate);//获取随从信息
        Messenger.AddListener(14009, OnRefreshSlaveRward);//刷新赏金列表
        Messenger.AddListener(14010, OnBeginWish); //许愿成功
        Messenger.AddListener<List<RewardVO>>(14011, OnHuntSlaveGet);//领取狩猎奖励
        Messenger.AddListener(10321, OnResistSlaveRush);//镇压随从
        Messenger.AddListener(10830, OnSlaveInfoUpdate);//狩猎刷新
        Messenger.AddListener(10320, OnHuntSlaveRush);//狩猎随从
        Messenger.AddListener<int>(14012, OnReleaseSlave);//解救随从
        Messenger.AddListener(10039, OnSwordCallBack);//获取论剑信息
        Messenger.AddListener(EventID.SESSION_SWORD_RUSH, getSwordFightInfo);//发送论剑战斗匹配
        Messenger.AddListener(EventID.SESSION_SWORD_GET, getSwordGetMoneyInfo);//发送领取银币的信息
        Messenger.AddListener(EventID.SESSION_SWORD_EXTRATIMES, getExtraSwordTimesINfo);//刷新或者挑战缺少次数信息
        Messenger.AddListener(EventID.SwordFight_ID, getUpdateSwordInfo);//刷新次数之后的信息

        Messenger.AddListener(EventID.SWORD_VIEW_OTHER_INFO, getLunJianLineUpinfo);//论剑阵型信息
        Messenger.AddListener(EventID.SWORD_LOOK_SIDE_UPDATE, getLunJianLooKInfo);//查看阵容信息
        Messenger.AddListener(9999, OnBattleEnd);//战斗结束
        Messenger.AddListener(EventID.TOWER_PACKAGE_PRE_OPEN, GetBreakArrayInfo);//刷新破阵列表
        Messenger.AddListener(EventID.TOWER_PREVIEW_UPDATE, GetBreakArrayPrepareInfo);// 团队列表信息
        Messenger.AddListener(10210, GetBreakArrayFight);// 获取战报成功
        Messenger.AddListener(EventID.TOWER_PACKAGE_REFRESH, GetBreakArrayRefresh);// 工会刷新回调
        Messenger.AddListener(EventID.TOWER_COMLETE_UPDATE, GetQuitBreakArray);// 工会离开回调
        Messenger.AddListener(12112, GetDestroyBreakArrayBrick);// 摧毁工会破阵砖块回调

        Messenger.AddListener(EventID.GATE_INFO_UPDATE, GetResidueInfo);//残片列表回调
        Messenger.AddListener(EventID.SESSION_RESIDUECHAPTERTRANSFORM, getChapterTransform);//芯片合成回调
        Messenger.AddListener<int>(EventID.MODSKILLCHIP, UpdateResidue);//重新获取全部列表回调
        Messenger.AddListener<int>(EventID.MODSKILL, AddSkillInfo);// 合成技能信息
        Messenger.AddListener<int>(EventID.DELSKILLCHIP, DeleteResidueInfo);//刷新残片列表
        Messenger.AddListener<int>(404, ResidueError);  //错误消息显示回调
        Messenger.AddListener(EventID.NetSkillData, OnSkillLoad);  //技能数据下载完成
        Messenger.AddListener(EventID.NetEquipData, OnEquipLoad);  //装备信息下载完成

        Messenger.AddListener(EventID.AddListDisap, Destory1Wait);

        //龙脉
        Messenger.AddListener<int>(14022, OnOccupyDragon);
        // The int arguments of the dragon vein replies are read as a quality, and for 14021 as a
        // quality and a hole position.
        Messenger.AddListener<int>(14028, OnGetAssistLineUpInfo);//获取阵型信息后
        Messenger.AddListener<int>(14020, OnGetDragonAreaInfo);
        Messenger.AddListener<int,int>(14021, OnGetDragonAreaPlayerInfo);
        //平乱
        Messenger.AddListener(14045, GetSuppressViewFormationInfo);
        Messenger.AddListener(14044, GetSuppressBattleCallback);
        Messenger.AddListener(14042, GetSuppressInfoCallback);
        Messenger.AddListener(EventID.ID_AWARDNOTIFYRESULT, GetSuppressRewardInfo);
        Messenger.AddListener(14047, GetSuppressCountDownCallback);

        Messenger.AddListener(EventID.GameDisconnection, UpdateGameDisconnect);
    }

    /// <summary>
    /// 移除消息监听
    /// </summary>
    public override void Close()
    {
        // Hides every panel, removes the handlers ListenMsg added, empties the lineup, boss battle
        // and reward lists held by the managers, destroys the first entry of itemList and releases
        // the boss card asset.
        base.Close();
        trainingWnd.HideAllPanel();
        Messenger.RemoveListener(10220, getBossBattleInfo);
        Messenger.RemoveListener(10040, OnSlaveInfoUpdate);
        Messenger.RemoveListener(14009, OnRefreshSlaveRward);
        Messenger.RemoveListener(14010, OnBeginWish);
        Messenger.RemoveListener<List<RewardVO>>(14011, OnHuntSlaveGet);
        Messenger.RemoveListener(10321, OnResistSlaveRush);
        Messenger.RemoveListener(10830, OnSlaveInfoUpdate);
        Messenger.RemoveListener(10320, OnHuntSlaveRush);
        Messenger.RemoveListener<int>(14012, OnReleaseSlave);
        Messenger.RemoveListener(10039, OnSwordCallBack);
        Messenger.RemoveListener(EventID.SESSION_SWORD_GET, getSwordGetMoneyInfo);
        Messenger.RemoveListener(EventID.SwordFight_ID, getUpdateSwordInfo);

        Messenger.RemoveListener(EventID.SESSION_SWORD_RUSH, getSwordFightInfo);
        Messenger.RemoveListener(EventID.SESSION_SWORD_EXTRATIMES, getExtraSwordTimesINfo);
        Messenger.RemoveListener(EventID.SWORD_VIEW_OTHER_INFO, getLunJianLineUpinfo);
        Messenger.RemoveListener(EventID.TOWER_PACKAGE_PRE_OPEN, GetBreakArrayInfo);
        Messenger.RemoveListener(EventID.TOWER_PREVIEW_UPDATE, GetBreakArrayPrepareInfo);
        Messenger.RemoveListener(EventID.TOWER_PACKAGE_REFRESH, GetBreakArrayRefresh);
        Messenger.RemoveListener(EventID.TOWER_COMLETE_UPDATE, GetQuitBreakArray);
        Messenger.RemoveListener(12112, GetDestroyBreakArrayBrick);
        Messenger.RemoveListener(10210, GetBreakArrayFight);
        Messenger.RemoveListener(9999, OnBattleEnd);
        Messenger.RemoveListener(EventID.SWORD_LOOK_SIDE_UPDATE, getLunJianLooKInfo);
        Messenger.RemoveListener(EventID.GATE_INFO_UPDATE, GetResidueInfo);
        Messenger.RemoveListener(EventID.SESSION_RESIDUECHAPTERTRANSFORM, getChapterTransform);
        Messenger.RemoveListener<int>(EventID.MODSKILLCHIP, UpdateResidue);
        Messenger.RemoveListener<int>(EventID.MODSKILL, AddSkillInfo);
        Messenger.RemoveListener<int>(EventID.DELSKILLCHIP, DeleteResidueInfo);
        Messenger.RemoveListener<int>(404, ResidueError);
        Messenger.RemoveListener(EventID.NetSkillData, OnSkillLoad);
        Messenger.RemoveListener(EventID.NetEquipData, OnEquipLoad);
        Messenger.RemoveListener(EventID.AddListDisap, Destory1Wait);
        //龙脉
        Messenger.RemoveListener<int>(14022, OnOccupyDragon);
        Messenger.RemoveListener<int>(14028, OnGetAssistLineUpInfo);
        Messenger.RemoveListener<int>(14020, OnGetDragonAreaInfo);
        Messenger.RemoveListener<int, int>(14021, OnGetDragonAreaPlayerInfo);
        //平乱
        Messenger.RemoveListener(14045, GetSuppressViewFormationInfo);
        Messenger.RemoveListener(14044, GetSuppressBattleCallback);
        Messenger.RemoveListener(14042, GetSuppressInfoCallback);
        Messenger.RemoveListener(EventID.ID_AWARDNOTIFYRESULT, GetSuppressRewardInfo);
        Messenger.RemoveListener(14047, GetSuppressCountDownCallback);

        Messenger.RemoveListener(EventID.GameDisconnection, UpdateGameDisconnect);
        if (Manager<DestroysMgr>.GetIns().lineUplist != null)
        {
            Manager<DestroysMgr>.GetIns().lineUplist.Clear();
        }
        if (Manager<CombatBossMgr>.GetIns().getbattleList() != null)
        {
            if (Manager<CombatBossMgr>.GetIns().getbattleList().Count > 0)
            {
                Manager<CombatBossMgr>.GetIns().getbattleList().Clear();
            }
        }
        // Only itemList[0] is destroyed; the list is then cleared and set to null, so later code
        // that reads itemList must check for null.
        if (trainingWnd.itemList != null && trainingWnd.itemList.Count > 0 && trainingWnd.itemList[0] != null)
        {
            Destroy(trainingWnd.itemList[0]);
            trainingWnd.itemList.Clear();
            trainingWnd.itemList = null;
        }
        if (Manager<DestroysMgr>.GetIns().rewardVOList != null)
        {
            Manager<DestroysMgr>.GetIns().rewardVOList.Clear();
        }
        // Releases the boss card asset loaded for the saved boss id; a boss entry without cardID,
        // or no boss id saved yet (the boss tab not opened), is skipped.
        IDictionary bossData = BaseData.GetInst().GetMixData(PlayerPrefs.GetInt("bossid"));
        if (bossData != null && bossData.Contains("cardID"))
        {
            PrefabMgr.Instance().DelAsset(bossData["cardID"].ToString(), false);
        }
    }
    #endregion

    /// <summary>
    /// 断线重连
    /// </summary>
    private void UpdateGameDisconnect()
    {
        // After a reconnect, re-requests the data of the tab in firstItemType; Suppress and
        // DragVein call their click handlers, which redraw the panel directly.
        switch (trainingWnd.firstItemType)
        {
            case TrainingWnd.ItemType.BreakArray:
                SessionMgr.Instance().SendGetBrokenArrayPrepareInfoRQ();
                break;
            case TrainingWnd.ItemType.Sword:
                SessionMgr.Instance().SendGetSwordFightingInfo(); 
                break;
            case TrainingWnd.ItemType.Slave:
                SessionMgr.Instance().SendGetSlaveInfo();
                break;
            case TrainingWnd.ItemType.Boss:
                SessionMgr.Instance().SendBossBattle();
                break;
            case TrainingWnd.ItemType.Suppress:
                OnSuppressSMClick();
                break;
            case TrainingWnd.ItemType.DragVein:
				OnDragVeinItemClick();
                break;
            default:
                SessionMgr.Instance().SendGetResidueChapterInfoRQ();
                break;
        }
    }

    #region 事件点击
    /// <summary>
    /// Until the first boss reply, a click only records Boss as the current tab and asks the
    /// server. getBossBattleInfo then sets isLoadBoss and calls back here to compute the deadline
    /// and show the panel.
    /// </summary>
    public void OnBossItemClick()
    {
        if (isLoadBoss)
        {
            enterTimes = Manager<CombatBossMgr>.GetIns().enterTime;
            startTime = Manager<CombatBossMgr>.GetIns().startTime;
            flag = Manager<CombatBossMgr>.GetIns().flag;
            betweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(startTime - enterTimes));
            trainingWnd.ShowBossPanel();
        }
        else
        {
            trainingWnd.firstItemType = TrainingWnd.ItemType.Boss;
            SessionMgr.Instance().SendBossBattle();
        }
    }

    /// <summary>
    /// 领取奖励界面
    /// </summary>
    void GetSuppressRewardInfo()
    {
        Invoke("OpenReceiveAward",0.3f);
    }
    void OpenReceiveAward()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ReceiveAward);
    }
    /// <summary>
    /// Pausing touches only tweens that are not running, while unpausing clears the pause on every
    /// tween of every reward item.
    /// </summary>
    void SetITweenPauseState(bool state)
    {
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            iTween[] tweens = rewardItemList[i].GetComponents<iTween>();
            if (tweens == null)
            {
                continue;
            }
            for (int j = 0; j < tweens.Length; j++)
            {
                if (state && !tweens[j].isRunning)
                {
                    tweens[j].isPaused = state;
                }
                if (!state)
                {
                    tweens[j].isPaused = state;
                }
            }
        }
    }

    /// <summary>
    /// Loaded slaves show at once. Otherwise the request is sent, and OnSlaveInfoUpdate marks the
    /// data loaded and refreshes the window without calling this method again.
    /// </summary>
    public void OnSlaveItemClick()
    {
        if (isLoadSlave)
        {
            trainingWnd.ShowSlavePanel();
        }
        else
        {
            trainingWnd.firstItemType = TrainingWnd.ItemType.Slave;
            SessionMgr.Instance().SendGetSlaveInfo();
        }
    }
    /// <summary>
    /// Reply to the sword info request: marks the data loaded and reruns the click so that the
    /// panel appears.
    /// </summary>
    void OnSwordCallBack()
    {
        isLoadSword = true;
        OnSwordItemClick();
    }
    bool isLoadSword = false;
    /// <summary>
    /// The first loaded click builds the panel with ShowLunJianPanel; later clicks only switch the
    /// tab animation and reactivate the existing panel. Either way the clipping is reset after 0.4
    /// s.
    /// </summary>
    public void OnSwordItemClick()
    {
        if (isLoadSword)
        {
            if (!isFirstSwordItemClick)
            {
                isFirstSwordItemClick = true;
                trainingWnd.ShowLunJianPanel();
            }
            else
            {
                trainingWnd.AnimationControl(TrainingWnd.ItemType.Sword);
                NGUITools.SetActive(trainingWnd.trainingLunJianLg.gameObject, true);
            }
            Invoke("DelayResetSwordClipping", 0.4f);
        }
        else
        {
            trainingWnd.firstItemType = TrainingWnd.ItemType.Sword;
            SessionMgr.Instance().SendGetSwordFightingInfo();
        }
    }

    /// <summary>
    /// 延迟重设论剑界面裁剪口
    /// </summary>
    void DelayResetSwordClipping()
    {
        trainingWnd.SetLunJianClippingPanel();
    }

    /// <summary>
    /// Once loaded, the board is rebuilt only when the panel does not exist or is inactive, so
    /// repeated clicks leave the current board as it is.
    /// </summary>
    public void OnBreakArrayItemClick()
    {
        if(isLoadBreakArray)
        {
            if (trainingWnd.trainingBreakArrayLG == null 
                    || (trainingWnd.trainingBreakArrayLG != null && !trainingWnd.trainingBreakArrayLG.activeSelf) )
            {
                trainingWnd.ShowBreakArray();
            }
        }
        else
        {
            trainingWnd.firstItemType = TrainingWnd.ItemType.BreakArray;
            SessionMgr.Instance().SendGetBrokenArrayPrepareInfoRQ();
        }
    }
    
    /// <summary>
    /// Drag vein sends no request here: the window is shown with the nest view hidden, and the tab
    /// is recorded.
    /// </summary>
    void OnDragVeinItemClick()
    {
        trainingWnd.SetIsNestShow(false);
        trainingWnd.ShowDragVein(); 
        trainingWnd.firstItemType = TrainingWnd.ItemType.DragVein;
    }

    /// <summary>
    /// Residue always re-requests the chapter info; GetResidueInfo draws the panel when the reply
    /// arrives.
    /// </summary>
    public void OnResidueItemClick() 
    {
        trainingWnd.firstItemType = TrainingWnd.ItemType.Residue;
        SessionMgr.Instance().SendGetResidueChapterInfoRQ();
    }

    /// <summary>
    /// 延迟重设残片裁剪面
    /// </summary>
    void DelayResetResidueClipping()
    {
        trainingWnd.SetResidueClippingPanel();
    }
    /// <summary>
    /// bIsSkillLoad and bIsEquipLoad only record that the skill and equipment downloads finished.
    /// </summary>
    void OnSkillLoad()
    {
        bIsSkillLoad = true;
    }

    void OnEquipLoad()
    {
        bIsEquipLoad = true;
    }
    #endregion
    bool isLoadBoss = false;
    public void getBossBattleInfo()
    {
        isLoadBoss = true;
        OnBossItemClick();
    }

    void OnGetSlaveInfo()
    {
        trainingWnd.ShowSlavePanel();
    }
    /// <summary>
    /// 显示奖励（随从）
    /// </summary>
    IEnumerator ShowReward(List<RewardVO> lstReward)
    {
        // Coroutine that spawns one reward item per entry under the slave panel, 0.3 s apart; a
        // null list ends after a zero wait.
        if (lstReward == null)
        {
            yield return new WaitForSeconds(0f);
            yield break;
        }
        for (int i = 0; i < lstReward.Count; i++)
        {
            ShowRewardItem(trainingWnd.GetSlaveLg(), lstReward[i].id, lstReward[i].num);
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Spawns one rising reward label at (-50, -420) on the AnimationII layer, sets its text to
    /// 'name * count' and tweens it up to y 185 over 1.5 s. The zero-length PunchScale acts as a
    /// timer: at 4/5 of the time (1.2 s) it calls FadeRewardItem, which fades the item over the
    /// remaining 0.3 s.
    /// </summary>
    public void ShowRewardItem(GameObject parent, int propID, int rewardNum)
    {
        string newItemName = string.Empty;

        GameObject rewardItem = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("InfoRewardItem"));
        NGUITools.SetLayer(rewardItem, LayerMask.NameToLayer("AnimationII"));
        rewardItem.transform.localPosition = new Vector3(-50, -420, 0);
        UILabel rewardDes = GameTools.GetComponent<UILabel>("InfoRewardItem_Lbl_Des", rewardItem);
        UISprite img_RewardItem = GameTools.GetComponent<UISprite>("InfoRewardItem_Sprt_Img", rewardItem);
        UISprite frame = GameTools.GetComponent<UISprite>("InfoRewardItem_Sprt_Frame", rewardItem);
        // Skill rewards go through their mix data to an item id, and that item id then replaces
        // propID for the name, icon and quality; Monster and Box keep quality 0.
        int quality = 0;
        //根据PropID来获得名称、图片，设置品质等
        switch (BaseData.GetInst().GetPropType(propID))
        {
            case PropType.Monster:
                break;
            case PropType.Skill:
                {
                    int itemid = int.Parse(BaseData.GetInst().GetMixData(propID)["itemid"].ToString());
                    quality = int.Parse(BaseData.GetInst().GetPropData(itemid)["quality"].ToString());
                    propID = itemid;
                    break;
                }
            case PropType.Follower:

                quality = int.Parse(BaseData.GetInst().GetPropData(propID)["quality"].ToString());
                break;
            case PropType.Box:
                break;
            case PropType.None:
                quality = int.Parse(BaseData.GetInst().GetPropData(propID)["quality"].ToString());
                break;
        }

        IDictionary propData = BaseData.GetInst().GetPropData(propID);
        newItemName = propData["name"].ToString();
        rewardDes.text = newItemName + " * " + rewardNum.ToString();
        GameTools.SetIconSprite(img_RewardItem, propID, 1f);
        GameTools.SetQualitySprite(frame, quality, 1f);
        float time = 1.5f;
        object[] paramObj = new object[2] { rewardItem, time * 1f / 5f };
        iTween.MoveTo(rewardItem, iTween.Hash("y", 185, "islocal", true
                    , "time", time, "delay", 0, "easetype", iTween.EaseType.linear
                    , "oncomplete", "DestroyRewardItem", "oncompletetarget", this.gameObject
                    , "oncompleteparams", rewardItem));
        iTween.PunchScale(rewardItem, iTween.Hash("z", 0, "time", 0
                    , "delay", time * 4f / 5f, "onstart", "FadeRewardItem"
                    , "onstarttarget", this.gameObject, "onstartparams", paramObj));
    }

    /// <summary>
    /// Fades the item to alpha 0 over the given time and, through another zero-length tween,
    /// destroys it once that time has passed.
    /// </summary>
    void FadeRewardItem(object[] param)
    {
        GameObject fadeobj = (GameObject)param[0];
        float time = (float)param[1];
        TweenAlpha.Begin(fadeobj, time, 0);
        iTween.ShakePosition(fadeobj, iTween.Hash("z", 0, "time", 0
            , "delay", time, "oncomplete", "DestroyRewardItem", "oncompletetarget", this.gameObject
            , "oncompleteparams", fadeobj));
    }

    /// <summary>
    /// The MoveTo completion and the fade both end here; once one call has destroyed the item,
    /// Unity's null check on destroyed objects makes the other call do nothing.
    /// </summary>
    void DestroyRewardItem(GameObject obj)
    {
        if (obj != null)
        {
            Destroy(obj);
        }
    }
    void OnRefreshSlaveRward()
    {
        trainingWnd.RefreshSlaveReward();
    }
    /// <summary>
    /// Passes the wish result to the slave panel's CatchSlaveLGLogic; a missing window, panel or
    /// component makes it return quietly.
    /// </summary>
    void OnBeginWish()
    {
        if (trainingWnd == null)
           return;
        GameObject slave = trainingWnd.GetSlaveLg();
        if (slave == null)
            return;
        CatchSlaveLGLogic catchSlaveLg = slave.GetComponent<CatchSlaveLGLogic>();
        if (catchSlaveLg == null)
            return;
        catchSlaveLg.SetWorkState();
    }
    /// <summary>
    /// The list argument is not read; the shared award window opens after 0.3 s, the same path
    /// suppress rewards use.
    /// </summary>
    void OnHuntSlaveGet(List<RewardVO> list)
    {
        GetSuppressRewardInfo();
    }

    void OnReleaseSlave(int index)
    {
        if (trainingWnd == null)
           return;
        GameObject slave = trainingWnd.GetSlaveLg();
        if (slave == null)
            return;
        CatchSlaveLGLogic catchSlaveLg = slave.GetComponent<CatchSlaveLGLogic>();
        if (catchSlaveLg == null)
            return;
        catchSlaveLg.SetSlave(index);
    }

    /// <summary>
    /// The rush replies only record which slave fight is under way, for OnBattleEnd.
    /// </summary>
    void OnResistSlaveRush()
    {
        slaveBattleType = SlaveBattleType.Resist;
    }
    void OnHuntSlaveRush()
    {
        slaveBattleType = SlaveBattleType.Catch;
    }
    void OnSlaveInfoUpdate()
    {
        isLoadSlave = true;
        trainingWnd.SlaveInfoUpdate();
    }

    bool isLoadSlave = false;
    /// <summary>
    /// 刷新破阵列表
    /// </summary>
    void GetBreakArrayInfo()
    {
        // Rebuilds the board for the level challenge only: refresh counts, lineup list and block
        // layout, then DropBlocks after 0.2 s through a zero-length tween. When isBox is not 0 the
        // method returns without any change.
        if (Manager<DestroysMgr>.GetIns().isBox != 0)
        {//当为资源矿时不读
            return;
        }
        trainingWnd.SetChallengeAndRefreshTimes();
        trainingWnd.InitLineUpList();
        trainingWnd.PlaceMatrix();
        iTween.PunchPosition(this.gameObject, iTween.Hash("z", 0, "time", 0, "delay", 0.2, "oncomplete", "DropBlocks", "oncompletetarget", this.gameObject));
    }

    bool isLoadBreakArray = false;
    
    /// <summary>
    /// 更新破阵信息
    /// </summary>
    void GetBreakArrayPrepareInfo()
    {
        // The first prepare reply marks the tab loaded and opens it through OnBreakArrayItemClick;
        // later replies only refresh. With isBox not 0 the lineup list is requested again with 0,
        // and the level chooser and round number are refreshed only for isBox 0 once the board has
        // loaded. Today's count is refreshed in every case.
        if (!isLoadBreakArray)
        {
            isLoadBreakArray = true;
            OnBreakArrayItemClick();
        }
        if (Manager<DestroysMgr>.GetIns().isBox != 0)
        {//此时刷新只是为了从伙伴界面回退，故如果当前挑战的是资源矿而直接申请刷新界面则会是空数据
            SessionMgr.Instance().SendGetBrokenArrayInfoRQ(0);//重读排兵列表
        }

        if (Manager<DestroysMgr>.GetIns().isBox == 0 && trainingWnd.isBreakArrayLoaded)
        {//当为资源矿时不做以下操作数据不对
            trainingWnd.ChooseArrayLevel();
            trainingWnd.SetRoundNum();
        }
        trainingWnd.SetTodayBreakArrayTimes();
    }
    /// <summary>
    /// 获取战报成功
    /// </summary>
    void GetBreakArrayFight()
    {
        // A new fight report restarts the box reward offset, so boxes that land after this fight
        // read the reward list from index 0.
        boxRewardIndx = 0;
    }
    /// <summary>
    /// 刷新排兵信息
    /// </summary>
    void GetBreakArrayRefresh()
    {
        // Reply to a refresh: redraws the counts and block layout and drops the new blocks after
        // 0.1 s.
        trainingWnd.SetChallengeAndRefreshTimes();

        trainingWnd.InitLineUpList();
        trainingWnd.PlaceMatrix();
        LeanTween.delayedCall(this.gameObject, 0.1f, "DropBlocks");

    }

    /// <summary>
    /// Runs every 0.1 s and refreshes three independent displays: the boss countdown, the suppress
    /// cooldown and the suppress open/close countdown. Each reads a timestamp field set by a reply
    /// handler back through GameTools.GetTimeDelta, and zero or less means the time is up.
    /// </summary>
    void GetDataCircle()
    {
        //boss战斗剩余时间
        if (flag == 1)
        {
            TimeSpan timespan = GameTools.GetTimeDelta(betweenTime);
            // When the boss time runs out, the through button replaces the timer and a timestamp
            // 30 minutes ahead is stored under fightBossDaoJiShi; this repeats on every tick while
            // the time stays at or below zero.
            if (timespan.TotalSeconds <= 0)
            {
                BattleMgr.GetIns().IsBossDie = false;
                if (trainingWnd.ThroughBtn != null && trainingWnd.BossLeftTimeObj != null)
                {
                    NGUITools.SetActive(trainingWnd.ThroughBtn.gameObject, true);
                    NGUITools.SetActive(trainingWnd.BossLeftTimeObj, false);
                    double time = GameTools.GetTimeStamp(DateTime.Now.AddMinutes(30));
                    PlayerPrefs.SetString("fightBossDaoJiShi", time.ToString());
                }
            }
            else
            {
                if (trainingWnd.ThroughBtn != null && trainingWnd.BossLeftTimeObj != null)
                {
                    NGUITools.SetActive(trainingWnd.ThroughBtn.gameObject, false);
                    NGUITools.SetActive(trainingWnd.BossLeftTimeObj, true);
                }
                // Hours, minutes and seconds are each padded to two digits; for example, 1 h 5 min
                // 9 s shows as 01:05:09.
                trainingWnd.setLeftTime((timespan.Hours < 10 ? ("0" + timespan.Hours.ToString()) : timespan.Hours.ToString()) + ":"
                    + (timespan.Minutes < 10 ? ("0" + timespan.Minutes.ToString()) : timespan.Minutes.ToString()) + ":"
                    + (timespan.Seconds < 10 ? ("0" + timespan.Seconds.ToString()) : timespan.Seconds.ToString()));


            }
        }
        else
        {
            // Outside the live countdown, a dead boss keeps showing the time to its deadline;
            // otherwise the through button is shown and the timer hidden.
            if (trainingWnd.ThroughBtn != null && trainingWnd.BossLeftTimeObj!=null)
            {
                if (Manager<CombatBossMgr>.GetIns().IsBossDie)
                {
                    TimeSpan timespan = GameTools.GetTimeDelta(betweenTime);
                    trainingWnd.setLeftTime((timespan.Hours < 10 ? ("0" + timespan.Hours.ToString()) : timespan.Hours.ToString()) + ":"
                        + (timespan.Minutes < 10 ? ("0" + timespan.Minutes.ToString()) : timespan.Minutes.ToString()) + ":"
                        + (timespan.Seconds < 10 ? ("0" + timespan.Seconds.ToString()) : timespan.Seconds.ToString()));

                }
                else
                {
                    NGUITools.SetActive(trainingWnd.ThroughBtn.gameObject, true);
                    NGUITools.SetActive(trainingWnd.BossLeftTimeObj, false);
                }
            }
        }

        //冷却时间
        if (coolTime != -1)
        {
            // coolTime -1 means no cooldown. Otherwise the label counts down to coolBetweenTime,
            // and isCoolTimeOver becomes true when it ends, which OnDefendCountryFightClick
            // requires before a fight.
            if (trainingWnd.isCoolTimeOver)
            {
                trainingWnd.isCoolTimeOver = false;
            }
            TimeSpan timespan = GameTools.GetTimeDelta(coolBetweenTime);
            if (timespan.TotalMinutes <= 0)
            {
                if (trainingWnd.coolTimeObj != null && trainingWnd.coolTimeObj.activeSelf)
                {
                    trainingWnd.coolTimeObj.SetActive(false);
                }
                trainingWnd.isCoolTimeOver = true;
            }
            else
            {
                if (trainingWnd.coolTimeObj != null && !trainingWnd.coolTimeObj.activeSelf)
                {
                    trainingWnd.coolTimeObj.SetActive(true);
                }
                if (trainingWnd.coolTime != null)
                {
                    // Days are folded into the hours field; for example, 1 day 2 h 5 min 9 s gives
                    // 26:05:09.
                    trainingWnd.coolTime.text = ((timespan.Days * 24 + timespan.Hours) < 10 ? ("0" + (timespan.Days * 24 + timespan.Hours).ToString()) : (timespan.Days * 24 + timespan.Hours).ToString()) + ":"
                        + (timespan.Minutes < 10 ? ("0" + timespan.Minutes.ToString()) : timespan.Minutes.ToString()) + ":"
                        + (timespan.Seconds < 10 ? ("0" + timespan.Seconds.ToString()) : timespan.Seconds.ToString());
                }
            }
        }
        else
        {
            trainingWnd.isCoolTimeOver = true;
            if (trainingWnd.coolTimeObj != null && trainingWnd.coolTimeObj.activeSelf)
            {
                trainingWnd.coolTimeObj.SetActive(false);
            }
        }

        //倒计时
        TimeSpan timespan1 = GameTools.GetTimeDelta(countDownBetweenTime);
        TimeSpan timespan2 = GameTools.GetTimeDelta(countDownBetweenTime2);

        // When the start countdown has ended, the label switches to the end countdown and the
        // server is asked again; the request flag stops this from repeating on every 0.1 s tick
        // until the reply arrives.
        if (timespan1.TotalMinutes <= 0)
        {
            if (trainingWnd.countingDownLabel != null && trainingWnd.countingDownLabel.text != "结束倒计时")
            {
                trainingWnd.countingDownLabel.text = "结束倒计时";
                //重新请求
                if (!isCountDownRequested)
                {
                    isCountDownRequested = true;
                    SessionMgr.Instance().SendSuppressCountDown();
                }
            }
        }
        if (timespan2.TotalMilliseconds <= 0)
        {
            trainingWnd.isCountDownTimeOver = false;
            if (trainingWnd.countingDownLabel != null && trainingWnd.countingDownLabel.text != "开启倒计时")
            {
                trainingWnd.countingDownLabel.text = "开启倒计时";
            }
        }

        if (trainingWnd.countingDownLabel != null)
        {
            // The time label shows the start countdown while the end countdown is at or below zero
            // minutes, and the end countdown once the start countdown has passed; when both hold,
            // the second assignment wins.
            if(timespan2.TotalMinutes <= 0)
                trainingWnd.counDownTimeLbl.text = ((timespan1.Days * 24 + timespan1.Hours) < 10 ? ("0" + (timespan1.Days * 24 + timespan1.Hours).ToString()) : (timespan1.Days * 24 + timespan1.Hours).ToString()) + ":"
                    + (timespan1.Minutes < 10 ? ("0" + timespan1.Minutes.ToString()) : timespan1.Minutes.ToString()) + ":"
                    + (timespan1.Seconds < 10 ? ("0" + timespan1.Seconds.ToString()) : timespan1.Seconds.ToString());
            if(timespan1.TotalMilliseconds <= 0 )
                trainingWnd.counDownTimeLbl.text = ((timespan2.Days * 24 + timespan2.Hours) < 10 ? ("0" + (timespan2.Days * 24 + timespan2.Hours).ToString()) : (timespan2.Days * 24 + timespan2.Hours).ToString()) + ":"
                    + (timespan2.Minutes < 10 ? ("0" + timespan2.Minutes.ToString()) : timespan2.Minutes.ToString()) + ":"
                    + (timespan2.Seconds < 10 ? ("0" + timespan2.Seconds.ToString()) : timespan2.Seconds.ToString());
        }

        // Last, the label text is set from isCountDownTimeOver alone on every tick, so it follows
        // GetSuppressCountDownCallback and the end-countdown check above.
        if (trainingWnd.isCountDownTimeOver)
        {
            if (trainingWnd.countingDownLabel != null && trainingWnd.countingDownLabel.text != "结束倒计时")
            {
                trainingWnd.countingDownLabel.text = "结束倒计时";
            }
        }
        if (!trainingWnd.isCountDownTimeOver)
        {
            if (trainingWnd.countingDownLabel != null && trainingWnd.countingDownLabel.text != "开启倒计时")
            {
                trainingWnd.countingDownLabel.text = "开启倒计时";
            }
        }
    }

    /// <summary>
    /// End of the post-fight animation chain started in OnBattleEnd; checks whether the board is
    /// cleared.
    /// </summary>
    void OnBattleEndTweenFinish()
    {
        CheckBreakArrayFinished();
    }
    /// <summary>
    /// Handles every battle end and branches on BattleMgr.ToggleID. Here -1 is set by the sword
    /// rush clicks and -3 by OnLineUpItemFightBtnClick; -2 goes with slaveBattleType, -4 with the
    /// residue tips and -5 with the dragon vein reward text. Win and loss each show their own tip
    /// or animation for each id.
    /// </summary>
    public void OnBattleEnd()
    {
       
        if (BattleMgr.GetIns().IsBattleWin)
        {
            if (BattleMgr.GetIns().ToggleID == -1)
            {
                lunJianLineUPQiang = false;
                // The award window opens only when the sword fight gave silver.
                if (Manager<SwordfightMgr>.GetIns().obtainSilver > 0)
                {//有胜利奖励
                    Invoke("OpenReceiveAward", 0.3f);
                }
            }
            if (BattleMgr.GetIns().ToggleID == -2)
            {
                if (slaveBattleType == SlaveBattleType.Catch)
                {
                    GameTools.ShowTips(201310);
                }
                else if (slaveBattleType == SlaveBattleType.Resist)
                {
                    GameTools.ShowTips(201015);
                }
                slaveBattleType = SlaveBattleType.None;

            }
            if (BattleMgr.GetIns().ToggleID == -3)
            {
                // A won fight on a block other than type 1 or 2 runs a timed chain from this
                // moment: MoveBlock at 0.2 s, the guard reward at 0.73 s, the box check at 2.44 s
                // and the completion check at 4.0 s. A type 4 block shows no guard reward and uses
                // shorter steps at 1.33 s and 2.8 s.
                if (curBlockType != 1 && curBlockType != 2)
                {
                    trainingWnd.breakArrayCollider.enabled = true;
                    trainingWnd.isSkipBtnClicked = false;
                    BattleMgr.GetIns().CanSkip = false;

                    iTween.ShakePosition(this.gameObject, iTween.Hash("z", 0, "time", 0, "delay", .2, "oncomplete", "MoveBlock", "oncompletetarget", this.gameObject, "oncompleteparams", curBlock));
                    UILabel blockType = getBlockType(curBlock);
                    // The label's first character is the block type; for '4,12' it is 4.
                    if (int.Parse(blockType.text.Substring(0, 1)) != 4)
                    {
                        iTween.MoveTo(this.gameObject, iTween.Hash("z", transform.position.z, "time", 0, "delay", 0.73, "oncomplete", "DisplayGuardReward", "oncompletetarget", this.gameObject, "oncompleteparams", curBlockType));
                        iTween.ShakePosition(trainingLGPanel, iTween.Hash("z", 0, "time", 0
                            , "delay", 2.44, "oncomplete", "CheckBoxOnGround", "oncompletetarget", this.gameObject));
                        iTween.ShakePosition(trainingSMPanel, iTween.Hash("z", 0, "time", 0
                            , "delay", 4.0, "oncomplete", "OnBattleEndTweenFinish", "oncompletetarget", this.gameObject));
                    }
                    else
                    {
                        iTween.ShakePosition(trainingLGPanel, iTween.Hash("z", 0, "time", 0
                            , "delay", 1.33, "oncomplete", "CheckBoxOnGround", "oncompletetarget", this.gameObject));

                        iTween.ShakePosition(trainingSMPanel, iTween.Hash("z", 0, "time", 0
                             , "delay", 2.8, "oncomplete", "OnBattleEndTweenFinish", "oncompletetarget", this.gameObject));
                    }
                }

            }
            if (BattleMgr.GetIns().ToggleID == -4)
            {
                GDebug.Log5("addResidue::"+trainingWnd.addResidue);
                // addResidue is set by updateResidue when a chip arrived without a compose click;
                // it is consumed here so the tip shows only once.
                if (trainingWnd.addResidue)//说明残片页面加入其他残片显示
                {
                    trainingWnd.addResidue = false;
                    GameTools.ShowTips(201308);
                    BattleMgr.GetIns().CanSkip = false;
                }
                else
                {
                    GameTools.ShowTips(201108);
                }
            }
            if (BattleMgr.GetIns().ToggleID == -5)
            {
                GameTools.ShowTips(201367,Manager<DragonVeinMgr>.GetIns().GetOccupyRewardToString());
            }
        }
        else
        {
            if (BattleMgr.GetIns().ToggleID == -1)
            {
                GameTools.ShowTips("英雄报仇十年不晚，磨练一番再来吧！");
            }
            if (BattleMgr.GetIns().ToggleID == -2)
            {
                if (slaveBattleType == SlaveBattleType.Catch)
                {
                    GameTools.ShowTips(201311);
                }
                else if (slaveBattleType == SlaveBattleType.Resist)
                {
                    GameTools.ShowTips(201016);
                }
                slaveBattleType = SlaveBattleType.None;
            }
            if (BattleMgr.GetIns().ToggleID == -3)
            {
                // A lost break-array fight shows a tip only when it ended through the skip button,
                // and that flag is then cleared.
                if (trainingWnd.isSkipBtnClicked) //手动点击“跳过战斗”按钮时
                {
                    GameTools.ShowTips(201377);
                    trainingWnd.isSkipBtnClicked = false;
                    BattleMgr.GetIns().CanSkip = false;
                }
            }
            if (BattleMgr.GetIns().ToggleID == -4)
            {
                GameTools.ShowTips(201309);
            }
            if (BattleMgr.GetIns().ToggleID == -5)
            {
                GameTools.ShowTips(201368,Manager<DragonVeinMgr>.GetIns().GetOccupyRewardToString());
            }
        }
    }
    /// <summary>
    /// After the try count changes, the sword panel is destroyed and rebuilt with clipping off,
    /// then clipped again after 0.4 s.
    /// </summary>
    public void getUpdateSwordInfo()
    {
        if (trainingWnd.trainingLunJianLg != null && trainingWnd.trainingLunJiangTable != null)
        {
            GameTools.DestroyChildren(trainingWnd.trainingLunJiangTable.transform);
            NGUITools.Destroy(trainingWnd.trainingLunJianLg);
            trainingWnd.trainingLunJianLg = null;
            trainingWnd.isLunJianClipping = false;
            Invoke("DelayResetSwordClipping", 0.4f);
            trainingWnd.ShowLunJianPanel();
        }
    }
    public void getLunJianInfo()
    {
        trainingWnd.ClearLunJianPanelList();
        trainingWnd.ShowLunJianPanel();
    }
    public void getSwordFightInfo()
    {
    }
    /// <summary>
    /// Both branches build the same gold dialog. With lunJianLineUPQiang set by the grab button,
    /// the text also shows the missing count in red and OK goes to OnLeftNumOkBtnClick; otherwise
    /// OK goes to OnFreeNumOkBtnClick. The flag is cleared on use.
    /// </summary>
    public void getExtraSwordTimesINfo()
    {
        Int32 ExtraCount = Manager<SwordfightMgr>.GetIns().dispExtraCount;
        Int32 ExtraGold = Manager<SwordfightMgr>.GetIns().dispExtraGold;
        if (lunJianLineUPQiang)
        {
            lunJianLineUPQiang = false;
            DialogWnd win = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (win == null)
                return;
            NGUITools.SetActive(win.lblTitle.gameObject, false);
            win.SetTitle("提醒");
            win.lblTitle.gameObject.SetActive(true);
            win.objGold.gameObject.SetActive(true);
            win.objGold.transform.localPosition = new Vector3(-129.0f, 33.0f, 0.0f);
            win.objGold.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
            string text = BaseData.GetInst().GetTips(201083, GameTools.GetColorTextByGold(ExtraGold, true), "[FF0000]" + ExtraCount + "[-]");
            win.SetTxt(text);
            win.lblContent.transform.localScale = new Vector3(30, 30, 1);
            win.lblContent.transform.localPosition = new Vector3(0, 20, win.lblContent.transform.localPosition.z);
            win.SetOKBtnClickDelegate(this.gameObject, "OnLeftNumOkBtnClick");
        }
        else
        {
            DialogWnd win = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (win == null)
                return;
            NGUITools.SetActive(win.lblTitle.gameObject, false);
            win.SetTitle("提醒");
            win.lblTitle.gameObject.SetActive(true);
            win.objGold.gameObject.SetActive(true);
            win.objGold.transform.localPosition = new Vector3(-129.0f, 33.0f, 0.0f);
            win.objGold.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
            string text = BaseData.GetInst().GetTips(201117, GameTools.GetColorTextByGold(ExtraGold, true));
            win.SetTxt(text);
            win.lblContent.transform.localScale = new Vector3(30, 30, 1);
            win.lblContent.transform.localPosition = new Vector3(0, 20, win.lblContent.transform.localPosition.z);
            win.SetOKBtnClickDelegate(this.gameObject, "OnFreeNumOkBtnClick");
        }
    }
    /// <summary>
    /// Opens recharge when gold is below the displayed extra price; otherwise sends the sword get
    /// request.
    /// </summary>
    public void OnFreeNumOkBtnClick()
    {
        if (PlayerInfo.GetIns().gold < Manager<SwordfightMgr>.GetIns().dispExtraGold)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            SessionMgr.Instance().SendSwordFightingGet();
        }
    }
    /// <summary>
    /// With enough gold, closes the dialog, rushes the row OnClickQiangBtn saved in lunJianIndex
    /// and opens the battle loader with ToggleID -1, so OnBattleEnd treats it as a sword fight.
    /// </summary>
    public void OnLeftNumOkBtnClick()
    {
        if (PlayerInfo.GetIns().gold < Manager<SwordfightMgr>.GetIns().dispExtraGold)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
            SessionMgr.Instance().SendSwordFightingRush(lunJianIndex);
            BattleMgr.GetIns().ToggleID = -1;
            WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        }
    }
    public void getLunJianLineUpinfo()
    {
       WndMgr.Instance().ShowWnd(WndID.WND_ID_OtherSideLineUp); 
    }

    /// <summary>
    /// The tip shows getGlod, the silver remembered from the clicked row; receiveObtainGold only
    /// picks which tip.
    /// </summary>
    public void getSwordGetMoneyInfo()
    {

        if (Manager<SwordfightMgr>.GetIns().receiveObtainGold > 0)
        {
            GameTools.ShowTips(201120, getGlod.ToString());
        }
        else
        {
            GameTools.ShowTips(201085, getGlod.ToString());
        }
    }

    public void onClickLunJianHelpBtn()
    {

        IDictionary promptData = BaseData.GetInst().GetPromptData(205003);
        string helpString = promptData["des"].ToString();
        HelpDialogWnd.Show("帮助", helpString);
    }

    public void onClickHelpBtn()
    {
        IDictionary promptData = BaseData.GetInst().GetPromptData(205005);
        string helpString = promptData["des"].ToString();
        HelpDialogWnd.Show("帮助", helpString);
    }



    /// <summary>
    /// Marks that the boss fighting window was entered by this button, then opens it and asks to
    /// enter the battlefield.
    /// </summary>
    public void onThroughBtn()
    {
        throughtBtnDown = true;
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BOSS_FIGHTING);

        SessionMgr.Instance().SendEnterBattleField();


    }
    /// <summary>
    /// 点击道具显示详细
    /// </summary>
    public void OnGoodsClick()
    {
        // The clicked object's UIData holds the id as a string. A skill id is mapped to its item
        // id only to read cType, and each info window still gets the original id. cType picks the
        // window: follower, the four equipment types, skill, or the plain prop window for anything
        // else.
        GameObject Target = UICamera.currentTouch.current;
        string itemId = (string)Target.transform.GetComponent<UIData>().Data;
        int id = int.Parse(itemId);
        if (BaseData.GetInst().GetPropType(id) == PropType.Skill)
        {
            IDictionary skill = BaseData.GetInst().GetMixData(id);
            id = int.Parse(skill["itemid"].ToString());
        }
        IDictionary hash = BaseData.GetInst().GetPropData(id);
        int itemType = 0;
        int.TryParse(hash["cType"].ToString(), out itemType);
        switch ((PropType)(uint)itemType)
        {
            case PropType.Follower:
                FollowerInfoWnd followerInfoCtrl = (FollowerInfoWnd)WndMgr.Instance()
                    .ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (followerInfoCtrl == null)
                    return;
                followerInfoCtrl.ShowInfo(
                    int.Parse(itemId),
                    false,
                    -1,
                    FollowerInfoWnd.BtnShowType.CloseOnly
                );
                break;
            case PropType.Weapon:
            case PropType.Clothes:
            case PropType.Belt:
            case PropType.Decoration:
                EquipInfoWnd equipInfoCtrl = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (equipInfoCtrl == null)
                    return;
                equipInfoCtrl.ShowInfo(
                    int.Parse(itemId),
                    -1,
                    EquipInfoWnd.BtnShowType.CloseOnly
                );

                break;
            case PropType.Skill:
                SkillInfoWnd skillInfoCtrl = (SkillInfoWnd)WndMgr.Instance()
                    .ShowWnd(WndID.WND_ID_SKILLINFO);
                if (skillInfoCtrl == null)
                    return;
                skillInfoCtrl.ShowInfo(
                    -1,
                    int.Parse(itemId),
                    -1,
                    SkillInfoWnd.BtnShowType.CloseOnly,
                    false,
                    null
                );
                break;
            default:
                PropInfoWnd infoCtrl = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (infoCtrl == null)
                    return;
                infoCtrl.SetProp(int.Parse(itemId), -1);
                break;
        }


    }
    public void OnClickLastFight()
    {
        SessionMgr.Instance().SendBossCase();
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LastBOSS_FIGHTING);

    }
    /// <summary>
    /// The three boss list handlers differ only in which list flag they set: each sets one and
    /// clears the other two, then shows the boss whose int id sits in the clicked object's UIData.
    /// </summary>
    public void OnBossListClick1()
    {
        trainingWnd.isNotHitBossDown = true;
        trainingWnd.isFightBossDown = false;
        trainingWnd.isHaveHitBossDown = false;
        GameObject Target = UICamera.currentTouch.current;
        int id = (int)Target.transform.GetComponent<UIData>().Data;
        trainingWnd.SetBossInfo(id);
    }
    public void OnBossListClick2()
    {
        trainingWnd.isHaveHitBossDown = true;
        trainingWnd.isFightBossDown = false;
        trainingWnd.isNotHitBossDown = false;
        GameObject Target = UICamera.currentTouch.current;
        int id = (int)Target.transform.GetComponent<UIData>().Data;
        trainingWnd.SetBossInfo(id);
    }
    public void OnBossListClick3()
    {
        trainingWnd.isFightBossDown = true;
        trainingWnd.isNotHitBossDown = false;
        trainingWnd.isHaveHitBossDown = false;
        GameObject Target = UICamera.currentTouch.current;
        int id = (int)Target.transform.GetComponent<UIData>().Data;
        trainingWnd.SetBossInfo(id);
    }
    /// <summary>
    /// Row buttons read the PlayerInfo from the parent's UIData. The index here is a local, so the
    /// static lunJianIndex stays unchanged; the addition is stored for the view window.
    /// </summary>
    void OnClickLookBtn()
    {
        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.GetComponent<UIData>();
        PlayerInfo playerInfo = (PlayerInfo)data.Data;

        uint lunJianIndex = (uint)trainingWnd.GetLunJianIndexByData(playerInfo);
        SessionMgr.Instance().SendSwordInfoView(lunJianIndex);
        lunJianAddition = playerInfo.addition;//点击查看后的战斗力具体值更新


    }
    public void getLunJianLooKInfo()
    {
        LunJiangLookDialogWnd wnd = (LunJiangLookDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LunJiangLookDialogWnd);
        if (wnd == null)
            return;
        wnd.ShowLunJianLookPanel();
    }

    void ShowLunJianHelp()
    {
        Debug.Log("show Help");
    }
    /// <summary>
    /// Counter-attack rushes the row at once, without the try-count check of OnClickQiangBtn, and
    /// marks the fight as a sword fight with ToggleID -1.
    /// </summary>
    void OnClickFanJiBtn()
    {
        lunJianFanJiDown = true;
        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.GetComponent<UIData>();
        PlayerInfo playerInfo = (PlayerInfo)data.Data;
        uint lunJianIndex = (uint)trainingWnd.GetLunJianIndexByData(playerInfo);

        SessionMgr.Instance().SendSwordFightingRush(lunJianIndex);

        BattleMgr.GetIns().ToggleID = -1;

        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
    }

    /// <summary>
    /// Collecting with zero silver shows a tip. With tries left the get request is sent and the
    /// row's silver is zeroed locally at once; with no tries left SendSwordInfoView is sent
    /// instead.
    /// </summary>
    void OnClickLingQuBtn()
    {

        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.GetComponent<UIData>();
        PlayerInfo playerInfo = (PlayerInfo)data.Data;
        getGlod = playerInfo.silver;
        if (playerInfo.silver == 0)
        {
            GameTools.ShowTips(201264);
        }
        else
        {
            if (Manager<SwordfightMgr>.GetIns().FightCount > 0)
            {
                SessionMgr.Instance().SendSwordFightingGet();
                playerInfo.silver = 0;
            }
            else
            {
                SessionMgr.Instance().SendSwordInfoView();
            }
        }
    }
    /// <summary>
    /// Grab stores the row index in the static lunJianIndex and sets lunJianLineUPQiang for
    /// getExtraSwordTimesINfo and OnLeftNumOkBtnClick; with tries left it rushes at once as a sword
    /// fight.
    /// </summary>
    void OnClickQiangBtn()
    {
        lunJianLineUPQiang = true;
        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.GetComponent<UIData>();
        PlayerInfo playerInfo = (PlayerInfo)data.Data;
        lunJianIndex = (uint)trainingWnd.GetLunJianIndexByData(playerInfo);
        if (Manager<SwordfightMgr>.GetIns().FightCount > 0)
        {
            SessionMgr.Instance().SendSwordFightingRush(lunJianIndex);

            BattleMgr.GetIns().ToggleID = -1;

            WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        }
        else
        {
            SessionMgr.Instance().SendSwordInfoView();
        }
    }
    /// <summary>
    /// Sets lunJianLineUpDown and requests the row's lineup by its index; the index is a local, as
    /// in OnClickLookBtn.
    /// </summary>
    void OnClickZhenRongBtn()
    {
        lunJianLineUpDown = true;
        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.GetComponent<UIData>();
        PlayerInfo playerInfo = (PlayerInfo)data.Data;
        uint lunJianIndex = (uint)trainingWnd.GetLunJianIndexByData(playerInfo);
        SessionMgr.Instance().SendSwordFightingView(lunJianIndex);
    }
    #region 残片的刷新回调加载进度条
    /// <summary>
    /// 残片列表回调
    /// </summary>
    public void GetResidueInfo()
    {
        // Reply to the residue chapter request: draws the panel, resets its clipping after 0.4 s
        // and switches the tab animation.
        trainingWnd.ShowResiduePanel();
        Invoke("DelayResetResidueClipping", 0.4f);
        trainingWnd.AnimationControl(TrainingWnd.ItemType.Residue);
    }
    #region 合
    public void OnNoComposeClick()
    {
        GameTools.ShowTips("通告首领，所需碎片不足，无法合成成功");
    }
    /// <summary>
    /// 点击技能碎片合并
    /// </summary>
    public void OnComposeClick()
    {
        resdiueComposeBtnDown = true;//回调页面标记
        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.GetComponent<UIData>();
        SkillChipVo skillChip = (SkillChipVo)data.Data;
		_lastClickSuiPianItem = Target.transform.parent;
        // The compose passes locally only if every material of the chip's skill is among the owned
        // residue ids; owned {a, b} with materials {a, b} passes, while {a, c} stops at c. On a
        // pass it sends the transform request and sets isAddSkillOnResidue so the skill window
        // opens after the effect.
        ArrayList list = new ArrayList();
        for (int i = 0; i < skillChip.residues.Count; i++)
        {
            list.Add(skillChip.residues[i].resId);
        }
        List<SkillChipMaterialVo> data1 = Manager<SkillChipMgr>.GetIns().Material(skillChip.skillresid);
        for (int j = 0; j < data1.Count; j++)
        {
            if (list.Contains(data1[j].resId) == true)
            {
                canCompound = true;
            }
            else
            {
                canCompound = false;
                break;
            }
        }
        if (canCompound == true)
        {

            SessionMgr.Instance().SendResidueChapterTransform((uint)skillChip.skillresid);
            isAddSkillOnResidue = true;

        }
        else
        {
            OnNoComposeClick();
        }
    }

    /// <summary>
    /// 合成后更新列表
    /// </summary>
    public void getChapterTransform()
    {
        // Starts the effect chain: playHeChengSuiPian after 0.5 s, then stopHeChengSuiPian, which
        // refreshes the list and opens the skill window.
        Debug.Log("--------------------------------------------------playHeChengSuiPian");
		//因为添加列表需要分析数据，需要延时添加
        this.Invoke("playHeChengSuiPian", 0.5f);
    }

    /// <summary>
    /// Plays the text effect and moves the highlight under the clicked item at local x -200. If
    /// either effect played, cleanup runs after 1 s; otherwise it runs at once.
    /// </summary>
    void playHeChengSuiPian()
    {
		//1、播放合成技能文字动画
		ParticleSystem suipianheChengText = getSuiPianDongHuaText();
		if (suipianheChengText != null)
		{
			suipianheChengText.gameObject.SetActive(true);
			suipianheChengText.Play();
			_playSuiPianDongHua = true;
		}
		
		//2、播放合成技能背景图高亮动画
		ParticleSystem suipianheChengLiangDian = getSuiPianDongHuaLiangDian();
		if (suipianheChengLiangDian != null && _lastClickSuiPianItem != null)
		{
			//添加粒子系统位置坐标为当前点击的 item 坐标
			suipianheChengLiangDian.transform.parent = _lastClickSuiPianItem;
			suipianheChengLiangDian.transform.localPosition = new Vector3(-200, 0, suipianheChengLiangDian.transform.localPosition.z);
			
			suipianheChengLiangDian.gameObject.SetActive(true);
			suipianheChengLiangDian.Play();
			_playSuiPianDongHua = true;
		}
		
		//3、所有动画结束后，设置数据
		if(_playSuiPianDongHua == true)
		{
			//4、延时添加技能并打开技能酒窖界面
			Invoke("stopHeChengSuiPian",1.0f);
		}
		else
		{
			stopHeChengSuiPian();
		}
		
    }
    
    /// <summary>
    /// Stops and hides both effects and detaches the highlight from the item, then refreshes the
    /// residue list and opens the skill window for _lastAddSkillId.
    /// </summary>
    void stopHeChengSuiPian()
    {
		//1、停止合成技能文字动画
		ParticleSystem suipianheChengText = getSuiPianDongHuaText();
		if (suipianheChengText != null)
		{
			suipianheChengText.Stop();
			suipianheChengText.gameObject.SetActive(false);
		}
		
		//2、停止合成技能背景图高亮动画
		ParticleSystem suipianheChengLiangDian = getSuiPianDongHuaLiangDian();
		if (suipianheChengLiangDian != null)
		{
			suipianheChengLiangDian.Stop();
			suipianheChengLiangDian.transform.parent = null;
			suipianheChengLiangDian.gameObject.SetActive(false);
		}
		
        updateResidue(_lastAddSkillId);

        showSkillInfo(_lastAddSkillId);
		
		_playSuiPianDongHua = false;
    }
    
    /// <summary>
    /// Opens the skill window only for a compose started by the compose button; the flag is cleared
    /// first, so one compose opens the window once.
    /// </summary>
    private void showSkillInfo(int instId)
    {
        //不是我手动点击闪合成后不在添加技能
        if (isAddSkillOnResidue == false)
        {
            return;
        }
        isAddSkillOnResidue = false;//清空标记，等待下一次设置true

        addSkill = true; //在保证了返回奖励信息后，添加技能
        if (addSkill)
        {

            addSkill = false;
            SkillInfoWnd skillInfoCtrl = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);

            if (skillInfoCtrl == null)
                return;
            skillInfoCtrl.ShowInfo(
            instId,
            Manager<SkillMgr>.GetIns().GetSkill(instId).resId,
                -2,
            SkillInfoWnd.BtnShowType.UnderstandAndClose,
            false,null);
        }
    }
    /// <summary>
    /// 点击碎片区显示残片战斗界面
    /// </summary>
    public void OnResidueImgClick()
    {
        resdiueComposeBtnDown = false;//回调页面标记
        GameObject Target = UICamera.currentTouch.current;
        // Data is a string whose first five digits are the item id and whose sixth digit is the
        // skill row; '100012' gives item 10001, row 2 and skillY 116 + 232 * 2 = 580. The id is
        // saved under ResidueID, and the fight info is requested only when no players list is held
        // yet.
        string id = (string)Target.transform.parent.GetComponent<UIData>().Data;

        int itemId = int.Parse(id.Substring(0, 5));
        trainingWnd.skillidx = int.Parse(id.Substring(5, 1));
        trainingWnd.skillY = 116 + 232 * trainingWnd.skillidx;
        PlayerPrefs.SetInt("ResidueID", itemId);
        if (Manager<SkillChipMgr>.GetIns().GetSkillChipPlayerslist() == null || Manager<SkillChipMgr>.GetIns().GetSkillChipPlayerslist().Count == 0)
        {
            SessionMgr.Instance().SendGetChapterFightInfo(itemId);
            ResidueFightWnd win = (ResidueFightWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_ResidueFight);

        }
        else
        {
            ResidueFightWnd win = (ResidueFightWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_ResidueFight);
            if (win == null)
                return;
            win.ShowResidueFightPanel();
        }

    }
    /// <summary>
    /// 点击技能拼图光框出切片显示详情
    /// </summary>
    public void OnResidueImgClick2()
    {
        // Same id layout as OnResidueImgClick; an id of 0 opens nothing.
        GameObject Target = UICamera.currentTouch.current;
        string id = (string)Target.transform.parent.GetComponent<UIData>().Data;
        int itemId = int.Parse(id.Substring(0, 5));
        if (itemId != 0)
        {

            PropInfoWnd win = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
            if (win == null)
                return;
            win.SetProp(itemId, -1);
        }
    }
    /// <summary>
    /// Closes the battle loader for the listed codes, and for 201172 also releases the showing flag
    /// and shows a tip. Every error clears isAddSkillOnResidue, so a failed compose does not open
    /// the skill window later.
    /// </summary>
    public void ResidueError(int ErrNwes)
    {
        if (ErrNwes == 201223)
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
        }
        else if (ErrNwes == 201241)
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
            TipsWnd wnd = (TipsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TIPS);

        }
        else if (ErrNwes == 201172)
        {
            WndMgr.Instance().SetShowing(false);
            WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
            GameTools.ShowTips(201023);
        }
        isAddSkillOnResidue = false;
    }
    #endregion
    public void UpdateResidue(int resid)
    {
        updateResidue(resid);
    }
	//stopHeChengSuiPian 这里已经设置过一次 updateResidue 方法，所以参数需要传入 合成技能的id
    private void updateResidue(int resid)
    {
        // Redraws the residue list only while the panel is active. A chip that arrives without a
        // compose click sets addResidue, which OnBattleEnd turns into a tip; compose sets
        // resdiueComposeBtnDown and the image click clears it.
        if (NGUITools.GetActive(trainingWnd.trainingResidueLg))
        {
            GDebug.Log5("UpdateResidue");//如果当前是还在残片界面，为了防止我手动点而残片未刷新出来进行的刷新
            if (!resdiueComposeBtnDown)//只显示初次到来的残片
            {
                trainingWnd.addResidue = true;//有个新添加的残片要显示
            }
            trainingWnd.ClearResiduePanelList();
            trainingWnd.ShowResiduePanel();
        }
    }

	//添加好以上数据后会马上发布一个 10600 的消息
	//当残片（“残片类型残片”）数量不足时，合成后还包含“残片类型残片”也添加到消息
	//由于上面的添加方法是 “合成技能” ，所以保存消息传递出去的 "技能Id" ，这里接收。
	public void AddSkillInfo(int instId)
    {
        // Only stores the id; stopHeChengSuiPian reads it when the compose effect ends.
        _lastAddSkillId = instId;
    }
    /// <summary>
    /// Rebuilds the whole residue list after a chip is removed.
    /// </summary>
    public void DeleteResidueInfo(int skillID)
    {
        trainingWnd.ClearResiduePanelList();
        trainingWnd.ShowResiduePanel();
    }
    /// <summary>
    /// SkillInfoWnd中设置技能信息
    /// </summary>
    public void OnHighBtnFrameClick()
    {
        // The chip data sits on the clicked frame's grandparent; its prop entry gives the skill
        // item id for a close-only skill window.
        GameObject Target = UICamera.currentTouch.current;
        UIData data = Target.transform.parent.parent.GetComponent<UIData>();
        SkillChipVo skillChip = (SkillChipVo)data.Data;
        IDictionary hashtable = BaseData.GetInst().GetPropData(skillChip.skillresid);
        int skillId = int.Parse(hashtable["itemid"].ToString());
        SkillInfoWnd skillInfoCtrl = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
        if (skillInfoCtrl == null)
            return;
        skillInfoCtrl.ShowInfo(0, skillId, -1, SkillInfoWnd.BtnShowType.CloseOnly,false,null);
    }
    #endregion
    #region 破阵方法
    /// <summary>
    /// Returns the label on the block's blockType child, or null with a log when the child is
    /// missing; callers that parse it without a check need the child to exist.
    /// </summary>
    UILabel getBlockType(GameObject curBlock)
    {
        Transform curTrans = curBlock.transform.FindChild("blockType");
        if (curTrans == null)
        {
            GDebug.Log5(" TrainingEvent -> OnBlockItemClick() 获取 blockType 物体为空 !!!，curBlock.name = " + curBlock.name);
            return null;
        }

        return curTrans.GetComponent<UILabel>();
    }

    #region 1、刷新
    /// <summary>
    /// 方块点击事件
    /// </summary>
    void OnBlockItemClick()
    {

        curBlock = UICamera.currentTouch.current;   //获取当前点击对象

        //上面获取当前点击对象是独立的，注意下面获取blockType子节点(单独写了获取物体的方法)
        UILabel type = getBlockType(curBlock);
        if (type != null)
        {
            // The label reads 'type,listIndex'; '3,12' gives curBlockType 3 and curBlockListIndex
            // 12, which ShowLineUp uses to show that block's lineup.
            int indexIndex = type.text.IndexOf(",");
            curBlockType = int.Parse(type.text.Substring(0, indexIndex));
            curBlockListIndex = int.Parse(type.text.Substring(indexIndex + 1, type.text.Length - indexIndex - 1));
            GDebug.Log5("curBlockType = " + curBlockType);
            GDebug.Log5("curBlockListIndex = " + curBlockListIndex);

            trainingWnd.ShowLineUp(curBlockType, curBlockListIndex);

        }
        else
        {
            GDebug.Log5(" blockType 找不到 !!! ");
        }
    }

    /// <summary>
    /// 刷新对手( 元宝支付 ) 回调函数
    /// </summary>
    void OnRefreshBtnClick()
    {
        // Free refreshes are counted down in the label only while challenge tries remain, and when
        // the last free one is used the free label gives way to a price of 10. With none free, 10
        // gold is required, else recharge opens. Example: free 1 and remaining 3 give free 0,
        // price 10 shown, and the refresh runs.
        int time = int.Parse(trainingWnd.freeTimes.text);

        //当有免费次数时
        if (time > 0)
        {
            //如果还有破阵次数时
            if (int.Parse(trainingWnd.remainingTimes.text) > 0)
            {
                time -= 1;
                trainingWnd.freeTimes.text = time.ToString();
            }

            //刷新到最后一个免费时
            if (time == 0)
            {
                GameObject freeTimesParentObj = trainingWnd.freeTimes.transform.parent.gameObject;
                GameObject payPriceParentObj = trainingWnd.payPrice.transform.parent.gameObject;

                freeTimesParentObj.SetActive(false);
                payPriceParentObj.SetActive(true);
                UILabel payPriceLabel = GameTools.GetComponent<UILabel>("payPrice", trainingWnd.trainingBreakArrayLG);
                payPriceLabel.text = "10";
            }

            RefreshActions();
        }
        else
        {
            if (PlayerInfo.GetIns().gold >= 10)
            {
                RefreshActions();
            }
            else
            {
                RechargeDialogWnd win = (RechargeDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                if (win == null)
                    return;
            }
        }
    }

    /// <summary>
    /// 刷新事件包括 ： 
    /// 加一个覆盖层，防止用户在期间点击方块；
    /// 执行抖动动画
    /// 请求服务器，刷新并显示
    /// </summary>
    void RefreshActions()
    {
        // With no tries left only tip 201306 shows; no mask or animation is started.
        if (int.Parse(trainingWnd.remainingTimes.text) > 0)
        {
            //1、创建透明物体，覆盖到主场景
            breakArrayMask = NGUITools.AddChild(this.gameObject, PrefabMgr.Instance().GetPrefab("4_BreakArrayMask"));
            breakArrayMask.transform.localPosition = new Vector3(0, 0, -80);
            breakArrayMask.layer = 0;
            GameTools.GetComponent<UIButtonMessage>("Btn_RefreshOpponent", trainingWnd.trainingBreakArrayLG).enabled = false;

            //2、播放方块的抖动动画

            float delayTime = 0;
            for (int i = 0; i < trainingWnd.transforms.Length; i++)
            {
                if (trainingWnd.transforms[i] != null)
                {
                    // Each shaken block's own type decides the effect played for it.
                    UILabel blockType = getBlockType(trainingWnd.transforms[i].gameObject);
                    int type = int.Parse(blockType.text.Substring(0, 1));
                    // Blocks shake one after another, 0.05 s apart from 0.1 s; slot 10 fires at
                    // 0.6 s. delayTime ends as the value of the last filled slot.
                    delayTime = 0.05f * i + 0.1f;
                    object[] param = new object[] { trainingWnd.transforms[i].gameObject, type };
                    iTween.ShakePosition(trainingWnd.transforms[i].gameObject, iTween.Hash("z", 0, "time", 0, "delay", delayTime, "oncomplete", "PlayFXAndDestroy", "oncompletetarget", this.gameObject, "oncompleteparams", param));
                }
            }

            //3、延时发送刷新请求，将通过服务器的时间作为全过程的时间
            LeanTween.delayedCall(this.gameObject, delayTime - 1f, "SendQuestAndPlaceBlocks");
        }
        else
        {
            GameTools.ShowTips(201306);
        }
    }

    /// <summary>
    /// Plays the block's effect for the type passed from RefreshActions, then destroys the block.
    /// </summary>
    void PlayFXAndDestroy(object[] param)
    {
        GameObject destroyObj = (GameObject)param[0];
        int type = (int)param[1];

        trainingWnd.PlayFX(destroyObj, type);
        if (destroyObj != null)
        {
            Destroy(destroyObj);
        }
    }

    /// <summary>
    /// Re-enables the refresh button and fades the overlay over 0.5 s; Des destroys it 0.6 s later.
    /// The reference is cleared at once, so a new refresh can create another overlay.
    /// </summary>
    void SetRefreshBtnActive(GameObject obj)
    {
        UIButtonMessage misc = obj.GetComponent<UIButtonMessage>();
        if (misc != null)
        {
            misc.enabled = true;
        }
        else
        {
            GDebug.Log5("刷新按钮的 UIButtonMessage 没找到 !!! ");
        }

        if (breakArrayMask != null)
        {
            TweenAlpha.Begin(breakArrayMask, 0.5f, 0f);
            iTween.PunchPosition(breakArrayMask, iTween.Hash("z", 0, "time", 0, "delay", 0.6, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", breakArrayMask));
            breakArrayMask = null;
        }
    }

    /// <summary>
    /// Clears the stored lineups before the refresh request, so that GetBreakArrayRefresh rebuilds
    /// from the reply alone.
    /// </summary>
    void SendQuestAndPlaceBlocks()
    {
        //清空上一场破阵保存的内容
        Manager<DestroysMgr>.GetIns().lineUplist.Clear();

        SessionMgr.Instance().SendBrokenArrayRefresh();
    }


    /// <summary>
    /// Drops the blocks and removes the waiting effect if there is one.
    /// </summary>
    void DropBlocks()
    {
        trainingWnd.DropFromAbove();

        if (waitFX != null)
        {
            Destroy(waitFX);
        }
    }
    #endregion

    /// <summary>
    /// 阵容信息框内部的 （关闭按钮）响应函数
    /// </summary>
    void onLineUpItemClose()
    {
        // Hides the lineup box and empties its small table. A reward label shifted by
        // RewardPosOffset is moved back, so the offset is applied once per showing.
        trainingWnd.lineUpItem.SetActive(false);
        DesLineUpSMItem();
        if (trainingWnd.isRewardPosChanged == true)//像经验这种奖品的位置上一次被改变了，需要归位
        {
            GameObject rewardLabel = GameTools.GetGameObject("rewardLabel", trainingWnd.lineUpItem);
            GameObject rewardDes = GameTools.GetGameObject("rewardDes", trainingWnd.lineUpItem);
            rewardLabel.transform.localPosition -= trainingWnd.RewardPosOffset;
            rewardDes.transform.localPosition -= trainingWnd.RewardPosOffset;
            trainingWnd.isRewardPosChanged = false;
        }
    }
    /// <summary>
    /// 阵容信息框内部的 （关闭按钮）响应函数
    /// </summary>
    void OnLineUpItemCloseBtnClick()
    {
        // Plays the closing animation and hides the box once its 0.5 s have passed.
        PopWndHelper.WndCloseAnimation_BottomOut(GameTools.GetGameObject("StretchAnchor_BreakArray", trainingWnd.lineUpItem), trainingWnd.lineUpItemMask);
        Invoke("onLineUpItemClose", 0.5f);
    }

    /// <summary>
    /// Removes the clicked block after a fight or destroy, with its type read from curBlock's
    /// label. Type 4 explodes: its effect plays, ExplodeAround plays effects on the neighbours at
    /// 0.05 s, DestroyAround removes them at 0.6 s and the collider goes off at 1.1 s. Other types
    /// are destroyed, rearranged and given their effect, with the collider off at 0.5 s.
    /// </summary>
    void MoveBlock(GameObject curClickBlock)
    {
        UILabel blockType = getBlockType(curBlock);
        if (blockType == null)
        {
            GDebug.Log1(" curClickBlock 里 blockType 子物体的 UILabel 组件没找到 !!! ");
            return;
        }

        trainingWnd.breakArrayCollider.enabled = true;
        int type = int.Parse(blockType.text.Substring(0, 1));
        if (type == 4)
        {//爆炸
            trainingWnd.PlayFX(curClickBlock, 4);
            iTween.PunchPosition(curClickBlock, iTween.Hash("z", 0, "time", 0, "delay", .05, "oncomplete", "ExplodeAround", "oncompletetarget", this.gameObject, "oncompleteparams", curClickBlock));
            iTween.ShakeRotation(curClickBlock, iTween.Hash("z", 0, "time", 0, "delay", 0.6, "oncomplete", "DestroyAround", "oncompletetarget", this.gameObject, "oncompleteparams", curClickBlock));

            Invoke("SetBackSceneColliderFalse", 1.1f);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so Rearrange2 and PlayFX can still use
            // the block in this call.
            Destroy(curClickBlock);

            trainingWnd.Rearrange2(curClickBlock);
            trainingWnd.PlayFX(curClickBlock, curBlockType);

            Invoke("SetBackSceneColliderFalse", 0.5f);
        }
    }

    /// <summary>
    /// 检查下落下来的格子里是否有宝箱
    /// </summary>
    void CheckBoxOnGround()
    {
        // Counts the boxes that landed and, if there are any, shows their rewards.
        // DisPlayRewardItem calls this again after its last item, so it repeats for each landing
        // until no box is found or the array is finished.
        if (trainingWnd.isBreakArrayFinished == true)
        {
            return;
        }
        boxNum = trainingWnd.CheckOnGround();
        GDebug.Log5("boxNum = " + boxNum);
        if (boxNum > 0)
        {
            if (trainingWnd.boxID != 0)
            {
                // boxRewardIndx is passed by value and advanced here, after the display call has
                // been scheduled. DisplayBoxReward keeps the passed offset for DisPlayRewardItem,
                // which runs 0.5 s later.
                DisplayBoxReward(trainingWnd.boxID, boxNum, boxRewardIndx);
                boxRewardIndx += boxNum;
            }
            else
            {
                GDebug.Log5(" TrainingWnd 里 boxID未赋值 !!! ");
            }
        }
    }
    /// <summary>
    /// 检查下落下来的格子里是否破阵完毕
    /// </summary>
    void CheckBreakArrayFinished()
    {
        trainingWnd.CheckBreakArrayFinished(false);
    }
    /// <summary>
    /// 爆炸
    /// </summary>
    /// <param name="curClickBlock"></param>
    void ExplodeAround(GameObject curClickBlock)
    {
        // Block names are 1-based positions in a five-wide grid. For name n the neighbours are
        // slots n+4, n-6, n-2 and n (row up, row down, left, right); left is skipped in the first
        // column (n % 5 == 1) and right in the last (n % 5 == 0). For n = 7 the effects play on
        // slots 11, 1, 5 and 7.
        int index = int.Parse(curClickBlock.name);
        int length = trainingWnd.transforms.Length;
        //上
        if ((index - 1 + 5) < length)
        {
            if (trainingWnd.transforms[index - 1 + 5] != null)
            {
                trainingWnd.PlayFX(trainingWnd.transforms[index - 1 + 5].gameObject, 4);
            }
        }
        //下
        if ((index - 1 - 5) >= 0)
        {
            if (trainingWnd.transforms[index - 1 - 5] != null)
            {
                trainingWnd.PlayFX(trainingWnd.transforms[index - 1 - 5].gameObject, 4);
            }
        }
        //左
        if ((index - 1 - 1) >= 0)
        {
            if (index % 5 != 1)
            {
                if (trainingWnd.transforms[index - 1 - 1] != null)
                {
                    trainingWnd.PlayFX(trainingWnd.transforms[index - 1 - 1].gameObject, 4);
                }
            }
        }
        //右
        if ((index - 1 + 1) >= 0)
        {
            if (index % 5 != 0)
            {
                if (trainingWnd.transforms[index - 1 + 1] != null)
                {
                    trainingWnd.PlayFX(trainingWnd.transforms[index - 1 + 1].gameObject, 4);
                }
            }
        }
    }

    /// <summary>
    /// Destroys the neighbours, rearranges the board and then removes the exploding block itself.
    /// </summary>
    void DestroyAround(GameObject curClickBlock)
    {
        trainingWnd.DestroyAround(curClickBlock);
        trainingWnd.Rearrange(curClickBlock);

        Destroy(curClickBlock);
    }

    /// <summary>
    /// Shared destroy callback for tweens; reward clones are also taken out of rewardItemList.
    /// </summary>
    void Des(GameObject obj)
    {
        if (obj.name == "4_RewardItem(Clone)")
        {
            rewardItemList.Remove(obj);
        }
        if (obj != null)
        {
            Destroy(obj);
        }

    }

    /// <summary>
    /// Shows the last entry of the reward list as a rising item for a won guard block. The item
    /// rises from y -250 to 250 over 1.7 s and starts fading at 1.36 s through Fade.
    /// </summary>
    void DisplayGuardReward(int blockType)
    {
        
        if (blockType == 1 || blockType == 2 || blockType == 4)
        {
            return;
        }
        
        trainingWnd.breakArrayCollider.enabled = true;
        List<RewardVO> curBlockRewardVOList = Manager<DestroysMgr>.GetIns().GetRewardList();
        Debug.Log(" 显示守卫奖励 rewardList.Count = " + curBlockRewardVOList.Count);
        // Runs once, for i = 0, so only the last reward in the list is shown.
        for (int i = 0; i < 1; i++)
        {
            IDictionary table = BaseData.GetInst().GetPropData(curBlockRewardVOList[curBlockRewardVOList.Count - 1].id);
            string rewardType = table["name"].ToString();
            int rewardNum = curBlockRewardVOList[curBlockRewardVOList.Count - 1].num;
            int level = int.Parse(table["quality"].ToString());
            GameObject rewardItem = NGUITools.AddChild(trainingWnd.trainingBreakArrayLG, PrefabMgr.Instance().GetPrefab("4_RewardItem"));
            rewardItem.transform.localPosition = new Vector3(-150, -250, -20);
            UILabel rewardDes = GameTools.GetComponent<UILabel>("rewardDes_RewardItem", rewardItem);
            UISprite img_RewardItem = GameTools.GetComponent<UISprite>("img_RewardItem", rewardItem);
            UISprite frame = GameTools.GetComponent<UISprite>("frame_RewardItem", rewardItem);
            rewardDes.text = rewardType + " × " + rewardNum.ToString();
            GameTools.SetIconSprite(img_RewardItem, curBlockRewardVOList[curBlockRewardVOList.Count - 1].id, 0.53f);
            GameTools.SetQualitySprite(frame, level, 1f);
            frame.transform.localScale = new Vector3(70, 70, 1);
            float time = 1.7f;
            object[] paramObj = new object[] { rewardItem, time * 1f / 5f };
            iTween.MoveTo(rewardItem, iTween.Hash("y", 250, "islocal", true
                        , "time", time, "delay", 0.5 * i, "easetype", iTween.EaseType.linear
                        , "oncomplete", "Des", "oncompletetarget", this.gameObject
                        , "oncompleteparams", rewardItem));
            iTween.PunchScale(rewardItem, iTween.Hash("z", 0, "time", 0
                        , "delay", 0.5 * i + time * 4f / 5f, "onstart", "Fade"
                        , "onstarttarget", this.gameObject, "onstartparams", paramObj));

            if (i == curBlockRewardVOList.Count - 1)
            {
                Invoke("SetBackSceneColliderFalse", 0.5f * i + time);
            }
        }
    }

    void OnDisplayBoxRewardTweenFinish()
    {
        //宝箱的奖励显示完时，再去判断是否破阵完成
        CheckBreakArrayFinished();
    }
    
    public void CancelOtherCheckFinish()
    {
        CancelInvoke(string.Empty);
    }
    
    /// <summary>
    /// Spawns the box-open particle on layer 18 in front of the board and destroys it 0.5 s after
    /// its duration.
    /// </summary>
    void DisPlayBoxOpenFX()
    {
        GameObject boxOpenPrefab = PrefabMgr.Instance().GetPrefab("te_xun_qi_xi_xiang_zi_chu_ji");
        
        if (boxOpenPrefab != null)
        {
            GameObject boxOpen = NGUITools.AddChild(trainingWnd.blocks.transform.parent.gameObject, boxOpenPrefab);
            boxOpen.layer = 18;
            boxOpen.transform.localPosition = new Vector3(0, 0, -15);
            ParticleSystem ps = boxOpen.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ps.Play();
            }
            
            iTween.ShakePosition(boxOpen, iTween.Hash("z", 0, "time", 0, "delay", ps.duration + 0.5, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", boxOpen));
        }
    }

    /// <summary>
    /// Spawns one item per landed box, capped by the reward list size; boxNum 3 with 5 rewards
    /// gives 3 items. Each starts 0.4 s after the one before, rises from y 0 to 280 over 1.5 s and
    /// begins fading at 1.2 s.
    /// </summary>
    void DisPlayRewardItem()
    {
        List<RewardVO> boxRewardVOList = Manager<DestroysMgr>.GetIns().GetRewardList();

        int times = 0;
        if (this.boxNum < boxRewardVOList.Count)
        {
            times = this.boxNum;
        }
        else
        {
            times = boxRewardVOList.Count;
        }
        for (int i = 0; i < times; i++)
        {
            GameObject rewardItem = NGUITools.AddChild(trainingWnd.trainingBreakArrayLG, PrefabMgr.Instance().GetPrefab("4_RewardItem"));
            rewardItem.transform.localPosition = new Vector3(-150, 0, -20);
            UILabel rewardDes = GameTools.GetComponent<UILabel>("rewardDes_RewardItem", rewardItem);
            UISprite img_RewardItem = GameTools.GetComponent<UISprite>("img_RewardItem", rewardItem);
            UISprite frame = GameTools.GetComponent<UISprite>("frame_RewardItem", rewardItem);
            rewardItemList.Add(rewardItem);
            int itemId = 0;
            int itemNum = 0;
            // boxRewardShowIndx is the offset of this landing, kept by DisplayBoxReward from the
            // running offset boxRewardIndx. CheckBoxOnGround advances that by boxNum, and it is
            // reset to 0 when a new fight or brick-destroy reply arrives.
            if ((boxRewardShowIndx + i) < boxRewardVOList.Count)
            {
                itemId = boxRewardVOList[boxRewardShowIndx + i].id;
                itemNum = boxRewardVOList[boxRewardShowIndx + i].num;
            }
            else
            {
                GDebug.Log5(" boxRewardIndx + i 超出 DestroysMgr.GetIns().GetRewardList().Count ");
                // Running past the end stops the loop before the last item; input release and the
                // completion check are still scheduled after the items already shown.
                Invoke("SetBackSceneColliderFalse", 0.2f + 0.4f * i + 1.5f);
                if (trainingWnd.isBreakArrayFinished == false)
                {
                    Invoke("OnDisplayBoxRewardTweenFinish", 0.2f + 0.4f * i + 1.5f);
                }
                return;
            }
            IDictionary table = BaseData.GetInst().GetPropData(itemId);
            int level = int.Parse(table["quality"].ToString());
            string itemName = table["name"].ToString();
            rewardDes.text = itemName + " × " + itemNum.ToString();
            GameTools.SetIconSprite(img_RewardItem, itemId, 0.53f);
            GameTools.SetQualitySprite(frame, level, 1f);
            frame.transform.localScale = new Vector3(70, 70, 1);
            float time = 1.5f;
            object[] paramObj = new object[] { rewardItem, time * 1f / 5f };
            iTween.MoveTo(rewardItem, iTween.Hash("y", 280, "islocal", true
                        , "time", time, "delay", 0.2f + 0.4f * i, "easetype", iTween.EaseType.linear
                        , "oncomplete", "Des", "oncompletetarget", this.gameObject
                        , "oncompleteparams", rewardItem));
            iTween.PunchScale(rewardItem, iTween.Hash("z", 0, "time", 0
                        , "delay", 0.2f + 0.4f * i + time * 4f / 5f, "onstart", "Fade"
                        , "onstarttarget", this.gameObject, "onstartparams", paramObj));
            // After the last item (for example i = 2), at 0.2 + 0.8 + 1.5 = 2.5 s the collider is
            // released, the board is checked for more boxes and, unless the array is finished, for
            // completion.
            if (i == times - 1)
            {
                Invoke("SetBackSceneColliderFalse", 0.2f + 0.4f * i + time);
                Invoke("CheckBoxOnGround", 0.2f + 0.4f * i + time);
                if (trainingWnd.isBreakArrayFinished == false)
                {
                    Invoke("OnDisplayBoxRewardTweenFinish", 0.2f + 0.4f * i + time);
                }
            }
        }
    }

    /// <summary>
    /// 显示宝箱奖励
    /// </summary>
    void DisplayBoxReward(int boxID, int boxNum, int boxRewardIndx)
    {
        // The offset argument is copied to boxRewardShowIndx; then the box effect plays, the
        // collider is held and the items appear 0.5 s later.
        GDebug.Log5(" boxNum = " + boxNum);
        GDebug.Log5(" boxRewardIndx = " + boxRewardIndx);
        boxRewardShowIndx = boxRewardIndx;
        trainingWnd.breakArrayCollider.enabled = true;
        DisPlayBoxOpenFX();
        Invoke("DisPlayRewardItem", 0.5f);
    }

    void SetBackSceneColliderFalse()
    {
        trainingWnd.breakArrayCollider.enabled = false;
    }

    /// <summary>
    /// Same as FadeRewardItem, but the item ends in Des, which also removes it from rewardItemList.
    /// </summary>
    void Fade(object[] param)
    {
        GameObject fadeobj = (GameObject)param[0];
        float time = (float)param[1];
        TweenAlpha.Begin(fadeobj, time, 0);
        iTween.ShakePosition(fadeobj, iTween.Hash("z", 0, "time", 0
            , "delay", time, "oncomplete", "Des", "oncompletetarget", this.gameObject
            , "oncompleteparams", fadeobj));
    }

    /// <summary>
    /// Sends the fight for curBlock's mirrored index, marks it as a break-array battle with
    /// skipping allowed, opens the loader and closes the lineup box; as a coroutine its only wait
    /// is the final zero wait.
    /// </summary>
    IEnumerator OnLineUpItemFightBtnClick()
    {
        int index = SwitchIndex(int.Parse(curBlock.name) - 1);//index从零开始计

        SessionMgr.Instance().SendBrokenArrayRush((uint)index);

        BattleMgr.GetIns().ToggleID = -3;
        BattleMgr.GetIns().CanSkip = true;

        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);

        DesLineUpSMItem();
        trainingWnd.lineUpItem.SetActive(false);

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Mirrors the rows of a five-wide, five-row grid and keeps the column: index 5r + c becomes
    /// 5(4 - r) + c. Block '1' (index 0) maps to 20, block '7' (index 6) to 16, and block '21'
    /// (index 20) to 0.
    /// </summary>
    int SwitchIndex(int index)
    {
        int newValue = -1;
        newValue = index + 20 - ((index / 5) * 10);
        return newValue;
    }

    /// <summary>
    /// Destroys every row of the lineup box's small table.
    /// </summary>
    void DesLineUpSMItem()
    {
        Transform smTrans = GameTools.GetGameObject("LineUpSMTable", trainingWnd.lineUpItem).transform;
        int count = smTrans.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(smTrans.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The first character of the clicked item's name picks the grid's x position over 1 s: 1 goes
    /// to 0, 2 and 3 to 650, 4 to 1300 and 5 to 2600.
    /// </summary>
    void OnSMItemClick()
    {
        GameObject LGGrid_Draggable = GameTools.GetGameObject("trainingLGGrid_Draggable", this.gameObject);
        if (int.Parse(UICamera.currentTouch.current.name.Substring(0, 1)) == 1)
        {
            iTween.MoveTo(LGGrid_Draggable, iTween.Hash("x", 0, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        else if (int.Parse(UICamera.currentTouch.current.name.Substring(0, 1)) == 3)
        {
            iTween.MoveTo(LGGrid_Draggable, iTween.Hash("x", 650, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        else if (int.Parse(UICamera.currentTouch.current.name.Substring(0, 1)) == 4)
        {
            iTween.MoveTo(LGGrid_Draggable, iTween.Hash("x", 1300, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        else if (int.Parse(UICamera.currentTouch.current.name.Substring(0, 1)) == 2)
        {
            iTween.MoveTo(LGGrid_Draggable, iTween.Hash("x", 650, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
        else if (int.Parse(UICamera.currentTouch.current.name.Substring(0, 1)) == 5)
        {
            iTween.MoveTo(LGGrid_Draggable, iTween.Hash("x", 2600, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        }
    }

    //挑战按钮的文字轻微弹动1下，因为剩余次数-1
    void SetRemainChallengeTimes(UILabel remainingTimes)
    {
        // Scales the label up by 50 and back, 0.2 s each way, and lowers its number by one, so '5'
        // becomes '4'.
        Vector3 oriSize = remainingTimes.transform.localScale;
        float time = 0.2f;
        float delayTime = 0f;
        iTween.ScaleTo(remainingTimes.gameObject, iTween.Hash("scale", oriSize + new Vector3(50, 50, 1), "time", time, "delay", delayTime));
        iTween.ScaleTo(remainingTimes.gameObject, iTween.Hash("scale", oriSize, "time", time, "delay", time + delayTime));
        remainingTimes.text = (int.Parse(remainingTimes.text) - 1).ToString();
    }
    #endregion
    void OnBreakArrayHelpClick()
    {
        IDictionary promptData = BaseData.GetInst().GetPromptData(205002);
        string helpString = promptData["des"].ToString();
        HelpDialogWnd.Show("帮助", helpString);
    }

    /// <summary>
    /// Opens the board only while remainFightTimes2 is above zero.
    /// </summary>
    void OnGoToBreakArrayClick()
    {
        if (Manager<DestroysMgr>.GetIns().remainFightTimes2 > 0)
        {
            ShowBreakArray();
        }
        else
        {
            GameTools.ShowTips(" 今日奇袭次数用尽 ");
        }
    }

    /// <summary>
    /// isBox 0 shows the level chooser. Other values draw the team board directly with its title,
    /// round number and lineups, and drop the blocks after 0.2 s.
    /// </summary>
    void ShowBreakArray()
    {
        GameTools.GetGameObject("ForeScene", trainingWnd.trainingBreakArrayLG).SetActive(false);
        if (Manager<DestroysMgr>.GetIns().isBox == 0) //isBox为0表明是破阵奇袭，如果isBox 不为零。则表示为公会奇袭
        {
            GameTools.GetGameObject("BackScene", trainingWnd.trainingBreakArrayLG).SetActive(false);
            GameTools.GetGameObject("ChooseArrayLevel", trainingWnd.trainingBreakArrayLG).SetActive(true);
            trainingWnd.ChooseArrayLevel();
            trainingWnd.SetRoundNum();
        }
        else
        {
            //工会奇袭
            GameTools.GetGameObject("BackScene", trainingWnd.trainingBreakArrayLG).SetActive(true);
            UILabel label = GameTools.GetComponent<UILabel>("Label_Title", trainingWnd.trainingBreakArrayLG);
            label.text = getTitleText(Manager<DestroysMgr>.GetIns().isBox);
            trainingWnd.SetBackSceneRoundNum();
            trainingWnd.InitLineUpList();
            trainingWnd.PlaceMatrix();
            iTween.PunchPosition(this.gameObject, iTween.Hash("z", 0, "time", 0, "delay", 0.2, "oncomplete", "DropBlocks", "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Colour-coded title for isBox 1 to 3; any other value gives an empty title.
    /// </summary>
    string getTitleText(int isBox)
    {
        switch (isBox)
        {
            case 1:
                return "[8B3FF0]威震天战队[-]";
            case 2:
                return "[22C0F4]红蜘蛛战队[-]";
            case 3:
                return "[21EB06]震荡波战队[-]";
            default:
                return string.Empty;
        }
    }


    /// <summary>
    /// The level is the last character of the parent's name, so a parent ending in '2' requests
    /// level 2. Old lineups are cleared before the request, the back scene is shown, the level is
    /// stored in curArrayLevel and isBreakArrayFinished is reset for the new run.
    /// </summary>
    void OnChallengeBtnClick()
    {
        GameObject curObj = UICamera.currentTouch.current;
        int isBox = int.Parse(curObj.transform.parent.name.Substring(curObj.transform.parent.name.Length - 1, 1));
        if (Manager<DestroysMgr>.GetIns().lineUplist != null)
        {
            Manager<DestroysMgr>.GetIns().lineUplist.Clear();
        }
        SessionMgr.Instance().SendGetBrokenArrayInfoRQ(isBox);

        GameTools.GetGameObject("ChooseArrayLevel", trainingWnd.trainingBreakArrayLG).SetActive(false);
        GameTools.GetGameObject("BackScene", trainingWnd.trainingBreakArrayLG).SetActive(true);
        UILabel label = GameTools.GetComponent<UILabel>("Label_Title", trainingWnd.trainingBreakArrayLG);
        label.text = getTitleText(isBox);
        trainingWnd.SetBackSceneRoundNum();

        trainingWnd.curArrayLevel = isBox;
        GDebug.Log5(" trainingWnd.curArrayLevel = " + trainingWnd.curArrayLevel);
        GameObject waitPrefab = PrefabMgr.Instance().GetPrefab("1.wait");
        if (waitFX != null)
        {
            waitFX = NGUITools.AddChild(trainingWnd.trainingBreakArrayLG, waitPrefab);
        }
        waitPrefab = null;
        trainingWnd.isBreakArrayFinished = false;
    }

    GameObject waitFX;
    /// <summary>
    /// Removes the waiting effect when AddListDisap is sent.
    /// </summary>
    void Destory1Wait()
    {
        NGUITools.Destroy(waitFX);
    }

    /// <summary>
    /// Give up is offered only while some block is not type 1; with no blocks, or only type 1
    /// blocks, the run counts as over and no dialog is shown. OK sends the quit request.
    /// </summary>
    void OnGiveUpBtnClick()
    {

        if (trainingWnd.blocks.transform.childCount == 0)
        {
            GDebug.Log5(" 破阵已结束 ");
            return;
        }
        else
        {
            int num = 0;
            for (int i = 0; i < trainingWnd.blocks.transform.childCount; i++)
            {
                UILabel blockType = getBlockType(trainingWnd.blocks.transform.GetChild(i).gameObject);
                int type = int.Parse(blockType.text.Substring(0, 1));
                if (type == 1)
                {
                    num++;
                }
            }

            if (num == trainingWnd.blocks.transform.childCount)
            {
                GDebug.Log5(" 破阵已结束 ");
                return;
            }
        }
       

        DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
        if (wnd == null)
            return;
        wnd.SetTitle("放弃奇袭提醒");
        string des = BaseData.GetInst().GetTips(201130);
        GDebug.Log5(" des = " + des);
        wnd.SetTxt(des);
        wnd.SetOKBtnClickDelegate(this.gameObject, "OnQuitDialogOKBtnClick");

    }

    void OnQuitDialogOKBtnClick()
    {
        SessionMgr.Instance().SendQuitBrokenArrayInfoRQ();
    }

    /// <summary>
    /// Quit reply: returns to the front scene, hides the round label, clears the board and
    /// refreshes today's count.
    /// </summary>
    void GetQuitBreakArray()
    {

        GameTools.GetGameObject("ForeScene", trainingWnd.trainingBreakArrayLG).SetActive(true);
        GameTools.GetGameObject("BackScene", trainingWnd.trainingBreakArrayLG).SetActive(false);
        GameTools.GetGameObject("roundLabel_BackScene", trainingWnd.trainingBreakArrayLG).SetActive(false);
        trainingWnd.CleanListAndBlocks();
        trainingWnd.SetTodayBreakArrayTimes();
    }

    /// <summary>
    /// Reply to a block destroy: restarts the box reward offset, hides the first list item, removes
    /// curBlock, checks for boxes after 0.5 s and for completion after 2.0 s.
    /// </summary>
    void GetDestroyBreakArrayBrick()
    {
        List<RewardVO> breakArrayVOList = Manager<DestroysMgr>.GetIns().GetRewardList();
        GDebug.Log5(" 发送摧毁破阵砖块请求的回调函数  DestroysMgr.GetIns().GetRewardList().Count = " + breakArrayVOList.Count);

        for (int i = 0; i < Manager<DestroysMgr>.GetIns().GetRewardList().Count; i++)
        {
            GDebug.Log5(" DestroysMgr.GetIns().curBlockRewardVOList[i].id = " + breakArrayVOList[i].id);
            GDebug.Log5(" DestroysMgr.GetIns().curBlockRewardVOList[i].num = " + breakArrayVOList[i].num);
        }
        boxRewardIndx = 0;
        if (trainingWnd.itemList != null && trainingWnd.itemList.Count > 0)
        {
            trainingWnd.itemList[0].SetActive(false);
        }
        MoveBlock(curBlock);
        iTween.ShakePosition(trainingLGPanel, iTween.Hash("z", 0, "time", 0
           , "delay", 0.5f, "oncomplete", "CheckBoxOnGround", "oncompletetarget", this.gameObject));

        iTween.ShakePosition(trainingSMPanel, iTween.Hash("z", 0, "time", 0
                     , "delay", 2.0f, "oncomplete", "OnGetDestroyBreakArrayBrickTweenFinish", "oncompletetarget", this.gameObject));
    }

    void OnGetDestroyBreakArrayBrickTweenFinish()
    {
        CheckBreakArrayFinished();
    }

    /// <summary>
    /// The last character of the name is a 1-based index into rewardVOList, so 'reward3' reads
    /// entry 2. Ids from 60001 up to 69999 count as skills; other ids use the prop's cType: 1 is
    /// follower, 4, 11, 12 and 13 are equipment, and anything else opens the prop window.
    /// </summary>
    void OnRewardItemClick()
    {
        GameObject curTarget = UICamera.currentTouch.current;
        int index = int.Parse(curTarget.name.Substring(curTarget.name.Length - 1, 1));
        GDebug.Log5(" curTarget.name = " + curTarget.name);
        int itemKind;

        if (Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id >= 60001 && Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id < 70000)
        {
            itemKind = 2;
        }
        else
        {
            IDictionary table = BaseData.GetInst().GetPropData(Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id);
            itemKind = int.Parse(table["cType"].ToString());
        }

        switch (itemKind)
        {
            case 1:
                FollowerInfoWnd FollowerInfoCtrl = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (FollowerInfoCtrl == null)
                    return;
                FollowerInfoCtrl.ShowInfo(
                    Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id,
                    false,
                    -1,
                    FollowerInfoWnd.BtnShowType.CloseOnly
                );
                break;
            case 2:
                SkillInfoWnd skillInfoCtrl = (SkillInfoWnd)WndMgr.Instance()
                    .ShowWnd(WndID.WND_ID_SKILLINFO);
                if (skillInfoCtrl == null)
                    return;
                skillInfoCtrl.ShowInfo(
                    0,
                    Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id,
                    -1,
                    SkillInfoWnd.BtnShowType.CloseOnly,
                    false,
                    null
                );
                break;
            case 4:
            case 11:
            case 12:
            case 13:
                EquipInfoWnd equipInfoCtrl = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (equipInfoCtrl == null)
                    return;
                equipInfoCtrl.ShowInfo(
                    Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id,
                    -1,
                    EquipInfoWnd.BtnShowType.CloseOnly
                );
                break;
            default:
                PropInfoWnd infoCtrl = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (infoCtrl == null)
                    return;
                infoCtrl.SetProp(Manager<DestroysMgr>.GetIns().rewardVOList[index - 1].id, -1);
                break;
        }
    }

    /// <summary>
    /// Destroying a block requires at least curRound + 4 gold, so round 3 needs 7. With enough gold
    /// the mirrored index of curBlock is sent; otherwise recharge opens, the lineup box closes and
    /// the dialog is moved to z -1.6.
    /// </summary>
    void OnDestroyBlockBtnClick()
    {
        if (PlayerInfo.GetIns().gold >= Manager<DestroysMgr>.GetIns().curRound + 4)
        {
            int index = SwitchIndex(int.Parse(curBlock.name) - 1);//index从零开始计
            GDebug.Log5(" 摧毁砖块按钮响应函数 index = " + index);

            SessionMgr.Instance().SendDestroyBrokenArrayBrickRQ((uint)index);
        }
        else
        {
            //弹出充值对话框
            RechargeDialogWnd wnd = (RechargeDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
            if (wnd == null)
                return;

            //关闭阵容界面
            PopWndHelper.WndCloseAnimation_BottomOut(GameTools.GetGameObject("StretchAnchor_BreakArray", trainingWnd.lineUpItem), trainingWnd.lineUpItemMask);
            Invoke("onLineUpItemClose", 0.5f);
            wnd.GetWndGameObject().transform.localPosition = new Vector3(0, 0, -1.6f);//这里必须是小于，并且保证其他窗口都是大于等于
        }
    }

    #region 龙脉战
    void OnDragVeinHelpBtnClick()
    {
        IDictionary promptData = BaseData.GetInst().GetPromptData(205007);
        string helpString = promptData["des"].ToString();
        HelpDialogWnd.Show("帮助", helpString);
    }

    /// <summary>
    /// Re-enables hole clicks, then takes the nest from the clicked UIData, returning quietly on
    /// missing or wrongly typed data. If the lineup for the nest's quality is not loaded it is
    /// requested, and the reply reaches JudgeAssistLineUp through OnGetAssistLineUpInfo.
    /// </summary>
    void OnDragVeinBtnClick()
    {
        canPressDragon = true;
        GameObject temp = UICamera.currentTouch.current;
        if (temp == null)
        {
            return;
        }

        UIData data = temp.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }
        if (data.Data == null)
        {
            return;
        }
        if (data.Data.GetType().Equals(typeof(DragonNestVo)) == false)
        {
            return;
        }

        chooseNest = (DragonNestVo)data.Data;
        int quality = chooseNest.Quality;
        isInDragon = true;
        if (Manager<LineUpMgr>.GetIns().IsLoad(quality) == false)
        {
            SessionMgr.Instance().SendGetExtraLineUpInfo((uint)quality);
        }
        else
        {
            JudgeAssistLineUp(quality);
        }
    }
    /// <summary>
    /// With no lineup for this quality, the dialog for the chosen nest opens; with one, the area
    /// info is requested and OnGetDragonAreaInfo shows the nest.
    /// </summary>
    void JudgeAssistLineUp(int quality)
    {
        if (Manager<LineUpMgr>.GetIns().IsContainLineUp(quality) == false)
        {
            DragVeinDialogWnd wnd = (DragVeinDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DragVeinDialog);
            if (wnd != null)
            {
                wnd.SetDragVein(chooseNest);
            }
        }
        else
        {
            SessionMgr.Instance().SendGetDragonAreaInfo(quality);
        }
    }

    /// <summary>
    /// Starts a 1 s CutDown repetition once. CutDown stops itself and clears the guard when the tab
    /// is no longer DragVein or the nest is hidden.
    /// </summary>
    void StartCutDown()
    {
        if (!isStartCutDown)
        {
            InvokeRepeating("CutDown", 1.0f, 1.0f);
            isStartCutDown = true;
        }
    }
    void CutDown()
    {
        if (trainingWnd.GetCurType() == TrainingWnd.ItemType.DragVein && trainingWnd.IsNestShow())
        {
            trainingWnd.UpdateNestTime();
        }
        else
        {
            CancelInvoke("CutDown");
            isStartCutDown = false;
        }
    }

    /// <summary>
    /// The same reply id also answers the lineup request sent by OnDefendCountryChallenClick;
    /// isInDragon limits this to requests from the nest button and is cleared after use.
    /// </summary>
    void OnGetAssistLineUpInfo(int quality)
    {
        if (isInDragon)
        {
            JudgeAssistLineUp(quality);
            isInDragon = false;
        }
    }

    /// <summary>
    /// Shows the nest chosen in OnDragVeinBtnClick and starts its timer.
    /// </summary>
    void OnGetDragonAreaInfo(int quality)
    {
        trainingWnd.ShowDragNest(chooseNest);
        StartCutDown();
    }


    void OnDragNestQuitBtnClick()
    {
        canPressDragon = false;
        trainingWnd.SetIsNestShow(false);
    }
    /// <summary>
    /// Hole data sits on the clicked object's parent. After the checks, the hole's player info is
    /// requested and isGoInfor is set so that the reply opens the info window.
    /// </summary>
    void OnDragonHoleBtnClick()
    {
        if (canPressDragon == false)
        {
            return;
        }
        GameObject temp = UICamera.currentTouch.current;
        if (temp == null)
        {
            return;
        }
        Transform parent = temp.transform.parent;
        if (parent == null)
        {
            return;
        }
        UIData data = parent.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }
        if (data.Data == null)
        {
            return;
        }
        if (data.Data.GetType().Equals(typeof(DragonHoleVo)) == false)
        {
            return;
        }
        DragonHoleVo dragonHole = (DragonHoleVo)data.Data;
        SessionMgr.Instance().SendGetDragonAreaPlayerInfo(dragonHole.Quality, dragonHole.Position);
        isGoInfor = true;
    }

    /// <summary>
    /// Every reply updates the hole on the board; only a reply that follows a hole click opens the
    /// info window.
    /// </summary>
    void OnGetDragonAreaPlayerInfo(int quality, int index)
    {
        DragonHoleVo dragonHole = Manager<DragonVeinMgr>.GetIns().GetDragHole(quality, index);
        if (dragonHole != null)
        {
            if (isGoInfor)
            {
                DragonNestInfoWnd wnd = (DragonNestInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DragonNestInfo);
                if (wnd != null)
                {
                    wnd.SetDragonNest(dragonHole);
                }
            }
            trainingWnd.UpdateHoleObj(dragonHole.Position);
        }
        isGoInfor = false;
    }

    void OnOccupyDragon(int quality)
    {
        trainingWnd.UpdateNestTimes(Manager<DragonVeinMgr>.GetIns().GetDragNest(quality));
    }

    /// <summary>
    /// Sets the dragon clipping 0.2 s later through a coroutine.
    /// </summary>
    void SetClipping()
    {
        StartCoroutine(StartSetClipping());
    }

    IEnumerator StartSetClipping()
    {
        yield return new WaitForSeconds(0.2f);
        trainingWnd.SetDragonClipping();
    }
    #endregion
    #region 平乱
    void GetSuppressViewFormationInfo()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_OtherSideLineUp);
        GDebug.Log5(" 查看平乱阵容回调 ");
    }

    void GetSuppressBattleCallback()
    {
        GDebug.Log5(" 申请平乱战斗回调 ");
    }

    /// <summary>
    /// While the reward scene shows, both scenes are hidden and nothing else changes. Otherwise the
    /// battle panel opens after 0.2 s and the rank clipping after 1 s, and a delay from 1 to 600000
    /// ms becomes the cooldown; 120000 shows as 00:02:00 in GetDataCircle. Any other delay means no
    /// cooldown (-1).
    /// </summary>
    void GetSuppressInfoCallback()
    {
        trainingWnd.ClearRankItem();
        GDebug.Log5("trainingWnd.showRewardScene::" + trainingWnd.showRewardScene);
        //当显示奖励界面时，不让弹出界面不显示出来
        if (trainingWnd.showRewardScene)
        {
            trainingWnd.backScene.SetActive(false);
            trainingWnd.foreScene.SetActive(false);
        }
        else
        {
            Invoke("DelayShowSuppressBattlePanel", 0.2f);
            Invoke("SetRankListPanel", 1f);

            if (Manager<SuppressMgr>.GetIns().delayTime <= 600000 && Manager<SuppressMgr>.GetIns().delayTime > 0)
            {
                coolTime = Manager<SuppressMgr>.GetIns().delayTime;
                trainingWnd.coolTimeObj.SetActive(true);
            }
            else
            {
                coolTime = -1;
            }
            Debug.Log(" 平乱主界面信息回调 coolTime = " + coolTime);
            coolBetweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(coolTime));
        }
    }

    /// <summary>
    /// Checks the reward scene again in case it opened during the 0.2 s wait; the panel index is 5
    /// - curSuppressIndex, which turns the stored index back into the clicked item's number.
    /// </summary>
    void DelayShowSuppressBattlePanel()
    {
        if (!trainingWnd.showRewardScene)
        {
            trainingWnd.ShowSuppressBattlePanel(5 - trainingWnd.curSuppressIndex);
        }
    }

    /// <summary>
    /// Stores both countdowns as timestamps and clears the request guard so GetDataCircle may ask
    /// again. A start countdown of -1 counts as already started, so the fight button passes its
    /// countdown check.
    /// </summary>
    void GetSuppressCountDownCallback()
    {
        isCountDownRequested = false;
        StartcountDownTime = Manager<SuppressMgr>.GetIns().StartCountDown;
        EndcountDownTime = Manager<SuppressMgr>.GetIns().EndCountDown;
        countDownBetweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(StartcountDownTime));
        countDownBetweenTime2 = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(EndcountDownTime));

        if (StartcountDownTime == -1)
        {
            trainingWnd.isCountDownTimeOver = true;
        }
        else
        {
            trainingWnd.isCountDownTimeOver = false;
        }
        GDebug.Log5("trainingWnd.isCountDownTimeOver = " + trainingWnd.isCountDownTimeOver);
        GDebug.Log5("平乱倒计时回调");
    }
    void SetRankListPanel()
    {
        GDebug.Log5(" 设置裁切面 !!! ");
        trainingWnd.SetRankListPanel();
    }
    #endregion
    /// <summary>
    /// Shows the suppress panel and records it as the current tab, which UpdateGameDisconnect uses
    /// after a reconnect.
    /// </summary>
    void OnSuppressSMClick()
    {
        trainingWnd.ShowSuppressPanel();
        trainingWnd.firstItemType = TrainingWnd.ItemType.Suppress;
    }
    void OnDefendCountryHelpBtnClick()
    {
        IDictionary promptData = BaseData.GetInst().GetPromptData(205006);
        string helpString = promptData["des"].ToString();
        HelpDialogWnd.Show("帮助", helpString);
    }

    /// <summary>
    /// The first character n of the clicked name gives curSuppressIndex = 5 - n, so '2' gives 3.
    /// Suppress info is requested, and the lineup for that index as well if it is not yet loaded.
    /// </summary>
    void OnDefendCountryChallenClick()
    {
        trainingWnd.isAni = true;
        trainingWnd.curSuppressIndex = 5 - int.Parse(UICamera.currentTouch.current.name.Substring(0, 1));
        SessionMgr.Instance().SendGetSuppressInfo(trainingWnd.curSuppressIndex);
        if (Manager<LineUpMgr>.GetIns().IsLoad(trainingWnd.curSuppressIndex) == false)
        {
            SessionMgr.Instance().SendGetExtraLineUpInfo((uint)trainingWnd.curSuppressIndex);
        }
        GDebug.Log5(" 挑战按钮!!! ");
    }

    /// <summary>
    /// Slides the back scene out to x = -2 * width / height and the front scene in from +2 * width
    /// / height over 0.5 s; at 16:9 that is about 3.56. HideSence then hides and recentres the back
    /// scene and clears the ranks.
    /// </summary>
    void OnDefendCountryBackClick()
    {
        trainingWnd.foreScene.SetActive(true);
        trainingWnd.foreScene.transform.localPosition = new Vector3(0,0,trainingWnd.foreScene.transform.localPosition.z);
        GDebug.Log5(" 返回!!! ");
        iTween.MoveTo(trainingWnd.backScene, iTween.Hash("x", -((float)Screen.width / (float)Screen.height) * 2.0f, "time", 0.5f, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "HideSence"));
        iTween.MoveFrom(trainingWnd.foreScene, iTween.Hash("x", ((float)Screen.width / (float)Screen.height) * 2.0f, "time", 0.5f, "easetype", "linear"));
    }

    void HideSence()
    {
        trainingWnd.backScene.SetActive(false);
        trainingWnd.backScene.transform.localPosition = new Vector3(0, 0, trainingWnd.backScene.transform.localPosition.z);
        trainingWnd.ClearRankItem();
    }

    /// <summary>
    /// Checks run in order: countdown, cooldown, remaining uses, then a lineup for this index, and
    /// each failure shows its tip and stops. Without a lineup, a dialog with the formation button
    /// shows, its '#' replaced by the colour name. Otherwise the fight is sent with ToggleID 153001
    /// and isBattleEntered is marked at 4 - index, so index 3 marks slot 1.
    /// </summary>
    void OnDefendCountryFightClick()
    {
        GDebug.Log5(" 开战按钮 ： trainingWnd.isCountDownTimeOver = " + trainingWnd.isCountDownTimeOver + "  trainingWnd.isCoolTimeOver = " + trainingWnd.isCoolTimeOver);
        if (!trainingWnd.isCountDownTimeOver)
        {
            GDebug.Log5("倒计时没到");
            GameTools.ShowTips(201068);
            return;
        }
        if (!trainingWnd.isCoolTimeOver)
        {
            GDebug.Log5("战斗冷却时间没到");
            GameTools.ShowTips(201071);
            return;
        }
        if (Manager<SuppressMgr>.GetIns().usableTimes < 1)
        {
            GDebug.Log5("剩余次数小于1");
            GameTools.ShowTips(201070);
            return;
        }

        if (Manager<LineUpMgr>.GetIns().GetList(trainingWnd.curSuppressIndex).Count == 0)
        {
            DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (wnd == null)
                return;
            NGUITools.SetActive(wnd.lblTitle.gameObject, false);
            NGUITools.SetActive(wnd.okBtn.gameObject, false);
            NGUITools.SetActive(wnd.formationBtn.gameObject, true);
            wnd.SetTitle("提醒");
            wnd.lblTitle.gameObject.SetActive(true);
            string text = BaseData.GetInst().GetTips(201069);
            text = text.Replace("#", SuppressColor(trainingWnd.curSuppressIndex));
            wnd.SetTxt(text);
            wnd.SetOKBtnClickDelegate(this.gameObject, "OnClickFormationBtn");
            return;
        }

        trainingWnd.isAni = false;
        SessionMgr.Instance().SendSuppressBattle(trainingWnd.curSuppressIndex);
        BattleMgr.GetIns().ToggleID = 153001;
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        Debug.Log(" 4 - trainingWnd.curSuppressIndex = " + (4 - trainingWnd.curSuppressIndex));
        trainingWnd.isBattleEntered[4 - trainingWnd.curSuppressIndex] = true;
        Debug.Log(" 开战!!! ");
    }

    /// <summary>
    /// Maps 1 to 4 to colour names; any other value gets the same name as 4.
    /// </summary>
    string SuppressColor(int type)
    {
        switch (type)
        {
            case 1:
                return "白";
            case 2:
                return "绿";
            case 3:
                return "蓝";
            case 4:
                return "紫";
        }
        return "紫";
    }

    /// <summary>
    /// Closes the training and dialog windows and opens the lineup window at the current suppress
    /// index.
    /// </summary>
    void OnDialogOKBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_TRAINING);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
        LineUpWnd wnd = (LineUpWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        if (wnd != null)
        {
            wnd.ShowCertainLineUpByIndex(trainingWnd.curSuppressIndex);
        }
        Debug.Log(" 平乱提示该阵型不存在对话框的前往按钮响应函数 ");
    }

    /// <summary>
    /// The first character of the name is a 1-based rank, so '1' reads entry 0; that player's
    /// formation is requested for the current index.
    /// </summary>
    void OnRankItemClick()
    {
        GameObject curTarget = UICamera.currentTouch.current;
        int index = int.Parse(curTarget.name.Substring(0, 1)) - 1;
        long playerID = Manager<SuppressMgr>.GetIns().GetRankVOList()[index].playerID;
        int counrtyIndex = trainingWnd.curSuppressIndex;

        SessionMgr.Instance().SendGetSuppressViewFormation(playerID, counrtyIndex);
        Debug.Log(" 查看阵容!! ");
    }

    /// <summary>
    /// Hides and recentres every grid child except the one GetNoActiveGameObj returns, then
    /// releases the showing flag set in Show.
    /// </summary>
    public void HideGameObject()
    {
        GameObject gameObjToShow = trainingWnd.GetNoActiveGameObj();
        for (int i = 0; i < trainingWnd.GetLGGrid().transform.childCount; i++)
        {
            GameObject obj = trainingWnd.GetLGGrid().transform.GetChild(i).gameObject;
            if (obj != gameObjToShow)
            {
                obj.SetActive(false);
                obj.transform.localPosition = Vector3.zero;
            }
        }
        WndMgr.Instance().SetShowing(false);
    }

    public void SuppressHide()
    {
        trainingWnd.HideSuppress();
    }
}
