/*
 * Holds a sign-in window that registers nothing and a skill-detail popup. ShowInfo drives the
 * popup: SetSkill reads the skill's mix-table row, follows its itemid into the prop table, and
 * fills the name, level, attribute, description, price and per-level text. It then returns the
 * quality. SetBtnType uses that quality and the stored preUI to tint the frame and pick the button
 * layout. The getters hand back the instance id, resource id, origin screen, init flag and
 * follower that ShowInfo stored, so handlers can read them after a click.
 */
using System.Collections;

public class SignInWnd : BaseWnd
{
    public SignInWnd() {}
    /// <summary>
    /// No handlers or widgets are set up, so this window shows its prefab unchanged.
    /// </summary>
    public override void InitEvent()
    {
    }
}

public class SkillInfoWnd : PopWndBase
{
    public SkillInfoWnd() { }

    /// <summary>
    /// Selects the button set in SetBtnType. The None case hides only the understand and exit
    /// buttons and leaves the change button as it was.
    /// </summary>
    public enum BtnShowType
    {
        CloseOnly,
        UnderstandAndClose,
        ChangeAndClose,
        Change_Understand_Close,
        None
    }

    #region UI组件集以及数据集

    private UnityEngine.GameObject skillinfo_panel;
    private UnityEngine.GameObject skillinfo_mask;
    private UITexture sprtSkillImg;
    private UILabel lblName;
    private UILabel lblLv;
    private UISprite sprtPro;
    private UILabel lblPro;
    private UILabel lblDes;
    private UILabel lblGold;
    private UILabel lblNextLvPro;
    private UnityEngine.GameObject objUnderstandBtn;
    private UnityEngine.GameObject objExitBtn;
    private UnityEngine.GameObject objGameShareBtn;
    private UnityEngine.GameObject objChangeBtn;
    private UISprite LvLetter_sprite;
    private UISprite sprtQualityFrame;
    private UISprite skillSmallQualityFrame;
    private UILabel skilltype1_lab;
    private UILabel skilltype2_lab;

    /// <summary>
    /// Of the three origin codes, only -2 is tested in this class, to gate the share button.
    /// </summary>
    private int preUI; //区分缘分界面(-1)和技能升级界面(-2)和跟随物编辑界面(-3);
    private int iResID;//技能对应的resID
    private int insID;
    private bool isInitSkill;
    private FollowerVo follVo;
    private UISprite skillWenSprite;

    /// <summary>
    /// The atlas and the two sprites below skin the understand button's background: the "NoUse"
    /// sprite marks a skill with no next level, the "Use" sprite one that can still level.
    /// </summary>
    private string _atlasName = "BXJG_AtlasFollowerFormation";
    private string _btn_NoUseName = "Follower98";
    private string _btn_UseName = "Follower88";
    #endregion

