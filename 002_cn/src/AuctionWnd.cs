/*
 * Drives an auction window with three paged lists, the auction list, a second auction list and a
 * record list, each with its own table, scroll panel, page manager and page index. InitEvent
 * caches the scroll panels and message label, and Show caches the tables, so both must run before
 * any list is drawn. A caller fills a list by passing entries to an Init…Page method, choosing a
 * page with Set…Page, then calling ShowupGradeBtn, ShowinlayBtn or ShowRecordBtn. Each of these
 * clears all three tables, sets or hides the message and rebuilds one page of rows. Auction rows
 * are filled by SetOnlyInfo; record rows repeat the same item-table lookups inline as read-only
 * entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every list-drawing method clears all three tables first, so only one list is populated at a
/// time. The page indexes are never bounds-checked here; they stay in range because previous and
/// next buttons are only added when a neighbouring page exists.
/// </summary>
public class AuctionWnd : BaseWnd
{
    #region
    /// <summary>
    /// 竞拍列表容器
    /// </summary>
    private UIPanel pnlAuction;
    /// <summary>
    /// Scroll panels for the second and record lists; cached in InitEvent and moved back to a fixed
    /// offset by ScrollAutionsListToOrigin and ScrollRecordListToOrigin.
    /// </summary>
    private UIPanel pnlAuctions;
    private UIPanel pnlRecord;

    /// <summary>
    /// 竞拍列表部件
    /// </summary>
    public UITable tblFoll;

    /// <summary>
    /// 已竞拍列表部件
    /// </summary>
    private UITable tblFolls;

    /// <summary>
    /// 竞售记录表部件
    /// </summary>
    private UITable tblRecord;

    private GameObject inlayBtn1;
    /// <summary>
    /// Looked up and hidden on each Show.
    /// </summary>
    private GameObject Remainingtime;
    /// <summary>
    /// Looked up and hidden on each Show, before base.Show runs.
    /// </summary>
    private GameObject auction_panel;

    private TimeSpan timeChapter;
    private int miao;

    #endregion


    #region 拍卖服务器数据定义
    /// <summary>
    /// Page managers built from the lists handed to InitAutionPage, InitAutionedPage and
    /// InitRecordPage. While one is null, its drawing method stops after clearing the tables and
    /// setting the message, so the list shows no rows.
    /// </summary>
    private BaseVoPageMgr<AuctionVo> auctionPageMgr;
    private BaseVoPageMgr<AuctionVo> auctionedPageMgr;
    private BaseVoPageMgr<AuctionVo> recordPageMgr;

    /// <summary>
    /// Zero-based page indexes into the managers above. The page methods step them by one with no
    /// range check, relying on the previous button appearing only when the index is above 0 and the
    /// next button only while it is below GetPageCount() - 1.
    /// </summary>
    private int auctionPage;
    private int auctionedPage;
    private int recordPage;

    #endregion

    #region 界面，逻辑定义

    /// <summary>
    /// 竞拍提示文本
    /// </summary>
    private UILabel text_Error;
    # endregion

    /// <summary>
    /// 初始化事件
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();

        // The scroll panels and message label are cached only here; every Scroll…ToOrigin method
        // and every list-drawing method uses them, so InitEvent must have run before any list is
        // drawn.
        pnlAuction = GameTools.GetComponent<UIPanel>("Auction_obj_List", wndObject);
        pnlAuctions = GameTools.GetComponent<UIPanel>("Auctions_obj_List", wndObject);
        pnlRecord = GameTools.GetComponent<UIPanel>("Record_obj_List", wndObject);
        text_Error = GameTools.GetComponent<UILabel>("Auction_text_Error", wndObject);
        // Registers the help button's click with the handler of that name on wndObject.
        GameTools.EventClick("Auction_btn_help", wndObject, "onClickAuctionHelpBtn");
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    public override void Show()
    {
        // Unlike the panels, the tables and these objects are looked up on every Show, so a list
        // can only be drawn after Show has run at least once.
        auction_panel = GameTools.GetGameObject("auction_panel", wndObject);
        auction_panel.SetActive(false);
        tblFoll = GameTools.GetComponent<UITable>("Auction_obj_Table", wndObject);
        tblFolls = GameTools.GetComponent<UITable>("Auctions_obj_Tabel", wndObject);
        tblRecord = GameTools.GetComponent<UITable>("Record_obj_Tabel", wndObject);
        Remainingtime = GameTools.GetGameObject("cAuction_Lbl_Remainingtime", wndObject);
        // The remaining-time object starts hidden each time the window is shown.
        Remainingtime.gameObject.SetActive(false);
        // Stores the auction manager's remainTime under the PlayerPrefs key auctionTime as its
        // decimal string, before base.Show runs.
        PlayerPrefs.SetString("auctionTime", Manager<AuctionMgr>.GetIns().remainTime.ToString()); //记录个时间
        base.Show();
    }
    /// <summary>
    /// 窗口显示
    /// </summary>
    public override void ShowCompleted()
    {
        base.ShowCompleted();

        //更新玩家信息
        GameTools.GetPlayerInfoNotGongGao();
        // All three scroll panels have their clip reset once the window has finished showing, each
        // with the flag passed as true.
        GameTools.ResetPanelClip(pnlAuction, true);
        GameTools.ResetPanelClip(pnlAuctions, true);
        GameTools.ResetPanelClip(pnlRecord, true);
    }

    /// <summary>
    /// 退出
    /// </summary>
    public override void Close()
    {
        // Starts the base delayed close, then slides the window to y = -2.5 over 0.5 seconds with
        // a cubic ease-in and plays the hide sound alongside it.
        base.delayClose();

        iTween.MoveTo(wndObject, iTween.Hash("y", -2.5f, "time", 0.5f, "easetype", "easeInCubic"));
        Music.getInit().PlaySound("FaerieHide");
    }
    /// <summary>
    /// Only stores the index; nothing is redrawn until ShowupGradeBtn is called.
    /// </summary>
    public void SetAuctionPage(int page)
    {
        this.auctionPage = page;
    }

    /// <summary>
    /// Only stores the index; nothing is redrawn until ShowinlayBtn is called.
    /// </summary>
    public void SetAuctionedPage(int page)
    {
        this.auctionedPage = page;
    }

    /// <summary>
    /// Only stores the index; nothing is redrawn until ShowRecordBtn is called.
    /// </summary>
    public void SetRecordPage(int page)
    {
        this.recordPage = page;
    }

    /// <summary>
    /// Replaces the auction page manager with one built over the given list. The page index is not
    /// reset here, so an index from an earlier, longer list stays in place until SetAuctionPage
    /// changes it.
    /// </summary>
    public void InitAutionPage(List<AuctionVo> list)
    {
        auctionPageMgr = new BaseVoPageMgr<AuctionVo>(list);
    }

    /// <summary>
    /// Replaces the second list's page manager; auctionedPage is left unchanged.
    /// </summary>
    public void InitAutionedPage(List<AuctionVo> list)
    {
        auctionedPageMgr = new BaseVoPageMgr<AuctionVo>(list);
    }

    /// <summary>
    /// Replaces the record page manager; recordPage is left unchanged.
    /// </summary>
    public void InitRecordPage(List<AuctionVo> list)
    {
        recordPageMgr = new BaseVoPageMgr<AuctionVo>(list);
    }

    /// <summary>
    /// 竞拍列表上一页
    /// </summary>
    public void OnPreAuctionPage()
    {
        // No lower bound is checked here; ShowupGradeBtn only adds a previous-page button when
        // auctionPage is above 0.
        auctionPage--;
        // ShowupGradeBtn clears this table again, along with the other two, before it rebuilds.
        GameTools.DestroyChildren(tblFoll.transform);
        ShowupGradeBtn();
    }
    /// <summary>
    /// 竞拍列表下一页
    /// </summary>
    public void OnNextAuctionPage()
    {
        // No upper bound is checked; ShowupGradeBtn adds a next-page button only while auctionPage
        // < GetPageCount() - 1, so with 3 pages, pages 0 and 1 get it and page 2 does not.
        auctionPage++;
        GameTools.DestroyChildren(tblFoll.transform);
        ShowupGradeBtn();
    }

    /// <summary>
    /// 已竞拍列表上一页
    /// </summary>
    public void OnPreAuctionedPage()
    {
        // Steps back without a lower bound; ShowinlayBtn adds its previous button only when
        // auctionedPage is above 0.
        auctionedPage--;
        GameTools.DestroyChildren(tblFolls.transform);
        // ShowinlayBtn always scrolls its panel back to the starting offset, so a page change
        // starts at the top.
        ShowinlayBtn();
    }
    /// <summary>
    /// 已竞拍列表下一页
    /// </summary>
    public void OnNextAuctionedPage()
    {
        // Steps forward without an upper bound; ShowinlayBtn adds its next button only while
        // auctionedPage < GetPageCount() - 1.
        auctionedPage++;
        GameTools.DestroyChildren(tblFolls.transform);
        ShowinlayBtn();
    }

    /// <summary>
    /// 竞拍记录上一页
    /// </summary>
    public void OnPreRecordPage()
    {
        // Steps back without a lower bound; ShowRecordBtn adds its previous button only when
        // recordPage is above 0.
        recordPage--;
        GameTools.DestroyChildren(tblRecord.transform);
        ShowRecordBtn();
    }
    /// <summary>
    /// 竞拍记录下一页
    /// </summary>
    public void OnNextRecordPage()
    {
        // Steps forward without an upper bound; ShowRecordBtn adds its next button only while
        // recordPage < GetPageCount() - 1.
        recordPage++;
        GameTools.DestroyChildren(tblRecord.transform);
        ShowRecordBtn();
    }

    /// <summary>
    /// 滚动到初始位置
    /// </summary>
    private void ScrollAutionListToOrigin()
    {
        // Any running spring animation is turned off first, so it does not pull the panel toward
        // its old target while the manual offset below is applied.
        SpringPanel spPanel = pnlAuction.GetComponent<SpringPanel>();
        if (spPanel != null)
        {
            spPanel.enabled = false;
        }
        // Moves by 15.5 minus the panel's current local y, so the panel ends at local y 15.5; for
        // example, a y of 200 gives a move of -184.5.
        pnlAuction.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, -pnlAuction.transform.localPosition.y + 15.5f, 0));
    }
    /// <summary>
    /// Same reset as ScrollAutionListToOrigin, applied to the second list's panel: spring off, then
    /// move so local y ends at 15.5.
    /// </summary>
    private void ScrollAutionsListToOrigin()
    {
        SpringPanel spPanel = pnlAuctions.GetComponent<SpringPanel>();
        if (spPanel != null)
        {
            spPanel.enabled = false;
        }
        pnlAuctions.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, -pnlAuctions.transform.localPosition.y + 15.5f, 0));
    }
    /// <summary>
    /// Same reset as the other two, applied to the record panel.
    /// </summary>
    private void ScrollRecordListToOrigin()
    {
        SpringPanel spPanel = pnlRecord.GetComponent<SpringPanel>();
        if (spPanel != null)
        {
            spPanel.enabled = false;
        }
        pnlRecord.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, -pnlRecord.transform.localPosition.y + 15.5f, 0));
    }
    //弹出竞拍列表
    public void ShowupGradeBtn(bool isScroll = true)
    {
        // Builds the auction list for auctionPage. It shows the order button, clears all three
        // tables and sets the message. It then adds a previous button if needed, one row per entry
        // with a non-zero resid and a next button if needed, and finally repositions the table.
        // Passing isScroll as false keeps the current scroll position; the other two lists always
        // scroll back.
        GameObject inlay2 = GameTools.GetGameObject("Auction_btn_orderBtn", wndObject);
        inlay2.SetActive(true);

        // All three tables are cleared, so switching lists never leaves rows from another list
        // behind.
        GameTools.DestroyChildren(tblFoll.transform);
        GameTools.DestroyChildren(tblFolls.transform);
        GameTools.DestroyChildren(tblRecord.transform);

        // The message depends on the auction manager's own list, not on the page being drawn. It
        // can therefore appear even when auctionPageMgr has rows, and stay hidden when it has
        // none.
        if (Manager<AuctionMgr>.GetIns().GetAuctionlist(false).Count == 0)
        {
            text_Error.gameObject.SetActive(true);
            // remainTime is converted from a timestamp and compared with local time corrected by
            // GlobalData.deltaSysTime. A gap of at most 84300 seconds selects text 201276, and a
            // larger gap selects 201098; a time already passed gives a negative gap and so also
            // 201276. For example, a gap of 3600 s picks 201276 and 90000 s picks 201098.
            long time = Manager<AuctionMgr>.GetIns().remainTime;
            DateTime showtime = GameTools.GetDateTimeByTimeStamp(time);

            DateTime timess = DateTime.Now.Subtract(GlobalData.deltaSysTime);
            TimeSpan showChapter = showtime.Subtract(timess);
            if (showChapter.TotalSeconds <= 84300)
            {
                text_Error.text = BaseData.GetInst().GetMixData(201276)["des"].ToString();
            }
            else
            {
                text_Error.text = BaseData.GetInst().GetMixData(201098)["des"].ToString();
            }
        }
        else
        {
            text_Error.gameObject.SetActive(false);
        }

        // Without a page manager, or with a null page, the method stops here, leaving all tables
        // empty and only the message set.
        if (auctionPageMgr == null)
            return;
        List<AuctionVo> page = auctionPageMgr.GetPage(auctionPage);
        if (page == null)
            return;

        // This list shows Auction_obj_Auction and hides Auction_obj_Record; the record list does
        // the reverse.
        GameObject Auction_up = GameTools.GetGameObject("Auction_obj_Auction", wndObject);
        Auction_up.gameObject.SetActive(true);

        GameObject Record_up = GameTools.GetGameObject("Auction_obj_Record", wndObject);
        Record_up.gameObject.SetActive(false);

        if (isScroll)
        {
            ScrollAutionListToOrigin();
        }
        // The previous button is named "00", which cannot clash with row names built from indices
        // such as "0" and "1".
        if (auctionPage > 0)
        {
            GameObject pre = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            pre.name = "00";

            UILabel lb = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pre);
            // Button caption reads "previous page".
            lb.text = "上一页";
            GameTools.EventClick(pre, null, wndObject, "OnPreAuctionPageClick");
        }
        for (int i = 0; i < page.Count; i++)
        {
            // Entries with resid 0 get no row, but i still advances, so row names can skip
            // numbers: a page whose entry 1 has resid 0 yields rows "0" and "2".
            if (page[i].resid != 0)
            {
                GameObject inlay = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("auctionItem"));
                inlay.name = i.ToString();
                
                // Attaches the entry to its row through a UIData component, so each row carries
                // the AuctionVo it was built from.
                UIData ui = inlay.AddComponent("UIData") as UIData;
                ui.Data = page[i];

                // The three click targets on the row are routed by name to GoodsInformation, Bid
                // and ItemInformation on wndObject.
                GameTools.EventClick("AuctionItem_Btn_Hight", inlay, wndObject, "GoodsInformation");
                GameTools.EventClick("Auction_btn_upGradeBtn", inlay, wndObject, "Bid");
                GameTools.EventClick("AuctionmentSM", inlay, wndObject, "ItemInformation");

                // SetOnlyInfo fills the labels, icons, gem slots and bid state from the item
                // tables.
                SetOnlyInfo(page[i], inlay);
            }
        }
        // The next button takes page.Count as its name, one past the highest row index; its
        // caption reads "next page".
        if (auctionPage < auctionPageMgr.GetPageCount() - 1)
        {
            GameObject next = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            next.name = page.Count.ToString();

            UILabel lb = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", next);
            lb.text = "下一页";
            GameTools.EventClick(next, null, wndObject, "OnNextAuctionPageClick");
        }
        // Repositions the table only after every child has been added, so the layout covers all of
        // them.
        tblFoll.Reposition();
    }

    /// <summary>
    /// Builds the second list for auctionedPage in the same way as ShowupGradeBtn, with these
    /// differences: the order button is hidden, the panel always scrolls back, and every entry gets
    /// a row whatever its resid. Rows also keep the names they were created with. The next button
    /// and Reposition run only when the page has entries.
    /// </summary>
    public void ShowinlayBtn()
    {

        GameObject inlay2 = GameTools.GetGameObject("Auction_btn_orderBtn", wndObject);
        inlay2.SetActive(false);

        GameTools.DestroyChildren(tblFoll.transform);
        GameTools.DestroyChildren(tblFolls.transform);
        GameTools.DestroyChildren(tblRecord.transform);

        // The message is chosen from the auction manager's main list with the same 84300-second
        // rule as in ShowupGradeBtn, not from this list's page.
        if (Manager<AuctionMgr>.GetIns().GetAuctionlist(false).Count == 0)
        {
            text_Error.gameObject.SetActive(true);
            long time = Manager<AuctionMgr>.GetIns().remainTime;
            DateTime showtime = GameTools.GetDateTimeByTimeStamp(time);

            DateTime timess = DateTime.Now.Subtract(GlobalData.deltaSysTime);
            TimeSpan showChapter = showtime.Subtract(timess);
            if (showChapter.TotalSeconds <= 84300)
            {
                text_Error.text = BaseData.GetInst().GetMixData(201276)["des"].ToString();
            }
            else
            {
                text_Error.text = BaseData.GetInst().GetMixData(201098)["des"].ToString();
            }
        }
        else
        {
            text_Error.gameObject.SetActive(false);
        }

        if (auctionedPageMgr == null)
            return;
        List<AuctionVo> page = auctionedPageMgr.GetPage(auctionedPage);
        if (page == null)
            return;

        GameObject Auction_up = GameTools.GetGameObject("Auction_obj_Auction", wndObject);
        // Deactivating and then reactivating Auction_obj_Auction runs its components' OnDisable
        // and OnEnable again, even when it was already active.
        Auction_up.gameObject.SetActive(false);
        Auction_up.gameObject.SetActive(true);

        GameObject Record_up = GameTools.GetGameObject("Auction_obj_Record", wndObject);
        Record_up.gameObject.SetActive(false);

        ScrollAutionsListToOrigin();
        if (auctionedPage > 0)
        {
            GameObject pre = NGUITools.AddChild(tblFolls.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            pre.name = "00";

            UILabel lb = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pre);
            lb.text = "上一页";
            GameTools.EventClick(pre, null, wndObject, "OnPreAuctionedPageClick");
        }
        // With an empty page, only the optional previous button is added, and the table is not
        // repositioned.
        if (page.Count > 0)
        {
            for (int i = 0; i < page.Count; i++)
            {
                GameObject inlay = NGUITools.AddChild(tblFolls.gameObject, PrefabMgr.Instance().GetPrefab("auctionItem"));

                UIData ui = inlay.AddComponent("UIData") as UIData;
                ui.Data = page[i];

                GameTools.EventClick("Auction_btn_upGradeBtn", inlay, wndObject, "Bid");
                GameTools.EventClick("AuctionItem_Btn_Hight", inlay, wndObject, "GoodsInformation");
                GameTools.EventClick("AuctionmentSM", inlay, wndObject, "ItemInformation");

                SetOnlyInfo(page[i], inlay);

            }
            if (auctionedPage < auctionedPageMgr.GetPageCount() - 1)
            {
                GameObject next = NGUITools.AddChild(tblFolls.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                next.name = page.Count.ToString();

                UILabel lb = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", next);
                lb.text = "下一页";
                GameTools.EventClick(next, null, wndObject, "OnNextAuctionedPageClick");
            }
            tblFolls.Reposition();
        }
    }

    //竞拍记录列表
    public void ShowRecordBtn()
    {
        // Builds the record list for recordPage. It hides the order button, clears all three
        // tables and shows text 201284 when the record list is null or empty. It also shows
        // Auction_obj_Record, hides Auction_obj_Auction and always scrolls back. Rows are filled
        // inline rather than through SetOnlyInfo, as read-only entries: the bid button, the
        // already-bid text and the AuctionSafe marker are hidden, and the price caption becomes a
        // final-bid label.
        GameObject inlay2 = GameTools.GetGameObject("Auction_btn_orderBtn", wndObject);
        inlay2.SetActive(false);

        GameTools.DestroyChildren(tblFoll.transform);
        GameTools.DestroyChildren(tblFolls.transform);
        GameTools.DestroyChildren(tblRecord.transform);

        // A null record list is treated the same as an empty one and shows the same message.
        if (Manager<AuctionMgr>.GetIns().GetRecordlist(false) == null || Manager<AuctionMgr>.GetIns().GetRecordlist(false).Count == 0)
        {
            text_Error.gameObject.SetActive(true);
            text_Error.text = BaseData.GetInst().GetMixData(201284)["des"].ToString();
        }
        else
        {
            text_Error.gameObject.SetActive(false);
        }

        if (recordPageMgr == null)
            return;
        List<AuctionVo> page = recordPageMgr.GetPage(recordPage);
        if (page == null)
            return;

        GameObject Auction_up = GameTools.GetGameObject("Auction_obj_Auction", wndObject);
        Auction_up.gameObject.SetActive(false);
        Auction_up.gameObject.SetActive(false);

        GameObject Record_up = GameTools.GetGameObject("Auction_obj_Record", wndObject);
        Record_up.gameObject.SetActive(true);

        ScrollRecordListToOrigin();
        if (recordPage > 0)
        {
            GameObject pre = NGUITools.AddChild(tblRecord.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            pre.name = "00";

            UILabel lb = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pre);
            lb.text = "上一页";
            GameTools.EventClick(pre, null, wndObject, "OnPreRecordPageClick");
        }
        if (page.Count > 0)
        {

            for (int i = 0; i < page.Count; i++)
            {
                // The row is added and named before the resid check, so an entry with resid 0
                // keeps an unfilled row straight from the prefab.
                GameObject inlay = NGUITools.AddChild(tblRecord.gameObject, PrefabMgr.Instance().GetPrefab("auctionItem"));
                inlay.name = i.ToString();

                UILabel name = GameTools.GetComponent<UILabel>("Auction_text_equipgoldLb", inlay);
                // The price caption reads "final bid:" on record rows.
                name.text = "最终竞价:";
                UIData ui = inlay.AddComponent("UIData") as UIData;
                ui.Data = page[i];

                // Click handlers are registered as on the other lists, even though the bid button
                // is hidden further down for filled rows.
                GameTools.EventClick("Auction_btn_upGradeBtn", inlay, wndObject, "Bid");
                GameTools.EventClick("AuctionItem_Btn_Hight", inlay, wndObject, "GoodsInformation");
                GameTools.EventClick("AuctionmentSM", inlay, wndObject, "ItemInformation");

                // Record rows never show the AuctionSafe marker, whatever timeOut holds.
                GameTools.GetGameObject("AuctionSafe", inlay).gameObject.SetActive(false);
                if (int.Parse(page[i].resid.ToString()) != 0)
                {
                    // Resids below 70001 are read from the mix table, whose itemid points to the
                    // prop entry that supplies the quality. Resids of 70001 and above are read
                    // directly from the prop table.
                    if (int.Parse(page[i].resid.ToString()) < 70001)
                    {
                        // The item id from the mix entry feeds both the quality lookup here and
                        // the icon further down.
                        int itemId = int.Parse(BaseData.GetInst().GetMixData(page[i].resid)["itemid"].ToString());
                        int quality = int.Parse(BaseData.GetInst().GetPropData(itemId)["quality"].ToString());
                        UILabel name3 = GameTools.GetComponent<UILabel>("Auction_text_equipNameLb", inlay);

                        // The name is prefixed with the string GameTools.GetColorByQuality returns
                        // for the quality.
                        name3.text = name3.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetMixData(page[i].resid)["name"].ToString();

                        UISprite sportzSp2 = GameTools.GetComponent<UISprite>("Auction_Img_equippropertyImg1", inlay);
                        // The first property line shows the mix entry's skillType sprite and its
                        // m_atk1 value with a leading plus sign.
                        GameTools.SetSkillTypeSprite(sportzSp2, int.Parse(BaseData.GetInst().GetMixData(page[i].resid)["skillType"].ToString()));
                        UILabel coe1 = GameTools.GetComponent<UILabel>("Auction_text_equipproperty1Lb", inlay);
                        coe1.text = "+" + BaseData.GetInst().GetMixData(page[i].resid)["m_atk1"].ToString();

                        UILabel seller3 = GameTools.GetComponent<UILabel>("Auction_obj_equipNameLb", inlay);
                        seller3.text = page[i].owner;
                        GameObject inldeBtn3 = GameTools.GetGameObject("Auction_btn_upGradeBtn", inlay);
                        // The bid button and the already-bid text are both hidden here, whereas
                        // SetOnlyInfo shows exactly one of them.
                        inldeBtn3.SetActive(false);


                        GameObject quote3 = GameTools.GetGameObject("Auction_text_AlreadyAuction", inlay);
                        quote3.SetActive(false);

                        UILabel count = GameTools.GetComponent<UILabel>("AuctionItem_lbl_count", inlay);
                        // A count of exactly 1 hides both the count image and its label; any other
                        // count, 0 included, is written into the label.
                        if (int.Parse(page[i].count.ToString()) == 1)
                        {
                            GameObject countImg = GameTools.GetGameObject("AuctionItem_Img_count", inlay);
                            countImg.SetActive(false);

                            GameObject coneNum = GameTools.GetGameObject("AuctionItem_lbl_count", inlay);
                            coneNum.SetActive(false);
                        }
                        else
                        {
                            count.text = page[i].count.ToString();
                        }

                        GameObject Panel = GameTools.GetGameObject("Auction_Obj_equipproperty2Panel", inlay);
                        // Mix entries fill only one property line, so the second property panel is
                        // always hidden.
                        Panel.SetActive(false);

                        // Each quality branch here hides all three gem slots. A negative quality
                        // matches no branch and leaves the slots as the prefab has them.
                        if (int.Parse(quality.ToString()) == 0)
                        {
                            GameObject Gemslot1Back = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                            Gemslot1Back.SetActive(false);
                            GameObject Gemslot2Back = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                            Gemslot2Back.SetActive(false);
                            GameObject Gemslot3Back = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                            Gemslot3Back.SetActive(false);
                        }
                        else if (int.Parse(quality.ToString()) == 1)
                        {
                            GameObject Gemslot1Back2 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                            Gemslot1Back2.SetActive(false);
                            GameObject Gemslot2Back2 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                            Gemslot2Back2.SetActive(false);
                            GameObject Gemslot3Back2 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                            Gemslot3Back2.SetActive(false);
                        }
                        else if (int.Parse(quality.ToString()) == 2)
                        {
                            GameObject Gemslot1Back3 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                            Gemslot1Back3.SetActive(false);
                            GameObject Gemslot2Back3 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                            Gemslot2Back3.SetActive(false);
                            GameObject Gemslot3Back3 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                            Gemslot3Back3.SetActive(false);
                        }
                        else if (int.Parse(quality.ToString()) == 3)
                        {
                            GameObject Gemslot1Back4 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                            Gemslot1Back4.SetActive(false);
                            GameObject Gemslot2Back4 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                            Gemslot2Back4.SetActive(false);
                            GameObject Gemslot3Back4 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                            Gemslot3Back4.SetActive(false);
                        }
                        else if (int.Parse(quality.ToString()) >= 4)
                        {
                            GameObject Gemslot1Back5 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                            Gemslot1Back5.SetActive(false);
                            GameObject Gemslot2Back5 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                            Gemslot2Back5.SetActive(false);
                            GameObject Gemslot3Back5 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                            Gemslot3Back5.SetActive(false);
                        }

                        // On the GetMixData path the price is written for every kind of item.
                        UILabel money = GameTools.GetComponent<UILabel>("Auction_text_equipgoldNumLb", inlay);
                        money.text = page[i].worth.ToString();
                        UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", inlay);
                        // The icon is chosen by the item id from the mix entry, and the frame by
                        // the quality.
                        GameTools.SetEquipSMSprite(sp, itemId, 1f);

                        UISprite jpc = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipFrame", inlay);
                        GameTools.SetQualitySprite(jpc, quality, 1f);
                    }
                    else
                    {
                        // On the prop path, the quality and cType are read from the prop entry for
                        // resid itself.
                        int quality = int.Parse(BaseData.GetInst().GetPropData(page[i].resid)["quality"].ToString());
                        int cType = int.Parse(BaseData.GetInst().GetPropData(page[i].resid)["cType"].ToString());
                        UILabel name3 = GameTools.GetComponent<UILabel>("Auction_text_equipNameLb", inlay);

                        // cType 1 appends " 碎片" (fragment) to the name and, further down, selects
                        // the fragment icon setter.
                        if (cType == 1)
                        {
                            name3.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(page[i].resid)["name"].ToString() + " 碎片";
                        }
                        else
                        {
                            name3.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(page[i].resid)["name"].ToString();
                        }
                        UILabel seller3 = GameTools.GetComponent<UILabel>("Auction_obj_equipNameLb", inlay);
                        seller3.text = page[i].owner;
                        UISprite sportzSp2 = GameTools.GetComponent<UISprite>("Auction_Img_equippropertyImg1", inlay);

                        // A Property1 of 0 hides the whole first property panel. Otherwise, its
                        // sprite is set from Property1, and Property1value is shown with a plus
                        // sign.
                        if (int.Parse(BaseData.GetInst().GetPropData(page[i].resid)["Property1"].ToString()) != 0)
                        {
                            GameTools.SetEquipProSprite(sportzSp2, int.Parse(BaseData.GetInst().GetPropData(page[i].resid)["Property1"].ToString()));
                            UILabel coe1 = GameTools.GetComponent<UILabel>("Auction_text_equipproperty1Lb", inlay);
                            coe1.text = "+" + BaseData.GetInst().GetPropData(page[i].resid)["Property1value"].ToString();
                        }
                        else
                        {
                            GameObject Pro1Panel = GameTools.GetGameObject("Auction_Obj_equipproperty1Panel", inlay);
                            Pro1Panel.SetActive(false);
                        }

                        GameObject inldeBtn3 = GameTools.GetGameObject("Auction_btn_upGradeBtn", inlay);
                        inldeBtn3.SetActive(false);


                        GameObject quote3 = GameTools.GetGameObject("Auction_text_AlreadyAuction", inlay);
                        quote3.SetActive(false);

                        UILabel count = GameTools.GetComponent<UILabel>("AuctionItem_lbl_count", inlay);
                        if (int.Parse(page[i].count.ToString()) == 1)
                        {
                            GameObject countImg = GameTools.GetGameObject("AuctionItem_Img_count", inlay);
                            countImg.SetActive(false);

                            GameObject coneNum = GameTools.GetGameObject("AuctionItem_lbl_count", inlay);
                            coneNum.SetActive(false);
                        }
                        else
                        {
                            count.text = page[i].count.ToString();
                        }

                        UISprite sportzSp3 = GameTools.GetComponent<UISprite>("Auction_Img_equippropertyImg2", inlay);
                        // The second property line follows the same rule: Property2 of 0 hides its
                        // panel, and any other value sets the sprite and shows Property2value.
                        if (int.Parse(BaseData.GetInst().GetPropData(page[i].resid)["Property2"].ToString()) != 0)
                        {
                            GameTools.SetEquipProSprite(sportzSp3, int.Parse(BaseData.GetInst().GetPropData(page[i].resid)["Property2"].ToString()));
                            UILabel coe2 = GameTools.GetComponent<UILabel>("Auction_text_equipproperty2Lb", inlay);
                            coe2.text = "+" + BaseData.GetInst().GetPropData(page[i].resid)["Property2value"].ToString();
                        }
                        else
                        {
                            GameObject Pro2Panel = GameTools.GetGameObject("Auction_Obj_equipproperty2Panel", inlay);
                            Pro2Panel.SetActive(false);
                        }
                        // Only cTypes 4, 11, 12 and 13 show gem slots, counted by quality: 0 or 1
                        // shows none, 2 shows the first slot, 3 the first two, and 4 and above all
                        // three. Any other cType hides all three.
                        if (cType == 4 || cType == 11 || cType == 12 || cType == 13)
                        {
                            if (int.Parse(quality.ToString()) == 0)
                            {
                                GameObject Gemslot1Back = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                                Gemslot1Back.SetActive(false);
                                GameObject Gemslot2Back = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                                Gemslot2Back.SetActive(false);
                                GameObject Gemslot3Back = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                                Gemslot3Back.SetActive(false);
                            }
                            else if (int.Parse(quality.ToString()) == 1)
                            {
                                GameObject Gemslot1Back2 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                                Gemslot1Back2.SetActive(false);
                                GameObject Gemslot2Back2 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                                Gemslot2Back2.SetActive(false);
                                GameObject Gemslot3Back2 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                                Gemslot3Back2.SetActive(false);
                            }
                            else if (int.Parse(quality.ToString()) == 2)
                            {
                                GameObject Gemslot1Back3 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                                Gemslot1Back3.SetActive(true);
                                GameObject Gemslot2Back3 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                                Gemslot2Back3.SetActive(false);
                                GameObject Gemslot3Back3 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                                Gemslot3Back3.SetActive(false);
                            }
                            else if (int.Parse(quality.ToString()) == 3)
                            {
                                GameObject Gemslot1Back4 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                                Gemslot1Back4.SetActive(true);
                                GameObject Gemslot2Back4 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                                Gemslot2Back4.SetActive(true);
                                GameObject Gemslot3Back4 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                                Gemslot3Back4.SetActive(false);
                            }
                            else if (int.Parse(quality.ToString()) >= 4)
                            {
                                GameObject Gemslot1Back5 = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                                Gemslot1Back5.SetActive(true);
                                GameObject Gemslot2Back5 = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                                Gemslot2Back5.SetActive(true);
                                GameObject Gemslot3Back5 = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                                Gemslot3Back5.SetActive(true);
                            }
                        }
                        else
                        {
                            GameObject Gemslot1Back = GameTools.GetGameObject("Auction_obj_Gemslot1", inlay);
                            Gemslot1Back.SetActive(false);
                            GameObject Gemslot2Back = GameTools.GetGameObject("Auction_obj_Gemslot2", inlay);
                            Gemslot2Back.SetActive(false);
                            GameObject Gemslot3Back = GameTools.GetGameObject("Auction_obj_Gemslot3", inlay);
                            Gemslot3Back.SetActive(false);
                        }
                        UILabel money = GameTools.GetComponent<UILabel>("Auction_text_equipgoldNumLb", inlay);
                        money.text = page[i].worth.ToString();

                        // The icon setter follows cType, each taking resid directly: 1 uses
                        // SetFollSMSprite, 4, 11, 12 and 13 use SetEquipSMSprite, and anything
                        // else uses SetMaterialSMSprite.
                        if (cType == 1)
                        {
                            UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", inlay);
                            GameTools.SetFollSMSprite(sp, page[i].resid, 1f);
                        }
                        else if (cType == 4 || cType == 11 || cType == 12 || cType == 13)
                        {
                            UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", inlay);
                            GameTools.SetEquipSMSprite(sp, page[i].resid, 1f);
                        }
                        else
                        {
                            UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", inlay);
                            GameTools.SetMaterialSMSprite(sp, page[i].resid, 1f);
                        }
                        UISprite jpc = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipFrame", inlay);
                        GameTools.SetQualitySprite(jpc, quality, 1f);
                    }
                }

            }
            // As in the other lists, the next button appears only while recordPage <
            // GetPageCount() - 1, and both it and Reposition are skipped when the page is empty.
            if (recordPage < recordPageMgr.GetPageCount() - 1)
            {
                GameObject next = NGUITools.AddChild(tblRecord.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                next.name = page.Count.ToString();

                UILabel lb = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", next);
                lb.text = "下一页";
                GameTools.EventClick(next, null, wndObject, "OnNextRecordPageClick");
            }
            tblRecord.Reposition();
        }
    }

    /// <summary>
    /// Fills a newly added row in place from one entry. The AuctionSafe marker follows timeOut, and
    /// the rest splits on resid as in ShowRecordBtn: below 70001 through the mix table, otherwise
    /// through the prop table. Unlike record rows, it shows either the bid button or the
    /// already-bid text by comparing the owner with the player's name. Panels it hides are never
    /// re-enabled here, which holds because both callers pass a fresh row.
    /// </summary>
    public void SetOnlyInfo(AuctionVo _av, GameObject _parent)
    {
        // Only a timeOut of exactly 1 shows the marker; any other value hides it.
        if (_av.timeOut == 1)
        {
            GameTools.GetGameObject("AuctionSafe", _parent).gameObject.SetActive(true);
        }
        else
        {
            GameTools.GetGameObject("AuctionSafe", _parent).gameObject.SetActive(false);
        }
        if (int.Parse(_av.resid.ToString()) < 70001)
        {
            // The mix entry's itemid gives the prop entry for the quality and is reused for the
            // icon.
            int itemId = int.Parse(BaseData.GetInst().GetMixData(_av.resid)["itemid"].ToString());
            int quality = int.Parse(BaseData.GetInst().GetPropData(itemId)["quality"].ToString());

            UILabel name3 = GameTools.GetComponent<UILabel>("Auction_text_equipNameLb", _parent);

            name3.text = name3.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetMixData(_av.resid)["name"].ToString();

            UISprite sportzSp2 = GameTools.GetComponent<UISprite>("Auction_Img_equippropertyImg1", _parent);
            // The first property line shows the skillType sprite and m_atk1 with a leading plus
            // sign.
            GameTools.SetSkillTypeSprite(sportzSp2, int.Parse(BaseData.GetInst().GetMixData(_av.resid)["skillType"].ToString()));
            UILabel coe1 = GameTools.GetComponent<UILabel>("Auction_text_equipproperty1Lb", _parent);
            coe1.text = "+" + BaseData.GetInst().GetMixData(_av.resid)["m_atk1"].ToString();

            UILabel seller3 = GameTools.GetComponent<UILabel>("Auction_obj_equipNameLb", _parent);
            seller3.text = _av.owner;

            GameObject inldeBtn3 = GameTools.GetGameObject("Auction_btn_upGradeBtn", _parent);

            GameObject quote3 = GameTools.GetGameObject("Auction_text_AlreadyAuction", _parent);
            // An entry whose owner equals the player's name hides the bid button and shows the
            // already-bid text; any other owner gets the bid button. owner must be non-null, since
            // Equals is called on it.
            if (_av.owner.Equals(PlayerInfo.GetIns().name))
            {
                inldeBtn3.gameObject.SetActive(false);
                quote3.gameObject.SetActive(true);

            }
            else
            {
                inldeBtn3.gameObject.SetActive(true);
                quote3.gameObject.SetActive(false);
            }

            UILabel count = GameTools.GetComponent<UILabel>("AuctionItem_lbl_count", _parent);
            // A count of exactly 1 hides the count image and label; any other count is written
            // into the label.
            if (int.Parse(_av.count.ToString()) == 1)
            {
                GameObject countImg = GameTools.GetGameObject("AuctionItem_Img_count", _parent);
                countImg.SetActive(false);

                GameObject coneNum = GameTools.GetGameObject("AuctionItem_lbl_count", _parent);
                coneNum.SetActive(false);
            }
            else
            {
                count.text = _av.count.ToString();
            }

            GameObject Panel = GameTools.GetGameObject("Auction_Obj_equipproperty2Panel", _parent);
            // Mix entries fill only the first property line, so the second panel is hidden.
            Panel.SetActive(false);

            // Every quality branch hides all three gem slots for mix entries, so in this method
            // gem slots can only appear on the prop path.
            if (int.Parse(quality.ToString()) == 0)
            {
                GameObject Gemslot1Back = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                Gemslot1Back.SetActive(false);
                GameObject Gemslot2Back = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                Gemslot2Back.SetActive(false);
                GameObject Gemslot3Back = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                Gemslot3Back.SetActive(false);
            }
            else if (int.Parse(quality.ToString()) == 1)
            {
                GameObject Gemslot1Back2 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                Gemslot1Back2.SetActive(false);
                GameObject Gemslot2Back2 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                Gemslot2Back2.SetActive(false);
                GameObject Gemslot3Back2 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                Gemslot3Back2.SetActive(false);
            }
            else if (int.Parse(quality.ToString()) == 2)
            {
                GameObject Gemslot1Back3 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                Gemslot1Back3.SetActive(false);
                GameObject Gemslot2Back3 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                Gemslot2Back3.SetActive(false);
                GameObject Gemslot3Back3 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                Gemslot3Back3.SetActive(false);
            }
            else if (int.Parse(quality.ToString()) == 3)
            {
                GameObject Gemslot1Back4 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                Gemslot1Back4.SetActive(false);
                GameObject Gemslot2Back4 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                Gemslot2Back4.SetActive(false);
                GameObject Gemslot3Back4 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                Gemslot3Back4.SetActive(false);
            }
            else if (int.Parse(quality.ToString()) >= 4)
            {
                GameObject Gemslot1Back5 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                Gemslot1Back5.SetActive(false);
                GameObject Gemslot2Back5 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                Gemslot2Back5.SetActive(false);
                GameObject Gemslot3Back5 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                Gemslot3Back5.SetActive(false);
            }

            UILabel money = GameTools.GetComponent<UILabel>("Auction_text_equipgoldNumLb", _parent);
            money.text = _av.worth.ToString();

            UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", _parent);
            // The icon is chosen by the item id, and the frame by the quality.
            GameTools.SetEquipSMSprite(sp, itemId, 1f);

            UISprite jpc = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipFrame", _parent);
            GameTools.SetQualitySprite(jpc, quality, 1f);
        }
        else
        {
            // Prop path: the quality and cType come from the prop entry keyed by resid itself.
            int quality = int.Parse(BaseData.GetInst().GetPropData(_av.resid)["quality"].ToString());
            int cType = int.Parse(BaseData.GetInst().GetPropData(_av.resid)["cType"].ToString());
            UILabel name3 = GameTools.GetComponent<UILabel>("Auction_text_equipNameLb", _parent);

            // cType 1 gets the " 碎片" (fragment) suffix on its name and the fragment icon further
            // down.
            if (cType == 1)
            {
                name3.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(_av.resid)["name"].ToString() + " 碎片";
            }
            else
            {
                name3.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(_av.resid)["name"].ToString();
            }

            UILabel seller3 = GameTools.GetComponent<UILabel>("Auction_obj_equipNameLb", _parent);
            seller3.text = _av.owner;
            UISprite sportzSp2 = GameTools.GetComponent<UISprite>("Auction_Img_equippropertyImg1", _parent);

            UILabel count = GameTools.GetComponent<UILabel>("AuctionItem_lbl_count", _parent);
            if (int.Parse(_av.count.ToString()) == 1)
            {
                GameObject countImg = GameTools.GetGameObject("AuctionItem_Img_count", _parent);
                countImg.SetActive(false);

                GameObject coneNum = GameTools.GetGameObject("AuctionItem_lbl_count", _parent);
                coneNum.SetActive(false);
            }
            else
            {
                count.text = _av.count.ToString();
            }

            GameObject inldeBtn3 = GameTools.GetGameObject("Auction_btn_upGradeBtn", _parent);

            GameObject quote3 = GameTools.GetGameObject("Auction_text_AlreadyAuction", _parent);
            // Same owner rule as the mix path: the player's own entry shows the already-bid text
            // instead of the bid button.
            if (_av.owner.Equals(PlayerInfo.GetIns().name))
            {
                inldeBtn3.gameObject.SetActive(false);
                quote3.gameObject.SetActive(true);
            }
            else
            {
                inldeBtn3.gameObject.SetActive(true);
                quote3.gameObject.SetActive(false);
            }

            // A Property1 of 0 hides the first property panel. Otherwise, the sprite is taken from
            // Property1, and Property1value is shown with a plus sign.
            if (int.Parse(BaseData.GetInst().GetPropData(_av.resid)["Property1"].ToString()) != 0)
            {
                GameTools.SetEquipProSprite(sportzSp2, int.Parse(BaseData.GetInst().GetPropData(_av.resid)["Property1"].ToString()));
                UILabel coe1 = GameTools.GetComponent<UILabel>("Auction_text_equipproperty1Lb", _parent);
                coe1.text = "+" + BaseData.GetInst().GetPropData(_av.resid)["Property1value"].ToString();
            }
            else
            {
                GameObject Pro1Panel = GameTools.GetGameObject("Auction_Obj_equipproperty1Panel", _parent);
                Pro1Panel.SetActive(false);
            }
            UISprite sportzSp3 = GameTools.GetComponent<UISprite>("Auction_Img_equippropertyImg2", _parent);
            // The second property line follows the same rule with Property2 and Property2value.
            if (int.Parse(BaseData.GetInst().GetPropData(_av.resid)["Property2"].ToString()) != 0)
            {
                GameTools.SetEquipProSprite(sportzSp3, int.Parse(BaseData.GetInst().GetPropData(_av.resid)["Property2"].ToString()));
                UILabel coe2 = GameTools.GetComponent<UILabel>("Auction_text_equipproperty2Lb", _parent);
                coe2.text = "+" + BaseData.GetInst().GetPropData(_av.resid)["Property2value"].ToString();
            }
            else
            {
                GameObject Pro2Panel = GameTools.GetGameObject("Auction_Obj_equipproperty2Panel", _parent);
                Pro2Panel.SetActive(false);
            }
            // Gem slots are shown only for cTypes 4, 11, 12 and 13, by quality; for example, a
            // cType 11 entry of quality 3 shows slots 1 and 2 and hides slot 3. Every other cType
            // hides all three.
            if (cType == 4 || cType == 11 || cType == 12 || cType == 13)
            {
                if (int.Parse(quality.ToString()) == 0)
                {
                    GameObject Gemslot1Back = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                    Gemslot1Back.SetActive(false);
                    GameObject Gemslot2Back = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                    Gemslot2Back.SetActive(false);
                    GameObject Gemslot3Back = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                    Gemslot3Back.SetActive(false);
                }
                else if (int.Parse(quality.ToString()) == 1)
                {
                    GameObject Gemslot1Back2 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                    Gemslot1Back2.SetActive(false);
                    GameObject Gemslot2Back2 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                    Gemslot2Back2.SetActive(false);
                    GameObject Gemslot3Back2 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                    Gemslot3Back2.SetActive(false);
                }
                else if (int.Parse(quality.ToString()) == 2)
                {
                    GameObject Gemslot1Back3 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                    Gemslot1Back3.SetActive(true);
                    GameObject Gemslot2Back3 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                    Gemslot2Back3.SetActive(false);
                    GameObject Gemslot3Back3 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                    Gemslot3Back3.SetActive(false);
                }
                else if (int.Parse(quality.ToString()) == 3)
                {
                    GameObject Gemslot1Back4 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                    Gemslot1Back4.SetActive(true);
                    GameObject Gemslot2Back4 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                    Gemslot2Back4.SetActive(true);
                    GameObject Gemslot3Back4 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                    Gemslot3Back4.SetActive(false);
                }
                else if (int.Parse(quality.ToString()) >= 4)
                {
                    GameObject Gemslot1Back5 = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                    Gemslot1Back5.SetActive(true);
                    GameObject Gemslot2Back5 = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                    Gemslot2Back5.SetActive(true);
                    GameObject Gemslot3Back5 = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                    Gemslot3Back5.SetActive(true);
                }
            }
            else
            {
                GameObject Gemslot1Back = GameTools.GetGameObject("Auction_obj_Gemslot1", _parent);
                Gemslot1Back.SetActive(false);
                GameObject Gemslot2Back = GameTools.GetGameObject("Auction_obj_Gemslot2", _parent);
                Gemslot2Back.SetActive(false);
                GameObject Gemslot3Back = GameTools.GetGameObject("Auction_obj_Gemslot3", _parent);
                Gemslot3Back.SetActive(false);
            }
            UILabel money = GameTools.GetComponent<UILabel>("Auction_text_equipgoldNumLb", _parent);
            money.text = _av.worth.ToString();

            // The icon setter is picked by cType as in ShowRecordBtn: fragment for 1, equipment
            // for 4, 11, 12 and 13, and material for the rest.
            if (cType == 1)
            {
                UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", _parent);
                GameTools.SetFollSMSprite(sp, _av.resid, 1f);
            }
            else if (cType == 4 || cType == 11 || cType == 12 || cType == 13)
            {
                UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", _parent);
                GameTools.SetEquipSMSprite(sp, _av.resid, 1f);
            }
            else
            {
                UISprite sp = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipImg", _parent);
                GameTools.SetMaterialSMSprite(sp, _av.resid, 1f);
            }
            // The frame sprite follows the quality read from the prop entry.
            UISprite jpc = GameTools.GetComponent<UISprite>("AuctionItem_Img_equipFrame", _parent);
            GameTools.SetQualitySprite(jpc, quality, 1f);
        }

    }
}
