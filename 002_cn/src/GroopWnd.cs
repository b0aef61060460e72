/*
 * Drives a follower training popup with two panels that never show together: a main panel with the
 * follower's current trained stat bonuses and the cost of three training tiers, and an accept
 * panel that previews a new roll against those bonuses. SetFoll stores the follower, asks the
 * server for its cultivate info, fills the header and opens the main panel. Cultivate opens the
 * preview, and AcceptCultivate goes back to the main panel. Server replies arrive through
 * Messenger listeners that are registered in Show and removed in Hide or Close. consumePotential
 * and tempPotential carry the potential figure from the reply, through the preview, to acceptance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroopWnd : PopWndBase
{
    /// <summary>
    /// Main panel; ShowGroopPanel and HideGroopPanel toggle it together with objBtnCultivate and
    /// objBtnClose.
    /// </summary>
    private GameObject objGroopPanel;
    /// <summary>
    /// Preview panel; ShowAcceptPanel and HideAcceptPanel toggle it as a pair with
    /// objAcceptBtnPanel.
    /// </summary>
    private GameObject objAcceptPanel;

    private GameObject objAcceptBtnPanel;
    private GameObject objBtnCultivate;
    private GameObject objBtnClose;

    /// <summary>
    /// Header button whose sprite SetFoll sets from the follower's quality.
    /// </summary>
    private UIImageButton btnFoll;
    private UISprite sprtFollFrame;
    private UISprite sprtFoll;
    private UILabel lblName;
    private UILabel lblLv;
    private UILabel lblPotentialLimit;

    /// <summary>
    /// Set 1 belongs to the main panel: stat icons and totals, with the Add1 labels showing the
    /// follower's current train bonuses.
    /// </summary>
    private UISprite sprtHp1;
    private UISprite sprtAttack1;
    private UISprite sprtDefense1;
    private UISprite sprtAgility1;
    private UILabel lblHp1;
    private UILabel lblAttack1;
    private UILabel lblDefense1;
    private UILabel lblAgility1;

    private UILabel lblHpAdd1;
    private UILabel lblAttackAdd1;
    private UILabel lblDefenseAdd1;
    private UILabel lblAgilityAdd1;


    /// <summary>
    /// Set 2 belongs to the preview panel: the Add2 labels show the rolled values, and each arrow
    /// shows whether the roll is above or below the current train bonus.
    /// </summary>
    private UISprite sprtHp2;
    private UISprite sprtAttack2;
    private UISprite sprtDefense2;
    private UISprite sprtAgility2;
    private UISprite sprtHpArrow;
    private UISprite sprtAttackArrow;
    private UISprite sprtDefenseArrow;
    private UISprite sprtAgilityArrow;
    private UILabel lblHp2;
    private UILabel lblAttack2;
    private UILabel lblDefense2;
    private UILabel lblAgility2;
    private UILabel lblHpAdd2;
    private UILabel lblAttackAdd2;
    private UILabel lblDefenseAdd2;
    private UILabel lblAgilityAdd2;


    private UILabel lblPotential;

    /// <summary>
    /// Tier selectors read by GetGroopType, where the first checked box in low, median, high order
    /// wins.
    /// </summary>
    private UICheckbox ckbLowLever;
    private UICheckbox ckbMedianLever;
    private UICheckbox ckbHighLever;

    /// <summary>
    /// lblLowDan shows how many of item 71904 the low tier needs, in red when the bag holds fewer.
    /// The two price labels show the ingot costs, and lblDanNum shows how many of the item the bag
    /// holds.
    /// </summary>
    private UILabel lblLowDan;
    private UILabel lblMedianPrice;
    private UILabel lblHighPrice;
    private UILabel lblDanNum;

    /// <summary>
    /// Follower being trained. It is null until SetFoll receives one, and ShowGroopPanel and
    /// ShowAcceptPanel stop filling values while it is null.
    /// </summary>
    private FollowerVo follVo;
    /// <summary>
    /// Config row for the follower's resId from BaseData.GetMixData, read for the CEDuality quality
    /// and the name.
    /// </summary>
    private IDictionary baseData;

    /// <summary>
    /// Accepted potential baseline. It is set from the cultivate-info reply and replaced by
    /// tempPotential in AcceptCultivate, and ShowAcceptPanel colors the preview potential against
    /// it.
    /// </summary>
    private int consumePotential; 
    /// <summary>
    /// Pending potential: first the reply value, then the preview's ConsumePotential, copied into
    /// consumePotential only on acceptance.
    /// </summary>
    private int tempPotential;
    private string BXJG_AtlasMainUI = "BXJG_AtlasMainUI";
    /// <summary>
    /// Sprite shown when a rolled value is below the current train bonus; the next field is the
    /// sprite shown when it is above.
    /// </summary>
    private string xiajiantouName = "jineng_5";
    private string shangjiantouName = "jineng_6";

    public GroopWnd()
    {
    }

    /// <summary>
    /// Caches every widget by name under wndObject and binds the four buttons to handler names.
    /// Every other method here reads these fields, so this must run first. The low tier is
    /// pre-checked so GetGroopType starts with a selection.
    /// </summary>
    public override void InitEvent()
    {
        objAcceptBtnPanel = GameTools.GetGameObject("Groop_Obj_AcceptBtnPanel", wndObject);
        objAcceptPanel = GameTools.GetGameObject("Groop_Obj_AcceptPanel", wndObject);
        objGroopPanel = GameTools.GetGameObject("Groop_Obj_GroopPanel", wndObject);
        objBtnCultivate = GameTools.GetGameObject("Groop_Btn_Cultivate", wndObject);
        objBtnClose = GameTools.GetGameObject("Groop_Btn_ExitGroop", wndObject);
        btnFoll = GameTools.GetComponent<UIImageButton>("Groop_Btn_Hight", wndObject);
        sprtFollFrame = GameTools.GetComponent<UISprite>("Groop_Sprt_FollFrame", wndObject);
        sprtFoll = GameTools.GetComponent<UISprite>("Groop_Sprt_FollImg", wndObject);
        lblName = GameTools.GetComponent<UILabel>("Groop_Lbl_Name", wndObject);
        lblLv = GameTools.GetComponent<UILabel>("Groop_Lbl_Lv", wndObject);
        lblPotentialLimit = GameTools.GetComponent<UILabel>("Groop_Lbl_PotentialLimit", wndObject);

        sprtHp1 = GameTools.GetComponent<UISprite>("Groop_Sprt_Blood1", wndObject);
        sprtAttack1 = GameTools.GetComponent<UISprite>("Groop_Sprt_Attack1", wndObject);
        sprtDefense1 = GameTools.GetComponent<UISprite>("Groop_Sprt_Defense1", wndObject);
        sprtAgility1 = GameTools.GetComponent<UISprite>("Groop_Sprt_Agility1", wndObject);
        lblHp1 = GameTools.GetComponent<UILabel>("Groop_Lbl_Blood1", wndObject);
        lblAttack1 = GameTools.GetComponent<UILabel>("Groop_Lbl_Attack1", wndObject);
        lblDefense1 = GameTools.GetComponent<UILabel>("Groop_Lbl_Defense1", wndObject);
        lblAgility1 = GameTools.GetComponent<UILabel>("Groop_Lbl_Agility1", wndObject);
        lblHpAdd1 = GameTools.GetComponent<UILabel>("Groop_Lbl_BloodAdd1", wndObject);
        lblAttackAdd1 = GameTools.GetComponent<UILabel>("Groop_Lbl_AttackAdd1", wndObject);
        lblDefenseAdd1 = GameTools.GetComponent<UILabel>("Groop_Lbl_DefenseAdd1", wndObject);
        lblAgilityAdd1 = GameTools.GetComponent<UILabel>("Groop_Lbl_AgilityAdd1", wndObject);


        sprtHp2 = GameTools.GetComponent<UISprite>("Groop_Sprt_Blood2", wndObject);
        sprtAttack2 = GameTools.GetComponent<UISprite>("Groop_Sprt_Attack2", wndObject);
        sprtDefense2 = GameTools.GetComponent<UISprite>("Groop_Sprt_Defense2", wndObject);
        sprtAgility2 = GameTools.GetComponent<UISprite>("Groop_Sprt_Agility2", wndObject);
        sprtHpArrow = GameTools.GetComponent<UISprite>("Groop_Sprt_BloodArrow", wndObject);
        sprtAttackArrow = GameTools.GetComponent<UISprite>("Groop_Sprt_AttackArrow", wndObject);
        sprtDefenseArrow = GameTools.GetComponent<UISprite>("Groop_Sprt_DefenseArrow", wndObject);
        sprtAgilityArrow = GameTools.GetComponent<UISprite>("Groop_Sprt_AgilityArrow", wndObject);
        lblHp2 = GameTools.GetComponent<UILabel>("Groop_Lbl_Blood2", wndObject);
        lblAttack2 = GameTools.GetComponent<UILabel>("Groop_Lbl_Attack2", wndObject);
        lblDefense2 = GameTools.GetComponent<UILabel>("Groop_Lbl_Defense2", wndObject);
        lblAgility2 = GameTools.GetComponent<UILabel>("Groop_Lbl_Agility2", wndObject);
        lblHpAdd2 = GameTools.GetComponent<UILabel>("Groop_Lbl_BloodAdd2", wndObject);
        lblAttackAdd2 = GameTools.GetComponent<UILabel>("Groop_Lbl_AttackAdd2", wndObject);
        lblDefenseAdd2 = GameTools.GetComponent<UILabel>("Groop_Lbl_DefenseAdd2", wndObject);
        lblAgilityAdd2 = GameTools.GetComponent<UILabel>("Groop_Lbl_AgilityAdd2", wndObject);

        lblPotential = GameTools.GetComponent<UILabel>("Groop_Lbl_Potential", wndObject);
        lblDanNum = GameTools.GetComponent<UILabel>("Groop_Lbl_Medicine", wndObject);
        lblLowDan = GameTools.GetComponent<UILabel>("Groop_Lbl_LowDan", wndObject);
        lblMedianPrice = GameTools.GetComponent<UILabel>("Groop_Lbl_MudiamPrice", wndObject);
        lblHighPrice = GameTools.GetComponent<UILabel>("Groop_Lbl_HighPrice", wndObject);

        ckbLowLever = GameTools.GetComponent<UICheckbox>("Groop_Ckb_Low", wndObject);
        ckbMedianLever = GameTools.GetComponent<UICheckbox>("Groop_Ckb_Mudiam", wndObject);
        ckbHighLever = GameTools.GetComponent<UICheckbox>("Groop_Ckb_High", wndObject);

        ckbLowLever.isChecked = true;

        GameTools.EventClick("Groop_Btn_ExitGroop", wndObject, "OnExitLv1BtnClick");
        GameTools.EventClick("Groop_Btn_Cultivate", wndObject, "OnCultivateBtnClick");
        GameTools.EventClick("Groop_Btn_Accept", wndObject, "OnAcceptBtnClick");        
        GameTools.EventClick("Groop_Btn_ExitAccept", wndObject, "OnExitLv2BtnClick");
            
    }

    /// <summary>
    /// Hide and Close remove the same two listeners, so bag and cultivate replies reach this window
    /// only while it is shown.
    /// </summary>
    public override void Show()
    {
        Show(wndObject);
        Messenger.AddListener(EventID.NetBagData, OnGetBagInfoDelegate);
        Messenger.AddListener<FollowerVo, int>(EventID.GetCultivateInfo, OnGetCultivateInfoDelegate);
    }

    public override void Hide()
    {
        Messenger.RemoveListener(EventID.NetBagData, OnGetBagInfoDelegate);
        Messenger.RemoveListener<FollowerVo, int>(EventID.GetCultivateInfo, OnGetCultivateInfoDelegate);
        base.Hide();
    }

    /// <summary>
    /// Unlike Hide, this does not call base.Hide; after unhooking the listeners it hands teardown
    /// to delayClose.
    /// </summary>
    public override void Close()
    {
        Messenger.RemoveListener(EventID.NetBagData, OnGetBagInfoDelegate);
        Messenger.RemoveListener<FollowerVo, int>(EventID.GetCultivateInfo, OnGetCultivateInfoDelegate);
        delayClose();
    }

    /// <summary>
    /// Reply to SendFollowerCultivateInfo. It writes the four totals to both panels and seeds both
    /// potential fields with the server value. For example, a potential of 30 sets consumePotential
    /// and tempPotential to 30, so a later preview of 30 shows green.
    /// </summary>
    private void OnGetCultivateInfoDelegate(FollowerVo f, int potential)
    {
        lblAgility1.text = GameTools.FormatDigitText(f.dexValue);
        lblAttack1.text = GameTools.FormatDigitText(f.attValue);
        lblHp1.text = GameTools.FormatDigitText(f.hpValue);
        lblDefense1.text = GameTools.FormatDigitText(f.defValue);

        lblAgility2.text = GameTools.FormatDigitText(f.dexValue);
        lblAttack2.text = GameTools.FormatDigitText(f.attValue);
        lblHp2.text = GameTools.FormatDigitText(f.hpValue);
        lblDefense2.text = GameTools.FormatDigitText(f.defValue);

        tempPotential = potential;
        consumePotential = potential;
    }

    /// <summary>
    /// A null follower clears follVo and returns, leaving the widgets as they were. Otherwise the
    /// method requests the cultivate info and loads the config row. It then sets the quality frame,
    /// button, colored name, level and the stat icon colors for both panels, and finally opens the
    /// main panel.
    /// </summary>
    public void SetFoll(FollowerVo f)
    {
        follVo = f;
        if (f == null)
            return;
        SessionMgr.Instance().SendFollowerCultivateInfo((uint)f.instId);
        baseData = BaseData.GetInst().GetMixData(follVo.resId);

        // Quality drives the frame, the button sprite and the name color; int.Parse throws unless
        // the entry's text is an integer.
        int quality = int.Parse(baseData["CEDuality"].ToString());

        GameTools.SetQualitySprite(sprtFollFrame, quality);
        GameTools.SetFollSMSprite(sprtFoll, follVo.resId);
        GameTools.SetQualityBtnSprite(btnFoll, quality);
        lblName.text = GameTools.GetColorByQuality(quality) + baseData["name"].ToString();

        lblLv.text = follVo.lv.ToString();

        // The agility icons take their color from GetintGrowthColor, and the other three use their
        // own stat's color getter.
        GameTools.SetFollProImgColor(sprtHp1, Manager<FollowerMgr>.GetIns().GetHPColor(follVo.resId));
        GameTools.SetFollProImgColor(sprtAttack1, Manager<FollowerMgr>.GetIns().GetAttColor(follVo.resId));
        GameTools.SetFollProImgColor(sprtDefense1, Manager<FollowerMgr>.GetIns().GetDefColor(follVo.resId));
        GameTools.SetFollProImgColor(sprtAgility1, Manager<FollowerMgr>.GetIns().GetintGrowthColor(follVo.resId));

        GameTools.SetFollProImgColor(sprtHp2, Manager<FollowerMgr>.GetIns().GetHPColor(follVo.resId));
        GameTools.SetFollProImgColor(sprtAttack2, Manager<FollowerMgr>.GetIns().GetAttColor(follVo.resId));
        GameTools.SetFollProImgColor(sprtDefense2, Manager<FollowerMgr>.GetIns().GetDefColor(follVo.resId));
        GameTools.SetFollProImgColor(sprtAgility2, Manager<FollowerMgr>.GetIns().GetintGrowthColor(follVo.resId));

        ShowGroopPanel();
    }

    /// <summary>
    /// Hides the preview and shows the main panel. If a follower is set, it fills the potential
    /// cap, the four train bonuses and the tier costs. A positive bonus shows in green with a plus
    /// sign, a negative one in red with the number's own minus, and zero leaves the label blank.
    /// For example, trainAttack 5 shows a green "+5" and -3 shows a red "-3".
    /// </summary>
    public void ShowGroopPanel()
    {
        HideAcceptPanel();
        // Toggles only when the panel is inactive, so an already visible panel is left as is.
        if (!NGUITools.GetActive(objGroopPanel))
        {
            NGUITools.SetActive(objGroopPanel, true);
            NGUITools.SetActive(objBtnCultivate, true);
            NGUITools.SetActive(objBtnClose, true);
        }
        // With no follower the panel opens still showing whatever values it held before.
        if (follVo == null)
            return;
        lblPotentialLimit.text = Manager<FollowerMgr>.GetIns().GetPotentialCaps(follVo).ToString();
        // The agility label shows trainIntellect, the same bonus ShowAcceptPanel compares the
        // rolled dexValue against.
        if (follVo.trainIntellect > 0)
        {
            lblAgilityAdd1.text = GameTools.EncodeColor(Color.green) + "+" + follVo.trainIntellect;
        }
        else if (follVo.trainIntellect < 0)
        {
            lblAgilityAdd1.text = GameTools.EncodeColor(Color.red) + follVo.trainIntellect;
        }
        else
        {
            lblAgilityAdd1.text = string.Empty;
        }
        if (follVo.trainAttack > 0)
        {
            lblAttackAdd1.text = GameTools.EncodeColor(Color.green) + "+" + follVo.trainAttack;
        }
        else if (follVo.trainAttack < 0)
        {
            lblAttackAdd1.text = GameTools.EncodeColor(Color.red) + follVo.trainAttack;
        }
        else
        {
            lblAttackAdd1.text = string.Empty;
        }
        if (follVo.trainHp > 0)
        {
            lblHpAdd1.text = GameTools.EncodeColor(Color.green) + "+" + follVo.trainHp;
        }
        else if (follVo.trainHp < 0)
        {
            lblHpAdd1.text = GameTools.EncodeColor(Color.red) + follVo.trainHp;
        }
        else
        {
            lblHpAdd1.text = string.Empty;
        }
        if (follVo.trainDefense > 0)
        {
            lblDefenseAdd1.text = GameTools.EncodeColor(Color.green) + "+" + follVo.trainDefense;
        }
        else if (follVo.trainDefense < 0)
        {
            lblDefenseAdd1.text = GameTools.EncodeColor(Color.red) + follVo.trainDefense;
        }
        else
        {
            lblDefenseAdd1.text = string.Empty;
        }

        // Tier costs: the item count for the low tier, then GetTrainIngotNum with true for median
        // and false for high, the same pairing CanGrooop checks.
        int immortalityNum = Manager<FollowerMgr>.GetIns().GetTrainImmortalityNum(follVo);
        int costInotNum = Manager<FollowerMgr>.GetIns().GetTrainIngotNum(follVo, true);
        int costDiamondNum = Manager<FollowerMgr>.GetIns().GetTrainIngotNum(follVo, false);
        int goldNum = PlayerInfo.GetIns().gold;
        PackageVo p = Manager<PackageMgr>.GetIns().GetSingleProps(71904);
        int danNum = 0;
        if (p != null)
            danNum = p.count;
        // Red when the bag holds fewer than the low tier needs, and a missing item counts as 0.
        // For example, needing 3 while holding 2 shows a red 3.
        lblLowDan.text = (immortalityNum > danNum ? GameTools.EncodeColor(Color.red) : GameTools.EncodeColor(Color.white)) +
            immortalityNum;
        // The [fecf11] ... [-] pair wraps the number in an NGUI color tag and then closes it.
        lblMedianPrice.text = "[fecf11]" + costInotNum + "[-]";
        lblHighPrice.text = "[fecf11]" + costDiamondNum + "[-]";
        // A null or empty bag list counts as not loaded yet. The count label is left untouched and
        // a bag request is sent instead; OnGetBagInfoDelegate fills the label when NetBagData
        // arrives.
        if (Manager<PackageMgr>.GetIns().GetList() != null && Manager<PackageMgr>.GetIns().GetList().Count != 0)
        {
            if (Manager<PackageMgr>.GetIns().GetSingleProps(71904) != null)
            {
                lblDanNum.text = Manager<PackageMgr>.GetIns().GetSingleProps(71904).count.ToString();
            }
            else
            {
                lblDanNum.text = "0";
            }
        }
        else
        {
            SessionMgr.Instance().SendGetBagInfoRQ();
        }
    }

    /// <summary>
    /// Bag reply handler. It refreshes the held count of item 71904 and recolors the low-tier cost
    /// the same way ShowGroopPanel does. Both counts fall back to 0 when the follower or the item
    /// is missing.
    /// </summary>
    private void OnGetBagInfoDelegate()
    {
        PackageVo p = Manager<PackageMgr>.GetIns().GetSingleProps(71904);
        int Num = 0;
        int pNum = 0;
        if (follVo != null)
        {
            Num = Manager<FollowerMgr>.GetIns().GetTrainImmortalityNum(follVo);
        }

        if (p != null)
        {
            lblDanNum.text = p.count.ToString();
            pNum = p.count;
        }
        else
        {
            lblDanNum.text = "0";
        }
        lblLowDan.text = (Num > pNum ? GameTools.EncodeColor(Color.red) : GameTools.EncodeColor(Color.white)) +
            Num;
    }

    public FollowerVo GetFoll()
    {
        return follVo;
    }

    /// <summary>
    /// Reads the local scale before SetImage and writes it back afterward, so swapping the image
    /// leaves the arrow's scale as it was.
    /// </summary>
    private void SetImgOrigin(UISprite sprt, string atlasName, string sprtName)
    {
        if (sprt == null || sprt.transform == null)
            return;
        var temp = sprt.transform.localScale;
        GameTools.SetImage(sprt, atlasName, sprtName);
        sprt.transform.localScale = temp;
    }

    /// <summary>
    /// Opens the preview for rolled result f and compares each of its four values with the current
    /// train bonus in follVo. A higher roll gets green and the up sprite, a lower one red and the
    /// down sprite, and an equal one green with an empty sprite name. The label shows the rolled
    /// value with its sign, while a zero roll blanks the label and nulls the arrow's atlas. For
    /// example, attValue 4 against trainAttack 6 shows a red "+4" with the down arrow.
    /// </summary>
    public void ShowAcceptPanel(FollowerVo f)
    {
        HideGroopPanel();
        if (!NGUITools.GetActive(objAcceptPanel))
        {
            NGUITools.SetActive(objAcceptPanel, true);
            NGUITools.SetActive(objAcceptBtnPanel, true);
        }

        // The code below reads follVo and baseData, so SetFoll must already have run with a
        // follower.
        if (follVo == null)
            return;

        lblPotentialLimit.text = Manager<FollowerMgr>.GetIns().GetPotentialCaps(follVo).ToString();
        int quality = int.Parse(baseData["CEDuality"].ToString());

        Debug.LogWarning("consumePotential : " + consumePotential);

        // A preview at or above the baseline shows green. With a baseline of 30, a preview of 30
        // is green and 29 is red.
        if (f.ConsumePotential >= consumePotential)
        {
            lblPotential.text = GameTools.EncodeColor(Color.green) + f.ConsumePotential.ToString();
        }
        else
        {
            lblPotential.text = GameTools.EncodeColor(Color.red) + f.ConsumePotential.ToString();
        }

        // Held until AcceptCultivate makes it the new baseline.
        tempPotential = f.ConsumePotential;

        string colorStr = string.Empty;
        string tempSprtStr = string.Empty;
        if (f.dexValue > follVo.trainIntellect)
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = shangjiantouName;
        }
        else if (f.dexValue < follVo.trainIntellect)
        {
            colorStr = GameTools.EncodeColor(Color.red);
            tempSprtStr = xiajiantouName;
        }
        else
        {
            colorStr = GameTools.EncodeColor(Color.green);
            // An equal roll yields an empty sprite name, and if that roll is nonzero the empty
            // name is still passed to SetImgOrigin.
            tempSprtStr = string.Empty;
        }
        if (f.dexValue > 0)
        {
            lblAgilityAdd2.text = colorStr + "+" + f.dexValue;
            SetImgOrigin(sprtAgilityArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else if (f.dexValue < 0)
        {

            lblAgilityAdd2.text = colorStr + f.dexValue;
            SetImgOrigin(sprtAgilityArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else
        {
            lblAgilityAdd2.text = string.Empty;
            // A zero roll removes the atlas rather than picking a sprite, leaving the arrow with
            // no image source.
            sprtAgilityArrow.atlas = null;
        }


        if (f.attValue > follVo.trainAttack)
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = shangjiantouName;
        }
        else if (f.attValue < follVo.trainAttack)
        {
            colorStr = GameTools.EncodeColor(Color.red);
            tempSprtStr = xiajiantouName;
        }
        else
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = string.Empty;
        }
        if (f.attValue > 0)
        {
            lblAttackAdd2.text = colorStr + "+" + f.attValue;
            SetImgOrigin(sprtAttackArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else if (f.attValue < 0)
        {
            lblAttackAdd2.text = colorStr + f.attValue;
            SetImgOrigin(sprtAttackArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else
        {
            lblAttackAdd2.text = string.Empty;
            sprtAttackArrow.atlas = null;
        }


        if (f.hpValue > follVo.trainHp)
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = shangjiantouName;
        }
        else if (f.hpValue < follVo.trainHp)
        {
            colorStr = GameTools.EncodeColor(Color.red);
            tempSprtStr = xiajiantouName;
        }
        else
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = string.Empty;
        }
        if (f.hpValue > 0)
        {
            lblHpAdd2.text = colorStr + "+" + f.hpValue;
            SetImgOrigin(sprtHpArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else if (f.hpValue < 0)
        {
            lblHpAdd2.text = colorStr + f.hpValue;
            SetImgOrigin(sprtHpArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else
        {
            lblHpAdd2.text = string.Empty;
            sprtHpArrow.atlas = null;
        }


        if (f.defValue > follVo.trainDefense)
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = shangjiantouName;
        }
        else if (f.defValue < follVo.trainDefense)
        {
            colorStr = GameTools.EncodeColor(Color.red);
            tempSprtStr = xiajiantouName;
        }
        else
        {
            colorStr = GameTools.EncodeColor(Color.green);
            tempSprtStr = string.Empty;
        }
        if (f.defValue > 0)
        {
            lblDefenseAdd2.text = colorStr + "+" + f.defValue;
            SetImgOrigin(sprtDefenseArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else if (f.defValue < 0)
        {
            lblDefenseAdd2.text = colorStr + f.defValue;
            SetImgOrigin(sprtDefenseArrow, BXJG_AtlasMainUI, tempSprtStr);
        }
        else
        {
            lblDefenseAdd2.text = string.Empty;
            sprtDefenseArrow.atlas = null;
        }
    }

    /// <summary>
    /// Returns the first checked tier in low, median, high order, and falls back to low when none
    /// is checked.
    /// </summary>
    public GroopType GetGroopType()
    {
        if (ckbLowLever.isChecked)
        {
            return GroopType.LowLever;
        }
        else if (ckbMedianLever.isChecked)
        {
            return GroopType.MedianLever;
        }
        else if (ckbHighLever.isChecked)
        {
            return GroopType.HighLever;
        }
        return GroopType.LowLever;
    }

    /// <summary>
    /// Result of CanGrooop, which never returns None.
    /// </summary>
    public enum FollState
    {
        CanGroop,
        DanLack,
        GoldLack,
        None,
    }
    public enum GroopType
    {
        LowLever,
        MedianLever,
        HighLever,
    }

    /// <summary>
    /// Checks the selected tier's cost without deducting anything. The low tier needs at least
    /// GetTrainImmortalityNum of item 71904 in the bag, and median and high need gold of at least
    /// their GetTrainIngotNum. For example, a median cost of 200 with 150 gold returns GoldLack.
    /// </summary>
    public FollState CanGrooop()
    {
        GroopType type = GetGroopType();
        switch (type)
        {
            case GroopType.LowLever:
                // A null bag list or an absent item returns DanLack, whatever count is required.
                if (Manager<PackageMgr>.GetIns().GetList() != null &&
                    Manager<PackageMgr>.GetIns().GetSingleProps(71904) != null &&
                    Manager<PackageMgr>.GetIns().GetSingleProps(71904).count >= Manager<FollowerMgr>.GetIns().GetTrainImmortalityNum(follVo))
                    return FollState.CanGroop;
                else
                    return FollState.DanLack;
            case GroopType.MedianLever:
                if (PlayerInfo.GetIns().gold >= Manager<FollowerMgr>.GetIns().GetTrainIngotNum(follVo, true))
                    return FollState.CanGroop;
                else
                    return FollState.GoldLack;
            case GroopType.HighLever:
                if (PlayerInfo.GetIns().gold >= Manager<FollowerMgr>.GetIns().GetTrainIngotNum(follVo, false))
                    return FollState.CanGroop;
                else
                    return FollState.GoldLack;
        }
        // Reached only for a GroopType value outside the three named cases.
        return FollState.CanGroop;
    }

    /// <summary>
    /// Hides the main panel and its two buttons as a group, and only when the panel is currently
    /// active.
    /// </summary>
    private void HideGroopPanel()
    {
        if (NGUITools.GetActive(objGroopPanel))
        {
            NGUITools.SetActive(objGroopPanel, false);
            NGUITools.SetActive(objBtnCultivate, false);
            NGUITools.SetActive(objBtnClose, false);
        }
    }

    private void HideAcceptPanel()
    {
        if (NGUITools.GetActive(objAcceptPanel))
        {
            NGUITools.SetActive(objAcceptPanel, false);
            NGUITools.SetActive(objAcceptBtnPanel, false);
        }
    }

    public void Cultivate(FollowerVo f)
    {
        ShowAcceptPanel(f);
    }

    /// <summary>
    /// Goes back to the main panel and refreshes it, then makes the previewed potential the
    /// baseline for later previews.
    /// </summary>
    public void AcceptCultivate()
    {
        ShowGroopPanel();
        consumePotential = tempPotential;
    }
}
