/*
 * Fills a pop-up reward window in one of three layouts: a 30-day opening reward list, a monthly
 * sign-in calendar that ends in a full-month bonus row, and cumulative spend or recharge tiers.
 * InitEvent must run before any layout, because each layout writes into the grid, scroll panel and
 * labels it looks up. Each layout adds or reuses item prefabs under the grid and reads reward rows
 * from BaseData. Row state comes from the caller or from LandingAwardMgr, and each button is bound
 * to a named handler, with its request data stored on a UIData component. Show and Close toggle
 * the global page-move flag for the homepage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandingAwardWnd : PopWndBase
{
	private LANDDIALOG Landdialog;
    private UIGrid landingAward_Tbl;
    public UIDraggablePanel landingAward_Pnl;
    public UILabel landingAward_text_lab;
    private UILabel landingAward_title_lab;
	public enum LANDDIALOG
	{
		LAND_SIGN = 0,
		LAND_Award = 1,
        LAND_GoldAward = 2,
    }
    /// <summary>
    /// Set to true by ShowXiaoFeiAward; nothing in this class sets it back to false.
    /// </summary>
    public bool isTimer = false;
	public LANDDIALOG LD
	{
		get{return Landdialog;}
		set{Landdialog = value;}
	}
	private int[] _landIntssr;
	public int[] LInt
	{
		get{return _landIntssr;}
		set{_landIntssr = value;}
	}
	
    public override void InitEvent ()
    {
        base.InitEvent ();
        // Every lookup is by child name under wndObject, so renaming a child in the window prefab
        // breaks the matching lookup here.
        landingAward_Tbl = GameTools.GetComponent<UIGrid>("LandingAward_Tbl",wndObject);
        landingAward_Pnl = GameTools.GetComponent<UIDraggablePanel>("LandingAward_Pnl",wndObject);
        landingAward_text_lab = GameTools.GetComponent<UILabel>("LandingAward_text_lab",wndObject);
        landingAward_title_lab = GameTools.GetComponent<UILabel>("LandingAward_title_lab", wndObject);
        GameTools.EventClick("LandingAward_Btn_Close",wndObject,"OnCloseBtnClick");
    }
	
	/// <summary>
	/// Keeps Show from replaying its animation while the window is already open; Close clears it.
	/// </summary>
	private bool isShow = false;
	
    public override void Show ()
    {
		// A second Show before Close returns here, so the animation and the page-move change
		// happen only once per opening.
		if(isShow)
		{
			return;
		}
		isShow = true;
        //伸缩动画
        Show(GameTools.GetGameObject("LandingAward_panel", wndObject), GameTools.GetGameObject("LandingAward_mask", wndObject));
        // Page moving is only turned off when the homepage window exists; the flag itself is
        // global in Utility, so the homepage stays still until Close turns it back on.
        HomePageWnd homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homePageWnd != null)
        {
          
            Utility.enablePageMove = false;
        }
	}
	
	public override void Close ()
    {
        // The close is delayed through the base class, but the page-move flag and isShow are reset
        // at once.
        base.delayClose();
		
		HomePageWnd homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homePageWnd != null)
        {
            Utility.enablePageMove = true;
 
        }
		isShow = false;
    }
	
   
	/// <summary>
	/// _sr[0] says whether today's reward is already claimed (1) or still open (0), and _sr[1] is
	/// the count of claimed days; together they choose the highlighted row, the tip text and the
	/// one clickable button.
	/// </summary>
	public void ShowOpenAward(int[] _sr)
	{
        int serInt = _sr[1];
        landingAward_title_lab.text = "开服奖励";
        int arardId = 400601;
        // Example: {1, 5} gives serInt 4, so day 5 is highlighted and nothing can be claimed; {0,
        // 5} gives serInt 5, so day 6 is highlighted and its button is live.
        if (_sr[0] == 1)
        {
            serInt = _sr[1] - 1;
        }
        else if (_sr[0] == 0)
        {
            serInt = _sr[1];
        }
         // Always builds 30 rows, reading mix data 400601 to 400630 in order, one id per day.
         for (int i = 0; i < 30; i++)
            {
                
                IDictionary arardDic = BaseData.GetInst().GetMixData(arardId);
                arardId++;
                GameObject loginAwardItem =  NGUITools.AddChild(landingAward_Tbl.gameObject, PrefabMgr.Instance().GetPrefab("LandingAwardItem"));
                GameTools.GetComponent<UILabel>("LandingAward_day_lab", loginAwardItem).text = "第[FF0033]" + (i+1).ToString() + "[-]天";
                // Only the highlighted day writes the tip label under the list.
                if (serInt == i)
                {
                    int tips = int.Parse(arardDic["date1"].ToString());
                    // A positive date1 fills tip 201515 with that number. Otherwise tip 201516
                    // names the colour word and the name of the item in reward1.
                    if (tips > 0)
                    {
                        landingAward_text_lab.text = BaseData.GetInst().GetTips(201515, tips.ToString());
                           
                    }
                    else
                    {
                        IDictionary wpDic = BaseData.GetInst().GetPropData(int.Parse(arardDic["reward1"].ToString()));
                        string color = "紫";
                        // Qualities not listed keep the purple word set above.
                        switch(int.Parse(wpDic["quality"].ToString()))
                        {
                            case (int)ItemQualityType.WHITE:
                            color = "白";
                                break;
                            case (int)ItemQualityType.GREEN:
                            color = "绿";
                                break;
                            case (int)ItemQualityType.BLUE:
                            color = "蓝";
                                break;
                            case (int)ItemQualityType.PURPLE:
                            color = "紫";
                                break;
                            case (int)ItemQualityType.ORANGE:
                            color = "橙";
                               break; 
                        }
                        landingAward_text_lab.text = BaseData.GetInst().GetTips(201516, color, wpDic["name"].ToString());
                    }
                }
                //加入道具信息
                for (int n = 0; n < 3; n++)
                {
                    // The three slots map to reward1..reward3 and number1..number3 in the row; a
                    // reward id of 0 hides that slot's image.
                    if (int.Parse(arardDic["reward" + (n + 1)].ToString()) != 0)
                    {
                        SetItem(n+1,int.Parse(arardDic["reward" + (n + 1)].ToString()),int.Parse(arardDic["number" + (n + 1)].ToString()), loginAwardItem);
                    }
                    else
                    {
                        NGUITools.SetActive(GameTools.GetGameObject("LandingAward_Img"+(n+1), loginAwardItem), false);
                    }
                }
                // Days before the claimed count show the claimed marker instead of a button.
                if (i < _sr[1])
                {
                    GameObject isOK = GameTools.GetGameObject("LandingAward_Btn_Have", loginAwardItem);
                    NGUITools.SetActive(isOK, true);
                }
                else
                {
                    UIImageButton getBtn = GameTools.GetComponent<UIImageButton>("LandingAward_Btn_get", loginAwardItem);
                    NGUITools.SetActive(getBtn.gameObject, true);
                    // Only the first unclaimed day, and only when today is not yet claimed, gets
                    // the active sprite and the claim handler; every later day gets the grey
                    // sprite and OnNoClick.
                    if (i == _sr[1] && _sr[0] == 0)
                    {
                        GameTools.SetImgBtn(getBtn,"BXJG_AtlasAdventure", "Adventure_75", "Adventure_75", "Adventure_75", "Adventure_75", true);
                        GameTools.EventClick("LandingAward_Btn_get", loginAwardItem, wndObject, "OnLaningAwardClick");
                    }
                    else
                    {
						GameTools.SetImgBtn(getBtn,"BXJG_AtlasAdventure", "Adventure_76", "Adventure_76", "Adventure_76", "Adventure_76", true);
                        GameTools.EventClick("LandingAward_Btn_get", loginAwardItem, wndObject, "OnNoClick");
                    }
                }
                
                
                // Tints the whole row green for the current day.
                if (i == serInt)
                {
                    UISprite img = GameTools.GetComponent<UISprite>("LandingAwardItem_Sprite", loginAwardItem);
                    if(img!=null)
                    {
                        img.color = new Color(0,1,0,1);
                    }
                }
            }
        // Reposition lays the rows out first; then the panel scrolls to the highlighted day.
        landingAward_Tbl.Reposition();
        RePositionToggle(serInt, 30);
    }
    /// <summary>
    /// Fills reward slot _index (1 to 3) of one opening-reward row; the child names end in that
    /// index.
    /// </summary>
    private void SetItem(int _index,int _propId,int _num, GameObject _parent)
    {
        int itemid = _propId;
        // Skill rewards have no prop data of their own, so their mix-data row is followed to the
        // item id used for name, icon and quality.
        if (BaseData.GetInst().GetPropType(_propId) == PropType.Skill)
        {
            IDictionary skillDic = BaseData.GetInst().GetMixData(_propId);
            _propId = int.Parse(skillDic["itemid"].ToString());
        }
        IDictionary wpDic = BaseData.GetInst().GetPropData(_propId);
        GameObject item = GameTools.GetGameObject("LandingAward_Img" + _index, _parent);
        NGUITools.SetActive(item, true);
        UIData uv =  item.GetComponent<UIData>();
        if (uv == null) uv= item.AddComponent<UIData>();
        // UIData keeps the id from before the skill lookup, so ShowWpInfo gets the reward as
        // configured.
        uv.Data = itemid;
        GameTools.EventClick("LandingAward_Img" + _index, _parent, wndObject, "ShowWpInfo");
        if (BaseData.GetInst().GetPropType(_propId) == PropType.Follower)
        {
            GameObject soul = GameTools.GetGameObject("LandingAward_soul" + _index, _parent);
            NGUITools.SetActive(soul, true);
        }
        // Counts of 1 leave the count label as the prefab has it.
        if (_num > 1)
        {
            GameTools.GetComponent<UILabel>("LandingAward_count" + _index, _parent).text=_num.ToString();
        }
        int quality = int.Parse(wpDic["quality"].ToString());
        GameTools.GetComponent<UILabel>("LandingAward_name" + _index, _parent).text = GameTools.GetColorByQuality(quality) + wpDic["name"].ToString();
        UISprite icon = GameTools.GetComponent<UISprite>("LandingAward_icon" + _index, _parent);
        GameTools.SetIconSprite(icon, _propId, 1f);
        UISprite frame = GameTools.GetComponent<UISprite>("LandingAward_frame" + _index, _parent);
        GameTools.SetQualitySprite(frame, quality, 1f);
    }
    /// <summary>
    /// Scrolls the list so that row _day comes into view: 150 units per row, held back near the end
    /// of the list. Example with _maxDay 30: day 5 moves 750, day 28 is past 27 and moves 150 × 26
    /// = 3900.
    /// </summary>
    private void RePositionToggle(int _day,int _maxDay)
    {
        float value =150f*_day;
        if(_maxDay-3<_day)
        {
            value = 150f*(_maxDay-4);
        }
        landingAward_Pnl.MoveRelative(new Vector3(0, value, 0));
    }
    /// <summary>
    /// Builds one row per day of the current month plus one more for the full-month bonus. The date
    /// comes from LandingAwardMgr's timestamp, and signed states and make-up costs come from its
    /// lists, indexed by row.
    /// </summary>
    public void ShowSignAward()
    {
        landingAward_title_lab.text = "签到";
        landingAward_text_lab.text = "连续签到一个月可领取额外奖励！";
        DateTime curDate = GameTools.GetDateTimeByTimeStamp(Manager<LandingAwardMgr>.GetIns().timeStamp);
        // A 30-day month gives rows 0 to 30, where row 30 is the bonus.
        int days = System.DateTime.DaysInMonth(curDate.Year, curDate.Month);
        int signDayId = 400436;
        bool isOkSign = true;
        for (int i = 0; i <= days; i++)
        {
            // Ids count back from 400436, so in a 30-day month row 0 reads 400406, row 29 reads
            // 400435 and the bonus row reads 400436.
            int signId = signDayId - (days - i);
            GameObject loginAwardItem = null;
            // Rows left from an earlier call are reused by index and only missing rows are added,
            // so calling this again refreshes the calendar in place.
            if (landingAward_Tbl.transform.childCount < i + 1)
            {
                loginAwardItem = NGUITools.AddChild(landingAward_Tbl.gameObject, PrefabMgr.Instance().GetPrefab("LandingSignItem"));
            }
            else
            {
                loginAwardItem = landingAward_Tbl.transform.GetChild(i).gameObject;
            }
            if (i < days)
            {
                GameTools.GetComponent<UILabel>("LandingSign_day_lab", loginAwardItem).text = curDate.Month + "月" + (i + 1) + "日";
            }
            else
            {
                GameTools.GetComponent<UILabel>("LandingSign_day_lab", loginAwardItem).text = "连签奖励";
            }
            SetSignItem(loginAwardItem, signId, i);
            // Tints today's row green; curDate.Day is 1-based, the row index 0-based.
            if (curDate.Day - 1 == i)
            {
                UISprite img = GameTools.GetComponent<UISprite>("LandingSignItem_Sprite", loginAwardItem);
                if(img!=null)
                {
                    img.color = new Color(0,1,0,1);
                }
            }

            // The sign list must have at least days + 1 entries, since the bonus row reads index
            // days too. A 1 means signed: the claimed marker shows and the button and gold cost
            // are hidden.
            if (Manager<LandingAwardMgr>.GetIns().GetSignInfoList()[i] == 1)
            {
                GameObject isOK = GameTools.GetGameObject("LandingSign_Btn_Have", loginAwardItem);
                NGUITools.SetActive(isOK, true);
                NGUITools.SetActive(GameTools.GetGameObject("LandingSign_Btn_get", loginAwardItem), false);
                NGUITools.SetActive(GameTools.GetGameObject("LandingSign_gold", loginAwardItem), false);
                NGUITools.SetActive(GameTools.GetGameObject("LandingSign_gold_lab", loginAwardItem), false);
            }
            else
            {
                // Any unsigned day clears isOkSign. The bonus row is visited last, so by then the
                // flag tells whether every day of the month was signed.
                if (i != days)
                {
                    isOkSign = false;
                }
                UIButton getBtn = GameTools.GetComponent<UIButton>("LandingSign_Btn_get", loginAwardItem);
                NGUITools.SetActive(getBtn.gameObject, true);
                // Button payload: temp[0] is 1 for a normal sign or 2 for a make-up, and temp[1]
                // is the 1-based day, or 0 for the bonus row.
                int[] temp = new int[] { 1, 1 };
                UIData tempUV = getBtn.gameObject.GetComponent<UIData>();
                if(tempUV==null)
                {tempUV=getBtn.gameObject.AddComponent<UIData>();}
                
                if (i == days)
                {
                    temp[1] = 0;
                }
                else
                {
                    temp[1] = i + 1;
                }
                UISprite tempSprite = GameTools.GetComponent<UISprite>("LandingSign_Btn_get_bg", loginAwardItem);
                UILabel tempLab = GameTools.GetComponent<UILabel>("LandingSign_Btn_get_bg_Text", loginAwardItem);
                tempLab.text = "签到";
                // Past unsigned days become make-up signs that cost gold from the need-count list.
                // Example: on the 10th, row 3 shows "补签" with payload {2, 4}.
                if (i + 1 < curDate.Day)
                {
                    tempLab.text = "补签";
                    temp[0] = 2;
                    GameTools.SetImage(tempSprite, "BXJG_AtlasAdventure", "Adventure_75", 1);
                    GameTools.EventClick("LandingSign_Btn_get", loginAwardItem, wndObject, "OnSignAwardClick");
                    GameObject gold = GameTools.GetGameObject("LandingSign_gold", loginAwardItem);
                    NGUITools.SetActive(gold, true);
                    GameTools.GetComponent<UILabel>("LandingSign_gold_lab", loginAwardItem).text = "[fecf11]" + Manager<LandingAwardMgr>.GetIns().GetNeedCountList()[i].ToString() + "[-]";
                }
                else if (i + 1 == curDate.Day || (i == days && isOkSign))
                {
                    // Today's row, or the bonus row once the whole month is signed, is a normal
                    // sign, e.g. {1, 10} on the 10th or {1, 0} for the bonus.
                    temp[0] = 1;
                    GameTools.SetImage(tempSprite, "BXJG_AtlasAdventure", "Adventure_75", 1);
                    GameTools.EventClick("LandingSign_Btn_get", loginAwardItem, wndObject, "OnSignAwardClick");
                }
                else
                {
                    // Future days and an unearned bonus get the grey sprite and a refusing
                    // handler; their payload is still stored.
                    GameTools.SetImage(tempSprite, "BXJG_AtlasAdventure", "Adventure_76", 1);
                    if (i == days)
                    {
                        GameTools.EventClick("LandingSign_Btn_get", loginAwardItem, wndObject, "OnNoFinalSignClick");
                    }
                    else
                    {
                        GameTools.EventClick("LandingSign_Btn_get", loginAwardItem, wndObject, "OnNoSignClick");
                    }
                }
                // The payload is read back from the button's UIData by whichever handler was bound
                // above.
                tempUV.Data = temp;
            }
        }
        landingAward_Tbl.Reposition();
        // The scroll to today runs only on the first call per window instance, so refreshes after
        // signing keep the user's scroll position.
        if(isReposition)
        {
            isReposition = false;
        RePositionToggle(curDate.Day - 1, days + 1);
        }
    }
    /// <summary>
    /// Starts true so the first ShowSignAward scrolls to today.
    /// </summary>
    private bool isReposition = true;
    /// <summary>
    /// Fills one calendar row from mix data _signId: item1Id and number1 for the reward, and vip
    /// for the VIP marker.
    /// </summary>
    private void SetSignItem(GameObject _parent, int _signId, int _index, int days = 0)
    {
        // 400436 is the bonus row's id; its "double" label is reused to show the full-month
        // requirement, shifted to x = 65.
        if (_signId == 400436)
        {
            UILabel isOverDay = GameTools.GetComponent<UILabel>("LandingSign_double", _parent);
            NGUITools.SetActive(isOverDay.gameObject, true);
            isOverDay.text = "签满整月可领取";
            Vector3 va=isOverDay.transform.localPosition;
            va.x = 65;
            isOverDay.transform.localPosition = va;
        }
        IDictionary signDic = BaseData.GetInst().GetMixData(_signId);
        // With no data for the id, the row keeps only its date label, and the id is logged.
        if (signDic == null)
        {
            GDebug.Log5("signDic::_signId::" + _signId);
            return;
        }
        int propId = int.Parse(signDic["item1Id"].ToString());
        int itemid = propId;
        // Same skill-to-item step as SetItem, with the original id kept in UIData for ShowWpInfo.
        if (BaseData.GetInst().GetPropType(propId) == PropType.Skill)
        {
            IDictionary skillDic = BaseData.GetInst().GetMixData(propId);
            propId = int.Parse(skillDic["itemid"].ToString());
        }
        IDictionary wpDic = BaseData.GetInst().GetPropData(propId);
        GameObject item = GameTools.GetGameObject("LandingSign_Img", _parent);
        NGUITools.SetActive(item, true);
        UIData uv =  item.GetComponent<UIData>();
        if (uv == null) uv=item.AddComponent<UIData>();
        uv.Data = itemid;
        GameTools.EventClick("LandingSign_Img", _parent, wndObject, "ShowWpInfo");
        if (BaseData.GetInst().GetPropType(propId) == PropType.Follower)
        {
            GameObject soul = GameTools.GetGameObject("LandingSign_soul", _parent);
            NGUITools.SetActive(soul, true);
        }
        if (int.Parse(signDic["number1"].ToString()) > 1)
        {
            GameTools.GetComponent<UILabel>("LandingSign_count", _parent).text = signDic["number1"].ToString();
        }
        int quality = int.Parse(wpDic["quality"].ToString());
        GameTools.GetComponent<UILabel>("LandingSign_name", _parent).text = GameTools.GetColorByQuality(quality) + wpDic["name"].ToString();
        UISprite icon = GameTools.GetComponent<UISprite>("LandingSign_icon", _parent);
        GameTools.SetIconSprite(icon, propId, 1f);
        UISprite frame = GameTools.GetComponent<UISprite>("LandingSign_frame", _parent);
        GameTools.SetQualitySprite(frame, quality, 1f);
        // A non-zero vip value shows the double marker and the VIP badge with that value.
        if (int.Parse(signDic["vip"].ToString()) != 0)
        {
            GameObject Double = GameTools.GetGameObject("LandingSign_double", _parent);
            NGUITools.SetActive(Double, true);
            GameObject vip = GameTools.GetGameObject("LandingSign_vip", _parent);
            UILabel vipNum = GameTools.GetComponent<UILabel>("LandingSign_vipNum", _parent);
            NGUITools.SetActive(vip.gameObject, true);
            if (vipNum != null)
            {
                vipNum.text = signDic["vip"].ToString();
            }
        }

    }
    /// <summary>
    /// 累积消费/充值
    /// </summary>
    public void ShowXiaoFeiAward()
    {
        isTimer = true;
        string str ="";
        // Type 2 selects the consumption wording; any other type is treated as recharge.
        if (Manager<LandingAwardMgr>.GetIns().type == 2)
        {
            landingAward_title_lab.text = "累积消费";
            str = "消费满";
        }
        else
        {
            str = "充值满";
            landingAward_title_lab.text = "累积充值";
        }
        // Titles are set before this check, so a null list still leaves the correct heading on an
        // empty window.
        if(Manager<LandingAwardMgr>.GetIns().infos==null)return;
        for(int i=0;i<Manager<LandingAwardMgr>.GetIns().infos.Count;i++)
        {
            // Each tier entry must hold maxGold, ids, counts, isDrawed and instid.
            IDictionary xiaofeiDic = (IDictionary)Manager<LandingAwardMgr>.GetIns().infos[i];
            GameObject loginAwardItem =  NGUITools.AddChild(landingAward_Tbl.gameObject, PrefabMgr.Instance().GetPrefab("LandingAwardGoldItem"));
            string color = GameTools.EncodeColor(Color.red);
            bool isHave = false;
            // Reaching the tier turns the progress text green and enables claiming. Example:
            // consume 300 against maxGold 500 shows a red "300/500" and the grey button.
            if(Manager<LandingAwardMgr>.GetIns().consume>=int.Parse(xiaofeiDic["maxGold"].ToString()))
            {
                color = GameTools.GetColorByQuality((int)ItemQualityType.GREEN);
                isHave = true;
            }
            GameTools.GetComponent<UILabel>("LandingAwardGold_day_lab", loginAwardItem).text = str + xiaofeiDic["maxGold"].ToString() + "星钻可获得(" + color + Manager<LandingAwardMgr>.GetIns().consume.ToString() + "/" + xiaofeiDic["maxGold"].ToString() + "[-])";
            // ids and counts are parallel lists; counts must have at least as many entries as ids.
            // Each pair fills slot n + 1.
            IList ids = (IList)xiaofeiDic["ids"];
            IList nums = (IList)xiaofeiDic["counts"];
            for(int n=0;n<ids.Count;n++)
            {
                SetGoldItem(n+1,int.Parse(ids[n].ToString()),int.Parse(nums[n].ToString()),loginAwardItem);
            }
            // Drawn tiers show only the claimed marker.
            if(int.Parse(xiaofeiDic["isDrawed"].ToString())==1)
            {
                GameObject isOK = GameTools.GetGameObject("LandingAwardGold_Btn_Have", loginAwardItem);
                NGUITools.SetActive(isOK, true);
            }
            else
            {
                UIImageButton getBtn = GameTools.GetComponent<UIImageButton>("LandingAwardGold_Btn_get", loginAwardItem);
                NGUITools.SetActive(getBtn.gameObject, true);
                UIData tempUV = getBtn.gameObject.GetComponent<UIData>();
                if(tempUV==null)
                {tempUV=getBtn.gameObject.AddComponent<UIData>();}
                // The tier's instid rides on the button so the claim handler knows which tier was
                // pressed.
                tempUV.Data=int.Parse(xiaofeiDic["instid"].ToString());
                if (isHave)
                {
                    GameTools.SetImgBtn(getBtn, "BXJG_AtlasAdventure", "Adventure_75", "Adventure_75", "Adventure_75","Adventure_75", true);
                    GameTools.EventClick("LandingAwardGold_Btn_get", loginAwardItem, wndObject, "OnLaningAwardGoldClick");
                }
                else
                {
                    GameTools.SetImgBtn(getBtn, "BXJG_AtlasAdventure", "Adventure_76", "Adventure_76", "Adventure_76", "Adventure_76", true);
                    GameTools.EventClick("LandingAwardGold_Btn_get", loginAwardItem, wndObject, "OnNoGoldClick");
                }
            }
        }
        landingAward_Tbl.Reposition();
    }
    /// <summary>
    /// Same as SetItem for the tier rows, using the LandingAwardGold_ child names.
    /// </summary>
    private void SetGoldItem(int _index,int _propId,int _num, GameObject _parent)
    {
        int itemid = _propId;
        if (BaseData.GetInst().GetPropType(_propId) == PropType.Skill)
        {
            IDictionary skillDic = BaseData.GetInst().GetMixData(_propId);
            _propId = int.Parse(skillDic["itemid"].ToString());
        }
        IDictionary wpDic = BaseData.GetInst().GetPropData(_propId);
        GameObject item = GameTools.GetGameObject("LandingAwardGold_Img" + _index, _parent);
        NGUITools.SetActive(item, true);
        UIData uv = item.GetComponent<UIData>();
        if (uv == null) uv=item.AddComponent<UIData>();
        uv.Data = itemid;
        GameTools.EventClick("LandingAwardGold_Img" + _index, _parent, wndObject, "ShowWpInfo");
        if (BaseData.GetInst().GetPropType(_propId) == PropType.Follower)
        {
            GameObject soul = GameTools.GetGameObject("LandingAwardGold_soul" + _index, _parent);
            NGUITools.SetActive(soul, true);
        }
        if (_num > 1)
        {
            GameTools.GetComponent<UILabel>("LandingAwardGold_count" + _index, _parent).text=_num.ToString();
        }
        int quality = int.Parse(wpDic["quality"].ToString());
        GameTools.GetComponent<UILabel>("LandingAwardGold_name" + _index, _parent).text = GameTools.GetColorByQuality(quality) + wpDic["name"].ToString();
        UISprite icon = GameTools.GetComponent<UISprite>("LandingAwardGold_icon" + _index, _parent);
        GameTools.SetIconSprite(icon, _propId, 1f);
        UISprite frame = GameTools.GetComponent<UISprite>("LandingAwardGold_frame" + _index, _parent);
        GameTools.SetQualitySprite(frame, quality, 1f);
    }
}
