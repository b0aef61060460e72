/*
 * Drives the adventure screen: button clicks become SessionMgr requests, and the server's answers
 * come back as Messenger events that make the shared AdventureWnd redraw one of its sub-panels
 * (god of wealth, energy, level rewards, lottery, jackpot, soul condensing, turn soul, mysterious
 * shop). Start subscribes every handler and starts two repeating loops: Countdown each second for
 * the god-of-wealth timers and GetDataCircle every 0.1 s for polling checks; Close removes each of
 * those subscriptions again. The window reference fetched from WndMgr in Start is the state every
 * handler shares, together with flags such as ex, isCanCloseLottery, isCanCloseLvReward and
 * isCanMD. Those three close flags decide which sub-panel OnDialogOkBtnClick hides once
 * showHideTips has shown its closing dialog. Show must run before BeginMove, since it resolves the
 * panel that the slide-in animation moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdventureEvent : BaseEvent
{
    #region PARAM
    /// <summary>
    /// Static, so one value is shared by every instance and can be read from other classes;
    /// OnClickNullHighFrame sets it to true before opening the filter window.
    /// </summary>
    public static bool clickNullHighFrame = false;

    // 按钮点击事件
    enum AdventureButton
    {
        None,
        JackPotSMItem,
        MDSMItem,
        EnergyRecoverySM,
        GradeSMItem,
        Soul,
        MysteriousShop,
        TurnSoulSMItem,
    }
    private AdventureButton ad;

    /// <summary>
    /// Live instance of the star-gathering effect; AddJuXingEffectLight destroys the old one
    /// through ClearJuXingEffect before creating a new one, so at most one exists at a time from
    /// this code.
    /// </summary>
    private GameObject juXingEffectLight;	// 聚星特效
    private GameObject juXingEffectLightPrefabe;	// 聚星的预制体

    // Panel UI （用于监行开关）
    private GameObject obj_Panel;

    /// <summary>
    /// Looked up by name under this object in Start.
    /// </summary>
    UITable AdventureTable;									// 大富翁物品的Table

    /************** Particle ********************/
    GameObject upgrade_particle_prefab;
    /// <summary>
    /// Instance destroyed by ClearParticle, which Close calls; the prefab field is loaded in Start
    /// but not instantiated there.
    /// </summary>
    GameObject upgrade_particle;
    /// <summary>
    /// True once god-of-wealth data has arrived through showList; Countdown does nothing while it
    /// is false, and OnMoneyGoldItemSMClick only re-requests the data while it is false.
    /// </summary>
    private bool ex;
    /// <summary>
    /// Set when the god-of-wealth panel is first opened; showList ignores its events until then.
    /// </summary>
    private bool isMoneyGoldLoad = false;
    private string times;
    private int type;
    private AdventureWnd adventureWnd;

    //抽奖
    private bool isLotteryBackGround = false;                   //设置显示点击抽奖
    /// <summary>
    /// -1 means no card draw is pending; OnDeActiveBtnClick sets it from the clicked card's name
    /// and GetLotteryRewardInfo resets it when the server answers, so only one draw can be in
    /// flight.
    /// </summary>
    private int lotteryIndex = -1;                          //抽奖第几个
    /// <summary>
    /// True from the start of the shuffle until SetLotteryAnimation runs, which keeps card clicks
    /// out during the animation.
    /// </summary>
    private bool isPlayLotteryAnimation = false;            //是否正在播放动画
    /// <summary>
    /// Taken from LotteryMgr in OnLotteryBtnClick and read by the animation steps and by
    /// GetDataCircle's all-drawn check.
    /// </summary>
    private List<LotteryVo> lotteryList;                    //抽奖返回的数据
    /// <summary>
    /// This flag and the next two are tested in that order by OnDialogOkBtnClick, and only the
    /// first true one is handled and cleared.
    /// </summary>
    private bool isCanCloseLottery = false;                 //8个物品是否已经全部抽取,可以屏蔽
    private bool isCanCloseLvReward = false;                //等级是否是最大了，可以屏蔽
    /// <summary>
    /// Remembered by GetReceive just before the claim request is sent, together with the index in
    /// the next field.
    /// </summary>
    public GameObject getRewardBtn = null;                  //保存领取等级奖励的按钮
    public int leverRewardIndex = -1;                       //保存领取等级奖励的按钮
    private bool isCanMD = false;                           //福利是否领取完了
    /// <summary> 
    /// 高级时装界面 
    /// </summary>

    private BaseVoPageMgr<FollowerVo> follPageMgr;              // 碎片基础页面管理器
    /// <summary>
    /// Zero-based page into follPageMgr; the page buttons change it before AddFollList rebuilds the
    /// list.
    /// </summary>
    private int page;											// 页
    private bool bIsAscending;						            // 是否是从小到大
    /// <summary>
    /// The FollowerVo picked in the filter window, stored as object and cast back when handed to
    /// the turn-soul panel.
    /// </summary>
    private object selectVo;							        // 选择的VO
    // 创建神将Particle
    GameObject particle_prefab;
    /// <summary>
    /// Instance destroyed by ClearAdvancedParticle, which runs on close and around the
    /// follower-creation effect.
    /// </summary>
    GameObject particle;

    // 聚宝盆
    private int jackPotindex;
    private int singType;
    /// <summary>
    /// The condense-list row whose UIData holds the FollowerVo being split; OnInputDialogOkBtnClick
    /// and UpdateSoulObj both read it after OnCondenesSoulSell has set it.
    /// </summary>
    private GameObject selectObj;                                    //保存转化碎片物品
    private List<FollowerVo> lstFoll = new List<FollowerVo>();
    #endregion
    /// <summary>
    /// Models the clear particle.
    /// </summary>
    void ClearParticle()
    {
        // Unity's == reports a destroyed object as null, so calling this twice skips the Destroy
        // the second time; the prefab reference is dropped as well.
        if (upgrade_particle != null)
        {
            UnityEngine.Object.Destroy(upgrade_particle);
        }
        upgrade_particle_prefab = null;
    }

    void Start()
    {
        // Every handler below dereferences this window without a null check, so the adventure
        // window has to be open in WndMgr before Start runs.
        adventureWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd;
        //Model Message
        Messenger.AddListener(EventID.SESSION_GODOFWEALTH_INFO, showList);
        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, showList);
        Messenger.AddListener(EventID.SESSION_GODOFWEALTH, Refresh);
        Messenger.AddListener(EventID.SESSION_GET_SYS_GRADE_INFO, Receivelist);
        Messenger.AddListener(EventID.THREE_ELITE_GAINACTIVITYIFNO, Effect);
        Messenger.AddListener(EventID.NetBagData, getBagInfo);
        Messenger.AddListener(EventID.SESSION_GET_FORCE_INFO, OnGetForceInfo);
        Messenger.AddListener(EventID.SESSION_GET_FORCE, OnGetForce);
        Messenger.AddListener(EventID.LUCK_DROW_UPDATE, GetLotteryInfo);
        Messenger.AddListener(EventID.SESSION_GET_GETLUCKDROW, GetLotteryRewardInfo);
        Messenger.AddListener(EventID.SESSION_ADVENTURE, AdventureType);
        // These three listeners carry an int payload; UPDATESOUL and DELSOUL share UpdateSoulObj,
        // which looks at the soul's remaining count to choose between updating the row and
        // removing it.
        Messenger.AddListener<int>(14053, RefreshSoulValue);
        Messenger.AddListener<int>(EventID.UPDATESOUL, UpdateSoulObj);
        Messenger.AddListener<int>(EventID.DELSOUL, UpdateSoulObj);

        // Only the prefab is fetched here; nothing is instantiated.
        upgrade_particle_prefab = PrefabMgr.Instance().GetPrefab("ju_bao_pen");
        AdventureTable = GameTools.GetComponent<UITable>("AdventureLGGrid", gameObject);
        adventureWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd;
        // Runs immediately and then once per second, but does nothing until ex turns true.
        InvokeRepeating("Countdown", 0f, 1f);
        // The adventure and bag requests go out after their listeners are registered above, so the
        // replies reach AdventureType and getBagInfo.
        SessionMgr.Instance().SendAdventureType();
        SessionMgr.Instance().SendGetBagInfoRQ();
        Messenger.AddListener(14016, GetFollowerAdvancedInfo);
        Messenger.AddListener(14037, GetPoolInfo);
        Messenger.AddListener(14039, GetPoolSingInfo);
        Messenger.AddListener(14054, GetMysteriousShopInfo);
        Messenger.AddListener(14056, UpdateMysteriousShopInfo);
        Messenger.AddListener(14057, successExchangeInfo);
        Messenger.AddListener<int>(14058, updateMysteriousShopEvent);
        Messenger.AddListener(EventID.GameDisconnection, UpdateGameDisconnect);

        // Ten polls a second for the checks in GetDataCircle: lottery completion, lazy loading of
        // the soul list, the shop timer and the energy panel.
        InvokeRepeating("GetDataCircle", 0f, 0.1f);   
    }


    public override void Show()
    {
        // SetShowing(true) marks the window as busy; MoveEnd or HideGameObject clears it again.
        base.Show();
        WndMgr.Instance().SetShowing(true);
        // BeginMove activates and animates this object, so Show has to run first.
        obj_Panel = GameTools.GetGameObject("Adventure_obj_Panel", gameObject);
        // WaitOtherWnd only schedules BeginMove with no further delay, so the slide starts about
        // 0.6 s after Show.
        Invoke("WaitOtherWnd", 0.6f);
    }

    void WaitOtherWnd()
    {
        // 显示移动
        Invoke("BeginMove", 0.0f);
    }

    void BeginMove()
    {
        obj_Panel.SetActive(true);
        // MoveFrom starts the panel at y 0.5 and eases it back to its current position over 0.5 s;
        // MoveEnd is scheduled for the same 0.5 s so it runs when the slide ends, and the clipping
        // reset comes at 0.2 s, partway through.
        iTween.MoveFrom(obj_Panel, iTween.Hash(new object[] { "y", 0.5f, "time", 0.5f, "easetype", "easeOutCubic" }));
        Invoke("MoveEnd", 0.5f);

        Invoke("DelaySetPanel", 0.2f);
        Music.getInit().PlaySound("FaerieShow");
    }


    void UpdateGameDisconnect()
    {
        // After a reconnect the two requests from Start are sent again and MoveEnd reopens the
        // last chosen sub-panel, clearing the busy flag as well.
        SessionMgr.Instance().SendAdventureType();
        SessionMgr.Instance().SendGetBagInfoRQ();
        MoveEnd();
    }


    void DelaySetPanel()
    {
        adventureWnd.SetClippingPanel();
    }

    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        // Only when no sub-panel is open does this reopen the one recorded in firstItemType, which
        // each click handler updates; the switch has no case for None, so nothing opens then.
        if (adventureWnd.GetItemType() == AdventureWnd.ItemType.None)
        {
            switch (adventureWnd.firstItemType)
            {
                case AdventureWnd.ItemType.JackPot: OnJackPotSMClick(); break;
                case AdventureWnd.ItemType.MoneyGold: OnMoneyGoldItemSMClick(); break;
                case AdventureWnd.ItemType.EnergyRecover: OnEnergyItemSMClick(); break;
                case AdventureWnd.ItemType.LeverReward: OnLeverRewardItemSMClick(); break;
                case AdventureWnd.ItemType.CondenesSoul: OnSoulSMClick(); break;
                case AdventureWnd.ItemType.MysteriousShop: OnMysteriousShopClick(); break;
                case AdventureWnd.ItemType.TurnSoul: OnTurnSoulSMClick(); break;
            }
        }
        adventureWnd.ShowCompleted();
    }

    //拿数据
    void GetDataCircle()
    {
        // The condition reads entries 0 to 7, so the list is expected to hold eight cards; once
        // all eight have get == 1, entry 0 is set back to 0, which makes the test fail on the next
        // loop pass and on every later poll, so the closing dialog is started once.
        if (lotteryList != null && lotteryList.Count != 0)//在抽奖中，领取完了8个物品
        {
            for (int i = 0; i < lotteryList.Count; i++)
            {
                if (lotteryList[0].get == 1 && lotteryList[1].get == 1 && lotteryList[2].get == 1 && lotteryList[3].get == 1 &&
                    lotteryList[4].get == 1 && lotteryList[5].get == 1 && lotteryList[6].get == 1 && lotteryList[7].get == 1)
                {
                    isCanCloseLottery = true;
                    lotteryList[0].get = 0;//防止进来一次，提醒出来很多次
                    // Stopping Countdown here also freezes the god-of-wealth timers.
                    CancelInvoke("Countdown");
                    StartCoroutine(showHideTips());
                }
            }
        }

        // Lazy loading for the condense list: when more souls exist than rows, a scroll past the
        // row limit loads more. With 12 rows the limit is (12 − 4) × −100 = −800, so a clipRange.y
        // of −850 triggers GoOnListener. isListener is cleared first so the next polls do not
        // trigger again, and GoOnListener sets it back.
        if (adventureWnd.GetItemType() == AdventureWnd.ItemType.CondenesSoul && adventureWnd.isListener && adventureWnd.souls != null && adventureWnd.souls.Count > adventureWnd.condense_table.children.Count)
        {
            if (adventureWnd.condense_panel.clipRange.y < (adventureWnd.condense_table.children.Count - 4) * -100)
            {
                adventureWnd.isListener = false;
                GoOnListener();
            }
        }

        // Refresh timer for the mysterious shop. When the deadline has passed, isMyterialTimeLimit
        // makes sure the refresh request goes out once and not every 0.1 s. Otherwise the rest is
        // shown as zero-padded hours, minutes and seconds, so 1 h 5 min 9 s reads 01:05:09.
        if (adventureWnd.GetItemType() == AdventureWnd.ItemType.MysteriousShop && adventureWnd.objMysteriousShopItemLg != null)//限时刷新神秘商店
        {
            TimeSpan span = GameTools.GetTimeDelta(mysteriousShopLeftTime);
            if (span.TotalSeconds <= 0)
            {
                if (!isMyterialTimeLimit)
                {
                    SessionMgr.Instance().SendRefreshMysteriousShopInfo();
                    isMyterialTimeLimit = true;
                }
            }
            else
            {
                isMyterialTimeLimit = false;
                adventureWnd.ResetmysteriousShopLeftTimeInfo(
                    (span.Hours < 10 ? "0" + span.Hours.ToString() : span.Hours.ToString()) + ":" +
                    (span.Minutes < 10 ? "0" + span.Minutes.ToString() : span.Minutes.ToString()) + ":" +
                    (span.Seconds < 10 ? "0" + span.Seconds.ToString() : span.Seconds.ToString()));
            }
        }
        if (adventureWnd.GetItemType() == AdventureWnd.ItemType.EnergyRecover)
        {
            adventureWnd.SetEat();
        }
        // Once the lottery panel is hidden, the shuffle is allowed again the next time it opens.
        if (!NGUITools.GetActive(adventureWnd.objLotteryItemLg))
        {
            isLotteryBackGround = false;
        }
    }



    IEnumerator showHideTips()
    {
        // The dialog appears 1.5 s after the trigger; the OK button is routed by name to
        // OnDialogOkBtnClick on this object.
        yield return new WaitForSeconds(1.5f);
        DialogWnd dialogtWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG) as DialogWnd;
        if (dialogtWnd != null)
        {
            dialogtWnd.SetTitle("功能关闭提醒");
            dialogtWnd.SetTxt(BaseData.GetInst().GetTips(201146));
            dialogtWnd.SetOKBtnClickDelegate(gameObject, "OnDialogOkBtnClick");

            //屏蔽掉打开功能，添加ok按钮
            NGUITools.SetActive(dialogtWnd.close_Btn, false);
            NGUITools.SetActive(dialogtWnd.exit_Btn, false);
            dialogtWnd.okBtn.transform.localPosition = new Vector3(-15f, -120f, -2f);
            dialogtWnd.lblContent.transform.localPosition = new Vector3(0f, 20f, -2f);
        }
    }

    void OnDialogOkBtnClick()
    {
        // Each branch hides the finished feature's large panel and its entry in the left list,
        // then lays out the list again through Repositon.
        if (isCanCloseLottery)
        {
            isCanCloseLottery = false;
            adventureWnd.objLotteryItemLg.SetActive(false);
            GameObject leftLot = GameTools.GetGameObject("4_Adventure_LotterySMItem", gameObject);
            leftLot.SetActive(false);
            StartCoroutine(Repositon());
        }
        else if (isCanCloseLvReward)
        {
            isCanCloseLvReward = false;
            adventureWnd.LeverRewardItemLg.SetActive(false);
            GameObject leftLot = GameTools.GetGameObject("3_Adventure_GradeSMItem", gameObject);
            leftLot.SetActive(false);
            StartCoroutine(Repositon());
        }
        else if (isCanMD)
        {
            isCanMD = false;
            adventureWnd.MoneygodItemLg.SetActive(false);
            GameObject leftLot = GameTools.GetGameObject("2_Adventure_MDSMItem", gameObject);
            leftLot.SetActive(false);
            StartCoroutine(Repositon());
        }
    }

    IEnumerator Repositon()
    {
        // The grid is laid out twice, first with maxPerLine 1 and then, after 0.1 s, with 0, which
        // NGUI's UIGrid treats as no per-line limit; the energy panel is shown after that.
        adventureWnd.trainingSMGrid.maxPerLine = 1;
        adventureWnd.trainingSMGrid.Reposition();
        yield return new WaitForSeconds(0.1f);
        adventureWnd.trainingSMGrid.maxPerLine = 0;
        adventureWnd.trainingSMGrid.Reposition();
        adventureWnd.ShowEnergyRecover();
    }

    void AdventureType()
    {
        // The grid stays inactive while its entries are switched on or off and is repositioned
        // once at the end.
        adventureWnd.trainingSMGrid.gameObject.SetActive(false);
        // A funture of 0 hides the god-of-wealth entry and clears ex, so Countdown stops updating
        // it.
        if (Manager<AdventureVo>.GetIns().funture == 0)
        {
            GameObject MDSMItem = GameTools.GetGameObject("2_Adventure_MDSMItem", gameObject);
            MDSMItem.SetActive(false);
            ex = false;
        }
        else
        {
            GameObject MDSMItem = GameTools.GetGameObject("2_Adventure_MDSMItem", gameObject);
            MDSMItem.SetActive(true);
        }

        // A levelReward of 0 hides the level-reward entry, and any other value shows it.
        if (Manager<AdventureVo>.GetIns().levelReward == 0)
        {
            GameObject MDSMItem = GameTools.GetGameObject("4_Adventure_GradeSMItem", gameObject);
            MDSMItem.SetActive(false);
        }
        else
        {
            GameObject MDSMItem = GameTools.GetGameObject("4_Adventure_GradeSMItem", gameObject);
            MDSMItem.SetActive(true);
        }

        adventureWnd.trainingSMGrid.gameObject.SetActive(true);

        NGUITools.SetActive(adventureWnd.AdventureLGGrid.gameObject, true);
        adventureWnd.trainingSMGrid.Reposition();
    }

    /// <summary>
    /// 福星高照
    void OnLuckyClick()//捞星星
    {
        // Gold equal to needmoney is enough; only a shortfall opens the recharge dialog instead of
        // sending the request.
        if (Manager<GodOfWealthVo>.GetIns().needmoney > PlayerInfo.GetIns().gold)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            AddJuXingEffectLight();
            SessionMgr.Instance().SendGetFortune();
        }
    }

    void AddJuXingEffectLight()
    {
        // The previous effect instance is removed and the gather effect hidden before a new star
        // effect is placed, at scale 4, under the gather effect's parent.
        ClearJuXingEffect();

        if (adventureWnd.juXingEffectGather.activeSelf)
        {
            adventureWnd.juXingEffectGather.SetActive(false);
        }

        juXingEffectLightPrefabe = PrefabMgr.Instance().GetPrefab("ju_xing_2");	// 特效预制
        juXingEffectLight = NGUITools.AddChild
            ((adventureWnd.juXingEffectGather.transform.parent).gameObject, juXingEffectLightPrefabe);
        juXingEffectLight.transform.localPosition = new Vector3(0f, 000f, 0f);
        juXingEffectLight.transform.localScale = new Vector3(4f, 4f, 4f);

        // The gather effect is shown again one second after the new effect appears.
        Invoke("ShowJuXingEffectGather", 1f);
    }

    void ShowJuXingEffectGather()
    {
        adventureWnd.juXingEffectGather.SetActive(true);
    }
    void ClearJuXingEffect()
    {
        // Same pattern as ClearParticle: destroy the live instance and drop the prefab reference.
        if (juXingEffectLight != null)
        {
            UnityEngine.Object.Destroy(juXingEffectLight);
        }
        juXingEffectLightPrefabe = null;
    }
    void showList()
    {
        // Reacts to two events, the god-of-wealth info and user-info updates, but only after the
        // panel has been opened; setting ex starts Countdown's ticking.
        if (isMoneyGoldLoad)
        {
            adventureWnd.UpdateMoneyGold();
            ex = true;
            return;
        }
    }
    void Receivelist()
    {
        Debug.Log("Call Receivelist");
        // Reply to the level-reward request sent by OnLeverRewardItemSMClick.
        adventureWnd.ShowLeverReward();
    }

    void OnLeverRewardItemSMClick()
    {
        // Recording the type lets MoveEnd reopen this panel later; the panel itself is drawn when
        // the reply reaches Receivelist.
        adventureWnd.firstItemType = AdventureWnd.ItemType.LeverReward;
        SessionMgr.Instance().SendGetLrvelAwareInfo();
    }

    void GetReceive(GameObject btnObject)
    {
        // The reward index is taken from the UIData on the parent of the touched object, and any
        // missing link or a non-int value ends the click silently. The index and the button passed
        // in are stored before the request, so the reply handlers can find them.
        GameObject button = UICamera.currentTouch.current;
        if (button == null)
        {
            return;
        }
        Transform parent = button.transform.parent;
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
        if (!data.Data.GetType().Equals(typeof(int)))
        {
            return;
        }
        int index = (int)data.Data;
        leverRewardIndex = index;
        getRewardBtn = btnObject;
        SessionMgr.Instance().SendGetLevelAward(index);
    }


    /// <summary>
    /// Same lookup as GetReceive, but for a locked reward: it explains why the reward is locked.
    /// The level check comes first, so a player short on both level and VIP only sees the level
    /// tip, and nothing is shown when both are met.
    /// </summary>
    void GetGrayReceive()
    {
        GameObject button = UICamera.currentTouch.current;
        if (button == null)
        {
            return;
        }
        Transform parent = button.transform.parent;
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
        if (!data.Data.GetType().Equals(typeof(int)))
        {
            return;
        }
        int index = (int)data.Data;
        // The requirement row key is 420000 plus the reward index, which is 1-based (ShowLeverRewardItem
        // stores i + 1 for row 420000 + i). For example, index 3 reads row 420002.
        int res = 420000 + index - 1;
        IDictionary dic = BaseData.GetInst().GetMixData(res);
        // Both fields are parsed with int.Parse, so the row must hold numeric lv and Demand
        // entries or a FormatException is thrown.
        int lvNum = int.Parse(dic["lv"].ToString());
        int vipNum = int.Parse(dic["Demand"].ToString());
        if (PlayerInfo.GetIns().lv < lvNum)
        {
            GameTools.ShowTips(201271);
        }
        else if (PlayerInfo.GetIns().viplv < vipNum)
        {
            GameTools.ShowTips(201380);
        }
    }

    /// <summary>
    /// 财神聚宝
    public void OnMoneyGoldItemSMClick()
    {
        // The window is fetched again here because this method is public and the call may come
        // before Start has run; if the window is missing nothing happens.
        adventureWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd;
        if (adventureWnd == null)
        {
            return;
        }
        adventureWnd.ShowMoneyGold();
        // The info is requested only before the first answer; after that ex is true and the panel
        // uses the data it already has.
        if (!ex)
        {
            SessionMgr.Instance().SendGetFoptuneInfo();
        }
        isMoneyGoldLoad = true;
        adventureWnd.firstItemType = AdventureWnd.ItemType.MoneyGold;
    }

    public override void Close()
    {
        //Model Message
        Messenger.RemoveListener(EventID.SESSION_GODOFWEALTH_INFO, showList);
        Messenger.RemoveListener(EventID.SESSION_GODOFWEALTH, Refresh);
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, showList);

        Messenger.RemoveListener(EventID.THREE_ELITE_GAINACTIVITYIFNO, Effect);
        Messenger.RemoveListener(EventID.SESSION_GET_SYS_GRADE_INFO, Receivelist);
        Messenger.RemoveListener(EventID.SESSION_GET_FORCE, OnGetForce);
        Messenger.RemoveListener(EventID.LUCK_DROW_UPDATE, GetLotteryInfo);
        Messenger.RemoveListener(EventID.SESSION_GET_GETLUCKDROW, GetLotteryRewardInfo);
        Messenger.RemoveListener(EventID.SESSION_ADVENTURE, AdventureType);
        Messenger.RemoveListener(EventID.SESSION_GET_FORCE_INFO, OnGetForceInfo);

        Messenger.RemoveListener(14016, GetFollowerAdvancedInfo);
        Messenger.RemoveListener(EventID.NetBagData, getBagInfo);
        Messenger.RemoveListener(14037, GetPoolInfo);
        Messenger.RemoveListener(14039, GetPoolSingInfo);
        Messenger.RemoveListener<int>(14053, RefreshSoulValue);
        Messenger.RemoveListener<int>(EventID.UPDATESOUL, UpdateSoulObj);
        Messenger.RemoveListener<int>(EventID.DELSOUL, UpdateSoulObj);
        Messenger.RemoveListener(14054, GetMysteriousShopInfo);
        Messenger.RemoveListener(14056, UpdateMysteriousShopInfo);
        Messenger.RemoveListener(14057, successExchangeInfo);
        Messenger.RemoveListener<int>(14058, updateMysteriousShopEvent);
        Messenger.RemoveListener(EventID.GameDisconnection, UpdateGameDisconnect);


        ClearParticle();
        ClearAdvancedParticle();
        base.Close();
    }


    void Effect()
    {
        // The window is not null-checked here; 71907 is the item passed to the floating reward,
        // and the amount comes from GradeMgr.
        AdventureWnd info = WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd;
        DisplayRewardItem(gameObject, 71907, Manager<GradeMgr>.GetIns().gold);

        info.UpdateLeverReward();

        // Runs after the level-reward panel has been updated, so the closing check sees the claim
        // that just arrived.
        GetAllReward();
    }


    void GetAllReward()
    {
        // When every level reward has been claimed, award[0] is set to 0 and GetLv starts the
        // closing dialog with isCanCloseLvReward set.
        if (((Manager<GradeMgr>.GetIns()).IsAllGet()))
        {
            Manager<GradeMgr>.GetIns().award[0] = 0;
            GetLv();
        }
    }

    void UpdateReward()
    {
        Debug.Log("________________________________update reward");
        // Copies the player's current VIP level and gold into the reward panel's labels.
        adventureWnd.RewardCurVip.text = PlayerInfo.GetIns().viplv.ToString();
        adventureWnd.RewardCurGlodCount.text = PlayerInfo.GetIns().gold.ToString();
    }


    /// <summary>
    /// 设置等级
    /// </summary>
    public void GetLv()
    {
        // The flag must be set before the dialog, because OnDialogOkBtnClick reads it to decide
        // that the level-reward panel is the one to hide.
        isCanCloseLvReward = true;
        StartCoroutine(showHideTips());
    }

    public void ResetLvRewardPanel(UIPanel panel)
    {
        // A coroutine lets the reclip wait 0.2 s, after the panel has been set up.
        StartCoroutine(ReSetPanel(panel));
    }

    IEnumerator ReSetPanel(UIPanel panel)
    {
        yield return new WaitForSeconds(0.2f);
        GameTools.ResetPanelClip(panel, true);
    }

    void Countdown()
    {
        // Each tick lowers two counters by one. When timetamp runs out, the welfare ends: ex is
        // cleared, isCanMD is set, the dialog is started and the loop stops. While nextObtain is
        // zero or below, the info request is sent again every second until a reply resets it.
        if (ex)
        {
            if (Manager<GodOfWealthVo>.GetIns().timetamp <= 0)
            {
                ex = false;
                isCanMD = true;
                StartCoroutine(showHideTips());
                CancelInvoke("Countdown");
            }
            else
            {
                Manager<GodOfWealthVo>.GetIns().timetamp -= 1;
                AdventureWnd panel = (WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd);
                if (panel != null)
                {
                    // Example: a timetamp of 3725 becomes 1 h 2 min 5 s, shown without padding as
                    // 1:2:5.
                    panel.SurplusTime.text = parseTimeSeconds(Manager<GodOfWealthVo>.GetIns().timetamp, 0);
                }
            }
            if (Manager<GodOfWealthVo>.GetIns().nextObtain <= 0)
            {
                SessionMgr.Instance().SendGetFoptuneInfo();
            }
            else
            {
                Manager<GodOfWealthVo>.GetIns().nextObtain -= 1;
                AdventureWnd panel = (WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd);
                if (panel != null)
                {
                    System.TimeSpan timeResidue = new System.TimeSpan(0, 0, Manager<GodOfWealthVo>.GetIns().nextObtain);
                    // Only the seconds get padding, and minutes always get a leading zero, so a
                    // nextObtain of 125 (2 min 5 s) is shown as 02:05.
                    if (timeResidue.Seconds.ToString().Length == 1)
                    {
                        panel.typeTime.text = "0" + timeResidue.Minutes + ":0" + timeResidue.Seconds.ToString() + "";
                    }
                    else
                    {
                        panel.typeTime.text = "0" + timeResidue.Minutes + ":" + timeResidue.Seconds.ToString() + "";
                    }
                }
            }
        }
    }

    /// <summary>
    /// 时间的格式转换,type 0为时:分:秒, 其他为时:分:
    /// </summary>
    /// <returns></returns>
    public string parseTimeSeconds(long t, int type)
    {
        // t is split with integer division: 3725 gives 3725 / 3600 = 1 hour, (3725 % 3600) / 60 =
        // 2 minutes and 5 seconds, which makes "1:2:5" for type 0 and "1:2:" otherwise.
        // Convert.ToInt16 throws an OverflowException once t / 3600 goes above 32767, that is, for
        // t of 117,964,800 or more.
        string time = string.Empty;//时间  
        int hour = Convert.ToInt16(t / 3600);
        int minute = Convert.ToInt16((t % 3600) / 60);
        int second = Convert.ToInt16((t % 3600) % 60);
        if (type == 0)
        {
            time = hour + ":" + minute + ":" + second + "";
        }
        else
        {
            time = hour + ":" + minute + ":";
        }

        return time;
    }

    void Refresh()
    {
        // Both branches show the same gold tip; a count of 0 also ends the welfare through
        // GetGameServer, and otherwise the god-of-wealth panel is updated.
        if (Manager<GodOfWealthVo>.GetIns().conunt == 0)
        {
            //通知福利关闭
            GameTools.ShowTips(201296, Manager<GodOfWealthVo>.GetIns().gold.ToString());
            GetGameServer();
        }
        else
        {
            GameTools.ShowTips(201296, Manager<GodOfWealthVo>.GetIns().gold.ToString());
            AdventureWnd info = WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) as AdventureWnd;
            info.UpdateMoneyGold();
        }

    }

    public void GetGameServer()
    {
        // Same ending as the zero case in Countdown: the timers stop, isCanMD selects the
        // god-of-wealth panel for OnDialogOkBtnClick, and the closing dialog follows.
        ex = false;
        isCanMD = true;
        CancelInvoke("Countdown");
        StartCoroutine(showHideTips());
    }

    public void DisplayRewardItem(GameObject parent, int propID, int rewardNum)
    {
        // The prop row must have a name entry. The item is created at local (-100, -200) and
        // labelled with the name, a × sign and the count, for example a count of 3 shows "× 3".
        string rewardName = string.Empty;
        IDictionary prop = BaseData.GetInst().GetPropData(propID);
        rewardName = prop["name"].ToString();
        GameObject reward = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("4_RewardItem"));
        reward.transform.localPosition = new Vector3(-100f, -200f, -50f);
        UILabel rewardDes = GameTools.GetComponent<UILabel>("rewardDes_RewardItem", reward);
        UISprite rewardClass = GameTools.GetComponent<UISprite>("img_RewardItem", reward);
        UISprite rewardFrame = GameTools.GetComponent<UISprite>("frame_RewardItem", reward);
        rewardDes.text = rewardName + " × " + rewardNum.ToString();

        GameTools.SetQualitySprite(rewardFrame, 4, 1f);
        GameTools.SetIconSprite(rewardClass, propID, 1f);
        rewardFrame.transform.localScale = new Vector3(65, 65, 1);
        rewardClass.transform.localScale = new Vector3(60, 60, 1);
        rewardClass.transform.localPosition = new Vector3(0, 0, -1);
        float time = 2f;
        object[] param = { reward, time * 1 / 5 };
        // The item rises to local y 280 over 2 s and is destroyed by Des when it arrives.
        iTween.MoveTo(reward, iTween.Hash(new object[] {
											"y",280, 
											"islocal",true,
											"time",time,
											"delay",0, 
											"easetype",iTween.EaseType.linear, 
											"oncomplete","Des",
											"oncompletetarget", gameObject, 
											"oncompleteparams",reward}));

        // This punch has zero strength and zero time; it is there only for its onstart callback,
        // which fires after 4/5 of 2 s = 1.6 s and calls Fade with the item and 1/5 of 2 s = 0.4
        // s, so the fade ends as the rise ends.
        iTween.PunchScale(reward, iTween.Hash(new object[] {
													"z",0, 
													"time",0, 
													"delay",time * 4 / 5,
													"onstart", "Fade",
													"onstarttarget", gameObject, 
													"onstartparams",param,
													}));
    }


    IEnumerator DisplayRewardItem(GameObject parent, List<RewardVO> rewardList)
    {
        // Items start 0.3 s apart, so three rewards begin at 0, 0.3 and 0.6 s; the loop reads
        // Count on each pass.
        for (int i = 0; i < rewardList.Count; i++)
        {
            DisplayRewardItem(parent, rewardList[i].id, rewardList[i].num);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void Fade(object[] param)
    {
        // param[1] must be a boxed float, as DisplayRewardItem builds it; the zero shake is used
        // only to call Des after the fade time.
        GameObject other = (GameObject)param[0];
        float time = (float)param[1];
        TweenAlpha.Begin(other, time, 0f);
        iTween.ShakePosition(other, iTween.Hash(new object[] {	
														"z",0, 
														"time",0, 
														"delay",time,
														"oncomplete","Des",
														"oncompletetarget", gameObject, 
														"oncompleteparams",other,
														}));
    }

    void Des(GameObject obj)
    {
        // Both the rise and the fade schedule Des for the same object, so it can arrive already
        // destroyed, and Unity's == then reports it as null.
        if (obj != null)
        {
            Destroy(obj);
        }
    }

    void OnGetForceInfo()
    {
        // Reply to the energy info request; the energy panel is refreshed, and GetDataCircle also
        // calls SetEat while that panel is open.
        adventureWnd.SetEat();
    }
    void OnGetForce()
    {
        // The eat action has gone through: a tip is shown, then the panel is refreshed.
        GameTools.ShowTips(201340);
        adventureWnd.SetEat();
    }
    void OnEnergyItemSMClick()
    {
        // The request goes out before the panel is drawn, so the panel shows cached data until
        // OnGetForceInfo refreshes it.
        SessionMgr.Instance().SendGetForceInfo();
        adventureWnd.ShowEnergyRecover();
        adventureWnd.firstItemType = AdventureWnd.ItemType.EnergyRecover;
    }

    //吃
    void OnEatBtnClick()
    {
        SessionMgr.Instance().SendGetForce();
    }

    void OnLotterySMClick()
    {
        // The reply, LUCK_DROW_UPDATE, reaches GetLotteryInfo and redraws the lottery panel.
        SessionMgr.Instance().SendGetLuckDrowInfo();
    }

    void GetLotteryInfo()
    {
        adventureWnd.SetLotteryPanel();
    }

    void GetLotteryRewardInfo()
    {
        adventureWnd.SetLotteryPanel();
        // Once the draw reply is in, clearing the index lets OnDeActiveBtnClick accept the next
        // card.
        lotteryIndex = -1;
    }

    void OnDeActiveObjClick()//点击反转物品item普通框显示对应提示与物品信息
    {
        // The touched object's UIData must hold a boxed int, or the cast throws; ids above 73000
        // open the follower window, and all others open the prop window.
        GameObject butObject = UICamera.currentTouch.current;
        int resId = (int)butObject.GetComponent<UIData>().Data;
        if (resId > 73000)
        {
            FollowerInfoWnd followerInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
            if (followerInfoWnd == null)
            {
                return;
            }
            followerInfoWnd.ShowInfo(resId, false);
        }
        else
        {
            PropInfoWnd propInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO) as PropInfoWnd;
            if (propInfoWnd == null)
            {
                return;
            }
            propInfoWnd.SetProp(resId, -1);
        }
    }

    /// <summary>
    /// 反正物品item按钮
    void OnDeActiveBtnClick()
    {
        // Draws are accepted only when none is pending and no animation is running. The card index
        // is the last character of the button's name minus one, so a name ending in 3 selects card
        // 2; one digit is read, which covers the eight cards. The request is sent 0.5 s later,
        // after the shake has started.
        if (lotteryIndex == -1 && !isPlayLotteryAnimation)
        {
            GameObject butObject = UICamera.currentTouch.current;
            string num = butObject.name;

            lotteryIndex = int.Parse(num.Substring(num.Length - 1, 1)) - 1;
            iTween.ShakePosition(adventureWnd.adventureLotteryObj[lotteryIndex].gameObject,
                iTween.Hash(
                "x", 0.1f,
                "y", 0.1f,
                "time", 0.2f,
                "delay", 0.2f
                ));
            Invoke("SendLottery", 0.5f);
        }
    }

    void SendLottery()
    {
        // Reads lotteryIndex when the call fires; since no other click is accepted while it is
        // set, it still holds the clicked card.
        SessionMgr.Instance().SendLuckDrow(lotteryIndex);
    }

    /// <summary>
    /// 福利提升抽奖按钮

    void OnLotteryBtnClick()
    {
        // An isDraw of 1 means no draws are left; otherwise the list is taken again so the
        // animation works on fresh data.
        if (Manager<LotteryMgr>.GetIns().isDraw == 1)//剩余0次
        {
            GameTools.ShowTips(201320);
        }
        else
        {
            lotteryList = Manager<LotteryMgr>.GetIns().GetList();

            if (!isLotteryBackGround)
            {
                // Card clicks are blocked, each card is turned to its back with its count,
                // received marker and number hidden, and the gathering starts 0.6 s later.
                isPlayLotteryAnimation = true;
                adventureWnd.CancelBtnCollider();
                for (int i = 0; i < lotteryList.Count; i++)//显示背面看不见的正面
                {
                    NGUITools.SetActive(adventureWnd.adventureLotteryDeActive[i], true);
                    NGUITools.SetActive(adventureWnd.adventureLotteryIconNum[i].gameObject, false);
                    NGUITools.SetActive(adventureWnd.adventureLotteryHaveReceive[i].gameObject, false);
                    NGUITools.SetActive(adventureWnd.adventureLotteryNum[i].gameObject, false);

                }
                Invoke("MoveToLotteryDeactive", 0.6f);
            }
            else
            {
                GameTools.ShowTips(201321);
            }
        }

    }

    void MoveToLotteryDeactive()
    {
        // The flag is set first so a repeated lottery click shows the already-shuffled tip. Each
        // card moves in 0.5 s, after 0.1 s, to local (255, −287), and its completion calls
        // moveBack.
        isLotteryBackGround = true;
        for (int i = 0; i < lotteryList.Count; i++)
        {
            iTween.MoveTo(adventureWnd.adventureLotteryObj[i].gameObject, iTween.Hash(
                "x", 255,
                "y", -287,
                "islocal", true,
                "time", 0.5f,
                "delay", 0.1f,
                "oncomplete", "moveBack",
                "oncompletetarget", gameObject,
                "oncompleteparams", adventureWnd.adventureLotteryObj[i].gameObject,
                "easetype", iTween.EaseType.linear));
        }
    }

    void moveBack()
    {
        for (int i = 0; i < lotteryList.Count; i++)
        {
            // Each card returns to its stored position in 0.5 s after a 0.7 s delay, and moveBack2
            // then shows what was already drawn; clicks are allowed again after 1.3 s through
            // SetLotteryAnimation.
            iTween.MoveTo(adventureWnd.adventureLotteryObj[i].gameObject, iTween.Hash(
                "x", adventureWnd.lotteryItemX[i],
                "y", adventureWnd.lotteryItemY[i],
                "islocal", true,
                "time", 0.5f,
                "delay", 0.7f,
                "oncomplete", "moveBack2",
                "oncompletetarget", gameObject,
                "oncompleteparams", adventureWnd.adventureLotteryObj[i].gameObject,
                "easetype", iTween.EaseType.linear));
        }
        Invoke("SetLotteryAnimation", 1.3f);
    }

    void moveBack2()
    {
        for (int i = 0; i < lotteryList.Count; i++)
        {
            // A drawn card shows its received marker in place of its back. Props whose cType is 21
            // or 22 never show a count, and other props show it only when count is above 1, so a
            // single item has no number. Cards not yet drawn have their name or number label
            // hidden.
            if (lotteryList[i].get == 1)
            {
                NGUITools.SetActive(adventureWnd.adventureLotteryDeActive[i], false);
                NGUITools.SetActive(adventureWnd.adventureLotteryHaveReceive[i].gameObject, true);
                IDictionary propInfo = BaseData.GetInst().GetPropData(lotteryList[i].resid);
                if (propInfo != null)
                {
                    int cType = int.Parse(propInfo["cType"].ToString());
                    if (cType == 22)
                    {
                        NGUITools.SetActive(adventureWnd.adventureLotteryIconNum[i].gameObject, false);
                        NGUITools.SetActive(adventureWnd.adventureLotteryNum[i].gameObject, false);
                    }
                    else if (cType == 21)
                    {
                        NGUITools.SetActive(adventureWnd.adventureLotteryIconNum[i].gameObject, false);
                        NGUITools.SetActive(adventureWnd.adventureLotteryNum[i].gameObject, false);
                    }
                    else
                    {
                        if (lotteryList[i].count > 1)
                        {
                            NGUITools.SetActive(adventureWnd.adventureLotteryIconNum[i].gameObject, true);
                            NGUITools.SetActive(adventureWnd.adventureLotteryNum[i].gameObject, true);
                        }
                    }
                }
            }
            else
            {
                NGUITools.SetActive(adventureWnd.adventureLotteryNameOrNum[i].gameObject, false);
            }

        }
    }

    void SetLotteryAnimation()
    {
        // Ends the lottery animation: colliders come back and card clicks are accepted again.
        adventureWnd.showBtnCollider();
        isPlayLotteryAnimation = false;
    }

    /// <summary>
    /// 转化至尊宝点击
    public void OnTurnSoulSMClick()
    {
        // Recording the type lets MoveEnd reopen the turn-soul panel later.
        adventureWnd.firstItemType = AdventureWnd.ItemType.TurnSoul;
        adventureWnd.showTurnSoulPanel();
    }


    /// <summary>
    /// 帮助小面板后的文档
    public void OnTurnSoulHelpClick()
    {
        // The prompt row must contain a des entry.
        IDictionary dic = BaseData.GetInst().GetPromptData(205008);
        string tip = dic["des"].ToString();
        HelpDialogWnd.Show("帮助", tip);
    }

    /// <summary>
    /// 转化至尊宝后台的高级橙框
    public void OnClickHighFrame()
    {
        // Fills the filter window with followers whose mix row has CEDuality 4 and whose Product
        // follower is not owned yet, after ordering them with UpListFlyUp. A new page manager over
        // that list is started at page 0, and the OK button is routed to OnFilterOkBtnClick_Foll.
        FilterWnd filterWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER) as FilterWnd;
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.ChooseFoll);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
        lstFoll = Manager<FollowerMgr>.GetIns().UpListFlyUp(Manager<FollowerMgr>.GetIns().GetList(false));
        List<FollowerVo> lstFoll2 = new List<FollowerVo>();
        for (int i = 0; i < lstFoll.Count; i++)
        {
            IDictionary dic = BaseData.GetInst().GetMixData(lstFoll[i].resId);
            int CEDuality = int.Parse(dic["CEDuality"].ToString());
            int Product = int.Parse(dic["Product"].ToString());
            if (CEDuality == 4)
            {    //高级
                if (Manager<FollowerMgr>.GetIns().GetFoll(Product) == null)
                {
                    lstFoll2.Add(lstFoll[i]);
                }
            }
        }
        page = 0;
        follPageMgr = new BaseVoPageMgr<FollowerVo>(lstFoll2);
        AddFollList();
    }

    public void OnClickNullHighFrame()
    {
        
        // Uses the same filter and page setup as OnClickHighFrame; the differences are this static
        // flag and the window title.
        clickNullHighFrame = true;
        FilterWnd filterWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER) as FilterWnd;
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.chooseJueXingFoll);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
        lstFoll = Manager<FollowerMgr>.GetIns().UpListFlyUp(Manager<FollowerMgr>.GetIns().GetList(false));
        List<FollowerVo> lstFoll2 = new List<FollowerVo>();
        for (int i = 0; i < lstFoll.Count; i++)
        {
            IDictionary dic = BaseData.GetInst().GetMixData(lstFoll[i].resId);
            int CEDuality = int.Parse(dic["CEDuality"].ToString());
            int Product = int.Parse(dic["Product"].ToString());
            if (CEDuality == 4)
            {    //再判断产品神将是否招募过了,不是看了物品详情的.
                if (Manager<FollowerMgr>.GetIns().GetFoll(Product) == null)
                {
                    lstFoll2.Add(lstFoll[i]);
                }
            }

        }
        page = 0;
        follPageMgr = new BaseVoPageMgr<FollowerVo>(lstFoll2);
        AddFollList();
    }

    public void OnFilterOkBtnClick_Foll()
    {
        // Only the first selected entry is used; with nothing selected the turn-soul panel stays
        // as it was, and the filter window closes either way.
        FilterWnd filterWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER) as FilterWnd;
        List<Transform> selectList = filterWnd.GetSelectItemList();
        if (selectList.Count > 0)
        {
            selectVo = selectList[0].GetComponent<UIData>().Data;
            adventureWnd.SetTurnSoulInfo((FollowerVo)selectVo);
        }
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
    }

    //查看神将信息  此时是高级时装
    private void AddFollList()
    {

        // Builds one page in the filter table: a previous-page button when page is above 0, one
        // item per follower, and a next-page button when more pages follow. Nothing is built while
        // follPageMgr or the page's list is null.
        FilterWnd filterWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER) as FilterWnd;
        if (filterWnd != null)
        {
            UITable table = filterWnd.FilterTable();

            if (follPageMgr == null)
            {
                return;
            }
            List<FollowerVo> followerList = follPageMgr.GetPage(page);
            if (followerList == null)
            {
                return;
            }
            if (page > 0)
            {
                GameObject preBtn = NGUITools.AddChild(table.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                preBtn.name = "00";
                UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", preBtn);
                lbl.text = "上一页";
                GameTools.EventClick(preBtn, null, gameObject, "OnPreSoulPageClick");
            }
            for (int i = 0; i < followerList.Count; i++)
            {
                // The follower is put into UIData on the item and on its button: the button's copy
                // is read by OnFilterFollItemClick, and the item's copy by OnFilterOkBtnClick_Foll
                // through the selection list.
                GameObject itemObject = NGUITools.AddChild(table.gameObject, PrefabMgr.Instance().GetPrefab("DiscipleFilterItem"));
                UIData comData = (UIData)itemObject.AddComponent("UIData");
                comData.Data = followerList[i];
                GameObject butObject = GameTools.GetGameObject("DiscipleFilterItem_Btn_FollHight", itemObject);
                comData = (UIData)butObject.AddComponent("UIData");
                comData.Data = followerList[i];
                GameTools.EventClick("DiscipleFilterItem_Btn_FollHight", itemObject, gameObject, "OnFilterFollItemClick");

                UICheckbox checkBox = GameTools.GetComponent<UICheckbox>("DiscipleFilterItem_Ckb_Select", itemObject);
                checkBox.optionCanBeNone = true;

                GameTools.SetFollFilterItem(itemObject, followerList[i], table.transform, true);
            }
            // With three pages, pages 0 and 1 get a next button and page 2 does not.
            if (page < (follPageMgr.GetPageCount() - 1))
            {
                GameObject nextBtn = NGUITools.AddChild(table.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                nextBtn.name = followerList.Count.ToString();
                UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", nextBtn);
                lbl.text = "下一页";
                GameTools.EventClick(nextBtn, null, gameObject, "OnNextSoulPageClick");
            }
            table.Reposition();
        }
    }



    //转化至尊宝点击查看物品信息
    void OnFilterFollItemClick()
    {
        // Reads the UIData added to the button in AddFollList; without it, the click does nothing.
        GameObject itemObject = UICamera.currentTouch.current;
        UIData iData = itemObject.GetComponent<UIData>();
        if (iData != null)
        {
            FollowerVo followerVo = (FollowerVo)iData.Data;
            FollowerInfoWnd followerInfoWnd =
            WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
            if (followerInfoWnd == null)
            {
                return;
            }
            followerInfoWnd.ShowInfo(followerVo.resId, true, 180);
        }
    }

    /// 物品item框//来 查看神将信息  此时是高级时装的选择卡
    void OnNeedMaterialsHighFrame()
    {
        // The touched object's UIData picks a window by id: below 70001 the skill window, above
        // 73000 the follower window, and anything in between, such as 71000, the prop window.
        // Empty data shows a tip instead.
        GameObject butObject = UICamera.currentTouch.current;
        if (butObject.GetComponent<UIData>().Data != null)
        {
            int resId = (int)butObject.transform.GetComponent<UIData>().Data;
            if (resId < 70001)
            {
                SkillInfoWnd skillInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO) as SkillInfoWnd;
                if (skillInfoWnd == null)
                {
                    return;
                }
                skillInfoWnd.ShowInfo(-1, resId, -1, SkillInfoWnd.BtnShowType.CloseOnly);
            }
            else if (resId > 73000)
            {
                FollowerInfoWnd followerInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
                if (followerInfoWnd == null)
                {
                    return;
                }
                followerInfoWnd.ShowInfo(resId, false);
            }
            else
            {
                PropInfoWnd propInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO) as PropInfoWnd;
                if (propInfoWnd == null)
                {
                    return;
                }
                propInfoWnd.SetProp(resId, -1);
            }
        }
        else
        {
            GameTools.ShowTips(201306);
        }
    }
    void OnNeedMaterialsHighFrameNull()
    {
        // Entry point for an empty slot: it shows the same tip as the empty-data case above.
        GameTools.ShowTips(201306);
    }

    //转化至尊宝物品点击下一页前一页
    void OnPreSoulPageClick()
    {
        // page is changed before AddFollList, which reads it to pick the page to build; nothing
        // happens without the filter window.
        FilterWnd filterWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER) as FilterWnd;
        if (filterWnd != null)
        {
            page--;
            filterWnd.PrePage();
            AddFollList();
        }
    }
    void OnNextSoulPageClick()
    {
        FilterWnd filterWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER) as FilterWnd;

        if (filterWnd != null)
        {
            page++;
            filterWnd.NextPage();
            AddFollList();
        }
    }

    //转化至尊宝 功能标签
    public void OnClickNoEnoughMaterials()
    {
        // The tip depends on flyUp: values below 10 get one tip and higher ones another; without
        // UIData a third is shown.
        GameObject butObject = UICamera.currentTouch.current;
        UIData iData = butObject.transform.GetComponent<UIData>();
        if (iData != null)
        {
            FollowerVo followerVo = (FollowerVo)iData.Data;
            if (followerVo.flyUp < 10)
            {
                GameTools.ShowTips(201288);
            }
            else
            {
                GameTools.ShowTips(201127);
            }
        }
        else
        {
            GameTools.ShowTips(201306);
        }
    }

    /// <summary>
    /// 转化至尊宝
    public void OnClickTurnSoulBtn()
    {
        // Followers in the lineup are refused with a tip; otherwise the instance id is sent as
        // uint, and the reply reaches GetFollowerAdvancedInfo.
        GameObject butObject = UICamera.currentTouch.current;
        UIData iData = butObject.transform.GetComponent<UIData>();
        if (iData != null)
        {
            FollowerVo followerVo = (FollowerVo)iData.Data;
            if (followerVo.lineUp)
            {
                GameTools.ShowTips(201287);
            }
            else
            {
                SessionMgr.Instance().SendFollowerAdvanced((uint)followerVo.instId);
            }
        }
    }

    public void getBagInfo()
    {
    }

    /// <summary>
    /// 神将创造分解
    /// </summary>

    //神将创造
    //获取神将信息  取得 获得神将特效
    public void GetFollowerAdvancedInfo()
    {
        // The creation sequence is spread out: 1.3 s after the reply PlayAdvancedEffect builds the
        // follower info, and another 1.3 s later showCreateFollower opens the follower window, 2.6
        // s in all.
        ClearAdvancedParticle();
        GameObject root = Utility.GetRoot();
        Invoke("PlayAdvancedEffect", 1.3f);
    }
    void PlayAdvancedEffect()
    {
        adventureWnd.CreateFollowerInfo();

        ClearAdvancedParticle();
        GameObject root = Utility.GetRoot();
        Invoke("showCreateFollower", 1.3f);
    }

    void showCreateFollower()
    {
        // The creation view is swapped for its empty state, and FollowerMgr's resId is shown with
        // close and share buttons.
        NGUITools.SetActive(adventureWnd.createFollowerObj, false);
        NGUITools.SetActive(adventureWnd.cretaeFollowerObjNull, true);
        FollowerInfoWnd followerInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
        if (followerInfoWnd == null)
        {
            return;
        }
        followerInfoWnd.ShowInfo(Manager<FollowerMgr>.GetIns().resId, true, -1,FollowerInfoWnd.BtnShowType.CloseAndShare);
    }

    //主要用来清除创建神将后的特效
    void ClearAdvancedParticle()
    {
        if (particle != null)
        {
            UnityEngine.Object.Destroy(particle);
        }
        particle_prefab = null;
    }

    //创建神将  神将获取奖励点击每个背部信息
    void OnClickCreateFollowerFrame()
    {
        // The UIData must hold a boxed int; only positive ids open the follower window.
        GameObject butObject = UICamera.currentTouch.current;
        int resId = (int)butObject.transform.GetComponent<UIData>().Data;
        if (resId > 0)
        {
            FollowerInfoWnd followerInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
            if (followerInfoWnd == null)
            {
                return;
            }
            followerInfoWnd.ShowInfo(resId, false);
        }
    }

    /// <summary> 
    /// 聚宝盆
    /// </summary>

    void OnJackPotSMClick()
    {
        // The reply arrives as event 14037, which reaches GetPoolInfo and shows the jackpot panel.
        SessionMgr.Instance().SendJackPotInfo();
        adventureWnd.firstItemType = AdventureWnd.ItemType.JackPot;
    }

    /// <summary>
    /// 聚宝盆界面
    /// </summary>

    private void GetPoolInfo()
    {

        adventureWnd.showJackPotPanel();
    }

    void OnClickJackPotHelpBtn()
    {
        // The prompt row must contain a des entry, as in OnTurnSoulHelpClick.
        IDictionary dic = BaseData.GetInst().GetPromptData(205011);
        string tip = dic["des"].ToString();
        HelpDialogWnd.Show("帮助", tip);
    }

    void OnBetBtnClick()
    {
        DateTime serverTime;
        // Server time is the local clock plus the stored offset. The test allows hours 8 through
        // 12, so 12:59 is accepted and 13:00 is refused with a tip.
        serverTime = DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
        if (serverTime.Hour >= 8 && serverTime.Hour < 13)//投注 8~ 12 
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_ChoosePackPotDialogWnd);
        }
        else
        {
            GameTools.ShowTips(201142);
        }
    }

    void OnChangeBetBtnClick()
    {
        // This entry opens the bet dialog without the time check that OnBetBtnClick makes.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ChoosePackPotDialogWnd);
    }

    /// <summary>
    /// 我要领取
    public void StartChangeCutDown()
    {
        // Cancelling first keeps repeated calls from starting a second timer next to the first.
        CancelChangeCutDown();
        InvokeRepeating("SetChangeCutDown", 0f, 1f);
    }

    public void CancelChangeCutDown()
    {
        // Stops only the change countdown; the bet countdown and the pot refresh have their own
        // cancel methods.
        CancelInvoke("SetChangeCutDown");
    }

    private void SetChangeCutDown()
    {
        DateTime serverTime;
        // timeStamp needs at least five entries. The loop finds the first interval between
        // neighbours that contains the current stamp, and since both ends count, a stamp equal to
        // a boundary matches the earlier interval. If none matches, endTime stays at serverTime,
        // the remaining time is zero, and the countdown stops and redraws the jackpot panel.
        serverTime = DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
        DateTime endTime = serverTime;
        long currentTimeStamp = (long)GameTools.GetTimeStamp(serverTime);

        if (currentTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[0] && currentTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[1])
        {
            endTime = GameTools.GetDateTimeByTimeStamp(Manager<JackPotVo>.GetIns().timeStamp[1]);
        }
        else if (currentTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[1] && currentTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[2])
        {
            endTime = GameTools.GetDateTimeByTimeStamp(Manager<JackPotVo>.GetIns().timeStamp[2]);
        }
        else if (currentTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[2] && currentTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[3])
        {
            endTime = GameTools.GetDateTimeByTimeStamp(Manager<JackPotVo>.GetIns().timeStamp[3]);
        }
        else if (currentTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[3] && currentTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[4])
        {
            endTime = GameTools.GetDateTimeByTimeStamp(Manager<JackPotVo>.GetIns().timeStamp[4]);
        }

        TimeSpan span = endTime.Subtract(serverTime);
        // Fractional seconds are dropped, so 3725.6 s becomes 3725 s and prints as 01:02:05.
        TimeSpan timeResidue = new TimeSpan(0, 0, (int)span.TotalSeconds);
        if (timeResidue.TotalSeconds <= 0)
        {
            CancelChangeCutDown();
            adventureWnd.SetJackPotInfo();
        }
        else
        {
            adventureWnd.SetTimeNotAchieve(timeResidue.ToString());
        }
    }

    /// <summary>
    /// 倒计时
    public void StartBetCutDown()
    {
        // Same restart pattern as StartChangeCutDown.
        CancelBetCutDown();
        InvokeRepeating("SetBetCutDown", 0f, 1f);
    }

    public void CancelBetCutDown()
    {
        CancelInvoke("SetBetCutDown");
    }

    private void SetBetCutDown()
    {
        // The target is timeStamp[0], moved one day later once server time reaches 18:00. For
        // example, a target of 06:00 today with the clock at 19:00 becomes 06:00 tomorrow, 11
        // hours away, shown as 11:00:00. When the time runs out, the timer stops and the jackpot
        // panel is redrawn.
        long startTime = Manager<JackPotVo>.GetIns().timeStamp[0];
        DateTime endTime = GameTools.GetDateTimeByTimeStamp(startTime);
        DateTime serverTime;
        serverTime = DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
        if (serverTime.Hour >= 18)
        {
            endTime = endTime.AddDays(1);
        }
        TimeSpan span = endTime.Subtract(serverTime);
        TimeSpan timeResidue = new TimeSpan(0, 0, (int)span.TotalSeconds);
        if (timeResidue.TotalSeconds <= 0)
        {
            CancelBetCutDown();
            adventureWnd.SetJackPotInfo();
        }
        else
        {
            adventureWnd.SetTimeNotBet(timeResidue.ToString());
        }
    }

    /// <summary>
    /// 刷新奖池信息
    public void CancelUpdatePot()
    {
        // Cancels a pending SendPotUpdate, if one was scheduled.
        CancelInvoke("SendPotUpdate");
    }

    /// <summary>
    /// Updates the pot.
    public void StartUpdatePot(float invokeTime)
    {
        // At most one refresh is pending: calling again cancels the old one and starts the delay
        // over.
        CancelInvoke("SendPotUpdate");
        Invoke("SendPotUpdate", invokeTime);
    }

    private void SendPotUpdate()
    {
        // The reply goes through the 14037 listener to GetPoolInfo, the same as the first request.
        SessionMgr.Instance().SendJackPotInfo();
    }

    /// <summary>
    /// 奖池底部处理弹起
    public void GetPoolSingInfo()
    {
        // The bet taken: the pool's info is asked again, so the panel shows the bet.
        SessionMgr.Instance().SendJackPotInfo();
    }
    /// <summary>
    /// 灵力榜
    void OnClickTopThreeBtn()
    {
        // Opens the top-three window for the jackpot.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_JackPotTopThree);
    }



    /// <summary>
    /// 碎片分解
    /// </summary>

    public void OnSoulSMClick()
    {
        // isListener stays false while the condense panel is built, which keeps GetDataCircle from
        // loading more rows until GoOnListener turns it back on.
        adventureWnd.isListener = false;
        adventureWnd.ShowCondensePanel();
        adventureWnd.firstItemType = AdventureWnd.ItemType.MoneyGold;
    }

    /// <summary>
    /// 精炼点击
    /// </summary>
    public void OnCondenesSoulSell()
    {
        // The row is the parent of the clicked button, and its soulCount is passed to the input
        // dialog as the amount to split; the dialog's OK is routed by name to
        // OnInputDialogOkBtnClick.
        GameObject btn = UICamera.currentTouch.current;
        selectObj = btn.transform.parent.gameObject;
        UIData data = selectObj.GetComponent<UIData>();
        int count = ((FollowerVo)data.Data).soulCount;
        DialogInputWnd dialogtWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT) as DialogInputWnd;
        if (dialogtWnd == null)
        {
            return;
        }
        dialogtWnd.SetTitle("碎片分解");
        dialogtWnd.SetDes("请输入碎片的分解数量:");
        dialogtWnd.SetDelta(1, 1, 10, 10, 10, 10, 30, 30);
        dialogtWnd.SetDialogType(1, count, adventureWnd.GetYuanSoulPrice(((FollowerVo)data.Data).resId), PropType.YuanSoul, true, true, 1);
        dialogtWnd.SetOkBtnClickDelegate(gameObject, "OnInputDialogOkBtnClick");
    }

    public void ResetCondensePanel(UIPanel panel)
    {
        // As with the level-reward panel, the reclip waits 0.2 s and the first rows are then
        // added.
        StartCoroutine(ReSetCondensePanel(panel));
    }

    IEnumerator ReSetCondensePanel(UIPanel panel)
    {
        yield return new WaitForSeconds(0.2f);
        GameTools.ResetCenterPanelClip(panel);
        adventureWnd.AddSoulList();
    }

    /// <summary>
    /// 碎片分解弹起面板
    /// </summary>
    public void OnSoulSMFrameClick()
    {
        // The follower data sits on the grandparent of the clicked button; without it the click
        // does nothing.
        GameObject btn = UICamera.currentTouch.current;
        UIData data = btn.transform.parent.parent.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }
        FollowerInfoWnd followerInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
        if (followerInfoWnd == null)
        {
            return;
        }
        FollowerVo followVo = (FollowerVo)data.Data;
        followerInfoWnd.ShowInfo(followVo.resId, false, 180);
    }

    /// <summary>
    /// 碎片预分解
    /// </summary>
    public void OnInputDialogOkBtnClick()
    {
        // int.Parse throws a FormatException on text that is not a number; the amount goes out
        // together with the resId from the row that OnCondenesSoulSell stored.
        DialogInputWnd dialog = WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT) as DialogInputWnd;
        int num = int.Parse(dialog.GetInputText());

        UIData data = selectObj.GetComponent<UIData>();
        SessionMgr.Instance().SendSaleSoul(((FollowerVo)data.Data).resId, num);
    }

    public void RefreshSoulValue(int _soulValue)
    {
        // The label shows the player's current total, and the tip uses the amount passed with the
        // event.
        adventureWnd.soulValue.text = PlayerInfo.GetIns().soulValue.ToString();
        GameTools.ShowTips(BaseData.GetInst().GetTips(201040, _soulValue.ToString()));
    }

    public void UpdateSoulObj(int _soulId)
    {
        // Only the stored row is handled, and only when the event's id matches its resId. When the
        // soul is gone or at zero, the row and its list entry are removed; otherwise the row gets
        // the new data and count.
        if (selectObj != null)
        {
            FollowerVo follow = Manager<SoulMgr>.GetIns().GetSoul(_soulId);
            UIData data = selectObj.GetComponent<UIData>();
            if (((FollowerVo)data.Data).resId == _soulId)
            {
                if (follow == null || follow.soulCount == 0)
                {
                    // Lazy loading stays off while the list and table change, so GetDataCircle
                    // does not add rows meanwhile.
                    adventureWnd.isListener = false;
                    for (int i = 0; i < adventureWnd.souls.Count; i++)
                    {
                        // Only the first entry with this resId is removed.
                        if (adventureWnd.souls[i].resId == _soulId)
                        {
                            adventureWnd.souls.RemoveAt(i);
                            break;
                        }
                    }
                    // After destruction Unity's == makes selectObj compare as null, so later soul
                    // events skip it.
                    NGUITools.Destroy(selectObj);
                    adventureWnd.condense_table.repositionNow = true;
                    // The table is switched off and on so that, with repositionNow set, it lays
                    // itself out again without the removed row.
                    adventureWnd.condense_table.gameObject.SetActive(false);
                    adventureWnd.condense_table.gameObject.SetActive(true);
                    
                    adventureWnd.isListener = true;
                }
                else
                {
                    data.Data = follow;
                    UILabel lbl = GameTools.GetComponent<UILabel>("condense_soul_num", selectObj);
                    lbl.text = follow.soulCount.ToString();
                }
            }
        }
    }

    public void GoOnListener()
    {
        // Adds the next batch of up to eight rows, capped at the number of souls. With 12 rows and
        // 15 souls, length is min(20, 15) = 15, so rows 12 to 14 are added. Listening is then
        // turned back on.
        int count = adventureWnd.condense_table.children.Count;
        int length = count + 8 > adventureWnd.souls.Count ? adventureWnd.souls.Count : count + 8;
        for (int i = count; i < length; i++)
        {
            adventureWnd.AddSoulItem(i);
        }
        adventureWnd.condense_table.repositionNow = true;
        adventureWnd.isListener = true;
    }
    #region 点击神秘商店吗
    public void GoToShop()
    {
        // Asks for the shop contents; the reply arrives as event 14054 at GetMysteriousShopInfo.
        SessionMgr.Instance().SendMysteriousShopInfo();
    }
    #endregion
    #region 神秘商店
    void OnMysteriousShopClick()
    {
        // Recording the type lets MoveEnd reopen the shop later.
        adventureWnd.firstItemType = AdventureWnd.ItemType.MysteriousShop;
        SessionMgr.Instance().SendMysteriousShopInfo();
    }

    double mysteriousShopLeftTime = 0;
    bool isMyterialTimeLimit = false;

    void GetMysteriousShopInfo()
    {
        // leftTime is in milliseconds and is added to the local clock to give an absolute
        // deadline, which GetDataCircle compares against on every poll.
        mysteriousShopLeftTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(Manager<MysteriousShopVo>.GetIns().leftTime));
        adventureWnd.showMysteriousShopPanel();
        adventureWnd.setMysteriousShopHaveSoul();
    }

    void UpdateMysteriousShopInfo()
    {
        // The old shop object is destroyed and the field set to null, so GetDataCircle stops
        // ticking until showMysteriousShopPanel builds the panel again. The exchange index is
        // reset and the deadline recomputed.
        NGUITools.Destroy(adventureWnd.objMysteriousShopItemLg);
        adventureWnd.objMysteriousShopItemLg = null;

        mySterousShopExchangeIndex = 0;
        mysteriousShopLeftTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(Manager<MysteriousShopVo>.GetIns().leftTime));
        adventureWnd.showMysteriousShopPanel();
        adventureWnd.setMysteriousShopHaveSoul();
    }

    public void OnClickMysteriousShopRefreshBtn()
    {
        // The refresh count is checked before gold, so at 20 refreshes the limit tip is shown even
        // when gold would cover a refresh; below 20 gold the recharge dialog opens.
        if (Manager<MysteriousShopMgr>.GetIns().GetRefreshTimes() >= 20)
        {
            GameTools.ShowTips(201449);//今日的刷新次数已经用完
        }
        else if(PlayerInfo.GetIns().gold < 20)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            SessionMgr.Instance().SendRefreshMysteriousShopInfo();
        }
    }

    /// <summary>
    /// Static index taken from the name of the clicked shop row and reset to 0 when the shop
    /// refreshes.
    /// </summary>
    public static int mySterousShopExchangeIndex = 0;
    GameObject ClickmysteriousShopExchangeObj = null;
    /// <summary>
    /// The row's name must parse as an int, or int.Parse throws. The price is count × Concisely, so
    /// a count of 3 with Concisely 50 needs a soulValue of at least 150. If the player has less, a
    /// dialog with the ningLian button is shown instead of sending the request.
    /// </summary>
    public void OnClickMysteriousShopExchangeBtn()
    {
        GameObject button = UICamera.currentTouch.current;
        ClickmysteriousShopExchangeObj = button.transform.parent.gameObject;
		mySterousShopExchangeIndex = int.Parse(ClickmysteriousShopExchangeObj.name);
        UIData data = ClickmysteriousShopExchangeObj.GetComponent<UIData>();
        if (data != null)
        {
            MysteriousShopVo mysteriousVo = (MysteriousShopVo)data.Data;
            IDictionary propData = BaseData.GetInst().GetPropData(mysteriousVo.resid);
            int concisely = int.Parse(propData["Concisely"].ToString());
            if (PlayerInfo.GetIns().soulValue >= mysteriousVo.count * concisely)
            {
                SessionMgr.Instance().SendMysteriousShopExchange(mysteriousVo.resid);
            }
            else
            {
                DialogWnd dialogWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG) as DialogWnd;
                if (dialogWnd == null)
                {
                    return;
                }
                NGUITools.SetActive(dialogWnd.lblTitle.gameObject, false);
                NGUITools.SetActive(dialogWnd.ningLianBtn.gameObject, true);
                NGUITools.SetActive(dialogWnd.okBtn.gameObject, false);
                dialogWnd.SetTitle("提醒");
                dialogWnd.lblTitle.gameObject.SetActive(true);
                dialogWnd.SetTxt(BaseData.GetInst().GetTips(201082));
            }
        }
    }

    void successExchangeInfo()
    {
        // Exchange confirmed: only a tip is shown here, and the row itself is updated by
        // updateMysteriousShopEvent.
        GameTools.ShowTips(201081);
    }

    void updateMysteriousShopEvent(int _resid)
    {
        // Only the last clicked row is updated, and only when its resid matches the event's. It is
        // marked as exchanged, its button is hidden, and the soul count label is refreshed.
        if (ClickmysteriousShopExchangeObj != null)
        {
            UIData data = ClickmysteriousShopExchangeObj.GetComponent<UIData>();
            if (((MysteriousShopVo)data.Data).resid == _resid)
            {
                UISprite haveExchangedIcon = GameTools.GetComponent<UISprite>("MysteriousShop_Sprite_HaveExchangedIcon", ClickmysteriousShopExchangeObj);
                GameObject exchangeBtnObj = GameTools.GetGameObject("MysteriousShop_Btn_Exchange", ClickmysteriousShopExchangeObj);
                NGUITools.SetActive(haveExchangedIcon.gameObject, true);
                NGUITools.SetActive(exchangeBtnObj.gameObject, false);
				adventureWnd.mysteriousShopHaveSoulCount.text = PlayerInfo.GetIns().soulValue.ToString();
            }
        }
       
    }

    public void OnGotoNingLianBtn()
    {
        // Opens the condense panel from the shop; lazy loading is off while the panel is built, as
        // in OnSoulSMClick.
        adventureWnd.isListener = false;
        adventureWnd.ShowCondensePanel();
    }
    

    public void ResetMysteriousShopPanel(UIPanel panel)
    {
        // The list panel is reclipped 0.2 s later and the shop items are added after that.
        StartCoroutine(ResetMysteriousShop_ListPanel(panel));
    }

    IEnumerator ResetMysteriousShop_ListPanel(UIPanel panel)
    {
        yield return new WaitForSeconds(0.2f);
        GameTools.ResetCenterPanelClip(panel);
        adventureWnd.AddMysteriousShopList();
    }

    public void OnClickExchangeHighFrame()
    {
        // The row's data decides the window: resids above 73000 open the follower window, and all
        // others the prop window.
        GameObject button = UICamera.currentTouch.current;
        GameObject parent = button.transform.parent.gameObject;
        UIData data = parent.GetComponent<UIData>();
        if (data != null)
        {
            MysteriousShopVo mysteriousVo = (MysteriousShopVo)data.Data;
            if (mysteriousVo.resid > 73000)
            {
                FollowerInfoWnd followerInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
                if (followerInfoWnd == null)
                {
                    return;
                }
                followerInfoWnd.ShowInfo(mysteriousVo.resid, false);
            }
            else
            {
                PropInfoWnd propInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO) as PropInfoWnd;
                if (propInfoWnd == null)
                {
                    return;
                }
                propInfoWnd.SetProp(mysteriousVo.resid, -1);
            }
        }
    }
    #endregion

    //积分排位隐藏其他界面的物品
    public void HideGameObject()
    {
        // Every child of the large grid except the one GetNoActiveGameObj returns is hidden and
        // moved to the origin; the busy flag is cleared at the end.
        GameObject noActive = adventureWnd.GetNoActiveGameObj();
        for (int i = 0; i < adventureWnd.GetLGGrid().transform.childCount; i++)
        {
            GameObject child = adventureWnd.GetLGGrid().transform.GetChild(i).gameObject;
            if (child != noActive)
            {
                child.SetActive(false);
                child.transform.localPosition = Vector3.zero;
            }
        }
        WndMgr.Instance().SetShowing(false);
    }
}
