/*
 * Runs a pop-up window where the player picks a target follower (follVo), a follower to discard
 * (looseFollVo) and a pill item, previews the experience and level the target would reach, and
 * then shows a side-by-side result. Show resets the panels, SetFoll and SetLooseFoll fill the two
 * follower slots, and SetMedicine computes the preview from all three selections. GetFollState
 * decides whether the Transfer button gets its normal or its disabled sprite. Transfer shows the
 * result panel, comparing the preFollVo snapshot with follVo, then clears the pill and the
 * discarded follower and takes a new snapshot for the next round.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 宠物转换界面
/// </summary>
public class TransferWnd : PopWndBase
{
    /// <summary>
    /// Pill choice for the preview. None means either nothing was chosen or the chosen item is not
    /// in the package; GetMedicine returns null for it.
    /// </summary>
    public enum MedicineType
    {
        Common,//普通丹药
        Special,//特殊丹药
		None
    }
    /// <summary>
    /// Result of GetFollState, whose checks run in declaration order, so the first failing
    /// condition wins. Only CanTransfer gives the Transfer button its normal sprite.
    /// </summary>
    public enum FollState
    {
        CanTransfer,//可以转换
        LooseFollLack,//丢弃宠物不足
        DanLack,//丹药不足
		LeverLimit,//转换等级大于玩家等级+10
        None,
    }

    private GameObject objMedicinePanel;//选择界面
    private GameObject objBasicPanel;//基本界面
    private GameObject objPreViewPanel;//预览界面
    private GameObject objResultPanel;//结果界面
    private GameObject objAddBtnPanel;//添加宠物列表
    private GameObject objLooseFollPanel;//丢弃宠物面板
    private GameObject objFollLvPanel;//转换后的宠物等级
    private GameObject objLooseLvPanel;//丢弃的宠物等级
    private GameObject danPanel;//丹药面板
    private GameObject danAddPanel;//丹药添加面板 
    private UILabel lblFollLv;//等级lbl

    private UIImageButton btnTransfer;//合并按钮

    /// <summary>
    /// Pill shown in the preview. SetMedicine sets it to the requested type only when GetMedicine
    /// finds that item, otherwise to None, and GetSelectMedicine reads it back through GetMedicine.
    /// </summary>
    private MedicineType medicineType = MedicineType.None;
    private FollowerVo follVo;
    private FollowerVo looseFollVo;
    /// <summary>
    /// Independent copy of follVo's values made by ResetPreFollVo, so ShowResultPanel can display
    /// them next to follVo's current fields.
    /// </summary>
    private FollowerVo preFollVo;

    /// <summary>
    /// Atlas and sprite names passed to GameTools.SetImgBtn by SetTransferBtn(bool).
    /// </summary>
    private string btnTransferAtlasName = "BXJG_AtlasFollowerFormation";
    private string btnTransferNormalName = "Follower88";
    private string btnTransferDisabledName = "Follower98";
    private GameObject transfer_panel;
    private GameObject transfer_choose_danpanel_mask;

    public TransferWnd()
    {

    }
    /// <summary>
    /// Init runs first so the cached panel fields exist before any handler can fire. Handlers are
    /// bound by method-name string, and the add button and the discarded-follower button both route
    /// to OnAddBtnClick.
    /// </summary>
    public override void InitEvent()
    {
        Init();
        //退出
        GameTools.EventClick("Transfer_Btn_Exit", wndObject, "OnExitBtnClick");
        //转换
        GameTools.EventClick("Transfer_Btn_Transfer", wndObject, "OnTransferBtnClick");
        //加号按钮
        GameTools.EventClick("Transfer_Obj_AddBtn", wndObject, "OnAddBtnClick");
        //丢弃宠物Hight
        GameTools.EventClick("Transfer_Btn_HightLooseFoll", wndObject, "OnAddBtnClick");
        //丹药使用界面关闭按钮
        GameTools.EventClick("Transfer_Btn_Close", wndObject, "OnMedicinePanelCloseBtnClick");
        //普通丹药使用按钮
        GameTools.EventClick("Transfer_Btn_CommonDanUse", wndObject, "OnCommonMediUseBtnClick");
        //特殊丹药使用按钮
        GameTools.EventClick("Transfer_Btn_SpecialDanUse", wndObject, "OnSpecialMediUseBtnClick");
        //选择宠物按钮
        GameTools.EventClick("Transfer_Btn_HightFoll", wndObject, "OnFollBtnClick");
    }
    /// <summary>
    /// Order matters: ShowPreViewPanel hides the result panel and picks a default pill, then
    /// SetLooseFoll(null) empties the discarded slot for a fresh start.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("transfer_panel", wndObject));
        HideMedicineListPanel();
        ShowPreViewPanel();
        HideResultPanel();
        //重置丢弃宠物
        SetLooseFoll(null);
    }
    public override void Toggle()
    {
        base.Toggle();
    }
    /// <summary>
    /// Besides the delayed close, if the lineup window exists and is showing, the player info
    /// window is closed and the lineup window redraws its top follower images.
    /// </summary>
    public override void Close()
    {
        base.delayClose();

        LineUpWnd lineUpWnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        if (lineUpWnd != null)
        {
            if (lineUpWnd.IsShow)
            {
                WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO);
                lineUpWnd.ShowFollImgTop();
            }
        }
    }
    /// <summary>
    /// Caches the panels toggled repeatedly; most other widgets are looked up by name each time
    /// they are used.
    /// </summary>
    private void Init()
    {
        objMedicinePanel = GameTools.GetGameObject("Transfer_Obj_ChooseDanPanel", wndObject);
        objBasicPanel = GameTools.GetGameObject("Transfer_Obj_BasicPanel", wndObject);
        objPreViewPanel = GameTools.GetGameObject("Transfer_Obj_PreViewPanel", wndObject);
        objResultPanel = GameTools.GetGameObject("Transfer_Obj_ResultPanel", wndObject);
        lblFollLv = GameTools.GetComponent<UILabel>("Transfer_Lbl_Lv", wndObject);

        objAddBtnPanel = GameTools.GetGameObject("Transfer_Obj_AddBtnPanel", wndObject);
        objLooseFollPanel = GameTools.GetGameObject("Transfer_Obj_LooserFollPanel", wndObject);
        objFollLvPanel = GameTools.GetGameObject("Transfer_Obj_LvPanel", wndObject);
        objLooseLvPanel = GameTools.GetGameObject("Transfer_Obj_LooseFollLvPanel", wndObject);

        btnTransfer = GameTools.GetComponent<UIImageButton>("Transfer_Btn_Transfer", wndObject);

        danPanel = GameTools.GetGameObject("Transfer_Obj_DanSM", wndObject);
        danAddPanel = GameTools.GetGameObject("Transfer_Obj_AddDanBtnPanel", wndObject);
        transfer_choose_danpanel_mask = GameTools.GetGameObject("transfer_choose_danpanel_mask", wndObject);
    }
    //设置合并按钮状态
    private void SetTransferBtn(bool isActive)
    {
        // Both branches pass the same final argument, so the two states differ only in the sprite
        // name used for all four button images.
        if (isActive)
        {
            GameTools.SetImgBtn(btnTransfer, btnTransferAtlasName, btnTransferNormalName, btnTransferNormalName, btnTransferNormalName, btnTransferNormalName, true);
        }
        else
        {
            GameTools.SetImgBtn(btnTransfer, btnTransferAtlasName, btnTransferDisabledName, btnTransferDisabledName, btnTransferDisabledName, btnTransferDisabledName, true);
        }
    }
    /// <summary>
    /// Any state other than CanTransfer, including a missing discarded follower or pill, gives the
    /// disabled sprite. Called at the end of SetMedicine and SetFoll.
    /// </summary>
    private void SetTransferBtn()
    {
        FollState state = GetFollState();
        if (state == FollState.CanTransfer)
        {
            SetTransferBtn(true);
        }
        else
        {
            SetTransferBtn(false);
        }
    }

    #region 预览丹药
    /// <summary>
    /// Hides the result panel first so the preview and result panels are never both active, then
    /// re-registers the two pill buttons and chooses a default pill.
    /// </summary>
    public void ShowPreViewPanel()
    {
        HideResultPanel();

        if (!NGUITools.GetActive(objPreViewPanel))
        {
            NGUITools.SetActive(objPreViewPanel, true);
        }
        //预览时预览者选择按钮及加号按钮事件
        GameTools.EventClick("Transfer_Btn_DamHight", wndObject, "OnMedicineBtnClick");
        GameTools.EventClick("Transfer_Obj_AddDanBtn", wndObject, "OnMedicineBtnClick");
        //默认是否需要选择丹药
        SetDefaultMedecine();

        return;
    }
    //默认丹药设置
    public void SetDefaultMedecine()
    {
        //默认特殊丹药设置
        PackageVo pkSpecialVo = GetMedicine(MedicineType.Special);
        if (pkSpecialVo != null)
        {
            SetMedicine(MedicineType.Special);
        }
        else
        {
            //默认普通丹药设置
            PackageVo pkCommonVo = GetMedicine(MedicineType.Common);
            if (pkCommonVo != null)
            {
                SetMedicine(MedicineType.Common);
            }
            else
            {
                SetMedicine(MedicineType.None);
            }
        }
    }

    //获取使用丹药
    public PackageVo GetMedicine(MedicineType ty)
    {
        if (ty == MedicineType.Common)
        {
            return Manager<PackageMgr>.GetIns().GetSingleProps(71902);
        }
        else if (ty == MedicineType.Special)
        {
            return Manager<PackageMgr>.GetIns().GetSingleProps(71903);
        }
        else
        {
            return null;
        }
    }

    //设置丹药
    public void SetMedicine(MedicineType ty)
    {
        //使用丹药界面
        UISprite formatSprite = GameTools.GetComponent<UISprite>("Transfer_Sprt_DamFrame", wndObject);
        UIImageButton addBtn = GameTools.GetComponent<UIImageButton>("Transfer_Btn_DamHight", wndObject);
        UISprite medSprite = GameTools.GetComponent<UISprite>("Transfer_Sprt_DamImg", wndObject);
        UILabel medNameLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_DanName", wndObject);
        UILabel contriTitleLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_ContriTitle", wndObject);
        UILabel lvTitleLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_LvTitle", wndObject);

        //转换后经验的区域
        UILabel lblStartLv = GameTools.GetComponent<UILabel>("Transfer_Lbl_StartLv", wndObject);
        UILabel lblEndLv = GameTools.GetComponent<UILabel>("Transfer_Lbl_EndLv", wndObject);

        //转换预览区域
        GameObject objTransferContri = GameTools.GetGameObject("Transfer_Obj_PreViewContri", wndObject);
        GameObject objTransferLv = GameTools.GetGameObject("Transfer_Obj_PreViewLv", wndObject);

        // A missing item, including ty None, resets the pill area to an empty quality-1 slot and
        // hides both preview rows, whatever followers are selected.
        PackageVo pkVo = GetMedicine(ty);
        if (pkVo == null)//没有丹药
        {
            medicineType = MedicineType.None;

            //丹药使用区重置处理
            NGUITools.SetActive(danPanel, false);
            NGUITools.SetActive(danAddPanel, true);
            GameTools.SetQualityBtnSprite(addBtn, 1);
            GameTools.SetQualitySprite(formatSprite, 1, 1.0f);
            medSprite.atlas = null;
            medNameLbl.text = string.Empty;
            NGUITools.SetActive(objTransferContri, false);
            NGUITools.SetActive(objTransferLv, false);
        }
        else
        {
            //丹药使用区设置
            medicineType = ty;
            NGUITools.SetActive(danPanel, true);
            NGUITools.SetActive(danAddPanel, false);
            // The item's quality comes from prop data as a string and is parsed to an int for the
            // button and frame sprites.
            IDictionary dicProp = BaseData.GetInst().GetPropData(pkVo.resId);
            GameTools.SetQualityBtnSprite(addBtn, int.Parse(dicProp["quality"].ToString()));
            GameTools.SetQualitySprite(formatSprite, int.Parse(dicProp["quality"].ToString()), 1.0f);
            GameTools.SetMaterialSMSprite(medSprite, pkVo.resId);
            medNameLbl.text = dicProp["name"].ToString();

            //转换区域设置
            if (looseFollVo == null)
            {
                // Without a discarded follower there is nothing to contribute, so the exp and
                // level rows stay hidden even though a pill is shown.
                NGUITools.SetActive(objTransferContri, false);
                NGUITools.SetActive(objTransferLv, false);
            }
            else
            {
                // Exp comes from FollowerMgr.GetTransferExp using the discarded follower and the
                // pill id, and the level projection starts from follVo's current level. The
                // contributor name is read back from the label SetLooseFoll filled rather than
                // from data.
                NGUITools.SetActive(objTransferContri, true);
                NGUITools.SetActive(objTransferLv, true);
                //转换宠物经验获取
                double mixExp = Manager<FollowerMgr>.GetIns().GetTransferExp(looseFollVo, pkVo.resId);
                //源宠物数据
                IDictionary dicFoll = BaseData.GetInst().GetMixData(follVo.resId);
                //丢弃的宠物
                UILabel lblLooseFollName = GameTools.GetComponent<UILabel>("Transfer_Lbl_LooseFollName", wndObject);

                //设置Exp显示区域
                contriTitleLbl.text = lblLooseFollName.text + "贡献[FE9500]EXP[-]" + GameTools.FormatDigitText((int)mixExp);
                lvTitleLbl.text = dicFoll["name"].ToString();
                lblStartLv.text = follVo.lv.ToString();
                //转换后等级计算
                int endLv = Manager<FollowerMgr>.GetIns().GetTransferLv(follVo, (int)mixExp);
                // Caps the shown level at the player's level plus 10. For example, with player
                // level 30, a computed 45 is shown as 40, while 38 stays 38. This matches the cap
                // checked in GetFollState.
                endLv = endLv >= (PlayerInfo.GetIns().lv + 10) ? (PlayerInfo.GetIns().lv + 10) : endLv;
                lblEndLv.text = endLv.ToString();
            }
        }
        //改变Transfer按钮状态
        SetTransferBtn();
    }
    #endregion
    #region 丹药列表
    /// <summary>
    /// The y position is reset to 0, keeping x and z, before the bottom-in animation helper runs,
    /// so each opening begins from the same vertical position. The card contents are refreshed on
    /// every open.
    /// </summary>
    public void ShowMedicineListPanel()
    {

        NGUITools.SetActive(objMedicinePanel, true);
        NGUITools.SetActive(transfer_choose_danpanel_mask, true);
        objMedicinePanel.transform.localPosition = new Vector3(objMedicinePanel.transform.localPosition.x,
            0,
            objMedicinePanel.transform.localPosition.z);
        PopWndHelper.WndShowAnimation_BottomIn(objMedicinePanel,transfer_choose_danpanel_mask);
        ResetMedicine();
    }
    /// <summary>
    /// Fills both pill cards fully from prop data (frame, icon, name, description). A held item
    /// shows its count and the use label; a missing one shows 0 and the buy label. Card fields are
    /// looked up by fixed ids, not through GetMedicine's result.
    /// </summary>
    public void ResetMedicine()
    {
        PackageVo commonDanVo = GetMedicine(TransferWnd.MedicineType.Common);
        PackageVo spDanVo = GetMedicine(TransferWnd.MedicineType.Special);
        //特殊丹药
        UISprite spDanFormat = GameTools.GetComponent<UISprite>("Transfer_Sprt_SpecialDanFrame", wndObject);
        UISprite spDanSprite = GameTools.GetComponent<UISprite>("Transfer_Sprt_SpecialDanImg", wndObject);
        UILabel spDanNameLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_SpecialDanName", wndObject);
        UILabel spDanNumLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_SpecialDanNum", wndObject);
        UILabel spDanDesLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_SpecialDanInfor", wndObject);
        UILabel spBuyLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_SpecialDanUse", wndObject);

        IDictionary dicProp = BaseData.GetInst().GetPropData(71903);
        GameTools.SetQualitySprite(spDanFormat, int.Parse(dicProp["quality"].ToString()), 1.0f);
        GameTools.SetMaterialSMSprite(spDanSprite, 71903, 1f);
        spDanNameLbl.text = dicProp["name"].ToString();
        spDanDesLbl.text = dicProp["des"].ToString();
        if (spDanVo != null)
        {
            spDanNumLbl.text = spDanVo.count.ToString();
            spBuyLbl.text = "使 用";
        }
        else
        {
            spDanNumLbl.text = "0";
            spBuyLbl.text = "购 买";
        }

        //普通丹药
        UISprite comDanFormat = GameTools.GetComponent<UISprite>("Transfer_Sprt_CommonDanFrame", wndObject);
        UISprite comDanSprite = GameTools.GetComponent<UISprite>("Transfer_Sprt_CommonDanImg", wndObject);
        UILabel comDanNameLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_CommonDanName", wndObject);
        UILabel comDanNumLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_CommonDanNum", wndObject);
        UILabel comDanDesLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_CommonDanInfor", wndObject);
        UILabel comBuyLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_CommonDanUse", wndObject);

        dicProp = BaseData.GetInst().GetPropData(71902);
        GameTools.SetQualitySprite(comDanFormat, int.Parse(dicProp["quality"].ToString()), 1.0f);
        GameTools.SetMaterialSMSprite(comDanSprite, 71902, 1f);
        comDanNameLbl.text = dicProp["name"].ToString();
        comDanDesLbl.text = dicProp["des"].ToString();

        if (commonDanVo != null)
        {
            comDanNumLbl.text = commonDanVo.count.ToString();
            comBuyLbl.text = "使 用";
        }
        else
        {
            comDanNumLbl.text = "0";
            comBuyLbl.text = "购 买";
        }
    }
    //刷新丹药数量
    private void UpdateMedicine()
    {
        // Lighter refresh than ResetMedicine: only the counts and the use/buy labels change, with
        // the same held/missing rule.
        PackageVo commonDanVo = GetMedicine(TransferWnd.MedicineType.Common);
        PackageVo spDanVo = GetMedicine(TransferWnd.MedicineType.Special);
        //特殊丹药
        UILabel spDanNumLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_SpecialDanNum", wndObject);
        UILabel spBuyLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_SpecialDanUse", wndObject);
        if (spDanVo != null)
        {
            spDanNumLbl.text = spDanVo.count.ToString();
            spBuyLbl.text = "使 用";
        }
        else
        {
            spDanNumLbl.text = "0";
            spBuyLbl.text = "购 买";
        }

        //普通丹药
        UILabel comDanNumLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_CommonDanNum", wndObject);
        UILabel comBuyLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_CommonDanUse", wndObject);

        if (commonDanVo != null)
        {
            comDanNumLbl.text = commonDanVo.count.ToString();
            comBuyLbl.text = "使 用";
        }
        else
        {
            comDanNumLbl.text = "0";
            comBuyLbl.text = "购 买";
        }
    }
    /// <summary>
    /// Animated close through the helper, as opposed to HideMedicineListPanel, which deactivates
    /// the panel and mask at once.
    /// </summary>
    public void FadeOutMedicineListPanel()
    {
        PopWndHelper.WndCloseAnimation_BottomOut(objMedicinePanel, transfer_choose_danpanel_mask);
    }
    public void HideMedicineListPanel()
    {
        NGUITools.SetActive(objMedicinePanel, false);
        NGUITools.SetActive(transfer_choose_danpanel_mask, false);
    }
    #endregion
    #region 预览结果
    /// <summary>
    /// The first column shows the preFollVo snapshot and the second shows follVo's current fields,
    /// so both must be non-null when this runs.
    /// </summary>
    public void ShowResultPanel()
    {
        HidePreViewPanel();

        if (!NGUITools.GetActive(objResultPanel))
        {
            NGUITools.SetActive(objResultPanel, true);
        }
        //改变后宠物状态
        UISlider sldExp1 = GameTools.GetComponent<UISlider>("Transfer_Sld_Exp1", wndObject);
        UILabel lblExp1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Exp1", wndObject);
        UILabel lblHp1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Blood1", wndObject);
        UILabel lblDef1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Defense1", wndObject);
        UILabel lblAtt1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Attack1", wndObject);
        UILabel lblAgility1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Agility1", wndObject);
        UILabel lblPotential1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Potential1", wndObject);
        UILabel lblLv1 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Lv1", wndObject);
        //经验条
        UISlider mixExpSld1 = GameTools.GetComponent<UISlider>("Slider_Exp1", wndObject);
        UISprite col_blood = GameTools.GetComponent<UISprite>("Transfer_Sprt_Blood1", wndObject);//血颜色
        UISprite col_def = GameTools.GetComponent<UISprite>("Transfer_Sprt_Defense1", wndObject);//防颜色
        UISprite col_att = GameTools.GetComponent<UISprite>("Transfer_Sprt_Attack1", wndObject);//攻颜色
        UISprite col_agility = GameTools.GetComponent<UISprite>("Transfer_Sprt_Agility1", wndObject);//敏颜色
        // Exp needed for the snapshot's level. A zero value leaves the bar at 0 instead of
        // dividing by zero. For example, currExp 250 with lvExp 1000 gives 0.25.
        int lvExp = BaseData.GetInst().GetLevelUpData(preFollVo.lv, preFollVo.resId);

        if (lvExp == 0)
        {
            sldExp1.sliderValue = 0;
        }
        else
        {
            sldExp1.sliderValue = preFollVo.currExp * 1.0f / lvExp;
        }
        GameTools.SetFollProImgColor(col_blood, Manager<FollowerMgr>.GetIns().GetHPColor(preFollVo.resId));
        GameTools.SetFollProImgColor(col_att, Manager<FollowerMgr>.GetIns().GetAttColor(preFollVo.resId));
        GameTools.SetFollProImgColor(col_def, Manager<FollowerMgr>.GetIns().GetDefColor(preFollVo.resId));
        GameTools.SetFollProImgColor(col_agility, Manager<FollowerMgr>.GetIns().GetintGrowthColor(preFollVo.resId));
        // This second bar takes its value from GameTools.GetSliderValueByStep instead of the plain
        // ratio used for sldExp1.
        mixExpSld1.sliderValue = GameTools.GetSliderValueByStep(preFollVo.currExp, lvExp, 9);
        lblExp1.text = GameTools.FormatDigitText(preFollVo.currExp) + "/" + GameTools.FormatDigitText(lvExp);
        lblHp1.text = GameTools.FormatDigitText(preFollVo.hpValue);
        lblDef1.text = GameTools.FormatDigitText(preFollVo.defValue);
        lblAtt1.text = GameTools.FormatDigitText(preFollVo.attValue);
        lblAgility1.text = GameTools.FormatDigitText(preFollVo.dexValue);
        lblPotential1.text = GameTools.FormatDigitText(preFollVo.potential);
        lblLv1.text = preFollVo.lv.ToString();

        //转换前宠物状态
        UISlider sldExp2 = GameTools.GetComponent<UISlider>("Transfer_Sld_Exp2", wndObject);
        UILabel lblExp2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Exp2", wndObject);
        UILabel lblHp2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Blood2", wndObject);
        UILabel lblDef2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Defense2", wndObject);
        UILabel lblAtt2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Attack2", wndObject);
        UILabel lblAgility2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Agility2", wndObject);
        UILabel lblPotential2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Potential2", wndObject);
        UILabel lblLv2 = GameTools.GetComponent<UILabel>("Transfer_Lbl_Lv2", wndObject);
        //经验条
        UISlider mixExpSld2 = GameTools.GetComponent<UISlider>("Slider_Exp2", wndObject);
        col_blood = GameTools.GetComponent<UISprite>("Transfer_Sprt_Blood2", wndObject);//血颜色
        col_def = GameTools.GetComponent<UISprite>("Transfer_Sprt_Defense2", wndObject);//防颜色
        col_att = GameTools.GetComponent<UISprite>("Transfer_Sprt_Attack2", wndObject);//攻颜色
        col_agility = GameTools.GetComponent<UISprite>("Transfer_Sprt_Agility2", wndObject);//敏颜色
        // The same lookup as above, repeated for follVo's current level and resource.
        lvExp = BaseData.GetInst().GetLevelUpData(follVo.lv, follVo.resId);

        if (lvExp == 0)
        {
            sldExp2.sliderValue = 0;
        }
        else
        {
            sldExp2.sliderValue = follVo.currExp * 1.0f / lvExp;
        }
        GameTools.SetFollProImgColor(col_blood, Manager<FollowerMgr>.GetIns().GetHPColor(follVo.resId));
        GameTools.SetFollProImgColor(col_att, Manager<FollowerMgr>.GetIns().GetAttColor(follVo.resId));
        GameTools.SetFollProImgColor(col_def, Manager<FollowerMgr>.GetIns().GetDefColor(follVo.resId));
        GameTools.SetFollProImgColor(col_agility, Manager<FollowerMgr>.GetIns().GetintGrowthColor(follVo.resId));
        mixExpSld2.sliderValue = GameTools.GetSliderValueByStep(follVo.currExp, lvExp, 9);
        lblExp2.text = GameTools.FormatDigitText(follVo.currExp) + "/" + GameTools.FormatDigitText(lvExp);
        lblHp2.text = GameTools.FormatDigitText(follVo.hpValue);
        lblDef2.text = GameTools.FormatDigitText(follVo.defValue);
        lblAtt2.text = GameTools.FormatDigitText(follVo.attValue);
        lblAgility2.text = GameTools.FormatDigitText(follVo.dexValue);
        lblPotential2.text = GameTools.FormatDigitText(follVo.potential);
        lblLv2.text = follVo.lv.ToString();
    }
    /// <summary>
    /// Only deactivates when active; paired with ShowResultPanel so one of the two panels is
    /// visible.
    /// </summary>
    private void HidePreViewPanel()
    {
        if (NGUITools.GetActive(objPreViewPanel))
        {
            NGUITools.SetActive(objPreViewPanel, false);
        }
        return;
    }
    private void HideResultPanel()
    {
        if (NGUITools.GetActive(objResultPanel))
        {
            NGUITools.SetActive(objResultPanel, false);
        }
        return;
    }
    #endregion
    #region 丢弃宠物
    /// <summary>
    /// Only updates the discarded slot. The exp preview and the Transfer button state are refreshed
    /// by SetMedicine and SetFoll, not here.
    /// </summary>
    public void SetLooseFoll(FollowerVo f)
    {
        looseFollVo = f;
        if (f == null)//没有选择宠物
        {
            NGUITools.SetActive(objAddBtnPanel, true);
            NGUITools.SetActive(objLooseFollPanel, false);
        }
        else//选择宠物
        {
            NGUITools.SetActive(objAddBtnPanel, false);
            NGUITools.SetActive(objLooseFollPanel, true);
            UISprite follFormat = GameTools.GetComponent<UISprite>("Transfer_Sprt_LooseFollFrame", wndObject);
            UISprite follSprite = GameTools.GetComponent<UISprite>("Transfer_Sprt_LooseFollImg", wndObject);
            UIImageButton follBtn = GameTools.GetComponent<UIImageButton>("Transfer_Btn_HightLooseFoll", wndObject);
            UILabel follNameLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_LooseFollName", wndObject);
            UILabel follLvLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_LooseFollLv", wndObject);

            IDictionary dicFoll = BaseData.GetInst().GetMixData(looseFollVo.resId);
            // CEDuality from the follower's mix data is the quality used for both the frame and
            // the button sprite.
            int duality = int.Parse(dicFoll["CEDuality"].ToString());
            GameTools.SetQualitySprite(follFormat, duality);
            GameTools.SetFollSMSprite(follSprite, looseFollVo.resId);
            GameTools.SetQualityBtnSprite(follBtn, duality);
            follNameLbl.text = dicFoll["name"].ToString();
            follLvLbl.text = looseFollVo.lv.ToString();
        }
    }
    #endregion
    #region 选择宠物
    /// <summary>
    /// Null clears the slot to quality 1, resource 0 and level "0". Either way a new snapshot is
    /// taken and the button state recomputed, so the result panel later compares against the values
    /// at selection time.
    /// </summary>
    public void SetFoll(FollowerVo f)
    {
        follVo = f;
        //选择宠物区域
        UISprite follFormat = GameTools.GetComponent<UISprite>("Transfer_Sprt_FollFrame", wndObject);
        UISprite follSprite = GameTools.GetComponent<UISprite>("Transfer_Sprt_FollImg", wndObject);
        UIImageButton follBtn = GameTools.GetComponent<UIImageButton>("Transfer_Btn_HightFoll", wndObject);
        UILabel follNameLbl = GameTools.GetComponent<UILabel>("Transfer_Lbl_Name", wndObject);

        // Quality 1 is the fallback used when no follower is selected.
        int duality = 1;
        if (follVo == null)//没有选择宠物
        {
            GameTools.SetQualitySprite(follFormat, duality);
            GameTools.SetFollSMSprite(follSprite, 0);
            GameTools.SetQualityBtnSprite(follBtn, duality);
            follNameLbl.text = string.Empty;
            lblFollLv.text = "0";
        }
        else//选择宠物
        {
            IDictionary dicFoll = BaseData.GetInst().GetMixData(follVo.resId);
            duality = int.Parse(dicFoll["CEDuality"].ToString());
            GameTools.SetQualitySprite(follFormat, duality);
            GameTools.SetFollSMSprite(follSprite, follVo.resId);
            GameTools.SetQualityBtnSprite(follBtn, duality);
            follNameLbl.text = dicFoll["name"].ToString();
            lblFollLv.text = follVo.lv.ToString();
        }
        //默认预览界面丹药选择
        ResetPreFollVo();
        //改变Transfer按钮状态
        SetTransferBtn();
        return;
    }
    public FollowerVo GetFoll()
    {
        return follVo;
    }
    #endregion
    public FollowerVo GetLooseFoll()
    {
        return looseFollVo;
    }
    public PackageVo GetSelectMedicine()
    {
        return GetMedicine(medicineType);
    }
    #region 转换
    /// <summary>
    /// Requires follVo to be non-null. The result panel is shown before ResetPreFollVo, so it still
    /// compares the earlier snapshot with follVo. Only afterwards are the pill (medicineType
    /// becomes None), the discarded slot and the snapshot reset for the next round.
    /// </summary>
    public void Transfer()
    {
        lblFollLv.text = follVo.lv.ToString();
        SetMedicine(MedicineType.None);
        ShowResultPanel();
        SetLooseFoll(null);
        ResetPreFollVo();
    }
    /// <summary>
    /// Copies nine fields into a new object, so later changes to follVo do not alter the snapshot.
    /// A null follVo leaves preFollVo null.
    /// </summary>
    private void ResetPreFollVo()
    {
        if (follVo == null)
        {
            preFollVo = null;
            return;
        }
        preFollVo = new FollowerVo();
        preFollVo.resId = follVo.resId;
        preFollVo.needExp = follVo.needExp;
        preFollVo.currExp = follVo.currExp;
        preFollVo.hpValue = follVo.hpValue;
        preFollVo.defValue = follVo.defValue;
        preFollVo.attValue = follVo.attValue;
        preFollVo.dexValue = follVo.dexValue;
        preFollVo.potential = follVo.potential;
        preFollVo.lv = follVo.lv; ;
    }
    //获取当前宠物状态
    public FollState GetFollState()
    {
        //丢弃宠物不足
        if (looseFollVo == null)
        {
            // Checked first, so a missing discarded follower is reported even when pills are also
            // missing.
            return FollState.LooseFollLack;
        }
        //丹药不足
        if (GetMedicine(TransferWnd.MedicineType.Common) == null &&
            GetMedicine(TransferWnd.MedicineType.Special) == null)
        {
            // DanLack only when neither pill is held, regardless of medicineType.
            return FollState.DanLack;
        }
        //转换等级限制
        if (follVo.lv > PlayerInfo.GetIns().lv + 10||
            follVo.lv == PlayerInfo.GetIns().lv + 10&&follVo.currExp==
            BaseData.GetInst().GetLevelUpData(follVo.lv,follVo.resId))
        {
            // Example with player level 30, cap 40: a follower at level 41 is blocked; at level 40
            // it is blocked only when currExp equals the level-up requirement for level 40; at
            // level 40 with less exp, transfer is allowed.
            return FollState.LeverLimit;
        }
        // All three checks passed: a discarded follower is set, some pill is held and the level
        // cap is not reached.
        return FollState.CanTransfer;
    }

    #endregion
}
