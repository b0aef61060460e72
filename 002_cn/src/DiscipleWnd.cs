/*
 * Drives a two-tab window listing the player's followers and their fragments, each in a paged NGUI
 * table built from prefabs. Show subscribes to bag-data events and calls ShowCertainPanel, which
 * sends data requests until both the follower and package managers report Loaded; ShowCurPanel
 * then rebuilds both page managers and fills the chosen tab. Each tab builds its rows once and
 * keeps them until ClearFollList or ClearSoulList resets its loaded flag. Page buttons and the add
 * or delete hooks clear, repage and rebuild, while OnUpdateFoll and OnUpdateSoul refresh a single
 * row in place. The showType, page indexes and page managers persist between these calls.
 */
using UnityEngine;

/// <summary>
/// 伙伴界面
/// </summary>
public class DiscipleWnd : BaseWnd
{
    // Unity对象
    private GameObject objFollPanel;                    // 伙伴面板
    private GameObject objSoulPanel;                    // 碎片面板
    private UIDraggablePanel pnlFoll;                   // 伙伴拖拽面板
    private UIDraggablePanel pnlSoul;                   // 碎片拖拽面板
    private UITable tblFoll;                            // 伙伴列表
    private UITable tblSoul;                            // 碎片列表
    private GameObject btnFollNormal;                   // 伙伴正常标签
    private GameObject btnFollActive;                   // 伙伴激活标签
    private GameObject btnSoulNormal;                   // 碎片正常标签
    private GameObject btnSoulActive;                   // 碎片激活标签

    /// <summary>
    /// Looked up and hidden on every Show; Close tweens it, so Close relies on Show having assigned
    /// it at least once.
    /// </summary>
    private GameObject disciplePanel;
    private UILabel lbl_FollowerCurNum;                 //伙伴现有数量

    // 数据变量
    private bool bIsFollLoaded;                         // 伙伴列表加载完毕
    /// <summary>
    /// Each loaded flag is true while its table holds rows built by the Show*Panel method; the
    /// Loading*Panel method then only scrolls instead of rebuilding, and the Clear*List method
    /// resets it.
    /// </summary>
    private bool bIsSoulLoaded;                         // 碎片列表加载完毕
    /// <summary>
    /// Tab last requested; as an enum field it starts as Follower (value 0), so the first Show
    /// opens the follower tab unless ShowCertainPanel recorded another type earlier. None loads no
    /// tab.
    /// </summary>
    private DiscipleWnd.ShowType showType;              // 进入类型
    /// <summary>
    /// Set by the first Show and set back to false nowhere in this class; until then
    /// ShowCertainPanel only records the requested tab.
    /// </summary>
    private bool isShow;                                // 是否显示成功
    /// <summary>
    /// Rebuilt by InitPage on every full refresh; after items are removed, follPage and soulPage
    /// are brought back to the last page.
    /// </summary>
    private BaseVoPageMgr<FollowerVo> follPageMgr;
    private BaseVoPageMgr<FollowerVo> soulPageMgr;
    /// <summary>
    /// Zero-based page indexes into the page managers; they survive InitPage and row rebuilds, and
    /// the Set methods let other code choose a page before a rebuild.
    /// </summary>
    private int follPage;
    private int soulPage;

    public enum ShowType
    {
        Follower,
        Soul,
        None,
    }

    /// <summary>
    /// Atlas and sprite names applied to btn_peiyang in UpdateFoll: the disabled name for every
    /// button state when GetPotentialCaps is zero, the normal name otherwise.
    /// </summary>
    private string peiyangBtnAtlasName = "BXJG_AtlasFollowerFormation";
    private string peiyangBtnNormalName = "Follower88";
    private string peiyangBtnDisabledName = "Follower98";

