/*
 * Builds and maintains a four-tab message window (battle, auction, friend, system) on top of
 * BaseWnd, turning message objects from SendMessageMgr into NGUI list rows. InitEvent caches scene
 * objects through Init and wires the tab and get-all buttons; each Show*Panel method swaps the
 * highlighted tab and visible panel, updates the capacity label, and builds that tab's rows once
 * through its Add*List method. Each row is a prefab child of the tab's UITable carrying a UIData
 * component whose Data holds the message object, and the Update* methods read that Data back to
 * fill labels, icons and buttons. Clear* methods destroy a table's rows and reset its loaded flag
 * so the next show rebuilds it.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every lookup below uses the inherited wndObject as root, so Init must run (through InitEvent)
/// before any Show, Add or Update method touches the cached fields, none of which are null-checked.
/// </summary>
public class InforWnd : BaseWnd
{
    #region 成员变量

    #region 面板对象
    //战报面板
    private GameObject objBattlePanel;
    //拍卖面板
    private GameObject objAuctionPanel;
    //好友面板
    private GameObject objFriendPanel;
    //系统面板
    private GameObject objSystemPanel;
    #endregion

    #region 滚动列表 
    //战报滚动列表
    private UIDraggablePanel battleList;
    //拍卖滚动列表
    private UIDraggablePanel auctionList;
    //好友滚动列表
    private UIDraggablePanel friendList;
    //系统滚动列表
    private UIDraggablePanel systemList;

    //战报Table
    private UITable tblBattle;
    //拍卖Table
    private UITable tblAuction;
    //好友Table
    private UITable tblFriend;
    //系统Table
    private UITable tblSystem;
    #endregion

    #region 翻页按钮
    //战报按钮未选中状态
    private GameObject btnBattleNormal;
    //战报按钮选中状态
    private GameObject btnBattleActive;

    //拍卖按钮未选中状态
    private GameObject btnAuctionNormal;
    //拍卖按钮选中状态
    private GameObject btnAuctionActive;

    //好友按钮未选中状态
    private GameObject btnFriendNormal;
    //好友按钮选中状态
    private GameObject btnFriendActive;

    //系统按钮未选中状态
    private GameObject btnSystemNormal;
    //系统按钮选中状态
    private GameObject btnSystemActive;
    #endregion

    //记录当前面板
    private PanelType curPanelType = PanelType.None;

    /// <summary>
    /// Shows "count/MaxLetter" for the current tab, green while the count is below MaxLetter and
    /// red once it reaches it.
    /// </summary>
    private UILabel lblCapacity;

    /// <summary>
    /// Shown on the battle, auction and system tabs and hidden on the friend tab; its click goes to
    /// OnGetAllBtnClick.
    /// </summary>
    private GameObject btnGetAll;

    /// <summary>
    /// Placeholder turned on by a Show*Panel method when that tab's message list is empty.
    /// </summary>
    private GameObject objNoInfor;
    #endregion

    /// <summary>
    /// Only used for the capacity text and its colour; the Add methods do not stop adding rows when
    /// the count passes it.
    /// </summary>
    public readonly int MaxLetter = 50;
    /// <summary>
    /// Each flag becomes true once its table's rows have been built and goes back to false in the
    /// matching Clear method; Add*List also sets it, so a direct call still stops the next show
    /// from building the rows a second time.
    /// </summary>
    private bool isBattleLoaded = false;
    private bool isAuctionLoaded = false;
    private bool isFriendLoaded = false;
    private bool isSystemLoaded = false;
    private int battlePage;
    private int auctionPage;
    private int friendPage;
    private int systemPage;
    #region 子类结构
    /// <summary>
    /// None is the starting value of curPanelType, meaning no tab has been shown yet;
    /// GetCurPanelObject returns null for it and SetBtnActive treats it like Battle.
    /// </summary>
    public enum PanelType
    {
        Battle,
        Auction,
        Friend,
        System,
        None
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// Init runs first so the cached objects exist before the handlers are attached; only the
    /// Normal tab buttons get click handlers, because the Active variant is the one visible for the
    /// tab already selected.
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();
        Init();
        GameTools.EventClick("Infor_Btn_BattleNormal", this.wndObject, "OnBattleOptBtnClick");
        GameTools.EventClick("Infor_Btn_AuctionNormal", this.wndObject, "OnAuctionOptBtnClick");
        GameTools.EventClick("Infor_Btn_FriendNormal", this.wndObject, "OnFriendOptBtnClick");
        GameTools.EventClick("Infor_Btn_SystemNormal", this.wndObject, "OnSystemOptBtnClcik");
        GameTools.EventClick("Infor_Bnt_Get", this.wndObject, "OnGetAllBtnClick");
    }

    /// <summary>
    /// Found and hidden in Show, then tweened in Close, so Close depends on Show having run first
    /// to fill this field.
    /// </summary>
    private GameObject info_panel;
    public override void Show()
    {
        base.Show();
        this.info_panel = GameTools.GetGameObject("infor_panel", this.wndObject);
        this.info_panel.SetActive(false);
    }
    /// <summary>
    /// After the base completion step it requests player info and resets the clipping of all four
    /// tab panels, including the ones not currently visible.
    /// </summary>
    public override void ShowCompleted()
    {
        base.ShowCompleted();
        
        //玩家信息
        GameTools.GetPlayerInfoNotGongGao();

        GameTools.ResetPanelClip(this.objBattlePanel.GetComponent<UIPanel>(), true);
        GameTools.ResetPanelClip(this.objAuctionPanel.GetComponent<UIPanel>(), true);
        GameTools.ResetPanelClip(this.objFriendPanel.GetComponent<UIPanel>(), true);
        GameTools.ResetPanelClip(this.objSystemPanel.GetComponent<UIPanel>(), true);
    }
    /// <summary>
    /// Uses base.delayClose rather than an immediate close, then starts the slide-out tween on
    /// info_panel and plays the hide sound.
    /// </summary>
    public override void Close()
    {
        base.delayClose();
        //执行从上往下一起消耗掉的效果
        //动画

        iTween.MoveTo(info_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeInCubic"));
        Music.getInit().PlaySound("FaerieHide");
    }
    #endregion

    #region 私有方法
    //初始化常用物件
    private void Init()
    {
        //四个面板
        objBattlePanel = GameTools.GetGameObject("Infor_Obj_BattlePanel", this.wndObject);
        objAuctionPanel = GameTools.GetGameObject("Infor_Obj_AuctionPanel", this.wndObject);
        objFriendPanel = GameTools.GetGameObject("Infor_Obj_FriendPanel", this.wndObject);
        objSystemPanel = GameTools.GetGameObject("Infor_Obj_SystemPanel", this.wndObject);

        // The draggable components sit on the same named objects as the four panel fields, so each
        // panel object must carry a UIDraggablePanel.
        battleList = GameTools.GetComponent<UIDraggablePanel>("Infor_Obj_BattlePanel", this.wndObject);
        auctionList = GameTools.GetComponent<UIDraggablePanel>("Infor_Obj_AuctionPanel", this.wndObject);
        friendList = GameTools.GetComponent<UIDraggablePanel>("Infor_Obj_FriendPanel", this.wndObject);
        systemList = GameTools.GetComponent<UIDraggablePanel>("Infor_Obj_SystemPanel", this.wndObject);

        //四个TABLE
        tblBattle = GameTools.GetComponent<UITable>("Infor_Tbl_BattlePanel", this.wndObject);
        tblAuction = GameTools.GetComponent<UITable>("Infor_Tbl_AuctionPanel", this.wndObject);
        tblFriend = GameTools.GetComponent<UITable>("Infor_Tbl_FriendPanel", this.wndObject);
        tblSystem = GameTools.GetComponent<UITable>("Infor_Tbl_SystemPanel", this.wndObject);

        //按钮
        btnBattleNormal = GameTools.GetGameObject("Infor_Btn_BattleNormal", this.wndObject);
        btnBattleActive = GameTools.GetGameObject("Infor_Btn_BattleActive", this.wndObject);
        btnAuctionNormal = GameTools.GetGameObject("Infor_Btn_AuctionNormal", this.wndObject);
        btnAuctionActive = GameTools.GetGameObject("Infor_Btn_AuctionActive", this.wndObject);
        btnFriendNormal = GameTools.GetGameObject("Infor_Btn_FriendNormal", this.wndObject);
        btnFriendActive = GameTools.GetGameObject("Infor_Btn_FriendActive", this.wndObject);
        btnSystemNormal = GameTools.GetGameObject("Infor_Btn_SystemNormal", this.wndObject);
        btnSystemActive = GameTools.GetGameObject("Infor_Btn_SystemActive", this.wndObject);

        lblCapacity = GameTools.GetComponent<UILabel>("Infor_Lbl_Capacity", this.wndObject);

        btnGetAll = GameTools.GetGameObject("Infor_Bnt_Get", this.wndObject);
        objNoInfor = GameTools.GetGameObject("Infor_Obj_NoInfor", this.wndObject);
    }
    //激活时切换按钮状态
    public void SetBtnActive(PanelType tp)
    {
        //关闭之前的按钮
        switch (curPanelType)
        {
            case PanelType.Battle:
                NGUITools.SetActive(btnBattleNormal, true);
                NGUITools.SetActive(btnBattleActive, false);
                break;
            case PanelType.Auction:
                NGUITools.SetActive(btnAuctionNormal, true);
                NGUITools.SetActive(btnAuctionActive, false);
                break;
            case PanelType.Friend:
                NGUITools.SetActive(btnFriendNormal, true);
                NGUITools.SetActive(btnFriendActive, false);
                break;
            case PanelType.System:
                NGUITools.SetActive(btnSystemNormal, true);
                NGUITools.SetActive(btnSystemActive, false);
                break;
            default:
                NGUITools.SetActive(btnBattleNormal, true);
                NGUITools.SetActive(btnBattleActive, false);
                break;
        }

        //开启选中的按钮
        switch (tp)
        {
            case PanelType.Battle:
                NGUITools.SetActive(btnBattleNormal, false);
                NGUITools.SetActive(btnBattleActive, true);
                break;
            case PanelType.Auction:
                NGUITools.SetActive(btnAuctionNormal, false);
                NGUITools.SetActive(btnAuctionActive, true);
                break;
            case PanelType.Friend:
                NGUITools.SetActive(btnFriendNormal, false);
                NGUITools.SetActive(btnFriendActive, true);
                break;
            case PanelType.System:
                NGUITools.SetActive(btnSystemNormal, false);
                NGUITools.SetActive(btnSystemActive, true);
                break;
            default:
                NGUITools.SetActive(btnBattleNormal, false);
                NGUITools.SetActive(btnBattleActive, true);
                break;
        }
    }
    //更新Item
    //更新领取奖励信息框
    public void UpdateAwardItem(GameObject obj)
    {
        GameObject obj_getBtn = GameTools.GetGameObject("Infor_GetItem_Bnt_Get", obj);
        UILabel lbl_des = GameTools.GetComponent<UILabel>("Infor_GetItem_Lbl_Des", obj);
        UILabel lbl_time = GameTools.GetComponent<UILabel>("Infor_GetItem_Lbl_Time", obj);
        GameObject obj_get = GameTools.GetGameObject("Infor_GetItem_Sprt_GetAready", obj);

        GameObject obj_item1 = GameTools.GetGameObject("Infor_GetItem_Obj_Item1", obj);
        GameObject obj_item2 = GameTools.GetGameObject("Infor_GetItem_Obj_Item2", obj);

        UIImageButton btn_high1 = GameTools.GetComponent<UIImageButton>("Infor_GetItem_Btn_Hight1", obj);

        UISprite smf_frame1 = GameTools.GetComponent<UISprite>("Infor_GetItem_Sprt_Frame1", obj);
        UISprite smf_icon1 = GameTools.GetComponent<UISprite>("Infor_GetItem_Sprt_Img1", obj);
        UILabel lbl_name1 = GameTools.GetComponent<UILabel>("Infor_GetItem_Lbl_Name1", obj);

        // Only the first reward slot is used: the second is hidden and the first is moved to (0,
        // -15, -1).
        obj_item2.SetActive(false);
        obj_item1.transform.localPosition = new Vector3(0f, -15f, -1f);

        UIData uidata = obj.GetComponent<UIData>();

        bool isget = false;
        int messageid = 0;
        int masid = 0;
        int resType = 0;
        long time = 0;

        string des = string.Empty;

        string param1name = string.Empty;
        string param2 = string.Empty;
        string item2name = string.Empty;
        string item1name = string.Empty;

        int item1Color = 1;
        IDictionary hsh_item1 = null;
        // Data must really be the subtype that messageType names, otherwise the cast throws
        // InvalidCastException.
        if (((SendMessageVo)uidata.Data).messageType == SendMessageVo.MessageType.Battle)
        {
            BattleInfoVo infovo = (BattleInfoVo)uidata.Data;
            isget = (infovo.isGot == 1);
            messageid = infovo.messageId;
            masid = infovo.resId;
            resType = masid;
            time = infovo.timestamp;
        }
        else if (((SendMessageVo)uidata.Data).messageType == SendMessageVo.MessageType.Auction)
        {
            AuctionInfoVo infovo = (AuctionInfoVo)uidata.Data;
            isget = (infovo.isGot == 1);
            messageid = infovo.messageId;
            masid = infovo.resId;
            resType = masid;
            time = infovo.timestamp;
            // For an auction message with a non-zero message id and type 0, the icon switches to
            // the fixed id 71910 while masid keeps resId, and a non-empty param2 (gloryValue)
            // later selects the three-argument tip built from masid's item name and that value.
            if (messageid != 0 && infovo.type == 0)
            {
                param1name = "Name";
                param2 = infovo.gloryValue.ToString();
                resType = 71910;                
            }
        }
        else if (((SendMessageVo)uidata.Data).messageType == SendMessageVo.MessageType.System)
        {
            SysInfoVo infovo = (SysInfoVo)uidata.Data;
            isget = ((infovo.isGot == 1) ? true : false);
            messageid = infovo.messageId;
            masid = infovo.rewardValue;
            resType = masid;
            time = infovo.timestamp;
            //如果是分享
            if (messageid == 201094)
            {
                param1name = infovo.count.ToString();
            }
            else if (messageid == 0)
            {
                des = infovo.des;
            }
        }

        //更新箱子奖励界面
        if (isget)
        {
            obj_getBtn.SetActive(false);
            obj_get.SetActive(true);            
        }
        else
        {
            obj_getBtn.SetActive(true);
            obj_get.SetActive(false);    
        }
        //加载icon
        if (resType == 0)
        {
            smf_icon1.atlas = null;
            //无奖励                       
        }
        else
        {
            // Picks the data source by prop type: Skill reads "itemid" from the mix data and takes
            // name and quality from that prop; Follower reads mix data directly with quality from
            // "CEDuality"; Box takes its name from the mix "des" field and its icon either from
            // fixed prop 71801 (battle messages) or from the mix "item1Id"; None reads prop data
            // directly. A type not listed leaves the name empty and item1Color at 1.
            PropType tp = BaseData.GetInst().GetPropType(resType);
            switch (tp)
            {
                case PropType.Skill:
                    int id = int.Parse(BaseData.GetInst().GetMixData(resType)["itemid"].ToString());
                    hsh_item1 = BaseData.GetInst().GetPropData(id);
                    item1name = hsh_item1["name"].ToString();
                    item1Color = int.Parse(hsh_item1["quality"].ToString());
                    GameTools.SetSkillSMSprite(smf_icon1, id);
                    break;
                case PropType.Follower:
                    hsh_item1 = BaseData.GetInst().GetMixData(resType);
                    item1name = hsh_item1["name"].ToString();
                    item1Color = int.Parse(hsh_item1["CEDuality"].ToString());
                    GameTools.SetFollSMSprite(smf_icon1, resType);
                    break;
                case PropType.Box:
                    hsh_item1 = BaseData.GetInst().GetMixData(resType);
                    item1name = hsh_item1["des"].ToString();
                    if (((SendMessageVo)uidata.Data).messageType == SendMessageVo.MessageType.Battle)
                    {
                        resType = 71801;
                        hsh_item1 = BaseData.GetInst().GetPropData(resType);
                        item1Color = int.Parse(hsh_item1["quality"].ToString());
                        GameTools.SetPropExlSMSprite(smf_icon1, resType);
                    }
                    else
                    {
                        int id1 = int.Parse(hsh_item1["item1Id"].ToString());
                        hsh_item1 = BaseData.GetInst().GetPropData(id1);
                        item1Color = int.Parse(hsh_item1["quality"].ToString());
                        GameTools.SetPropExlSMSprite(smf_icon1, id1);
                    }          
                    break;
                case PropType.None:
                    hsh_item1 = BaseData.GetInst().GetPropData(resType);
                    item1name = hsh_item1["name"].ToString();
                    item1Color = int.Parse(hsh_item1["quality"].ToString());
                    GameTools.SetPropExlSMSprite(smf_icon1, resType);
                    break;
            }
            
            //获取被分享的物品的名称
            if (masid != 0)
            {
                IDictionary item2hsh = null;
                PropType tp2 = BaseData.GetInst().GetPropType(masid);
                switch (tp2)
                {
                    case PropType.Skill:
                        int id = int.Parse(BaseData.GetInst().GetMixData(masid)["itemid"].ToString());
                        item2hsh = BaseData.GetInst().GetPropData(id);
                        item2name = item2hsh["name"].ToString();                        
                        break;
                    case PropType.Follower:
                        item2hsh = BaseData.GetInst().GetMixData(masid);
                        item2name = item2hsh["name"].ToString();                        
                        break;
                    case PropType.Box:
                        item2name = BaseData.GetInst().GetMixData(masid)["des"].ToString();
                        break;
                    case PropType.None:
                        item2hsh = BaseData.GetInst().GetPropData(masid);
                        item2name = item2hsh["name"].ToString();                        
                        break;
                }
            }

            lbl_name1.text = item1name;
            GameTools.SetQualitySprite(smf_frame1, item1Color);

            GameTools.SetQualityBtnSprite(btn_high1, item1Color);
        }

        //des
        if (messageid != 0)
        {
            if (param1name == string.Empty && param2 == string.Empty)
            {
                des = BaseData.GetInst().GetTips(messageid);
            }
            else if (param1name != string.Empty && param2 == string.Empty)
            {
                des = BaseData.GetInst().GetTips(messageid, param1name);
            }
            else
            {
                des = BaseData.GetInst().GetTips(messageid, item2name, param2);
            }
        }		

        lbl_time.text = GetLetterTimeText(time);
		lbl_des.text = des;
    }

    //更新战报面板
    private void UpdateBattleItem(GameObject obj)
    {
        GameObject obj_getBtn = GameTools.GetGameObject("Infor_BattleItem_Bnt_Resist", obj);
        UILabel lbl_des = GameTools.GetComponent<UILabel>("Infor_BattleItem_Lbl_Des", obj);
        UILabel lbl_name = GameTools.GetComponent<UILabel>("Infor_BattleItem_Lbl_Name", obj);
        UILabel lbl_time = GameTools.GetComponent<UILabel>("Infor_BattleItem_Lbl_Time", obj);
        GameObject obj_get = GameTools.GetGameObject("Infor_BattleItem_Sprt_State", obj);
        UIData uidata = obj.GetComponent<UIData>();

        BattleInfoVo battlevo = (BattleInfoVo)uidata.Data;
        string _descText = string.Empty;

        //夺宝
        if (battlevo.type == 3)
        {
            obj_getBtn.SetActive(true);
            obj_get.SetActive(false);
            _descText = BaseData.GetInst().GetTips(battlevo.messageId, battlevo.silverValue.ToString());
        }
        //竞技场
        else if (battlevo.type == 4)
        {
            obj_getBtn.SetActive(true);
            obj_get.SetActive(false);
            string _arena = string.Empty;
            // Colours 1 to 4 select one of four fixed name strings for the tip; any other colour
            // passes an empty string.
            if (battlevo.color == 1)
            {
                _arena = "灭世震天";
            }
            else if (battlevo.color == 2)
            {
                _arena = "杀戮力神";
            }
            else if (battlevo.color == 3)
            {
                _arena = "狡诈蜘蛛";
            }
            else if (battlevo.color == 4)
            {
                _arena = "阴险声波";
            }
            _descText = BaseData.GetInst().GetTips(battlevo.messageId, _arena, battlevo.rank.ToString());
        }
        //进攻卡片
        else if (battlevo.type == 5)
        {
            obj_getBtn.SetActive(true);
            obj_get.SetActive(false);
            // Only an exactly empty slaveName uses the one-argument tip; a null name is not equal
            // to string.Empty and goes to the two-argument form.
            if (battlevo.slaveName == string.Empty)
            {
                _descText = BaseData.GetInst().GetTips(battlevo.messageId);
            }
            else
            {
                _descText = BaseData.GetInst().GetTips(battlevo.messageId, battlevo.slaveName);
            }
        }
        //扑食 
        else if (battlevo.type == 1)
        {
            if (battlevo.fightBack == 0)
            {
                obj_getBtn.SetActive(true);
                obj_get.SetActive(false);
            }
            else
            {
                obj_getBtn.SetActive(false);
                obj_get.SetActive(true);
            }
            
            _descText = BaseData.GetInst().GetTips(battlevo.messageId, battlevo.rank.ToString(), battlevo.silverValue.ToString());
        }
        // 扑食 + 积分
        else
        {
            if (battlevo.fightBack == 0)
            {
                obj_getBtn.SetActive(true);
                obj_get.SetActive(false);
            }
            else
            {
                obj_getBtn.SetActive(false);
                obj_get.SetActive(true);
            }
            _descText = BaseData.GetInst().GetTips(battlevo.messageId, battlevo.silverValue.ToString());
        }

        lbl_name.text = battlevo.name;
        lbl_des.text = _descText;
        lbl_time.text = GetLetterTimeText(battlevo.timestamp);
    }
    //更新好友面板
    private void UpdateFriendItem(GameObject obj)
    {
        GameObject obj_agreeBtn = GameTools.GetGameObject("Infor_FriendItem_Bnt_Agree", obj);
        GameObject obj_refuseBtn = GameTools.GetGameObject("Infor_FriendItem_Bnt_Refuse", obj);
        UILabel lbl_des = GameTools.GetComponent<UILabel>("Infor_FriendItem_Lbl_Des", obj);
        UILabel lbl_name = GameTools.GetComponent<UILabel>("Infor_FriendItem_Lbl_Name", obj);
        UILabel lbl_time = GameTools.GetComponent<UILabel>("Infor_FriendItem_Lbl_Time", obj);
        UISprite smf_state = GameTools.GetComponent<UISprite>("Infor_FriendItem_Sprt_State", obj);

        UIData uidata = obj.GetComponent<UIData>();
        SocietyInfoVo friendVo = (SocietyInfoVo)uidata.Data;

        lbl_name.text = friendVo.name;
        lbl_time.text = GetLetterTimeText(friendVo.timestamp);

        /**
         * 朋友请求状态：
         * 0-请求；1-同意；2-拒绝；
         * 3-已是玩家好友；
         * 4-好友已达上限；5-你的好友数达上限
        */
        if (friendVo.state == 0)
        {
            obj_agreeBtn.SetActive(true);
            obj_refuseBtn.SetActive(true);
            smf_state.gameObject.SetActive(false);
			lbl_des.text = BaseData.GetInst().GetTips(friendVo.messageId, friendVo.name);
        }
        else if (friendVo.state == 1)
        {
            obj_agreeBtn.SetActive(false);
            obj_refuseBtn.SetActive(false);
            smf_state.gameObject.SetActive(true);
            smf_state.spriteName = "Letters7";
			lbl_des.text = BaseData.GetInst().GetTips(friendVo.messageId, friendVo.name);
        }
        else if (friendVo.state == 2)
        {
            obj_agreeBtn.SetActive(false);
            obj_refuseBtn.SetActive(false);
            smf_state.gameObject.SetActive(true);
            smf_state.spriteName = "Letters6";
			lbl_des.text = BaseData.GetInst().GetTips(friendVo.messageId, friendVo.name);
        }
        else if (friendVo.state == 3)
        {
            obj_agreeBtn.SetActive(false);
            obj_refuseBtn.SetActive(false);
            smf_state.gameObject.SetActive(true);
            smf_state.spriteName = "Letters10";
			lbl_des.text = BaseData.GetInst().GetTips(friendVo.messageId);
        }
        else if (friendVo.state == 4)
        {
            obj_agreeBtn.SetActive(false);
            obj_refuseBtn.SetActive(false);
            smf_state.gameObject.SetActive(true);
            smf_state.spriteName = "Letters9";
			lbl_des.text = BaseData.GetInst().GetTips(friendVo.messageId);
        }
        else if (friendVo.state == 5)
        {
            obj_agreeBtn.SetActive(false);
            obj_refuseBtn.SetActive(false);
            smf_state.gameObject.SetActive(true);
            smf_state.spriteName = "Letters8";
			lbl_des.text = BaseData.GetInst().GetTips(friendVo.messageId);
        }
    }
    //添加领取奖励信息框
    public void AddAwardItem_Battle(SendMessageVo messageVo)
    {
        GameObject obj = null;
        UIData uidata = null;
        if (messageVo.messageType == SendMessageVo.MessageType.Battle)
        {
            obj = NGUITools.AddChild(tblBattle.gameObject, PrefabMgr.Instance().GetPrefab("Infor_GetItem"));
            // The name is the table's child count minus one at creation time, e.g. "0" for the
            // first row; UpdateBattle and the other refresh methods find rows by GetChild
            // position, not by this name.
            obj.name = (tblBattle.transform.childCount - 1).ToString();

            uidata = obj.AddComponent<UIData>();
            uidata.Data = messageVo;

            UpdateAwardItem(obj);

            GameTools.EventClick("Infor_GetItem_Bnt_Get", obj, this.wndObject, "OnGetBtnClick");
            GameTools.EventClick("Infor_GetItem_Btn_Hight1", obj, this.wndObject, "OnItemBtnClick");
            GameTools.EventClick("Infor_GetItem_Btn_Hight2", obj, this.wndObject, "OnItemBtnClick");

            tblBattle.Reposition();
        }
    }

    /// <summary>
    /// Same as AddAwardItem_Battle but for auction messages and the auction table; other message
    /// types are ignored.
    /// </summary>
    public void AddAwardItem_Auction(SendMessageVo messageVo)
    {
        GameObject obj = null;
        UIData uidata = null;
        if (messageVo.messageType == SendMessageVo.MessageType.Auction)
        {
            obj = NGUITools.AddChild(tblAuction.gameObject, PrefabMgr.Instance().GetPrefab("Infor_GetItem"));
            obj.name = (tblAuction.transform.childCount - 1).ToString();

            uidata = obj.AddComponent<UIData>();
            uidata.Data = messageVo;

            UpdateAwardItem(obj);

            GameTools.EventClick("Infor_GetItem_Bnt_Get", obj, this.wndObject, "OnGetBtnClick");
            GameTools.EventClick("Infor_GetItem_Btn_Hight1", obj, this.wndObject, "OnItemBtnClick");
            GameTools.EventClick("Infor_GetItem_Btn_Hight2", obj, this.wndObject, "OnItemBtnClick");

            tblAuction.Reposition();
        }
    }

    /// <summary>
    /// Same as AddAwardItem_Battle but for system messages and the system table; other message
    /// types are ignored.
    /// </summary>
    public void AddAwardItem_System(SendMessageVo messageVo)
    {
        GameObject obj = null;
        UIData uidata = null;
        if (messageVo.messageType == SendMessageVo.MessageType.System)
        {
            obj = NGUITools.AddChild(tblSystem.gameObject, PrefabMgr.Instance().GetPrefab("Infor_GetItem"));
            obj.name = (tblSystem.transform.childCount - 1).ToString();

            uidata = obj.AddComponent<UIData>();
            uidata.Data = messageVo;

            UpdateAwardItem(obj);

            GameTools.EventClick("Infor_GetItem_Bnt_Get", obj, this.wndObject, "OnGetBtnClick");
            GameTools.EventClick("Infor_GetItem_Btn_Hight1", obj, this.wndObject, "OnItemBtnClick");
            GameTools.EventClick("Infor_GetItem_Btn_Hight2", obj, this.wndObject, "OnItemBtnClick");

            tblSystem.Reposition();
        }
    }
    /// <summary>
    /// 增加领取奖励的信息框
    /// </summary>
    /// <param name="messageVo"></param>
    public void AddAwardItem(SendMessageVo messageVo)
    {
        if (messageVo.messageType == SendMessageVo.MessageType.Battle)
        {
            AddAwardItem_Battle(messageVo);
        }
        else if (messageVo.messageType == SendMessageVo.MessageType.Auction)
        {
            AddAwardItem_Auction(messageVo);
        }
        else if (messageVo.messageType == SendMessageVo.MessageType.System)
        {
            AddAwardItem_System(messageVo);
        }
    }
    //增加战报信息框
    public void AddBattleItem(BattleInfoVo battleInfoVo)
    {
        GameObject obj = NGUITools.AddChild(tblBattle.gameObject, PrefabMgr.Instance().GetPrefab("Infor_BattleItem"));
        obj.name = (tblBattle.transform.childCount - 1).ToString();

        UIData uidata = obj.AddComponent<UIData>();
        uidata.Data = battleInfoVo;

        UpdateBattleItem(obj);

        // Types 3 and 4 replace the button caption with a fixed string, which requires the button
        // to have a child named "Label" with a UILabel.
        if (battleInfoVo.type == 3 || battleInfoVo.type == 4)
        {
            GameObject btnobj = GameTools.GetGameObject("Infor_BattleItem_Bnt_Resist", obj);
            UILabel label = (btnobj.transform.FindChild("Label")).GetComponent<UILabel>();
            label.text = "前往";
        }
        GameTools.EventClick("Infor_BattleItem_Bnt_Resist", obj, this.wndObject, "OnFightBtnClick");

        tblBattle.Reposition();
    }
    //增加好友信息框
    public void AddFriendItem(SocietyInfoVo societyInfoVo)
    {
        GameObject obj = NGUITools.AddChild(tblFriend.gameObject, PrefabMgr.Instance().GetPrefab("Infor_FriendItem"));
        obj.name = (tblFriend.transform.childCount - 1).ToString();

        UIData uidata = obj.AddComponent<UIData>();
        uidata.Data = societyInfoVo;

        UpdateFriendItem(obj);

        GameTools.EventClick("Infor_FriendItem_Bnt_Agree", obj, this.wndObject, "OnAcceptBtnClick");
        GameTools.EventClick("Infor_FriendItem_Bnt_Refuse", obj, this.wndObject, "OnRefuseBtnClick");

        tblFriend.Reposition();
    }
    /// <summary>
    /// 刷新战报
    /// </summary>
    /// <param name="idx"></param>
    public void UpdateBattle(int idx)
    {
        if (idx < 0 || idx >= tblBattle.transform.childCount)
            return;
        GameObject obj = tblBattle.transform.GetChild(idx).gameObject;
        UIData uidata = obj.GetComponent<UIData>();
        if (((BattleInfoVo)uidata.Data).type == 1)
        {
            UpdateBattleItem(obj);
        }
        else if (((BattleInfoVo)uidata.Data).type == 2)
        {
            UpdateAwardItem(obj);
        }
    }
    /// <summary>
    /// 刷新拍卖
    /// </summary>
    /// <param name="idx"></param>
    public void UpdateAuction(int idx)
    {
        if (idx < 0 || idx >= tblAuction.transform.childCount)
            return;
        GameObject obj = tblAuction.transform.GetChild(idx).gameObject;
        UpdateAwardItem(obj);
    }
    /// <summary>
    /// 刷新好友
    /// </summary>
    /// <param name="idx"></param>
    public void UpdateFriend(int idx)
    {
        if (idx < 0 || idx >= tblFriend.transform.childCount)
            return;
        GameObject obj = tblFriend.transform.GetChild(idx).gameObject;
        UpdateFriendItem(obj);
    }
    /// <summary>
    /// Refreshes the system row at sibling position idx as an award row; out-of-range positions are
    /// ignored.
    /// </summary>
    public void UpdateSys(int idx)
    {
        if (idx < 0 || idx >= tblSystem.transform.childCount)
            return;
        GameObject obj = tblSystem.transform.GetChild(idx).gameObject;
        UpdateAwardItem(obj);
    }

    #region 界面切换
    //显示战报面板
    public void ShowBattlePanel()
    {
        if (curPanelType == PanelType.Battle)
            return;
        SetBtnActive(PanelType.Battle);

        GameObject currentObject = GetCurPanelObject();
        if (currentObject != null)
            NGUITools.SetActive(currentObject, false);

        curPanelType = PanelType.Battle;
        NGUITools.SetActive(objBattlePanel, true);

        List<BattleInfoVo> battleList = Manager<SendMessageMgr>.GetIns().GetBattlelist();

        btnGetAll.SetActive(true);

        // Example: 49 messages give a green "49/50", 50 or more a red one.
        if (battleList.Count < MaxLetter)
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.green) + battleList.Count + "/" + MaxLetter;
        }
        else
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.red) + battleList.Count + "/" + MaxLetter;
        }

        if (battleList.Count == 0)
        {
            objNoInfor.SetActive(true);
            return;
        }
        else
        {
            objNoInfor.SetActive(false);
        }

        tblBattle.Reposition();

        if (isBattleLoaded == true) return;

        isBattleLoaded = true;        

        AddBattleList();
    }   

    /// <summary>
    /// Builds battle rows from the manager list without removing existing ones, so rebuilding needs
    /// ClearBattleList first or rows are duplicated. Types 1, 3, 4 and 5 become battle rows, type 2
    /// becomes an award row, and any other type is skipped. The empty drag item is added after the
    /// message rows, and the capacity label is refreshed only when the battle tab is current.
    /// </summary>
    public void AddBattleList()
    {
        isBattleLoaded = true;
        List<BattleInfoVo> battleList = Manager<SendMessageMgr>.GetIns().GetBattlelist();
        for (int i = 0; i < battleList.Count; i++)
        {
            // The list holds BattleInfoVo objects stored as SendMessageVo, so casting them back to
            // BattleInfoVo cannot fail.
            SendMessageVo vo = battleList[i];
            if (((BattleInfoVo)vo).type == 1)
            {
                AddBattleItem((BattleInfoVo)vo);
            }
            else if (((BattleInfoVo)vo).type == 2)
            {
                AddAwardItem_Battle(vo);
            }
            else if (((BattleInfoVo)vo).type == 3)
            {
                AddBattleItem((BattleInfoVo)vo);
            }
            else if (((BattleInfoVo)vo).type == 4)
            {
                AddBattleItem((BattleInfoVo)vo);
            }
            else if (((BattleInfoVo)vo).type == 5)
            {
                AddBattleItem((BattleInfoVo)vo);
            }
        }
		GameTools.AddEmptyDragItem(tblBattle, 1f, 70f);
		tblBattle.Reposition();
        if (curPanelType == PanelType.Battle)
        {
            if (battleList.Count < MaxLetter)
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.green) + battleList.Count + "/" + MaxLetter;
            }
            else
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.red) + battleList.Count + "/" + MaxLetter;
            }
        }
    }

    //显示拍卖面板
    public void ShowAuctionPanel()
    {
        if (curPanelType == PanelType.Auction)
            return;
        SetBtnActive(PanelType.Auction);

        GameObject currentObject = GetCurPanelObject();
        if (currentObject != null)
            NGUITools.SetActive(currentObject, false);

        curPanelType = PanelType.Auction;
        NGUITools.SetActive(objAuctionPanel, true);

        List<AuctionInfoVo> auctionList = Manager<SendMessageMgr>.GetIns().GetAuctionlist();

        btnGetAll.SetActive(true);

        if (auctionList.Count < MaxLetter)
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.green) + auctionList.Count + "/" + MaxLetter;
        }
        else
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.red) + auctionList.Count + "/" + MaxLetter;
        }

        if (auctionList.Count == 0)
        {
            objNoInfor.SetActive(true);
            return;
        }
        else
        {
            objNoInfor.SetActive(false);
        }

        tblAuction.Reposition();

        if (isAuctionLoaded == true) return;

        isAuctionLoaded = true;

        AddAuctionList();
    }

    /// <summary>
    /// Adds an award row for every auction message without clearing existing rows, then the empty
    /// drag item; the capacity label changes only if the auction tab is current.
    /// </summary>
    public void AddAuctionList()
    {
        isAuctionLoaded = true;
        List<AuctionInfoVo> auctionList = Manager<SendMessageMgr>.GetIns().GetAuctionlist();
        for (int i = 0; i < auctionList.Count; i++)
        {
            AddAwardItem_Auction(auctionList[i]);
        }
		GameTools.AddEmptyDragItem(tblAuction, 1f, 70f);
		tblAuction.Reposition();
        if (curPanelType == PanelType.Auction)
        {
            if (auctionList.Count < MaxLetter)
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.green) + auctionList.Count + "/" + MaxLetter;
            }
            else
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.red)  + auctionList.Count + "/" + MaxLetter;
            }
        }
    }

    //显示好友面板
    public void ShowFriendPanel()
    {
        if (curPanelType ==PanelType.Friend)
            return;
        SetBtnActive(PanelType.Friend);

        GameObject currentObject = GetCurPanelObject();
        if (currentObject != null)
            NGUITools.SetActive(currentObject, false);

        curPanelType = PanelType.Friend;
        NGUITools.SetActive(objFriendPanel, true);

        List<SocietyInfoVo> friendList = Manager<SendMessageMgr>.GetIns().GetFriendslist();

        btnGetAll.SetActive(false);//全部领取按键消失

        if (friendList.Count < MaxLetter)
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.green) + friendList.Count + "/" + MaxLetter;
        }
        else
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.red) + friendList.Count + "/" + MaxLetter;
        }

        if (friendList.Count == 0)
        {
            objNoInfor.SetActive(true);
            return;
        }
        else
        {
            objNoInfor.SetActive(false);
        }

        tblFriend.Reposition();

        if (isFriendLoaded == true) return;

        isFriendLoaded = true;

        AddFriendList();
    }

    /// <summary>
    /// Adds a friend row for every request without clearing existing rows, then the empty drag
    /// item; the capacity label changes only if the friend tab is current.
    /// </summary>
    public void AddFriendList()
    {
        isFriendLoaded = true;
        List<SocietyInfoVo> friendList = Manager<SendMessageMgr>.GetIns().GetFriendslist();
        for (int i = 0; i < friendList.Count; i++)
        {
            AddFriendItem(friendList[i]);
        }
		GameTools.AddEmptyDragItem(tblFriend, 1f, 70f);
		tblFriend.Reposition();
        if (curPanelType == PanelType.Friend)
        {
            if (friendList.Count < MaxLetter)
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.green) + friendList.Count + "/" + MaxLetter;
            }
            else
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.red) + friendList.Count + "/" + MaxLetter;
            }
        }
    }

    //显示系统面板
    public void ShowSystemPanel()
    {
        if (curPanelType == PanelType.System)
            return;
        SetBtnActive(PanelType.System);

        GameObject currentObject = GetCurPanelObject();
        if (currentObject != null)
            NGUITools.SetActive(currentObject, false);

        curPanelType = PanelType.System;
        NGUITools.SetActive(objSystemPanel, true);

        List<SysInfoVo> systemList = Manager<SendMessageMgr>.GetIns().GetSystemlist();

        btnGetAll.SetActive(true);

        if (systemList.Count < MaxLetter)
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.green) + systemList.Count + "/" + MaxLetter;
        }
        else
        {
            this.lblCapacity.text = GameTools.EncodeColor(Color.red) + systemList.Count + "/" + MaxLetter;
        }

        if (systemList.Count == 0)
        {
            objNoInfor.SetActive(true);
            return;
        }
        else
        {
            objNoInfor.SetActive(false);
        }

        tblSystem.Reposition();

        if (isSystemLoaded == true) return;

        isSystemLoaded = true;

        AddSysList();
    }

    /// <summary>
    /// Adds an award row for every system message without clearing existing rows, then the empty
    /// drag item; the capacity label changes only if the system tab is current.
    /// </summary>
    public void AddSysList()
    {
        isSystemLoaded = true;
        List<SysInfoVo> systemList = Manager<SendMessageMgr>.GetIns().GetSystemlist();
        for (int i = 0; i < systemList.Count; i++)
        {
            AddAwardItem_System(systemList[i]);
        }
		GameTools.AddEmptyDragItem(tblSystem, 1f, 70f);
		tblSystem.Reposition();
        if (curPanelType == PanelType.System)
        {
            if (systemList.Count < MaxLetter)
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.green) + systemList.Count + "/" + MaxLetter;
            }
            else
            {
                this.lblCapacity.text = GameTools.EncodeColor(Color.red) + systemList.Count + "/" + MaxLetter;
            }
        }
    }
    #endregion
    //删除拍卖信息
    public void DeleteItemFromAuctionList(GameObject obj)
    {
        NGUITools.Destroy(obj);
        tblAuction.Reposition();
    }
    //删除战报信息
    public void DeleteItemFromBattleList(GameObject obj)
    {
        NGUITools.Destroy(obj);
        tblBattle.Reposition();
    }

    //删除好友信息
    public void DeleteItemFromFriendList(GameObject obj)
    {
        NGUITools.Destroy(obj);
        tblFriend.Reposition();
    }
    /// <summary>
    /// Destroys one system row and repositions the table; neither the loaded flag nor the capacity
    /// label is updated.
    /// </summary>
    public void DeleteItemFromSystemList(GameObject obj)
    {
        NGUITools.Destroy(obj);
        tblSystem.Reposition();
    }

    //清空战报
    public void ClearBattleList()
    {
        GameTools.DestroyChildren(tblBattle.transform);
        isBattleLoaded = false;
    }
    //清空拍卖
    public void ClearAuctionList()
    {
        GameTools.DestroyChildren(tblAuction.transform);
        isAuctionLoaded = false;
    }
    //清空好友
    public void ClearFriendList()
    {
        GameTools.DestroyChildren(tblFriend.transform);
        isFriendLoaded = false;
    }
    //清空系统
    public void ClearSystemList()
    {
        GameTools.DestroyChildren(tblSystem.transform);
        isSystemLoaded = false;
    }
    //获取当前活动面板
    private GameObject GetCurPanelObject()
    {
        switch (curPanelType)
        {
            case PanelType.Battle:
                return objBattlePanel;
            case PanelType.Auction:
                return objAuctionPanel;
            case PanelType.Friend:
                return objFriendPanel;
            case PanelType.System:
                return objSystemPanel;
            default:
                return null;

        }
    }
    public PanelType GetPanelType()
    {
        return curPanelType;
    }
    /// <summary>
    /// Converts the timestamp through GameTools, subtracts it from local now and reports the
    /// largest unit that fits, truncated by the int cast: under 60 seconds as seconds, under 60
    /// minutes as minutes, under 24 hours as hours, otherwise days. Examples: 59.9 s gives 59
    /// seconds, 90 s gives 1 minute, 3 h 59 m gives 3 hours, 30 h gives 1 day. A timestamp in the
    /// future gives a negative span, which falls into the seconds branch with a negative number.
    /// </summary>
    private string GetLetterTimeText(long timeStamp)
    {
        DateTime letterDateTime = GameTools.GetDateTimeByTimeStamp(timeStamp);
        DateTime nowDateTime = System.DateTime.Now;
        TimeSpan timeSpan = (TimeSpan)nowDateTime.Subtract(letterDateTime);
        if (timeSpan.TotalSeconds < 60)
            return (int)timeSpan.TotalSeconds + "秒前";
        if (timeSpan.TotalMinutes < 60)
            return (int)timeSpan.TotalMinutes + "分前";
        if (timeSpan.TotalHours < 24)
            return (int)timeSpan.TotalHours + "小时前";
        return (int)timeSpan.TotalDays + "天前";
    }

    #endregion
}
