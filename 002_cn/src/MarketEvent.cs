/*
 * Drives the market window: it listens for shop, recruit, bag and inventory messages, sends
 * recruit and purchase requests when its buttons are clicked, and animates the panel in and
 * between tabs. Show schedules ShowMarketPanel, which picks the tab from wnd.marketOptType and
 * then slides the panel up through BeginMove and MoveEnd. getRecruitInfo turns the server's
 * cooldown offsets into stored timestamps. GetDataCircle, repeated every 0.1 s from Start, reads
 * those timestamps to refresh the countdown labels and the *isren flags. OnRecruitBtnClick then
 * reads those flags to decide whether a gold check applies before sending a recruit request.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class MarketEvent : BaseEvent
{
    private MarketWnd wnd;

    private GameObject addBtn;
    private GameObject reduceBtn;

    private GameObject market_panel;

    /// <summary>
    /// Server-supplied millisecond offsets copied from MallMgr.timeTemp in getRecruitInfo, from
    /// index 0, 1 and 2 respectively.
    /// </summary>
    public long ShiTimeStamp;
    public long baiTimeStamp;
    public long wanTimeStamp;

    /// <summary>
    /// Absolute timestamps built in getRecruitInfo by adding the matching offset to DateTime.Now;
    /// GetDataCircle passes them to GameTools.GetTimeDelta each tick to get the remaining
    /// countdown.
    /// </summary>
    public double shibetweenTime;
    public double baibetweenTime;
    public double wanbetweenTime;

    /// <summary>
    /// Set true by OnPropBuyBtnClick and false by OnGiftBuyBtnClick, so AddPropInfo only refreshes
    /// the prop list after a prop purchase.
    /// </summary>
    private bool isDaoBuyBtn = false;

    private bool isdown = false; //十抽
    private bool baiIsDown = false;//百抽
    private bool wanIsDown = false;//万抽

    /// <summary>
    /// True while GetDataCircle sees a countdown still running for that row. While a flag is true,
    /// OnRecruitBtnClick requires gold (10, 100 or 200) before sending a recruit; while it is
    /// false, the recruit is sent without a gold check.
    /// </summary>
    private bool shiisren = false;
    private bool baiisren = false;
    private bool wanisren = false;

    private int soulResId;
    private int soulCount;
    private int libaoid;
    /// <summary>
    /// Resource id of the last prop chosen in OnPropBuyBtnClick; it is also written to PlayerPrefs
    /// under "daojuId", which is where OnInputDialogOkBtnClick reads it back.
    /// </summary>
    private int daoid;

    private int insId;

    private ArrayList followerListId = new ArrayList();
    /// <summary>
    /// Public static record of the row last clicked in OnTenRecruitBtnClick (0, 1 or 2); it is set
    /// before the gold check, so it changes even when the recharge dialog opens instead of a
    /// request.
    /// </summary>
    public static int recruitType = 0;

    /// <summary>
    /// Caches the market window, subscribes the handlers below to game messages, requests fresh
    /// data once, and starts the polling of GetDataCircle.
    /// </summary>
    void Start()
    {
        wnd = (MarketWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_MARKET);

        //游戏数据监听
        Messenger.AddListener((int)EventID.SHOP_UPDATE, getShopInfo);
        Messenger.AddListener((int)EventID.MarketBuyingRS, getShopBuyInfo);
        Messenger.AddListener((int)EventID.SHOP_UPDATE_FOLLOW, getShopRecruitInfo);

        Messenger.AddListener((int)EventID.FollowerSeriesRecruit, getShopSeriesRecruitInfo);
        Messenger.AddListener((int)EventID.SESSION_RECRUIT, getRecruitInfo);
        Messenger.AddListener<int>((int)EventID.ADDFOLLOWER, OnAddFollList);
        Messenger.AddListener<int>((int)EventID.ADDSOUL, onAddSoulList);
        Messenger.AddListener((int)EventID.NetBagData, getBagInfo);

        Messenger.AddListener((int)EventID.MODPROP, UpdatePropsList);
        Messenger.AddListener((int)EventID.ADDPROP, UpdatePropsList);
        //更新道具面板
        Messenger.AddListener((int)EventID.ADDEQUIP, getEquipInfo);

        Messenger.AddListener<int>((int)EventID.ADDMATERIAL, UpdateMaterialInfo); //增加材料
        Messenger.AddListener<int>((int)EventID.MODCOUNT, UpdateMaterialInfo);//消耗材料

        Messenger.AddListener((int)EventID.GameDisconnection, UpdateGameDisconnect);

        // Called directly so the initial data requests go out on open, not only after a
        // disconnection message.
        UpdateGameDisconnect();
        // Runs immediately and then every 0.1 s for the life of this component.
        InvokeRepeating("GetDataCircle", 0f, 0.1f);
    }

    /// <summary>
    /// Calls base.Close, then unsubscribes each of the fourteen listeners registered in Start with
    /// the same generic signatures so the delegates match; any listener added in Start needs a
    /// matching removal here.
    /// </summary>
    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener((int)EventID.SHOP_UPDATE, getShopInfo);
        Messenger.RemoveListener((int)EventID.MarketBuyingRS, getShopBuyInfo);
        Messenger.RemoveListener((int)EventID.SHOP_UPDATE_FOLLOW, getShopRecruitInfo);

        Messenger.RemoveListener((int)EventID.FollowerSeriesRecruit, getShopSeriesRecruitInfo);
        Messenger.RemoveListener<int>((int)EventID.ADDFOLLOWER, OnAddFollList);
        Messenger.RemoveListener((int)EventID.SESSION_RECRUIT, getRecruitInfo);

        Messenger.RemoveListener<int>((int)EventID.ADDSOUL, onAddSoulList);
        Messenger.RemoveListener((int)EventID.NetBagData, getBagInfo);

        Messenger.RemoveListener((int)EventID.MODPROP, UpdatePropsList);
        Messenger.RemoveListener((int)EventID.ADDPROP, UpdatePropsList);
        //更新道具面板
        Messenger.RemoveListener((int)EventID.ADDEQUIP, getEquipInfo);

        Messenger.RemoveListener<int>((int)EventID.ADDMATERIAL, UpdateMaterialInfo);
        Messenger.RemoveListener<int>((int)EventID.MODCOUNT, UpdateMaterialInfo);

        Messenger.RemoveListener((int)EventID.GameDisconnection, UpdateGameDisconnect);
    }

    /// <summary>
    /// Marks the window manager as showing and defers ShowMarketPanel by 0.6 s; market_panel must
    /// be found here because BeginMove uses it. The chain then runs: panel appears at 0.6 s, clips
    /// reset at 0.7 s, MoveEnd at 1.1 s, and SendRQ and the guide broadcast at 1.6 s.
    /// </summary>
    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        market_panel = GameTools.GetGameObject("market_panel", this.gameObject);
        Invoke("ShowMarketPanel", 0.6f);
    }

    /// <summary>
    /// Set true by OnLiBaoHighFrame; nothing in this class clears it.
    /// </summary>
    static public bool isLiBaoHighFrameDown = false;

    /// <summary>
    /// Re-requests shop recruit, bag, props, equipment count and each equipment and material
    /// category; it runs once from Start and again on every GameDisconnection message.
    /// </summary>
    private void UpdateGameDisconnect()
    {
        SessionMgr.Instance().SendGetShopRecruitInfo();//商店
        SessionMgr.Instance().SendGetBagInfoRQ();//礼包
        SessionMgr.Instance().SendGetShopPropsInfo();//道具
        SessionMgr.Instance().SendGetEquipCountRQ();//获取装备数量			
        SessionMgr.Instance().SendGetWeaponInfoRQ();
        SessionMgr.Instance().SendGetBeltInfoRQ();
        SessionMgr.Instance().SendGetClothesInfoRQ();
        SessionMgr.Instance().SendGetOrnamentInfoRQ();
        SessionMgr.Instance().SendGetMaterialInfoRQ();
    }

    /// <summary>
    /// Selects the tab named by wnd.marketOptType, highlighting its button and filling its panel,
    /// then starts the entry animation; an OptType outside the three cases goes straight to
    /// BeginMove.
    /// </summary>
    private void ShowMarketPanel()
    {
        switch (wnd.marketOptType)
        {
            case MarketWnd.OptType.Recruit:
                wnd.SetBtnActive(MarketWnd.OptType.Recruit);
                wnd.ShowRecruitPanel();
                break;
            case MarketWnd.OptType.Prop:
                wnd.SetBtnActive(MarketWnd.OptType.Prop);
                wnd.ShowPropsPanel();
                break;
            case MarketWnd.OptType.Gift:
                wnd.SetBtnActive(MarketWnd.OptType.Gift);
                wnd.ShowGiftBagPanel();
                break;
        }
        BeginMove();
    }

    /// <summary>
    /// Activates the panel and tweens it in from y = -2 over 0.5 s; MoveEnd is scheduled for the
    /// same 0.5 s so it fires as the tween finishes, and the panel clips are reset 0.1 s in.
    /// </summary>
    private void BeginMove()
    {
        market_panel.SetActive(true);
        iTween.MoveFrom(market_panel, iTween.Hash("y", -2f, "time", .5f, "easetype", "easeOutCubic"));

        Invoke("MoveEnd", .5f);

        Music.getInit().PlaySound("FaerieShow");
        Invoke("ResetMarketPanel", 0.1f);
    }

    /// <summary>
    /// Broadcasts the beginners-guide state change only while the player's level is below 4.
    /// </summary>
    private void BeginnersGuideBroadcast()
    {
        if (PlayerInfo.GetIns().lv < 4)
        {
            BeginnersGuideMessenger.Broadcast<bool>(BeginnersGuideMessenger.BEGINNERS_STATECHANGE, true);
        }
    }

    /// <summary>
    /// Clears the showing flag set in Show, tells the window it is ready, and delays SendRQ and the
    /// guide broadcast by a further 0.5 s.
    /// </summary>
    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);

        wnd.ShowCompleted();
        Invoke("SendRQ", .5f);
        Invoke("BeginnersGuideBroadcast", .5f);
    }


    private void ResetMarketPanel()
    {
        GameTools.ResetPanelClip(wnd.pnlGiftBag, true);
        GameTools.ResetPanelClip(wnd.pnlProps, true);
        GameTools.ResetPanelClip(wnd.pnlRecruit, true);
    }


    private void SendRQ()
    {
    }


    public void OnAddFollList(int insID)
    {
    }

    public void onAddSoulList(int insID)
    {
    }

    /// <summary>
    /// Handles SHOP_UPDATE_FOLLOW. The loop keeps the resId of the last soul entry whose flag is 1,
    /// since later matches overwrite earlier ones. MallMgr.type then picks the result view. Type 1
    /// shows the recruited follower, and nothing opens if FollowerMgr has no follower for
    /// followerInsid. Type 2 shows the soul by soulid, and any other type opens no window.
    /// </summary>
    public void getShopRecruitInfo()
    {
        List<FollowerVo> lists = Manager<MallMgr>.GetIns().GetsoullList();
        if (lists != null)
        {
            for (int i = 0; i < lists.Count; i++)
            {
                if (lists[i].flag == 1)
                {
                    soulResId = lists[i].resId;
                }
            }
        }
        if (Manager<MallMgr>.GetIns().type == 1)
        {
            FollowerVo follower = Manager<FollowerMgr>.GetIns().GetFollower(Manager<MallMgr>.GetIns().followerInsid, false);
            if (follower != null)
            {
                RecruitWnd recruitWnd = (RecruitWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECRUIT); //召唤信息界面
                if (recruitWnd == null)
                {
                    return;
                }
                recruitWnd.ShowWnd(follower, WndID.WND_ID_MARKET);

                recruitWnd.setRecruitGameObject();   //显示三个门派图片
                recruitWnd.SetGridButton(follower.resId, true);
            }
        }
        if (Manager<MallMgr>.GetIns().type == 2)
        {
            RecruitWnd recruitWnd = (RecruitWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECRUIT); //召唤信息界面
            if (recruitWnd == null)
            {
                return;
            }
            recruitWnd.showSoulWnd(Manager<MallMgr>.GetIns().soulid, WndID.WND_ID_MARKET);

            recruitWnd.setRecruitGameObject();
            recruitWnd.showSoulBtn();
            recruitWnd.SetGridButton(Manager<MallMgr>.GetIns().soulid, true);
        }
    }

    /// <summary>
    /// Reply to a series recruit sent by OnTenRecruitBtnClick: refreshes the first-recruit state
    /// and opens the series-recruit window.
    /// </summary>
    public void getShopSeriesRecruitInfo()
    {
        wnd.isFirstRecruit();
        WndMgr.Instance().ShowWnd(WndID.WND_ID_SeriesRecruit);
    }

    public void getBagInfo()
    {
    }

    public void getEquipInfo()
    {
    }

    /// <summary>
    /// Reacts to prop add and change messages only while the Prop tab is current.
    /// </summary>
    public void UpdatePropsList()
    {
        if (wnd.currType != MarketWnd.OptType.Prop)
        {
            return;
        }
        wnd.UpdatePropCount();
    }

    /// <summary>
    /// Refreshes the full prop list only after a prop purchase (isDaoBuyBtn) whose shop entry,
    /// looked up by daoid, has type 1.
    /// </summary>
    public void AddPropInfo()
    {
        GDebug.Log5("AddPropInfo");
        if (isDaoBuyBtn)
        {
            IDictionary curData = BaseData.GetInst().GetShopData(daoid);
            if (int.Parse(curData["type"].ToString()) == 1)
            {
                if (wnd.propsTable != null)
                {
                    wnd.UpdatePropsList();
                }
            }
        }
    }


    /// <summary>
    /// Returns early when the shop has no data for resId; otherwise refreshes prop counts for type
    /// 1 entries once the props table exists.
    /// </summary>
    public void AddMaterialInfo(int resId)
    {
        IDictionary curData = BaseData.GetInst().GetShopData(resId);
        if (curData == null) return;
        if (int.Parse(curData["type"].ToString()) == 1)
        {
            if (wnd.propsTable != null)
            {
                wnd.UpdatePropCount();
            }
        }
    }

    /// <summary>
    /// Listener for both ADDMATERIAL and MODCOUNT. It updates just the entry for resId, and only
    /// when resId has shop data of type 1, the Prop tab is current and the props table exists.
    /// </summary>
    public void UpdateMaterialInfo(int resId)
    {
        IDictionary curData = BaseData.GetInst().GetShopData(resId);
        if (curData == null) return;
        if (wnd.currType != MarketWnd.OptType.Prop)
        {
            return;
        }
        if (int.Parse(curData["type"].ToString()) == 1)
        {
            if (wnd.propsTable != null)
            {
                wnd.UpdatePropPanel(resId);
            }
        }
    }

    /// <summary>
    /// Converts each cooldown offset from MallMgr.timeTemp into an absolute stamp; for example an
    /// offset of 3600000 ms gives the stamp of the moment one hour from now. GetDataCircle counts
    /// down to these stamps.
    /// </summary>
    public void getRecruitInfo()
    {
        wnd.isFirstRecruit();
        ShiTimeStamp = Manager<MallMgr>.GetIns().timeTemp[0];
        baiTimeStamp = Manager<MallMgr>.GetIns().timeTemp[1];
        wanTimeStamp = Manager<MallMgr>.GetIns().timeTemp[2];
        shibetweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(ShiTimeStamp));
        baibetweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(baiTimeStamp));
        wanbetweenTime = GameTools.GetTimeStamp(DateTime.Now.AddMilliseconds(wanTimeStamp));
        wnd.GetRemainAgainPur();
    }

    /// <summary>
    /// Shows the purchase-done tip whenever the buy reply arrives.
    /// </summary>
    public void getShopBuyInfo()
    {        
        GameTools.ShowTips((int)Message.DaojuYigoumai);
    }

    public void getShopInfo()
    {
    }

    /// <summary>
    /// Highlights the chosen tab button and slides from the current panel to the chosen one through
    /// ScrollPanel; the two handlers below do the same for their tabs.
    /// </summary>
    private void OnRecruitOptBtnClick()
    {
        wnd.SetBtnActive(MarketWnd.OptType.Recruit);
        ScrollPanel(wnd.GetCurrType(), MarketWnd.OptType.Recruit);
    }

    private void OnPropsOptBtnClick()
    {
        wnd.SetBtnActive(MarketWnd.OptType.Prop);
        ScrollPanel(wnd.GetCurrType(), MarketWnd.OptType.Prop);
    }

    private void OnGiftBagOptBtnClick()
    {
        wnd.SetBtnActive(MarketWnd.OptType.Gift);
        ScrollPanel(wnd.GetCurrType(), MarketWnd.OptType.Gift);
    }

    private void OnRechargeOptBtnClick()
    {
        RechargeWnd recharge = (RechargeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
        if (recharge == null)
        {
            return;
        }
    }

    /// <summary>
    /// Re-enables all three recruit button colliders after waitTime seconds, ending the lock set in
    /// OnRecruitBtnClick.
    /// </summary>
    IEnumerator BtnRecruitNormal(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        wnd.btnRecruitItme1.collider.enabled = true;
        wnd.btnRecruitItme2.collider.enabled = true;
        wnd.btnRecruitItme3.collider.enabled = true;
    }

    /// <summary>
    /// Series recruit: the clicked button's parent UIData holds the row (0, 1 or 2). Each row needs
    /// a minimum gold balance (1800, 900, 90); below it the recharge dialog opens, otherwise the
    /// matching series request is sent and the reply arrives through getShopSeriesRecruitInfo. Any
    /// other Data value, or no UIData, does nothing.
    /// </summary>
    private void OnTenRecruitBtnClick()
    {
        GameObject curMapItem = UICamera.currentTouch.current;
        UIData curBtnData = curMapItem.transform.parent.GetComponent<UIData>();
        if (curBtnData != null)
        {
            int curCityData = (int)curBtnData.Data;
            if (curCityData == 0)  //万年玄龟
            {
                recruitType = 0;
                if (PlayerInfo.GetIns().gold < 1800)
                {
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                }
                else
                {
                    SessionMgr.Instance().SendFollowerSeriesRecruit((uint)MarketSeriesRecruitType.MarketSeriesRecruitType_one);
                }
            }
            else if (curCityData == 1)//百年玄影
            {
                recruitType = 1;
                if (PlayerInfo.GetIns().gold < 900)
                {
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                }
                else
                {
                    SessionMgr.Instance().SendFollowerSeriesRecruit((uint)MarketSeriesRecruitType.MarketSeriesRecruitType_hundred);
                }
            }
            else if (curCityData == 2)//十年玄灵
            {
                recruitType = 2;
                if (PlayerInfo.GetIns().gold < 90)
                {
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                }
                else
                {
                    SessionMgr.Instance().SendFollowerSeriesRecruit((uint)MarketSeriesRecruitType.MarketSeriesRecruitType_ten);
                }
            }
        }
    }

    /// <summary>
    /// Single recruit for row 2, 1 or 0 taken from the parent's UIData. Only the clicked row's
    /// collider stays enabled, and all three come back after 2 s, so the other rows cannot be
    /// clicked meanwhile. A recruit info request always follows, even when the recharge dialog
    /// opened instead.
    /// </summary>
    private void OnRecruitBtnClick()
    {
        GameObject curMapItem = UICamera.currentTouch.current;
        UIData curBtnData = curMapItem.transform.parent.GetComponent<UIData>();
        if (curBtnData != null)
        {
            int curCityData = (int)curBtnData.Data;
            if (curCityData == 2)
            {
                wnd.btnRecruitItme1.collider.enabled = false;
                wnd.btnRecruitItme2.collider.enabled = false;
                wnd.btnRecruitItme3.collider.enabled = true;
                StartCoroutine(BtnRecruitNormal(2.0f));
                isdown = true;
                // With free uses left, gold of at least 10 is needed only while the countdown
                // runs; with none left it is always needed.
                if (Manager<MallMgr>.GetIns().freeCount[0] > 0)
                {
                        if (shiisren)
                        {
                            if (PlayerInfo.GetIns().gold < 10)
                            {
                                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                            }
                            else
                            {
                                SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_ten);
                            }
                        }
                        else
                        {
                            SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_ten);
                        }
                }
                else
                {
                    if (PlayerInfo.GetIns().gold < 10)
                    {
                        WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                    }
                    else
                    {
                        SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_ten);
                    }
                }
                SessionMgr.Instance().SendGetShopRecruitInfo();
            }
            else if (curCityData == 1)//百年玄影
            {
                wnd.btnRecruitItme1.collider.enabled = false;
                wnd.btnRecruitItme2.collider.enabled = true;
                wnd.btnRecruitItme3.collider.enabled = false;
                StartCoroutine(BtnRecruitNormal(2.0f));
                baiIsDown = true;
                // Row 1 has no free-count check here: the baiisren flag alone decides whether the
                // 100-gold minimum applies; row 0 below works the same way with wanisren and 200.
                if (baiisren)
                {
                    if (PlayerInfo.GetIns().gold < 100)
                    {
                        WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                    }
                    else
                    {
                        SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_hundred);
                    }
                }
                else
                {
                    SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_hundred);
                }
                SessionMgr.Instance().SendGetShopRecruitInfo();
            }
            else if (curCityData == 0)
            {
                wnd.btnRecruitItme1.collider.enabled = true;
                wnd.btnRecruitItme2.collider.enabled = false;
                wnd.btnRecruitItme3.collider.enabled = false;
                StartCoroutine(BtnRecruitNormal(2.0f));
                wanIsDown = true;
                if (wanisren)
                {
                    if (PlayerInfo.GetIns().gold < 200)
                    {
                        WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                    }
                    else
                    {
                        SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_thousand);
                    }
                }
                else
                {
                    SessionMgr.Instance().SenddFollowerShopRecruit((uint)MarketRecruitType.MarketRecruitType_thousand);
                }
                SessionMgr.Instance().SendGetShopRecruitInfo();
            }
        }
    }

    /// <summary>
    /// Prop purchase step one. Cost is the shop entry's value when it is positive, else its price:
    /// value 0 and price 50 gives 50. Too little gold opens the recharge dialog. Otherwise a
    /// quantity dialog opens whose OK button calls OnInputDialogOkBtnClick on this object by name,
    /// so that method must keep its name.
    /// </summary>
    private void OnPropBuyBtnClick()
    {

        isDaoBuyBtn = true;

        GameObject curMapItem = UICamera.currentTouch.current;
        UIData curBtnData = curMapItem.transform.parent.GetComponent<UIData>();
        PackageVo curPackage = (PackageVo)curBtnData.Data;
        int cost = 0;
        daoid = curPackage.resId;
        // Persisted so the OK handler, which runs later from the dialog, can recover the prop id.
        PlayerPrefs.SetInt("daojuId", daoid);
        IDictionary curData = BaseData.GetInst().GetShopData(curPackage.resId);
        if (int.Parse(curData["value"].ToString()) > 0)
        {
            cost = int.Parse(curData["value"].ToString());
        }
        else
        {
            cost = int.Parse(curData["price"].ToString());
        }
        string name = curData["name"].ToString();
        if (PlayerInfo.GetIns().gold < cost)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            DialogInputWnd dialog = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
            if (dialog == null)
            {
                return;
            }
            dialog.SetDialogType(1, 0, cost,PropType.Gold);
            dialog.SetTitle("购买道具");
            dialog.SetDes("您购买" + name + "的数量");
            dialog.SetPrice(cost, PropType.Gold);
            dialog.HideMaxBtn();
            dialog.SetOkBtnClickDelegate(this.gameObject, "OnInputDialogOkBtnClick");
        }
    }

    /// <summary>
    /// Sends the prop purchase with the quantity typed into the dialog and the id saved under
    /// "daojuId"; does nothing if the dialog window is not found.
    /// </summary>
    public void OnInputDialogOkBtnClick()
    {
        DialogInputWnd dialogInput = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        if (dialogInput != null)
        {
            int num = int.Parse(dialogInput.GetInputText());

            int daojuId = PlayerPrefs.GetInt("daojuId");

            Debug.Log("道具id = " + daojuId);

            SessionMgr.Instance().SendShopBuy(daojuId, (int)ShopType.ShopType_prop, num);
        }
    }

    /// <summary>
    /// Gift purchase: cost is chosen as for props, but the VIP level check comes before the gold
    /// check. Too low a VIP level shows a dialog with the VIP button wired to OnVIPBtnClick;
    /// otherwise enough gold sends a purchase of quantity 1.
    /// </summary>
    private void OnGiftBuyBtnClick()
    {
        isDaoBuyBtn = false;
        GameObject curMapItem = UICamera.currentTouch.current;
        UIData curBtnData = curMapItem.transform.parent.GetComponent<UIData>();
        PackageVo curPackage = (PackageVo)curBtnData.Data;
        int cost = 0;
        libaoid = curPackage.resId;
        IDictionary curData = BaseData.GetInst().GetShopData(curPackage.resId);
        if (int.Parse(curData["value"].ToString()) > 0)
        {
            cost = int.Parse(curData["value"].ToString());
        }
        else
        {
            cost = int.Parse(curData["price"].ToString());
        }

        if (PlayerInfo.GetIns().viplv < int.Parse(curData["vip"].ToString()))
        {
            DialogWnd dlg = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (dlg == null)
            {
                return;
            }
            NGUITools.SetActive(dlg.lblTitle.gameObject, false);
            NGUITools.SetActive(dlg.vipBtn.gameObject, true);
            NGUITools.SetActive(dlg.okBtn.gameObject, false);
            dlg.SetTitle("VIP等级不足");
            dlg.lblTitle.gameObject.SetActive(true);
            dlg.SetTxt(BaseData.GetInst().GetTips(201134, curData["vip"].ToString()));
            dlg.lblContent.transform.localPosition = new Vector3(0, 20, -2);
            dlg.lblContent.transform.localScale = new Vector3(30, 30, 1);
            dlg.SetVIPBtnClickDelegate(this.gameObject, "OnVIPBtnClick");
        }
        else
        {
            if (PlayerInfo.GetIns().gold < cost)
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
            }
            else
            {
                SessionMgr.Instance().SendShopBuy(libaoid, (int)ShopType.ShopType_gift, 1);
                //移除对象
                int gitIndex = wnd.GetGiftIndexByData(curPackage);
                wnd.RemoveGiftByData(curPackage);

                // For a gift at index 4 or higher the table tweens 300 units down in local Y from
                // its current position over 1 s.
                if (gitIndex >= 4)
                {
                    float giftTableY = wnd.giftTable.transform.localPosition.y;
                    iTween.MoveTo(wnd.giftTable.gameObject, iTween.Hash("Y", giftTableY - 300, "time", 1, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
                }
            }                                                    
                                                        
        }
    }

    /// <summary>
    /// Shows a gift's drop contents. The prop data's gateWay string loses its first and last
    /// characters, so a 5-character value keeps characters 1 to 3. The result is saved to
    /// PlayerPrefs under "libaoBoxId" before the drop window opens.
    /// </summary>
    private void OnLiBaoHighFrame()
    {
        isLiBaoHighFrameDown = true;
        GameObject curMapItem = UICamera.currentTouch.current;
        UIData curBtnData = curMapItem.transform.parent.GetComponent<UIData>();
        PackageVo curPackage = (PackageVo)curBtnData.Data;

        IDictionary curGift = BaseData.GetInst().GetPropData(curPackage.resId);

        string gateWayStr = curGift["gateWay"].ToString();
        string gateWayId = gateWayStr.Substring(1, gateWayStr.Length - 2);

        PlayerPrefs.SetString("libaoBoxId", gateWayId);

        WndMgr.Instance().ShowWnd(WndID.WND_ID_PackageDropRWnd);
    }

    /// <summary>
    /// Opens the prop detail window for the clicked item; does nothing if the parent has no UIData
    /// or the window fails to open.
    /// </summary>
    private void OnDaoJuHighFrame()
    {
        GameObject curMapItem = UICamera.currentTouch.current;
        UIData curBtnData = curMapItem.transform.parent.GetComponent<UIData>();
        if (curBtnData != null)
        {
            PackageVo curPackage = (PackageVo)curBtnData.Data;
            PropInfoWnd propInfoWnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
            if (propInfoWnd == null)
            {
                return;
            }
            propInfoWnd.SetProp(curPackage.resId, -1);
        }
    }

    private void OnVIPBtnClick()
    {
    }

    private void OnRechargeBtnClick()
    {
    }

    /// <summary>
    /// Polled every 0.1 s; skipped entirely while the socket is not connected, so labels keep their
    /// last text.
    /// </summary>
    void GetDataCircle()
    {
        if (!JFSocket.GetInstance().tclientEx.Connected)
            return;
        // Row 2 uses freeCount[0]: fewer than 5 free uses left means a countdown may apply, and 0
        // left shows the used-up label and the gold cost.
        if (Manager<MallMgr>.GetIns().freeCount[0] < 5)
        {
            if (Manager<MallMgr>.GetIns().freeCount[0] == 0)
            {
                wnd.ResetRecruitItemInforLabel(2, "今日免费召唤次数用尽");
                NGUITools.SetActive(wnd.shiPlayGold, true);
                NGUITools.SetActive(wnd.spriteShi.gameObject, true);
                NGUITools.SetActive(wnd.firstShiRecruit, false);
            }
            else
            {
                TimeSpan time = GameTools.GetTimeDelta(shibetweenTime);
                // Countdown finished: the free recruit is available, so shiisren is cleared and
                // the remaining count is shown.
                if (time.TotalSeconds <= 0)
                {
                    NGUITools.SetActive(wnd.shiPlayGold, false);
                    isdown = false;
                    shiisren = false;
                    wnd.ResetRecruitItemInforLabel(2, "今日可免费召唤" + Manager<MallMgr>.GetIns().freeCount[0] + "次");
                    NGUITools.SetActive(wnd.firstShiRecruit, false);
                    NGUITools.SetActive(wnd.spriteShi.gameObject, true);
                }
                else
                {
                    // Countdown running: each field is zero-padded to two digits, so 1 h 5 min 3 s
                    // shows as 01:05:03.
                    shiisren = true;
                    wnd.ResetRecruitItemInforLabel2(2, "后免费召唤",
                        (time.Hours < 10 ? "0" + time.Hours.ToString() : time.Hours.ToString()) + ":" + (time.Minutes < 10 ? "0" + time.Minutes.ToString() : time.Minutes.ToString()) + ":" + (time.Seconds < 10 ? "0" + time.Seconds.ToString() : time.Seconds.ToString())
                    );
                    NGUITools.SetActive(wnd.shiPlayGold, true);
                }
            }
        }
        else
        {
            wnd.ResetRecruitItemInforLabel(2, "今日可免费召唤" + Manager<MallMgr>.GetIns().freeCount[0] + "次");
        }
        // Row 1 shows a countdown only when freeCount[1] is below 1; with a count left it always
        // shows one free use.
        if (Manager<MallMgr>.GetIns().freeCount[1] < 1)
        {
            TimeSpan time = GameTools.GetTimeDelta(baibetweenTime);
            if (time.TotalHours <= 0 && JFSocket.GetInstance().tclientEx.Connected)
            {
                baiisren = false;
                NGUITools.SetActive(wnd.baiPlayGold, false);
                wnd.ResetRecruitItemInforLabel(1, "今日可免费召唤" + 1 + "次");
                NGUITools.SetActive(wnd.spriteBai.gameObject, true);
                NGUITools.SetActive(wnd.firstBaiRecruit, false);
                NGUITools.SetActive(wnd.spriteBai.gameObject, true);
            }
            else
            {
                baiisren = true;
                wnd.ResetRecruitItemInforLabel2(1, "后免费召唤",
                    (time.Hours < 10 ? "0" + time.Hours.ToString() : time.Hours.ToString()) + ":" + (time.Minutes < 10 ? "0" + time.Minutes.ToString() : time.Minutes.ToString()) + ":" + (time.Seconds < 10 ? "0" + time.Seconds.ToString() : time.Seconds.ToString())
                );
                NGUITools.SetActive(wnd.baiPlayGold, true);
            }
        }
        else
        {
            wnd.ResetRecruitItemInforLabel(1, "今日可免费召唤" + 1 + "次");
        }
        if (Manager<MallMgr>.GetIns().freeCount[2] < 1)
        {
            TimeSpan time = GameTools.GetTimeDelta(wanbetweenTime);
            if (time.TotalHours <= 0)
            {
                wanisren = false;
                NGUITools.SetActive(wnd.wanPlayGold, false);
                wnd.ResetRecruitItemInforLabel(0, "今日可免费召唤" + 1 + "次");
                NGUITools.SetActive(wnd.spriteWan.gameObject, true);
                NGUITools.SetActive(wnd.firstWanRecruit, false);
                NGUITools.SetActive(wnd.spriteWan.gameObject, true);
            }
            else
            {
                wanisren = true;
                // Days are folded into the hour field here, so 1 day 3 h 4 min 5 s shows as
                // 27:04:05.
                wnd.ResetRecruitItemInforLabel2(0, "后免费召唤",
                    ((time.Days * 24 + time.Hours) < 10 ? "0" + ((time.Days * 24 + time.Hours).ToString()) : (time.Days * 24 + time.Hours).ToString()) + ":" + (time.Minutes < 10 ? "0" + time.Minutes.ToString() : time.Minutes.ToString()) + ":" + (time.Seconds < 10 ? "0" + time.Seconds.ToString() : time.Seconds.ToString())
                );
                NGUITools.SetActive(wnd.wanPlayGold, true);
            }
        }
        else
        {
            wnd.ResetRecruitItemInforLabel(0, "今日可免费召唤" + 1 + "次");
        }

    }


    /// <summary>
    /// Slides between tab panels. With no current panel, the target is simply activated. Otherwise
    /// the current panel moves to x = -1.5 over 0.3 s. A 0.6 s tween of this object to x = 0
    /// carries the oncomplete callback, so ScrollEnd runs with both types after the outgoing slide
    /// is done.
    /// </summary>
    public void ScrollPanel(MarketWnd.OptType type1, MarketWnd.OptType type2)
    {
        GameObject fromPanel = wnd.GetPanelByType(type1);
        GameObject toPanel = wnd.GetPanelByType(type2);

        if (fromPanel == null)
        {
            toPanel.SetActive(true);
            return;
        }
        MarketWnd.OptType[] types = new MarketWnd.OptType[2] { type1, type2 };
        iTween.MoveTo(fromPanel, iTween.Hash("x", -1.5f, "time", 0.3f, "easeType", "easeOutQuad"));
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "time", 0.6f, "oncomplete", "ScrollEnd", "oncompleteparams", types));
    }

    /// <summary>
    /// Hides the old panel, places the new one at x = 0 and tweens it in from x = 1.5 over 0.3 s,
    /// then lets the window record the shown tab.
    /// </summary>
    private void ScrollEnd(MarketWnd.OptType[] types)
    {
        GameObject fromPanel = wnd.GetPanelByType(types[0]);
        GameObject toPanel = wnd.GetPanelByType(types[1]);
        fromPanel.SetActive(false);
        toPanel.transform.localPosition = new Vector3(0, toPanel.transform.localPosition.y, toPanel.transform.localPosition.z);
        toPanel.SetActive(true);
        iTween.MoveFrom(toPanel, iTween.Hash("x", 1.5f, "time", 0.3f, "easeType", "easeInQuad"));
        wnd.ShowOpt(types[1]);
    }
}