    /// <summary>
    /// Caches controls found by name under wndObject; only the two normal tab objects get click
    /// handlers, so a tab reacts to clicks only while its normal object is visible.
    /// </summary>
    public override void InitEvent()
    {
        // 查看面板
        objFollPanel = GameTools.GetGameObject("Disciple_Obj_FollPanel", wndObject);
        objSoulPanel = GameTools.GetGameObject("Disciple_Obj_SoulPanel", wndObject);
        pnlFoll = GameTools.GetComponent<UIDraggablePanel>("Disciple_Pnl_FollPanel", wndObject);
        pnlSoul = GameTools.GetComponent<UIDraggablePanel>("Disciple_Pnl_SoulPanel", wndObject);
        tblFoll = GameTools.GetComponent<UITable>("Disciple_Tbl_FollTable", wndObject);
        tblSoul = GameTools.GetComponent<UITable>("Disciple_Tbl_SoulTable", wndObject);
        btnFollNormal = GameTools.GetGameObject("Disciple_Btn_FollNormal", wndObject);
        btnFollActive = GameTools.GetGameObject("Disciple_Btn_FollActive", wndObject);
        btnSoulNormal = GameTools.GetGameObject("Disciple_Btn_SoulNormal", wndObject);
        btnSoulActive = GameTools.GetGameObject("Disciple_Btn_SoulActive", wndObject);
        lbl_FollowerCurNum = GameTools.GetComponent<UILabel>("lbl_FollowerCurNum", wndObject);

        GameTools.EventClick("Disciple_Btn_FollNormal", wndObject, "OnFollOptBtnClick");
        GameTools.EventClick("Disciple_Btn_SoulNormal", wndObject, "OnSoulOptBtnClick");
    }

    public override void Show()
    {
        base.Show();
        if (isShow == false)
        {
            isShow = true;
        }
        // Subscribed here and removed in Close, so bag data arriving while the window is open
        // reruns ShowCertainPanel with the stored showType, filling a tab that was waiting on
        // data.
        Messenger.AddListener(EventID.NetBagData, getBagInfo);
        disciplePanel = GameTools.GetGameObject("disciple_panel",wndObject);
        disciplePanel.SetActive(false);
        ShowCertainPanel(showType);
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
        GameTools.GetPlayerInfoNotGongGao();
        // Clipping of both list panels is reset only after the show transition completes, then the
        // capacity label is refreshed.
        GameTools.ResetPanelClip(pnlFoll.GetComponent<UIPanel>());
        GameTools.ResetPanelClip(pnlSoul.GetComponent<UIPanel>());
        ShowCurFollowersNum();
    }

    public override void Close()
    {
        Messenger.RemoveListener(EventID.NetBagData, getBagInfo);

        // Moves disciplePanel to y = -2.5 over 0.5 s with easeInCubic while delayClose runs.
        iTween.MoveTo(disciplePanel, iTween.Hash("y", -2.5f, "time", 0.5f, "easetype", "easeInCubic"));

        delayClose();

        Music.getInit().PlaySound("FaerieHide");
    }

    /// <summary>
    /// NetBagData handler: retries with whatever tab was last requested.
    /// </summary>
    private void getBagInfo()
    {
        ShowCertainPanel(showType);
    }

    /// <summary>
    /// 显示主角现有伙伴总数量
    /// </summary>
    public void ShowCurFollowersNum()
    {
        // The label reads 容量:count/300 and its colour flips at 291, so 290 followers is green and
        // 291 or more is red.
        int count = Manager<FollowerMgr>.GetIns().GetList(false).Count;
        lbl_FollowerCurNum.text = string.Format("容量:{0}", Manager<FollowerMgr>.GetIns().GetList(false).Count + "/300");
        if (count < 291)
        {
            lbl_FollowerCurNum.color = Color.green;
        }
        if (count >= 291)
        {
            lbl_FollowerCurNum.color = Color.red;
        }
    }

    /// <summary>
    /// 设置当前伙伴页数
    /// </summary>
    /// <param name="page"></param>
    public void SetFollPage(int page)
    {
        follPage = page;
    }

    /// <summary>
    /// 获得当前伙伴页数
    /// </summary>
    /// <returns></returns>
    public int GetFollPage()
    {
        return follPage;
    }

    /// <summary>
    /// 设置当前碎片页数
    /// </summary>
    /// <param name="page"></param>
    public void SetSoulPage(int page)
    {
        soulPage = page;
    }

    /// <summary>
    /// 获得当前碎片页数
    /// </summary>
    public int GetSoulPage()
    {
        return soulPage;
    }

    /// <summary>
    /// 获得伙伴管理
    /// </summary>
    /// <returns></returns>
    public BaseVoPageMgr<FollowerVo> GetFollMgr()
    {
        return follPageMgr;
    }

    /// <summary>
    /// 获得碎片管理
    /// </summary>
    /// <returns></returns>
    public BaseVoPageMgr<FollowerVo> GetSoulMgr()
    {
        return soulPageMgr;
    }

