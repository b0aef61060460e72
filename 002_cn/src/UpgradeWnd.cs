/*
 * Runs an equipment upgrade popup. SetEquip looks up the equipment's static property table by
 * resource id, fills the header, stars and property icons, then shows a preview of current versus
 * next-level values and the silver cost from EquipMgr. After an upgrade, UpGrade reloads the
 * equipment by instance id and switches to the finish panel, which compares a snapshot taken at
 * the previous display with the new values and previews the following round. The snapshot in
 * preEquipVo and the button look from SetEquipState are refreshed after each display, so the
 * finish panel's start values always come from the last display before it. Button clicks are
 * routed by handler name through GameTools.EventClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradeWnd : PopWndBase
{
    #region UI define
    //单个属性预览界面
    private GameObject objPreViewPanel;
    //装备升级结束界面
    private GameObject objFinishPanel;

    //lblLv 当前装备等级
    private UILabel lblLv;
    //lblEquipName 装备名称
    private UILabel lblEquipName;
    //sprtEquipIcon 装备图标
    private UITexture sprtEquipIcon;
    //labelEquipType 装备类型
    private UILabel labelEquipType;
    //objPro1Panel 属性1界面
    private GameObject objPro1Panel;
    //sprtPro1 属性1图标
    private UISprite sprtPro1;
    //lblPro1 属性1数值
    private UILabel lblPro1;
    //objPro2Panel 属性2界面
    private GameObject objPro2Panel;
    //sprtPro2 属性2图标
    private UISprite sprtPro2;
    //lblPro2 属性2数值
    private UILabel lblPro2;
    //arrStar 星星
    private GameObject[] arrStar;
    /// <summary>
    /// 升级后属性 当前预览界面
    /// </summary>
    //objPreViewPro1Panel 属性1界面 预览
    private GameObject objPreViewPro1Panel;
    //sprtPreViewPro1 属性1图标
    private UISprite sprtPreViewPro1;
    //lblPreViewStartPro1 属性1开始值
    private UILabel lblPreViewStartPro1;
    //lblPreViewEndPro1 属性1上线值
    private UILabel lblPreViewEndPro1;
    //objPreViewPro2Panel 属性2界面 预览
    private GameObject objPreViewPro2Panel;
    //sprtPreViewPro2 属性2图标
    private UISprite sprtPreViewPro2;
    //lblPreViewStartPro2 属性2开始值
    private UILabel lblPreViewStartPro2;
    //lblPreViewEndPro2 属性2上线值
    private UILabel lblPreViewEndPro2;
    //lblPreViewStartLv 装备当前等级
    private UILabel lblPreViewStartLv;
    //lblPreViewEndLv 装备培养下一个等级
    private UILabel lblPreViewEndLv;
    //lblPreViewSilver 培养消耗的银两数量
    private UILabel lblPreViewSilver;
    /// <summary>
    /// 升级后属性 当前结果
    /// </summary>
    //objResultPro1Panel 属性1界面 结果
    private GameObject objResultPro1Panel;
    //sprtResultPro1 属性1图标
    private UISprite sprtResultPro1;
    //lblResultStartPro1 属性1开始值
    private UILabel lblResultStartPro1;
    //lblResultEndPro1 属性1上线值
    private UILabel lblResultEndPro1;
    //objResultPro2Panel 属性2界面 结果
    private GameObject objResultPro2Panel;
    //sprtResultPro2 属性2图标
    private UISprite sprtResultPro2;
    //lblResultStartPro2 属性2开始值
    private UILabel lblResultStartPro2;
    //lblResultEndPro2 属性2上线值
    private UILabel lblResultEndPro2;
    //lblResultStartLv 装备当前等级
    private UILabel lblResultStartLv;
    //lblResultEndLv 装备培养下一个等级
    private UILabel lblResultEndLv;
    /// <summary>
    /// 升级后属性 下轮预览
    /// </summary>
    //objReViewPro1Panel 属性1界面 结果
    private GameObject objReViewPro1Panel;
    //sprtReViewPro1 属性1图标
    private UISprite sprtReViewPro1;
    //lblReViewStartPro1 属性1开始值
    private UILabel lblReViewStartPro1;
    //lblReViewEndPro1 属性1上线值
    private UILabel lblReViewEndPro1;
    //objReViewPro2Panel 属性2界面 结果
    private GameObject objReViewPro2Panel;
    //sprtReViewPro2 属性2图标
    private UISprite sprtReViewPro2;
    //lblReViewStartPro2 属性2开始值
    private UILabel lblReViewStartPro2;
    //lblReViewEndPro2 属性2上线值
    private UILabel lblReViewEndPro2;
    //lblReViewStartLv 装备当前等级
    private UILabel lblReViewStartLv;
    //lblReViewEndLv 装备培养下一个等级
    private UILabel lblReViewEndLv;
    //lblReViewSilver 培养消耗的银两数量
    private UILabel lblReViewSilver;
    /// <summary>
    /// 装备升级按钮
    /// </summary>
    public UIImageButton btnUpGrade;
    /// <summary>
    /// Second upgrade button; every branch of SetEquipState gives it the same sprite set as
    /// btnUpGrade.
    /// </summary>
    public UIImageButton btnAutomaticUpGrade;
    #endregion

    #region member variables

    /// <summary>
    /// 装备Vo对象
    /// </summary>
    private EquipVo equipVo = null;
    /// <summary>
    /// 装备属性数据
    /// </summary>
    private IDictionary jsdPropData = null;
    /// <summary>
    /// 备份装备数据
    /// </summary>
    private EquipVo preEquipVo = null;

    /// <summary>
    /// Last result of EquipMgr.CanUpGrade for the shown equipment, set only by SetEquipState and
    /// read back through GetEquipState; None until the first equipment is displayed.
    /// </summary>
    private EquipMgr.EquipState equipState = EquipMgr.EquipState.None;
    /// <summary>
    /// Frame behind the equipment icon, tinted by quality in ShowEquipInfor; a null check there
    /// skips the tint if the object is not found.
    /// </summary>
    private UISprite bgSprite;
    #endregion

    #region constructor

    /// <summary>
    /// Nothing is set up here; every widget field stays null until InitEvent runs against
    /// wndObject.
    /// </summary>
    public UpgradeWnd()
    { }

    #endregion

    #region override methods

    /// <summary>
    /// Binds the three buttons, then caches every widget reference by child name. The other methods
    /// use these fields without null checks (bgSprite aside), so they depend on this having run
    /// first.
    /// </summary>
    public override void InitEvent()
    {
        // EventClick takes the child object name and the handler method name as strings, so
        // renaming either one in the prefab or the handler breaks the binding.
        GameTools.EventClick("UpGrade_Btn_Exit", wndObject, "OnQuitBtnClick");
        GameTools.EventClick("UpGrade_Btn_UpGrade", wndObject, "OnUpgradeBtnClick");
        GameTools.EventClick("UpGrade_Btn_AutomaticUpGrade", wndObject, "OnAutomaticUpGradeBtnClick");

        //初始化游戏界面
        objPreViewPanel = GameTools.GetGameObject("UpGrade_Obj_PreViewPanel", wndObject);
        objFinishPanel = GameTools.GetGameObject("UpGrade_Obj_FinishPanel", wndObject);
        bgSprite = GameTools.GetComponent<UISprite>("UpGrade_Sprt_EquipFrame_2", wndObject);
        lblLv = GameTools.GetComponent<UILabel>("UpGrade_Lbl_Lv", wndObject);
        lblEquipName = GameTools.GetComponent<UILabel>("UpGrade_Lbl_Name", wndObject);
        sprtEquipIcon = GameTools.GetComponent<UITexture>("UpGrade_Sprt_EquipLGIcon", wndObject);
        labelEquipType = GameTools.GetComponent<UILabel>("Upgrade_EquipType_Background_Label", wndObject);
        objPro1Panel = GameTools.GetGameObject("UpGrade_Obj_Pro1Panel", wndObject);
        sprtPro1 = GameTools.GetComponent<UISprite>("UpGrade_Sprt_PropertySM1", wndObject);
        lblPro1 = GameTools.GetComponent<UILabel>("UpGrade_Lbl_Property1", wndObject);

        objPro2Panel = GameTools.GetGameObject("UpGrade_Obj_Pro2Panel", wndObject);
        sprtPro2 = GameTools.GetComponent<UISprite>("UpGrade_Sprt_PropertySM2", wndObject);
        lblPro2 = GameTools.GetComponent<UILabel>("UpGrade_Lbl_Property2", wndObject);

        // These buttons were already bound by name above; the components are cached here so
        // SetEquipState can swap their sprites.
        btnUpGrade = GameTools.GetComponent<UIImageButton>("UpGrade_Btn_UpGrade", wndObject);
        btnAutomaticUpGrade = GameTools.GetComponent<UIImageButton>("UpGrade_Btn_AutomaticUpGrade", wndObject);

        // Five star objects named UpGrade_Sprt_Star1 to UpGrade_Sprt_Star5; UpdateEquipInfor shows
        // the first quality-count of them.
        arrStar = new GameObject[5];
        for (int i = 0; i < arrStar.Length; i++)
        {
            arrStar[i] = GameTools.GetGameObject("UpGrade_Sprt_Star" + (i + 1), wndObject);
        }

        //初始化预览界面
        objPreViewPro1Panel = GameTools.GetGameObject("UpGrade_PreView_Obj_Pro1Panel", wndObject);
        sprtPreViewPro1 = GameTools.GetComponent<UISprite>("UpGrade_PreView_Spr_Pro1", wndObject);
        lblPreViewStartPro1 = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_StartPro1", wndObject);
        lblPreViewEndPro1 = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_EndPro1", wndObject);
        objPreViewPro2Panel = GameTools.GetGameObject("UpGrade_PreView_Obj_Pro2Panel", wndObject);
        sprtPreViewPro2 = GameTools.GetComponent<UISprite>("UpGrade_PreView_Spr_Pro2", wndObject);
        lblPreViewStartPro2 = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_StartPro2", wndObject);
        lblPreViewEndPro2 = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_EndPro2", wndObject);
        lblPreViewStartLv = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_StartLv", wndObject);
        lblPreViewEndLv = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_EndLv", wndObject);
        lblPreViewSilver = GameTools.GetComponent<UILabel>("UpGrade_PreView_Lbl_Silver", wndObject);

        //初始化结果界面
        objResultPro1Panel = GameTools.GetGameObject("UpGrade_Result_Obj_Pro1Panel", wndObject);
        sprtResultPro1 = GameTools.GetComponent<UISprite>("UpGrade_Result_Sprt_Pro1", wndObject);
        lblResultStartPro1 = GameTools.GetComponent<UILabel>("UpGrade_Result_Lbl_StartPro1", wndObject);
        lblResultEndPro1 = GameTools.GetComponent<UILabel>("UpGrade_Result_Lbl_EndPro1", wndObject);
        objResultPro2Panel = GameTools.GetGameObject("UpGrade_Result_Obj_Pro2Panel", wndObject);
        sprtResultPro2 = GameTools.GetComponent<UISprite>("UpGrade_Result_Sprt_Pro2", wndObject);
        lblResultStartPro2 = GameTools.GetComponent<UILabel>("UpGrade_Result_Lbl_StartPro2", wndObject);
        lblResultEndPro2 = GameTools.GetComponent<UILabel>("UpGrade_Result_Lbl_EndPro2", wndObject);
        lblResultStartLv = GameTools.GetComponent<UILabel>("UpGrade_Result_Lbl_StartLv", wndObject);
        lblResultEndLv = GameTools.GetComponent<UILabel>("UpGrade_Result_Lbl_EndLv", wndObject);

        //初始化预览界面
        objReViewPro1Panel = GameTools.GetGameObject("UpGrade_RePreView_Obj_Pro1Panel", wndObject);
        sprtReViewPro1 = GameTools.GetComponent<UISprite>("UpGrade_RePreView_Spr_Pro1", wndObject);
        lblReViewStartPro1 = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_StartPro1", wndObject);
        lblReViewEndPro1 = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_EndPro1", wndObject);
        objReViewPro2Panel = GameTools.GetGameObject("UpGrade_RePreView_Obj_Pro2Panel", wndObject);
        sprtReViewPro2 = GameTools.GetComponent<UISprite>("UpGrade_RePreView_Spr_Pro2", wndObject);
        lblReViewStartPro2 = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_StartPro2", wndObject);
        lblReViewEndPro2 = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_EndPro2", wndObject);
        lblReViewStartLv = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_StartLv", wndObject);
        lblReViewEndLv = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_EndLv", wndObject);
        lblReViewSilver = GameTools.GetComponent<UILabel>("UpGrade_RePreView_Lbl_Silver", wndObject);
    }

    #endregion

    #region public methods

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        // Hands the whole window object to the base Show overload.
        Show(wndObject);
    }
    /// <summary>
    /// If the formation window 320 is open, or the training window 430 exists, window 145 is closed
    /// and that window's top image is shown again. When both apply, CloseWnd(WndID.WND_ID_PLAYERINFO) runs twice.
    /// </summary>
    public override void Close()
    {
		// The base delayed close is started before the other windows are checked and restored.
		base.delayClose ();
        LineUpWnd wnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        TrainingWnd twnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        if (wnd != null && wnd.IsShow)
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO);
            wnd.ShowFollImgTop();
        }
        if (twnd != null)
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO);
            twnd.ShowFollImgTop();
        }
    }

    /// <summary>
    /// 设置装备
    /// </summary>
    public void SetEquip(EquipVo e)
    {
        // A null argument is accepted: equipVo is cleared, jsdPropData keeps the previous table,
        // ShowEquipInfor returns at once and ShowPreViewPanelInfo still switches to the preview
        // panel before returning.
        equipVo = e;
        if (equipVo != null)
        {
            // Every table field read later (name, quality, Property1, Property2, Property1using,
            // Property2using) goes through ToString and int.Parse where numeric, so a missing key
            // or non-numeric value throws there.
            jsdPropData = BaseData.GetInst().GetPropData(equipVo.resId);
        }
        // Order matters: ShowEquipInfor takes the snapshot and sets the button state, then
        // ShowPreViewPanelInfo switches panels and fills the preview.
        ShowEquipInfor();
        ShowPreViewPanelInfo();
    }
    public EquipVo GetEquip()
    {
        return equipVo;
    }

    /// <summary>
    /// 显示装备信息
    /// </summary>
    private void ShowEquipInfor()
    {
        if (equipVo == null)
        {
            return;
        }
        // Name and quality come from the static table, not from equipVo.
        string _equipName = jsdPropData["name"].ToString();
        int _quality = int.Parse(jsdPropData["quality"].ToString());

        lblEquipName.text = _equipName;
        GameTools.SetEquipLGSprite(sprtEquipIcon, equipVo.resId, 1);
        GameTools.SetEquipmentTypeLabel(labelEquipType, equipVo.resId);

        // Quality picks the frame color through GameTools.GetColor.
        if (bgSprite != null) bgSprite.color = GameTools.GetColor(_quality);

        // Property1 holds a property id; zero means the equipment has no first property, so its
        // slot is hidden in all four places (header, preview, result, next preview), otherwise
        // each of the four gets the same icon.
        if (int.Parse(jsdPropData["Property1"].ToString()) != 0)
        {
            NGUITools.SetActive(objPro1Panel, true);
            NGUITools.SetActive(objPreViewPro1Panel, true);
            NGUITools.SetActive(objResultPro1Panel, true);
            NGUITools.SetActive(objReViewPro1Panel, true);
            int _property = int.Parse(jsdPropData["Property1"].ToString());
            GameTools.SetEquipProSprite(sprtPro1, _property);
            GameTools.SetEquipProSprite(sprtPreViewPro1, _property);
            GameTools.SetEquipProSprite(sprtResultPro1, _property);
            GameTools.SetEquipProSprite(sprtReViewPro1, _property);
        }
        else
        {
            NGUITools.SetActive(objPro1Panel, false);
            NGUITools.SetActive(objPreViewPro1Panel, false);
            NGUITools.SetActive(objResultPro1Panel, false);
            NGUITools.SetActive(objReViewPro1Panel, false);
        }
        // Same rule for the second property, applied to the four Pro2 slots.
        if (int.Parse(jsdPropData["Property2"].ToString()) != 0)
        {
            NGUITools.SetActive(objPro2Panel, true);
            NGUITools.SetActive(objPreViewPro2Panel, true);
            NGUITools.SetActive(objResultPro2Panel, true);
            NGUITools.SetActive(objReViewPro2Panel, true);
            int _property = int.Parse(jsdPropData["Property2"].ToString());
            GameTools.SetEquipProSprite(sprtPro2, _property);
            GameTools.SetEquipProSprite(sprtPreViewPro2, _property);
            GameTools.SetEquipProSprite(sprtResultPro2, _property);
            GameTools.SetEquipProSprite(sprtReViewPro2, _property);
        }
        else
        {
            NGUITools.SetActive(objPro2Panel, false);
            NGUITools.SetActive(objPreViewPro2Panel, false);
            NGUITools.SetActive(objResultPro2Panel, false);
            NGUITools.SetActive(objReViewPro2Panel, false);
        }
        // Refreshes level, values and stars, then snapshots the current values so a later finish
        // panel can show before and after, then restyles the buttons.
        UpdateEquipInfor();
        CopyEquipVo(equipVo);
        SetEquipState();
    }
    public void UpdateEquipInfor()
    {
        if (equipVo == null)
        {
            return;
        }
        // Level and both property values come from the equipment object; the star count comes from
        // the table's quality.
        lblLv.text = equipVo.lv.ToString();
        lblPro1.text = equipVo.propertyValue1.ToString();
        lblPro2.text = equipVo.propertyValue2.ToString();
        // With quality 3, stars 1 to 3 are shown and 4 and 5 hidden; with quality 0 all five are
        // hidden; above 5 the first loop stops at the array end and all five are shown.
        int _quality = int.Parse(jsdPropData["quality"].ToString());
        for (int i = 0; i < _quality && i < arrStar.Length; i++)
        {
            arrStar[i].SetActive(true);
        }
        for (int i = _quality; i < arrStar.Length; i++)
        {
            arrStar[i].SetActive(false);
        }
    }

    /// <summary>
    /// Panels are switched before the null check, so the finish panel is shown even when there is
    /// no equipment.
    /// </summary>
    public void ShowFinishPanelInfo()
    {
        NGUITools.SetActive(objFinishPanel, true);
        NGUITools.SetActive(objPreViewPanel, false);
        if (equipVo == null)
        {
            GDebug.Log5("equipVo is null");
            return;
        }
        // Start values come from preEquipVo, the snapshot from the last display, and end values
        // from the reloaded equipVo; with snapshot level 4 and reloaded level 5 this shows 4 and
        // 5.
        lblResultStartPro1.text = preEquipVo.propertyValue1.ToString();
        lblResultEndPro1.text = equipVo.propertyValue1.ToString();
        lblResultStartPro2.text = preEquipVo.propertyValue2.ToString();
        lblResultEndPro2.text = equipVo.propertyValue2.ToString();
        lblResultStartLv.text = preEquipVo.lv.ToString();
        lblResultEndLv.text = equipVo.lv.ToString();

        // Next round: current value plus the table's per-level increment, level plus one; a value
        // of 120 with Property1using 15 shows 120 and 135.
        lblReViewStartPro1.text = equipVo.propertyValue1.ToString();
        lblReViewEndPro1.text = (equipVo.propertyValue1 + int.Parse(jsdPropData["Property1using"].ToString())).ToString();
        lblReViewStartPro2.text = equipVo.propertyValue2.ToString();
        lblReViewEndPro2.text = (equipVo.propertyValue2 + int.Parse(jsdPropData["Property2using"].ToString())).ToString();
        lblReViewStartLv.text = equipVo.lv.ToString();
        lblReViewEndLv.text = (equipVo.lv + 1).ToString();
        // Silver cost is computed by EquipMgr from the current equipment.
        lblReViewSilver.text = Manager<EquipMgr>.GetIns().GetPreviewMoney(equipVo).ToString();

        // A fresh snapshot so the next upgrade compares against these values, and the button look
        // is recomputed for the new level.
        CopyEquipVo(equipVo);
        SetEquipState();
    }
    /// <summary>
    /// Fills the preview panel the same way as the next-round preview, but takes no snapshot and
    /// leaves the buttons as they are.
    /// </summary>
    public void ShowPreViewPanelInfo()
    {
        NGUITools.SetActive(objFinishPanel, false);
        NGUITools.SetActive(objPreViewPanel, true);
        if (equipVo == null)
        {
            return;
        }
        lblPreViewStartPro1.text = equipVo.propertyValue1.ToString();
        lblPreViewEndPro1.text = (equipVo.propertyValue1 + int.Parse(jsdPropData["Property1using"].ToString())).ToString();
        lblPreViewStartPro2.text = equipVo.propertyValue2.ToString();
        lblPreViewEndPro2.text = (equipVo.propertyValue2 + int.Parse(jsdPropData["Property2using"].ToString())).ToString();
        lblPreViewStartLv.text = equipVo.lv.ToString();
        lblPreViewEndLv.text = (equipVo.lv + 1).ToString();
        lblPreViewSilver.text = Manager<EquipMgr>.GetIns().GetPreviewMoney(equipVo).ToString();
    }

    /// <summary>
    /// The equipment is reloaded from EquipMgr by instance id, so the finish panel shows whatever
    /// the manager holds for that id; jsdPropData is not reloaded, so the table from the last
    /// SetEquip is reused.
    /// </summary>
    public void UpGrade(int insID)
    {
        equipVo = Manager<EquipMgr>.GetIns().GetEquip(insID);
        UpdateEquipInfor();
        ShowFinishPanelInfo();
    }

    /// <summary>
    /// 设置装备状态
    /// </summary>
    /// <returns></returns>
    private void SetEquipState()
    {
        // CanNotUpGrade, MaxLever and SilverLack all give both buttons the Follower98 sprite set;
        // any other state, None included, gives Follower88. Only the look changes here; callers
        // read the state through GetEquipState.
        equipState = Manager<EquipMgr>.GetIns().CanUpGrade(equipVo);
        if (equipState == EquipMgr.EquipState.CanNotUpGrade)
        {
            GameTools.SetImgBtn(btnUpGrade, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
            GameTools.SetImgBtn(btnAutomaticUpGrade, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
        }
        else if (equipState == EquipMgr.EquipState.MaxLever)
        {
            GameTools.SetImgBtn(btnUpGrade, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
            GameTools.SetImgBtn(btnAutomaticUpGrade, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
        }
        else if (equipState == EquipMgr.EquipState.SilverLack)
        {
            GameTools.SetImgBtn(btnUpGrade, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
            GameTools.SetImgBtn(btnAutomaticUpGrade, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
        }
        else
        {
            GameTools.SetImgBtn(btnUpGrade, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
            GameTools.SetImgBtn(btnAutomaticUpGrade, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
        }
    }

    /// <summary>
    /// Returns the cached state without asking EquipMgr again.
    /// </summary>
    public EquipMgr.EquipState GetEquipState()
    {
        return equipState;
    }

    /// <summary>
    /// Copies field by field into a new object, so the snapshot is never the same instance as
    /// equipVo; ev must not be null, and both callers check equipVo before reaching here.
    /// </summary>
    private void CopyEquipVo(EquipVo ev)
    {
        preEquipVo = new EquipVo();
        preEquipVo.instId = ev.instId;
        preEquipVo.resId = ev.resId;
        preEquipVo.lv = ev.lv;
        preEquipVo.propertyValue1 = ev.propertyValue1;
        preEquipVo.propertyValue2 = ev.propertyValue2;
        preEquipVo.price = ev.price;
        preEquipVo.followerId = ev.followerId;
        preEquipVo.hole = ev.hole;
        preEquipVo.owner = ev.owner;
        preEquipVo.type = ev.type;
    }
    #endregion
}
