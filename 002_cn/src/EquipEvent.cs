/*
 * Runs the equipment window's screen: it plays a timed entrance animation, switches between the
 * upgrade, inlay, compose, forge and sell pages, and redraws the EquipWnd when messenger events
 * report changed equipment, gems or patterns. Start caches the window and registers eight
 * listeners, and Close removes the same eight. Clicks on a row store the clicked item in
 * selectData (and the row in SellObject) so that a later dialog callback or server reply can act
 * on it. Selling works in three steps: OnChooseBtnClick fills wnd.readySells, OnSellOkBtnClick
 * sends its keys, and OnSellDelegate totals the price and destroys the rows when the reply
 * arrives. Every page switch goes through ScrollPanel and then ScrollEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//装备事件处理
public class EquipEvent : BaseEvent
{   
    /// <summary>
    /// Set by Show and animated by BeginMove. It stays null until Show has run, so BeginMove
    /// depends on that order.
    /// </summary>
    GameObject equipment_panel;

    //装备,宝石的wnd
    EquipWnd wnd;
    //给UpgradeWnd,InlayWnd当参数的数据
    //保存muse界面在合成Wnd的操作，且NetSocket回来的数据不返回原始对象
    //故要借一个变量。
    object selectData;
    //选中的图纸的原始数据
    int resID_Pattern;
    //出售图纸的数量
    int sellCount_Pattern;

    //是否加载过界面
    bool isLoad;

    //转移备份
    GameObject transform_particle_prefab;
    /// <summary>
    /// The effect instance that OnTransform creates under transform_particle_parent. ClearParticle
    /// destroys it when the next transform reply arrives.
    /// </summary>
    GameObject transform_particle;

    /// <summary>
    /// Prefab for the text part of the transform effect. OnTransform reloads it because
    /// ClearParticle sets it to null.
    /// </summary>
    GameObject transform_particlet_text_prefab;
    GameObject transform_particle_text;

    /// <summary>
    /// The row of the gem last clicked in OnComposeBtnClick. OnTransform attaches the effect here,
    /// so the effect appears on the row that started the request.
    /// </summary>
    GameObject transform_particle_parent;

    /// <summary>
    /// 是否降序
    /// </summary>
    bool bIsDesending = true;

    /// <summary>
    /// 选中用于出售背包的按钮根对象
    /// </summary>
    GameObject SellObject;

    public EquipEvent()
    {        
    }

    /// <summary>
    /// Caches the window, preloads the two effect prefabs and subscribes to the events. Two
    /// listeners use raw numeric ids and take no argument; the other six receive an int id. Every
    /// handler below dereferences wnd, so they depend on this method having run.
    /// </summary>
    void Start()
    {
        #region 获取Wnd

        // The one EquipWnd instance that all handlers drive. The local variables named wnd in
        // several methods hide this field only inside those methods.
        wnd = (EquipWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_EQUIP);

        #endregion

        // These fields are filled here, but OnTransform fetches the prefabs again. ClearParticle
        // sets both fields to null before each effect is created.
        transform_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_he_cheng_2");
        
        transform_particlet_text_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_he_cheng_text");

        #region 添加消息监听
        //装备更新
        Messenger.AddListener<int>(EventID.MODEQUIP, OnUpdateEquip);

        //出售
        Messenger.AddListener(10160, OnSellDelegate);

        //宝石更新
        Messenger.AddListener<int>(EventID.MODCOUNT, OnUpdateMaterial);

        //图纸更新
        Messenger.AddListener<int>(EventID.UPPATTERN, OnUpdatePattern);

        //新增装备
        Messenger.AddListener<int>(EventID.ADDEQUIP, OnAddEquip);

        //新增宝石
        Messenger.AddListener<int>(EventID.ADDMATERIAL, OnAddMaterial);

        //删除宝石
        Messenger.AddListener<int>(EventID.DELMATERIAL, OnDelMaterial);

        //转移
        Messenger.AddListener(10140, OnTransform);
        #endregion
    }

    public override void Show()
    {
        base.Show();
        // Marks the window manager as busy showing. MoveEnd clears the flag again after the whole
        // entrance sequence.
        WndMgr.Instance().SetShowing(true);
        equipment_panel = GameTools.GetGameObject("equipment_panel", gameObject);

        // First link of a chain built with Invoke: 0.6 s to WaitOtherWnd, 0.5 s more to BeginMove,
        // then a 0.5 s tween that MoveEnd is timed to match. MoveEnd runs about 1.6 s after Show.
        // Invoke finds methods by their string names, so renaming any of these methods breaks the
        // chain without a compile error.
        Invoke("WaitOtherWnd", 0.6f);//等待体力，货币界面弹出
    }

    void WaitOtherWnd()
    {
        // Copies EquipMgr's Loaded flag into isLoad at this moment. It is true exactly when the
        // manager reports that it has loaded.
        if (!Manager<EquipMgr>.GetIns().Loaded)
        {
            isLoad = false;
        }
        else
        {
            isLoad = true;
        }

        Invoke("BeginMove", 0.5f);
    }

    void BeginMove()
    {
        equipment_panel.SetActive(true);
        // MoveFrom starts the panel at y = -2 and eases it back to its placed position over 0.5 s.
        // MoveEnd is scheduled for the same 0.5 s, so ShowCompleted is called when the slide
        // finishes.
        iTween.MoveFrom(equipment_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeOutCubic"));

        Invoke("MoveEnd", 0.5f);

        Music.getInit().PlaySound("FaerieShow");
    }

    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        // Tells the window the entrance is complete. It runs only after the full delay chain that
        // Show started.
        wnd.ShowCompleted();
    }

    /// <summary>
    /// Removes each listener with the same id, delegate and type parameter used in Start. A removal
    /// with a different signature would leave the handler subscribed after the window closes.
    /// </summary>
    public override void Close()
    {

        #region 事件移除
        Messenger.RemoveListener<int>(EventID.MODEQUIP, OnUpdateEquip);

        Messenger.RemoveListener(10160, OnSellDelegate);

        Messenger.RemoveListener<int>(EventID.MODCOUNT, OnUpdateMaterial);

        Messenger.RemoveListener<int>(EventID.UPPATTERN, OnUpdatePattern);

        Messenger.RemoveListener<int>(EventID.ADDEQUIP, OnAddEquip);

        Messenger.RemoveListener<int>(EventID.ADDMATERIAL, OnAddMaterial);

        Messenger.RemoveListener<int>(EventID.DELMATERIAL, OnDelMaterial);

        Messenger.RemoveListener(10140, OnTransform);
        #endregion

        base.Close();        
    }

    void OnError(int error)
    {
        // Error 201215 is swallowed with no tip. Every other code is passed to ShowTips as it is.
        if (error == 201215)
        {
            return;
        }

        GameTools.ShowTips(error);
    }

    /// <summary>
    /// Handles the sale reply. readySells maps each selected equipment instance id to its row
    /// object.
    /// </summary>
    void OnSellDelegate()
    {
        // Copies the row objects into a list, so the dictionary is cleared only after the loop has
        // destroyed the rows.
        List<GameObject> list = new List<GameObject>(wnd.readySells.Values);
        int saleCnt = 0;
        for (int i = 0; i < list.Count; i++)
        {
            //根节点永远不可能是空，无法挂脚本
            if (list[i] != null)
            {
                // Adds each equipment's price from EquipMgr.GetMoney before its row is destroyed.
                // For example, two rows worth 100 and 250 give a tip of 201031 with "350". Unity's
                // null check also skips rows that were already destroyed.
                saleCnt += Manager<EquipMgr>.GetIns().GetMoney((EquipVo)list[i].GetComponent<UIData>().Data);
                NGUITools.Destroy(list[i]); //摧毁出售物品
            }
        }

        // Shows the total even when it is 0.
        GameTools.ShowTips(201031, saleCnt.ToString());

        //该函数会让tbl清空，并延时调用显示出售物品封装函数
        //故在延时回调中执行重置可出售字典       
        //可能会出现问题,点击出售后，还没来的及reset就下一页了，单例中延时显示新物品
        //在reset，就打乱了。新思路用新的ClearTable才是对症良方。
        //2013.7.2:事实证明上述解决方案正确
        wnd.ResetSellTbl();
        // The selection is emptied after ResetSellTbl and before SetSellOkBtnImg, so the confirm
        // button image reflects that nothing is selected.
        wnd.readySells.Clear();
        wnd.SetSellOkBtnImg();
    }

    void OnUpdateMaterial(int gemResID)
    {
        //根据表里查到的数据进行更新
        wnd.ResetGemInGemListByData(gemResID);
    }

    void OnUpdatePattern(int resID)
    {
        //根据表里查到的数据进行更新
        wnd.ResetDrawingByData(resID);
    }

    /// <summary>
    /// 删除宝石，即磨损成粉末
    /// </summary>
    /// <param name="gemResID">宝石资源id</param>
    void OnDelMaterial(int gemResID)
    {
        // Reads the item's cType from the prop table. int.Parse throws if the field is not an
        // integer. Types 17, 18, 19 and 20 only remove one drawing entry. Any other type clears
        // and rebuilds the whole compose list.
        int cType = int.Parse(BaseData.GetInst().GetPropData(gemResID)["cType"].ToString());
        if (cType == 19 || cType == 18 || cType == 20 || cType == 17)
        {
            wnd.RemoveDrawingItem(gemResID);
        }
        else
        {
            //1.5.3先粗暴之，最简单刷新
            wnd.ClearComposeList();
            wnd.AddComposeList(false);
        }
    }

    void OnAddEquip(int insID)
    {
        // The new instance id is not used for a targeted update. Instead, the list of the active
        // page is rebuilt. Only the upgrade, inlay and sell pages react; the compose and forge
        // pages ignore added equipment.
        EquipWnd.OptType curType = wnd.GetCurType();
        if (curType == EquipWnd.OptType.UpGrade)
        {
            wnd.ClearUpGradeList();
            wnd.AddUpdateList(false);
        }
        else if (curType == EquipWnd.OptType.Inlay)
        {
            wnd.ClearInlayList();
            wnd.AddInlayList(false);
        }
        else if (curType == EquipWnd.OptType.Sell)
        {
            wnd.ClearSellList();
            wnd.AddSellList(false);
        }
    }

    void OnAddMaterial(int gemResID)
    {
        //现阶段达到可合成界面其中即合成主页即为当前状态
        //就意味着一旦合成成功，该界面中的宝石一定要更新
        //即使是向铁匠铺做图纸时，还是没有剩余宝石。

        //另：过多强制刷新会影响玩家操作，之后要优化。
        wnd.ClearComposeList();
        wnd.AddComposeList(false);
    }

    /// <summary>
    /// Fetches the current EquipVo by instance id from EquipMgr, with 0 as the second argument, and
    /// hands it to the window to redraw that one entry.
    /// </summary>
    void OnUpdateEquip(int insID)
    {
        //从mgr中通过instId得到具体的VO；
        wnd.ResetEquipByData(Manager<EquipMgr>.GetIns().GetEquip(insID, 0));
    }

    /// <summary>
    /// 点击可合成按钮
    /// </summary>
    public void OnComposeOptBtnClick()
    {      
        //重置Wnd上装备宝石按钮状态
        wnd.SetUpGradeBtnState(false);
        wnd.SetInlayBtnState(false);
        wnd.SetForgeBtnState(false);
        wnd.SetSellBtnState(false);
        // Exactly one of the five tab buttons ends up active. The handlers for the other four tabs
        // follow the same pattern with a different target.
        wnd.SetComposeBtnState(true);

        //新需求，第二页已经使用，htPage记录
        //让常规的按开始，然后处理不同按钮点击事件
        wnd.SetComposePage(0);

        // GetCurType is read before the scroll, so it still names the page being left. ScrollPanel
        // slides that page out and brings Compose in.
        ScrollPanel(wnd.GetCurType(), EquipWnd.OptType.Compose);

        //不同于UI上升下沉的是，出售是点击即出售，无回退,Tbl里的信息没清
        wnd.readySells.Clear();
    }

    /// <summary>
    /// 点击可打造按钮
    /// </summary>
    public void OnForgeOptBtnClick()
    {
        //重置Wnd上装备宝石按钮状态
        wnd.SetUpGradeBtnState(false);
        wnd.SetInlayBtnState(false);
        wnd.SetSellBtnState(false);
        wnd.SetComposeBtnState(false);
        wnd.SetForgeBtnState(true);

        wnd.SetForgePage(0);

        ScrollPanel(wnd.GetCurType(), EquipWnd.OptType.Forge);

        //不同于UI上升下沉的是，出售是点击即出售，无回退,Tbl里的信息没清
        wnd.readySells.Clear();
    }

    /// <summary>
    /// 点击镶嵌按钮
    /// </summary>
    public void OnInlayOptBtnClick()
    {
        //重置Wnd上装备宝石按钮状态
        wnd.SetUpGradeBtnState(false);
        wnd.SetForgeBtnState(false);
        wnd.SetSellBtnState(false);
        wnd.SetComposeBtnState(false);
        wnd.SetInlayBtnState(true);

        wnd.SetInlayPage(0);

        ScrollPanel(wnd.GetCurType(), EquipWnd.OptType.Inlay);

        //不同于UI上升下沉的是，出售是点击即出售，无回退,Tbl里的信息没清
        wnd.readySells.Clear();
    }

    /// <summary>
    /// 点击出售按钮
    /// </summary>
    public void OnSellOptBtnClick()
    {
        //重置Wnd上装备宝石按钮状态
        wnd.SetUpGradeBtnState(false);
        wnd.SetInlayBtnState(false);
        wnd.SetForgeBtnState(false);
        wnd.SetComposeBtnState(false);
        wnd.SetSellBtnState(true);

        wnd.SetSellPage(0);

        //出售更新--decline：改在出售完成时就更新
        //出售界面才刷新，否则装备或强化装备，装备列表还会刷新。
        //另，如果背包中刷新数据的话，取出的数据和当前的数据不一致
        //模拟元素中找不到gameObject
        //2013.7.18之后的解决办法：
        //两个设计点中出售面板刷新
        //在之前重置按钮上保存出售背包的tbl信息，故刷新重复出现。
        //2013.7.19：wndMgr.closeWnd-->setActive(false)故此防止重绘，没有必要清空
        wnd.ClearSellList();



        // Unlike the other tab handlers, this one clears the sell list before scrolling and does
        // not clear readySells.
        ScrollPanel(wnd.GetCurType(), EquipWnd.OptType.Sell);
    }

    /// <summary>
    /// 点击装备强化按钮
    /// </summary>
    public void OnUpgradeOptBtnClick()
    {
        //重置Wnd上装备宝石按钮状态
        wnd.SetInlayBtnState(false);
        wnd.SetForgeBtnState(false);
        wnd.SetSellBtnState(false);
        wnd.SetComposeBtnState(false);
        wnd.SetUpGradeBtnState(true);

        wnd.SetUpGradePage(0);

        // The upgrade list is emptied before the scroll. ScrollEnd then clears it again through
        // ClearList and refills it through ShowOpt.
        wnd.ClearUpGradeList();

        ScrollPanel(wnd.GetCurType(), EquipWnd.OptType.UpGrade);

        //出售更新
        //如果按顺序():升级强化板块开始，又因为spriteList按那时的
        //进而在出售时没有获取到“去除出售背包中已添加的升级背包装备”的信息。
        //故和强化按钮延时，尽量防止延时问题，虽然这些只是让背包当前页刷新。
        //也就是说同样会导致装备被强化后，能出售层强化后装备
        //故强化背包中出售tbl信息不清零，可强化背包等界面刷新时延时清空。
        //2013.5.2：升级按钮为何不做临时转移，简直荒谬，成功在升级后，出售还会出现
        wnd.readySells.Clear();        
    }


    /// <summary>
    /// 在升级界面调用的，切换到武器背包。
    /// </summary>
    public void OnUpGradeArmsBtnClick()
    {
        // The type index (1 to 4) selects the equipment category on the current page. Pressing the
        // category that is already shown returns at once instead of reloading.
        int curType = wnd.GetTypeIndex();

        if (curType == 1)
        {            
            return;
        }
        //1.先设置当前页为0
        wnd.SetUpGradePage(0);

        //2.清空当前背包
        wnd.ClearUpGradeList();

        //3.设置本种类的按钮无效
        wnd.SetCurTypeBtnActive(false);

        //4.设置当前种类并显示        
        wnd.SetTypeIndex(1);
        wnd.ShowUpGradePanel();    

        //延时恢复按钮事件,其实没有必要
        //对于清空背包时，点击工作无影响对于延时可以立即行动
        //对于清空属性面板--强化屏蔽来改变文字滚动状况，必须看新文字滚动没有才放开按钮
        wnd.SetCurTypeBtnActive(true);
    }

    /// <summary>
    /// Same steps as the index-1 handler, with category 2.
    /// </summary>
    public void OnUpGradeBeltBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 2)
        {          
            return;
        }

        wnd.SetUpGradePage(0);
        
        wnd.ClearUpGradeList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(2);

        wnd.ShowUpGradePanel();

        wnd.SetCurTypeBtnActive(true);
    }

    public void OnUpGradeClothesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 3)
        {          
            return;
        }

        wnd.SetUpGradePage(0);

        wnd.ClearUpGradeList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(3);

        wnd.ShowUpGradePanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnUpGradeAccessoriesBtnClick()
    {
        int curType = wnd.GetTypeIndex();
        if (curType == 4)
        {           
            return;
        }

        wnd.SetUpGradePage(0);

        wnd.ClearUpGradeList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(4);

        wnd.ShowUpGradePanel();
        wnd.SetCurTypeBtnActive(true);
    }

    /// <summary>
    /// Inlay counterpart of the upgrade category handlers: it resets the inlay page to 0, clears
    /// the list, sets the index and shows the inlay panel.
    /// </summary>
    public void OnInlayArmsBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 1)
        {            
            return;
        }

        wnd.SetInlayPage(0);
        wnd.ClearInlayList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(1);
        wnd.ShowInlayPanel();

        //延时恢复按钮事件,其实没有必要,参照升级界面
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnInlayBeltBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 2)
        {          
            return;
        }

        wnd.SetInlayPage(0);

        wnd.ClearInlayList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(2);

        wnd.ShowInlayPanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnInlayClothesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 3)
        {
            return;
        }
  
        wnd.SetInlayPage(0);
        wnd.ClearInlayList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(3);
        wnd.ShowInlayPanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnInlayAccessoriesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 4)
        {            
            return;
        }

        wnd.SetInlayPage(0);
        wnd.ClearInlayList();

        wnd.SetCurTypeBtnActive(false);

        wnd.SetTypeIndex(4);
        wnd.ShowInlayPanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnComposeStornBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 1)
        {
            return;
        }

        wnd.SetComposePage(0);
        wnd.ClearComposeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(1);
        // After the compose panel is shown, the label of the SubLeverBtn object returned by
        // PrefabMgr is changed, not a row already in the table. The text affects rows created from
        // that object afterwards.
        wnd.ShowComposePanel();
        wnd.SetCurTypeBtnActive(true);

        //2013.10，现阶段达到此处的宝石只有竞拍行会获得
        GameObject SubLeverBtn = GameTools.GetGameObject("Equipment_obj_composeTabel",gameObject);
        GameObject prefabButton = PrefabMgr.Instance().GetPrefab("SubLeverBtn");
        UILabel lbLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name",prefabButton);
        if (wnd.GetTypeIndex() == 1)
            lbLabel.text = "前往竞拍宝石";

        //label变化要重调加载位置
        UITable tab = GameTools.GetComponent<UITable>("Equipment_obj_composeTabel",this.gameObject);
        // Reposition lays out the table at once. The silk and dark-steel handlers set
        // repositionNow instead, which NGUI applies on the table's next update.
        tab.Reposition();
    }

    /// <summary>
    /// Same as the index-1 compose handler with category 2. It changes the label to different text
    /// and defers the table layout.
    /// </summary>
    public void OnComposeSilkBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 2)
        {            
            return;
        }

        wnd.SetComposePage(0);
        wnd.ClearComposeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(2);
        wnd.ShowComposePanel();
        wnd.SetCurTypeBtnActive(true);

        //设置可前往竞拍
        GameObject SubLeverBtn = GameTools.GetGameObject("Equipment_obj_composeTabel",gameObject);
        GameObject prefabButton = PrefabMgr.Instance().GetPrefab("SubLeverBtn");
        UILabel lbLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name",prefabButton);
        if (wnd.GetTypeIndex() == 2)
            lbLabel.text = "前往竞拍材料";

        //label变化要重调加载位置
        UITable tab = GameTools.GetComponent<UITable>("Equipment_obj_composeTabel",this.gameObject);
        tab.repositionNow = true;
    }

    public void OnComposeDarkSteelBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 3)
        {         
            return;
        }

        wnd.SetComposePage(0);
        wnd.ClearComposeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(3);
        wnd.ShowComposePanel();
        wnd.SetCurTypeBtnActive(true);

        GameObject SubLeverBtn = GameTools.GetGameObject("Equipment_obj_composeTabel",gameObject);
        GameObject prefabButton = PrefabMgr.Instance().GetPrefab("SubLeverBtn");
        UILabel lbLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name",prefabButton);
        if (wnd.GetTypeIndex() == 3)
            lbLabel.text = "前往竞拍材料";

        UITable tab = GameTools.GetComponent<UITable>("Equipment_obj_composeTabel",this.gameObject);
        tab.repositionNow = true;
    }

    public void OnComposePowderBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 4)
        {            
            return;
        }

        wnd.SetComposePage(0);
        wnd.ClearComposeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(4);
        wnd.ShowComposePanel();
        wnd.SetCurTypeBtnActive(true);

        GameObject SubLeverBtn = GameTools.GetGameObject("Equipment_obj_composeTabel",gameObject);
        GameObject prefabButton = PrefabMgr.Instance().GetPrefab("SubLeverBtn");
        UILabel lbLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name",prefabButton);
        if (wnd.GetTypeIndex() == 4)
            lbLabel.text = "前往竞拍材料";

        UITable tab = GameTools.GetComponent<UITable>("Equipment_obj_composeTabel",this.gameObject);
        tab.Reposition();
    }

    /// <summary>
    /// Forge category handler: it resets the forge page to 0, clears the list, sets the index and
    /// shows the forge panel. It changes no label and needs no table layout.
    /// </summary>
    public void OnForgeArmsBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 1)
        {           
            return;
        }

        wnd.SetForgePage(0);
        wnd.ClearForgeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(1);
        wnd.ShowForgePanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnForgeBeltBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 2)
        {            
            return;
        }

        wnd.SetForgePage(0);
        wnd.ClearForgeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(2);
        wnd.ShowForgePanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnForgeClothesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 3)
        {            
            return;
        }

        wnd.SetForgePage(0);
        wnd.ClearForgeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(3);
        wnd.ShowForgePanel();
        wnd.SetCurTypeBtnActive(true);
    }

    public void OnForgeAccessoriesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 4)
        {            
            return;
        }

        wnd.SetForgePage(0);
        wnd.ClearForgeList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(4);
        wnd.ShowForgePanel();
        wnd.SetCurTypeBtnActive(true);
    }

    /// <summary>
    /// 点击出售界面上方按钮，（包含临时存储）
    /// </summary>
    public void OnSellArmsBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 1)
        {
            return;
        }

        wnd.SetSellPage(0);
        wnd.ClearSellList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(1);
        wnd.ShowSellPanel();
        wnd.SetCurTypeBtnActive(true);

        //全装备刷新按钮是（每一次回退的按钮元素形成的新列表）刷新，新背包，武器，刷新，为方便，装备暂存
        wnd.readySells.Clear();

        wnd.SetSellOkBtnImg();
    }

    /// <summary>
    /// 点击衣服界面上方按钮，（包含临时存储）
    /// </summary>
    public void OnSellClothesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 3)
        {           
            return;
        }

        wnd.SetSellPage(0);
        wnd.ClearSellList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(3);
        wnd.ShowSellPanel();
        wnd.SetCurTypeBtnActive(true);

        wnd.readySells.Clear();

        wnd.SetSellOkBtnImg();
    }

    /// <summary>
    /// 点击腰带界面上方按钮，（包含临时存储）
    /// </summary>
    public void OnSellBeltBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 2)
        {           
            return;
        }

        wnd.SetSellPage(0);
        wnd.ClearSellList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(2);
        wnd.ShowSellPanel();
        wnd.SetCurTypeBtnActive(true);

        wnd.readySells.Clear();

        wnd.SetSellOkBtnImg();
    }

    /// <summary>
    /// 点击饰品界面上方按钮，（包含临时存储）
    /// </summary>
    public void OnSellAccessoriesBtnClick()
    {
        int curType = wnd.GetTypeIndex();

        if (curType == 4)
        {           
            return;
        }

        wnd.SetSellPage(0);
        wnd.ClearSellList();

        wnd.SetCurTypeBtnActive(false);
        wnd.SetTypeIndex(4);
        wnd.ShowSellPanel();
        wnd.SetCurTypeBtnActive(true);

        wnd.readySells.Clear();

        wnd.SetSellOkBtnImg();
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnSellOkBtnClick()
    {
        // With no selections, tip 201365 is shown and nothing is sent. Otherwise the instance ids
        // (the dictionary keys) are sent as one array. The order of Dictionary keys is not
        // defined, so the server receives them in no particular order.
        if (wnd.readySells != null && wnd.readySells.Count > 0)
        {
            SessionMgr.Instance().SendEquipSale(new List<int>(wnd.readySells.Keys).ToArray());
        }
        else
        {
            GameTools.ShowTips(201365);
        }
    }

    /// <summary>
    /// 点击装备 强化
    /// </summary>
    public void OnUpgradeBtnClick()
    {
        // The touched object is the button. The UIData carrying the EquipVo sits on its parent
        // row. The frame handlers go up two levels because the icon is nested one level deeper.
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.GetComponent<UIData>();

        if (ud == null)
        {
            return;
        }
        EquipVo evo = (EquipVo)ud.Data;

        // Equipment at the maximum level shows the "des" text of mix entry 201025 and does not
        // open the upgrade window.
        EquipMgr.EquipState state = Manager<EquipMgr>.GetIns().CanUpGrade(evo);
        if (state == EquipMgr.EquipState.MaxLever)
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201025)["des"].ToString());
            return;
        }

        // ShowWnd can return null, for example while the window stack is being cleared as the
        // equipment window closes. In that case the click is ignored.
        UpgradeWnd wnd = (UpgradeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_UPGRADE);
        //关闭装备wnd时，会把所有界面stack里清空，也会把点击
        if (wnd == null)
        {
            return;
        }
        
        wnd.SetEquip((EquipVo)ud.Data);
    }

    /// <summary>
    /// 点击装备背景 查看装备属性 强化界面
    /// </summary>
    public void OnUpgradeFrameClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.parent.GetComponent<UIData>();

        if (ud == null)
        {
            return;
        }
        EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
        //关闭装备wnd时，会把所有界面stack里清空，也会把点击
        if (equipInfoWnd == null)
        {
            return;
        }

        // Every frame click, on the upgrade, inlay and sell pages alike, opens the same info view
        // with the width-like argument 260 and the UpGradeAndClose button set.
        equipInfoWnd.ShowInfo((EquipVo)ud.Data, 260, EquipInfoWnd.BtnShowType.UpGradeAndClose);
    }

    /// <summary>
    /// 点击镶嵌
    /// </summary>
    public void OnInLayBtnClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.GetComponent<UIData>();
        // Stores the clicked equipment in the shared selectData before the inlay window opens, and
        // passes that stored value on.
        selectData = ud.Data;

        InlayWnd wnd = (InlayWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_INLAY);
        //关闭装备wnd时，会把所有界面stack里清空，也会把点击
        if (wnd == null)
        {
            return;
        }
        wnd.SetEquip((EquipVo)selectData);
    }

    /// <summary>
    /// 镶嵌界面查看装备信息
    /// </summary>
    public void OnInlayFrameClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.parent.GetComponent<UIData>();

        if (ud == null)
        {
            return;
        }
        EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
        //关闭装备wnd时，会把所有界面stack里清空，也会把点击
        if (equipInfoWnd == null)
        {
            return;
        }

        equipInfoWnd.ShowInfo((EquipVo)ud.Data, 260, EquipInfoWnd.BtnShowType.UpGradeAndClose);
    }

    /// <summary>
    /// 合成
    /// </summary>
    public void OnComposeBtnClick(GameObject sender)
    {
        #region 加特效转移备份
        // Remembers the clicked row, so the transform reply can place its effect there.
        transform_particle_parent = sender.transform.parent.gameObject;
        #endregion

        UIData ud = sender.transform.parent.GetComponent<UIData>();
        selectData = ud.Data;

        //合成，只合成
        int gemCnt = Manager<MaterialMgr>.GetIns().GemSynthetize((MaterialVo)selectData);//使用属性
        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
        if (wnd == null)
        {
            return;
        }
        wnd.SetTitle("合成");
        // Finds the product through the mix table's goalId for this material, then its display
        // name in the prop table. These build the description, for example count 3 with product
        // name X gives "共可合成3个X".
        int goalId = int.Parse(BaseData.GetInst().GetMixData(((MaterialVo)selectData).resId)["goalId"].ToString());
        wnd.SetDes("共可合成" + gemCnt + "个" + BaseData.GetInst().GetPropData(goalId)["name"].ToString());
        wnd.SetDelta(1, 1, 3, 3, 10, 10, 30, 30);
        wnd.SetDialogType(1, gemCnt, 0, PropType.None, false, false, 0);
        // The OK button calls OnInputDialogOkBtnClick on this object by name, so that method's
        // name must not change.
        wnd.SetOkBtnClickDelegate(gameObject, "OnInputDialogOkBtnClick");
    }

    /// <summary>
    /// 点击宝石图片
    /// </summary>
    void OnComposeFrameClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.parent.GetComponent<UIData>();

        if (ud == null)
        {
            return;
        }

        PropInfoWnd wnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
        if (wnd == null)
        {
            return;
        }

        // Shows the material's prop info. The -1 is passed through as the second argument
        // unchanged.
        wnd.SetProp(((MaterialVo)ud.Data).resId, -1);
    }

    public void OnForgeBtnClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.GetComponent<UIData>();
        selectData = ud.Data;

        ForgeWnd wnd = (ForgeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FORGE);
        if (wnd == null)
        {
            return;
        }

        // Passes the clicked pattern, also stored in selectData, to the forge window.
        wnd.SetDrawing((PatternVo)selectData);
    }

    /// <summary>
    /// 点击图纸图标查看详细
    /// </summary>
    void OnForgeFrameClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.parent.GetComponent<UIData>();

        if (ud == null)
        {
            return;
        }

        PropInfoWnd wnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
        if (wnd == null)
        {
            return;
        }

        wnd.SetProp(((PatternVo)ud.Data).resId, -1);
    }

    /// <summary>
    /// 出售背包，点选按钮
    /// </summary>
    public void OnChooseBtnClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        // SellObject and selectData keep the clicked row and equipment, because OnDialogOKBtnClick
        // has no access to the click when the confirmation dialog is accepted.
        SellObject = sender.transform.parent.gameObject;
        UIData ud = sender.transform.parent.GetComponent<UIData>();

        selectData = ud.Data;

        EquipVo EqVo = (EquipVo)ud.Data;

        //镶嵌了宝石的暂时还不能卖
        if (Manager<EquipMgr>.GetIns().IsInlayGem(EqVo))
        {
            GameTools.ShowTips(201319);
            return;
        }

        int quality = int.Parse(BaseData.GetInst().GetPropData(EqVo.resId)["quality"].ToString());
        // The toggle check comes before the quality check, so deselecting never needs
        // confirmation. For selection, quality below 4 (for example 2) is added at once with its
        // checkmark. Quality 4 or higher opens a confirmation dialog, and the item is added only
        // in OnDialogOKBtnClick.
        if (wnd.readySells.ContainsKey(EqVo.instId))
        {
            wnd.readySells.Remove(EqVo.instId);
            GameTools.GetGameObject("SelCheckmark", SellObject).SetActive(false);

            wnd.SetSellOkBtnImg();  //切换按钮图像
        }
        //低于紫色的装备无提示出售
        else if (quality < 4)
        {
            wnd.readySells[EqVo.instId] = SellObject;
            GameTools.GetGameObject("SelCheckmark", SellObject).SetActive(true);

            wnd.SetSellOkBtnImg();  //切换按钮图像
        }
        else
        {
            //提示是否出售
            DialogWnd dlg = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (dlg == null)
            {
                return;
            }

            // The dialog's OK button calls OnDialogOKBtnClick on this object by name.
            dlg.SetOKBtnClickDelegate(gameObject, "OnDialogOKBtnClick");
            dlg.SetTitle("高品质装备出售");
            dlg.SetTxt(BaseData.GetInst().GetTips(201318));
           
        }
    }

    /// <summary>
    /// 出售背包，点击装备图标
    /// </summary>
    public void OnSellFrameClick()
    {
        GameObject sender = UICamera.currentTouch.current;
        UIData ud = sender.transform.parent.parent.GetComponent<UIData>();

        if (ud == null)
        {
            return;
        }
        EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
        if (equipInfoWnd == null)
        {
            return;
        }

        equipInfoWnd.ShowInfo((EquipVo)ud.Data, 260, EquipInfoWnd.BtnShowType.UpGradeAndClose);
    }

    /// <summary>
    /// 确定输入的转化值
    /// </summary>
    void OnInputDialogOkBtnClick()
    {
        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        // Reads the amount the player typed. int.Parse throws on text that is not an integer.
        int count = int.Parse(wnd.GetInputText());

        // Sends the resource id of the material saved in OnComposeBtnClick, with the amount. The
        // reply arrives as event 10140 and is handled by OnTransform.
        SessionMgr.Instance().SendEquipTransform((uint)((MaterialVo)selectData).resId, (uint)count);

        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }

    void OnTransform()
    {
        // Removes the previous effect and text first, so repeated transforms do not pile up
        // instances.
        ClearParticle();

        GameObject uiRoot = Utility.GetRoot();

        //按了转化的确定按钮，加粒子 特效

        #region test
        transform_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_he_cheng_2");

        transform_particlet_text_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_he_cheng_text");

        // The effect is a child of the row captured in OnComposeBtnClick. It is scaled by 480 and
        // offset 100 units to the left, one unit forward in z. The text is placed at the centre of
        // the UI root instead. If no compose click has set the parent, the effect has no row to
        // attach to.
        transform_particle = GameTools.AddPrimaryChild(transform_particle_parent, transform_particle_prefab);
        transform_particle.transform.localScale = new Vector3(480, 480, 480);
        transform_particle.transform.localPosition = new Vector3(-100, 0f, -1f);


        transform_particle_text = GameTools.AddPrimaryChild(uiRoot, transform_particlet_text_prefab);
        transform_particle_text.transform.localPosition = new Vector3(0f, 0f, -1f);
        #endregion

    }

    /// <summary>
    /// 确认出售高品质装备
    /// </summary>
    void OnDialogOKBtnClick()
    {
        // Completes the selection that OnChooseBtnClick deferred. It uses the EquipVo and row
        // stored there, then closes the confirmation dialog.
        EquipVo eVo = (EquipVo)selectData;
        wnd.readySells[eVo.instId] = SellObject;
        GameTools.GetGameObject("SelCheckmark", SellObject).SetActive(true);
        wnd.SetSellOkBtnImg();
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
    }

    /// <summary>
    /// 出售图纸界面，确定输入数量
    /// </summary>
    void OnInputSellDialogOkBtnClick()
    {
        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        // Stores the typed count in sellCount_Pattern and sends it with the resource id of the
        // pattern in selectData. The dialog closes after the request is sent.
        sellCount_Pattern = int.Parse(wnd.GetInputText());

        PatternVo pVo = (PatternVo)selectData;

        SessionMgr.Instance().SendPaperSale((uint)pVo.resId, (uint)sellCount_Pattern);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }

    public void ScrollPanel(EquipWnd.OptType type1, EquipWnd.OptType type2)
    {
        GameObject panel1 = wnd.GetPanelByType(type1);
        GameObject panel2 = wnd.GetPanelByType(type2);

        // When the previous page has no panel, the new panel is only activated. It gets no
        // animation, no ClearList and no ShowOpt.
        if (panel1 == null)
        {
            panel2.SetActive(true);
            return;
        }
        // The option buttons stay disabled until ScrollEnd re-enables them, which blocks a second
        // switch during the animation.
        wnd.SetOptBtnState(false);
        EquipWnd.OptType[] types = {type1, type2};

        iTween.MoveTo(panel1, iTween.Hash("x", -1.5f, "time", 0.3f, "easeType", "easeOutQuad"));
        // The 0.4 s tween on this object is only a timer: iTween calls ScrollEnd by name with both
        // types about 0.1 s after the old panel's 0.3 s slide has ended.
        iTween.MoveTo(base.gameObject, iTween.Hash("x", 0f, "time", 0.4f, "oncomplete", "ScrollEnd", "oncompleteparams", types));
    }

    //为确保不覆盖另一个panel里的动画（来自base.gameObject，所以让一个先动），使用延时来切换，也可用true来让两者并发执行
    void ScrollEnd(EquipWnd.OptType[] types)
    {
        GameObject panel1 = wnd.GetPanelByType(types[0]);
        GameObject panel2 = wnd.GetPanelByType(types[1]);
        panel1.SetActive(false);
        // Resets the new panel to x = 0 before MoveFrom, so it always slides in from x = 1.5 to
        // the same resting place.
        panel2.transform.localPosition = new Vector3(0f, panel2.transform.localPosition.y, panel2.transform.localPosition.z);
        panel2.SetActive(true);
        iTween.MoveFrom(panel2, iTween.Hash("x", 1.5f, "time", 0.3f, "easeType", "easeInQuad"));
        // The target list is cleared and then refilled by ShowOpt, after the panel is already
        // visible.
        wnd.ClearList(types[1]);
        wnd.ShowOpt(types[1]);
        wnd.SetOptBtnState(true);
    }

    #region 删除转移资源
    void ClearParticle()
    {
        // Destroys the effect and text instances if they exist. The fields are not set to null,
        // but Unity's overloaded comparison makes a destroyed object compare equal to null on the
        // next call.
        if (transform_particle != null)
        {
            UnityEngine.Object.Destroy(transform_particle);
           
        }
        
        transform_particle_prefab = null;

        if (transform_particle_text != null)
        {
            UnityEngine.Object.Destroy(transform_particle_text);
        }

        transform_particlet_text_prefab = null;
    }
    #endregion

    /// <summary>
    /// 检验装备是否镶嵌了高品质宝石
    /// </summary>
    bool IsContainHighGem(EquipVo ev)
    {
        // Returns true at the first nonzero hole whose prop entry has quality above 3. For
        // example, holes with gem qualities 2 and 4 return true at the second. Null or empty hole
        // arrays and zero entries count as no high-quality gem.
        if (ev == null)
        {
            return false;
        }

        int[] holes = ev.hole;
        if (holes == null)
        {
            return false;
        }

        if (holes.Length <= 0)
        {
            return false;
        }

        for (int i = 0; i < holes.Length; i++)
        {
            if (holes[i] != 0)
            {
                IDictionary gemDic = BaseData.GetInst().GetPropData(holes[i]);
                if (gemDic != null)
                {
                    int quality = int.Parse(gemDic["quality"].ToString());
                    if (quality > 3)
                    {
                        return true;
                    }
                }

            }
        }

        return false;
    }

    /// <summary>
    /// 根据界面的编号获取实际数据用于翻页
    /// </summary>
    List<MaterialVo> GetComposeList()
    {
        int index = wnd.GetTypeIndex();

        // The compose type index is passed to MaterialMgr unchanged. Any index outside 1 to 4
        // falls back to list 1.
        switch (index)
        {
            case 1: return Manager<MaterialMgr>.GetIns().GetList(1, true);
            case 2: return Manager<MaterialMgr>.GetIns().GetList(2, true);
            case 3: return Manager<MaterialMgr>.GetIns().GetList(3, true);
            case 4: return Manager<MaterialMgr>.GetIns().GetList(4, true);
            default: return Manager<MaterialMgr>.GetIns().GetList(1, true);
        }
    }

    /// <summary>
    /// 根据界面的编号获取实际数据用于翻页
    /// </summary>
    List<PatternVo> GetForgeList()
    {
        int index = wnd.GetTypeIndex();

        // Indexes 2 and 3 are swapped when querying PatternMgr. Index 2 reads list 3 and index 3
        // reads list 2. GetEquipList below uses the same mapping.
        switch (index)
        {
            case 1: return Manager<PatternMgr>.GetIns().GetList(1, true);
            case 2: return Manager<PatternMgr>.GetIns().GetList(3, true);
            case 3: return Manager<PatternMgr>.GetIns().GetList(2, true);
            case 4: return Manager<PatternMgr>.GetIns().GetList(4, true);
            default: return Manager<PatternMgr>.GetIns().GetList(1, true);
        }
    }

    /// <summary>
    /// 根据界面编号获取数据
    /// </summary>
    List<EquipVo> GetEquipList()
    {
        int index = wnd.GetTypeIndex();

        switch (index)
        {
            case 1: return Manager<EquipMgr>.GetIns().GetList(1, true);
            case 2: return Manager<EquipMgr>.GetIns().GetList(3, true);
            case 3: return Manager<EquipMgr>.GetIns().GetList(2, true);
            case 4: return Manager<EquipMgr>.GetIns().GetList(4, true);
            default: return Manager<EquipMgr>.GetIns().GetList(1, true);
        }
    }

    /// <summary>
    /// 宝石合成 前一页
    /// </summary>
    void OnPreComposePageClick()
    {
        // Only the compose pages are given the current list; the other paging handlers let the
        // window page its own data.
        wnd.OnPreComposePage(GetComposeList());
    }

    /// <summary>
    /// 宝石合成 后一页
    /// </summary>
    void OnNextComposePageClick()
    {
        wnd.OnNextComposePage(GetComposeList());
    }

    /// <summary>
    /// 图纸打造 前一页
    /// </summary>
    void OnPreForgePageClick()
    {
        wnd.OnPreForgePage();
    }

    /// <summary>
    /// 图纸打造 后一页
    /// </summary>
    void OnNextForgePageClick()
    {
        wnd.OnNextForgePage();
    }

    /// <summary>
    /// 镶嵌 前一页
    /// </summary>
    void OnPreInlayPageClick()
    {
        wnd.OnPreInlayPage();
    }

    /// <summary>
    /// 镶嵌 后一页
    /// </summary>
    void OnNextInlayPageClick()
    {
        wnd.OnNextInlayPage();
    }

    /// <summary>
    /// 出售界面 前一页
    /// </summary>
    void OnPreSellPageClick()
    {
        wnd.OnPreSellPage();
    }

    /// <summary>
    /// 出售界面 后一页
    /// </summary>
    void OnNextSellPageClick()
    {
        wnd.OnNextSellPage();
    }

    /// <summary>
    /// 强化页面 前一页
    /// </summary>
    void OnPreUpGradePageClick()
    {
        wnd.OnPreUpGradePage();
    }

    /// <summary>
    /// 强化页面 后一页
    /// </summary>
    void OnNextUpGradePageClick()
    {
        wnd.OnNextUpGradePage();
    }

    /// <summary>
    /// 删除垃圾资源
    /// </summary>
    void DeletePropAsset(int resID)
    {
        // Resolves the prop's small icon id to its atlas, then to an asset path, and asks
        // PrefabMgr to delete that asset. Nothing is deleted when IsNoConfig is true or when no
        // path is found.
        IDictionary idc = BaseData.GetInst().GetPropData(resID);
        string sStr = idc["SmallIconId"].ToString();
        string mStr = IconBaseData.GetInst().GetAtlasName(sStr);

        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string iconPath = LoadConfigData.GetInst().GetAssetName(mStr);
            if (iconPath == null)
            {
                return;
            }
            PrefabMgr.Instance().DelAsset(iconPath, false);
        }
        
    }

    /// <summary>
    /// Releases the icon asset of each equipment in the list through DeletePropAsset. A null list
    /// does nothing. The material and pattern versions below do the same for their item types.
    /// </summary>
    void DeleteEquipAsset(List<EquipVo> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            DeletePropAsset(list[i].resId);
        }
    }

    void DeleteMaterialAsset(List<MaterialVo> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            DeletePropAsset(list[i].resId);
        }
    }

    void DeletePatternAsset(List<PatternVo> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            DeletePropAsset(list[i].resId);
        }
    }

    /// <summary>
    /// 从合成页前往社团
    /// </summary>
    void OnGoToSocietyBtnClick()
    {
        // Closes the equipment and player info windows before the society window opens.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_EQUIP);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO);

        WndMgr.Instance().ShowWnd(WndID.WND_ID_SOCIETY);
    }

    /// <summary>
    /// 从合成页前往拍卖
    /// </summary>
    void OnGoToAuctionBtnClick()
    {
        // Players below level 12 get tip 201149 and stay on this screen. From level 12 the windows
        // close, the auction window opens and an auction request is sent.
        if (PlayerInfo.GetIns().lv < 12)
        {
            GameTools.ShowTips(201149);
            return;
        }
        WndMgr.Instance().CloseWnd(WndID.WND_ID_EQUIP);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO);

        WndMgr.Instance().ShowWnd(WndID.WND_ID_AUCTION);

        SessionMgr.Instance().Auction();
    }
}
