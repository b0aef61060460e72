using UnityEngine;
using System.Collections;

/// <summary>
/// The hero details window: name, level, quality, the four stats, the gift skill and the large
/// card of one hero, read from the hero's mix data or, for an owned hero, from its FollowerVo.
/// </summary>
public class FollowerInfoWnd : PopWndBase
{
    public FollowerInfoWnd() { }

    /// <summary>
    /// Which buttons appear at the bottom of the window. CloseAndNotRelease shows only Close too,
    /// but FollowerInfoEvent then keeps the card asset loaded when the window closes (the lineup
    /// still shows it).
    /// </summary>
    public enum BtnShowType
    {
        CloseOnly,
        CloseAndShare,
        CloseAndNotRelease
    }

    #region UI组件集以及数据集

    private UITexture sprtFollImg;
    private UISprite followerWenSprite;
    private UILabel lblName;
    private UILabel lblLv;
    private UILabel lblAttack;
    private UILabel lblDefence;
    private UILabel lblBlood;
    private UILabel lblAgility;
    private UILabel lblDes;
    private UISprite sprtSkillSM;
    private UILabel lblSkillName;
    private UISprite LvLetter_sprite;
    private UISprite sprtQualityFrame;
    private GameObject objExitBtn;
    private GameObject objGameShareBtn;
    private GameObject objGroopBtn;
    private GameObject objTransferBtn;
    private GameObject objChangeBtn;

    private int preUI;              //打开本界面的窗口
    private int iResID;             //武将的resID
    private int giftSkill;          //天赋技能
    private FollowerVo follVo;      //玩家拥有的武将, 没有时为null
    private BtnShowType currType;
    #endregion

