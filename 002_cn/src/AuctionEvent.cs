/*
 * Drives the auction window. Show wires the buttons, fetches AuctionWnd, restores any refresh
 * lockout, subscribes to four Messenger events and starts two repeating timers; Close removes
 * those listeners and unloads the icon assets of the cached lists. Three tabs (auction list, my
 * bids, records) are switched by toggling panel and button objects, and RefreshStatus decides
 * which list a data update redraws. Refreshes are rate-limited through a timestamp kept in
 * PlayerPrefs under "Time", together with Frequency and Remainingtimes, which Refresh, CheckTime
 * and DoSomeThing share. Bidding takes two steps: Bid stores the clicked row in selObj and opens
 * the input dialog, whose OK button calls SendAuctions, and UpdatesOne later redraws that same
 * row.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AuctionEvent : BaseEvent {

    /// <summary>
    /// Auction window view. It is fetched in Show before the first OnGetAuctionInfoDelegate call,
    /// which draws through it.
    /// </summary>
    private AuctionWnd wnd;
    GameObject auction_panel; 
    /// <summary>
    /// True while a refresh lockout is running; DoSomeThing counts it down each second and clears
    /// it once the saved Time has passed.
    /// </summary>
    private bool Remainingtimes = false;

    /// <summary>
    /// Shows a coarse label for the auction time left, rewritten every 0.1 s by EndTimer.
    /// </summary>
    UILabel Time;

    /// <summary>
    /// False makes data updates redraw the auction list; true makes them redraw the my-bids list.
    /// The tab handlers set it.
    /// </summary>
    private bool RefreshStatus = false;
    /// <summary>
    /// Set when the my-bids page opens, so that EndTimer can close the input dialog and re-request
    /// the list once when the auction time runs out.
    /// </summary>
    private bool ex = false;

    /// <summary>
    /// Timestamp of now plus remainTime, written to PlayerPrefs as auctionTime by
    /// OnGetAuctionInfoDelegate.
    /// </summary>
    private double betweenTime;
    /// <summary>
    /// Counts the refresh requests sent in the current one-minute window; Refresh allows up to five
    /// before it starts a lockout.
    /// </summary>
    private int Frequency = 0;
    private int defaultValue = 0; //出价最低值
    
    private int originalPrice = 0; //原苏拍卖价格

    GameObject obj_Auction;
    GameObject Auctions;
    GameObject Record;
    /// <summary>
    /// For each tab, one button object carries the click handler (obj_inlayBtn, obj_upGradeBtn,
    /// recordBtn) and its partner is shown in its place while that tab is open. Exactly one object
    /// of each pair is active.
    /// </summary>
    GameObject obj_inlayBtn;
    GameObject inlayBtn1;
    GameObject obj_upGradeBtn;
    GameObject upGradeBtn1;
    GameObject recordBtn;
    GameObject obj_recordBtn1;
    
    public override void Show()
    {
        base.Show();
        // Marks a window as showing; MoveEnd sets this back to false after the slide-in.
        WndMgr.Instance().SetShowing(true);

		//按键事件
        GameTools.EventClick("Auction_btn_orderBtn", gameObject, "Refresh");
        // The upGrade button opens the auction-list tab; the my-bids and records buttons are wired
        // below.
        GameTools.EventClick("Auction_obj_upGradeBtn", gameObject, "showAuctions");
        GameTools.EventClick("Auction_btn_ExchangeBtn", gameObject, "AuctionExchangeHonor");
        auction_panel = GameTools.GetGameObject("auction_panel", gameObject);

        obj_Auction = GameTools.GetGameObject("Auction_obj_Auction", gameObject);
        Auctions = GameTools.GetGameObject("Auction_obj_Auctions", gameObject);
        Record = GameTools.GetGameObject("Auction_obj_Record", gameObject);
        obj_inlayBtn = GameTools.GetGameObject("Auction_obj_inlayBtn",gameObject);
        inlayBtn1 = GameTools.GetGameObject("Auction_obj_inlayBtn1", gameObject);

        obj_upGradeBtn = GameTools.GetGameObject("Auction_obj_upGradeBtn",gameObject);
        upGradeBtn1 = GameTools.GetGameObject("Auction_obj_upGradeBtn1", gameObject);

        recordBtn = GameTools.GetGameObject("Auction_obj_recordBtn", gameObject);
        obj_recordBtn1 = GameTools.GetGameObject("Auction_obj_recordBtn1",gameObject);
        
		// Initial state has the auction-list tab current, so its clickable button is hidden and
		// its alternate is shown.
		inlayBtn1.gameObject.SetActive(false);
        upGradeBtn1.gameObject.SetActive(true);

        obj_inlayBtn.gameObject.SetActive(true);
        obj_upGradeBtn.gameObject.SetActive(false);

        recordBtn.gameObject.SetActive(true);
        obj_recordBtn1.gameObject.SetActive(false);

        GameTools.EventClick("Auction_obj_inlayBtn", gameObject, "SendMyBuyReq");
        GameTools.EventClick("Auction_obj_recordBtn",gameObject, "SendGetRecord");

        //微件部分
        Time = GameTools.GetComponent<UILabel>("Auction_text_Time",gameObject);
        //拿到界面控制
        wnd = (AuctionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_AUCTION);
		
        // Restores a lockout from an earlier visit: if the saved Time still lies ahead, the
        // countdown resumes.
        CheckTime();

        // Ticks once a second to drive the lockout countdown.
        InvokeRepeating("DoSomeThing", 0, 1f);
        // Needs wnd from above. RefreshStatus is still false here, so this draws the auction list.
        OnGetAuctionInfoDelegate();

        // Each listener added here is removed in Close. Event 10048 switches the window to the
        // my-bids page.
        Messenger.AddListener(EventID.GETAUCTION, UpdatesOne);
        Messenger.AddListener(EventID.GETAUCTIONRECORD, showRecord);
        Messenger.AddListener(10048, OnGetAuctionInfoDelegates);
        Messenger.AddListener(EventID.GET_ACUTIONINFO, OnGetAuctionInfoDelegate);

        wnd.InitAutionPage(Manager<AuctionMgr>.GetIns().GetAuctionlist(true));
        wnd.ShowupGradeBtn(true);

        //由于界面层级关系导致，需要延迟一定时间显示
        Invoke("WaitOtherWnd", 0.6f);
        //异步更新拍卖列表数据
        InvokeRepeating("GetDataCircle", 0, 0.1f);
    }

    public override void Close()
    {
        // Unity defers Destroy to the end of the frame, so the listener removal and asset
        // unloading below still run.
        base.Close();
        Messenger.RemoveListener(EventID.GET_ACUTIONINFO, OnGetAuctionInfoDelegate);
        Messenger.RemoveListener(EventID.GETAUCTION, UpdatesOne);
        Messenger.RemoveListener(10048, OnGetAuctionInfoDelegates);
        Messenger.RemoveListener(EventID.GETAUCTIONRECORD, showRecord);
        
        //删除导入的asset
        DeleteAuctionAsset(Manager<AuctionMgr>.GetIns().GetAuctionlist(false));
        // DeleteAuctionAsset ignores a null list, so any of these three may be absent.
        DeleteAuctionAsset(Manager<AuctionMgr>.GetIns().GetMyBuylist(false));
        DeleteAuctionAsset(Manager<AuctionMgr>.GetIns().GetRecordlist(false));
    }

    /// <summary>
    /// With BeginMove's own delay, the panel starts sliding 1.1 s after Show (0.6 + 0.5), and
    /// MoveEnd follows at 1.6 s.
    /// </summary>
    void WaitOtherWnd()
    {
        //主界面显示之后再显示
        Invoke("BeginMove", 0.5f);
    }

    /// <summary>
    /// Slides the panel in from y -2 to its placed position over 0.5 s; the MoveEnd delay matches
    /// the tween length.
    /// </summary>
    void BeginMove()
    {
        auction_panel.SetActive(true);
        iTween.MoveFrom(auction_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeOutCubic"));
        Invoke("MoveEnd", 0.5f);

        Music.getInit().PlaySound("FaerieShow");
    }

    /// <summary>
    /// Ends the showing state set in Show and tells the window its entry is complete.
    /// </summary>
    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    //把第一次的时间记下
    void CheckTime()
    {
        // A missing key defaults to 0, a timestamp far in the past, which means no lockout. Unlike
        // Refresh, this check adds no deltaSysTime.
        double time = double.Parse(PlayerPrefs.GetString("Time","0"));
        System.DateTime startTime = GameTools.GetDateTimeByTimeStamp(time);

        System.DateTime endTime = System.DateTime.Now;
        System.TimeSpan span = endTime.Subtract(startTime);

        // A negative span means the saved Time lies ahead, so a lockout written by Refresh is
        // still running. In that case Auction_Lbl_order is hidden and DoSomeThing shows the
        // countdown.
        if (span.TotalSeconds < 0)
        {
            GameObject des = GameTools.GetGameObject("Auction_Lbl_order", gameObject);
            des.gameObject.SetActive(false);
            Remainingtimes = true;
        }
        else
        {
            GameObject des = GameTools.GetGameObject("Auction_Lbl_order", gameObject);
            des.gameObject.SetActive(true);
            Remainingtimes = false;
        }
    }
    //拍卖时间间隔的错误提示
    private void auctionError(int ErrNwes)
    {
        GameTools.ShowTips(BaseData.GetInst().GetMixData(201335)["des"].ToString());
    }
    private void Prompt(int ErrNwes)
    {
        GameTools.ShowTips(BaseData.GetInst().GetMixData(201290)["des"].ToString());
    }
    //将分钟转换为秒
    private long TransformTime(int time) 
    {
        int SendTime = time * 60;
        long newTime = SendTime;
        return newTime;
    }
    //刷新按钮
    private void Refresh()
    {
        // Does nothing while the cached auction list is empty.
        if (Manager<AuctionMgr>.GetIns().GetAuctionlist(false).Count > 0)
        {
            double time = double.Parse(PlayerPrefs.GetString("Time", "0"));
            System.DateTime startTime = GameTools.GetDateTimeByTimeStamp(time);

            System.DateTime endTime = System.DateTime.Now;
            // Time since the saved window start, corrected by deltaSysTime. A negative value means
            // a lockout end time still lies ahead.
            System.TimeSpan span = endTime.Subtract(startTime) + GlobalData.deltaSysTime;

            if (span.TotalSeconds < 0)
            {
                GameTools.ShowTips(201097);
            }
            else if (span.TotalSeconds < 60)
            {
                // Within one minute of the window start, up to five requests go out. After a fresh
                // window Frequency is 1, so four more pass (2 to 5), and the next click inside the
                // minute triggers the lockout.
                if (Frequency < 5)
                {
                    Frequency++;
                    SessionMgr.Instance().Auction(); //显示的是拍卖列表还是求购列表

                }
                else
                {
                    // Saving now plus one minute makes the span negative until then: Refresh
                    // rejects clicks in that time and DoSomeThing counts it down.
                    GameTools.ShowTips(201097);
                    //设置一分钟后再进一次界面
                    System.DateTime nowTime = System.DateTime.Now.AddMinutes(1);//计算当前时间再过一分钟后是多少时间
                    string st = GameTools.GetTimeStamp(nowTime).ToString();  //将时间转化成时间戳字符串
                    PlayerPrefs.SetString("Time", st);  //保存当前时间戳

                    GameObject des = GameTools.GetGameObject("Auction_Lbl_order", gameObject);
                    des.gameObject.SetActive(false);
                    Remainingtimes = true;
                }
            }
            else
            {
                // A minute or more since the window start opens a new window. This request counts
                // as the first, and now becomes the window start.
                Frequency = 1;
                SessionMgr.Instance().Auction(); //显示的是拍卖列表还是求购列表

                string st = GameTools.GetTimeStamp(DateTime.Now).ToString();  //将时间转化成时间戳字符串
                PlayerPrefs.SetString("Time", st);  //保存当前时间戳
            }
        }
    }

    private void GetDataCircle()
    {
        EndTimer();
    }

    private void EndTimer()
    {
        //显示剩余时间
        long remainTime = Manager<AuctionMgr>.GetIns().remainTime;
        // Reads AuctionMgr.remainTime as a timestamp for the auction end and compares it with
        // local time shifted back by deltaSysTime.
        System.DateTime startTime = GameTools.GetDateTimeByTimeStamp(remainTime);
        System.DateTime endTime = System.DateTime.Now.Subtract(GlobalData.deltaSysTime);

        System.TimeSpan span = startTime.Subtract(endTime);

        // span.Hours is the hours part of the span (0 to 23, negative once ended), not the total
        // hours. For example, 5 h 30 min gives 5 and shows 长, while exactly 1 h gives 1 and falls
        // through to 很短.
        if (span.Hours > 12)
        {
            Time.text = "非常长";
        }
        else if (span.Hours > 6)
        {
            Time.text = "很长";
        }
        else if (span.Hours > 3)
        {
            Time.text = "长";
        }
        else if (span.Hours > 1)
        {
            Time.text = "短";
        }
        else
        {
            Time.text = "很短";
        }

        //引导踢出拍卖行时倒计时需要关闭本界面
        if (span.TotalSeconds <= 0 && ex)
        {
            // ex is cleared first, so this fires once per my-bids visit even though EndTimer keeps
            // running every 0.1 s.
            ex = false;
            WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
            SessionMgr.Instance().Auction();
        }
    }

    /// <summary>
    /// Runs each second, but only acts while a lockout is on: it shows the seconds left until the
    /// saved Time and, once that passes, restores the refresh state and reloads the lists.
    /// </summary>
    void DoSomeThing()
    {
        if (Remainingtimes)
        {
            double time = double.Parse(PlayerPrefs.GetString("Time", "0"));
            System.DateTime startTime = GameTools.GetDateTimeByTimeStamp(time);

            System.DateTime endTime =  System.DateTime.Now;

            // Seconds left until the saved Time, adjusted by deltaSysTime.
            System.TimeSpan span = startTime.Subtract(endTime) + GlobalData.deltaSysTime;
            if (span.TotalSeconds <= 0)
            {
                GameObject lblRe = GameTools.GetGameObject("cAuction_Lbl_Remainingtime", gameObject);
                lblRe.gameObject.SetActive(false);

                GameObject des = GameTools.GetGameObject("Auction_Lbl_order", gameObject);
                des.gameObject.SetActive(true);

                // Frequency goes back to 0 and both cached lists are cleared before a new auction
                // list is drawn and requested.
                Frequency = 0;
                Remainingtimes = false;

                Manager<AuctionMgr>.GetIns().AuctionClear();
                Manager<AuctionMgr>.GetIns().MyBuyClear();

                OnGetAuctionInfoDelegate();
                SessionMgr.Instance().Auction();
            }
            else
            {
                GameObject lblRe = GameTools.GetGameObject("cAuction_Lbl_Remainingtime", gameObject);
                lblRe.gameObject.SetActive(true);

                UILabel Remainingtimes = GameTools.GetComponent<UILabel>("cAuction_Lbl_Remainingtime", gameObject);
                // Shows whole seconds, truncated, so 42.7 s shows 42.
                Remainingtimes.text = ((int)span.TotalSeconds).ToString() + "秒";
            }
        }
    }

    /// <summary>
    /// Opens the glory exchange input dialog only when the player has at least 20000 silver;
    /// otherwise it shows tip 201511. The dialog's OK button calls HonorExchange on this object.
    /// </summary>
    private void AuctionExchangeHonor()
    {
		//荣耀兑换
		if(PlayerInfo.GetIns().silver < 20000)
		{
			GameTools.ShowTips(BaseData.GetInst().GetMixData(201511)["des"].ToString());
			return;
		}
        
        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
        if (wnd == null)
            return;
        wnd.SetTitle("荣誉换取");
        wnd.SetDes("您换取的荣誉值数量");
        wnd.SetOkBtnClickDelegate(gameObject, "HonorExchange");
        wnd.SetDelta(10, 10, 30, 30, 100, 100, 300, 300);
        wnd.SetDialogType(10, 0, 2000, PropType.Silver, true, true, 0);
    }

    /// <summary>
    /// Sends the typed whole number as the exchange amount, then closes the dialog. int.Parse
    /// throws on text that is not an integer, and the close call is then never reached.
    /// </summary>
    private void HonorExchange()
    {
        DialogInputWnd wnd = (DialogInputWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);

        SessionMgr.Instance().SendGloryExchange(int.Parse(wnd.GetInputText()));
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }
    /// <summary>
    /// Row root of the last item Bid was pressed on. SendAuctions and UpdatesOne read its UIData,
    /// so both depend on Bid having run first.
    /// </summary>
    GameObject selObj = null;
    /// <summary>
    /// Works out the minimum bid for the clicked row, then either opens the bid dialog or shows tip
    /// 201237 when the player's glory is below that minimum.
    /// </summary>
    private void Bid()
    {
        //竞拍按钮
        GameObject obj = UICamera.currentTouch.current;
        if (obj == null)
            return;
        // The pressed button sits two levels under the row object that carries UIData.
        selObj = obj.transform.parent.parent.gameObject;
        UIData ui = selObj.GetComponent<UIData>();
        if (ui == null)
            return;
        AuctionVo goods = (AuctionVo)ui.Data;

        // Replaces the row's copy with the manager's current entry, so worth and the flags are up
        // to date.
        goods = Manager<AuctionMgr>.GetIns().GetAuctionByInstId(goods.instId);

        // Ids below 70001 are mapped through mix data's itemid to the prop whose auctionPrice
        // applies; higher ids are already prop ids.
        if (goods.resid < 70001)
        {
            int itemId = int.Parse(BaseData.GetInst().GetMixData(goods.resid)["itemid"].ToString());
			// Minimum bid rules: a timed-out item needs double its worth. A first bid needs worth
			// plus 30% of auctionPrice per unit, rounded up; for example, auctionPrice 100, count
			// 2 and worth 50 give ceil(60) + 50 = 110. Any other bid needs just worth.
			if (goods.timeOut == 1)	
			{
                defaultValue = goods.worth * 2;
			}
            else if (goods.isFirst == 1)
            {
                defaultValue = (int)Math.Ceiling(int.Parse(BaseData.GetInst().GetPropData(itemId)["auctionPrice"].ToString()) * (0.3 * goods.count)) + goods.worth;
            }
            else
            {
                defaultValue = goods.worth;
            }

            originalPrice = int.Parse(BaseData.GetInst().GetPropData(itemId)["auctionPrice"].ToString());
        }
        else
        {
			// Same three cases as above, with the prop id taken directly from resid.
			if (goods.timeOut == 1)
			{
                defaultValue = goods.worth * 2;
            }
            else if (goods.isFirst == 1)
            {
                defaultValue = (int)System.Math.Ceiling(int.Parse(BaseData.GetInst().GetPropData(goods.resid)["auctionPrice"].ToString()) * (0.3 * goods.count)) + goods.worth;
            }
            else
            {
                defaultValue = goods.worth;
            }

            originalPrice = int.Parse(BaseData.GetInst().GetPropData(goods.resid)["auctionPrice"].ToString());
        }

        // The check uses glory, the currency the bid dialog works in.
        if (defaultValue > PlayerInfo.GetIns().glory)
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201237)["des"].ToString());
        }
        else
        {
            DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
            if (wnd == null)
                return;

            wnd.SetTitle("荣誉竞拍");

			// Timed-out items show the 201285 warning in NGUI red markup above the prompt.
			if (goods.timeOut == 1)
			{
                wnd.SetDes("[ff0000]" + BaseData.GetInst().GetMixData(201285)["des"].ToString() + "[-]" + Environment.NewLine
                    + Environment.NewLine + "输入竞拍荣誉值" + Environment.NewLine
                    + string.Empty);
			}
			else
			{
				wnd.SetDes("输入竞拍荣誉值");
			}

            // OK calls SendAuctions, which reads the selObj stored above.
            wnd.SetOkBtnClickDelegate(gameObject, "SendAuctions");
            wnd.SetDelta(10, 10, 30, 30, 100, 100, 300, 300);
            // A first bid starts the dialog at defaultValue, which is doubled worth if the item
            // has also timed out. Any other bid starts at worth, so for those bids the timed-out
            // doubling only affects the glory check and the warning text.
            if (goods.isFirst == 1)
            {
                wnd.SetLimit(defaultValue, defaultValue + 100);
                wnd.SetDialogType(defaultValue, 0, PlayerInfo.GetIns().glory, PropType.Glory, false, false, 0);
            }
            else
            {
                wnd.SetLimit(goods.worth, goods.worth + 100);
                wnd.SetDialogType(goods.worth, 0, PlayerInfo.GetIns().glory, PropType.Glory, false, false, 0);
            }
        }
    }

    /// <summary>
    /// Opens the detail window that matches the clicked row's item kind, each with only a close
    /// button. Ids below 70001 open the skill window; other items open the equipment, follower or
    /// generic prop window according to the prop's cType.
    /// </summary>
    private void GoodsInformation()
    {
        GameObject obj = UICamera.currentTouch.current;
        UIData ui = obj.transform.parent.parent.GetComponent<UIData>();
        if (ui == null)
            return;
        AuctionVo goods = (AuctionVo)ui.Data;
        if (goods.resid < 70001)
        {
            int itemId = int.Parse(BaseData.GetInst().GetMixData(goods.resid)["itemid"].ToString());
            SkillInfoWnd wnd1 = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (wnd1 == null)
                return;
            wnd1.ShowInfo(goods.instId, goods.resid, -1, SkillInfoWnd.BtnShowType.CloseOnly);
        }
        else
        {
            int curType = (int)int.Parse(BaseData.GetInst().GetPropData(goods.resid)["cType"].ToString());
            if (curType == (int)PropType.Weapon ||
                curType == (int)PropType.Clothes ||
                curType == (int)PropType.Decoration ||
                curType == (int)PropType.Belt)
            {
                EquipInfoWnd wnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (wnd == null)
                    return;
                wnd.ShowInfo(goods.resid, -1, EquipInfoWnd.BtnShowType.CloseOnly);
            }
            else if (curType == (int)PropType.Follower)
            {
                FollowerInfoWnd wnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (wnd == null)
                    return;
                wnd.ShowInfo(goods.resid, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
            else
            {
                PropInfoWnd tmpwnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (tmpwnd == null)
                    return;
                tmpwnd.SetProp(goods.resid, -1);
            }
        }
    }
    /// <summary>
    /// Sends the typed amount as a bid on the row stored by Bid, then closes the dialog.
    /// </summary>
    private void SendAuctions()
    {
        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        UIData ui = selObj.GetComponent<UIData>();
        if (ui == null)
            return;
        AuctionVo goods = (AuctionVo)ui.Data;

        SessionMgr.Instance().SendAuction(goods.instId,int.Parse(wnd.GetInputText()));
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }

    /// <summary>
    /// Runs on GET_ACUTIONINFO, from Show and after a lockout ends. It saves now plus remainTime,
    /// taken as milliseconds here, as auctionTime, then redraws whichever list RefreshStatus
    /// selects.
    /// </summary>
    public void OnGetAuctionInfoDelegate()
    {
        betweenTime = GameTools.GetTimeStamp(System.DateTime.Now.AddMilliseconds(Manager<AuctionMgr>.GetIns().remainTime));
        PlayerPrefs.SetString("auctionTime", betweenTime.ToString());
        if (!RefreshStatus)
        {
            wnd.InitAutionPage(Manager<AuctionMgr>.GetIns().GetAuctionlist(true));
            wnd.ShowupGradeBtn(true);
        }
        else
        {
            wnd.InitAutionedPage(Manager<AuctionMgr>.GetIns().GetMyBuylist(true));
            wnd.ShowinlayBtn();
        }
    }

	/// <summary>
	/// On GETAUCTION, redraws only the row last chosen in Bid, using the manager's current entry.
	/// </summary>
	public void UpdatesOne()
    {
        UIData ui = selObj.GetComponent<UIData>();
        if (ui == null)
            return;
        AuctionVo goods = (AuctionVo)ui.Data;

        goods = Manager<AuctionMgr>.GetIns().GetAuctionByInstId(goods.instId);
        wnd.SetOnlyInfo(goods, selObj);
    }

    /// <summary>
    /// Only sends the request for the player's bids; the page itself is switched by
    /// OnGetAuctionInfoDelegates.
    /// </summary>
    void SendMyBuyReq()
    {
        SessionMgr.Instance().SendMyBuyAuction();
    }

    /// <summary>
    /// Handler for event 10048. It shows the my-bids tab from page 0, sets RefreshStatus so later
    /// data updates redraw that list, and sets ex so EndTimer can close the input dialog when the
    /// auction time ends.
    /// </summary>
    public void OnGetAuctionInfoDelegates()
    {
        ex = true;
        RefreshStatus = true;
        //切换背景
        obj_Auction.gameObject.SetActive(false);
        Record.gameObject.SetActive(false);
        Auctions.gameObject.SetActive(true);
        
        //状态1
        obj_inlayBtn.gameObject.SetActive(false);
        inlayBtn1.gameObject.SetActive(true);

        obj_upGradeBtn.gameObject.SetActive(true);
        upGradeBtn1.gameObject.SetActive(false);

        obj_recordBtn1.gameObject.SetActive(false);
        recordBtn.gameObject.SetActive(true);

        wnd.SetAuctionedPage(0);
        //更新自己的页
        wnd.InitAutionedPage(Manager<AuctionMgr>.GetIns().GetMyBuylist(true));
        wnd.ShowinlayBtn();
    }

    /// <summary>
    /// Switches back to the auction-list tab from page 0 using cached data, with no server request.
    /// </summary>
    void showAuctions()
    {
        RefreshStatus = false;
        //切换背景
        Auctions.gameObject.SetActive(false);
        Record.gameObject.SetActive(false);
        obj_Auction.gameObject.SetActive(true);

        obj_inlayBtn.gameObject.SetActive(true);
        inlayBtn1.gameObject.SetActive(false);

        obj_upGradeBtn.gameObject.SetActive(false);
        upGradeBtn1.gameObject.SetActive(true);

        obj_recordBtn1.gameObject.SetActive(false);
        recordBtn.gameObject.SetActive(true);

        wnd.SetAuctionPage(0);
        //更新自己的页
        wnd.InitAutionPage(Manager<AuctionMgr>.GetIns().GetAuctionlist(true));
        wnd.ShowupGradeBtn(true);
    }
    /// <summary>
    /// Shows the records tab from page 0 using cached records; it runs on GETAUCTIONRECORD and
    /// directly from SendGetRecord. Because RefreshStatus goes false, a data update while this tab
    /// is open redraws the auction list page.
    /// </summary>
    void showRecord()
    {
        RefreshStatus = false;
        //切换背景
        Auctions.gameObject.SetActive(false);
        obj_Auction.gameObject.SetActive(false);
        Record.gameObject.SetActive(true);

        obj_inlayBtn.gameObject.SetActive(true);
        inlayBtn1.gameObject.SetActive(false);

        obj_upGradeBtn.gameObject.SetActive(true);
        upGradeBtn1.gameObject.SetActive(false);

        obj_recordBtn1.gameObject.SetActive(true);
        recordBtn.gameObject.SetActive(false);

        wnd.SetRecordPage(0);
        //发请求更新界面
        wnd.InitRecordPage(Manager<AuctionMgr>.GetIns().GetRecordlist(true));
        wnd.ShowRecordBtn();
    }
    /// <summary>
    /// Requests records when the auction time has run out or none are cached; the records page is
    /// then drawn when GETAUCTIONRECORD fires. Otherwise it shows the cached records directly.
    /// </summary>
    void SendGetRecord()
    {
        long remainTime = Manager<AuctionMgr>.GetIns().remainTime;
        System.DateTime startTime = GameTools.GetDateTimeByTimeStamp(remainTime);
        System.DateTime endTime = System.DateTime.Now + GlobalData.deltaSysTime;

        // Time left until the auction end, measured against local time moved forward by
        // deltaSysTime.
        System.TimeSpan span = startTime.Subtract(endTime);

        if (span.TotalSeconds <= 0 || Manager<AuctionMgr>.GetIns().GetRecordlist(false) == null || Manager<AuctionMgr>.GetIns().GetRecordlist(false).Count == 0)
        {
            SessionMgr.Instance().AuctionRecord();
        }
        else
        {
            showRecord();
        }
    }
    /// <summary>
    /// Paging buttons forward to AuctionWnd, with one previous/next pair for each tab.
    /// </summary>
    void OnPreAuctionPageClick()
    {
        wnd.OnPreAuctionPage();
    }
    void OnNextAuctionPageClick()
    {
        wnd.OnNextAuctionPage();
    }
    void OnPreAuctionedPageClick()
    {
        wnd.OnPreAuctionedPage();
    }
    void OnNextAuctionedPageClick()
    {
        wnd.OnNextAuctionedPage();
    }

    void OnPreRecordPageClick()
    {
        wnd.OnPreRecordPage();
    }

    void OnNextRecordPageClick()
    {
        wnd.OnNextRecordPage();
    }
    /// <summary>
    /// Unloads the atlas asset holding a prop's small icon. Nothing is unloaded when no load config
    /// exists or the atlas has no asset name.
    /// </summary>
    void DeletePropAsset(int resID)
    {
        System.Collections.IDictionary propData = BaseData.GetInst().GetPropData(resID);

        string SplitIcon = propData["SmallIconId"].ToString();
        string atlasname = IconBaseData.GetInst().GetAtlasName(SplitIcon);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string assetName = LoadConfigData.GetInst().GetAssetName(atlasname);
            if (null == assetName)
                return;

            PrefabMgr.Instance().DelAsset(assetName, false);
        }

    }
    /// <summary>
    /// Unloads the icon atlases for every entry of a list and ignores a null list. Skill entries
    /// are first mapped through mix data's itemid to their prop id.
    /// </summary>
    void DeleteAuctionAsset(System.Collections.Generic.List<AuctionVo> list)
    {
        if (list == null)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            PropType curType = BaseData.GetInst().GetPropType(list[i].resid);

            int resID = 0;
            if (curType == PropType.Skill)
            {
                System.Collections.IDictionary objData1 = BaseData.GetInst().GetMixData(((AuctionVo)list[i]).resid);
                resID = int.Parse(objData1["itemid"].ToString());
            }
            else
                resID = ((AuctionVo)list[i]).resid;

            DeletePropAsset(resID);
            
        }
    }

    //拍卖帮助按钮
    public void onClickAuctionHelpBtn() {
        // Shows prompt text 205010 in the help dialog.
        IDictionary dic = BaseData.GetInst().GetPromptData(205010);
        string description = dic["des"].ToString();
        HelpDialogWnd.Show("规则说明", description);

    }
}
