/*
 * Popup that shows one sub-stage of a chapter: its title, its description, up to three drop items
 * and three fight rows, each with a star, exp, silver and buttons. SetToggleID stores the chapter
 * and sub-stage IDs and then calls InitToggle. InitToggle reads static config from the BaseData
 * mix and prop tables and player progress from the ToggleMgr ToggleVo record, then binds click
 * handlers by name on wndObject. Buttons carry UIData payloads that hold the item ID or a row
 * index and a count. Show and Close hand opening and closing over to the PopWndBase animation
 * helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 社会小关弹出框
/// </summary>
public class SocietyChildWnd : PopWndBase
{

    private GameObject soc_child_mask;
    private GameObject soc_child_panel;

    /// <summary>
    /// Set only through SetToggleID; it keys the mix data lookup, the drop list and GetToggleID.
    /// </summary>
    private int toggleID = 0;		//小关ID

    /// <summary>
    /// Used only together with toggleID to fetch the progress record in InitToggle.
    /// </summary>
    private int chapterID = 0;		

    public SocietyChildWnd()
    { }

    /// <summary>
    /// 设置小关ID
    /// </summary>
    /// <param name="_toggleID">小关ID</param>
    /// <param name="_chapterID">章节ID</param>
    public void SetToggleID(int _chapterID, int _toggleID)
    {
        // Both fields must be assigned before InitToggle runs, because it reads them rather than
        // taking parameters.
        toggleID = _toggleID;
        chapterID = _chapterID;
        InitToggle();
    }

    public override void InitEvent()
    {
        // The handler is passed as a string name, not a delegate, so it must match a method name
        // exactly.
        GameTools.EventClick("soc_child_close", wndObject, "OnCloseBtnClick");

    }

    public override void Show()
    {
        // Finds the panel and mask children and passes them to the base Show, together with
        // key/value pairs that name LoadSucc on wndObject as the completion callback.
        base.Show(GameTools.GetGameObject("soc_child_panel", wndObject), GameTools.GetGameObject("soc_child_mask", wndObject),
            "oncomplete", "LoadSucc", "oncompletetarget", wndObject);
    }

    public override void Close()
    {
        // Closing goes through the base delayed close, not an immediate hide.
        base.delayClose();
    }

    /// <summary>
    ///   初始化小关内容
    /// </summary>
    public void InitToggle()
    {
        // Every later int.Parse on this dictionary throws if a key is missing or holds a
        // non-numeric value.
        IDictionary mixData = BaseData.GetInst().GetMixData(toggleID);

        //小关标题
        UILabel soc_child_title = GameTools.GetComponent<UILabel>("socbg_top_title_text", wndObject);
        soc_child_title.text = mixData["name"].ToString();
        //小关介绍
        UILabel soc_child_des = GameTools.GetComponent<UILabel>("socbg_title_text", wndObject);
        soc_child_des.text = mixData["Des"].ToString();

        //可掉落道具(IDs)
        List<int> dropIDs = Manager<ToggleMgr>.GetIns().GetDropList(toggleID);

        //道具掉落
        if (dropIDs == null || dropIDs.Count == 0)//如果没有掉落 就不显示
        {
            // With no drops, the whole drop section is hidden and the three slots are left
            // untouched.
            GameTools.GetGameObject("soc_drop", wndObject).SetActive(false);
        }
        else//最多显示3个
        {
            // There are always exactly three slots, soc_img1 to soc_img3. IDs past the third are
            // ignored, and a slot with no matching entry or with ID 0 is hidden.
            for (int i = 0; i < 3; i++)
            {
                var goGO = GameTools.GetGameObject("soc_img" + (i + 1), wndObject);
                // The click is bound on every slot, including the ones hidden below.
                GameTools.EventClick("soc_img" + (i + 1), wndObject, "GoodsInformation");
                if (dropIDs.Count <= i || dropIDs[i] == 0)
                {
                    NGUITools.SetActive(goGO, false);
                }
                else
                {
                    IDictionary propData = BaseData.GetInst().GetPropData(dropIDs[i]);
                    // The cType value decides below which format the display name takes.
                    PropType proptype = (PropType)int.Parse(propData["cType"].ToString());


                    //道具图标		 
                    UISprite soc_drop_frame = GameTools.GetComponent<UISprite>("soc_img" + (i + 1) + "_frame", wndObject);
                    UISprite soc_drop_icon = GameTools.GetComponent<UISprite>("soc_img" + (i + 1) + "_icon", wndObject);
                    UILabel soc_drop_name = GameTools.GetComponent<UILabel>("soc_img" + (i + 1) + "_name", wndObject);
                    UIData mUIData = goGO.GetComponent<UIData>();
                    if (mUIData == null)
                    {
                        mUIData = goGO.AddComponent<UIData>();
                    }
                    // The slot keeps its item ID on a UIData component, which is added once and
                    // then reused on later refreshes.
                    mUIData.Data = dropIDs[i];

                    //品质
                    int qality = int.Parse(propData["quality"].ToString());
                    GameTools.SetQualitySprite(soc_drop_frame, qality);
                    GameTools.SetIconSprite(soc_drop_icon, dropIDs[i]);
                    if (proptype == PropType.Fragment)
                    {
                        var name = propData["name"].ToString();
                        // Fragment items show their name minus the last character, so a name of
                        // length 4 shows 3 characters. An empty name makes Substring throw.
                        soc_drop_name.text = GameTools.GetColorByQuality(qality) + name.Substring(0, name.Length - 1);
                    }
                    else if (proptype == PropType.Follower)
                    {
                        // Follower items keep the full name and gain the " 碎片" suffix.
                        soc_drop_name.text = GameTools.GetColorByQuality(qality) + propData["name"].ToString()+" 碎片";
                    }
                    else
                    {
                        soc_drop_name.text = GameTools.GetColorByQuality(qality) + propData["name"].ToString();
                    }
                    NGUITools.SetActive(goGO, true);
                }
            }
        }

        //获取多个参数
        ToggleVo sv = Manager<ToggleMgr>.GetIns().GetToggle(chapterID, toggleID);

        //求主次数
        int frequency = int.Parse(mixData["frequency"].ToString());

        // Without a progress record, the full configured frequency counts as remaining.
        if (sv != null)
        {
            // Remaining tries equal configured frequency minus the used count, so frequency 5 and
            // count 2 give 3.
            frequency = int.Parse(mixData["frequency"].ToString()) - sv.count;
        }

        // Integer division gives the number of whole attempts the current force pays for. For
        // example, 25 / 6 gives 4, and a physicaldemands of 0 throws DivideByZeroException.
        int power = PlayerInfo.GetIns().curforce / int.Parse(mixData["physicaldemands"].ToString());

        // This works out to the minimum of frequency, power and 10. For example, frequency 3 and
        // power 4 give 3, while frequency 12 and power 25 give 10.
        int maxCount = frequency > 10 ? //Vip功能对应量
            power > 10 ? 10 : power
            : frequency > power ? power : frequency;

        //显示三个按钮
        for (int i = 0; i < 3; i++)
        {
            UILabel soc_exp = GameTools.GetComponent<UILabel>("soc_fight" + (i + 1) + "_exp", wndObject);
            UILabel soc_silver = GameTools.GetComponent<UILabel>("soc_fight" + (i + 1) + "_silver", wndObject);
            UISprite soc_star = GameTools.GetComponent<UISprite>("soc_fight" + (i + 1) + "_star", wndObject);
            UIImageButton soc_btn_fight = GameTools.GetComponent<UIImageButton>("soc_fight" + (i + 1) + "_btn_fight", wndObject);//战
            UIImageButton soc_btns_fight = GameTools.GetComponent<UIImageButton>("soc_fight" + (i + 1) + "_btn_fights", wndObject);//战斗
            // Row i scales by 1.0, 1.3 and 1.6 before rounding, so a FollowerEXP of 100 shows 100,
            // 130 and 160. Silver is scaled the same way.
            soc_exp.text = Mathf.RoundToInt((int.Parse(mixData["FollowerEXP"].ToString()) * (1.0f + 0.3f * i))).ToString();
            soc_silver.text = Mathf.RoundToInt(int.Parse(mixData["obtainMoney"].ToString()) * (1.0f + 0.3f * i)).ToString();
            var goldImgFight = GameTools.GetGameObject("soc_fight_gold" + (i + 1), wndObject);
            var goldImgFights = GameTools.GetGameObject("soc_fights_gold" + (i + 1), wndObject);

            UIData mUIData = soc_btn_fight.gameObject.GetComponent<UIData>();
            if (mUIData == null)
            {
                mUIData = soc_btn_fight.gameObject.AddComponent<UIData>();
            }

            // The single-fight button payload is the row index plus -1, unlike the sweep payload,
            // which carries an actual count.
            int[] famvk = { i, -1 };
            mUIData.Data = famvk;

            // The gold icons appear on both buttons only when maxCount is 0 or negative; later
            // branches may override this per button.
            if (maxCount > 0)
            {
                goldImgFights.SetActive(false);
                goldImgFight.SetActive(false);
            }
            else
            {
                goldImgFights.SetActive(true);
                goldImgFight.SetActive(true);
            }

            // With no progress, only row 0 can be fought. The other rows get the Toggle109 image,
            // the OnFightBtnClick_No handler and no gold icon, every star is empty and every sweep
            // button is hidden.
            if (sv == null)
            {
                if (i == 0)
                {
                    GameTools.SetImgBtn(soc_btn_fight, "BXJG_AtlasToggle", "Toggle108", "Toggle108", "Toggle108", "Toggle108", true);
                    GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fight", wndObject, "OnFightBtnClick");
                }
                else
                {
                    GameTools.SetImgBtn(soc_btn_fight, "BXJG_AtlasToggle", "Toggle109", "Toggle109", "Toggle109", "Toggle109", true);
                    GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fight", wndObject, "OnFightBtnClick_No");
                    goldImgFight.SetActive(false);
                }


                GameTools.SetImage(soc_star, "BXJG_AtlasToggle", starImgName(true, i), 1.0f);
                NGUITools.SetActive(soc_btns_fight.gameObject, false);
            }
            else if (i < sv.star)
            {
                // Rows below sv.star count as earned. They show the filled star and an enabled
                // fight button, and the sweep button's state depends on level and cooldown.
                GameTools.SetImage(soc_star, "BXJG_AtlasToggle", starImgName(false, i), 1.0f);

                GameTools.SetImgBtn(soc_btn_fight, "BXJG_AtlasToggle", "Toggle108", "Toggle108", "Toggle108", "Toggle108", true);
                GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fight", wndObject, "OnFightBtnClick");

                UILabel socZhanCI = GameTools.GetComponent<UILabel>("soc_fight" + (i + 1) + "_count", wndObject); //战斗次数


                // Below level 15, the sweep button shows the count min(frequency, 10) but uses the
                // Toggle109 image and routes to OnLevelLower.
                if (PlayerInfo.GetIns().lv < 15)  //小于15级
                {

                    int count = int.Parse(mixData["frequency"].ToString()) > 10 ? //Vip功能对应量
                        10
                        : int.Parse(mixData["frequency"].ToString());
                    socZhanCI.text = ZhanCString(count);
                    GameTools.SetImgBtn(soc_btns_fight, "BXJG_AtlasToggle", "Toggle109", "Toggle109", "Toggle109", "Toggle109", true);
                    GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fights", wndObject, "OnLevelLower");

                }
                else if (Manager<ToggleMgr>.GetIns().remainTime == 0)  //不小于15级
                {
                    //通过UIData控件绑定data
                    UIData UIDataMgr = soc_btns_fight.gameObject.GetComponent<UIData>();
                    if (UIDataMgr == null)
                    {
                        UIDataMgr = soc_btns_fight.gameObject.AddComponent<UIData>();
                    }
                    GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fights", wndObject, "OnFightBtnClick");

                    // aa starts at maxCount. When it is 0 or less, the label instead shows
                    // min(frequency, 10), and the button switches to Toggle109 with the gold icon
                    // visible. Either way, the payload {i, aa} holds what the label shows.
                    int aa = maxCount;
                    if (maxCount > 0)
                    {
                        GameTools.SetImgBtn(soc_btns_fight, "BXJG_AtlasToggle", "Toggle108", "Toggle108", "Toggle108", "Toggle108", true);
                    }
                    else
                    {
                        aa = int.Parse(mixData["frequency"].ToString()) > 10 ? //Vip功能对应量
                        10
                        : int.Parse(mixData["frequency"].ToString());
                        GameTools.SetImgBtn(soc_btns_fight, "BXJG_AtlasToggle", "Toggle109", "Toggle109", "Toggle109", "Toggle109", true);
                        goldImgFights.SetActive(true);
                    }


                    socZhanCI.text = ZhanCString(aa);//文字战斗次数
                    int[] num = { i, aa };
                    UIDataMgr.Data = num;//绑定data
                }
                else
                {
                    // A nonzero remainTime shows the literal text "00:00" and routes the sweep
                    // button to OnClearCDBtnClick, with the gold icon visible.
                    NGUITools.SetActive(soc_btns_fight.gameObject, true);
                    socZhanCI.text = "00:00";
                    GameTools.SetImgBtn(soc_btns_fight, "BXJG_AtlasToggle", "Toggle108", "Toggle108", "Toggle108", "Toggle108", true);
                    GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fights", wndObject, "OnClearCDBtnClick");

                    goldImgFights.SetActive(true);
                }
            }
            else if (i == sv.star)
            {
                // The row equal to sv.star is the next star to earn. It is fightable with an empty
                // star, and its sweep button is hidden.
                GameTools.SetImage(soc_star, "BXJG_AtlasToggle", starImgName(true, i), 1.0f);

                GameTools.SetImgBtn(soc_btn_fight, "BXJG_AtlasToggle", "Toggle108", "Toggle108", "Toggle108", "Toggle108", true);
                GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fight", wndObject, "OnFightBtnClick");
                NGUITools.SetActive(soc_btns_fight.gameObject, false);
            }
            else
            {
                // Rows above sv.star are locked the same way as rows 1 and 2 when there is no
                // progress record.
                GameTools.SetImage(soc_star, "BXJG_AtlasToggle", starImgName(true, i), 1.0f);

                GameTools.SetImgBtn(soc_btn_fight, "BXJG_AtlasToggle", "Toggle109", "Toggle109", "Toggle109", "Toggle109", true);
                GameTools.EventClick("soc_fight" + (i + 1) + "_btn_fight", wndObject, "OnFightBtnClick_No");
                goldImgFight.SetActive(false);
                NGUITools.SetActive(soc_btns_fight.gameObject, false);
            }
        }
    }

    string ZhanCString(int count)
    {
        // For example, a count of 3 gives "战3次".
        string str = "战" + count + "次";
        return str;
    }

    string starImgName(bool nullStar, int i)
    {
        if (nullStar)
        {
            // Row i maps to sprite number 76 + i, and the suffix picks the variant: "_2" for
            // unearned calls, "_1" for earned ones. For example, row 2 unearned gives
            // "Toggle78_2".
            return string.Format("Toggle{0}_2", 76 + i);
        }
        else
        {
            return string.Format("Toggle{0}_1", 76 + i);
        }
    }

    public int GetToggleID()
    {
        // Returns the ID from the last SetToggleID call, or 0 if it was never called.
        return toggleID;
    }
}
