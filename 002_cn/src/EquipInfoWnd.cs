/*
 * Fills and runs a pop-up window that shows one equipment item, either from its resource ID alone
 * or from an owned EquipVo instance. InitEvent must run first, because it wires the three button
 * clicks and caches every widget that the two ShowInfo overloads later write to. Both overloads
 * read the item's static row from BaseData, fill the level, name, price, description, up to two
 * properties and up to three socket slots, and then pass the item's quality to SetBtnType.
 * SetBtnType chooses which buttons are visible and where they sit, and stores the upgrade state
 * that GetEquipState returns to callers.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;

/// <summary>
/// Pop-up window built on PopWndBase; wndObject is the window's root, and every widget lookup below
/// searches under it by name.
/// </summary>
public class EquipInfoWnd:PopWndBase{
    private UILabel lblLv;//等级
    private UILabel lblUseLv;//等级
    private UILabel lblEquipName;//名字
    private UITexture sprtEquipIcon;//图标

    private UILabel labelEquipType;

    private UISprite sprtPro1;
    private UILabel lblPro1;
    private UILabel lblProName1;

    private UISprite sprtPro2;
    private UILabel lblPro2;
    private UILabel lblProName2;

    private UILabel lblDes;//描述
    private UILabel lblGold;//价格
    private UISprite LvLetter_sprite;//标识
    private UISprite sprtQualityFrame;//图标框
   
    private GameObject objExitBtn;
    private GameObject objChangeBtn;//更换按钮
    private GameObject objUpGradeBtn;//升级按钮
    /// <summary>
    /// Set only by SetBtnType in the two layouts that include an upgrade button; the other layouts
    /// leave the previous value in place.
    /// </summary>
    private EquipMgr.EquipState equipState;
    private UISprite equipWenSprite;
	
	public EquipInfoWnd()
	{
	}
    /// <summary>
    /// Chooses which action buttons SetBtnType shows; the close button is never hidden by this
    /// window, only moved.
    /// </summary>
    public enum BtnShowType
    {
        CloseOnly,//只有关闭 
        UpGradeAndClose,//只有升级和关闭
        ChangeAndClose,//只有更换和关闭
        UpGrade_Change_Close,//升级 更换 关闭
        None //都没有
    }
	
	// 初始化事件
	public override void InitEvent()
	{
        // The clicks are routed by method name to handlers on wndObject, so these names must match
        // handler methods elsewhere.
        GameTools.EventClick("1_EquipInfo_btn_closeBt", wndObject, "OnCloseBtClick");
        GameTools.EventClick("2_EquipInfo_btn_upGradeBt", wndObject, "OnUpgradeBtClick");
        GameTools.EventClick("3_EquipInfo_btn_changeBt", wndObject, "OnChangeBtClick");

        lblLv = GameTools.GetComponent<UILabel>("EquipInfo_text_LvLabel", wndObject);
        lblEquipName = GameTools.GetComponent<UILabel>("EquipInfo_text_Name", wndObject);
        lblUseLv = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_UseLv", wndObject);
        sprtEquipIcon = GameTools.GetComponent<UITexture>("EquipInfo_Img_EquipImage", wndObject);
        // Overrides the icon's editor position each time the window initialises.
        sprtEquipIcon.transform.localPosition = new Vector3(13, 49, -2f);

        labelEquipType = GameTools.GetComponent<UILabel>("EquipmentInfo_EquipType_Background_Label", wndObject);
        sprtPro1 = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_Pro1", wndObject);
        lblPro1 = GameTools.GetComponent<UILabel>("EquipInfo_Lbl_Pro1", wndObject);
        lblProName1 = GameTools.GetComponent<UILabel>("5EquipInfoType1", wndObject);
        sprtPro2 = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_Pro2", wndObject);
        lblPro2 = GameTools.GetComponent<UILabel>("EquipInfo_Lbl_Pro2", wndObject);
        lblProName2 = GameTools.GetComponent<UILabel>("6EquipInfoType2", wndObject);

        lblDes = GameTools.GetComponent<UILabel>("EquipInfo_text_Des", wndObject);
        lblGold = GameTools.GetComponent<UILabel>("EquipInfo_text_PriceNumLb", wndObject);

        // The same button names as the click bindings above, cached so SetBtnType can show, hide
        // and move them.
        objExitBtn = GameTools.GetGameObject("1_EquipInfo_btn_closeBt", wndObject);
        objChangeBtn = GameTools.GetGameObject("3_EquipInfo_btn_changeBt", wndObject);
        objUpGradeBtn = GameTools.GetGameObject("2_EquipInfo_btn_upGradeBt", wndObject);

        equipWenSprite = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_Wen", wndObject);
        LvLetter_sprite = GameTools.GetComponent<UISprite>("EquipmentInfoLvLetter_sprite", wndObject);
        sprtQualityFrame = GameTools.GetComponent<UISprite>("EquipmentInfo_QualityFrame", wndObject);
	}

	//显示 UI
	public override void Show()
	{
        // Passes the panel and its mask to the base Show, which takes both nodes.
        GameObject panel = GameTools.GetGameObject("equipment_info_panel", wndObject);
        GameObject mask = GameTools.GetGameObject("equipment_info_mask", wndObject);
        Show(panel, mask); 
	}

	//关闭窗口
	public override void Close()
	{
        // Closing goes through the base class's delayed close, not an immediate hide.
        delayClose(); 
	}

    /// <summary>
    /// Opaque caller tag saved by both ShowInfo overloads and handed back through GetPreUI.
    /// </summary>
    int preUI;
    int iResID;//装备的资源ID
    /// <summary>
    /// Shows an item by resource ID with no owned instance: it clears equipVo, sets the level to 1,
    /// and takes every value from the static data row.
    /// </summary>
    public void ShowInfo(int resID, int pre, BtnShowType ty)
    {
        iResID = resID;
        preUI = pre;
        // Cleared so that GetEquip returns null for a window opened by resource ID.
        equipVo = null;
        //装备
        IDictionary info = BaseData.GetInst().GetPropData(resID);
        int qu = int.Parse(info["quality"].ToString());
        int lv = 0;
        float gold = 0;
        int pro1 = 0;
        int pro2 = 0;
        int StornLength = 0;

        int[] stornIDs = null;
        // The number of visible socket slots comes from EquipMgr for this resource ID.
        StornLength =  Manager<EquipMgr>.GetIns().GetHoleNum(resID);
        lv = 1;
        int q = int.Parse(info["quality"].ToString());
        // Price is the quality's base value times a ratio looked up from the required level; for
        // example, a base of 100 and a ratio of 1.5 gives 150, written with float formatting.
        float ratio = Manager<LineUpMgr>.GetIns().GetEquipedLvRatio(int.Parse(info["uLevel"].ToString()));
        gold = Manager<LineUpMgr>.GetIns().GetEquipBaseValue(q) * ratio;
        pro1 = int.Parse(info["Property1value"].ToString());
        pro2 = int.Parse(info["Property2value"].ToString());
       
        lblLv.text = lv.ToString();
        lblUseLv.text = info["uLevel"].ToString();
        string colorName = GameTools.GetColorByQuality(qu) + info["name"].ToString();
        lblEquipName.text = colorName;

        lblGold.text = gold.ToString();
        lblDes.text = info["des"].ToString();
        // Resets the tint to white after the icon is set, so any earlier tint on the shared widget
        // does not carry over.
        GameTools.SetEquipLGSprite(this.sprtEquipIcon, resID);

        sprtEquipIcon.color = Color.white;
        GameTools.SetEquipmentTypeLabel(this.labelEquipType,resID);
        // A Property1 of zero means the item has no first property, so its icon, value and name
        // widgets are hidden, not left showing stale text.
        if (int.Parse(info["Property1"].ToString()) != 0)
        {
            NGUITools.SetActive(sprtPro1.gameObject, true);
            NGUITools.SetActive(lblPro1.gameObject, true);
            NGUITools.SetActive(lblProName1.gameObject, true);
            GameTools.SetEquipProSprite(sprtPro1, int.Parse(info["Property1"].ToString()));
            lblProName1.text = GameTools.GetEquipProName(int.Parse(info["Property1"].ToString()));
            lblPro1.text = "+" + pro1.ToString();
        }
        else
        {
            NGUITools.SetActive(sprtPro1.gameObject, false);
            NGUITools.SetActive(lblPro1.gameObject, false);
            NGUITools.SetActive(lblProName1.gameObject, false);
        }
          

        if (int.Parse(info["Property2"].ToString()) != 0)
        {
            NGUITools.SetActive(sprtPro2.gameObject, true);
            NGUITools.SetActive(lblPro2.gameObject, true);
            NGUITools.SetActive(lblProName2.gameObject, true);
            GameTools.SetEquipProSprite(sprtPro2, int.Parse(info["Property2"].ToString()));
            lblProName2.text = GameTools.GetEquipProName(int.Parse(info["Property2"].ToString()));
            lblPro2.text = "+" + pro2.ToString();
        }
        else
        {
            NGUITools.SetActive(sprtPro2.gameObject, false);
            NGUITools.SetActive(lblPro2.gameObject, false);
            NGUITools.SetActive(lblProName2.gameObject, false);
        }
        
        // Slot widgets are found by name with a 1-based suffix, so loop index 0 maps to the nodes
        // ending in 1.
        for (int i = 0; i < StornLength; i++)
        {
            GameObject nodeObj = GameTools.GetGameObject("EquipInfo_obj_Storn" + (i + 1), wndObject);
            NGUITools.SetActive(nodeObj, true);

            UISprite sprt1 = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_StornImg" + (i + 1), wndObject);
            UISprite sprt2 = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_StornPro" + (i + 1), wndObject);
            UILabel proLb = GameTools.GetComponent<UILabel>("EquipInfo_Lbl_StornPro" + (i + 1), wndObject);
            UILabel lb = GameTools.GetComponent<UILabel>("EquipInfo_Sprt_Label" + (i + 1), wndObject);
            GameObject proNode = GameTools.GetGameObject("EquipInfo_Obj_StornPro" + (i + 1), wndObject);

            // stornIDs is null in this overload, so each visible slot takes the empty branch and
            // shows the quality-3 coloured "not inlaid" text.
            if (stornIDs != null && stornIDs[i] != 0)
            {
                NGUITools.SetActive(proNode, true);
                IDictionary stornInfo = BaseData.GetInst().GetPropData(stornIDs[i]);
                GameTools.SetImage(sprt2, PrefabMgr.Instance().GetAtlas("BXJG_AtlasFighting"), GameTools.GetEquipProImgName(int.Parse(stornInfo["Property1"].ToString())), 0.5f, true);
                GameTools.SetMaterialSMSprite(sprt1, stornIDs[i], 0.4f);
                lb.text = GameTools.GetColorByQuality(int.Parse(stornInfo["quality"].ToString())) + stornInfo["name"].ToString();
                string pVal = stornInfo["Property1value"].ToString();
                proLb.text = "+" + pVal;
            }
            else//还没镶嵌芯片
            {
                NGUITools.SetActive(proNode, false);
                // Clearing the atlas blanks the slot image left over from a previous item.
                sprt1.atlas = null;
                lb.text = GameTools.GetColorByQuality(3) + "未镶嵌芯片";
            }
        }
        // Hides the remaining slots up to the fixed count of three; with StornLength 2, slots 1
        // and 2 stay visible and slot 3 is hidden.
        for (int i = StornLength; i < 3; i++)
        {
            GameObject nodeObj = GameTools.GetGameObject("EquipInfo_obj_Storn" + (i + 1), wndObject);
            NGUITools.SetActive(nodeObj, false);
        }

        // The button layout and the quality frame and letter are applied last, after the content
        // is filled.
        SetBtnType(ty, qu);
    }


    /// <summary>
    /// Swaps the item icon for the placeholder sprite; ShowEquipIcon reverses this.
    /// </summary>
    public void NoShowEquipIcon()
    {
        NGUITools.SetActive(sprtEquipIcon.gameObject, false);
        NGUITools.SetActive(equipWenSprite.gameObject, true);
    }

    public void ShowEquipIcon()
    {
        NGUITools.SetActive(sprtEquipIcon.gameObject, true);
        NGUITools.SetActive(equipWenSprite.gameObject, false);
    }
    
    /// <summary>
    /// The instance currently shown; null when the window was opened by resource ID or given null.
    /// </summary>
    EquipVo equipVo = null;
    /// <summary>
    /// Shows an owned item: SetEquip fills the content and returns the quality that SetBtnType uses
    /// for the frame colour and letter.
    /// </summary>
    public void ShowInfo(EquipVo e, int pre, BtnShowType ty)
    {
        // With a null EquipVo, SetEquip returns 0 and changes no widgets, so the labels from the
        // last item stay and SetBtnType runs with quality 0.
        int equipQuality = SetEquip(e);
        preUI = pre;

        SetBtnType(ty, equipQuality);
    }

    public EquipVo GetEquip()
    {
        return equipVo;
    }

    public int GetPreUI()
    {
        return preUI;
    }

    /// <summary>
    /// Fills the window from an EquipVo, taking level, price and property values from the instance
    /// and name, description, required level and property types from the static row.
    /// </summary>
    int SetEquip(EquipVo e)
    {
        equipVo = e;
        // Returns before iResID is updated, so GetResID keeps the last item's ID when given null.
        if (equipVo == null) 
        {
            return 0;
        }
        iResID = e.resId;
        //装备
        IDictionary info = BaseData.GetInst().GetPropData(equipVo.resId);
        int qu = int.Parse(info["quality"].ToString());
        lblLv.text = equipVo.lv.ToString();
        lblUseLv.text = info["uLevel"].ToString();
        string name = info["name"].ToString();
        string colorName = GameTools.GetColorByQuality(qu) + name;
        lblEquipName.text = colorName;
        // Shows the instance's own price, not the computed price used by the resource-ID overload.
        lblGold.text = equipVo.price.ToString();
        lblDes.text = info["des"].ToString();
        GameTools.SetEquipLGSprite(this.sprtEquipIcon, e.resId);
        sprtEquipIcon.color = Color.white;

        GameTools.SetEquipmentTypeLabel(this.labelEquipType, iResID);
        if (int.Parse(info["Property1"].ToString()) != 0)
        {
            NGUITools.SetActive(sprtPro1.gameObject, true);
            NGUITools.SetActive(lblPro1.gameObject, true);
            NGUITools.SetActive(lblProName1.gameObject, true);    
            GameTools.SetEquipProSprite(sprtPro1, int.Parse(info["Property1"].ToString()));
            lblProName1.text = GameTools.GetEquipProName(int.Parse(info["Property1"].ToString()));
            // The value comes from the instance, so it can differ from Property1value in the
            // static row.
            lblPro1.text = "+" + equipVo.propertyValue1;
        }
        else
        {
            NGUITools.SetActive(sprtPro1.gameObject, false);
            NGUITools.SetActive(lblPro1.gameObject, false);
            NGUITools.SetActive(lblProName1.gameObject, false);
        }
           

        if (int.Parse(info["Property2"].ToString()) != 0)
        {
            NGUITools.SetActive(sprtPro2.gameObject, true);
            NGUITools.SetActive(lblPro2.gameObject, true);
            NGUITools.SetActive(lblProName2.gameObject, true);  
            GameTools.SetEquipProSprite(sprtPro2, int.Parse(info["Property2"].ToString()));
            lblProName2.text = GameTools.GetEquipProName(int.Parse(info["Property2"].ToString()));
            lblPro2.text = "+" + equipVo.propertyValue2;
        }
        else
        {
            NGUITools.SetActive(sprtPro2.gameObject, false);
            NGUITools.SetActive(lblPro2.gameObject, false);
            NGUITools.SetActive(lblProName2.gameObject, false);
        }
        
        
        int StornLength = 0;
        // The slot count is the length of the instance's hole array; a null array shows no slots,
        // because the loop below then hides all three.
        if (equipVo.hole != null)
        {
            int[] stornIDs = equipVo.hole;
            StornLength = stornIDs.Length;
            for (int i = 0; i < StornLength; i++)
            {
                GameObject nodeObj = GameTools.GetGameObject("EquipInfo_obj_Storn" + (i + 1), wndObject);
                NGUITools.SetActive(nodeObj, true);

                UISprite sprt1 = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_StornImg" + (i + 1), wndObject);
                UISprite sprt2 = GameTools.GetComponent<UISprite>("EquipInfo_Sprt_StornPro" + (i + 1), wndObject);
                UILabel proLb = GameTools.GetComponent<UILabel>("EquipInfo_Lbl_StornPro" + (i + 1), wndObject);
                UILabel lb = GameTools.GetComponent<UILabel>("EquipInfo_Sprt_Label" + (i + 1), wndObject);
                GameObject proNode = GameTools.GetGameObject("EquipInfo_Obj_StornPro" + (i + 1), wndObject);

                // A socket ID of zero means the slot is empty; otherwise its static row gives the
                // property icon, coloured name and value.
                if (stornIDs[i] != 0)
                {
                    NGUITools.SetActive(proNode, true);
                    IDictionary stornInfo = BaseData.GetInst().GetPropData(stornIDs[i]);
                    GameTools.SetImage(sprt2, PrefabMgr.Instance().GetAtlas("BXJG_AtlasFighting"), GameTools.GetEquipProImgName(int.Parse(stornInfo["Property1"].ToString())), 0.5f, true);
                    // Draws the socket item icon at scale 0.5, where the resource-ID overload uses
                    // 0.4.
                    GameTools.SetMaterialSMSprite(sprt1, stornIDs[i], 0.5f);
                    lb.text = GameTools.GetColorByQuality(int.Parse(stornInfo["quality"].ToString())) + stornInfo["name"].ToString();
                    string pVal = stornInfo["Property1value"].ToString();
                    proLb.text = "+" + pVal;
                }
                else//还没镶嵌芯片
                {
                    NGUITools.SetActive(proNode, false);
                    sprt1.atlas = null;
                    lb.text = GameTools.GetColorByQuality(3) + "未镶嵌芯片";
                }
            }
        }
        // Hides the unused slots; a hole array of length 1 leaves slots 2 and 3 hidden.
        for (int i = StornLength; i < 3; i++)
        {
            GameObject nodeObj = GameTools.GetGameObject("EquipInfo_obj_Storn" + (i + 1), wndObject);
            NGUITools.SetActive(nodeObj, false);
        }
        // The quality is returned so the caller can pass it on to SetBtnType.
        return qu;
    }


    /// <summary>
    /// Atlas and the two sprite names used for the upgrade button's background: the first name for
    /// the greyed state, the second for the active state.
    /// </summary>
    string _atlasName = "BXJG_AtlasFollowerFormation";
    string _btn_NoUseName = "Follower98";
    string _btn_UseName = "Follower88";

    /// <summary>
    /// Applies the quality frame colour and letter image, then shows, hides and positions the
    /// buttons for the chosen layout.
    /// </summary>
    void SetBtnType(BtnShowType ty, int quality = 0)
    {
        // The frame is null-checked because it may be absent from the window prefab; the letter
        // sprite below is not checked.
        if (sprtQualityFrame != null)
            sprtQualityFrame.color = GameTools.GetColor(quality);
        // The letter image comes from the quality; the default quality 0 is used when the caller
        // gives none.
        GameTools.SetImage(LvLetter_sprite, "BXJG_AtlasStep", GameTools.GetLetterImgName(quality), 1);

        // CloseOnly and None hide the same two buttons and differ only in name; neither moves the
        // close button.
        switch (ty)
        {
            case BtnShowType.CloseOnly:
                objChangeBtn.SetActive(false);
                objUpGradeBtn.SetActive(false);
                break;

            case BtnShowType.UpGradeAndClose:
                objChangeBtn.SetActive(false);
                objUpGradeBtn.SetActive(true);
                // The upgrade state is queried with equipVo, which is null when the window was
                // opened by resource ID.
                equipState = Manager<EquipMgr>.GetIns().CanUpGrade(equipVo);
                UISprite sprt = GameTools.GetComponent<UISprite>("2_EquipInfo_btn_upGradeBt_bg", wndObject);
                if (equipState == EquipMgr.EquipState.CanNotUpGrade)
                {

                    GameTools.SetImage(sprt, _atlasName, _btn_NoUseName, 1f);
                }
                else if (equipState == EquipMgr.EquipState.MaxLever)
                {//已经满级，变灰色
                    GameTools.SetImage(sprt, _atlasName, _btn_NoUseName, 1f);
                }
                else if (equipState == EquipMgr.EquipState.SilverLack)
                {//银币不足，变灰色
                    GameTools.SetImage(sprt, _atlasName, _btn_NoUseName, 1f);
                }
                else
                {
                    GameTools.SetImage(sprt, _atlasName, _btn_UseName, 1f);
                }
                // Every non-upgradable state gets the greyed sprite, yet the button stays visible
                // in this layout; the background scale is then fixed at 160 by 65.
                sprt.transform.localScale = new Vector3(160, 65, 1);
                objExitBtn.transform.localPosition = new Vector3(-130, -400, 0);
                objUpGradeBtn.transform.localPosition = new Vector3(130, -400, 0);
                break;

            case BtnShowType.ChangeAndClose:
                // With two buttons, close sits at x -130 and the other button at x 130, both at y
                // -400.
                objExitBtn.transform.localPosition = new Vector3(-130, -400, 0);
                objChangeBtn.transform.localPosition = new Vector3(130, -400, 0);
                objChangeBtn.SetActive(true);
                objUpGradeBtn.SetActive(false);
                break;

            case BtnShowType.UpGrade_Change_Close:
                {
                    // b decides whether the upgrade button appears; only CanNotUpGrade or a player
                    // level below 6 hides it, while MaxLever and SilverLack grey it but keep it.
                    bool b = true;
                    objChangeBtn.SetActive(true);
                    equipState = Manager<EquipMgr>.GetIns().CanUpGrade(equipVo);
                    UISprite sprt1 = GameTools.GetComponent<UISprite>("2_EquipInfo_btn_upGradeBt_bg", wndObject);
                    // The player-level check applies only in this layout; at level 5 the button is
                    // greyed and hidden even when the item could be upgraded.
                    if (equipState == EquipMgr.EquipState.CanNotUpGrade || PlayerInfo.GetIns().lv < 6)
                    {//无法升级，变灰色
                        GameTools.SetImage(sprt1, _atlasName, _btn_NoUseName, 1f);
                        b = false;
                    }
                    else if (equipState == EquipMgr.EquipState.MaxLever)
                    {//已经满级，变灰色
                        GameTools.SetImage(sprt1, _atlasName, _btn_NoUseName, 1f);
                        b = true;
                    }
                    else if (equipState == EquipMgr.EquipState.SilverLack)
                    {//银币不足，变灰色
                        GameTools.SetImage(sprt1, _atlasName, _btn_NoUseName, 1f);
                        b = true;
                    }
                    else
                    {
                        GameTools.SetImage(sprt1, _atlasName, _btn_UseName, 1f);
                        b = true;
                    }
                    sprt1.transform.localScale = new Vector3(160, 65, 1);

                    // Three buttons are spread at x -170, 0 and 170; when upgrade is hidden, the
                    // two-button positions of ±130 are used.
                    if (b)
                    {
                        objUpGradeBtn.SetActive(true);
                        objExitBtn.transform.localPosition = new Vector3(-170, -400, 0);
                        objUpGradeBtn.transform.localPosition = new Vector3(0, -400, 0);
                        objChangeBtn.transform.localPosition = new Vector3(170, -400, 0);
                    }
                    else
                    {
                        objUpGradeBtn.SetActive(false);
                        objExitBtn.transform.localPosition = new Vector3(-130, -400, 0);
                        objChangeBtn.transform.localPosition = new Vector3(130, -400, 0);
                    }
                }
                break;

            // Same as CloseOnly; the close button keeps its current position.
            case BtnShowType.None:
                objChangeBtn.SetActive(false);
                objUpGradeBtn.SetActive(false);
                break;
        }
    }

    
   

    /// <summary>
    /// Returns the state stored by the last SetBtnType that used an upgrade layout.
    /// </summary>
    public EquipMgr.EquipState GetEquipState()
    {
        return equipState;
    }

    /// <summary>
    /// The resource ID of the last item shown by either overload, except when SetEquip was given
    /// null.
    /// </summary>
    public int GetResID() { 
        return iResID;
    }
        
    private Vector3 middlePosition = new Vector3(201f, 0f, -4f);
}
