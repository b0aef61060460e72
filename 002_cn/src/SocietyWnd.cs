/*
 * Drives the chapter and stage selection window. It builds a row of chapter buttons and, for the
 * selected chapter, a scrolling table with an intro, one item per stage, a reward block and, once
 * the chapter is passed, replay and continue buttons. On first use, Init sends a toggle-info
 * request. The NetToggleData listener then calls LoadToggle, which builds everything on the first
 * call and later only plays a leave animation with "OnLoadChapter" as its callback. UpdateToggle
 * refreshes stars, unlocks the next stage or chapter, and updates the reward block after a stage
 * result, using iCurChapter, iCurToggle and latestToggle as shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocietyWnd : BaseWnd
{
    /// <summary>
    /// Visual state of a chapter button: Normal is reachable, Active is the selected chapter, and
    /// Disable is a later chapter shown with the grey label and the OnLeverDisAbleBtnClick handler.
    /// </summary>
    public enum ToggleState
    {
        Normal,
        Active,
        Disable


    }
    /// <summary>
    /// False until the first LoadToggle finishes. It decides whether LoadToggle builds the lists or
    /// only plays the leave animation.
    /// </summary>
    private bool bIsLoaded;

    private UIGrid grdLever;
    private UITable tblSubLever;
    private UISelectCenter selectCenter;

    private GameObject society_panel;
    private UIDraggablePanel pnlLever;
    private UIDraggablePanel pnlSubLever;

    /// <summary>
    /// Chapter base data keyed by chapter ID. Each entry supplies "name" and "des" for the lists.
    /// </summary>
    private Dictionary<int, IDictionary> dicChapterData;
    /// <summary>
    /// Chapter IDs copied from dicChapterData.Keys in the dictionary's enumeration order.
    /// ShowLeverList creates the chapter buttons in this order.
    /// </summary>
    private ArrayList arrChapterData;
    /// <summary>
    /// Current stage of iCurChapter as reported by ToggleMgr. It is refreshed whenever that stage
    /// is updated.
    /// </summary>
    private int iCurToggle;
    private int iCurChapter;
    /// <summary>
    /// Latest stage from ToggleMgr as of the previous refresh. UpdateToggle compares against it
    /// before overwriting it at the end, so it can detect the first clear of a chapter.
    /// </summary>
    private int latestToggle;

    /// <summary>
    /// Reward block of the currently built sub-list. SetEaten does nothing while it is null.
    /// </summary>
    private GameObject endEat;

    private UILabel allstar;
    /// <summary>
    /// 整体Toggle 父级
    /// </summary>
    /// 
    public GameObject toggleParent;
    /// <summary>
    /// 全局判断，Panel初始化坐标
    /// </summary>
    public Vector3 ToggleParent_initLocalPostion = new Vector3();
    /// <summary>
    /// 锁住的Toggle
    /// </summary>
    public GameObject lockToggle;

    string BXJG_AtlasToggleName = "BXJG_AtlasToggle";
    string huiStarName = "Toggle82";
    string huangStarName = "Toggle81";

    /// <summary>
    /// Caches the sub-lever parent and its starting local position, and routes NetToggleData events
    /// to LoadToggle. Close removes that listener again.
    /// </summary>
    public override void InitEvent()
    {
        toggleParent = GameTools.GetGameObject("SubLeversPanel", GetWndGameObject());
        Messenger.AddListener<int>(EventID.NetToggleData, LoadToggle);
        ToggleParent_initLocalPostion = toggleParent.transform.localPosition;
    }
    /// <summary>
    /// Hides society_panel right after the base show, so the panel stays hidden until other code
    /// activates it.
    /// </summary>
    public override void Show()
    {
        base.Show();
        society_panel = GameTools.GetGameObject("society_panel", wndObject);
        society_panel.SetActive(false);
    }

    /// <summary>
    /// Unsubscribes LoadToggle, slides society_panel to y -2.5 over 0.5 s with easeInCubic, then
    /// closes with a delay and plays the "FaerieHide" sound.
    /// </summary>
    public override void Close()
    {
        Messenger.RemoveListener<int>(EventID.NetToggleData, LoadToggle);
        iTween.MoveTo(society_panel, iTween.Hash("y", -2.5f, "time", 0.5f, "easetype", "easeInCubic"));
        base.delayClose();
        Music.getInit().PlaySound("FaerieHide");
    }

    /// <summary>
    /// Init must run before the two clip resets, because it is the method that assigns pnlLever and
    /// pnlSubLever.
    /// </summary>
    public override void ShowCompleted()
    {
        base.ShowCompleted();
        grdLever = GameTools.GetComponent<UIGrid>("Society_Grd_Lever", wndObject);
        tblSubLever = GameTools.GetComponent<UITable>("Society_Tbl_SubLevers", wndObject);
        selectCenter = GameTools.GetComponent<UISelectCenter>("Society_Grd_Lever", wndObject);
        Init();

        GameTools.ResetPanelClip_Origin(pnlLever.GetComponent<UIPanel>());
        GameTools.ResetPanelClip(pnlSubLever.GetComponent<UIPanel>(), true);
    }

    /// <summary>
    /// Reloads chapter data on every call. While nothing is loaded yet, it requests toggle info
    /// with argument 0 and leaves building to the LoadToggle call that the NetToggleData event
    /// triggers.
    /// </summary>
    public void Init()
    {
        pnlLever = GameTools.GetComponent<UIDraggablePanel>("Society_Pnl_Lever", wndObject);
        pnlSubLever = GameTools.GetComponent<UIDraggablePanel>("Society_Pnl_SubLevers", wndObject);

        dicChapterData = BaseData.GetInst().GetToggleChapterBaseList();
        arrChapterData = new ArrayList(dicChapterData.Keys);
        if (!bIsLoaded)
        {
            SessionMgr.Instance().SendGetToggleInfoRQ(0);
        }
        else
        {
            // GetLatestToggle gives a stage ID. Its "parentCrossing" entry in the mix data is the
            // chapter that stage belongs to.
            int i = Manager<ToggleMgr>.GetIns().GetLatestToggle();
            IDictionary toggleChapterDic = BaseData.GetInst().GetMixData(i);
            int chapterID = int.Parse(toggleChapterDic["parentCrossing"].ToString());
            latestToggle = Manager<ToggleMgr>.GetIns().GetLatestToggle();
            if (!bIsLoaded)
            {
                LoadToggle(chapterID);
            }
        }
    }
    /// <summary>
    /// Handles a chapter switch. The previous chapter button goes back to Normal first; on the very
    /// first call the grid is still empty, so GetLever returns null and nothing changes. The first
    /// call builds both lists directly, while later calls only start LeaveAnimation and pass
    /// "OnLoadChapter" as the completion parameter.
    /// </summary>
    public void LoadToggle(int chapterID)
    {
        SetChapterState(iCurChapter, ToggleState.Normal);

        iCurChapter = chapterID;
        iCurToggle = Manager<ToggleMgr>.GetIns().GetCurToggleInChapter(iCurChapter);
        if (bIsLoaded)
        {
            LeaveAnimation("OnLoadChapter");
        }
        else
        {
            ShowLeverList();
            latestToggle = Manager<ToggleMgr>.GetIns().GetLatestToggle();
            ShowSubLeverList(chapterID);
        }

        bIsLoaded = true;
    }
    /// <summary>
    /// Looks up the chapter button by chapter ID and applies the state. Unknown IDs are ignored
    /// because the overload below returns on null.
    /// </summary>
    public void SetChapterState(int chapterID, ToggleState s)
    {
        GameObject g = GetLever(chapterID);
        SetChapterState(g, s);
    }
    /// <summary>
    /// Restyles one chapter button and rebinds its click handler for the given state, and redraws
    /// its stars through ShowStar. Every state reuses the label's existing text without its color
    /// prefix.
    /// </summary>
    private void SetChapterState(GameObject obj, ToggleState s)
    {
        if (obj == null)
        {
            return;
        }
        Component myStars = GameTools.GetComponent<Component>("LeversItem_Star", obj);
        UIImageButton uiBtn = GameTools.GetComponent<UIImageButton>("LeversItem_Obj_BtnNormal", obj);
        UILabel uiImgBtn = GameTools.GetComponent<UILabel>("LeversItem_Lbl_BtnNormal", obj);
        Component noActivePanel = GameTools.GetComponent<Component>("noActivePanel", obj);
        Component activePanel = GameTools.GetComponent<Component>("activePanel", obj);
        Component uiBtnSyr = GameTools.GetComponent<Component>("Sprite_select", obj);
        UISprite toggleImg = GameTools.GetComponent<UISprite>("LeversItem_img", obj);

        NGUITools.SetActive(uiBtn.gameObject, true);
        ShowStar(obj);
        String text = uiImgBtn.text;
        // Drops the first 8 characters whenever the label holds a '[', which assumes an
        // 8-character color prefix was added earlier. For example, "[FFD200]Ch1" becomes "Ch1",
        // and a fresh color is then prepended so prefixes do not pile up.
        if (text.IndexOf("[") != -1)
        {
            text = text.Substring(8);
        }

        switch (s)
        {
            case ToggleState.Normal:
                GameTools.SetImgBtn(uiBtn, BXJG_AtlasToggleName, "Toggle3", "Toggle3", "Toggle3", "Toggle3", true);
                GameTools.SetImage(toggleImg, BXJG_AtlasToggleName, "Toggle111");
                uiImgBtn.text = GameTools.EncodeColor(new Color32(255, 210, 0, 255)) + text;
                GameTools.EventClick("LeversItem_Obj_BtnNormal", obj, wndObject, "OnLeverBtnClick");
                activePanel.gameObject.SetActive(true);
                noActivePanel.gameObject.SetActive(false);
                myStars.gameObject.SetActive(true);
                uiBtnSyr.gameObject.SetActive(false);
                break;
            // Besides the Normal styling, Active makes this button the centered object of
            // UISelectCenter and shows the "Sprite_select" highlight.
            case ToggleState.Active:
                selectCenter.centeredObject = obj;
                GameTools.SetImgBtn(uiBtn, BXJG_AtlasToggleName, "Toggle9", "Toggle9", "Toggle9", "Toggle9", true);
                GameTools.SetImage(toggleImg, BXJG_AtlasToggleName, "Toggle112");
                uiImgBtn.text = GameTools.EncodeColor(new Color32(255, 210, 0, 255)) + text;
                GameTools.EventClick("LeversItem_Obj_BtnNormal", obj, wndObject, "OnLeverBtnClick");
                activePanel.gameObject.SetActive(true);
                noActivePanel.gameObject.SetActive(false); ;
                myStars.gameObject.SetActive(true);
                uiBtnSyr.gameObject.SetActive(true);
                break;
            // Disable keeps the current button images and only greys the label, swaps which panel
            // is shown, hides the stars and binds the disabled-click handler.
            case ToggleState.Disable:
                uiImgBtn.text = GameTools.EncodeColor(new Color32(210, 210, 210, 255)) + text;
                GameTools.EventClick("LeversItem_Obj_BtnNormal", obj, wndObject, "OnLeverDisAbleBtnClick");
                activePanel.gameObject.SetActive(false);
                noActivePanel.gameObject.SetActive(true);
                myStars.gameObject.SetActive(false);
                uiBtnSyr.gameObject.SetActive(false);
                break;
            default:
                GameTools.SetImgBtn(uiBtn, BXJG_AtlasToggleName, "Toggle3", "Toggle3", "Toggle3", "Toggle3", true);
                uiImgBtn.text = GameTools.EncodeColor(new Color32(255, 210, 0, 255)) + text;
                GameTools.EventClick("LeversItem_Obj_BtnNormal", obj, wndObject, "OnLeverBtnClick");
                activePanel.gameObject.SetActive(true);
                noActivePanel.gameObject.SetActive(false);
                myStars.gameObject.SetActive(true);
                uiBtnSyr.gameObject.SetActive(false);
                break;
        }

    }
    /// <summary>
    /// Linear scan of the grid children, matching UIData.Data cast to int. It returns the first
    /// match, or null when no child carries that chapter ID.
    /// </summary>
    private GameObject GetLever(int chapter)
    {
        for (int i = 0; i < grdLever.transform.childCount; i++)
        {
            GameObject g = grdLever.transform.GetChild(i).gameObject;
            UIData d = g.GetComponent<UIData>();
            if (d != null && (int)d.Data == chapter)
            {
                return g;
            }
        }
        return null;
    }

    /// <summary>
    /// Destroys every sub-lever item and puts the table back at local position (-311, 0, -2) before
    /// repositioning, so a new chapter list starts from the same place.
    /// </summary>
    public void ClearSubLeverList()
    {
        GameTools.DestroyChildren(tblSubLever.transform);
        tblSubLever.transform.localPosition = new Vector3(-311, 0, -2);
        tblSubLever.Reposition();
    }

    /// <summary>
    /// Creates one button per chapter, each tagged with its chapter ID in UIData. Chapters below
    /// iCurChapter become Normal and chapters above it become Disable. The current chapter is
    /// skipped in the loop and is set Active only after the grid has been repositioned.
    /// </summary>
    private void ShowLeverList()
    {
        for (int i = 0; i < arrChapterData.Count; i++)
        {
            GameObject g = NGUITools.AddChild(grdLever.gameObject, PrefabMgr.Instance().GetPrefab("LeversItem"));
            UIData d = (UIData)g.AddComponent("UIData");
            d.Data = arrChapterData[i];
            IDictionary data = dicChapterData[(int)arrChapterData[i]];
            String chapterName = data["name"].ToString();
            UILabel uiBtn = GameTools.GetComponent<UILabel>("LeversItem_Lbl_BtnNormal", g);
            uiBtn.text = GameTools.EncodeColor(new Color32(255, 210, 0, 255)) + chapterName;
            if ((int)arrChapterData[i] < iCurChapter)
            {
                SetChapterState(g, ToggleState.Normal);
            }
            else if ((int)arrChapterData[i] > iCurChapter)
            {
                SetChapterState(g, ToggleState.Disable);
            }
        }
        grdLever.Reposition();
        SetChapterState(iCurChapter, ToggleState.Active); //选中当前章
    }


    /// <summary>
    /// Rebuilds the table for one chapter. The prefixes of the child names (a_, b_&lt;stageId&gt;,
    /// x_, y_, z_) put the intro, stages, reward block, and pass buttons in a fixed alphabetical
    /// order.
    /// </summary>
    public void ShowSubLeverList(int chapterID)
    {
        iCurChapter = chapterID;
        iCurToggle = Manager<ToggleMgr>.GetIns().GetCurToggleInChapter(chapterID);
        ClearSubLeverList();

        //导言
        GameObject intro = NGUITools.AddChild(tblSubLever.gameObject, PrefabMgr.Instance().GetPrefab("SubLeversInfor"));
        UILabel intotext = GameTools.GetComponent<UILabel>("SubLeversInfor_Lbl_Infor", intro);
        intotext.text = dicChapterData[chapterID]["des"].ToString();
        intro.name = "a_Infor";

        //列出所有关卡
        List<ToggleVo> lst = Manager<ToggleMgr>.GetIns().GetToggleList(chapterID);
        if (lst != null)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                // The intro variable is reused here to hold each new stage item so that it can be
                // renamed.
                intro = AddToggle(lst[i].resId);
                intro.name = "b_" + lst[i].resId;
            }
        }

        //吃活动

        endEat = NGUITools.AddChild(tblSubLever.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverEatBtnItem"));
        endEat.name = "x_Eat";
        allstar = GameTools.GetComponent<UILabel>("star_allcount", endEat);
        // The prefab may already carry a UIData, so one is added only when it is missing. It
        // stores the chapter ID for the eat handlers.
        UIData dE = endEat.GetComponent<UIData>();
        if (dE == null)
        {
            dE = endEat.AddComponent<UIData>();
        }
        dE.Data = chapterID;

        IDictionary dataC = BaseData.GetInst().GetMixData(chapterID);

        // Fills the three reward slots Img1 to Img3 from "obtainItem1" to "obtainItem3" of the
        // chapter's mix data. Each slot's UIData and click handler get the ID exactly as listed.
        for (int i = 0; i < 3; i++)
        {
            GameObject o = GameTools.GetGameObject("Img" + (i + 1), endEat);
            UIData d = o.GetComponent<UIData>();
            if (d == null)
            {
                d = o.AddComponent<UIData>();
            }
            int itemID = int.Parse(dataC["obtainItem" + (i + 1)].ToString());
            d.Data = itemID;
            GameTools.EventClick("Img" + (i + 1), endEat, wndObject, "GoodsInformation");

            // Skill rewards are shown through the item named in their "itemid" field. This swap
            // happens after UIData was set, so a click still reports the original skill ID.
            if (BaseData.GetInst().GetPropType(itemID) == PropType.Skill)
            {
                itemID = int.Parse(BaseData.GetInst().GetMixData(itemID)["itemid"].ToString());
            }

            IDictionary dataP = BaseData.GetInst().GetPropData(itemID);
            int proquality = int.Parse(dataP["quality"].ToString());
            UILabel lab = GameTools.GetComponent<UILabel>("img" + (i + 1) + "_name", endEat);
            // Slots 1 and 2 show only their "itemNNum" amount. Slot 3 shows the quality-colored
            // name, and shows its count only when "item3Num" is above 1; otherwise the count label
            // and its background are hidden.
            if (i < 2)
            {
                lab.text = dataC["item" + (i + 1) + "Num"].ToString();
            }
            else
            {
                lab.text = GameTools.GetColorByQuality(proquality) + dataP["name"].ToString();
                if (int.Parse(dataC["item3Num"].ToString()) > 1)
                {
                    GameTools.GetComponent<UILabel>("img3_count", endEat).text = dataC["item3Num"].ToString();
                }
                else
                {
                    GameTools.GetComponent<UILabel>("img3_count", endEat).gameObject.SetActive(false);
                    GameTools.GetGameObject("img3_countbg", endEat).SetActive(false);
                }
            }
            UISprite quality = GameTools.GetComponent<UISprite>("img" + (i + 1) + "_frame", endEat);
            GameTools.SetQualitySprite(quality, proquality);
            UISprite icon = GameTools.GetComponent<UISprite>("img" + (i + 1) + "_icon", endEat);
            GameTools.SetIconSprite(icon, itemID);

        }

        // A passed chapter gets the replay and continue buttons. Otherwise an item for iCurToggle
        // is appended after the listed stages.
        if (Manager<ToggleMgr>.GetIns().IsPassed(chapterID))
        {
            PassChapter(chapterID);
        }
        else
        {
            intro = AddToggle(iCurToggle);
            intro.name = "b_" + iCurToggle;
        }

        SetEaten(chapterID);
        tblSubLever.Reposition();
        RePositionToggle(chapterID);
        EnterAnimation();
    }
    /// <summary>
    /// Scrolls the sub-lever panel so the relevant end of the list is in view. Any SpringPanel is
    /// stopped first so it does not pull the panel back to an older target. The offset given to
    /// MoveRelative subtracts the current local y, so the panel always ends at an absolute y.
    /// </summary>
    private void RePositionToggle(int chapterID)
    {
        SpringPanel p = pnlSubLever.GetComponent<SpringPanel>();
        if (p != null)
        {
            p.target = Vector3.zero;
            p.enabled = false;
        }


        float parentPanelHight = 323;

        if (Manager<ToggleMgr>.GetIns().IsPassed(chapterID) && Manager<ToggleMgr>.GetIns().IsEaten(chapterID))
        {
            // A passed and eaten chapter always ends with the panel at y = 323 - 131 = 192.
            pnlSubLever.MoveRelative(new Vector3(0, parentPanelHight - 131 - pnlSubLever.transform.localPosition.y));
            return;
        }

        float itemInitHight = 115;
        float itemHight = 135;
        // Scales 530 by the screen's height/width ratio relative to 1.5. A ratio of 1.5 gives 530,
        // and a ratio of 1.6 gives 530 * 1.1 = 583.
        float height = 530 * (1 + ((float)Screen.height * 1 / (float)Screen.width * 1 - 1.5f));
        // Estimated list height: 115 for the first child plus 135 for each further child. Five
        // children give 115 + 4 * 135 = 655.
        float allItemHight = itemInitHight + itemHight * (tblSubLever.children.Count - 1);
        if (Manager<ToggleMgr>.GetIns().IsPassed(chapterID) && !Manager<ToggleMgr>.GetIns().IsEaten(chapterID))
        {
            allItemHight -= 170;
        }
        // If the list fits, the target is 323; otherwise it is the overflow plus 323. For example,
        // 655 with a height of 530 gives 655 - 530 + 323 = 448, and the panel ends at 448 - 131 =
        // 317.
        parentPanelHight = (height > allItemHight ? parentPanelHight : allItemHight - height + parentPanelHight) - 131 - pnlSubLever.transform.localPosition.y;
        pnlSubLever.MoveRelative(new Vector3(0, parentPanelHight));
    }
    /// <summary>
    /// Appends one stage item tagged with its stage ID, fills it through SetToggleBasic and
    /// repositions the table at once so the new item is laid out.
    /// </summary>
    private GameObject AddToggle(int toggleID)
    {
        GameObject obj = NGUITools.AddChild(tblSubLever.gameObject, PrefabMgr.Instance().GetPrefab("SubLeversItem"));
        UIData d = (UIData)obj.AddComponent("UIData");
        d.Data = toggleID;
        SetToggleBasic(obj);
        tblSubLever.Reposition();
        return obj;
    }
    /// <summary>
    /// Fills a stage item from the mix data of the ID in its UIData: frame and icon from the
    /// monster's quality, name colored by "isElite", energy cost, today's tries as "count/max" and
    /// three stars. The tries and stars stay 0 while ToggleMgr has no record of the stage.
    /// </summary>
    private void SetToggleBasic(GameObject obj)
    {
        UIData d = obj.GetComponent<UIData>();
        int toggleID = (int)d.Data;
        IDictionary data = BaseData.GetInst().GetMixData(toggleID);

        UISprite elementFrame = GameTools.GetComponent<UISprite>("SubLeversItem_Sprt_Frame", obj);
        UIImageButton followerHight = GameTools.GetComponent<UIImageButton>("SubLeversItem_Btn_FollHight", obj);
        UISprite followerIcon = GameTools.GetComponent<UISprite>("SubLeversItem_Sprt_Img", obj);
        UISprite sprtType = GameTools.GetComponent<UISprite>("SubLeversItem_Btn_Type", obj);
        UILabel toggleName = GameTools.GetComponent<UILabel>("SubLeversItem_Lbl_Name", obj);
        UILabel enemy = GameTools.GetComponent<UILabel>("SubLeversItem_Lbl_Enemy", obj);
        UILabel num = GameTools.GetComponent<UILabel>("SubLeversItem_Lbl_Num", obj);

        GameObject go_lock = GameTools.GetGameObject("Sub_lv_lock", obj);
        UILabel go_text = GameTools.GetComponent<UILabel>("Sub_lv_lock_text", obj);

        // Below the required "Level", the item shows the lock and its level text, and the type
        // button goes to LvIsLock. lockToggle is left pointing at the last locked item built.
        if (PlayerInfo.GetIns().lv < int.Parse(data["Level"].ToString()))
        {
            go_lock.SetActive(true);
            go_text.text = data["Level"].ToString() + "级解锁";
            GameTools.EventClick("SubLeversItem_Btn_Type", obj, wndObject, "LvIsLock");
            lockToggle = obj;
        }
        else
        {
            GameTools.EventClick("SubLeversItem_Btn_Type", obj, wndObject, "OnSubLeverBtnClick");
            GameTools.EventClick("SubLeversItem_Btn_FollHight", obj, wndObject, "OnSubLeverBtnClick");
            go_lock.SetActive(false);
        }

        UIButtonMessage bm = GameTools.GetComponent<UIButtonMessage>("SubLeversItem_Btn_Type", obj);
        bm.limitPressTime = false;

        int star = 0;
        int count = 0;
        int max = int.Parse(data["frequency"].ToString());
        int monsterID = int.Parse(data["MonsterID"].ToString());
        int monsterQua = int.Parse(BaseData.GetInst().GetMixData(monsterID)["quality"].ToString());

        GameTools.SetQualitySprite(elementFrame, monsterQua);
        GameTools.SetQualityBtnSprite(followerHight, monsterQua);
        GameTools.SetFollSMSprite(followerIcon, monsterID);

        ToggleVo v = Manager<ToggleMgr>.GetIns().GetToggle(toggleID);

        if (v != null)
        {
            star = v.star;
            count = v.count;
        }

        int itemType = int.Parse(data["isElite"].ToString());
        SetToggleType(sprtType, itemType);
        toggleName.text = ColorToggleType(itemType) + data["name"];

        enemy.text = "消耗能量　　：" + data["physicaldemands"];
        num.text = "今日挑战次数:" + count.ToString() + "/" + max.ToString();

        // Locked items show all three stars with huiStarName. Otherwise the first `star` slots use
        // huangStarName and the rest use huiStarName, so a star value of 2 lights slots 1 and 2.
        for (int i = 0; i < 3; i++)
        {
            UISprite s = GameTools.GetComponent<UISprite>("SubLeversItem_Obj_Star" + (i + 1), obj);
            s.gameObject.SetActive(true);
            if (PlayerInfo.GetIns().lv < int.Parse(data["Level"].ToString()))
            {
                GameTools.SetImage(s, BXJG_AtlasToggleName, huiStarName);
            }
            else
            {
                if (i < star)
                {
                    GameTools.SetImage(s, BXJG_AtlasToggleName, huangStarName);
                }
                else
                {
                    GameTools.SetImage(s, BXJG_AtlasToggleName, huiStarName);
                }
            }
        }


    }

    /// <summary>
    /// Appends the story replay button, tagged with the chapter ID for OnStoryBtnClick, and the
    /// continue button, then relayouts and rescrolls so they are in view.
    /// </summary>
    private void PassChapter(int chapterID)
    {
        GameObject obj = NGUITools.AddChild(tblSubLever.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        obj.name = "y_Story";
        UIData d = obj.GetComponent<UIData>();
        if (d == null)
        {
            d = obj.AddComponent<UIData>();
        }
        d.Data = chapterID;
        GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obj).text = "剧情重播";
        GameTools.EventClick(obj, null, wndObject, "OnStoryBtnClick");

        GameObject obj2 = NGUITools.AddChild(tblSubLever.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        obj2.name = "z_Continue";

        GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", obj2).text = "继续拯救世界吧，GO！";
        GameTools.EventClick(obj2, null, wndObject, "OnContinueBtnClick");

        tblSubLever.Reposition();
        RePositionToggle(chapterID);
    }
    /// <summary>
    /// Color prefix for a stage name by its "isElite" value: 0 white, 1 light blue, 2 magenta, any
    /// other value white.
    /// </summary>
    private String ColorToggleType(int ty)
    {
        switch (ty)
        {
            case 0:
                return GameTools.EncodeColor(new Color32(255, 255, 255, 255));
            case 1:
                return GameTools.EncodeColor(new Color32(109, 232, 246, 255));
            case 2:
                return GameTools.EncodeColor(new Color32(242, 68, 215, 255));
            default:
                return GameTools.EncodeColor(new Color32(255, 255, 255, 255));
        }
    }
    private void SetToggleType(UISprite sprtFrame, int ty)
    {
        string SprName = "Toggle12";
        GameTools.SetImage(sprtFrame, PrefabMgr.Instance().GetAtlas(BXJG_AtlasToggleName), SprName);
    }
    public int GetCurChapter()
    {
        return iCurChapter;
    }
    public int GetSelectChapter()
    {
        return iCurChapter;
    }
    /// <summary>
    /// Finds a sub-lever child whose UIData equals the boxed stage ID, or returns null. Other
    /// children tagged with a chapter ID would also match if that ID equals the stage ID.
    /// </summary>
    private GameObject GetToggle(int toggleID)
    {
        for (int i = 0; i < tblSubLever.transform.childCount; i++)
        {
            Transform t = tblSubLever.transform.GetChild(i);
            UIData d = t.GetComponent<UIData>();
            if (d != null && d.Data != null && d.Data.Equals(toggleID))
            {
                return t.gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Updates the reward block: the star total against "togglenumber" * 3, and one of three
    /// states. Already eaten shows the done marker; every star collected enables the button bound
    /// to OnEatBtnClick_Yes; otherwise the button bound to OnEatBtnClick_No is shown.
    /// </summary>
    public void SetEaten(int chapterID)
    {
        if (endEat != null)
        {
            UIImageButton __CanEat = GameTools.GetComponent<UIImageButton>("SubLeverEatBtnItem_Btn_CanEat", endEat);
            UIImageButton __CanNotEat = GameTools.GetComponent<UIImageButton>("SubLeverEatBtnItem_Btn_CanNotEat", endEat);
            GameObject already_eat = GameTools.GetGameObject("SubLeverEat_already ", endEat);

            IDictionary chapterData = BaseData.GetInst().GetMixData(chapterID);
            int starCount = 0;
            bool isShow = false;
            List<ToggleVo> v = Manager<ToggleMgr>.GetIns().GetToggleList(chapterID);

            if (v != null && v.Count > 0)
            {
                for (int i = 0; i < v.Count; i++)
                {
                    int star = v[i].star >3?3: v[i].star;   //首通双倍时，可能会超过3颗星，读表后要保留3颗星
                    starCount += star;

                }
                // The block counts as full only when the capped total equals exactly
                // "togglenumber" * 3. For example, 8 stages need 24 stars.
                if (starCount == (int.Parse(chapterData["togglenumber"].ToString()) * 3))
                {
                    isShow = true;
                }
            }
            else
            {
                starCount = 0;
            }
            if (endEat != null)
            {
                allstar.text = starCount + "/" + (int.Parse(chapterData["togglenumber"].ToString()) * 3);
            }
            if (Manager<ToggleMgr>.GetIns().IsEaten(chapterID))
            {
                already_eat.SetActive(true);
                __CanEat.gameObject.SetActive(false);
                __CanNotEat.gameObject.SetActive(false);
            }
            else if (isShow)
            {
                already_eat.SetActive(false);
                __CanEat.gameObject.SetActive(true);
                __CanNotEat.gameObject.SetActive(false);
                GameTools.EventClick("SubLeverEatBtnItem_Btn_CanEat", endEat, wndObject, "OnEatBtnClick_Yes");
            }
            else
            {
                already_eat.SetActive(false);
                __CanNotEat.gameObject.SetActive(true);
                __CanEat.gameObject.SetActive(false);
                GameTools.EventClick("SubLeverEatBtnItem_Btn_CanNotEat", endEat, wndObject, "OnEatBtnClick_No");
            }
        }
    }
    /// <summary>
    /// Refreshes the UI after a stage result. The current chapter's stars are always redrawn, but
    /// stages of other chapters are otherwise ignored. Updating a stage other than the current one
    /// only redraws that item.
    /// </summary>
    public void UpdateToggle(int toggleID)
    {
        IDictionary toggleData = BaseData.GetInst().GetMixData(toggleID);
        int chapterID = int.Parse(toggleData["parentCrossing"].ToString());//所属章节
        ShowStar(GetLever(iCurChapter));
        if (chapterID != iCurChapter)
        {
            return;
        }
        GameObject obj = GetToggle(toggleID);
        // Updating the current stage advances iCurToggle to what ToggleMgr now reports, then
        // redraws the item that was just updated.
        if (toggleID == iCurToggle)
        {
            iCurToggle = Manager<ToggleMgr>.GetIns().GetCurToggleInChapter(iCurChapter);
            SetToggleBasic(obj);
            if (Manager<ToggleMgr>.GetIns().IsPassed(iCurChapter))
            {
                // The pass buttons are added and the next chapter ID is unlocked only when the new
                // current stage equals latestToggle from the previous update and has been played
                // exactly once. This keeps later replays of a passed chapter from adding the
                // buttons again.
                if (iCurToggle == latestToggle && Manager<ToggleMgr>.GetIns().GetToggle(iCurToggle).count == 1)
                {
                    PassChapter(iCurChapter);
                    GameObject gNextChapterLever = GetLever(iCurChapter + 1);
                    Debug.LogWarning("Have passingn the chapter : " + iCurChapter + "then open the next chapter : " + gNextChapterLever);
                    if (gNextChapterLever != null)
                    {
                        SetChapterState(gNextChapterLever, ToggleState.Normal);
                    }
                }
            }
            else if (toggleID + 1 <= Manager<ToggleMgr>.GetIns().FINALTOGGLEID)
            {
                if (int.Parse(BaseData.GetInst().GetMixData(toggleID + 1)["parentCrossing"].ToString()) == iCurChapter)
                {
                    obj = AddToggle(toggleID + 1);
                    obj.name = "b_" + (toggleID + 1);
                    RePositionToggle(chapterID);
                }
            }
        }
        else
        {
            SetToggleBasic(obj);
        }
        latestToggle = Manager<ToggleMgr>.GetIns().GetLatestToggle();
        SetEaten(chapterID);
    }

    /// <summary>
    /// Lights the first N of the three chapter star sprites, where N is the chapter star total from
    /// ToggleMgr for the chapter ID in the object's UIData. The remaining slots are passed to
    /// SetImage with blank atlas and sprite names.
    /// </summary>
    private void ShowStar(GameObject _obj)
    {
        UIData d = _obj.GetComponent<UIData>();
        _obj.transform.FindChild("LeversItem_Star").gameObject.SetActive(true);
        int chapterStar = Manager<ToggleMgr>.GetIns().GetChpaterStar((int)d.Data);
        for (int i = 0; i < 3; i++)
        {
            UISprite s = GameTools.GetComponent<UISprite>("LeversItem_Star" + (i + 1), _obj);
            if (i < chapterStar)
            {
                GameTools.SetImage(s, "BXJG_AtlasFighting", "BasicInformation25");
            }
            else
            {
                GameTools.SetImage(s, "", "");

            }
        }
    }
    //进入动画
    private void EnterAnimation()
    {
        // Marks the window as animating, resets the stage panel to zero and tweens it in from x =
        // aspect * 2 (3.56 at 16:9) over 0.3 s. EnterEnd is then called on the window object.
        WndMgr.Instance().SetShowing(true);//NGUI动画开始
        toggleParent.transform.localPosition = Vector3.zero;
        iTween.MoveFrom(toggleParent, iTween.Hash("x", (float)Screen.width / (float)Screen.height * 1f * 2f, "time", .3f, "easetype", "linear", "oncompletetarget", GetWndGameObject(), "oncomplete", "EnterEnd"));
    }
    //离开动画
    public void LeaveAnimation(string _callback = "")
    {
        // Tweens the stage panel out to x = -aspect * 2 over 0.3 s, then calls LeaveEnd on the
        // window object with _callback as its parameter.
        WndMgr.Instance().SetShowing(true);//NGUI动画开始
        iTween.MoveTo(toggleParent, iTween.Hash("x", -((float)Screen.width / (float)Screen.height * 1f) * 2f, "time", .3f, "easetype", "linear", "oncompletetarget", GetWndGameObject(), "oncomplete", "LeaveEnd", "oncompleteparams", _callback));
    }

}
