/*
 * Drives the pop-up for breaking out a card. Init binds labels, sprites and buttons by object
 * name, SetFoll fills them for one FollowerVo, and BreakOut redraws them once a break-out has been
 * processed. SetFoll reads the card's mix-data row to get three cost ids: soul, dan and a prop.
 * For each id it shows either the name, icon and held/needed count or a no-need panel. Counts and
 * break eligibility come from PackageMgr, FollowerMgr and SkillMgr on every draw, so between calls
 * the window keeps only its widget references, the card and the three ids. InitEvent must run
 * before SetFoll, because InitEvent is what calls Init.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 突破界面.
/// </summary>
public class BreakOutWnd : PopWndBase
{
    //========================卡牌===================================================================
    private UISprite sprtFrame; // 卡牌品质框
    private UISprite sprtImg; // 卡牌小图片
    private UIImageButton sprtFollBtn; // 卡牌高亮
    private UILabel lblName; // 卡牌名
    private UILabel lblPotential; // 卡牌潜力值
    private UILabel lblLever; // 卡牌飞升等级
    private UIImageButton btnBreakOut; // 突破按钮
    //======================突破丹===================================================================
    private UIImageButton breakOutDanHighFrame; // 突破丹高亮按钮
    private UISprite breakOutDanFrame; // 突破丹品质框
    private UILabel breakOutDanName; // 突破丹名字
    private UILabel breakOutDanNeedNum; // 突破丹需要数量
    private UISprite breakOutDanImg; // 突破丹图片
    //========================灵魂===================================================================
    private UIImageButton breakOutSoulHighFrame; // 灵魂高亮按钮
    private UISprite breakOutSoulFrame; // 灵魂品质框
    private UILabel breakOutSoulName; // 灵魂名字
    private UILabel breakOutSoulNeedNum; // 灵魂需要数量
    private UISprite breakOutSoulImg; // 灵魂图片
    //=======================道具====================================================================
    private UIImageButton breakOutPropHighFrame; // 道具高亮按钮
    private UISprite breakOutPropFrame; // 道具品质框
    private UILabel breakOutPropName; // 道具名字
    private UILabel breakOutPropNeedNum; // 道具需要数量
    private UISprite breakOutPropImg; // 道具图片
    //====================成员===========================================================
    private FollowerVo follVo;

    /// <summary>
    /// Cost ids taken from the card's mix-data keys flyupSynthesis, flyupSynthesis2 and
    /// flyupSynthesis3. A value of 0 or less hides that section or shows its no-need panel. They
    /// keep the previous card's values when SetFoll is given null.
    /// </summary>
    private int breakOutSoulId; // 灵魂ID
    private int breakOutDanId; // 突破丹的ID
    private int breakOutPropId; // 道具的ID

    //=================界面相关======================
    private GameObject breakOuntSoul_noNeedPanel; // 灵魂不需要物品
    private GameObject breakOuntSoul_needPanel; // 灵魂需要物品
    private GameObject breakOuntProp_noNeedPanel; // 道具不需要物品
    private GameObject breakOuntProp_needPanel; // 道具需要物品

    // 突破按钮相关图片
    private string btnBreakAtlasName = "BXJG_AtlasFollowerFormation"; // 突破按钮的图集名字
    private string btnBreakNormalName = "Follower88"; // 突破按钮可突破的图片名
    private string btnBreakDisabledName = "Follower98"; // 突破按钮不可突破的图片名

    /// <summary>
    /// 注册事件.
    /// </summary>
    public override void InitEvent()
    {
        // Init must come first, since it binds the widget fields that SetFoll and UpdateGui write
        // to.
        Init();
        // Handlers are given as method-name strings resolved against wndObject, so renaming a
        // handler method means changing the string here too.
        GameTools.EventClick("BreakOut_Btn_BreakOut", wndObject, "OnBreakOutBtnClick");
        GameTools.EventClick("BreakOut_Btn_Exit", wndObject, "OnExitBtnClick");
    }

    /// <summary>
    /// 显示界面.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("breakout_panel", wndObject));
    }

    /// <summary>
    /// 关闭界面.
    /// </summary>
    public override void Close()
    {
        delayClose();
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    private void Init()
    {
        // Each lookup uses the scene object's name exactly as written, including spellings such as
        // BreakOunt and Hight; renaming an object in the scene needs the same change here.
        sprtFrame = GameTools.GetComponent<UISprite>("BreakOut_Sprt_FollFrame", wndObject);
        sprtImg = GameTools.GetComponent<UISprite>("BreakOut_Sprt_FollImg", wndObject);
        sprtFollBtn = GameTools.GetComponent<UIImageButton>("BreakOunt_Btn_Hight", wndObject);
        lblName = GameTools.GetComponent<UILabel>("BreakOut_Lbl_Name", wndObject);
        lblPotential = GameTools.GetComponent<UILabel>("BreakOut_Lbl_Potential", wndObject);
        lblLever = GameTools.GetComponent<UILabel>("BreakOut_Lbl_Lever", wndObject);
        btnBreakOut = GameTools.GetComponent<UIImageButton>("BreakOut_Btn_BreakOut", wndObject);
        //==============突破丹=================
        breakOutDanHighFrame = GameTools.GetComponent<UIImageButton>("BreakOuntDan_Btn_Hight", wndObject);
        breakOutDanFrame = GameTools.GetComponent<UISprite>("BreakOuntDan_Sprt_FollFrame", wndObject);
        breakOutDanName = GameTools.GetComponent<UILabel>("BreakOuntDan_Label_Name", wndObject);
        breakOutDanNeedNum = GameTools.GetComponent<UILabel>("BreakOuntDan_Label_NeedNum", wndObject);
        breakOutDanImg = GameTools.GetComponent<UISprite>("BreakOuntDan_Sprt_FollImg", wndObject);
        //===============灵魂=================
        breakOuntSoul_noNeedPanel = GameTools.GetGameObject("BreakOuntSoulSMItem_NoNeedPanel", wndObject);
        breakOuntSoul_needPanel = GameTools.GetGameObject("BreakOuntSoulSMItem_NeedPanel", wndObject);
        breakOutSoulHighFrame = GameTools.GetComponent<UIImageButton>("BreakOuntSoul_Btn_Hight", wndObject);
        breakOutSoulFrame = GameTools.GetComponent<UISprite>("BreakOuntSoul_Sprt_FollFrame", wndObject);
        breakOutSoulName = GameTools.GetComponent<UILabel>("BreakOuntSoul_Label_Name", wndObject);
        breakOutSoulNeedNum = GameTools.GetComponent<UILabel>("BreakOuntSoul_Label_NeedNum", wndObject);
        breakOutSoulImg = GameTools.GetComponent<UISprite>("BreakOuntSoul_Sprt_FollImg", wndObject);
        //===============道具==================
        breakOutPropNeedNum = GameTools.GetComponent<UILabel>("BreakOuntProp_Label_NeedNum", wndObject);
        breakOuntProp_noNeedPanel = GameTools.GetGameObject("BreakOuntPropSMItem_NoNeedPanel", wndObject);
        breakOuntProp_needPanel = GameTools.GetGameObject("BreakOuntPropSMItem_NeedPanel", wndObject);
        breakOutPropName = GameTools.GetComponent<UILabel>("BreakOuntProp_Label_Name", wndObject);
        breakOutPropHighFrame = GameTools.GetComponent<UIImageButton>("BreakOuntProp_Btn_Hight", wndObject);
        breakOutPropFrame = GameTools.GetComponent<UISprite>("BreakOuntProp_Sprt_FollFrame", wndObject);
        breakOutPropImg = GameTools.GetComponent<UISprite>("BreakOuntProp_Sprt_FollImg", wndObject);
    }

    /// <summary>
    /// 设置突破相关的信息.
    /// </summary>
    /// <param name="fv">卡牌的信息.</param>
    public void SetFoll(FollowerVo fv)
    {
        // The card is stored before drawing so GetFollower and UpdateGui see it. A null card
        // resets only the card slot's frame, image, highlight and name, and leaves potential,
        // level, cost sections and the break button as they were.
        follVo = fv;
        // Quality 1 is the default used to draw the empty slot.
        int quality = 1;
        UIData cost;
        if (follVo == null)
        {
            GameTools.SetQualitySprite(sprtFrame, quality, 1);
            GameTools.SetFollSMSprite(sprtImg, 0, 1);
            GameTools.SetQualityBtnSprite(sprtFollBtn, quality);
            lblName.text = string.Empty;
        }
        else
        {
            // All card details come from the mix-data row for resId, and each int.Parse throws if
            // its entry is not an integer string.
            IDictionary catalog = BaseData.GetInst().GetMixData(follVo.resId);
            quality = int.Parse(catalog["CEDuality"].ToString());
            // The soul id is saved in a field because UpdateGui recounts souls without rereading
            // this row.
            breakOutSoulId = int.Parse(catalog["flyupSynthesis"].ToString());
            breakOutDanId = int.Parse(catalog["flyupSynthesis2"].ToString());
            breakOutPropId = int.Parse(catalog["flyupSynthesis3"].ToString());
            GameTools.SetQualitySprite(sprtFrame, quality, 1);
            GameTools.SetFollSMSprite(sprtImg, follVo.resId, 1);
            GameTools.SetQualityBtnSprite(sprtFollBtn, quality);
            lblName.text = GameTools.GetColorByQuality(quality) + catalog["name"].ToString();
            lblPotential.text = follVo.potential.ToString();
            // Level is shown out of 10; for example, flyUp 3 gives "3/10".
            lblLever.text = follVo.flyUp.ToString() + "/10";
            // A dan id of 0 or less hides only the dan name and count; its frame and icon keep
            // what was last drawn.
            if (breakOutDanId > 0)
            {
                NGUITools.SetActive(breakOutDanName.gameObject, true);
                NGUITools.SetActive(breakOutDanNeedNum.gameObject, true);
                IDictionary dic = BaseData.GetInst().GetPropData(breakOutDanId);
                int quality1 = int.Parse(dic["quality"].ToString());
                breakOutDanName.text = GameTools.GetColorByQuality(quality1) + BaseData.GetInst().GetPropData(breakOutDanId)["name"].ToString();
                // The held count is read for prop id 71919 and compared with FollowerMgr's
                // requirement. Holding 5 against a need of 4 prints a green "5/4", holding 3
                // prints a red "3/4", and an equal count is green.
                if (Manager<PackageMgr>.GetIns().GetPropCount(71919) >= Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(follVo))
                    breakOutDanNeedNum.text = GameTools.EncodeColor(Color.green) + Manager<PackageMgr>.GetIns().GetPropCount(71919) + "/" + Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(follVo);
                else
                    breakOutDanNeedNum.text = GameTools.EncodeColor(Color.red) + Manager<PackageMgr>.GetIns().GetPropCount(71919) + "/" + Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(follVo);

                // SetFoll runs again after every break-out; the button's one UIData is reused.
                cost = breakOutDanHighFrame.gameObject.GetComponent<UIData>();
                if (cost == null)
                    cost = breakOutDanHighFrame.gameObject.AddComponent<UIData>();
                // The button carries the dan id in its UIData for the click handler registered
                // next.
                cost.Data = breakOutDanId;
                GameTools.EventClick(("BreakOuntDan_Btn_Hight"), wndObject, ("onClickBreakOutDanHighFrame"));
                GameTools.SetQualityBtnSprite(breakOutDanHighFrame, quality1);
                GameTools.SetQualitySprite(breakOutDanFrame, quality1, 1);
                // The icon is looked up by the dan id itself, unlike the prop section, which goes
                // through an item id.
                GameTools.SetIconSprite(breakOutDanImg, breakOutDanId, 1);
            }
            else
            {
                NGUITools.SetActive(breakOutDanName.gameObject, false);
                NGUITools.SetActive(breakOutDanNeedNum.gameObject, false);
            }
            if (breakOutSoulId > 0)
            {
                // The soul's quality comes from its mix-data row, while its name comes from the
                // prop data under the same id.
                IDictionary dic = BaseData.GetInst().GetMixData(breakOutSoulId);
                int quality1 = int.Parse(dic["CEDuality"].ToString());
                breakOutSoulName.text = GameTools.GetColorByQuality(quality1) + BaseData.GetInst().GetPropData(breakOutSoulId)["name"].ToString();
                // Same rule as the dan count: held souls of this id at or above BreakNeedSoul show
                // green, fewer show red.
                if (Manager<FollowerMgr>.GetIns().GetSoulCount(breakOutSoulId) >= Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo))
                    breakOutSoulNeedNum.text = GameTools.EncodeColor(Color.green) + Manager<FollowerMgr>.GetIns().GetSoulCount(breakOutSoulId) + "/" + Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo);
                else
                    breakOutSoulNeedNum.text = GameTools.EncodeColor(Color.red) + Manager<FollowerMgr>.GetIns().GetSoulCount(breakOutSoulId) + "/" + Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo);

                cost = breakOutSoulHighFrame.gameObject.GetComponent<UIData>();
                if (cost == null)
                    cost = breakOutSoulHighFrame.gameObject.AddComponent<UIData>();
                // The id is stored even when no soul is needed; only the need branch below sets
                // the icon, frame and click handler.
                cost.Data = breakOutSoulId;
                // A requirement of 0 shows the no-need panel even though the card has a soul id.
                if (Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo) == 0)
                {
                    breakOuntSoul_noNeedPanel.SetActive(true);
                    breakOuntSoul_needPanel.SetActive(false);
                    NGUITools.SetActive(breakOutSoulName.gameObject, false);
                    NGUITools.SetActive(breakOutSoulNeedNum.gameObject, false);
                }
                else
                {
                    breakOuntSoul_noNeedPanel.SetActive(false);
                    breakOuntSoul_needPanel.SetActive(true);
                    GameTools.SetQualityBtnSprite(breakOutSoulHighFrame, quality1);
                    GameTools.SetQualitySprite(breakOutSoulFrame, quality1, 1);
                    GameTools.SetIconSprite(breakOutSoulImg, breakOutSoulId, 1);
                    GameTools.EventClick(("BreakOuntSoul_Btn_Hight"), wndObject, ("OnClickBreakOutSoulHighFrame"));
                    NGUITools.SetActive(breakOutSoulName.gameObject, true);
                    NGUITools.SetActive(breakOutSoulNeedNum.gameObject, true);
                }
            }
            else
            {
                // With no soul id, the section shows the no-need panel.
                breakOuntSoul_noNeedPanel.SetActive(true);
                breakOuntSoul_needPanel.SetActive(false);
                NGUITools.SetActive(breakOutSoulName.gameObject, false);
                NGUITools.SetActive(breakOutSoulNeedNum.gameObject, false);
            }

            if (breakOutPropId > 0)
            {
                // The prop id points to a mix-data row whose itemid is used for the name, quality
                // and icon, while the prop id itself is what gets counted and stored on the
                // button.
                IDictionary dic = BaseData.GetInst().GetMixData(breakOutPropId);
                int itemId = int.Parse(dic["itemid"].ToString());
                IDictionary dicProp = BaseData.GetInst().GetPropData(itemId);
                int quality1 = int.Parse(dicProp["quality"].ToString());
                breakOutPropName.text = GameTools.GetColorByQuality(quality1) + dicProp["name"].ToString();
                // The need is fixed at one. A GetSkillNum of 2 prints a green "2/1", and any value
                // of 0 or less prints a red "0/1" whatever the actual number.
                int num = Manager<SkillMgr>.GetIns().GetSkillNum(breakOutPropId);
                if (num > 0)
                {
                    breakOutPropNeedNum.text = GameTools.EncodeColor(Color.green) + num + "/1";
                }
                else
                {
                    breakOutPropNeedNum.text = GameTools.EncodeColor(Color.red) + "0/1";
                }
                cost = breakOutPropHighFrame.gameObject.GetComponent<UIData>();
                if (cost == null)
                    cost = breakOutPropHighFrame.gameObject.AddComponent<UIData>();
                cost.Data = breakOutPropId;
                // This overload binds by the GameObject instead of by name.
                GameTools.EventClick(breakOutPropHighFrame.gameObject, wndObject, ("OnClickBreakOutSkillHighFrame"));
                GameTools.SetQualityBtnSprite(breakOutPropHighFrame, quality1);
                GameTools.SetQualitySprite(breakOutPropFrame, quality1, 1);
                GameTools.SetIconSprite(breakOutPropImg, itemId, 1);
                breakOuntProp_noNeedPanel.SetActive(false);
                breakOuntProp_needPanel.SetActive(true);
                NGUITools.SetActive(breakOutPropName.gameObject, true);
                NGUITools.SetActive(breakOutPropNeedNum.gameObject, true);
            }
            else
            {
                breakOuntProp_noNeedPanel.SetActive(true);
                breakOuntProp_needPanel.SetActive(false);
                NGUITools.SetActive(breakOutPropName.gameObject, false);
                NGUITools.SetActive(breakOutPropNeedNum.gameObject, false);
            }
            // CanBreak decides the sprite: CanBreakOut shows the normal sprite and any other state
            // the disabled one. The two branches differ only in the sprite name.
            if (Manager<FollowerMgr>.GetIns().CanBreak(follVo) == FollowerMgr.FollowerState.CanBreakOut)
            {
                GameTools.SetImgBtn(btnBreakOut, btnBreakAtlasName,
                                    btnBreakNormalName, btnBreakNormalName,
                                    btnBreakNormalName, btnBreakNormalName, true);
            }
            else
            {
                GameTools.SetImgBtn(btnBreakOut, btnBreakAtlasName,
                                    btnBreakDisabledName, btnBreakDisabledName,
                                    btnBreakDisabledName, btnBreakDisabledName, true);
            }
        }
    }

    /// <summary>
    /// 获取突破的卡牌信息.
    /// </summary>
    public FollowerVo GetFollower()
    {
        // Null until SetFoll gets a card, and again whenever SetFoll was last given null.
        return follVo;
    }

    /// <summary>
    /// 更新界面显示.
    /// </summary>
    private void UpdateGui()
    {
        // Redraws only what a break-out changes in place: potential, level, dan and soul counts,
        // and the button. Names, icons and the prop count are left to SetFoll.
        if (follVo == null) return;
        lblPotential.text = follVo.potential.ToString();
        lblLever.text = follVo.flyUp.ToString() + "/10";

        // Same 71919 count and green/red rule as in SetFoll, so the two must be changed together.
        if (Manager<PackageMgr>.GetIns().GetPropCount(71919) >= Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(follVo))
            breakOutDanNeedNum.text = GameTools.EncodeColor(Color.green) + Manager<PackageMgr>.GetIns().GetPropCount(71919) + "/" + Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(follVo);
        else
            breakOutDanNeedNum.text = GameTools.EncodeColor(Color.red) + Manager<PackageMgr>.GetIns().GetPropCount(71919) + "/" + Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(follVo);

        // Uses the soul id saved by the last SetFoll for this card.
        if (Manager<FollowerMgr>.GetIns().GetSoulCount(breakOutSoulId) >= Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo))
            breakOutSoulNeedNum.text = GameTools.EncodeColor(Color.green) + Manager<FollowerMgr>.GetIns().GetSoulCount(breakOutSoulId) + "/" + Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo);
        else
            breakOutSoulNeedNum.text = GameTools.EncodeColor(Color.red) + Manager<FollowerMgr>.GetIns().GetSoulCount(breakOutSoulId) + "/" + Manager<FollowerMgr>.GetIns().BreakNeedSoul(follVo);

        if (Manager<FollowerMgr>.GetIns().CanBreak(follVo) == FollowerMgr.FollowerState.CanBreakOut)
        {
            GameTools.SetImgBtn(btnBreakOut, btnBreakAtlasName,
                                btnBreakNormalName, btnBreakNormalName,
                                btnBreakNormalName, btnBreakNormalName, true);
        }
        else
        {
            GameTools.SetImgBtn(btnBreakOut, btnBreakAtlasName,
                                btnBreakDisabledName, btnBreakDisabledName,
                                btnBreakDisabledName, btnBreakDisabledName, true);
        }
    }

    /// <summary>
    /// 突破返回信息处理.
    /// </summary>
    public void BreakOut()
    {
        // UpdateGui first redraws from the card object held now. The card is then fetched again by
        // resId and SetFoll redraws every section, so needs that depend on the new break-out
        // level, and the prop count UpdateGui skips, are recomputed.
        UpdateGui();
        if (follVo != null)
        {
            follVo = Manager<FollowerMgr>.GetIns().GetFoll(follVo.resId); // 突破后重新读取数据重新设置信息
            // A null result from GetFoll sends SetFoll down its empty-card path.
            SetFoll(follVo);
        }
    }
}
