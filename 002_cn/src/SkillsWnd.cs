/*
 * Drives a two-tab window that lists the player's skills and their formulas (unique skills),
 * building rows from prefabs into NGUI tables and refreshing them when skill data changes.
 * InitEvent caches widget references and wires the tab buttons. Show subscribes to the
 * NetSkillData message, and Close removes that listener. ShowCertainPanel either requests skill
 * data, whose arrival reruns the tab display through OnSkillInfoDelegate, or shows the requested
 * tab directly. Each tab is built only once and is guarded by a loaded flag, so a rebuild needs
 * ClearSkillList or ClearFormulasList first; the skill tab shows one page from a BaseVoPageMgr,
 * with paging and residue buttons around its rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillsWnd : BaseWnd
{
    /// <summary>
    /// None has the explicit value 5 and is the starting state; any value other than Skill sends
    /// ShowCertainPanel and OnSkillInfoDelegate to the formulas tab.
    /// </summary>
    public enum OptType
    {
        Skill,
        Formulas,
        None = 5
    }

    private SkillsEvent skillEvent;

    private GameObject skills_panel;
    private GameObject objSkillPanel;
    private GameObject objFormulasPanel;

    private UIPanel pnlSkill;
    private UIPanel pnlFormulas;
    private UITable tblSkill;
    private UITable tblFormulas;
    /// <summary>
    /// Set once a tab's rows are built; the Show*Panel methods stop before creating rows while it
    /// is true, and only ClearSkillList or ClearFormulasList reset it.
    /// </summary>
    private bool bIsSkillLoaded;
    private bool bIsFormulasLoaded;
    private UILabel capacityNumLabel;

    private List<SkillVo> arrSkillList;
    /// <summary>
    /// Refetched from UniqueSkillMgr on every ShowFormulasPanel call, but rows are only created
    /// from it on the first build after a clear.
    /// </summary>
    private List<UniqueSkillVo> arrUniqueSkillList;

    private GameObject objFormulasBtnActive;
    private GameObject objFormulasBtnActive_Label;
    private GameObject objFormulasBtnNormal;

    private GameObject objSkillBtnActive;
    private GameObject objSkillBtnActive_Label;
    private GameObject objSkillBtnNormal;

    /// <summary>
    /// Created by InitPage; stays null until the skill tab first builds, so GetSkillMgr returns
    /// null before then.
    /// </summary>
    private BaseVoPageMgr<SkillVo> skillPageMgr;
    /// <summary>
    /// Zero-based page index; OnPreSkillPage and OnNextSkillPage step it before rebuilding, and
    /// OnDeleteSkillDelegate pulls it back inside the page count after a deletion.
    /// </summary>
    private int skillPage = 0;

    /// <summary>
    /// Height of the empty drag item appended after the rows of either table.
    /// </summary>
    private float EmptyItemHeight = 80f;

    /// <summary>
    /// Makes the first skill-tab build create skillPageMgr; later rebuilds that need fresh paging
    /// call InitPage themselves.
    /// </summary>
    bool isFirstLoad = true;

    OptType curOp = OptType.None;

    /// <summary>
    /// Looks up widgets by name under wndObject; this must run before any Show*Panel call, because
    /// those use the tables and tab objects without null checks.
    /// </summary>
    public override void InitEvent()
    {
        objSkillPanel = GameTools.GetGameObject("Skill_Obj_SkillPanel", wndObject);
        objFormulasPanel = GameTools.GetGameObject("Skill_Obj_FormulasPanel", wndObject);
        pnlSkill = GameTools.GetComponent<UIPanel>("Skill_Pnl_Skill", wndObject);
        pnlFormulas = GameTools.GetComponent<UIPanel>("Skill_Pnl_Formulas", wndObject);
        tblSkill = GameTools.GetComponent<UITable>("Skill_Tbl_Skill", wndObject);
        tblFormulas = GameTools.GetComponent<UITable>("Skill_Tbl_Formulas", wndObject);

        objFormulasBtnActive = GameTools.GetGameObject("Skill_Btn_FormulasActive", wndObject);
        objFormulasBtnActive_Label = GameTools.GetGameObject("Skill_Btn_FormulasActive_Label", wndObject);
        objFormulasBtnNormal = GameTools.GetGameObject("Skill_Btn_FormulasNormal", wndObject);

        objSkillBtnActive = GameTools.GetGameObject("Skill_Btn_SkillActive", wndObject);
        objSkillBtnActive_Label = GameTools.GetGameObject("Skill_Btn_SkillActive_Label", wndObject);
        objSkillBtnNormal = GameTools.GetGameObject("Skill_Btn_SkillNormal", wndObject);

        capacityNumLabel = GameTools.GetComponent<UILabel>("Skill_Capacitys_FormulasNormal", wndObject);

        // Only the normal tab buttons take clicks here; the active variants replace them once a
        // tab is selected.
        GameTools.EventClick("Skill_Btn_FormulasNormal", wndObject, "OnFormulasOptBtnClick");
        GameTools.EventClick("Skill_Btn_SkillNormal", wndObject, "OnSkillOptBtnClick");
    }

    public override void Show()
    {
        base.Show();

        // Paired with the RemoveListener in Close; a data reply that arrives while the window is
        // open rebuilds the current tab.
        Messenger.AddListener(EventID.NetSkillData, OnSkillInfoDelegate);

        skillEvent = wndObject.GetComponent<SkillsEvent>();

        skills_panel = GameTools.GetGameObject("skills_panel", wndObject);
        // Hidden on show; Close later tweens its y position to -2.5 over half a second.
        skills_panel.SetActive(false);
    }

    override public void ShowCompleted()
    {
        base.ShowCompleted();

        GameTools.GetPlayerInfoNotGongGao();

        GameTools.ResetPanelClip(pnlSkill, true);
        GameTools.ResetPanelClip(pnlFormulas, true);
    }

    public void ShowCertainPanel(OptType pt)
    {
        curOp = pt;
        // Without loaded data, a request is sent and nothing is shown yet; the NetSkillData reply
        // reaches OnSkillInfoDelegate, which picks the tab from the stored curOp.
        if (!Manager<SkillMgr>.GetIns().Loaded)
        {
            SessionMgr.Instance().SendGetSkillInfo();
        }
        else
        {
            List<SkillVo> arrTempList = Manager<SkillMgr>.GetIns().GetList(false);
            // With data loaded but an empty skill list, neither tab is shown, even when the
            // formulas tab was asked for.
            if (arrTempList != null && arrTempList.Count > 0)
            {
                if (pt == OptType.Skill)
                {
                    ShowSkillPanel(true);
                }
                else
                {
                    ShowFormulasPanel(true);
                }
            }
        }
    }

    /// <summary>
    /// Always passes noscroll true, so the tab appears by toggling panels rather than through
    /// skillEvent's scroll transition.
    /// </summary>
    public void OnSkillInfoDelegate()
    {
        if (curOp == OptType.Skill)
        {
            ShowSkillPanel(true);
        }
        else
        {
            ShowFormulasPanel(true);
        }
    }

    public override void Close()
    {
        // The slide-out tween starts before the listener is removed and delayClose runs.
        iTween.MoveTo(skills_panel, iTween.Hash("y", -2.5f, "time", 0.5f, "easetype", "easeInCubic"));

        Messenger.RemoveListener(EventID.NetSkillData, OnSkillInfoDelegate);

        delayClose();
        Music.getInit().PlaySound("FaerieHide");
    }

    public void SetSkillPage(int page)
    {
        skillPage = page;
    }

    public int GetSkillPage()
    {
        return skillPage;
    }

    public BaseVoPageMgr<SkillVo> GetSkillMgr()
    {
        return skillPageMgr;
    }

    /// <summary>
    /// Rebuilds skillPageMgr from SkillMgr's DownList applied to GetList(false); rows already in
    /// the table keep their old value objects until the table is cleared and rebuilt.
    /// </summary>
    public void InitPage()
    {
        List<SkillVo> arrTempList = Manager<SkillMgr>.GetIns().DownList(Manager<SkillMgr>.GetIns().GetList(false));

        skillPageMgr = new BaseVoPageMgr<SkillVo>(arrTempList);
    }

    /// <summary>
    /// With noscroll false the panels swap through skillEvent.ScrollPanel; otherwise they toggle at
    /// once. Tab buttons update on every call, but rows are created only on the first call after a
    /// clear.
    /// </summary>
    public void ShowFormulasPanel(bool noscroll = false)
    {
        curOp = OptType.Formulas;
        if (noscroll == false)
        {
            Debug.Log("noscoll = false");
            skillEvent.ScrollPanel(objSkillPanel, objFormulasPanel);
        }
        else
        {
            Debug.Log("noscoll = true");
            NGUITools.SetActive(objFormulasPanel, true);
            NGUITools.SetActive(objSkillPanel, false);
        }

        arrUniqueSkillList = Manager<UniqueSkillMgr>.GetIns().GetList();

        ShowFomulasBtn();

        if (bIsFormulasLoaded == true) return;

        bIsFormulasLoaded = true;

        for (int idx = 0; idx < arrUniqueSkillList.Count; ++idx)
        {
            var obj = NGUITools.AddChild(tblFormulas.gameObject, PrefabMgr.Instance().GetPrefab("FormulasItem"));
            // Prefixes the row index to the prefab's name, so row 3 is named "3" followed by the
            // prefab name.
            obj.name = idx + obj.name;

            // The UIData component carries the value object that ResetUniqueSkill and GetFormulas
            // read back.
            UIData uidata = obj.AddComponent<UIData>();
            uidata.Data = arrUniqueSkillList[idx];

            GameTools.EventClick("FormulasItem_Btn_UpGrade", obj, wndObject, "OnUpGradeBtnClick");

            ResetUniqueSkill(obj);
        }



        // An empty drag item 593 wide and EmptyItemHeight tall is appended after the rows before
        // the table repositions.
        GameTools.AddEmptyDragItem(tblFormulas, 593, EmptyItemHeight);
        tblFormulas.Reposition();
    }

    /// <summary>
    /// Linear search of the table's children by resId; returns null when no row matches.
    /// </summary>
    private GameObject GetFormulas(int resID)
    {
        for (int i = 0; i < tblFormulas.transform.childCount; ++i)
        {
            var child = tblFormulas.transform.GetChild(i);
            var data = (UniqueSkillVo)child.GetComponent<UIData>().Data;
            if (data.resId == resID)
            {
                return child.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Redraws one formulas row in place from its existing value object; a resID with no row is
    /// ignored.
    /// </summary>
    private void UpdateFormulas(int resID)
    {
        var obj = GetFormulas(resID);
        if (obj != null)
        {
            ResetUniqueSkill(obj);
        }
    }

    public void ShowSkillPanel(bool noscroll, bool isScroll = true, int scrollToIndex = -1)
    {
        string color = GameTools.EncodeColor(Color.yellow);
        if (Manager<SkillMgr>.GetIns().GetAllSkillCount () > 290)
            color = GameTools.EncodeColor(Color.red);
        // The label shows the total skill count against 300, for example 120/300.
        if (null != capacityNumLabel)
            capacityNumLabel.text = "[89fd01]容量：" + Manager<SkillMgr>.GetIns().GetAllSkillCount() + "/300";
        curOp = OptType.Skill;
        if (noscroll == false)
        {
            skillEvent.ScrollPanel(objFormulasPanel, objSkillPanel);
        }
        else
        {
            NGUITools.SetActive(objFormulasPanel, false);
            NGUITools.SetActive(objSkillPanel, true);
        }

        ShowSkillBtn();

        // Everything below builds rows, so a repeat call only switches panels and tab buttons
        // until ClearSkillList resets the flag.
        if (bIsSkillLoaded == true) return;

        bIsSkillLoaded = true;

        if (isFirstLoad)
        {
            isFirstLoad = false;
            InitPage();
        }

        // With noscroll, the list is moved back to its start before any rows are added.
        if (noscroll)
        {
            ScrollSkillListToOrigin(0);
        }
        if (skillPageMgr == null)
            return;

        // A null page ends the build after the loaded flag is already set, which leaves the table
        // empty until the next clear.
        List<SkillVo> arrPageSkillVo = skillPageMgr.GetPage(skillPage);
        if (arrPageSkillVo == null)
        {
            return;
        }

        // Pages after the first get a leading row named "00" whose click goes to
        // OnPreSkillPageClick.
        if (skillPage > 0)
        {
            var subLeverObj = NGUITools.AddChild(tblSkill.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            subLeverObj.name = "00";
            UILabel lbName = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", subLeverObj);
            lbName.text = "上一页";
            GameTools.EventClick(subLeverObj, null, wndObject, "OnPreSkillPageClick");
        }


        for (int idx = 0; idx < arrPageSkillVo.Count; ++idx)
        {
            var obj = NGUITools.AddChild(tblSkill.gameObject, PrefabMgr.Instance().GetPrefab("SkillItem"));
            obj.name = idx + obj.name;

            UIData uidata = obj.AddComponent<UIData>();
            uidata.Data = arrPageSkillVo[idx];

            GameTools.EventClick("SkillItem_Btn_Understand", obj, wndObject, "OnUnderstandBtnClick");

            GameTools.EventClick("SkillItem_Sprt_Frame", obj, wndObject, "OnSkillSMFrameClick");

            ResetSkill(obj);
        }

        // A next-page row appears only when a later page exists; with 3 pages, pages 0 and 1 show
        // it and page 2 does not.
        if (skillPage < skillPageMgr.GetPageCount() - 1)
        {
            var subLeverObj = NGUITools.AddChild(tblSkill.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            subLeverObj.name = arrPageSkillVo.Count.ToString();
            UILabel lbName = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", subLeverObj);
            lbName.text = "下一页";
            GameTools.EventClick(subLeverObj, null, wndObject, "OnNextSkillPageClick");
        }

        // Every built page ends with a row wired to OnGoToResidueBtnClick, with its label moved to
        // z -8.
        var gotoResidueObj = NGUITools.AddChild(tblSkill.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        gotoResidueObj.name = arrPageSkillVo.Count + gotoResidueObj.name;
        UILabel residueName = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", gotoResidueObj);
        residueName.text = "前往碎片合成技能";
        residueName.transform.localPosition = new Vector3(residueName.transform.localPosition.x, residueName.transform.localPosition.y, -8.0f);
        GameTools.EventClick(gotoResidueObj, null, wndObject, "OnGoToResidueBtnClick");

        GameTools.AddEmptyDragItem(tblSkill, 593, EmptyItemHeight);
        tblSkill.Reposition();

        // Scrolls only when the index is within the table's child count, which includes the paging
        // and residue rows.
        if (scrollToIndex != -1 && tblSkill.transform.childCount > scrollToIndex)
        {
            ScrollSkillListToOrigin(scrollToIndex);
        }
    }

    /// <summary>
    /// Stops any SpringPanel motion so it cannot pull the list back, then moves the draggable panel
    /// by -70 minus its local y; at y 30 the move is -100, which targets y -70.
    /// </summary>
    void ScrollSkillListToOrigin(int index = 0)
    {
        if (pnlSkill == null)
            return;

        SpringPanel sp = pnlSkill.GetComponent<SpringPanel>();
        if (sp != null)
            sp.enabled = false;

        pnlSkill.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0f, -70f - pnlSkill.transform.localPosition.y, 0f));
    }

    /// <summary>
    /// Reuses the current skillPageMgr without InitPage, so paging shows the list as it stood at
    /// the last InitPage.
    /// </summary>
    public void OnPreSkillPage(bool noscroll)
    {
        skillPage--;
        ClearSkillList();
        ShowSkillPanel(noscroll);
    }

    public void OnNextSkillPage(bool noscroll)
    {
        skillPage++;
        ClearSkillList();
        ShowSkillPanel(noscroll);
    }

    /// <summary>
    /// Skips children that lack UIData or have null data, then matches on instId; returns null when
    /// the table is missing or no row matches.
    /// </summary>
    private GameObject GetSkill(int insID)
    {
        if (tblSkill == null)
        {
            GDebug.Log5("the skill table is null");
            return null;
        }
        for (int i = 0; i < tblSkill.transform.childCount; ++i)
        {
            var child = tblSkill.transform.GetChild(i);
            var uiData = child.GetComponent<UIData>();
            if (uiData == null)
            {
                GDebug.Log5("the uidata of the skill is null, the index is : " + i);
                continue;
            }

            if (uiData.Data == null)
            {
                GDebug.Log5("the skill data is null : the index is " + i);
                continue;
            }
            var data = (SkillVo)child.GetComponent<UIData>().Data;
            if (data.instId == insID)
            {
                return child.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Replaces the row's value object with SkillMgr's current one before redrawing, so changed
    /// fields such as price or follower appear; a skill that is not on the built page is ignored.
    /// </summary>
    private void UpdateSkill(int insID)
    {
        var obj = GetSkill(insID);
        if (obj != null)
        {
            var uiData = obj.GetComponent<UIData>();
            if (uiData != null)
            {
                uiData.Data = Manager<SkillMgr>.GetIns().GetSkill(insID);
                ResetSkill(obj);
            }
        }
    }

    /// <summary>
    /// Draws one skill row from config tables: the skill's mix data gives an item id, and that
    /// item's prop data supplies quality and name. A missing key or a non-numeric value makes the
    /// reads or int.Parse throw.
    /// </summary>
    public void ResetSkill(GameObject obj)
    {
        UIData uidata = obj.GetComponent<UIData>();
        SkillVo data = (SkillVo)uidata.Data;

        UISprite frame = GameTools.GetComponent<UISprite>("SkillItem_Sprt_Frame", obj);
        UISprite img = GameTools.GetComponent<UISprite>("SkillItem_Sprt_Img", obj);
        UISprite type = GameTools.GetComponent<UISprite>("SkillItem_Sprt_Type", obj);
        UILabel skillname = GameTools.GetComponent<UILabel>("SkillItem_Lbl_Name", obj);
        UILabel skillType = GameTools.GetComponent<UILabel>("SkillItem_Lbl_Type", obj);
        ZhanLiPanel goldprice = GameTools.GetComponent<ZhanLiPanel>("SkillItem_Lbl_Gold", obj);
        UILabel followerName = GameTools.GetComponent<UILabel>("SkillItem_Lbl_Foll", obj);
        GameObject objFollPanel = GameTools.GetGameObject("SkillItem_Obj_FollPanel", obj);
        GameObject objUnderBtn = GameTools.GetGameObject("SkillItem_Btn_Understand", obj);
        GameObject objType2 = GameTools.GetGameObject("SkillItem_Obj_Type2", obj);

        IDictionary dic = BaseData.GetInst().GetMixData(data.resId);
        int equipID = int.Parse(dic["itemid"].ToString());

        IDictionary equipDic = BaseData.GetInst().GetPropData(equipID);
        int equipQuality = int.Parse(equipDic["quality"].ToString());

        GameTools.SetQualitySprite(frame, equipQuality, 1f);
        GameTools.SetSkillSMSprite(img, equipID, 1f);
        GameTools.SetSkillTypeSprite(type, int.Parse(dic["skillType"].ToString()));


        // A skillType2 of 0 hides the second type row entirely.
        int skillType2 = int.Parse(dic["skillType2"].ToString());
        if (skillType2 == 0)
        {
            NGUITools.SetActive(objType2, false);
        }
        else
        {
            NGUITools.SetActive(objType2, true);
            UISprite type2 = GameTools.GetComponent<UISprite>("SkillItem_Sprt_Type2", obj);
            UILabel skillType2Lb = GameTools.GetComponent<UILabel>("SkillItem_Lbl_Type2", obj);
            GameTools.SetSkillTypeSprite(type2, skillType2);

            // These five type values show m_atk2 with a minus sign; every other nonzero type shows
            // it with a plus.
            if (skillType2 == 12 || skillType2 == 13 || skillType2 == 19 || skillType2 == 20 || skillType2 == 21)
            {
                skillType2Lb.text = "- " + dic["m_atk2"].ToString();
            }
            else
            {
                skillType2Lb.text = "+ " + dic["m_atk2"].ToString();
            }
        }


        skillname.text = GameTools.GetColorByQuality(int.Parse(equipDic["quality"].ToString())) + equipDic["name"].ToString() + ":" + GameTools.EncodeColor(Color.white) + dic["LV"].ToString() + "级";
        skillType.text = "+ " + dic["m_atk1"].ToString();
        goldprice.text = data.price.ToString();

        // followerId 0 hides the follower panel; otherwise the label names the follower from its
        // own mix data.
        if (data.followerId == 0)
        {
            NGUITools.SetActive(objFollPanel, false);
        }
        else
        {
            NGUITools.SetActive(objFollPanel, true);
            FollowerVo follower = Manager<FollowerMgr>.GetIns().GetFollower(data.followerId, true);
            followerName.text = "装备于" + BaseData.GetInst().GetMixData(follower.resId)["name"].ToString();
        }

        // The understand button is shown only when the config gives a next level, that is, when
        // nextid is not 0.
        int nextId = int.Parse(dic["nextid"].ToString());
        if (nextId == 0)
        {
            NGUITools.SetActive(objUnderBtn, false);
        }
        else
        {
            NGUITools.SetActive(objUnderBtn, true);
        }
    }

    /// <summary>
    /// Frame quality is fixed at 1 for every formula row; the property sprite, name colour and
    /// bonus all come from Property1 in the mix data.
    /// </summary>
    public void ResetUniqueSkill(GameObject obj)
    {
        UIData uidata = obj.GetComponent<UIData>();
        UniqueSkillVo data = (UniqueSkillVo)uidata.Data;

        UISprite frame = GameTools.GetComponent<UISprite>("FormulasItem_Sprt_Frame", obj);
        UISprite img = GameTools.GetComponent<UISprite>("FormulasItem_Sprt_Img", obj);
        UISprite pro = GameTools.GetComponent<UISprite>("FormulasItem_Sprt_Pro", obj);
        UILabel skillname = GameTools.GetComponent<UILabel>("FormulasItem_Lbl_Name", obj);
        UILabel skillPro = GameTools.GetComponent<UILabel>("FormulasItem_Lbl_Pro", obj);
        UILabel soulNum = GameTools.GetComponent<UILabel>("FormulasItem_Lbl_SoulNum", obj);
        UIImageButton upgradeBtn = GameTools.GetComponent<UIImageButton>("FormulasItem_Btn_UpGrade", obj);

        IDictionary dic = BaseData.GetInst().GetMixData(data.resId);

        int imgID = 1;

        GameTools.SetQualitySprite(frame, imgID, 1f);
        GameTools.SetUniqueSkillSMSprite(img, data.resId);
        GameTools.SetEquipProSprite(pro, int.Parse(dic["Property1"].ToString()));

        skillname.text = GameTools.GetColorByPro(int.Parse(dic["Property1"].ToString())) + dic["name"].ToString() + ":" + GameTools.EncodeColor(Color.white) + dic["lv"].ToString() + "级";
        skillPro.text = "+ " + dic["Property1value"].ToString();

        // Both branches write currExp over exp, for example 40/100; nextid only decides whether
        // the upgrade button shows and gets its sprites.
        int nextId = int.Parse(dic["nextid"].ToString());
        if (nextId == 0)
        {
            soulNum.text = data.currExp.ToString() + "/" + dic["exp"].ToString();
            upgradeBtn.gameObject.SetActive(false);
        }
        else
        {
            upgradeBtn.gameObject.SetActive(true);

            int itemLv = int.Parse(dic["lv"].ToString());

            soulNum.text = data.currExp.ToString() + "/" + dic["exp"].ToString();

            GameTools.SetImgBtn(upgradeBtn, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
        }
    }

    void HideSkillPanel()
    {
        if (NGUITools.GetActive(objSkillPanel))
        {
            NGUITools.SetActive(objSkillPanel, false);
        }
    }

    void HideFormulasPanel()
    {
        if (NGUITools.GetActive(objFormulasPanel))
        {
            NGUITools.SetActive(objFormulasPanel, false);
        }
    }

    /// <summary>
    /// Destroys all rows and clears the loaded flag; this must happen before ShowSkillPanel can
    /// rebuild the list.
    /// </summary>
    public void ClearSkillList()
    {
        GameTools.DestroyChildren(tblSkill.transform);
        bIsSkillLoaded = false;
    }

    void ClearFormulasList()
    {
        GameTools.DestroyChildren(tblFormulas.transform);
        bIsFormulasLoaded = false;
    }

    /// <summary>
    /// Swaps the tab buttons: the selected tab shows its active object and label, and the other tab
    /// shows its clickable normal object.
    /// </summary>
    void ShowFomulasBtn()
    {
        NGUITools.SetActive(objFormulasBtnActive, true);
        NGUITools.SetActive(objFormulasBtnActive_Label, true);
        NGUITools.SetActive(objFormulasBtnNormal, false);

        NGUITools.SetActive(objSkillBtnActive, false);
        NGUITools.SetActive(objSkillBtnActive_Label, false);
        NGUITools.SetActive(objSkillBtnNormal, true);
    }

    void ShowSkillBtn()
    {
        NGUITools.SetActive(objFormulasBtnActive, false);
        NGUITools.SetActive(objFormulasBtnActive_Label, false);
        NGUITools.SetActive(objFormulasBtnNormal, true);

        NGUITools.SetActive(objSkillBtnActive, true);
        NGUITools.SetActive(objSkillBtnActive_Label, true);
        NGUITools.SetActive(objSkillBtnNormal, false);
    }

    /// <summary>
    /// Rebuilds paging and, when sv is given, searches every page for its instId so the window
    /// jumps to that page and scrolls to its row; if sv is not found, skillPage is kept and
    /// scrollIndex stays -1.
    /// </summary>
    public void ResetSkillListShow(SkillVo sv = null)
    {
        ClearSkillList();
        InitPage();
        int scrollIndex = -1;
        if (sv != null)
        {
            int pageCnt = skillPageMgr.GetPageCount();
            int curIndex = skillPage;
            for (int i = 0; i < pageCnt; i++)
            {
                List<SkillVo> arrPageSkillVo = skillPageMgr.GetPage(i);
                if (arrPageSkillVo == null) continue;
                for (int j = 0; j < arrPageSkillVo.Count; j++)
                {
                    if (arrPageSkillVo[j].instId == sv.instId)
                    {
                        curIndex = i;
                        scrollIndex = j;

                        break;
                    }
                }
            }

            if (curIndex != -1)
            {
                skillPage = curIndex;
            }
        }

        ShowSkillPanel(false, false, scrollIndex);
    }

    public void OnAddSkillDelegate(int insID)
    {
        ClearSkillList();
        InitPage();
        ShowSkillPanel(false, false);
    }

    /// <summary>
    /// A deletion can shrink the page count, so skillPage is clamped to the last page, or to 0 when
    /// no pages remain; with 2 pages left, page 2 becomes 1.
    /// </summary>
    public void OnDeleteSkillDelegate(int insID)
    {
        ClearSkillList();
        InitPage();
        if (skillPage >= skillPageMgr.GetPageCount())
            skillPage = Mathf.Max(0, skillPageMgr.GetPageCount() - 1);
        ShowSkillPanel(false, false);
    }

    /// <summary>
    /// Updates only the matching row in place, without rebuilding paging.
    /// </summary>
    public void OnUpdateSkillDelegate(int insID)
    {
        UpdateSkill(insID);
    }

    public void OnUpdateUniqueDelegate(int resID)
    {
        UpdateFormulas(resID);
    }
}