    #region UI组件管理
    public override void InitEvent()
    {
        GameTools.EventClick("1_FollowerInfo_Btn_Exit", wndObject, "OnExitBtnClick");
        GameTools.EventClick("2_FollowerInfo_Btn_GameShare", wndObject, "OnGameSharingBtnClick");
        GameTools.EventClick("3_FollowerInfo_Btn_Groop", wndObject, "OnGroopBtnClick");
        GameTools.EventClick("4_FollowerInfo_Btn_Transfer", wndObject, "OnTransferBtnClick");
        GameTools.EventClick("5_FollowerInfo_Btn_Change", wndObject, "OnChangeBtnClick");
        GameTools.EventClick("FollowerInfo_Sprt_SkillSM", wndObject, "OnSkillSMClick");

        sprtFollImg = GameTools.GetComponent<UITexture>("FollowerInfo_Sprt_Icon", wndObject);
        followerWenSprite = GameTools.GetComponent<UISprite>("FollowerInfo_Sprite_Wen", wndObject);
        lblName = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Name", wndObject);
        lblLv = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Lv", wndObject);
        lblAttack = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Attack", wndObject);
        lblDefence = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Defence", wndObject);
        lblBlood = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Blood", wndObject);
        lblAgility = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Agility", wndObject);
        lblDes = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_Des", wndObject);
        sprtSkillSM = GameTools.GetComponent<UISprite>("FollowerInfo_Sprt_SkillSM", wndObject);
        lblSkillName = GameTools.GetComponent<UILabel>("FollowerInfo_Lbl_SkillName", wndObject);
        LvLetter_sprite = GameTools.GetComponent<UISprite>("FollowerInfoLvLetter_sprite", wndObject);
        sprtQualityFrame = GameTools.GetComponent<UISprite>("FollowerInfo_QualityFrame", wndObject);
        objExitBtn = GameTools.GetGameObject("1_FollowerInfo_Btn_Exit", wndObject);
        objGameShareBtn = GameTools.GetGameObject("2_FollowerInfo_Btn_GameShare", wndObject);
        objGroopBtn = GameTools.GetGameObject("3_FollowerInfo_Btn_Groop", wndObject);
        objTransferBtn = GameTools.GetGameObject("4_FollowerInfo_Btn_Transfer", wndObject);
        objChangeBtn = GameTools.GetGameObject("5_FollowerInfo_Btn_Change", wndObject);
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("followerinfo_panel", wndObject),
             GameTools.GetGameObject("followerinfo_mask", wndObject));
    }

    public override void Close()
    {
        delayClose();
    }
    #endregion

    #region 用于外部调用的方法

    /// <summary>
    /// Shows the hero resId. isOwn says the player has this hero: its FollowerVo then gives the
    /// level and stats, and Training and Transfer are offered; otherwise the table values at level
    /// 1 are shown. _preUI is the window it was opened from.
    /// </summary>
    public void ShowInfo(int resId, bool isOwn, int _preUI = -1, BtnShowType ty = BtnShowType.CloseOnly)
    {
        iResID = resId;
        preUI = _preUI;
        currType = ty;
        follVo = isOwn ? Manager<FollowerMgr>.GetIns().GetFoll(resId) : null;

        IDictionary data = BaseData.GetInst().GetMixData(resId);
        if (data == null)
        {
            giftSkill = 0;
            SetBtnType(ty, 0);
            return;
        }

        int quality = int.Parse(data["CEDuality"].ToString());
        lblName.text = GameTools.GetColorByQuality(quality) + data["name"].ToString();
        lblDes.text = data["CEDes"].ToString();
        if (follVo != null)
        {
            lblLv.text = follVo.lv.ToString();
            lblAttack.text = GameTools.FormatDigitText(follVo.attValue);
            lblDefence.text = GameTools.FormatDigitText(follVo.defValue);
            lblBlood.text = GameTools.FormatDigitText(follVo.hpValue);
            lblAgility.text = GameTools.FormatDigitText(follVo.dexValue);
        }
        else
        {
            lblLv.text = "1";
            lblAttack.text = GameTools.FormatDigitText(int.Parse(data["forceValue"].ToString()));
            lblDefence.text = GameTools.FormatDigitText(int.Parse(data["defenseValue"].ToString()));
            lblBlood.text = GameTools.FormatDigitText(int.Parse(data["hpValue"].ToString()));
            lblAgility.text = GameTools.FormatDigitText(int.Parse(data["intellectValue"].ToString()));
        }

        GameTools.SetFollLGSprite(sprtFollImg, resId, 0.8f);
        ShowDiscipleImg();

        // The gift skill is the table's skillInitiative; 0 means the hero has none, and its icon is
        // hidden (FollowerInfoEvent ignores clicks on it then).
        giftSkill = int.Parse(data["skillInitiative"].ToString());
        IDictionary skillData = giftSkill == 0 ? null : BaseData.GetInst().GetMixData(giftSkill);
        if (skillData != null)
        {
            NGUITools.SetActive(sprtSkillSM.gameObject, true);
            GameTools.SetSkillSMSprite(sprtSkillSM, giftSkill);
            IDictionary skillProp = BaseData.GetInst().GetPropData(int.Parse(skillData["itemid"].ToString()));
            lblSkillName.text = skillProp == null ? string.Empty : skillProp["name"].ToString();
        }
        else
        {
            NGUITools.SetActive(sprtSkillSM.gameObject, false);
            lblSkillName.text = string.Empty;
        }

        SetBtnType(ty, quality);
    }

    public FollowerVo GetFoll()
    {
        return follVo;
    }

    public int GetResID()
    {
        return iResID;
    }

    public int GetGiftSkill()
    {
        return giftSkill;
    }

    public BtnShowType GetCurrType()
    {
        return currType;
    }

    public int GetPreUI()
    {
        return preUI;
    }

    /// <summary>
    /// The hero's card is shown (the player has collected it); NotSHowDiscipleImg swaps it for the
    /// placeholder sprite.
    /// </summary>
    public void ShowDiscipleImg()
    {
        NGUITools.SetActive(sprtFollImg.gameObject, true);
        NGUITools.SetActive(followerWenSprite.gameObject, false);
    }

    public void NotSHowDiscipleImg()
    {
        NGUITools.SetActive(sprtFollImg.gameObject, false);
        NGUITools.SetActive(followerWenSprite.gameObject, true);
    }

    #endregion

    #region 用于内部调用的方法

    private void SetBtnType(BtnShowType ty, int quality)
    {
        if (sprtQualityFrame != null)
        {
            sprtQualityFrame.color = GameTools.GetColor(quality);
        }
        GameTools.SetImage(LvLetter_sprite, "BXJG_AtlasStep", GameTools.GetLetterImgName(quality));

        objExitBtn.SetActive(true);
        objGameShareBtn.SetActive(ty == BtnShowType.CloseAndShare);
        // Training and Transfer work on an owned hero only; Change swaps it in the lineup it was
        // opened from.
        objGroopBtn.SetActive(follVo != null);
        objTransferBtn.SetActive(follVo != null);
        objChangeBtn.SetActive(follVo != null && ty == BtnShowType.CloseAndNotRelease);
    }
    #endregion
}
