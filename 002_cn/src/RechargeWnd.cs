/*
 * Runs the main recharge window, with a list of recharge tiers and a panel of VIP awards.
 * InitEvent caches widgets, loads the award row for the level above the player's, and requests the
 * tier list and the privilege award state. AddRechargeItem and AddAwardItem build the items once,
 * guarded by their flags, and use lists that InitEvent creates. On later calls they refresh the
 * existing objects instead. UpdateRechargeWnd reloads titles and awards when preVipLv shows the
 * level changed. Show and Close turn Utility.enablePageMove off and on while a home page window
 * exists.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class RechargeWnd : PopWndBase {

    /// <summary>
    /// Base for award config ids: the row read is awardId + viplv + 1, so level 3 reads 400204.
    /// </summary>
    private int awardId = 400200;
    public int maxVipLv = 12;
    private UILabel vipLabel;
    private UILabel vipTermLabel;
    private GameObject awardTitle;
    private UILabel awardTitleLabel;
    private GameObject firstRechargeAwardTitle;
    private GameObject rechargeUITabel, awardUITable;
    private GameObject maxVipLvObj;
    /// <summary>
    /// Award row for the level above the current one; stays null if InitEvent runs at maxVipLv.
    /// </summary>
    private IDictionary dicMixJsonDatap;
    public List<int> listAwardItemID;
    private List<GameObject> awardObjectList;
    private List<GameObject> rechargeObjectList;
    private bool isAddAwardItem;
    private bool isAddRechargeItem;
    private IList rechargeList;
    public Dictionary<int, int> skillDic;
    /// <summary>
    /// Level seen at the last refresh; UpdateRechargeWnd compares against it to skip rebuilding the
    /// awards.
    /// </summary>
    public int preVipLv;
    /// <summary>
    /// Set by GetVipPrivilegeAward so that the next AddAwardItem call refreshes the built award
    /// items instead of just returning.
    /// </summary>
    private bool isUpdateAward;

    public RechargeWnd() {

    }

    public override void InitEvent()
    {
        GameTools.EventClick("Recharge_CloseBtn", wndObject, "OnCloseClick");
        listAwardItemID = new List<int>();
        vipLabel = GameTools.GetComponent<UILabel>("VipLabel", wndObject);
        vipTermLabel = GameTools.GetComponent<UILabel>("VipTermLabel", wndObject);
        awardTitle = GameTools.GetGameObject("Recharge_AwardTitle", wndObject);
        awardTitleLabel = GameTools.GetComponent<UILabel>("Recharge_AwardTitleLabel", wndObject);
        rechargeUITabel = GameTools.GetGameObject("RechargeUITable", wndObject);
        awardUITable = GameTools.GetGameObject("AwardUITable", wndObject);
        maxVipLvObj = GameTools.GetGameObject("MaxVipLvLabel", wndObject);
        firstRechargeAwardTitle = GameTools.GetGameObject("FirstRechargeSprite", wndObject);
        if (PlayerInfo.GetIns().viplv < maxVipLv) {
            dicMixJsonDatap = BaseData.GetInst().GetMixData(awardId + PlayerInfo.GetIns().viplv + 1);
        }

        //初始化成员
        awardObjectList = new List<GameObject>();
        rechargeObjectList = new List<GameObject>();
        //请求充值档信息
        SessionMgr.Instance().SendIsGotVipPrivilegeAward();
        SessionMgr.Instance().SendGetRechargeList();
        skillDic = new Dictionary<int, int>();
        preVipLv = PlayerInfo.GetIns().viplv;
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("Recharge_Move_Panel", wndObject), GameTools.GetGameObject("Recharge_Mask", wndObject));
        SetRechargeTitle();
        if (PlayerInfo.GetIns().viplv == maxVipLv)
        {
            RechargeTool.SetMaxVipLvAward(awardTitle, awardTitleLabel, 1, maxVipLvObj, 1, awardUITable, firstRechargeAwardTitle);
        }
        else
        {
            RechargeTool.SetAwardTitleSprite(awardTitle, awardTitleLabel ,1, maxVipLvObj,awardUITable, firstRechargeAwardTitle);
        }

        // Page movement is turned off only while a home page window exists, and Close turns it
        // back on under the same check.
        HomePageWnd homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homePageWnd != null) {
            Utility.enablePageMove = false;
        }
    }

    public void AddAwardItem() {
        // After the first build, or at the max level, no items are created; only a pending
        // privilege update is applied to the existing ones.
        if (isAddAwardItem || PlayerInfo.GetIns().viplv == maxVipLv) {
            if (isUpdateAward) {
                isUpdateAward = true;
                UpdateAwardItem();

            }
            return;
        }
        isAddAwardItem = true;
        RechargeTool.AddAwardItem(awardUITable, wndObject, listAwardItemID, awardObjectList, 1, skillDic);
        awardUITable.GetComponent<UIGrid>().repositionNow = true;
        RechargeEvent rechargeEvent = wndObject.GetComponent<RechargeEvent>();
        rechargeEvent.SetAwardPanelClip();
    }

    public override void Close()
    {
        delayClose();

        HomePageWnd homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homePageWnd != null)
        {
            Utility.enablePageMove = true;
        }
    }

    //判断字段中是否存在对应字段
    private bool IsExistItem(string key)
    {
        // True only when the key exists and its value is not the string "0"; a missing key gives
        // false.
        if (dicMixJsonDatap.Contains(key) && dicMixJsonDatap[key].ToString() != "0")
        {
            return true;
        }
        return false;
    }

    public void AddRechargeItem(){
        rechargeList = Manager<RechargeVo>.GetIns().rechargeListInfo;
        if(rechargeList == null){
            return;
        }
        // Later calls refill the existing objects by index from the new list; none are added or
        // removed, so the count stays as first built.
        if(isAddRechargeItem){
            for (int i = 0; i < rechargeObjectList.Count; i++)
            {
                 SetRechargeItem(rechargeObjectList[i],i);
            }
            return;
        }else{
            for (int i = 0; i < rechargeList.Count; i++)
            {
                GameObject go = NGUITools.AddChild(rechargeUITabel, PrefabMgr.Instance().GetPrefab("RechargeItem"));
                go.name += GameTools.AddSortSuffix(rechargeList.Count.ToString(),i.ToString());
                rechargeObjectList.Add(go);
                SetRechargeItemMessage(go,i);
                SetRechargeItem(go,i);
            }
            rechargeUITabel.GetComponent<UIGrid>().repositionNow = true;
            isAddRechargeItem = true;
        }
    }
    
    void SetRechargeItemMessage(GameObject obj, int index){

        GameObject RechargeButton = GameTools.GetGameObject("Recharge_RechargeButton",obj);
        UIData itemData = RechargeButton.AddComponent<UIData>();
        // The button stores its tier index as a string and sends OnRechargeClick to wndObject; its
        // name also gets the index appended.
        itemData.Data = index.ToString();
        UIButtonMessage btnMessage = RechargeButton.AddComponent<UIButtonMessage>();
        btnMessage.target = wndObject;
        btnMessage.functionName = "OnRechargeClick";
        RechargeButton.name += index.ToString();
    }

    void SetRechargeItem(GameObject obj, int index){
        GameObject SumObj = GameTools.GetGameObject("sum",obj);
        GameObject spriteObj = GameTools.GetGameObject("price3_Recharge",obj);
        UILabel payLabel = GameTools.GetComponent<UILabel>("price1_Recharge",obj);
        UILabel receiveLabel = GameTools.GetComponent<UILabel>("price2_Recharge",obj);

        IDictionary mixDatap = (IDictionary)rechargeList[index];
        payLabel.text = mixDatap["recharge"].ToString();
        receiveLabel.text = mixDatap["receive"].ToString();
        string price3Text = mixDatap["reward"].ToString();
        // A reward of "0" hides both the sum and price3 objects; any other value shows them and
        // writes the reward text into price3.
        if(price3Text == "0"){
            SumObj.SetActive(false);
            spriteObj.SetActive(false);
        }else{
            SumObj.SetActive(true);
            spriteObj.SetActive(true);
            //price3_Recharge
             UILabel price3Obj = GameTools.GetComponent<UILabel>("price3_Recharge",obj);
             price3Obj.text = price3Text;
        }
    }

    //查看vip特权方法
    public void GetVipPrivilegeAward()
    {
        SessionMgr.Instance().SendIsGotVipPrivilegeAward();
        isUpdateAward = true;
    }

    //查看vip特权礼包是否存在
    public void UpdateAwardItem() {
        // Skips the refresh for a first-recharge player, or when the award state list holds 0 at
        // the current level's index.
        if (PlayerInfo.GetIns().isFirstRecharge || Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward[PlayerInfo.GetIns().viplv] == 0) {
            return;
        }
        RechargeTool.UpdateAwardItem(awardObjectList, dicMixJsonDatap, listAwardItemID, skillDic);
    }

    public void UpdateRechargeWnd() {
        SetRechargeTitle();

        SessionMgr.Instance().SendGetRechargeList();

        // The tier list is requested on every call, but titles and awards change only when the
        // level differs from preVipLv.
        if (preVipLv == PlayerInfo.GetIns().viplv) {
            return;
        }
        if (PlayerInfo.GetIns().viplv == maxVipLv) {
            RechargeTool.SetMaxVipLvAward(awardTitle, awardTitleLabel, 1, maxVipLvObj, 1, awardUITable, firstRechargeAwardTitle);
        } else  {
            RechargeTool.SetAwardTitleSprite(awardTitle, awardTitleLabel, 1, maxVipLvObj, awardUITable, firstRechargeAwardTitle);
             // Reloads the next level's row and clears the old ids before passing both, with the
             // existing award objects, to RechargeTool.UpdateAwardItem.
             dicMixJsonDatap = BaseData.GetInst().GetMixData(awardId + PlayerInfo.GetIns().viplv + 1);
            if (listAwardItemID != null) {
                listAwardItemID.Clear();
            }
            RechargeTool.UpdateAwardItem(awardObjectList, dicMixJsonDatap, listAwardItemID, skillDic);
        }

        // Recorded last, so preVipLv also advances on reaching the max level, and the next call
        // with no level change returns early.
        preVipLv = PlayerInfo.GetIns().viplv;
    }

    void SetRechargeTitle() {
        vipLabel.text = RechargeTool.GetRechargeMoneyToUpgradVip();
        vipTermLabel.text = RechargeTool.GetVipTermTime();
    }
}