    /// <summary>
    /// 初始化分页
    /// </summary>
    public void InitPage()
    {
        // Both page managers are rebuilt from the lists returned by DownList; rows already in the
        // tables are not touched, so callers rebuild them afterwards.
        var listFoll = Manager<FollowerMgr>.GetIns().DownList(Manager<FollowerMgr>.GetIns().GetList(false));
        var listSoul = Manager<SoulMgr>.GetIns().DownList(Manager<SoulMgr>.GetIns().GetList(false));
        follPageMgr = new BaseVoPageMgr<FollowerVo>(listFoll);
        soulPageMgr = new BaseVoPageMgr<FollowerVo>(listSoul);
    }

    /// <summary>
    /// 显示相应面板
    /// </summary>
    /// <param name="tp"></param>
    public void ShowCertainPanel(ShowType tp)
    {
        // Stored before the isShow check so a call made before Show still decides which tab Show
        // opens.
        showType = tp;
        if (isShow == false)
        {
            return;
        }

        // 检查是否需要发包
        bool check = true;
        // Both checks always run, so one call can send follower, soul and bag requests together; a
        // missing follower load also requests soul info. Rows are built only when both managers
        // already report Loaded.
        if (Manager<FollowerMgr>.GetIns().Loaded == false)
        {
            SessionMgr.Instance().SendObtainFollowerInfo();
            SessionMgr.Instance().SendObtainSoulInfo();
            check = false;
        }
        if (Manager<PackageMgr>.GetIns().Loaded == false)
        {
            SessionMgr.Instance().SendGetBagInfoRQ();
            check = false;
        }
        if (check)
        {
            ShowCurPanel();
        }
    }

    /// <summary>
    /// 显示当前显示类型
    /// </summary>
    public void ShowCurPanel()
    {
        // 分页
        InitPage();
        // Paging is rebuilt on every call before a tab loads; for ShowType.None only the paging is
        // rebuilt.
        if (showType == ShowType.Follower)
        {
            LoadingFollPanel();
        }
        else if (showType == ShowType.Soul)
        {
            LoadingSoulPanel();
        }
    }

    /// <summary>
    /// 显示伙伴面板
    /// </summary>
    public void LoadingFollPanel(bool isScroll = true)
    {
        // 选项
        SetFollActive();
        // Overwritten so later bag-data retries reopen this tab.
        showType = ShowType.Follower;
        HideSoulPanel();

        // 显示面板
        if (NGUITools.GetActive(objFollPanel) == false)
        {
            NGUITools.SetActive(objFollPanel, true);
        }

        // 已显示过
        if (bIsFollLoaded)
        {
            // Rows already built are kept unchanged; only the scroll position resets, unless
            // isScroll is false.
            if (isScroll)
            {
                ScrollFollListToOrigin();
            }
            return;
        }

        // 显示
        var list = Manager<FollowerMgr>.GetIns().DownList(Manager<FollowerMgr>.GetIns().GetList(false));
        // The scroll reset happens even when the checks below return without building rows.
        if (isScroll)
        {
            ScrollFollListToOrigin();
        }
        // A null or empty list returns before bIsFollLoaded is set, leaving no rows, page buttons
        // or market button, and the next call tries again. The rows themselves come from
        // follPageMgr, not from this list.
        if (list == null)
        {
            return;
        }
        if (list.Count == 0)
        {
            return;
        }
        bIsFollLoaded = true;
        ShowFollPanel();
    }