    #region UI组件管理
    public override void InitEvent()
    {
        GameTools.EventClick("2_SkillInfo_Btn_GameShare", wndObject, "OnGameShareBtnClick");
        GameTools.EventClick("1_SkillInfo_Btn_Exit", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("2_SkillInfo_Btn_Understand", wndObject, "OnUnderstandBtnClick");
        GameTools.EventClick("3_SkillInfo_Btn_Change", wndObject, "OnChangeBtClick");

        sprtQualityFrame = GameTools.GetComponent<UISprite>("SkillInfo_QualityFrame", wndObject);
        sprtSkillImg = GameTools.GetComponent<UITexture>("SkillInfo_Sprt_SkillImg", wndObject);
        lblName = GameTools.GetComponent<UILabel>("SkillInfo_Lbl_Name", wndObject);
        lblLv = GameTools.GetComponent<UILabel>("SkillInfo_Lbl_Lv", wndObject);
        sprtPro = GameTools.GetComponent<UISprite>("SkillInfo_Sprt_Pro", wndObject);
        lblPro = GameTools.GetComponent<UILabel>("SkillInfo_Lbl_Pro", wndObject);
        lblDes = GameTools.GetComponent<UILabel>("SkillInfor_Lbl_Des", wndObject);
        lblGold = GameTools.GetComponent<UILabel>("SkillInfo_Lbl_Gold", wndObject);
        lblNextLvPro = GameTools.GetComponent<UILabel>("SkillInfo_Lbl_NextLvDes", wndObject);
        objUnderstandBtn = GameTools.GetGameObject("2_SkillInfo_Btn_Understand", wndObject);
        skillWenSprite = GameTools.GetComponent<UISprite>("SkillInfo_Sprite_Wen", wndObject);
        objExitBtn = GameTools.GetGameObject("1_SkillInfo_Btn_Exit", wndObject);
        objGameShareBtn = GameTools.GetGameObject("2_SkillInfo_Btn_GameShare", wndObject);
        LvLetter_sprite = GameTools.GetComponent<UISprite>("SkillInfoLvLetter_sprite", wndObject);
        objChangeBtn = GameTools.GetGameObject("3_SkillInfo_Btn_Change", wndObject);
        skilltype1_lab = GameTools.GetComponent<UILabel>("5SkillInfoType1", wndObject);
        skilltype2_lab = GameTools.GetComponent<UILabel>("6SkillInfoType2", wndObject);
        
        // The draggable viewport renders through the shared UI camera, which must exist before
        // InitEvent runs.
        UIViewport vt = GameTools.GetComponent<UIViewport>("SkillInfo_Cam_Draggable", wndObject);
        vt.sourceCamera = GameTools.GetUICamera();
    }

    public override void Show()
    {
        // Passes the panel and its mask to the base popup's Show overload.
        Show(GameTools.GetGameObject("skillinfo_panel", wndObject),
             GameTools.GetGameObject("skillinfo_mask", wndObject));
    }

    public override void Close()
    {
        delayClose();
    }
    #endregion

    #region 用于外部调用的方法

    public bool IsInitSkill()
    {
        return isInitSkill;
    }

    public FollowerVo GetFoll()
    {
        return follVo;
    }

    /// <summary>
    /// preUI is set after SetSkill and before SetBtnType, which reads it for the share-button test.
    /// Moving this assignment after SetBtnType would make that test use the previous call's value.
    /// </summary>
    public void ShowInfo(int insId, int resId, int _preUI, BtnShowType ty, bool _isInitSkill = false, FollowerVo fv = null)
    {
        insID = insId;
        int quality = SetSkill(resId, _isInitSkill, fv);
        preUI = _preUI;
        SetBtnType(ty, quality);
    }

    private int SetSkill(int resId, bool _isInitSkill = false, FollowerVo fv = null)
    {
        isInitSkill = _isInitSkill;
        follVo = fv;
        iResID = resId;

        IDictionary skillData = BaseData.GetInst().GetMixData(iResID);
        // nextid chains mix-table rows level by level; 0 marks the last level, and both the text
        // loop and the button greying rely on that.
        int _resId = int.Parse(skillData["itemid"].ToString());
        int nextId = int.Parse(skillData["nextid"].ToString());

        IDictionary propData = BaseData.GetInst().GetPropData(_resId);
        int quality = int.Parse(propData["quality"].ToString());


        //技能价值       
        int price = 0;

        // Price precedence: an existing skill instance's own price, else the follower's
        // selfSkillWorth for an initial skill, else a formula from table row 80025 + quality. For
        // example, with quality 4 the row is 80029; with baselinevalues 100, levelup 20 and LV 3,
        // the price is 100 + 20 × 2 = 140.
        SkillVo sVo = Manager<SkillMgr>.GetIns().GetSkill(insID);
        if (sVo != null)
        {
            price = sVo.price;
        }
        else if (isInitSkill && fv != null)
        {
            price = fv.selfSkillWorth;
        }
        else
        {
            IDictionary ID = BaseData.GetInst().GetMixData(80025 + quality);
            int baselinevalues = int.Parse(ID["baselinevalues"].ToString());
            int levelup = int.Parse(ID["levelup"].ToString());
            int levvv = int.Parse(skillData["LV"].ToString());
            price = baselinevalues + levelup * (levvv - 1);
        }

        if (sprtSkillImg != null)
        {
            GameTools.SetSkillLGSprite(sprtSkillImg, resId);
        }
        string str = propData["name"].ToString();
        lblName.text = GameTools.GetColorByQuality(quality) + str;
        lblLv.text = skillData["LV"].ToString();
        int pro = int.Parse(skillData["skillType"].ToString());
        GameTools.SetImage(sprtPro, sprtPro.atlas, GameTools.GetSkillType(pro));
        lblPro.text = "+ " + skillData["m_atk1"].ToString();

        //!技能的类别     
        skilltype1_lab.text = GetSkillTypeName(pro);

        // These second-attribute widgets are looked up on every call rather than cached in
        // InitEvent.
        UISprite pro2Sprt = GameTools.GetComponent<UISprite>("SkillInfo_Sprt_Pro2", wndObject);
        UILabel pro2lbl = GameTools.GetComponent<UILabel>("SkillInfo_Lbl_Pro2", wndObject);
        int pro2 = int.Parse(skillData["skillType2"].ToString());

        // A skillType2 of 0 means the skill has no second attribute, so its icon and value label
        // are hidden.
        if (pro2 == 0)
        {
            NGUITools.SetActive(pro2Sprt.gameObject, false);
            NGUITools.SetActive(pro2lbl.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(pro2Sprt.gameObject, true);
            NGUITools.SetActive(pro2lbl.gameObject, true);

            GameTools.SetSkillTypeSprite(pro2Sprt, pro2);
            //! 技能的类别
            skilltype2_lab.text = GetSkillTypeName(pro2);

            //!技能类别数值
            if (pro2 == 12 || pro2 == 13 || pro2 == 19 || pro2 == 20 || pro2 == 21)
                pro2lbl.text = "- " + skillData["m_atk2"].ToString();
            else
                pro2lbl.text = "+ " + skillData["m_atk2"].ToString();
        }

        lblDes.text = propData["des"].ToString();
        lblGold.text = price.ToString();

        // The text starts with the current level's line, then adds one line per following level
        // until nextid is 0. For example, a level 1 skill whose chain runs 1 → 2 → 3 gives three
        // lines.
        lblNextLvPro.text = GameTools.EncodeColor(UnityEngine.Color.white) + lblLv.text + "级:[-]" + skillData["description"].ToString();
        lblNextLvPro.text += "\n";
        while (nextId != 0)
        {
            IDictionary skillData2 = BaseData.GetInst().GetMixData(nextId);
            lblNextLvPro.text += GameTools.EncodeColor(UnityEngine.Color.white) + skillData2["LV"].ToString() + "级:[-]";
            lblNextLvPro.text += skillData2["description"].ToString();
            lblNextLvPro.text += "\n";
            nextId = int.Parse(skillData2["nextid"].ToString());
        }

        // The quality is read again from the same prop row, so the value is unchanged; SetBtnType
        // receives it through ShowInfo.
        quality = int.Parse(propData["quality"].ToString());
        return quality;
    }

    public int GetSkillInsID()
    {
        return insID;
    }

    public int GetResID()
    {
        return iResID;
    }

    public int GetPreUI()
    {
        return preUI;
    }

    #endregion

    #region 用于内部调用的方法

    /// <summary>
    /// The quality sets the frame colour and the level-letter sprite. The share button is hidden
    /// first, so it shows only when the UnderstandAndClose case turns it back on.
    /// </summary>
    private void SetBtnType(BtnShowType ty, int quality = 0)
    {
        if (sprtQualityFrame != null)
        {
            sprtQualityFrame.color = GameTools.GetColor(quality);
        }
        GameTools.SetImage(LvLetter_sprite, "BXJG_AtlasStep", GameTools.GetLetterImgName(quality));

        //初始化分享按钮为非激活状态
        objGameShareBtn.SetActive(false);
        switch (ty)
        {
            case BtnShowType.CloseOnly:
                objUnderstandBtn.SetActive(false);
                objChangeBtn.SetActive(false);
                objExitBtn.SetActive(true);
                break;
            case BtnShowType.UnderstandAndClose:
                objUnderstandBtn.SetActive(true);
                objExitBtn.SetActive(true);
                objChangeBtn.SetActive(false);

                // Sharing is offered only for quality 4 or 5 opened from origin -2. In both
                // branches the understand button appears only at player level 8 or above, placed
                // at x = 130 with exit at x = -130.
                if (quality >= 4 && quality <= 5 && preUI == -2)
                {
                    objGameShareBtn.SetActive(true);
                    if (PlayerInfo.GetIns().lv >= 8)
                    {
                        objUnderstandBtn.SetActive(true);
                        objExitBtn.transform.localPosition = new UnityEngine.Vector3(-130f, -400f, 0f);
                        objUnderstandBtn.transform.localPosition = new UnityEngine.Vector3(130f, -400f, 0f);
                    }
                    else
                    {
                        objUnderstandBtn.SetActive(false);
                    }
                }
                else
                {
                    if (PlayerInfo.GetIns().lv >= 8)
                    {
                        objUnderstandBtn.SetActive(true);
                        objExitBtn.transform.localPosition = new UnityEngine.Vector3(-130f, -400f, 0f);
                        objUnderstandBtn.transform.localPosition = new UnityEngine.Vector3(130f, -400f, 0f);
                    }
                    else
                    {
                        objUnderstandBtn.SetActive(false);
                    }
                }

                //当技能已达到最高级时，理解按钮变灰色，并置成不可点击状态
                IDictionary skillData = BaseData.GetInst().GetMixData(iResID);
                int nextId = int.Parse(skillData["nextid"].ToString());
                UISprite objUnderstandRealBtn = GameTools.GetComponent<UISprite>("2_SkillInfo_Btn_Understand_bg", wndObject);
                if (nextId == 0)
                {
                    GameTools.SetImage(objUnderstandRealBtn, _atlasName, _btn_NoUseName);
                }
                else
                {
                    GameTools.SetImage(objUnderstandRealBtn, _atlasName, _btn_UseName);
                }
                objUnderstandRealBtn.transform.localScale = new UnityEngine.Vector3(160f, 65f, 1f);
                break;
            case BtnShowType.ChangeAndClose:
                //按钮定位
                objExitBtn.transform.localPosition = new UnityEngine.Vector3(-130f, -400f, 0f);
                objChangeBtn.transform.localPosition = new UnityEngine.Vector3(130f, -400f, 0f);
                //按钮显示
                objUnderstandBtn.SetActive(false);
                objExitBtn.SetActive(true);
                objChangeBtn.SetActive(true);
                break;
            case BtnShowType.Change_Understand_Close:
                //按钮显示
                objExitBtn.SetActive(true);
                objChangeBtn.SetActive(true);
                // At player level 8 or above, three buttons sit at x = -170, 0 and 170. Below that
                // level, only exit and change show, at x = -130 and 130.
                if (PlayerInfo.GetIns().lv >= 8)
                {
                    //按钮定位
                    objExitBtn.transform.localPosition = new UnityEngine.Vector3(-170f, -400f, 0f);
                    objUnderstandBtn.transform.localPosition = new UnityEngine.Vector3(0, -400f, 0f);
                    objChangeBtn.transform.localPosition = new UnityEngine.Vector3(170f, -400f, 0f);
                    //按钮显示
                    objUnderstandBtn.SetActive(true);
                    //当技能已达到最高级时，理解按钮变灰色，并置成不可点击状态
                    IDictionary skillData2 = BaseData.GetInst().GetMixData(iResID);
                    int nextId2 = int.Parse(skillData2["nextid"].ToString());
                    UISprite objUnderstandRealBtn2 = GameTools.GetComponent<UISprite>("2_SkillInfo_Btn_Understand_bg", wndObject);
                    if (nextId2 == 0)
                    {
                        GameTools.SetImage(objUnderstandRealBtn2, _atlasName, _btn_NoUseName);
                    }
                    else
                    {
                        GameTools.SetImage(objUnderstandRealBtn2, _atlasName, _btn_UseName);
                    }
                    objUnderstandRealBtn2.transform.localScale = new UnityEngine.Vector3(160f, 65f, 1f);
                }
                else
                {
                    objUnderstandBtn.SetActive(false);
                    objExitBtn.transform.localPosition = new UnityEngine.Vector3(-130f, -400f, 0f);
                    objChangeBtn.transform.localPosition = new UnityEngine.Vector3(130f, -400f, 0f);
                }
                break;
            case BtnShowType.None:
                // The change button is not touched here, so it keeps whatever state an earlier
                // call gave it.
                objUnderstandBtn.SetActive(false);
                objExitBtn.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void NoShowSkillIcon()
    {
        // This swaps the skill texture for the Wen sprite. ShowSkillIcon re-enables only the
        // texture and does not hide the Wen sprite again.
        NGUITools.SetActive(sprtSkillImg.gameObject, false);
        NGUITools.SetActive(skillWenSprite.gameObject, true);
    }

    public void ShowSkillIcon()
    {
        NGUITools.SetActive(sprtSkillImg.gameObject, true);
    }

    //! 获取技能的类型名字
    public string GetSkillTypeName(int pro)
    {
        // Maps a skill type id to a display name used by both type labels. Several ids share the
        // same name, and ids outside 1 to 21 fall back to the same text as id 1.
        switch (pro)
        {
            case 1:
                return "耐久";
            case 2:
                return "单攻";
            case 3:
                return "群攻";
            case 4:
                return "防御";
            case 5:
                return "敏捷";
            case 6:
                return "闪避";
            case 7:
                return "耐久";
            case 8:
                return "攻击";
            case 9:
                return "防御";
            case 10:
                return "敏捷";
            case 11:
                return "闪避";
            case 12:
                return "防御";
            case 13:
                return "闪避";
            case 14:
                return "攻击";
            case 15:
                return "暴击";
            case 16:
                return "防御";
            case 17:
                return "命中";
            case 18:
                return "耐久";
            case 19:
                return "攻击";
            case 20:
                return "暴击";
            case 21:
                return "命中";
            default:
                return "耐久";
        }
    }
    #endregion
}
