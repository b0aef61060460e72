/*
 * Builds and fills the VIP privilege popup. InitEvent caches widgets, copies the player's VIP
 * figures from PlayerInfo and loads one config record per VIP level into a list indexed by level.
 * Show refreshes the retain-days bar and tip texts, rebuilds the first-recharge award row each
 * time, and builds the twelve VIP level rows only once per open, and only after VipPriviligeMgr
 * reports Loaded. Close clears IsAddVipItem, listIconId and skillDic so the next Show can build
 * the rows again. The player figures are read only in InitEvent; Show does not read them again.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

public class VipPrivilegeWnd : PopWndBase {

    /// <summary>
    /// Caps both loops: InitEvent loads levels 0 to 12, which is up to 13 records, and AddVIPItem
    /// builds rows for levels 1 to 12.
    /// </summary>
    private const int MAX_VipLv = 12;//最大增益VIP等级

    GameObject vipDropPanelUIGid;
    UILabel vipTipLabel;
    UILabel vipOutdayLabel;
    UILabel vipTipSliderLabel;
    UISlider vipTipSlider;

    PlayerInfo playerinfo;
    int playerViplv;                 //play 的 当前viplv
    int totalMoney;                  //player 累计充值元宝
    int totalConsume;                //player 累计消费钻石
    int playerMaxVipLv;             //此账号达到过的最大等级
    int promoteNextLvNeedMoney;  //升级所需钻石
    public bool IsAddVipItem = false;    //判断是否加载
    int viplvretaindays;        //保级天数
    DateTime vipOutDay;

    /// <summary>
    /// First record id of the per-level table. InitEvent increments this field and never resets it,
    /// so after loading it points one past the last record read.
    /// </summary>
    private int viplvID = 400001;
    IDictionary dicMixJsonDatap;
    /// <summary>
    /// Indexed by VIP level: entry 0 is record 400001 and entry n is record 400001 + n. SetVIPItem
    /// and GetVipData read it by level directly.
    /// </summary>
    List<IDictionary> listDicMixJsonDatap;

    /// <summary>
    /// Resource ids of every award item built since the last Close, in build order. Its Count
    /// before each add also serves as the numeric name prefix of the next award item.
    /// </summary>
    public List<int> listIconId;


    /// <summary>
    /// Holds each row's "have got" sprite and "get award" button under their renamed names, for
    /// example "VipItemGetAwardBtn3" for level 3.
    /// </summary>
    public Dictionary<string,GameObject> changeObjDic;

    /// <summary>
    /// Maps an item id to the skill config id it was converted from, for award ids between 60000
    /// and 70000, both ends excluded.
    /// </summary>
    public Dictionary<int, int> skillDic;

    public VipPrivilegeWnd()
    {

    }

    /// <summary>
    /// Must run before Show, because it creates the dictionaries and lists that Show, SetVIPItem
    /// and SetAwardItem write into.
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();
        GameTools.EventClick("VipPrivilege_CloseBtn", wndObject, "OnCloseClick");
        vipDropPanelUIGid = GameTools.GetGameObject("VIPDropPanelUIGrid", wndObject);
        vipTipLabel = GameTools.GetComponent<UILabel>("VipTipLabel", wndObject);
        vipOutdayLabel = GameTools.GetComponent<UILabel>("VipOutTimeLabel", wndObject);
        vipTipSliderLabel = GameTools.GetComponent<UILabel>("VipTipSliderLabel", wndObject);
        vipTipSlider = GameTools.GetComponent<UISlider>("VipTipSlider", wndObject);
        changeObjDic = new Dictionary<string, GameObject>();
        skillDic = new Dictionary<int, int>();
        playerinfo = PlayerInfo.GetIns();
        playerViplv = playerinfo.viplv;
        totalMoney =  playerinfo.totalmoney;
        totalConsume = playerinfo.totalconsume;
        playerMaxVipLv = playerinfo.maxVipLv;
        viplvretaindays = playerinfo.viplvretaindays;
        listDicMixJsonDatap = new List<IDictionary>();
        // Stops at the first missing record, so the list can hold fewer than 13 entries.
        for (int i = 0; i <= MAX_VipLv; i++)
        {
            dicMixJsonDatap = BaseData.GetInst().GetMixData(viplvID);
            if (dicMixJsonDatap == null)
            {
                break;
            }
            listDicMixJsonDatap.Add(dicMixJsonDatap);
            viplvID++;
        }
        vipOutDay = GameTools.GetDateTimeByTimeStamp(PlayerInfo.GetIns().vipExpireTime);
        listIconId = new List<int>();
    }


    void SetVipTip()
    {
        // Zero retain days shows "0/0" with a full bar. Any other value is shown out of 31; the
        // 31f forces float division, so 10 days gives "10/31" and a bar value of about 0.32.
        if (viplvretaindays == 0)
        {
            vipTipSliderLabel.text = "0/0";
            vipTipSlider.sliderValue = 1f;
        }
        else
        {
            vipTipSliderLabel.text = viplvretaindays.ToString() + "/31";
            vipTipSlider.sliderValue = viplvretaindays / 31f;
        }
        vipTipLabel.text = RechargeTool.GetRechargeMoneyToUpgradVip();

        vipOutdayLabel.text = RechargeTool.GetVipTermTime();
    }
    // 添加首充奖励图标
    void SetFirstRechargeAwrad()
    {
        // Reads the first-recharge record and empties the award table before refilling it, because
        // Show calls this on every open.
        IDictionary firstRechargeJsonDatap = BaseData.GetInst().GetMixData(400200);

        int i = 1;
        string key = "item" + i + "Name";

        GameObject gridObject = GameTools.GetGameObject("VipRechargeAwardUITable", wndObject);
        for (int c = gridObject.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = gridObject.transform.GetChild(c);
            // Destroy only takes effect at the end of the frame, so the child is detached first to
            // leave the table at once.
            child.parent = null;
            GameObject.Destroy(child.gameObject);
        }
        // Reads item1Name, item2Name and so on, and stops at the first key that is missing or
        // whose value is "0".
        while (true)
        {
            key = "item" + i + "Name";
            if (!firstRechargeJsonDatap.Contains(key))
            {
                break;
            }
            if (firstRechargeJsonDatap[key].ToString() == "0")
            {
                break;
            }
            GameObject item = NGUITools.AddChild(gridObject, PrefabMgr.Instance().GetPrefab("AwardItem"));
            item.name = listIconId.Count + item.name;
            item.GetComponent<UIButtonMessage>().target = wndObject;
            UIData itemId = (UIData)item.AddComponent("UIData");
            // Stores the 1-based award slot on the item.
            itemId.Data = i;
            SetAwardItem(item, SetFirstRechargeStrings(i, firstRechargeJsonDatap));
            i++;
        }
    }
    /// <summary>
    /// Returns {name, count, resource id} for slot index, all read from the itemNName, itemNNum and
    /// itemNId keys.
    /// </summary>
    string[] SetFirstRechargeStrings(int index, IDictionary rechargeJsonDatap)
    {
        string[] str = new string[3];
        string itemStr = "item" + index + "Name";
        str[0] = rechargeJsonDatap[itemStr].ToString();
        itemStr = "item" + index + "Num";
        str[1] = rechargeJsonDatap[itemStr].ToString();
        itemStr = "item" + index + "Id";
        str[2] = rechargeJsonDatap[itemStr].ToString();

        //如果是技能ID，进行转换
        int id = int.Parse(rechargeJsonDatap[itemStr].ToString());
        // An id from 60001 to 69999 is read as a skill. It is replaced by that skill record's
        // itemid, so the icon and prop lookup in SetAwardItem use the item.
        if (id > 60000 && id < 70000)
        {
            IDictionary skilldatap = BaseData.GetInst().GetMixData(id);
            int itemID = int.Parse(skilldatap["itemid"].ToString());
            str[2] = itemID.ToString();
            // The indexer overwrites a key that is already there, so showing the rewards again
            // does not throw.
            skillDic[itemID] = id;
        }

        return str;
    }


    /// <summary>
    /// Expects {name, count, resource id}. It records the id in listIconId and colours the frame
    /// and name by the prop's quality.
    /// </summary>
    void SetAwardItem(GameObject obj, string[] awardDictionary)
    {
        UILabel labelNum = GameTools.GetComponent<UILabel>("AwardItem_Label_Num", obj);
        // A count of exactly "1" leaves the count label empty.
        if (awardDictionary[1] == "1")
        {
            labelNum.text = String.Empty;
        }
        else
        {
            labelNum.text = awardDictionary[1];
        }
        UISprite sIcon = GameTools.GetComponent<UISprite>("AwardItem_Sprite_Icon", obj);
        UISprite sFrame = GameTools.GetComponent<UISprite>("AwardItem_Sprite_Frame", obj);
        int resId = int.Parse(awardDictionary[2]);     //取到资源ＩＤ
        listIconId.Add(resId);

        IDictionary PropDatap = BaseData.GetInst().GetPropData(resId);
        int resQuality = int.Parse(PropDatap["quality"].ToString());

        GameTools.SetIconSprite(sIcon, resId, 1.0f);
        GameTools.SetQualitySprite(sFrame, resQuality, 1.0f);       //设置Icon 以及 iconframe

        string QualityColor = GameTools.GetColorByQuality(resQuality);

        UILabel labelname = GameTools.GetComponent<UILabel>("AwardItem_Label_Name", obj);
        labelname.text = QualityColor + awardDictionary[0];

        // Both the "have got" marker and the soul marker start hidden on every award item built
        // here.
        GameObject hasGot = GameTools.GetGameObject("AwardItem_Sprite_HaveGot", obj);
        hasGot.SetActive(false);
        GameObject awardType = GameTools.GetGameObject("AwardItem_Sprite_Soul", obj);
        awardType.SetActive(false);
    }


    public IDictionary GetVipData(int nVip)
    {
        // Returns null when the list is missing or the level is above 12. Otherwise the level is
        // used directly as the list index.
        if (listDicMixJsonDatap != null && nVip <= MAX_VipLv)
        {
            return listDicMixJsonDatap[nVip];
        }
        return null;
    }
    public void AddVIPItem()
    {
        // Rows are named with a sort suffix built from MAX_VipLv and the level, so the sorted
        // table orders them by level.
        vipDropPanelUIGid.GetComponent<UITable>().sorted = true;
        for (int i = 1; i <= MAX_VipLv; i++)
        {
            GameObject vipItemObj = NGUITools.AddChild(vipDropPanelUIGid, PrefabMgr.Instance().GetPrefab("VIPItem"));
            vipItemObj.name = vipItemObj.name + GameTools.AddSortSuffix(MAX_VipLv.ToString(), i.ToString());
            SetVIPItem(vipItemObj, i);
            UIData vipLv = (UIData)vipItemObj.AddComponent("UIData");
            vipLv.Data = i;
        }

        // A trailing empty drag item gets the suffix for level 13 plus "Empty", so it sorts after
        // the last real row.
        GameObject emptyObj = GameTools.AddEmptyDragItem(vipDropPanelUIGid.GetComponent<UITable>(), 100f, 100f);
        emptyObj.name = "VIPItem" + GameTools.AddSortSuffix(MAX_VipLv.ToString(), (MAX_VipLv + 1).ToString()) + "Empty";
        vipDropPanelUIGid.GetComponent<UITable>().repositionNow = true;
    }


    /// <summary>
    /// Fills one level row. Levels the account has reached (index &lt;= playerMaxVipLv) show either
    /// the "have got" marker or the claim button. Higher levels show the recharge button and the
    /// recharge still needed.
    /// </summary>
    void SetVIPItem(GameObject obj, int index)
    {
        UILabel labelLv = GameTools.GetComponent<UILabel>("VipItemLevelLabel", obj);
        labelLv.text = "VIP" + index + "特权";
        GameObject goBtnCharge = GameTools.GetGameObject("VipItemRechargeBtn", obj);
        goBtnCharge.GetComponent<UIButtonMessage>().target = wndObject;

        GameObject goHaveGotAward = GameTools.GetGameObject("VipItemHaveGotAwardSprite", obj);
        goHaveGotAward.name = goHaveGotAward.name + index;
        changeObjDic.Add(goHaveGotAward.name, goHaveGotAward);

        GameObject goAwardBtn = GameTools.GetGameObject("VipItemGetAwardBtn", obj);
        GameTools.EventClick(goAwardBtn, wndObject, "OnGetAwardClick");
        goAwardBtn.name = goAwardBtn.name + index;
        changeObjDic.Add(goAwardBtn.name, goAwardBtn);

        UILabel tipLabel = GameTools.GetComponent<UILabel>("ViplvPromoteOrRetainTip", obj);
        UILabel labelAwardTitle = GameTools.GetComponent<UILabel>("VipItemAwardLabel", obj);
        GameObject goTable = GameTools.GetGameObject("VipItemAwardUITable", obj);
        IDictionary vipJsonDatap = listDicMixJsonDatap[index];
        string awardString = string.Empty;
        if (index <= playerMaxVipLv)
        {          
            // listIsGotVipAward is 0-based while levels start at 1, so level 1 reads entry 0. A
            // value of 1 means the award has been claimed.
            if (Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward[index - 1] == 1)
            {
                goHaveGotAward.SetActive(true);
                goBtnCharge.SetActive(false);
                goAwardBtn.SetActive(false);
            }
            else
            {
                goHaveGotAward.SetActive(false);
                goBtnCharge.SetActive(false);
                goAwardBtn.SetActive(true);
            }
            // The consumption still missing is Minconsume - totalConsume, clamped at 0. For
            // example, 1000 - 600 shows 400. Levels below the current one always show 0.
            int deffcashMoney = int.Parse(vipJsonDatap["Minconsume"].ToString()) - totalConsume;
            if (deffcashMoney < 0)
            {
                deffcashMoney = 0;
            }
            if (index < playerViplv)
            {
                deffcashMoney = 0;
                // In the text from record 201140, every '#' becomes the NGUI colour tag [d5090a]
                // before the number is appended.
                awardString = BaseData.GetInst().GetMixData(201140)["des"].ToString().Replace("#", "[d5090a]") + deffcashMoney.ToString();
            }
            else if (index >= playerViplv)
            {
                awardString = BaseData.GetInst().GetMixData(201140)["des"].ToString().Replace("#", "[d5090a]") + deffcashMoney.ToString();
            }
            
        }
        else
        {
            goHaveGotAward.SetActive(false);
            goBtnCharge.SetActive(true);
            goAwardBtn.SetActive(false);
            // The recharge still needed is consume - totalMoney and is not clamped. In record
            // 201135, every '#' is removed.
            int deffRecharge = int.Parse(vipJsonDatap["consume"].ToString()) - totalMoney;
            awardString = BaseData.GetInst().GetMixData(201135)["des"].ToString().Replace("#", string.Empty) + deffRecharge.ToString();
        }
        tipLabel.text = awardString;


        //添加物品
        string strVipItemAward = string.Empty;
        int i = 1;
        string key = string.Empty;
        key = "text" + i.ToString();
        // Joins text1, text2 and so on, each followed by a newline, until a key is missing or a
        // value is "#".
        while (vipJsonDatap.Contains(key))
        {
            if (vipJsonDatap[key].ToString() == "#")
            {
                break;
            }
            strVipItemAward = strVipItemAward + vipJsonDatap[key].ToString() + "\n";
            i++;
            key = "text" + i.ToString();
        }
        labelAwardTitle.text = strVipItemAward;


        i = 1;
        GameObject vipScrollgridgameobj = GameTools.GetGameObject("VIPDropPanelUIGrid", wndObject);
        key = "present" + i;
        // Adds one award item per presentN key. It stops when NumberN is "0", which is where
        // SetVIPItemStrings returns null. SetVIPItemStrings runs twice per item: once as this
        // check and once to fill the item.
        while (vipJsonDatap.Contains(key))
        {
            if (SetVIPItemStrings(i, vipJsonDatap) == null)
            {
                break;
            }
            GameObject item = NGUITools.AddChild(goTable, PrefabMgr.Instance().GetPrefab("AwardItem"));
            item.name = listIconId.Count + item.name;
            item.GetComponent<UIButtonMessage>().target = wndObject;
            UIData itemId = (UIData)item.AddComponent("UIData");
            itemId.Data = i;
            SetAwardItem(item, SetVIPItemStrings(i, vipJsonDatap));
            i++;
            key = "present" + i;
        }
    }

    /// <summary>
    /// Returns null when NumberN is "0". Otherwise it returns {prop name, count, resource id},
    /// taking the name from the prop data of the final id rather than from the record.
    /// </summary>
    string[] SetVIPItemStrings(int index, IDictionary vipJsonDatap)
    {
        string[] str = new string[3];
        string numStr = string.Empty;
        numStr = "Number" + index;
        if (vipJsonDatap[numStr].ToString() == "0")
        {
            return null;
        }
        str[1] = vipJsonDatap[numStr].ToString();
        numStr = "present" + index;
        //如果是技能的化，进行转换
        int chargeId = int.Parse(vipJsonDatap[numStr].ToString());
        if (chargeId > 60000 && chargeId < 70000)
        {
            IDictionary skilldatap = BaseData.GetInst().GetMixData(chargeId);
            int itemID = int.Parse(skilldatap["itemid"].ToString());

            // Guarded because SetVIPItem calls this twice for each present, so the second call
            // would otherwise add the same key again.
            if (!skillDic.ContainsKey(itemID))
            {
                skillDic.Add(itemID, chargeId);                  
            }
            chargeId = itemID;
        }
        str[2] = chargeId.ToString();

        IDictionary itemdatap = BaseData.GetInst().GetPropData(chargeId);
        numStr = "name";
        str[0] = itemdatap[numStr].ToString();
        return str;
    }

    //当玩家无VIP等级时候，目前的列表maxVipLv = 12个vip,有VIP等级时候，VipLv:1~MAX.当如果VipLv >0 时 需要设定item的高度计算
    public void UpdateVipItemposition()
    {
        // Moves the grid up by the height of the rows below the player's level. Level 0 moves it
        // by 0. Level n moves it by 275 + (n - 1) * 512, so level 3 moves it by 1299.
        float itemHeight = 275;
        float itemHeight2 = 512;
        float BaseHeigh = 0;
        if (playerViplv > 0)
        {
            BaseHeigh = itemHeight + (playerViplv - 1) * itemHeight2;
        }

        vipDropPanelUIGid.transform.localPosition = new Vector3(vipDropPanelUIGid.transform.localPosition.x, vipDropPanelUIGid.transform.localPosition.y + BaseHeigh, vipDropPanelUIGid.transform.position.z);

    }
    public override void Show()
    {
        // Order matters: the tips and the first-recharge row are refreshed on every Show, but the
        // level rows are built only if they are not built yet and the manager has finished
        // loading. If it has not, this Show leaves the level list empty.
        Show(GameTools.GetGameObject("VipPrivilege_Move_Panel", wndObject), GameTools.GetGameObject("VipPrivilegeMask", wndObject));
        SetVipTip();
        SetFirstRechargeAwrad();
        //添载数据
        if(Manager<VipPriviligeMgr>.GetIns().Loaded && !IsAddVipItem)
        {
            AddVIPItem();
            UpdateVipItemposition();
            IsAddVipItem = true;
        }

        HomePageWnd homepageWnd2 = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homepageWnd2 != null)
        {
            // Page swiping is turned off while this popup is open, if the home page window exists.
            // Close turns it back on.
            Utility.enablePageMove = false;
        }
    }


    public override void Close()
    {
        // Cleared so that the next Show builds the level rows again.
        IsAddVipItem = false;
        base.delayClose();
        // Cleared here because SetAwardItem and SetVIPItemStrings only append to them.
        listIconId.Clear();
        skillDic.Clear();
        HomePageWnd homepageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homepageWnd != null)
        {
            Utility.enablePageMove = true;
        }
    }
}