    /// <summary>
    /// Appends one page of rows to tblFoll without clearing it, so callers clear first or rely on
    /// bIsFollLoaded having been false. Does nothing until InitPage has built follPageMgr, or when
    /// GetPage returns null.
    /// </summary>
    public void ShowFollPanel()
    {
        if (follPageMgr == null)
        {
            return;
        }
        var list = follPageMgr.GetPage(follPage);
        if (list == null)
        {
            return;
        }
        // A previous-page button appears only after page 0; it is named "00" and, like every
        // button built here, carries no UIData, so the row lookups skip it.
        if (follPage > 0)
        {
            GameObject obj = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            obj.name = "00";

            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obj);
            lbl.text = "上一页";

            GameTools.EventClick(obj, null, wndObject, "OnPreFollPageClick");
        }

        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("DiscipleItem"));
            // The row name starts with its index on the page; its UIData holds the FollowerVo that
            // UpdateFoll reads and that GetFollObj and GetFollInItem match by instId.
            obj.name = string.Empty + i + obj.name;

            var uid = obj.AddComponent("UIData") as UIData;
            uid.Data = list[i];

            GameTools.EventClick("DiscipleItem_Foll_Btn_BreakOut", obj, wndObject, "OnBreakOutBtnClick");
            GameTools.EventClick("DiscipleItem_Foll_Btn_Transfer", obj, wndObject, "OnTransferBtnClick");
            GameTools.EventClick("DiscipleItem_Foll_Btn_Groop", obj, wndObject, "OnGroopBtnClick");
            GameTools.EventClick("DiscipleItem_Foll_Sprt_FollFrame", obj, wndObject, "OnDiscipleItenSMFrameClick");

            UpdateFoll(obj);
        }
        // A next-page button appears only before the last page: with 3 pages, pages 0 and 1 show
        // it and page 2 does not; with 0 pages, 0 < -1 fails and none appears.
        if (follPage < follPageMgr.GetPageCount() - 1)
        {
            GameObject obj = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            obj.name = list.Count.ToString();

            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obj);
            lbl.text = "下一页";

            GameTools.EventClick(obj, null, wndObject, "OnNextFollPageClick");
        }

        // The market button is added on every page, after the rows and page buttons.
        GameObject obJ = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        obJ.name = list.Count + obJ.name;

        UILabel lbL = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obJ);
        lbL.text = "前往商城召唤";

        GameTools.EventClick(obJ, null, wndObject, "OnGoToMarketBtnClick");


        // A blank 593 by 80 drag item is appended before Reposition lays out all the children.
        GameTools.AddEmptyDragItem(tblFoll, 593f, 80f);

        tblFoll.Reposition();
    }

    /// <summary>
    /// Moves back one page without a range check here; ShowFollPanel offers this button only when
    /// follPage &gt; 0. Clearing resets bIsFollLoaded, so LoadingFollPanel rebuilds from the
    /// existing follPageMgr and scrolls to the top.
    /// </summary>
    public void OnPreFollPage()
    {
        follPage--;
        ClearFollList();
        LoadingFollPanel();
    }

    /// <summary>
    /// Same as OnPreFollPage in the other direction; the page managers are not rebuilt, so pages
    /// reflect the data as of the last InitPage.
    /// </summary>
    public void OnNextFollPage()
    {
        follPage++;
        ClearFollList();
        LoadingFollPanel();
    }

    /// <summary>
    /// 显示碎片面板（英灵）
    /// </summary>
    public void LoadingSoulPanel(bool isScroll = true)
    {
        // 选项
        SetSoulActive();
        // Tracks the open tab for later bag-data retries.
        showType = ShowType.Soul;
        HideFollPanel();
        // 显示面板
        if (NGUITools.GetActive(objSoulPanel) == false)
        {
            NGUITools.SetActive(objSoulPanel, true);
        }

        // 已显示过
        if (bIsSoulLoaded)
        {
            if (isScroll)
            {
                ScrollSoulListToOrigin();
            }
            return;
        }

        // 显示
        var list = Manager<SoulMgr>.GetIns().DownList(Manager<SoulMgr>.GetIns().GetList(false));
        if (isScroll)
        {
            ScrollSoulListToOrigin();
        }
        // Only a null list stops here; unlike the follower tab, an empty list still goes on to
        // ShowSoulPanel.
        if (list == null)
        {
            return;
        }
        bIsSoulLoaded = true;
        ShowSoulPanel();
    }

    /// <summary>
    /// Mirrors ShowFollPanel for tblSoul, using soulPage, SoulItem rows and the same previous, next
    /// and market buttons; each row's data is refreshed by UpdateSoul as it is built.
    /// </summary>
    public void ShowSoulPanel()
    {
        if (soulPageMgr == null)
        {
            return;
        }
        var list = soulPageMgr.GetPage(soulPage);
        if (list == null)
        {
            return;
        }
        if (soulPage > 0)
        {
            GameObject obj = NGUITools.AddChild(tblSoul.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            obj.name = "00";

            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obj);
            lbl.text = "上一页";
            GameTools.EventClick(obj, null, wndObject, "OnPreSoulPageClick");
        }

        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(tblSoul.gameObject, PrefabMgr.Instance().GetPrefab("SoulItem"));
            // The UIData attached below holds the row's FollowerVo, which GetSoulObj later matches
            // by resId.
            obj.name = string.Empty + i + obj.name;
            var uid = obj.AddComponent<UIData>();
            uid.Data = list[i];

            GameTools.EventClick("DiscipleItem_Soul_Sprt_SoulFrame", obj, wndObject, "OnSoulSMFrameClick");
            GameTools.EventClick("DiscipleItem_Soul_Btn_Recruit", obj, wndObject, "OnRecruitBtnClick");

            UpdateSoul(obj);
        }

        if (soulPage < soulPageMgr.GetPageCount() - 1)
        {
            GameObject obj = NGUITools.AddChild(tblSoul.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            obj.name = list.Count.ToString();

            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obj);
            lbl.text = "下一页";

            GameTools.EventClick(obj, null, wndObject, "OnNextSoulPageClick");
        }

        GameObject obJ = NGUITools.AddChild(tblSoul.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        obJ.name = list.Count + obJ.name;

        UILabel lbL = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obJ);
        lbL.text = "前往商城召唤";

        GameTools.EventClick(obJ, null, wndObject, "OnGoToMarketBtnClick");


        GameTools.AddEmptyDragItem(tblSoul, 593f, 80f);

        tblSoul.Reposition();
    }

    /// <summary>
    /// Moves back one soul page and rebuilds through LoadingSoulPanel, which scrolls to the top;
    /// the range is kept only by the button conditions in ShowSoulPanel.
    /// </summary>
    public void OnPreSoulPage()
    {
        soulPage--;
        ClearSoulList();
        LoadingSoulPanel();
    }

    public void OnNextSoulPage()
    {
        soulPage++;
        ClearSoulList();
        LoadingSoulPanel();
    }

    /// <summary>
    /// 更新伙伴
    /// </summary>
    /// <param name="obj"></param>
    private void UpdateFoll(GameObject obj)
    {
        // Null rows are ignored; otherwise the row must carry a FollowerVo in its UIData, since vo
        // is used without a check.
        if (obj == null)
        {
            return;
        }
        var lbl_gold = GameTools.GetComponent<ZhanLiPanel>("DiscipleItem_Foll_Lbl_Gold", obj);
        var lbl_name = GameTools.GetComponent<UILabel>("DiscipleItem_Foll_Lbl_Name", obj);
        var btn_frame = GameTools.GetComponent<UISprite>("DiscipleItem_Foll_Sprt_FollFrame", obj);
        var btn_icon = GameTools.GetComponent<UISprite>("DiscipleItem_Foll_Sprt_FollImg", obj);
        var btn_peiyang = GameTools.GetComponent<UIImageButton>("DiscipleItem_Foll_Btn_Groop", obj);
        var obj_battle = GameTools.GetGameObject("DiscipleItem_Foll_Obj_IsInBattlePanel", obj);
        var btn_tupo = GameTools.GetGameObject("DiscipleItem_Foll_Btn_BreakOut", obj);
        var btn_chuanggong = GameTools.GetGameObject("DiscipleItem_Foll_Btn_Transfer", obj);

        var uid = obj.GetComponent<UIData>();
        var vo = uid.Data as FollowerVo;

        var map = BaseData.GetInst().GetMixData(vo.resId);

        // Quality is the CEDuality column of the mix data for vo.resId, parsed as an integer; it
        // picks the frame sprite and the name colour.
        int quality = int.Parse(map["CEDuality"].ToString());
        GameTools.SetQualitySprite(btn_frame, quality);
        GameTools.SetFollSMSprite(btn_icon, vo.resId);

        lbl_gold.text = vo.price.ToString();
        // Quality colour, name, a full-width colon, then the level in white, for example name：25级;
        // the in-battle marker below shows only when vo.lineUp is true.
        lbl_name.text = (GameTools.GetColorByQuality(int.Parse(map["CEDuality"].ToString())) + map["name"] + "：" + GameTools.EncodeColor(Color.white) + vo.lv + "级");
        
        if (!vo.lineUp)
        {
            NGUITools.SetActive(obj_battle, false);
        }
        else
        {
            NGUITools.SetActive(obj_battle, true);
        }

        // A zero result from GetPotentialCaps switches every state of btn_peiyang to the disabled
        // sprite.
        if (Manager<FollowerMgr>.GetIns().GetPotentialCaps(vo) == 0)
        {
            GameTools.SetImgBtn(btn_peiyang, peiyangBtnAtlasName, peiyangBtnDisabledName, peiyangBtnDisabledName
                , peiyangBtnDisabledName, peiyangBtnDisabledName, true);
        }
        else
        {
            GameTools.SetImgBtn(btn_peiyang, peiyangBtnAtlasName, peiyangBtnNormalName, peiyangBtnNormalName
                , peiyangBtnNormalName, peiyangBtnNormalName, true);
        }
        // The transfer button hides once the follower is more than 10 levels above the player, or
        // exactly 10 above with currExp equal to GetLevelUpData for its level: with the player at
        // 30, level 41 hides it, level 40 hides it only at that exact exp, and 39 shows it.
        if (vo.lv > (PlayerInfo.GetIns().lv + 10) ||
            (vo.lv == (PlayerInfo.GetIns().lv + 10) &&
            vo.currExp == BaseData.GetInst().GetLevelUpData(vo.lv, vo.resId)))
        {
            NGUITools.SetActive(btn_chuanggong, false);
        }
        else
        {
            NGUITools.SetActive(btn_chuanggong, true);
        }
        // The breakout button hides only when CanBreak reports MaxLever; every other state leaves
        // it visible.
        if (Manager<FollowerMgr>.GetIns().CanBreak(vo) == FollowerMgr.FollowerState.MaxLever)
        {
            NGUITools.SetActive(btn_tupo, false);
        }
        else
        {
            NGUITools.SetActive(btn_tupo, true);
        }
    }

    /// <summary>
    /// 更新伙伴
    /// </summary>
    /// <param name="insID"></param>
    private void UpdateFoll(int insID)
    {
        // Refreshes one follower row in place; a follower not on the current page is ignored.
        Transform trans = GetFollObj(insID);
        if (trans != null)
        {
            UpdateFoll(trans.gameObject);
        }
    }

    /// <summary>
    /// 通过instId获得主角伙伴item
    /// </summary>
    /// <param name="insID"></param>
    /// <returns></returns>
    private Transform GetFollObj(int insID)
    {
        if (tblFoll == null)
        {
            return null;
        }
        // Linear scan of the table's children; those without UIData or data, or whose data is not
        // exactly FollowerVo (a subclass fails the type equality), are logged and skipped.
        for (int i = 0; i < tblFoll.transform.childCount; i++)
        {
            Transform trans = tblFoll.transform.GetChild(i);
            UIData uid = trans.GetComponent<UIData>();
            if (uid == null)
            {
                GDebug.Log5("the index foll's uidata is null : " + i);
                continue;
            }
            if (uid.Data == null)
            {
                GDebug.Log5("the index foll's uidata.Data is null : " + i);
                continue;
            }
            if (!uid.Data.GetType().Equals(typeof(FollowerVo)))
            {
                GDebug.Log5("the index foll's uidata.Data is not follower vo : " + i + uid.Data);
                continue;
            }
            if ((trans.GetComponent<UIData>().Data as FollowerVo).instId == insID)
            {
                return trans;
            }
        }
        return null;
    }

    /// <summary>
    /// 更新碎片
    /// </summary>
    /// <param name="obj"></param>
    private void UpdateSoul(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var lbl1 = GameTools.GetComponent<UILabel>("DiscipleItem_Soul_Lbl_Name", obj);
        var lbl2 = GameTools.GetComponent<UILabel>("DiscipleItem_Soul_Lbl_Num", obj);
        var lbl3 = GameTools.GetComponent<UILabel>("DiscipleItem_Soul_Btn_Recruit_Label", obj);
        var btn1 = GameTools.GetComponent<UISprite>("DiscipleItem_Soul_Sprt_SoulFrame", obj);
        var btn2 = GameTools.GetComponent<UISprite>("DiscipleItem_Soul_Sprt_FollImg", obj);
        var btn3 = GameTools.GetGameObject("DiscipleItem_Soul_Btn_Recruit", obj);
        var lbl4 = GameTools.GetComponent<UILabel>("DiscipleItem_Soul_Lbl_Tips", obj);

        var uid = obj.GetComponent<UIData>();
        var vo = uid.Data as FollowerVo;
        // The stored soul is swapped for the record SoulMgr currently holds for the same resId and
        // written back, so later lookups see the current record.
        if (vo != null)
        {
            vo = Manager<SoulMgr>.GetIns().GetSoul(vo.resId);
            uid.Data = vo;
        }

        var map = BaseData.GetInst().GetMixData(vo.resId);

        int quality = int.Parse(map["CEDuality"].ToString());
        GameTools.SetQualitySprite(btn1, quality);
        GameTools.SetFollSMSprite(btn2, vo.resId);

        lbl1.text = (GameTools.GetColorByQuality(int.Parse(map["CEDuality"].ToString())) + map["name"] + " 碎片");
        // The count label shows GetSoulCount for this resId.
        int itemCount = Manager<SoulMgr>.GetIns().GetSoulCount(vo.resId);
        lbl2.text = itemCount.ToString();
        // Owned follower: the button reads 觉醒 when CanBreak gives CanBreakOut, both button and tip
        // hide at MaxLever, and otherwise the tip states BreakLeftOver, e.g. 3 gives 加3碎片可觉醒.
        if (Manager<FollowerMgr>.GetIns().IsHaveFoll(vo))
        {
            FollowerVo follVo = Manager<FollowerMgr>.GetIns().GetFoll(vo.resId);
            FollowerMgr.FollowerState state = Manager<FollowerMgr>.GetIns().CanBreak(follVo);
            if (state == FollowerMgr.FollowerState.CanBreakOut)
            {
                NGUITools.SetActive(lbl4.gameObject, false);
                NGUITools.SetActive(btn3, true);
                lbl3.text = "觉醒";
            }
            else if (state == FollowerMgr.FollowerState.MaxLever)
            {
                NGUITools.SetActive(lbl4.gameObject, false);
                NGUITools.SetActive(btn3, false);
            }
            else
            {
                NGUITools.SetActive(btn3, false);
                NGUITools.SetActive(lbl4.gameObject, true);
                lbl4.text = "加" + Manager<FollowerMgr>.GetIns().BreakLeftOver(follVo) + "碎片可觉醒";
            }
        }
        else
        {
            // Not owned: the button reads 召唤 when CanRecruit is true; otherwise the tip shows
            // RecruitLeftOver, e.g. 5 gives 加5碎片可召唤.
            if (Manager<FollowerMgr>.GetIns().CanRecruit(vo))
            {
                NGUITools.SetActive(lbl4.gameObject, false);
                NGUITools.SetActive(btn3, true);
                lbl3.text = "召唤";
            }
            else
            {
                NGUITools.SetActive(btn3.gameObject, false);
                NGUITools.SetActive(lbl4.gameObject, true);
                lbl4.text = "加" + Manager<FollowerMgr>.GetIns().RecruitLeftOver(vo) + "碎片可召唤";
            }
        }
    }

    /// <summary>
    /// 更新碎片
    /// </summary>
    /// <param name="resID"></param>
    private void UpdateSoul(int resID)
    {
        // Soul rows are found by resId, not instId; an update for a resId not on the current page
        // does nothing.
        Transform trans = GetSoulObj(resID);
        if (trans != null)
        {
            UpdateSoul(trans.gameObject);
        }
    }

    /// <summary>
    /// 通过InsId获得碎片item
    /// </summary>
    /// <param name="resID"></param>
    /// <returns></returns>
    private Transform GetSoulObj(int resID)
    {
        if (tblSoul == null)
        {
            GDebug.Log5("the Soul table is null");
            return null;
        }
        // Children without UIData or data, such as the page and market buttons, are skipped;
        // matching compares FollowerVo.resId.
        for (int i = 0; i < tblSoul.transform.childCount; i++)
        {
            Transform trans = tblSoul.transform.GetChild(i);
            UIData uid = trans.GetComponent<UIData>();
            if (uid == null)
            {
                GDebug.Log5("the uidata of the Soul is null, the index is : " + i);
                continue;
            }
            if (uid.Data == null)
            {
                GDebug.Log5("the Soul data is null : the index is " + i);
                continue;
            }
            if ((trans.GetComponent<UIData>().Data as FollowerVo).resId == resID)
            {
                return trans;
            }
        }
        return null;
    }

    /// <summary>
    /// Soul tab open: its active object shows, and the follower normal object, the one wired for
    /// clicks in InitEvent, is visible so the user can switch back.
    /// </summary>
    public void SetSoulActive()
    {
        NGUITools.SetActive(btnFollNormal, true);
        NGUITools.SetActive(btnFollActive, false);
        NGUITools.SetActive(btnSoulNormal, false);
        NGUITools.SetActive(btnSoulActive, true);
    }

    /// <summary>
    /// Follower tab open: the mirror of SetSoulActive.
    /// </summary>
    public void SetFollActive()
    {
        NGUITools.SetActive(btnFollNormal, false);
        NGUITools.SetActive(btnFollActive, true);
        NGUITools.SetActive(btnSoulNormal, true);
        NGUITools.SetActive(btnSoulActive, false);
    }

    public void HideFollPanel()
    {
        NGUITools.SetActive(objFollPanel, false);
    }

    public void HideSoulPanel()
    {
        NGUITools.SetActive(objSoulPanel, false);
    }

    private void ScrollFollListToOrigin()
    {
        if (pnlFoll == null)
        {
            return;
        }
        // Any running SpringPanel is disabled first so it cannot keep moving the panel after the
        // reset; MoveRelative by -y then puts local y at 0, e.g. y = 240 moves by -240.
        SpringPanel spring = pnlFoll.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        pnlFoll.MoveRelative(new Vector3(0, -pnlFoll.transform.localPosition.y, 0));
    }

    private void ScrollSoulListToOrigin()
    {
        if (pnlSoul == null)
        {
            return;
        }
        if (pnlSoul.transform == null)
        {
            return;
        }
        SpringPanel spring = pnlSoul.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        pnlSoul.MoveRelative(new Vector3(0, -pnlSoul.transform.localPosition.y, 0));
    }

    public void ClearFollList()
    {
        // Destroys every child, including page, market and drag items, and clears the flag so the
        // next load rebuilds.
        GameTools.DestroyChildren(tblFoll.transform);
        bIsFollLoaded = false;
    }

    public void ClearSoulList()
    {
        GameTools.DestroyChildren(tblSoul.transform);
        bIsSoulLoaded = false;
    }

    /// <summary>
    /// Full rebuild after a soul is removed: clear, repage, clamp soulPage, then call ShowSoulPanel
    /// directly, so tab state and scroll position stay as they were. The flag is set by hand
    /// because LoadingSoulPanel is bypassed.
    /// </summary>
    public void OnDeleteSoul(int resID)
    {
        ClearSoulList();
        InitPage();
        // On page 3 with 3 pages now left, soulPage becomes 2; with 0 pages, Max(0, -1) gives 0.
        if (soulPage > soulPageMgr.GetPageCount() - 1)
        {
            soulPage = Mathf.Max(0, soulPageMgr.GetPageCount() - 1);
        }
        bIsSoulLoaded = true;
        ShowSoulPanel();
    }

    public void OnUpdateSoul(int resID)
    {
        UpdateSoul(resID);
    }

    /// <summary>
    /// Rebuilds the follower rows after an addition, keeping follPage as it is and leaving the
    /// scroll position alone.
    /// </summary>
    public void OnAddFoll(int insID)
    {
        ClearFollList();
        InitPage();
        bIsFollLoaded = true;
        ShowFollPanel();
    }

    public void OnUpdateFoll(int insID)
    {
        UpdateFoll(insID);
    }

    /// <summary>
    /// Follower counterpart of OnDeleteSoul, with the same page clamping.
    /// </summary>
    public void OnDeleteFoll(int insID)
    {
        ClearFollList();
        InitPage();
        if (follPage > follPageMgr.GetPageCount() - 1)
        {
            follPage = Mathf.Max(0, follPageMgr.GetPageCount() - 1);
        }
        bIsFollLoaded = true;
        ShowFollPanel();
    }

    /// <summary>
    /// 获得列表中的伙伴
    /// </summary>
    /// <param name="insID"></param>
    /// <returns></returns>
    public FollowerVo GetFollInItem(int insID)
    {
        // Returns the FollowerVo stored in the visible row with this instId, or null when the
        // follower is not on the current page; rows are filtered as in GetFollObj.
        if (tblFoll == null)
        {
            GDebug.Log5("tblFoll is null.");
            return null;
        }
        for (int i = 0; i < tblFoll.transform.childCount; i++)
        {
            Transform trans = tblFoll.transform.GetChild(i);
            UIData uid = trans.GetComponent<UIData>();
            if (uid == null)
            {
                GDebug.Log5("the index foll's uidata is null : " + i);
                continue;
            }
            if (uid.Data == null)
            {
                GDebug.Log5("the index foll's uidata.Data is null : " + i);
                continue;
            }
            if (!uid.Data.GetType().Equals(typeof(FollowerVo)))
            {
                GDebug.Log5("the index foll's uidata.Data is not follower vo : " + i + uid.Data);
                continue;
            }
            FollowerVo fVo = uid.Data as FollowerVo;
            if (fVo.instId == insID)
            {
                return fVo;
            }
        }
        return null;
    }
}
