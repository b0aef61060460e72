/*
 * Drives a lineup window that shows the main lineup or one alternate lineup at a time, each built
 * from a slot view with eight slots, a horizontally dragged list of large follower cards and a
 * strip of small follower icons. Field curLineUpType decides which grids, panels and slot view
 * every GetCur helper returns, so a type switch through ShowCertainLineUp first clears the
 * alternate grids and then rebuilds from LineUpMgr, FollowerMgr and BaseData tables. An alternate
 * lineup that LineUpMgr does not yet hold is requested through SessionMgr, and its cards are built
 * when message 14028 arrives with a matching type. Every slot, card and icon keeps its model in a
 * UIData component, either a FollowerVo or the string "empty" or "lock", and the lookup and
 * refresh methods branch on that value. The shared curIndex ties the centered card to the
 * highlighted icon and to which operation buttons stay open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class LineUpWnd : BaseWnd
{
    /// <summary>
    /// Child index of the card centered in the active large grid: 0 is the slot view, k is the card
    /// for slot k-1, and -1 means nothing centered yet. The main and alternate grids share this one
    /// field, and SetCurIndex highlights small icon curIndex-1 of the active small grid.
    /// </summary>
    private int curIndex = -1;
    /// <summary>
    /// Pending slot operation. ShowMainLineUp and AddLineupView check for Move to keep transfer
    /// buttons open across a lineup switch, and SetCurIndex resets it to None whenever a follower
    /// card (nonzero index) becomes centered.
    /// </summary>
    private OptType curOperation = OptType.None;
    private UIPanel pnlLG;
    private UIPanel pnlSM;

    /// <summary>
    /// Main lineup widgets: grdInfor holds the slot view as child 0 followed by one large card per
    /// unlocked slot, grdItem holds one small icon per unlocked slot plus a trailing lock icon
    /// while fewer than eight slots are open, and lgList is the draggable panel scrolled between
    /// the large cards.
    /// </summary>
    private UIGrid grdItem;
    private UIGrid grdInfor;
    private UICenterOnChild centerChild;
    private UIDraggablePanel lgList;
    private UILinUpSMSelect lineCenter;
    private GameObject objLineUpView;

    /// <summary>
    /// Same widget set for every alternate lineup type; its grid children are cleared on each type
    /// switch and rebuilt, after which objLineUpViewAssist names the new slot view.
    /// </summary>
    private UIPanel pnlLGAssist;
    private UIPanel pnlSMAssist;
    private UIGrid grdItemAssist;
    private UIGrid grdInforAssist;
    private UICenterOnChild centerChildAssist;
    private UIDraggablePanel lgListAssist;
    private UILinUpSMSelect lineCenterAssist;
    private GameObject objLineUpViewAssist;


    /// <summary>
    /// Atlas for the fixed colour-tab sprites that SetBtnActive applies while the player is below
    /// level 20.
    /// </summary>
    private string atlasName = "BXJG_AtlasFollowerFormation";
    /// <summary>
    /// Working copy of the current type's lineup list and unlocked slot count, both reloaded from
    /// LineUpMgr before each build; GetLineUpNum takes no type, so gridNum is the same for every
    /// lineup. selectIndex is the card index ShowLineUp scrolls to once the cards exist.
    /// </summary>
    private List<FollowerOnLineVo> lstFoll;
    private int gridNum;
    private int selectIndex;

    private GameObject lineup_panel;
    private GameObject disciplePanel;

    /// <summary>
    /// Starts as Main, so ShowCertainLineUp(Main) and ShowMainLineUp return immediately until some
    /// other type has been shown.
    /// </summary>
    private LineUpMgr.LineUpType curLineUpType = LineUpMgr.LineUpType.Main;

    /// <summary>
    /// Only Move and None are read or written in this class. None is 9, so default(OptType), which
    /// is 0, names no member; the field above is initialised explicitly.
    /// </summary>
    public enum OptType
    {
        Move = 1,
        Replace = 2,
        Trans = 3,
        UnLoad = 4,
        ChangeSkill = 5,
        ChangeEquip = 6,
        None = 9,
    }

    /// <summary>
    /// Wires the window once: registers the reply listener that Close removes, looks up both widget
    /// sets by object name, adds a UILinUpSMSelect to each small grid so SetFollSMActive can record
    /// the centered icon, and hooks the centering callbacks that turn a finished drag into
    /// SetCurIndex.
    /// </summary>
    public override void InitEvent()
    {
        // Message 14028 carries a lineup type; OnGetAssistLineUpInfo builds that lineup only if it
        // is still the one selected.
        Messenger.AddListener<int>(14028, OnGetAssistLineUpInfo);

        lineup_panel = GameTools.GetGameObject("lineup_panel", wndObject);
        disciplePanel = GameTools.GetGameObject("lineup_disciple_panel", wndObject);

        grdItem = GameTools.GetComponent<UIGrid>("LineUp_Grid_Item", wndObject);
        lineCenter = grdItem.gameObject.AddComponent<UILinUpSMSelect>();
        pnlLG = GameTools.GetComponent<UIPanel>("LineUp_Obj_Infor", wndObject);
        pnlSM = GameTools.GetComponent<UIPanel>("LineUp_Obj_Item", wndObject);
        grdInfor = GameTools.GetComponent<UIGrid>("LineUp_Grid_Infor", wndObject);
        lgList = GameTools.GetComponent<UIDraggablePanel>("LineUp_Obj_Infor", wndObject);
        // UICenterOnChild calls onFinished after it snaps a card into the center, and the handler
        // converts the resulting panel offset back into a card index.
        centerChild = grdInfor.GetComponent<UICenterOnChild>();
        centerChild.onFinished = OnInforFinish;


        grdItemAssist = GameTools.GetComponent<UIGrid>("LineUp_Grid_AuxilliaryItem", wndObject);
        lineCenterAssist = grdItemAssist.gameObject.AddComponent<UILinUpSMSelect>();
        pnlLGAssist = GameTools.GetComponent<UIPanel>("LineUp_Obj_AuxilliaryInfor", wndObject);
        pnlSMAssist = GameTools.GetComponent<UIPanel>("LineUp_Obj_AuxilliaryItem", wndObject);
        grdInforAssist = GameTools.GetComponent<UIGrid>("LineUp_Grid_AuxilliaryInfor", wndObject);
        lgListAssist = GameTools.GetComponent<UIDraggablePanel>("LineUp_Obj_AuxilliaryInfor", wndObject);
        centerChildAssist = grdInforAssist.GetComponent<UICenterOnChild>();
        centerChildAssist.onFinished = OnInforFinishAssist;


        GameTools.EventClick("LineUp_Btn_LineUp", wndObject, "OnLineUpBtnClick");
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", -3);
    }

    /// <summary>
    /// Converts the main panel offset into a card index, rounding -x / cellWidth to the nearest
    /// integer with ties going down. With cellWidth 700: x = -1400 gives ceil((1400 - 350) / 700) =
    /// ceil(1.5) = 2; x = 0 gives ceil(-0.5) = 0, the slot view; x = -350 gives 0. SetCurIndex runs
    /// only when the index actually changed.
    /// </summary>
    void OnInforFinish()
    {
        int index = (int)Mathf.Ceil((lgList.transform.localPosition.x * -1 - grdInfor.cellWidth / 2) / grdInfor.cellWidth);
        if (curIndex != index)
        {
            SetCurIndex(index);
        }
    }

    /// <summary>
    /// Same conversion for the alternate panel; it writes the shared curIndex, so the main and
    /// alternate grids never keep separate selections.
    /// </summary>
    void OnInforFinishAssist()
    {
        int index = (int)Mathf.Ceil((lgListAssist.transform.localPosition.x * -1 - grdInforAssist.cellWidth / 2) / grdInforAssist.cellWidth);
        if (curIndex != index)
        {
            SetCurIndex(index);
        }
    }

    /// <summary>
    /// Clears the selection (curIndex -1) and the card to scroll to, then reloads list and slot
    /// count for curLineUpType, so callers must set the type before calling.
    /// </summary>
    private void InitData()
    {
        curIndex = -1;
        selectIndex = 0;
        lstFoll = Manager<LineUpMgr>.GetIns().GetList((int)curLineUpType);
        gridNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();
    }

    /// <summary>
    /// Switches the visible lineup; asking for the type already shown does nothing. Both branches
    /// clear the alternate grids before showing anything.
    /// </summary>
    public void ShowCertainLineUp(LineUpMgr.LineUpType lineUpType)
    {
        if (lineUpType == curLineUpType)
        {
            return;
        }
        if (lineUpType == LineUpMgr.LineUpType.Main)
        {
            DestroyAssistLineUp();
            ShowMainLineUp();
        }
        else
        {
            HideMainLineUp();
            DestroyAssistLineUp();
            // AddLineupView returns early while GetCurLinUpView is non-null, so the reference is
            // cleared to let a new alternate slot view be built under grdInforAssist.
            objLineUpViewAssist = null;
            ShowAssitLineUp(lineUpType);
        }
    }

    /// <summary>
    /// Forces the main lineup and centers card index, where 0 is the slot view and k is the card
    /// for slot k-1. When the main grid does not yet hold at least GetLineUpNum children, only
    /// selectIndex is stored, and ShowLineUp scrolls there after it builds the cards.
    /// </summary>
    public void ShowCertainLineUpByIndex(int index)
    {
        curLineUpType = LineUpMgr.LineUpType.Main;
        lstFoll = Manager<LineUpMgr>.GetIns().GetList((int)curLineUpType);
        gridNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();
        NGUITools.SetActive(pnlLG.gameObject, true);
        NGUITools.SetActive(pnlSM.gameObject, true);
        curOperation = OptType.None;
        ScrollMainSMListToOrigin();
        DestroyAssistLineUp();
        CancelLineUpOpt();
        selectIndex = index;
        if (grdInfor != null && grdInfor.transform.childCount >= Manager<LineUpMgr>.GetIns().GetLineUpNum())
        {
            ScrollLGItemList(selectIndex);
        }
    }

    /// <summary>
    /// Opens on the slot view, card index 0.
    /// </summary>
    public void ShowLinUpView()
    {
        ShowCertainLineUpByIndex(0);
    }

    void HideMainLineUp()
    {
        NGUITools.SetActive(pnlLG.gameObject, false);
        NGUITools.SetActive(pnlSM.gameObject, false);
    }

    /// <summary>
    /// Returns to Main from an alternate type: reloads main data, re-shows the main panels, scrolls
    /// both lists to their start and marks the slot view as centered.
    /// </summary>
    void ShowMainLineUp()
    {
        if (curLineUpType == LineUpMgr.LineUpType.Main)
        {
            return;
        }
        // The type being left is kept because a Move started in the alternate lineup carries on
        // here and is filtered by that type.
        LineUpMgr.LineUpType curMainLineUpType = curLineUpType;
        curLineUpType = LineUpMgr.LineUpType.Main;
        InitData();
        NGUITools.SetActive(pnlLG.gameObject, true);
        NGUITools.SetActive(pnlSM.gameObject, true);
        ScrollMainSMListToOrigin();
        ScrollLGItemList(0);
        DestroyAssistLineUp();
        curIndex = 0;
        if (curOperation == OptType.Move)
        {
            // During Move a main slot can take the follower only if it is empty or holds a
            // follower whose prop-table quality equals the numeric value of the type being left.
            // Example: leaving type 2, a slot with a quality 2 follower shows its transfer button,
            // while a slot with a quality 3 follower has its panel hidden.
            for (int k = 0; k < gridNum; k++)
            {
                FollowerOnLineVo tempFoll = Manager<LineUpMgr>.GetIns().GetFollowerByPos(k, (int)curLineUpType);
                if (tempFoll == null)
                {
                    ShowTransPostionBtnActive(k);
                }
                else
                {
                    IDictionary props = BaseData.GetInst().GetPropData(tempFoll.ResID);
                    int quality = int.Parse(props["quality"].ToString());
                    if (quality == (int)curMainLineUpType)
                    {
                        ShowTransPostionBtnActive(k);
                    }
                    else
                    {
                        ShowTransPostionBtnActive(k, false);
                    }
                }
            }
            SetSpecialTabBtnState(curLineUpType, curMainLineUpType);
        }
        else
        {
            // Outside Move, every slot button panel is closed and the slots become clickable
            // again.
            CancelLineUpOpt();
        }
    }


    void HideAssistLineUp()
    {
        NGUITools.SetActive(pnlLGAssist.gameObject, false);
        NGUITools.SetActive(pnlSMAssist.gameObject, false);
    }

    /// <summary>
    /// Builds the alternate lineup for ty. InitData must come after the type change because it
    /// reads curLineUpType, and LoadAssistLineUp may return before any card exists when the data
    /// still has to be fetched.
    /// </summary>
    void ShowAssitLineUp(LineUpMgr.LineUpType ty)
    {
        if (ty == curLineUpType)
        {
            return;
        }
        curLineUpType = ty;
        InitData();
        NGUITools.SetActive(pnlLGAssist.gameObject, true);
        NGUITools.SetActive(pnlSMAssist.gameObject, true);
        LoadAssistLineUp(ty);
        ScrollAssistSMListToOrigin();
        // Set directly rather than through SetCurIndex, so no icon highlight changes and no
        // pending operation is dropped here.
        curIndex = 0;
    }

    /// <summary>
    /// Clears the children of both alternate grids, which include the alternate slot view; the
    /// objLineUpViewAssist reference is left as is, and only ShowCertainLineUp nulls it.
    /// </summary>
    public void DestroyAssistLineUp()
    {
        GameTools.DestroyChildren(grdInforAssist.transform);
        GameTools.DestroyChildren(grdItemAssist.transform);
    }

    /// <summary>
    /// Builds at once when LineUpMgr already holds ty; otherwise sends the request and leaves the
    /// slot view and cards to OnGetAssistLineUpInfo.
    /// </summary>
    public void LoadAssistLineUp(LineUpMgr.LineUpType ty)
    {
        if (!Manager<LineUpMgr>.GetIns().IsLoad((int)ty))
        {
            SessionMgr.Instance().SendGetExtraLineUpInfo((uint)ty);
            return;
        }
        AddLineupView();
        LoadFoll();
    }

    /// <summary>
    /// Reply handler for message 14028. A reply for a type that is no longer current is ignored, so
    /// switching tabs while waiting does not build into the grids of another type.
    /// </summary>
    private void OnGetAssistLineUpInfo(int ty)
    {
        if (ty == (int)curLineUpType)
        {
            AddLineupView();
            LoadFoll();
        }
    }

    public LineUpMgr.LineUpType GetCurLineUpType()
    {
        return curLineUpType;
    }

    /// <summary>
    /// The GetCur helpers choose the main or the alternate object from curLineUpType; every type
    /// other than Main maps to the single alternate set.
    /// </summary>
    private GameObject GetCurLinUpView()
    {
        GameObject obj = null;
        if (curLineUpType == LineUpMgr.LineUpType.Main)
        {
            obj = objLineUpView;
        }
        else
        {
            obj = objLineUpViewAssist;
        }
        return obj;
    }

    public UIGrid GetCurLGGrid()
    {
        UIGrid grd = null;
        if (curLineUpType == LineUpMgr.LineUpType.Main)
        {
            grd = grdInfor;
        }
        else
        {
            grd = grdInforAssist;
        }
        return grd;
    }

    private UIGrid GetCurSMGrid()
    {
        UIGrid grd = null;
        if (curLineUpType == LineUpMgr.LineUpType.Main)
        {
            grd = grdItem;
        }
        else
        {
            grd = grdItemAssist;
        }
        return grd;
    }

    /// <summary>
    /// Returns the draggable panel of the large card list, the one ScrollLGItemList moves.
    /// </summary>
    public UIDraggablePanel GetCurSMDraggablePanel()
    {
        UIDraggablePanel pnl = null;
        if (curLineUpType == LineUpMgr.LineUpType.Main)
        {
            pnl = lgList;
        }
        else
        {
            pnl = lgListAssist;
        }
        return pnl;
    }

    /// <summary>
    /// Set true by every Show except the first and false by Hide.
    /// </summary>
    bool isShow;
    public bool IsShow
    {
        get { return isShow; }
        set { isShow = value; }
    }

    /// <summary>
    /// Utility.firstShowLineUp suppresses base.Show, ResetView and isShow on the first call only;
    /// the flag is then cleared so later calls do the full refresh. Panel positions, operation and
    /// tab state are reset on every call.
    /// </summary>
    public override void Show()
    {
        if (!Utility.firstShowLineUp)
        {
            base.Show();
            ResetView();
            isShow = true;
        }
        Utility.firstShowLineUp = false;
        // These local positions differ in scale from the y values Hide tweens to, because
        // iTween.MoveTo works in world space unless islocal is passed.
        lineup_panel.transform.localPosition = new Vector3(0, -1260, 0);
        disciplePanel.transform.localPosition = new Vector3(0, 480, -20);
        curOperation = OptType.None;
        SetAllTabBtnState(true);
        ShowFollImgTop();

        updateAllOnLineFollowerInfo();
    }

    /// <summary>
    /// When either flag is set, the next UpdateFollBrif clears both and sends SetSelectVo with the
    /// refreshed follower, so that update fires once per setting.
    /// </summary>
    public bool isChange;
    public bool isEquip;

    /// <summary>
    /// Refreshes every follower card of the main lineup from the managers. Child 0 is the slot
    /// view, so child i shows slot i-1.
    /// </summary>
    void updateAllOnLineFollowerInfo()
    {
        if (grdInfor == null)
        {
            return;
        }
        for (int i = 1; i < grdInfor.transform.childCount; i++)
        {
            Transform tf = grdInfor.transform.GetChild(i);
            if (tf != null)
            {
                // Type 0 is the main lineup, the same value UpdateLineUpGold uses for Main; cards
                // whose slot has no follower are left unchanged.
                FollowerOnLineVo vo = Manager<LineUpMgr>.GetIns().GetFollowerByPos(i - 1, 0);
                if (vo != null)
                {
                    FollowerVo fv = Manager<FollowerMgr>.GetIns().GetFollower(vo.InsID, true);
                    UpdateFollLG(tf.gameObject, fv);
                }
            }
        }
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
    }

    /// <summary>
    /// Hides the window and slides both panels out over 0.8 seconds with a cubic ease-in; Show
    /// brings them back by setting positions directly, without a tween.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        iTween.MoveTo(this.lineup_panel, iTween.Hash("y", -3.5f, "time", 0.8f, "easetype", "easeInCubic"));
        iTween.MoveTo(this.disciplePanel, iTween.Hash("y", 3f, "time", 0.8f, "easetype", "easeInCubic"));
        Music.getInit().PlaySound("FaerieHide");
        isShow = false;
    }

    /// <summary>
    /// Removes the listener added in InitEvent, so a lineup reply arriving after close is not
    /// handled by this window.
    /// </summary>
    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener<int>(14028, OnGetAssistLineUpInfo);
    }

    public void SetCurOperation(OptType pt)
    {
        curOperation = pt;
    }

    public OptType GetCurOperation()
    {
        return curOperation;
    }


    private void ScrollSMListToOrigin()
    {
        ScrollMainSMListToOrigin();
        ScrollAssistSMListToOrigin();
    }

    private void ScrollMainSMListToOrigin()
    {
        ScrollCertainSMListToOrigin(pnlSM);
    }

    private void ScrollAssistSMListToOrigin()
    {
        ScrollCertainSMListToOrigin(pnlSMAssist);
    }
    
    /// <summary>
    /// Moves a panel so its local x becomes 0: with x at -420 the relative move is +420. A running
    /// SpringPanel is disabled first so it does not keep pulling the panel toward its previous
    /// target after the jump.
    /// </summary>
    private void ScrollCertainSMListToOrigin(UIPanel pnl)
    {
        if (pnl == null)
        {
            return;
        }
        SpringPanel springPanel = pnl.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        pnl.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0 - pnl.transform.localPosition.x, 0, 0));
    }


    /// <summary>
    /// Refreshes the main lineup when the window reopens: re-reads the equips and skills of each
    /// card from their managers and recolours their level labels, refreshes slot levels, and when
    /// LineUpMgr reports more unlocked slots than gridNum, extends the slot view, cards and icons
    /// before closing any open operation.
    /// </summary>
    void ResetView()
    {
        if (grdInfor != null)
        {
            for (int i = 0; i < grdInfor.transform.childCount; i++)
            {
                Transform tf = grdInfor.transform.GetChild(i);
                if (tf == null)
                {
                    continue;
                }
                UIData ud = tf.GetComponent<UIData>();
                GameObject obj = tf.gameObject;
                if (ud == null)
                {
                    continue;
                }
                if (ud.Data == null)
                {
                    continue;
                }
                // Only follower cards carry equips and skills; the slot view (null Data) and
                // "empty" or "lock" cards are skipped.
                if (!(ud.Data.GetType().Equals(typeof(FollowerVo))))
                {
                    continue;
                }
                for (int j = 0; j < 4; j++)
                {
                    GameObject objFram = GameTools.GetGameObject("LineUpFollItem_Obj_Equip" + (j + 1), obj);
                    if (objFram == null)
                    {
                        continue;
                    }
                    UIData udFram = objFram.GetComponent<UIData>();
                    if (udFram == null)
                    {
                        continue;
                    }
                    if (udFram.Data == null)
                    {
                        continue;
                    }
                    if (!udFram.Data.GetType().Equals(typeof(EquipVo)))
                    {
                        continue;
                    }
                    EquipVo evp = (EquipVo)udFram.Data;
                    // The stored EquipVo is replaced by the manager's current copy found by
                    // instance id, so later searches such as GetEquip see fresh values.
                    evp = Manager<EquipMgr>.GetIns().GetEquip(evp.instId, 0);
                    udFram.Data = evp;
                    UILabel lbl = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_EquipValue" + (j + 1), obj);
                    if (lbl == null)
                    {
                        continue;
                    }
                    // The level is tinted with quality colour 2 when it reaches player level + 10
                    // or equals 100, otherwise colour 1. Example: player level 30 with equip level
                    // 40 gives colour 2; equip level 39 gives colour 1.
                    if (evp.lv >= PlayerInfo.GetIns().lv + 10 || evp.lv == 100)
                    {
                        lbl.text = GameTools.GetColorByQuality(2) + evp.lv;
                    }
                    else
                    {
                        lbl.text = GameTools.GetColorByQuality(1) + evp.lv;
                    }
                }

                for (int j = 0; j < 4; j++)
                {
                    GameObject objFram = GameTools.GetGameObject("LineUpFollItem_Obj_Skill" + (j + 1), obj);
                    if (objFram == null)
                    {
                        continue;
                    }
                    UIData udFram = objFram.GetComponent<UIData>();
                    if (udFram == null)
                    {
                        continue;
                    }
                    if (udFram.Data == null)
                    {
                        continue;
                    }
                    int skillId = 0;
                    // Skill slot 0 stores the follower's own skill as an int resId (see
                    // SetInitSkill); the other slots store a SkillVo, which is replaced by
                    // SkillMgr's current copy.
                    if (udFram.Data.GetType().Equals(typeof(int)))
                    {
                        skillId = (int)udFram.Data;
                    }
                    else if (udFram.Data.GetType().Equals(typeof(SkillVo)))
                    {
                        SkillVo skillVo = (SkillVo)udFram.Data;
                        skillVo = Manager<SkillMgr>.GetIns().GetSkill(skillVo.instId);
                        udFram.Data = skillVo;
                        skillId = skillVo.resId;
                    }
                    else
                    {
                        continue;
                    }
                    UILabel lbl = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_SkillValue" + (j + 1), obj);
                    IDictionary skillTb = BaseData.GetInst().GetMixData(skillId);
                    int lv = int.Parse(skillTb["LV"].ToString());
                    // Same tint rule as equips except the cap test: a skill row whose nextid is 0
                    // counts as capped and is tinted regardless of level.
                    if (lv >= PlayerInfo.GetIns().lv + 10 || (int.Parse(skillTb["nextid"].ToString()) == 0))
                    {
                        lbl.text = GameTools.GetColorByQuality(2) + skillTb["LV"];
                    }
                    else
                    {
                        lbl.text = GameTools.GetColorByQuality(1) + skillTb["LV"];
                    }
                }
            }
        }
        // Rewrites the level label and stored follower of each filled main slot from FollowerMgr;
        // empty slots are skipped.
        lstFoll = Manager<LineUpMgr>.GetIns().GetList(0);
        for (int i = 0; i < gridNum; i++)
        {
            FollowerOnLineVo tmpFoll = Manager<LineUpMgr>.GetIns().GetFollowerByPos(i, 0);
            if (tmpFoll == null)
            {
                continue;
            }
            FollowerVo follv = Manager<FollowerMgr>.GetIns().GetFollower(tmpFoll.InsID, true);
            GameObject objV = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (i + 1), objLineUpView);
            UIData udv = objV.GetComponent<UIData>();
            if (udv == null)
            {
                udv = objV.AddComponent<UIData>();
            }
            udv.Data = follv;
            IDictionary followdata = BaseData.GetInst().GetMixData(follv.resId);
            int qua = int.Parse(followdata["CEDuality"].ToString());
            UILabel lblLv = GameTools.GetComponent<UILabel>("LineUpViewItem_Lbl_FollLv" + (i + 1), objLineUpView);
            lblLv.text = GameTools.GetColorByQuality(qua) + follv.lv + "级";
        }

        int lineNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();
        // Growth case, where gridNum still holds the count from the last build. Example gridNum 3,
        // lineNum 5: slot 3 turns from lock to empty, its lock icon becomes an empty clickable
        // icon and a card is added; slot 4 is filled from LineUpMgr or left empty; slot 5 becomes
        // the new lock slot with a new lock icon.
        if (lineNum > gridNum)
        {
            if (gridNum < 8)
            {
                SetFollInLineUp(gridNum, "empty");
                GameObject smObj = GetFollSM("lock");
                if (smObj != null)
                {
                    UpdateFollSM(smObj, "empty");
                    // AddFollSM gave the lock icon no click handler, so one is registered now that
                    // it stands for an open slot.
                    GameTools.EventClick(smObj, this.wndObject, "OnDiscipleItemSMFrameClick");
                }
                AddFollLG("empty");
                int flpaNum = lstFoll == null ? 0 : lstFoll.Count;
                for (int i = gridNum + 1; i < lineNum; i++)
                {
                    GameObject obj = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (i + 1), objLineUpView);
                    NGUITools.SetActive(obj, true);
                    FollowerOnLineVo fp = Manager<LineUpMgr>.GetIns().GetFollowerByPos(i, 0);
                    if (fp != null)
                    {
                        FollowerVo fv = Manager<FollowerMgr>.GetIns().GetFollower(fp.InsID, false);
                        SetFollInLineUp(i, fv);
                        AddFollLG(fv);
                        AddFollSM(fv);
                    }
                    else
                    {
                        SetFollInLineUp(i, "empty");
                        AddFollLG("empty");
                        AddFollSM("empty");
                    }
                }
                if (lineNum < 8)
                {
                    GameObject objLast = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (lineNum + 1), objLineUpView);
                    NGUITools.SetActive(objLast, true);
                    SetFollInLineUp(lineNum, "lock");
                    AddFollSM("lock");
                }
                grdInfor.Reposition();
                grdItem.Reposition();
            }
            // Updated only after the new slots are built, because the loops above start from the
            // old count.
            gridNum = lineNum;
            SetLineUpPosition();
        }
        CancelLineUpOpt();
    }


    public GameObject GetLineupPanel()
    {
        return lineup_panel;
    }
    /// <summary>
    /// 创建下阵容面板
    /// </summary>
    public void AddLineupView()
    {
        // Builds the slot view for curLineUpType once; a second call while that view exists does
        // nothing. Besides the slot view it creates the small icons, one per unlocked slot plus a
        // lock icon, while the large cards come later from LoadFoll.
        GameObject obj = GetCurLinUpView();
        UIGrid grd = GetCurLGGrid();
        if (obj != null)
        {
            return;
        }
        lstFoll = Manager<LineUpMgr>.GetIns().GetList((int)curLineUpType);
        gridNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();
        obj = NGUITools.AddChild(grd.gameObject, PrefabMgr.Instance().GetPrefab("LineUpViewLG"));
        NGUITools.SetLayer(obj, LayerMask.NameToLayer("Camera_L5"));
        // The leading 0 matches the index prefix AddFollLG gives cards, which starts at 1. UIData
        // with null Data keeps the slot view from matching any follower or equip search over the
        // grid.
        obj.name = "0" + obj.name;
        UIData ud = obj.AddComponent<UIData>();
        ud.Data = null;

        GameTools.EventClick("LineUpViewLG_Collision", obj, this.wndObject, "OnCancelLineUpOpt");
        GameTools.EventClick("LineUpViewItem_Btn_0Main", obj, this.wndObject, "OnMainLineUpBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_1White", obj, this.wndObject, "OnWhiteLineUpBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_2Green", obj, this.wndObject, "OnGreenLineUpBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_3Blue", obj, this.wndObject, "OnBlueLineUpBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_4Purple", obj, this.wndObject, "OnPurpleLineUpBtnClick");

        if (curLineUpType == LineUpMgr.LineUpType.Main)
        {
            objLineUpView = obj;
        }
        else
        {
            objLineUpViewAssist = obj;
        }
        // During Move, every unlocked slot of the new lineup shows its transfer button so the
        // follower can be placed in any of them.
        if (curOperation == OptType.Move)
        {
            for (int k = 0; k < gridNum; k++)
            {
                ShowTransPostionBtnActive(k);
            }
            if (curLineUpType != LineUpMgr.LineUpType.Main)
            {
                SetSpecialTabBtnState(curLineUpType, LineUpMgr.LineUpType.Main);
            }
        }
        else
        {
            CancelLineUpOpt();
        }
        if (gridNum == 0)
        {
            return;
        }
        for (int i = 0; i < gridNum; i++)
        {
            FollowerOnLineVo fp = Manager<LineUpMgr>.GetIns().GetFollowerByPos(i, (int)curLineUpType);
            if (fp == null)
            {
                SetFollInLineUp(i, "empty");
                AddFollSM("empty");
            }
            else
            {
                FollowerVo fv = Manager<FollowerMgr>.GetIns().GetFollower(fp.InsID, true);
                SetFollInLineUp(i, fv);
                AddFollSM(fv);
            }
        }

        // Example gridNum 5: slots 0 to 4 get a follower or "empty", slot 5 shows the lock text
        // and a lock icon is appended, and the loop below hides slots 6 and 7.
        if (gridNum < 8)
        {
            SetFollInLineUp(gridNum, "lock");
            AddFollSM("lock");
        }

        for (int i = gridNum + 1; i < 8; i++)
        {
            GameObject tmpObj = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (i + 1), obj);
            NGUITools.SetActive(tmpObj, false);
        }

        SetBtnActive(curLineUpType);
        SetLineUpPosition();
        grd.Reposition();
    }

    /// <summary>
    /// Re-applies clipping to all four scroll panels, the large ones through ResetPanelClip and the
    /// small ones through ResetPanelClip_Origin.
    /// </summary>
    public void SetPanelClip()
    {
        GameTools.ResetPanelClip(pnlLG, false);
        GameTools.ResetPanelClip_Origin(pnlSM, false);
        GameTools.ResetPanelClip(pnlLGAssist, false);
        GameTools.ResetPanelClip_Origin(pnlSMAssist, false);
    }

    /// <summary>
    /// Second half of a lineup build after AddLineupView: reloads data for the current type and
    /// adds the large cards.
    /// </summary>
    public void LoadFoll()
    {
        lstFoll = Manager<LineUpMgr>.GetIns().GetList((int)curLineUpType);
        gridNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();
        ShowLineUp();
    }

    /// <summary>
    /// Adds one large card per unlocked slot, "empty" where the slot has no follower, so the large
    /// grid ends with gridNum + 1 children and no card for the lock slot.
    /// </summary>
    private void ShowLineUp()
    {
        if (gridNum == 0)
        {
            return;
        }
        for (int i = 0; i < gridNum; i++)
        {
            FollowerOnLineVo fp = Manager<LineUpMgr>.GetIns().GetFollowerByPos(i, (int)curLineUpType);
            if (fp == null)
            {
                AddFollLG("empty");
            }
            else
            {
                FollowerVo fv = Manager<FollowerMgr>.GetIns().GetFollower(fp.InsID, false);
                AddFollLG(fv);
            }
        }
        UpdateLineUpGold(LineUpMgr.LineUpType.None);
        UIGrid grd = GetCurLGGrid();
        grd.Reposition();
        // curIndex is set before scrolling, so the SetCurIndex inside ScrollLGItemList sees no
        // change and returns; only the scroll takes effect.
        curIndex = selectIndex;
        ScrollLGItemList(curIndex);
    }



    /// <summary>
    /// Draws skill slot index of a card from a mix-table id: that row's itemid points to a prop row
    /// giving frame quality, icon and name, while its LV and nextid decide the level label. An id
    /// of 0 clears the slot to the quality 1 frame with no icon or text.
    /// </summary>
    private void SetSkill(GameObject obj, int index, int skillID)
    {

        UIData ud = obj.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }
        GameObject skillObj = GameTools.GetGameObject("LineUpFollItem_Obj_Skill" + (index + 1), obj);
        UISprite sprtFram = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_SkillFrame" + (index + 1), obj);
        UISprite sprtHight = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_SkillImg" + (index + 1), obj);
        UILabel lblName = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_SkillName" + (index + 1), obj);

        UILabel lblSkillLv = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_SkillValue" + (index + 1), obj);
        if (skillID != 0)
        {
            NGUITools.SetActive(sprtHight.gameObject, true);
            NGUITools.SetActive(lblSkillLv.gameObject, true);

            IDictionary pData = BaseData.GetInst().GetMixData(skillID);
            int id = int.Parse(pData["itemid"].ToString());
            IDictionary skillData = BaseData.GetInst().GetPropData(id);
            if (skillData == null)
            {
                return;
            }
            int quality = int.Parse(skillData["quality"].ToString());
            sprtFram.color = GameTools.GetColor(quality);
            GameTools.SetSkillSMSprite(sprtHight, id, 0.7f);
            lblName.text = GameTools.GetColorByQuality(quality) + skillData["name"];

            int lv = int.Parse(pData["LV"].ToString());
            // Example: player level 15 with skill LV 25 is tinted with colour 2, LV 24 is written
            // as plain text unless the row's nextid is 0.
            if (lv >= PlayerInfo.GetIns().lv + 10 || (int.Parse(pData["nextid"].ToString()) == 0))
            {
                lblSkillLv.text = GameTools.GetColorByQuality(2) + pData["LV"];
            }
            else
            {
                lblSkillLv.text = pData["LV"].ToString();
            }
        }
        else
        {
            NGUITools.SetActive(sprtHight.gameObject, false);
            NGUITools.SetActive(lblSkillLv.gameObject, false);
            sprtFram.color = GameTools.GetColor(1);
            lblName.text = String.Empty;
            lblSkillLv.text = String.Empty;
        }
    }

    /// <summary>
    /// Fills skill slot 0 with the follower's own skill and stores its resId as an int in the
    /// slot's UIData; non-follower cards get 0, which clears the slot. Taps go to
    /// OnInitSkillSMImgClick, a handler separate from the one for slots 1 to 3.
    /// </summary>
    private void SetInitSkill(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        UIData ud = obj.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }
        int index = 0;
        int skillId = 0;
        if (ud.Data.GetType().Equals(typeof(FollowerVo)))
        {
            skillId = ((FollowerVo)ud.Data).selfSkillResid;
        }

        GameObject skillObj = GameTools.GetGameObject("LineUpFollItem_Obj_Skill" + (index + 1), obj);
        UIData skillUD = skillObj.GetComponent<UIData>();
        if (skillUD == null)
        {
            skillUD = skillObj.AddComponent<UIData>();
        }
        skillUD.Data = skillId;
        SetSkill(obj, index, skillId);
        GameTools.EventClick("LineUpFollItem_Obj_Skill" + (index + 1), obj, this.wndObject, "OnInitSkillSMImgClick");
    }

    /// <summary>
    /// Stores the SkillVo, or null, in the slot's UIData, where GetSkill and ResetView read it,
    /// then draws it through the int overload; indices outside 0 to 3 and missing slot objects are
    /// ignored.
    /// </summary>
    public void SetSkill(GameObject obj, int index, SkillVo skill)
    {
        if (index < 0 || index >= 4)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        GameObject skillObj = GameTools.GetGameObject("LineUpFollItem_Obj_Skill" + (index + 1), obj);
        if (skillObj == null)
        {
            return;
        }
        UIData ud = skillObj.GetComponent<UIData>();
        if (ud == null)
        {
            ud = skillObj.AddComponent<UIData>();
        }
        ud.Data = skill;
        if (skill != null)
        {
            SetSkill(obj, index, skill.resId);
        }
        else
        {
            SetSkill(obj, index, 0);
        }
        GameTools.EventClick("LineUpFollItem_Obj_Skill" + (index + 1), obj, this.wndObject, "OnSkillSMImgClick");
    }

    /// <summary>
    /// Lighter refresh of an existing skill slot: replaces only the stored SkillVo and the level
    /// label, then the card and lineup totals; icon and name stay. A slot without UIData is left
    /// alone, and resId 0 updates the stored data only.
    /// </summary>
    public void UpdateSkill(GameObject obj, int index, SkillVo skill)
    {
        if (index < 0 || index >= 4)
        {
            return;
        }
        if (obj == null)
        {
            return;
        }
        GameObject skillObj = GameTools.GetGameObject("LineUpFollItem_Obj_Skill" + (index + 1), obj);
        if (skillObj == null)
        {
            return;
        }
        UIData ud = skillObj.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }
        ud.Data = skill;
        int skillid = skill.resId;

        UIData d = obj.GetComponent<UIData>();
        UILabel lbl = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_SkillValue" + (index + 1), obj);

        if (skillid != 0)
        {
            IDictionary skillTb = BaseData.GetInst().GetMixData(skillid);
            int lv = int.Parse(skillTb["LV"].ToString());
            if (lv >= PlayerInfo.GetIns().lv + 10 || (int.Parse(skillTb["nextid"].ToString()) == 0))
            {
                lbl.text = GameTools.GetColorByQuality(2) + skillTb["LV"];
            }
            else
            {
                lbl.text = skillTb["LV"].ToString();
            }

            UpdateFollGold(obj);
            UpdateLineUpGold(LineUpMgr.LineUpType.None);
        }
    }

    /// <summary>
    /// Stores the EquipVo, or null, in slot index's UIData and draws frame colour, icon, name and
    /// level from the prop table; null clears the slot to the quality 1 frame with no icon or text.
    /// Indices outside 0 to 3 are ignored.
    /// </summary>
    public void SetEquip(GameObject obj, int index, EquipVo equip)
    {
        if (index < 0 || index >= 4)
        {
            return;
        }
        GameObject equipObj = GameTools.GetGameObject("LineUpFollItem_Obj_Equip" + (index + 1), obj);
        if (equipObj == null)
        {
            return;
        }
        UIData ud = equipObj.GetComponent<UIData>();
        if (ud == null)
        {
            ud = equipObj.AddComponent<UIData>();
        }
        ud.Data = equip;
        UISprite sprtFram = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_EquipFrame" + (index + 1), obj);
        UISprite sprtHight = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_EquipImg" + (index + 1), obj);
        UILabel lblName = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_EquipName" + (index + 1), obj);

        UILabel lblEquipValue = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_EquipValue" + (index + 1), obj);
        if (equip != null)
        {
            NGUITools.SetActive(sprtHight.gameObject, true);
            NGUITools.SetActive(lblEquipValue.gameObject, true);
            IDictionary equipData = BaseData.GetInst().GetPropData(equip.resId);
            int quality = int.Parse(equipData["quality"].ToString());
            sprtFram.color = GameTools.GetColor(quality);
            GameTools.SetEquipSMSprite(sprtHight, equip.resId, 0.7f);
            lblName.text = GameTools.GetColorByQuality(quality) + equipData["name"];
            // Example: player level 50 with equip level 60, or any equip at level 100, is tinted
            // with colour 2; level 59 is plain text.
            if (equip.lv >= PlayerInfo.GetIns().lv + 10 || equip.lv == 100)
            {
                lblEquipValue.text = GameTools.GetColorByQuality(2) + equip.lv;
            }
            else
            {
                lblEquipValue.text = equip.lv.ToString();
            }
        }
        else
        {
            NGUITools.SetActive(sprtHight.gameObject, false);
            NGUITools.SetActive(lblEquipValue.gameObject, false);
            sprtFram.color = GameTools.GetColor(1);
            lblName.text = String.Empty;
            lblEquipValue.text = String.Empty;
        }
        GameTools.EventClick(equipObj, null, this.wndObject, "OnEquipmentSMImgClick");
    }

    /// <summary>
    /// Lighter refresh of an existing equip slot: replaces the stored data and, for a non-null
    /// equip, updates the level label and the totals. A null equip changes the stored data only and
    /// leaves the previous visuals.
    /// </summary>
    public void UpdateEquip(GameObject obj, int index, EquipVo equip)
    {
        if (index < 0 || index >= 4)
        {
            return;
        }
        GameObject equipObj = GameTools.GetGameObject("LineUpFollItem_Obj_Equip" + (index + 1), obj);
        if (equipObj == null)
        {
            return;
        }
        UIData ud = equipObj.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }
        ud.Data = equip;

        UILabel lblEquipValue = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_EquipValue" + (index + 1), obj);

        if (equip != null)
        {
            if (equip.lv >= PlayerInfo.GetIns().lv + 10 || equip.lv == 100)
            {
                lblEquipValue.text = GameTools.GetColorByQuality(2) + equip.lv;
            }
            else
            {
                lblEquipValue.text = equip.lv.ToString();
            }
            UpdateFollGold(obj);
            UpdateLineUpGold(LineUpMgr.LineUpType.None);
        }
    }

    /// <summary>
    /// Fills slot index of a slot view from data, which must be a FollowerVo or the string "empty"
    /// or "lock"; data is dereferenced, so null throws. ty None uses the current view, Main the
    /// main view and any other type the alternate view, and a missing view makes the call a no-op.
    /// Click handlers are registered again on each call.
    /// </summary>
    public void SetFollInLineUp(int index, object data, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        GameObject lineupView = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            lineupView = GetCurLinUpView();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            lineupView = objLineUpView;
        }
        else
        {
            lineupView = objLineUpViewAssist;
        }
        if (lineupView == null)
        {
            return;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        objFoll.SetActive(true);
        UIData ud = objFoll.GetComponent<UIData>();
        if (ud == null)
        {
            ud = objFoll.AddComponent<UIData>();
        }
        ud.Data = data;

        GameTools.EventClick(objFoll, null, this.wndObject, "OnFollInLineUpClick");
        GameTools.EventClick("LineUpViewItem_Btn_FollReplace" + (index + 1), lineupView, this.wndObject, "OnReplaceBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_FollTrans" + (index + 1), lineupView, this.wndObject, "OnTransPositionBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_FollMove" + (index + 1), lineupView, this.wndObject, "OnMoveBtnClick");
        GameTools.EventClick("LineUpViewItem_Btn_FollUnLoad" + (index + 1), lineupView, this.wndObject, "OnUnloadBtnClick");

        UISprite sprtBottomBg = GameTools.GetComponent<UISprite>("bottomColorBg" + (index + 1), lineupView);
        UISprite sprtTopBg = GameTools.GetComponent<UISprite>("topColorBg" + (index + 1), lineupView);
        UISprite sprtHight = GameTools.GetComponent<UISprite>("LineUpViewItem_Sprt_FollHight" + (index + 1), lineupView);
        UISprite sprtImg = GameTools.GetComponent<UISprite>("LineUpViewItem_Sprt_FollImg" + (index + 1), lineupView);
        UILabel lblLv = GameTools.GetComponent<UILabel>("LineUpViewItem_Lbl_FollLv" + (index + 1), lineupView);
        UILabel lblName = GameTools.GetComponent<UILabel>("LineUpViewItem_Lbl_FollName" + (index + 1), lineupView);
        GameObject objEmpty = GameTools.GetGameObject("LineUpViewItem_Obj_Empty" + (index + 1), lineupView);
        GameObject objLock = GameTools.GetGameObject("LineUpViewItem_Obj_Lock" + (index + 1), lineupView);
        UILabel lblLock = GameTools.GetComponent<UILabel>("LineUpViewItem_Lbl_Lock" + (index + 1), lineupView);

        UIAtlas atlas = sprtHight.atlas;

        if (data.GetType().Equals(typeof(FollowerVo)))
        {
            sprtImg.gameObject.SetActive(true);
            NGUITools.SetActive(objEmpty, false);
            NGUITools.SetActive(objLock, false);
            FollowerVo fv = (FollowerVo)data;
            // Re-fetched by instance id so the slot holds FollowerMgr's current record rather than
            // the caller's copy.
            fv = Manager<FollowerMgr>.GetIns().GetFollower(fv.instId, false);
            ud.Data = fv;
            IDictionary pData = BaseData.GetInst().GetMixData(fv.resId);
            int quality = int.Parse(pData["CEDuality"].ToString());
            GameTools.SetImage(sprtHight, atlas, GetLineUpViewHight(quality), 1f, true);
            GameTools.SetBattleFollSprite(sprtImg, fv.resId);
            lblLv.text = GameTools.GetColorByQuality(quality) + fv.lv + "级";
            lblName.text = GameTools.GetColorByQuality(quality) + pData["name"];

            sprtBottomBg.color = GameTools.GetColor(quality);
            sprtTopBg.color = GameTools.GetColor(quality);
            sprtBottomBg.gameObject.SetActive(true);
            sprtTopBg.gameObject.SetActive(true);
        }
        else if (data.Equals("empty"))
        {
            GameTools.SetImage(sprtHight, atlas, GetLineUpViewHight(1), 1f, true);
            sprtImg.gameObject.SetActive(false);
            NGUITools.SetActive(objEmpty, true);
            NGUITools.SetActive(objLock, false);
            sprtBottomBg.gameObject.SetActive(false);
            sprtTopBg.gameObject.SetActive(false);
            lblLv.text = String.Empty;
            lblName.text = String.Empty;
        }
        else if (data.Equals("lock"))
        {
            GameTools.SetImage(sprtHight, atlas, GetLineUpViewHight(1), 1f, true);
            sprtImg.gameObject.SetActive(false);
            NGUITools.SetActive(objEmpty, false);
            NGUITools.SetActive(objLock, true);
            sprtBottomBg.gameObject.SetActive(false);
            sprtTopBg.gameObject.SetActive(false);
            lblLv.text = String.Empty;
            lblName.text = String.Empty;
            // Unlock level comes from the slot index: 0 gives 1, 1 gives 2, 2 gives 4, 3 gives 9,
            // 4 gives 11, 5 gives 16, 6 gives 21, 7 gives 26, and any other index keeps 1; e.g.
            // index 3 writes 9 before the suffix.
            int lv = 1;
            if (index == 0)
            {
                lv = 1;
            }
            else if (index == 1)
            {
                lv = 2;
            }
            else if (index == 2)
            {
                lv = 4;
            }
            else if (index == 3)
            {
                lv = 9;
            }
            else if (index == 4)
            {
                lv = 11;
            }
            else if (index == 5)
            {
                lv = 16;
            }
            else if (index == 6)
            {
                lv = 21;
            }
            else if (index == 7)
            {
                lv = 26;
            }
            lblLock.text = lv.ToString() + "级解锁";
        }
    }

    /// <summary>
    /// Same view choice as SetFollInLineUp, returning the slot object for index or null when that
    /// view does not exist.
    /// </summary>
    public GameObject GetFollInLineUp(int index, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        GameObject lineupView = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            lineupView = GetCurLinUpView();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            lineupView = objLineUpView;
        }
        else
        {
            lineupView = objLineUpViewAssist;
        }
        if (lineupView == null)
        {
            return null;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        return objFoll;
    }

    /// <summary>
    /// Returns the first small icon whose UIData equals data; for "empty" or "lock" that is the
    /// first such icon in child order, and null when none matches.
    /// </summary>
    public GameObject GetFollSM(object data)
    {
        UIGrid grd = GetCurSMGrid();
        if (grd == null)
        {
            return null;
        }
        for (int i = 0; i < grd.transform.childCount; i++)
        {
            GameObject obj = grd.transform.GetChild(i).gameObject;
            UIData ud = obj.GetComponent<UIData>();
            if (ud != null && ud.Data != null && ud.Data.Equals(data))
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search over the large cards; the slot view never matches because its Data is null.
    /// </summary>
    public GameObject GetFollLG(object data)
    {
        UIGrid grd = GetCurLGGrid();
        if (grd == null)
        {
            return null;
        }
        for (int i = 0; i < grd.transform.childCount; i++)
        {
            GameObject obj = grd.transform.GetChild(i).gameObject;
            UIData ud = obj.GetComponent<UIData>();
            if (ud != null && ud.Data != null && ud.Data.Equals(data))
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by instId rather than by Equals, so a card still matches when it holds a different
    /// FollowerVo instance with the same instance id.
    /// </summary>
    public GameObject GetFollLGByFv(FollowerVo data)
    {
        UIGrid grd = GetCurLGGrid();
        if (grd == null)
        {
            return null;
        }
        for (int i = 0; i < grd.transform.childCount; i++)
        {
            GameObject obj = grd.transform.GetChild(i).gameObject;
            UIData ud = obj.GetComponent<UIData>();
            if (ud != null && ud.Data != null && ud.Data.GetType().Equals(typeof(FollowerVo)) && (ud.Data as FollowerVo).instId == data.instId)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Appends a large card, fills it, then prefixes its name with its child index minus one; the
    /// first card after the slot view gets 1, the same value curIndex has when that card is
    /// centered.
    /// </summary>
    private void AddFollLG(object data)
    {
        UIGrid grd = GetCurLGGrid();
        if (grd == null)
        {
            return;
        }
        GameObject objFoll = NGUITools.AddChild(grd.gameObject, PrefabMgr.Instance().GetPrefab("LineUpFollLGItem"));
        UpdateFollLG(objFoll, data);
        objFoll.name = grd.transform.childCount - 1 + objFoll.name;
        GameTools.EventClick("LineUpFollLGItem_Btn_FollValue", objFoll, this.wndObject, "OnFollValueClick");
        GameTools.EventClick("LineUpFollItem_Sprt_FollImg", objFoll, this.wndObject, "OnDiscipleImgClick");
        GameTools.EventClick("LineUpFollItem_Sprt_Empty", objFoll, this.wndObject, "OnDiscipleEmptyClick");

        GameTools.EventClick("LineUpFollLGItem_Collision_Achieve", objFoll, this.wndObject, "OnAchieveClick");

        GameTools.EventClick("LineUpFollLGItem_Btn_Details", objFoll, this.wndObject, "OnDetailsClick");
        grd.Reposition();
    }

    /// <summary>
    /// The name prefix is set before UpdateFollSM because SetFollSMItem parses its first character
    /// as the icon's 1-based index; the first icon gets 1. Lock icons get no click handler.
    /// </summary>
    private void AddFollSM(object data)
    {
        UIGrid grd = GetCurSMGrid();
        if (grd == null)
        {
            return;
        }
        GameObject obj = NGUITools.AddChild(grd.gameObject, PrefabMgr.Instance().GetPrefab("LineUpFollSMItem"));
        obj.name = grd.transform.childCount + obj.name;
        UpdateFollSM(obj, data);
        if (!data.Equals("lock"))
        {
            GameTools.EventClick(obj, this.wndObject, "OnDiscipleItemSMFrameClick");
        }
        grd.Reposition();
    }

    /// <summary>
    /// index is 1-based as in UpdateFoll and must lie between 1 and the child count of both grids;
    /// 0 and larger values are ignored.
    /// </summary>
    public void AddFoll(object data, int index)
    {
        lstFoll = Manager<LineUpMgr>.GetIns().GetList((int)curLineUpType);
        gridNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();

        UIGrid grdSM = GetCurSMGrid();
        if (grdSM == null)
        {
            return;
        }
        UIGrid grdLG = GetCurLGGrid();
        if (grdLG == null)
        {
            return;
        }
        if (index > grdSM.transform.childCount || index > grdLG.transform.childCount || index <= 0)
        {
            return;
        }
        UpdateFoll(index, data);
    }

    /// <summary>
    /// Maps a 1-based index onto all three places: small child index-1, large child index (child 0
    /// is the slot view) and slot index-1. Example: index 2 updates icon 1, card 2 and slot 1.
    /// AddFoll checks the range before calling.
    /// </summary>
    public void UpdateFoll(int index, object data)
    {
        UIGrid grdSM = GetCurSMGrid();

        if (grdSM == null)
        {
            return;
        }
        UIGrid grdLG = GetCurLGGrid();

        if (grdLG == null)
        {
            return;
        }
        GameObject objSM = grdSM.transform.GetChild(index - 1).gameObject;
        GameObject objLG = grdLG.transform.GetChild(index).gameObject;
        UpdateFollSM(objSM, data);

        UpdateFollLG(objLG, data);

        SetFollInLineUp(index - 1, data);
        UpdateLineUpGold();
    }

    /// <summary>
    /// Searches the eight slots of the chosen view for the follower with insID, then refreshes its
    /// card (child i+1) own skill, brief stats and the slot's level label; only the first match is
    /// handled. ty None uses the current view and grid.
    /// </summary>
    public void UpdateFollByInsID(int insID, object data, LineUpMgr.LineUpType tp = LineUpMgr.LineUpType.None)
    {
        int index = -1;
        GameObject lineupView = null;
        UIGrid grdLG = null;
        if (tp != LineUpMgr.LineUpType.None)
        {
            if (tp == LineUpMgr.LineUpType.Main)
            {
                lineupView = objLineUpView;
                grdLG = grdInfor;
            }
            else
            {
                lineupView = objLineUpViewAssist;
                grdLG = grdInforAssist;
            }
        }
        else
        {
            lineupView = GetCurLinUpView();
            grdLG = GetCurLGGrid();
        }
        if (lineupView == null)
        {
            return;
        }
        if (grdLG == null)
        {
            return;
        }
        for (int i = 0; i < 8; i++)
        {
            GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (i + 1), lineupView);
            UIData ud = objFoll.GetComponent<UIData>();
            if (ud != null)
            {
                if (ud.Data.GetType().Equals(typeof(FollowerVo)))
                {
                    if ((ud.Data as FollowerVo).instId == insID)
                    {
                        index = i + 1;
                        GameObject objLG = grdLG.transform.GetChild(index).gameObject;
                        SetInitSkill(objLG);
                        UpdateFollBrif(objLG);

                        UILabel lblLv = GameTools.GetComponent<UILabel>("LineUpViewItem_Lbl_FollLv" + (i + 1), lineupView);
                        FollowerVo follv = (FollowerVo)ud.Data;
                        follv = Manager<FollowerMgr>.GetIns().GetFollower(follv.instId, false);
                        IDictionary followdata = BaseData.GetInst().GetMixData(follv.resId);
                        int qua = int.Parse(followdata["CEDuality"].ToString());
                        lblLv.text = GameTools.GetColorByQuality(qua) + follv.lv + "级";
                        break;
                    }

                }
            }
        }
    }

    /// <summary>
    /// These two overloads find the icon or card by the data it currently holds and redraw it with
    /// new data; the card version returns when nothing matches.
    /// </summary>
    public void UpdateFollSM(object preData, object data)
    {
        GameObject obj = GetFollSM(preData);
        UpdateFollSM(obj, data);
    }

    public void UpdateFollLG(object preData, object data)
    {
        GameObject obj = GetFollLG(preData);
        if (obj == null)
        {
            return;
        }
        UpdateFollLG(obj, data);
    }

    /// <summary>
    /// index is the raw child index, so 0 is the slot view and child k is the card for slot k-1.
    /// Only None (current) and Main resolve a grid; other types return without change.
    /// </summary>
    public void UpdateFollLG(int index, object data, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        UIGrid grd = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            grd = GetCurLGGrid();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            grd = grdInfor;
        }
        else
        {
            return;
        }

        if (grd == null)
        {
            return;
        }
        if (index < 0 || index >= grd.transform.childCount)
        {
            return;
        }
        GameObject obj = grd.transform.GetChild(index).gameObject;
        if (obj != null)
        {
            UpdateFollLG(obj, data);
        }
    }

    /// <summary>
    /// index is the raw child index of the small grid, which equals the slot index; ty selects the
    /// current, main or alternate grid and is passed on so the matching lineup total is refreshed.
    /// </summary>
    public void UpdateFollSM(int index, object data, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        UIGrid grd = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            grd = GetCurSMGrid();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            grd = grdItem;
        }
        else
        {
            grd = grdItemAssist;
        }
        if (grd == null)
        {
            return;
        }
        if (index < 0 || index >= grd.transform.childCount)
        {
            return;
        }
        GameObject obj = grd.transform.GetChild(index).gameObject;
        if (obj != null)
        {
            UpdateFollSM(obj, data, ty);
        }
    }

    /// <summary>
    /// Shows one of the empty, lock and full sub-objects according to data (FollowerVo, "empty" or
    /// "lock") and refreshes the lineup total for ty; for an alternate type that refresh does
    /// nothing, since UpdateLineUpGold handles only None and Main.
    /// </summary>
    public void UpdateFollSM(GameObject obj, object data, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        UIData ud = obj.GetComponent<UIData>();
        if (ud == null)
        {
            ud = obj.AddComponent<UIData>();
        }
        ud.Data = data;
        GameObject objEmpty = GameTools.GetGameObject("LineUpFollSMItem_Obj_Empty", obj);
        GameObject objLock = GameTools.GetGameObject("LineUpFollSMItem_Obj_Lock", obj);
        GameObject objFull = GameTools.GetGameObject("LineUpFollSMItem_Obj_Full", obj);
        if (data.GetType().Equals(typeof(FollowerVo)))
        {
            NGUITools.SetActive(objEmpty, false);
            NGUITools.SetActive(objLock, false);
            NGUITools.SetActive(objFull, true);
            SetFollSMItem(obj, ((FollowerVo)data).resId, false, null, null);
        }
        else if (data.Equals("empty"))
        {
            NGUITools.SetActive(objEmpty, true);
            NGUITools.SetActive(objLock, false);
            NGUITools.SetActive(objFull, false);
            UISprite sprt = GameTools.GetComponent<UISprite>("LineUpFollSMItem_Sprt_FollFrame", obj);
            UIImageButton btnHight = GameTools.GetComponent<UIImageButton>("LineUpFollSMItem_Btn_FollHight", obj);
            GameTools.SetQualitySprite(sprt, 0, 1f);
        }
        else if (data.Equals("lock"))
        {
            NGUITools.SetActive(objEmpty, false);
            NGUITools.SetActive(objLock, true);
            NGUITools.SetActive(objFull, false);
        }
        UpdateLineUpGold(ty);
    }

    /// <summary>
    /// Draws a follower icon from its mix row (CEDuality quality, icon, name) and re-highlights it
    /// when its name prefix equals curIndex. Example: an icon named with prefix 3 while curIndex is
    /// 3 highlights small child 2, which is this icon. The one-character parse covers prefixes 1 to
    /// 9.
    /// </summary>
    private void SetFollSMItem(GameObject obj, int resID, bool isNameShow, GameObject target, string eventName)
    {
        UISprite sprtFram = GameTools.GetComponent<UISprite>("LineUpFollSMItem_Sprt_FollFrame", obj);
        UISprite sprtHight = GameTools.GetComponent<UISprite>("LineUpFollSMItem_Sprt_FollImg", obj);
        UIImageButton btnHight = GameTools.GetComponent<UIImageButton>("LineUpFollSMItem_Btn_FollHight", obj);
        UILabel lblName = GameTools.GetComponent<UILabel>("LineUpFollSMItem_Lbl_Name", obj);
        IDictionary pData = BaseData.GetInst().GetMixData(resID);
        int quality = int.Parse(pData["CEDuality"].ToString());
        GameTools.SetQualitySprite(sprtFram, quality, 1f);
        GameTools.SetFollSMSprite(sprtHight, resID, 1f);
        lblName.text = pData["name"].ToString();
        lblName.gameObject.SetActive(isNameShow);

        if (target != null && eventName != null && !eventName.Equals(String.Empty))
        {
            GameTools.EventClick("LineUpFollSMItem_Btn_FollHight", obj, target, eventName);
        }
        int indexCenter = int.Parse(obj.name.Substring(0, 1));
        if (indexCenter == curIndex)
        {
            SetFollSMActive(indexCenter - 1, true);
        }
    }
    /// <summary>
    /// 设置阵容左上角数据
    /// </summary>
    public void UpdateFollLG(GameObject obj, object data)
    {
        UIData ud = obj.GetComponent<UIData>();
        if (ud == null)
        {
            ud = obj.AddComponent<UIData>();
        }
        ud.Data = data;



        GameObject btmObj = GameTools.GetGameObject("Stretch_Bottom_LineUpFollLGItem", obj);
        UITexture sprtFollImg = GameTools.GetComponent<UITexture>("LineUpFollItem_Sprt_FollImg", obj);
        GameObject objEmpty = GameTools.GetGameObject("LineUpFollItem_Sprt_Empty", obj);
        UILabel lblAgility = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Agility", obj);
        UILabel lblAttack = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Attack", obj);
        UILabel lblBlood = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Blood", obj);
        UILabel lblDefense = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Defense", obj);
        UISprite sprtAgility = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_Agility", obj);
        UISprite sprtAttack = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_Attack", obj);
        UISprite sprtBlood = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_Blood", obj);
        UISprite sprtDefense = GameTools.GetComponent<UISprite>("LineUpFollItem_Sprt_Defense", obj);
        UILabel lblNum = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Lv", obj);
        UILabel lblAddNum = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_AddLv", obj);
        UILabel lblName = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Name", obj);
        UISlider sldExp = GameTools.GetComponent<UISlider>("LineUpFollItem_Sld_Exp", obj);
        UILabel lblAchieve = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_Achieve", obj);
        UILabel lblExp = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Exp", obj);

        GameTools.EventClick("LineUpFollLGItem_yuanPanel", obj, this.wndObject, "OnAchieveClick");

        UIImageButton btnFollValue = GameTools.GetComponent<UIImageButton>("LineUpFollLGItem_Btn_FollValue", obj);
        UIImageButton BtnDetails = GameTools.GetComponent<UIImageButton>("LineUpFollLGItem_Btn_Details", obj);

        UIImageButton btnHigh = GameTools.GetComponent<UIImageButton>("LineUpBecomeBtn", obj);
        UIImageButton btnChange = GameTools.GetComponent<UIImageButton>("LineUpHighEquipBtn", obj);

        // Display values start at the empty-card defaults, and maxExp starts at 1 so the exp text
        // and slider stay defined for empty and lock cards. Non-follower cards leave every equip
        // and skill local null, so the calls after the branch clear all eight equip and skill
        // slots.
        int quality = 1;

        int lvAgi = 0;
        int lvAttack = 0;
        int lvBlood = 0;
        int lvDefense = 0;
        int agiColor = 1;
        int attackColor = 1;
        int bloodColor = 1;
        int defenseColor = 1;
        int lvFoll = 0;
        int flyNum = 0;
        string strName = string.Empty;
        int currExp = 0;
        int maxExp = 1;
        EquipVo equipWeapon = null;
        EquipVo equipArmour = null;
        EquipVo equipGirdle = null;
        EquipVo equipAccessory = null;
        SkillVo skillGest1 = null;
        SkillVo skillGest2 = null;
        SkillVo skillGest3 = null;
        if (data.GetType().Equals(typeof(FollowerVo)))
        {
            if (objEmpty != null)
            {
                NGUITools.SetActive(objEmpty, false);
                btmObj.SetActive(true);
            }

            FollowerVo fol = (FollowerVo)data;
            IDictionary folHash = BaseData.GetInst().GetMixData(fol.resId);

            quality = int.Parse(folHash["CEDuality"].ToString());
            NGUITools.SetActive(sprtFollImg.gameObject, true);
            Vector3 localPos = sprtFollImg.transform.localPosition;
            // sexType 1 gets scale 0.75, z -5 and a unit collider centered at z -1; other values
            // move the texture to z 40000 and set a 350 by 550 collider centered at z -40001,
            // offset opposite to the texture.
            int sex = int.Parse(folHash["sexType"].ToString());
            float scale = 1f;
            BoxCollider boxCol = sprtFollImg.GetComponent<BoxCollider>();
            if (sex == 1)
            {
                scale = 0.75f;
                sprtFollImg.transform.localPosition = new Vector3(localPos.x, 100f, -5f);
                if (boxCol != null)
                {
                    boxCol.center = new Vector3(0, 0, -1f);
                    boxCol.size = new Vector3(1f, 1f, 1f);
                }
            }
            else
            {
                sprtFollImg.transform.localPosition = new Vector3(localPos.x, 100f, 40000f);
                if (boxCol != null)
                {
                    boxCol.center = new Vector3(0, 19.6f, -40001f);
                    boxCol.size = new Vector3(350, 550, 1f);
                }
            }
            GameTools.SetFollLGSprite(sprtFollImg, fol.resId, scale, "Camera_L1+(3D)", false);
            // A nonzero transid routes the button to OnBecomeBtnClick, zero to OnNoBecomeBtnClick.
            if (int.Parse(folHash["transid"].ToString()) != 0)
            {
                GameTools.EventClick("LineUpBecomeBtn", obj, this.wndObject, "OnBecomeBtnClick");
            }
            else
            {
                GameTools.EventClick("LineUpBecomeBtn", obj, this.wndObject, "OnNoBecomeBtnClick");
            }
            GameTools.EventClick("LineUpHighEquipBtn", obj, this.wndObject, "OnHighEquipBtnClick");
            btnHigh.isEnabled = true;
            btnChange.isEnabled = true;

            lvAgi = fol.dexValue;
            lvAttack = fol.attValue;
            lvBlood = fol.hpValue;
            lvDefense = fol.defValue;
            agiColor = Manager<FollowerMgr>.GetIns().GetHPColor(fol.resId);
            attackColor = Manager<FollowerMgr>.GetIns().GetAttColor(fol.resId);
            defenseColor = Manager<FollowerMgr>.GetIns().GetDefColor(fol.resId);
            bloodColor = Manager<FollowerMgr>.GetIns().GetintGrowthColor(fol.resId);
            lvFoll = fol.lv;
            flyNum = fol.flyUp;
            strName = folHash["name"].ToString();
            currExp = fol.currExp;
            maxExp = BaseData.GetInst().GetLevelUpData(fol.lv, fol.resId);

            equipWeapon = Manager<LineUpMgr>.GetIns().GetWeapon((FollowerVo)data);
            equipArmour = Manager<LineUpMgr>.GetIns().GetArmour((FollowerVo)data);
            equipGirdle = Manager<LineUpMgr>.GetIns().GetGirdle((FollowerVo)data);
            equipAccessory = Manager<LineUpMgr>.GetIns().GetAccessory((FollowerVo)data);
            skillGest1 = Manager<LineUpMgr>.GetIns().GetGest1((FollowerVo)data);
            skillGest2 = Manager<LineUpMgr>.GetIns().GetGest2((FollowerVo)data);
            skillGest3 = Manager<LineUpMgr>.GetIns().GetGest3((FollowerVo)data);

            string strAchievement = string.Empty;

            // Builds the achievement text from the ids in achievement1 to achievement8, skipping 0
            // and taking the first character of each achievement name; two nonzero ids give a
            // two-character string.
            for (int i = 0; i < 8; i++)
            {
                int id = int.Parse(folHash["achievement" + (i + 1)].ToString());
                if (id == 0)
                {
                    continue;
                }
                IDictionary achieveTable = BaseData.GetInst().GetMixData(id);
                strAchievement += achieveTable["name"].ToString().Substring(0, 1);
                strAchievement += String.Empty;
            }
            lblAchieve.text = strAchievement;
            btnFollValue.isEnabled = true;
            BtnDetails.isEnabled = true;

            if (Manager<LineUpMgr>.GetIns().IsTriggerLinked(fol))
            {
                SetLinkedBtn((btnFollValue as UIImageButton), true);
            }
            else
            {
                SetLinkedBtn((btnFollValue as UIImageButton), false);
            }
        }
        else if (data.Equals("empty"))
        {
            // Empty cards hide the portrait and bottom strip, show the empty marker and disable
            // all four buttons; lock cards only disable the two upper buttons.
            if (objEmpty != null)
            {
                NGUITools.SetActive(objEmpty, true);
                btmObj.SetActive(false);
            }
            NGUITools.SetActive(sprtFollImg.gameObject, false);
            SetLinkedBtn((btnFollValue as UIImageButton), false);
            btnFollValue.isEnabled = false;
            BtnDetails.isEnabled = false;

            lblAchieve.text = String.Empty;
            btnHigh.isEnabled = false;
            btnChange.isEnabled = false;
        }
        else if (data.Equals("lock"))
        {
            btnHigh.isEnabled = false;
            btnChange.isEnabled = false;
        }

        SetEquip(obj, 0, equipWeapon);
        SetEquip(obj, 1, equipArmour);
        SetEquip(obj, 2, equipGirdle);
        SetEquip(obj, 3, equipAccessory);
        SetInitSkill(obj);
        SetSkill(obj, 1, skillGest1);
        SetSkill(obj, 2, skillGest2);
        SetSkill(obj, 3, skillGest3);



        lblAgility.text = GameTools.FormatDigitText(lvAgi);
        lblAttack.text = GameTools.FormatDigitText(lvAttack);
        lblBlood.text = GameTools.FormatDigitText(lvBlood);
        lblDefense.text = GameTools.FormatDigitText(lvDefense);
        GameTools.SetFollProImgColor(sprtBlood, agiColor);
        GameTools.SetFollProImgColor(sprtAttack, attackColor);
        GameTools.SetFollProImgColor(sprtDefense, defenseColor);
        GameTools.SetFollProImgColor(sprtAgility, bloodColor);
        lblNum.text = lvFoll.ToString();
        lblAddNum.text = "+" + flyNum.ToString();
        lblName.text = GameTools.GetColorByQuality(quality) + strName;
        sldExp.sliderValue = GameTools.GetSliderValueByStep(currExp, maxExp, 10);
        lblExp.text = currExp + "/" + maxExp;

        // Card and lineup totals are refreshed last, after UIData and the slots hold the new data.
        UpdateFollGold(obj);
        UpdateLineUpGold();
    }

    private void SetLinkedBtn(UIImageButton btnLink, bool isActive)
    {
        btnLink.gameObject.SetActive(true);
        GameObject ani = btnLink.gameObject.transform.FindChild("Sprite_Text").gameObject;
    }

    /// <summary>
    /// Shows or hides the two-button panel (transfer at y 59, replace at y -2) of a follower or
    /// empty slot, turning the slot's own collider off while the panel is up so taps reach the
    /// buttons. Lock slots and slots without data are left untouched.
    /// </summary>
    public void SetBtnPanelActive(int index, bool isActive)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        GameObject objBtnPanel = GameTools.GetGameObject("LineUpViewItem_Obj_FollBtnPanel" + (index + 1), lineupView);
        Transform tsfTrans = GameTools.GetTransform("LineUpViewItem_Btn_FollTrans" + (index + 1), lineupView);
        Transform tsfReplace = GameTools.GetTransform("LineUpViewItem_Btn_FollReplace" + (index + 1), lineupView);
        Transform tsfMove = GameTools.GetTransform("LineUpViewItem_Btn_FollMove" + (index + 1), lineupView);
        Transform tsfUnLoad = GameTools.GetTransform("LineUpViewItem_Btn_FollUnLoad" + (index + 1), lineupView);
        if (objFoll == null)
        {
            return;
        }
        if (objFoll.GetComponent<UIData>() == null)
        {
            return;
        }
        if (objFoll.GetComponent<UIData>().Data == null)
        {
            return;
        }
        if (objFoll.GetComponent<UIData>().Data.GetType().Equals(typeof(FollowerVo)))
        {
            tsfTrans.localPosition = new Vector3(0, 59, 0);
            tsfReplace.localPosition = new Vector3(0, -2, 0);
            objBtnPanel.SetActive(isActive);
            tsfTrans.gameObject.SetActive(isActive);
            tsfReplace.gameObject.SetActive(isActive);
            tsfMove.gameObject.SetActive(false);
            tsfUnLoad.gameObject.SetActive(false);
            objFoll.collider.enabled = !isActive;
        }
        else if (objFoll.GetComponent<UIData>().Data.Equals("empty"))
        {
            tsfTrans.localPosition = new Vector3(0, 59, 0);
            tsfReplace.localPosition = new Vector3(0, -2, 0);
            objBtnPanel.SetActive(isActive);
            tsfTrans.gameObject.SetActive(isActive);
            tsfReplace.gameObject.SetActive(isActive);
            tsfMove.gameObject.SetActive(false);
            tsfUnLoad.gameObject.SetActive(false);
            objFoll.collider.enabled = !isActive;
        }
    }

    /// <summary>
    /// Opens the menu of a filled slot: replace, move and unload stacked at y 70, 0 and -70, with
    /// transfer hidden and the slot collider off. Empty slots are left as they are, and the slot
    /// must already carry UIData.
    /// </summary>
    public void SetSelectFollowerBtn(int index, bool isMove = false)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        GameObject objBtnPanel = GameTools.GetGameObject("LineUpViewItem_Obj_FollBtnPanel" + (index + 1), lineupView);
        Transform tsfTrans = GameTools.GetTransform("LineUpViewItem_Btn_FollTrans" + (index + 1), lineupView);
        Transform tsfReplace = GameTools.GetTransform("LineUpViewItem_Btn_FollReplace" + (index + 1), lineupView);
        Transform tsfMove = GameTools.GetTransform("LineUpViewItem_Btn_FollMove" + (index + 1), lineupView);
        Transform tsfUnLoad = GameTools.GetTransform("LineUpViewItem_Btn_FollUnLoad" + (index + 1), lineupView);
        if (objFoll.GetComponent<UIData>().Data.GetType().Equals(typeof(FollowerVo)))
        {
            tsfReplace.localPosition = new Vector3(0, 70, 0);
            tsfMove.localPosition = new Vector3(0, 0, 0);
            tsfUnLoad.localPosition = new Vector3(0, -70, 0);
            objBtnPanel.SetActive(true);
            objFoll.collider.enabled = false;
            tsfTrans.gameObject.SetActive(false);
            tsfReplace.gameObject.SetActive(true);
            tsfMove.gameObject.SetActive(true);
            UIImageButton btnMove = tsfMove.GetComponent<UIImageButton>();
            tsfUnLoad.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows only the transfer button for the slot. Callers passing false for isActive get the
    /// button panel hidden instead.
    /// </summary>
    public void ShowTransPostionBtnActive(int index, bool isActive = true)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        GameObject objBtnPanel = GameTools.GetGameObject("LineUpViewItem_Obj_FollBtnPanel" + (index + 1), lineupView);
        Transform tsfTrans = GameTools.GetTransform("LineUpViewItem_Btn_FollTrans" + (index + 1), lineupView);
        Transform tsfReplace = GameTools.GetTransform("LineUpViewItem_Btn_FollReplace" + (index + 1), lineupView);
        Transform tsfMove = GameTools.GetTransform("LineUpViewItem_Btn_FollMove" + (index + 1), lineupView);
        Transform tsfUnLoad = GameTools.GetTransform("LineUpViewItem_Btn_FollUnLoad" + (index + 1), lineupView);
        objBtnPanel.SetActive(isActive);
        tsfReplace.gameObject.SetActive(false);
        tsfMove.gameObject.SetActive(false);
        tsfUnLoad.gameObject.SetActive(false);
        tsfTrans.gameObject.SetActive(isActive);
        // Transfer is centered at y 0 here, unlike the y 59 used when it shares the panel with
        // replace; the slot collider is turned off even when the panel is hidden.
        tsfTrans.localPosition = new Vector3(0, 0, 0);
        objFoll.collider.enabled = false;
        UIImageButton btnTrans = tsfTrans.GetComponent<UIImageButton>();
    }

    /// <summary>
    /// Shows only the replace button, at y 30, and makes the slot itself unclickable.
    /// </summary>
    public void ShowReplaceBtnActive(int index)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        GameObject objBtnPanel = GameTools.GetGameObject("LineUpViewItem_Obj_FollBtnPanel" + (index + 1), lineupView);
        Transform tsfTrans = GameTools.GetTransform("LineUpViewItem_Btn_FollTrans" + (index + 1), lineupView);
        Transform tsfReplace = GameTools.GetTransform("LineUpViewItem_Btn_FollReplace" + (index + 1), lineupView);
        Transform tsfMove = GameTools.GetTransform("LineUpViewItem_Btn_FollMove" + (index + 1), lineupView);
        Transform tsfUnLoad = GameTools.GetTransform("LineUpViewItem_Btn_FollUnLoad" + (index + 1), lineupView);
        objBtnPanel.SetActive(true);
        tsfTrans.gameObject.SetActive(false);
        tsfMove.gameObject.SetActive(false);
        tsfUnLoad.gameObject.SetActive(false);
        tsfReplace.gameObject.SetActive(true);
        tsfReplace.localPosition = new Vector3(0, 30, 0);
        objFoll.collider.enabled = false;
    }
    
    /// <summary>
    /// Shows only the move button at the panel center and turns the slot collider off.
    /// </summary>
    public void ShowMoveBtnActive(int index, bool isActive = true)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        GameObject objFoll = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (index + 1), lineupView);
        GameObject objBtnPanel = GameTools.GetGameObject("LineUpViewItem_Obj_FollBtnPanel" + (index + 1), lineupView);
        Transform tsfTrans = GameTools.GetTransform("LineUpViewItem_Btn_FollTrans" + (index + 1), lineupView);
        Transform tsfReplace = GameTools.GetTransform("LineUpViewItem_Btn_FollReplace" + (index + 1), lineupView);
        Transform tsfMove = GameTools.GetTransform("LineUpViewItem_Btn_FollMove" + (index + 1), lineupView);
        Transform tsfUnLoad = GameTools.GetTransform("LineUpViewItem_Btn_FollUnLoad" + (index + 1), lineupView);
        objBtnPanel.SetActive(true);
        tsfTrans.gameObject.SetActive(false);
        tsfReplace.gameObject.SetActive(false);
        tsfUnLoad.gameObject.SetActive(false);
        tsfMove.gameObject.SetActive(true);
        tsfMove.localPosition = new Vector3(0, 0, 0);
        objFoll.collider.enabled = false;
        UIImageButton btnMove = tsfMove.GetComponent<UIImageButton>();
    }

    /// <summary>
    /// Handles a tap on slot index: that slot opens its full menu, every other unlocked slot shows
    /// a transfer button, and all slot colliders stay off until CancelLineUpOpt.
    /// </summary>
    public void ClickLineUpFoll(int index)
    {
        for (int i = 0; i < gridNum; i++)
        {
            if (i == index)
            {
                SetSelectFollowerBtn(i);
            }
            else
            {
                ShowTransPostionBtnActive(i);
            }
        }
        SetLineFollActive(false);
    }

    /// <summary>
    /// Closes every panel while keeping slots unclickable, then shows the move button of slot
    /// index.
    /// </summary>
    public void SetMoveClick(int index)
    {
        CancelLineUpOpt(false);
        ShowMoveBtnActive(index, false);
    }

    /// <summary>
    /// Closes the button panels of all eight slots and, unless false is passed, makes the slots
    /// clickable again.
    /// </summary>
    public void CancelLineUpOpt(bool isActiveLineUp = true)
    {
        for (int i = 0; i < 8; i++)
        {
            SetBtnPanelActive(i, false);
        }
        SetLineFollActive(isActiveLineUp);
    }

    private string GetLineUpViewFrame(int quality)
    {
        switch (quality)
        {
            case 1:
                return "Fighting12";
            case 2:
                return "Fighting14";
            case 3:
                return "Fighting10";
            case 4:
                return "Fighting5";
            case 5:
                return "Fighting9";
            default:
                return "Fighting12";
        }
    }

    /// <summary>
    /// Maps quality 1 to 5 to a highlight sprite name, with any other value falling back to the
    /// quality 1 sprite; e.g. quality 3 gives Fighting10 and quality 7 gives Fighting12.
    /// </summary>
    private string GetLineUpViewHight(int quality)
    {
        switch (quality)
        {
            case 1:
                return "Fighting12";
            case 2:
                return "Fighting14";
            case 3:
                return "Fighting10";
            case 4:
                return "Fighting5";
            case 5:
                return "Fighting9";
            default:
                return "Fighting12";
        }
    }

    private void SetLineUpPosition()
    {
    }

    /// <summary>
    /// Toggles an icon's highlight button, found under a different name when Data is null. Lock
    /// icons return before any change, so they are never highlighted. Switching on also records the
    /// icon as centeredObject on both UILinUpSMSelect components.
    /// </summary>
    private void SetFollSMActive(GameObject obj, bool b)
    {
        UIData ud = obj.GetComponent<UIData>();
        object data = ud.Data;
        UIImageButton btnHight = null;
        int qua = 0;

        if (data == null)
        {
            btnHight = GameTools.GetComponent<UIImageButton>("LineUpViewSM_Btn_Hight", obj);
        }
        else if (data.GetType().Equals(typeof(FollowerVo)))
        {
            btnHight = GameTools.GetComponent<UIImageButton>("LineUpFollSMItem_Btn_FollHight", obj);

            IDictionary folHash = BaseData.GetInst().GetMixData((data as FollowerVo).resId);

            qua = int.Parse(folHash["CEDuality"].ToString());
        }
        else if (data.Equals("empty"))
        {
            btnHight = GameTools.GetComponent<UIImageButton>("LineUpFollSMItem_Btn_FollHight", obj);
        }
        else if (data.Equals("lock"))
        {
            return;
        }
        if (b)
        {
            GameTools.SetImgBtn(btnHight, "BXJG_AtlasToggle", "Qualitybox2", "Qualitybox2", "Qualitybox2", "Qualitybox2", true);
            lineCenter.centeredObject = obj;
            lineCenterAssist.centeredObject = obj;

            btnHight.gameObject.SetActive(true);
        }
        else
        {
            btnHight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// index is a small-grid child index; the negative values that curIndex 0 or -1 produce are
    /// ignored, so centering the slot view highlights no icon.
    /// </summary>
    public void SetFollSMActive(int index, bool b)
    {
        UIGrid grd = GetCurSMGrid();
        if (grd == null)
        {
            return;
        }
        if (index < 0 || index >= grd.transform.childCount)
        {
            return;
        }
        GameObject obj = grd.transform.GetChild(index).gameObject;
        if (obj != null)
        {
            SetFollSMActive(obj, b);
        }
    }

    /// <summary>
    /// Jumps the large list to card index by placing the panel at local x = -700 * index: with x at
    /// -300 and index 2 the move is -1100, ending at -1400. Indices past the last child are
    /// ignored, and SetCurIndex then updates the selection.
    /// </summary>
    public void ScrollLGItemList(int index)
    {
        UIGrid grd = GetCurLGGrid();
        if (grd == null)
        {
            return;
        }
        if (index >= grd.transform.childCount)
        {
            return;
        }
        UIDraggablePanel drg = GetCurSMDraggablePanel();
        if (drg == null)
        {
            return;
        }
        SpringPanel springPanel = drg.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        drg.MoveRelative(new Vector3((0 - 700 * index - drg.transform.localPosition.x), 0, 0));
        SetCurIndex(index);
    }

    public int GetCurIndex()
    {
        return curIndex;
    }

    /// <summary>
    /// Moves the selection between cards. A nonzero index is a follower card, so any pending
    /// operation is dropped and the slot menus closed; index 0, the slot view, keeps it. Example:
    /// going from 2 to 3 unhighlights small child 1 and highlights small child 2.
    /// </summary>
    public void SetCurIndex(int index)
    {
        if (curIndex == index)
        {
            return;
        }
        if (index != 0)
        {
            SetCurOperation(OptType.None);
            SetAllTabBtnState(true);
            CancelLineUpOpt();
        }
        SetFollSMActive(curIndex - 1, false);
        curIndex = index;
        SetFollSMActive(curIndex - 1, true);
    }

    /// <summary>
    /// Clears the equip slot holding instance insID on whichever card has it, then refreshes that
    /// card and the lineup total; returns the card, or null when no card holds it.
    /// </summary>
    public GameObject UnloadEquip(int insID, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        int index = -1;
        GameObject equipObj = GetEquip(insID, out index, ty);
        if (equipObj != null)
        {
            SetEquip(equipObj, index, null);
            UpdateFollBrif(equipObj);
            UpdateLineUpGold(ty);
        }
        return equipObj;
    }

    /// <summary>
    /// Same as UnloadEquip for skills; the (SkillVo)null argument calls the public overload, which
    /// also clears the slot's stored SkillVo.
    /// </summary>
    public GameObject UnloadSkill(int insID, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        int index = -1;
        GameObject skillObj = GetSkill(insID, out index, ty);
        if (skillObj != null)
        {
            SetSkill(skillObj, index, (SkillVo)null);
            UpdateFollBrif(skillObj);
            UpdateLineUpGold(ty);
        }
        return skillObj;
    }

    /// <summary>
    /// Searches cards from child 1, skipping the slot view, through equip slots 0 to 3 for an
    /// EquipVo with instId insID; index returns the slot or -1. Main uses the main grid, while None
    /// and every other type use the current grid.
    /// </summary>
    private GameObject GetEquip(int insID, out int index, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        UIGrid grd = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            grd = GetCurLGGrid();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            grd = grdInfor;
        }
        else
        {
            grd = GetCurLGGrid();
        }
        index = -1;
        if (grd == null)
        {
            return null;
        }
        GameObject result = null;
        for (int firstIndex = 1; firstIndex < grd.transform.childCount; firstIndex++)
        {
            GameObject obj = grd.transform.GetChild(firstIndex).gameObject;
            for (int secondIndex = 0; secondIndex < 4; secondIndex++)
            {
                UIData ud = GameTools.GetComponent<UIData>("LineUpFollItem_Obj_Equip" + (secondIndex + 1), obj);
                if (ud != null && ud.Data != null && ud.Data.GetType() == typeof(EquipVo) && insID == (ud.Data as EquipVo).instId)
                {
                    index = secondIndex;
                    return obj;
                }
            }
        }
        index = -1;
        return result;
    }

    /// <summary>
    /// Same search over skill slots; slot 0 normally holds the int resId stored by SetInitSkill,
    /// which never matches the SkillVo type test.
    /// </summary>
    private GameObject GetSkill(int insID, out int index, LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        UIGrid grd = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            grd = GetCurLGGrid();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            grd = grdInfor;
        }
        else
        {
            grd = GetCurLGGrid();
        }
        index = -1;
        if (grd == null)
        {
            return null;
        }
        GameObject result = null;
        for (int firstIndex = 1; firstIndex < grd.transform.childCount; firstIndex++)
        {
            GameObject obj = grd.transform.GetChild(firstIndex).gameObject;
            for (int secondIndex = 0; secondIndex < 4; secondIndex++)
            {
                UIData ud = GameTools.GetComponent<UIData>("LineUpFollItem_Obj_Skill" + (secondIndex + 1), obj);
                if (ud != null && ud.Data != null && ud.Data.GetType() == typeof(SkillVo) && insID == (ud.Data as SkillVo).instId)
                {
                    index = secondIndex;
                    return obj;
                }
            }
        }
        index = -1;
        return result;
    }

    /// <summary>
    /// None writes the current type's total into the current slot view, Main writes type 0's total
    /// into the main view, and any other type changes nothing.
    /// </summary>
    public void UpdateLineUpGold(LineUpMgr.LineUpType ty = LineUpMgr.LineUpType.None)
    {
        GameObject lineupView = null;
        if (ty == LineUpMgr.LineUpType.None)
        {
            lineupView = GetCurLinUpView();
            if (lineupView == null)
            {
                return;
            }
            ZhanLiPanel zl = GameTools.GetComponent<ZhanLiPanel>("LineUpItemLG_Lbl_Gold", lineupView);
            zl.text = Manager<LineUpMgr>.GetIns().GetTotalPrice((int)curLineUpType).ToString();
        }
        else if (ty == LineUpMgr.LineUpType.Main)
        {
            lineupView = objLineUpView;
            if (lineupView == null)
            {
                return;
            }
            ZhanLiPanel zl = GameTools.GetComponent<ZhanLiPanel>("LineUpItemLG_Lbl_Gold", lineupView);
            zl.text = Manager<LineUpMgr>.GetIns().GetTotalPrice(0).ToString();
        }
    }

    /// <summary>
    /// Refreshes a card from FollowerMgr: swaps in the current FollowerVo, then rewrites price,
    /// stats, level, exp and the own-skill level label. Non-follower cards only get price 0, and
    /// cards without the price panel are skipped.
    /// </summary>
    public void UpdateFollBrif(GameObject obj)
    {
        if (obj != null)
        {
            ZhanLiPanel gold = GameTools.GetComponent<ZhanLiPanel>("LineUpFollItem_Lbl_Gold", obj);
            if (gold == null)
            {
                return;
            }
            UIData ud = (UIData)obj.GetComponent<UIData>();
            if (ud != null && ud.Data != null && ud.Data.GetType().Equals(typeof(FollowerVo)))
            {
                FollowerVo fv = (FollowerVo)obj.GetComponent<UIData>().Data;
                fv = Manager<FollowerMgr>.GetIns().GetFollower(fv.instId, false);
                obj.GetComponent<UIData>().Data = fv;
                if (isChange || isEquip)
                {
                    isChange = false;
                    isEquip = false;
                    this.wndObject.SendMessage("SetSelectVo", fv);
                }

                gold.text = Manager<LineUpMgr>.GetIns().follCurrentPrice(fv).ToString();
                UIImageButton btnFollValue = GameTools.GetComponent<UIImageButton>("LineUpFollLGItem_Btn_FollValue", obj);
                UILabel lblAgi = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Agility", obj);
                UILabel lblAtt = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Attack", obj);
                UILabel lblBlo = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Blood", obj);
                UILabel lblDef = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Defense", obj);

                UILabel lblfollLv = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Lv", obj);
                UILabel lblfollExp = GameTools.GetComponent<UILabel>("LineUpFollItem_Lbl_Exp", obj);
                UISlider sldfollExp = GameTools.GetComponent<UISlider>("LineUpFollItem_Sld_Exp", obj);

                lblAgi.text = GameTools.FormatDigitText(fv.dexValue);
                lblAtt.text = GameTools.FormatDigitText(fv.attValue);
                lblBlo.text = GameTools.FormatDigitText(fv.hpValue);
                lblDef.text = GameTools.FormatDigitText(fv.defValue);

                lblfollLv.text = fv.lv.ToString();
                int maxExp = BaseData.GetInst().GetLevelUpData(fv.lv, fv.resId);
                // Plain ratio, e.g. 300 of 1200 exp gives 0.25, whereas UpdateFollLG sets the
                // slider through GetSliderValueByStep.
                sldfollExp.sliderValue = (fv.currExp)*1.0f / maxExp;

                lblfollExp.text = fv.currExp + "/" + maxExp;
                if (Manager<LineUpMgr>.GetIns().IsTriggerLinked(fv))
                {
                    SetLinkedBtn((btnFollValue as UIImageButton), true);
                }
                else
                {
                    SetLinkedBtn((btnFollValue as UIImageButton), false);
                }

                IDictionary skillTb = BaseData.GetInst().GetMixData(fv.selfSkillResid);
                UILabel lblSkillLv = GameTools.GetComponent<UILabel>("LineUpFollLGItem_Lbl_SkillValue1", obj);
                int lv = int.Parse(skillTb["LV"].ToString());
                if (lv >= PlayerInfo.GetIns().lv + 10 || (int.Parse(skillTb["nextid"].ToString()) == 0))
                {
                    lblSkillLv.text = GameTools.GetColorByQuality(2) + skillTb["LV"];
                }
                else
                {
                    lblSkillLv.text = skillTb["LV"].ToString();
                }
                
            }
            else
            {
                gold.text = "0";
            }
        }
    }

    /// <summary>
    /// Lighter than UpdateFollBrif: prices the stored FollowerVo as it is, without re-fetching it.
    /// The card must carry UIData with non-null Data.
    /// </summary>
    public void UpdateFollGold(GameObject obj)
    {
        if (obj != null)
        {
            ZhanLiPanel gold = GameTools.GetComponent<ZhanLiPanel>("LineUpFollItem_Lbl_Gold", obj);
            if (obj.GetComponent<UIData>().Data.GetType().Equals(typeof(FollowerVo)))
            {
                FollowerVo fv = (FollowerVo)obj.GetComponent<UIData>().Data;
                gold.text = Manager<LineUpMgr>.GetIns().follCurrentPrice(fv).ToString();
                GameObject btnFollValue = GameTools.GetGameObject("LineUpFollLGItem_Btn_FollValue", obj);
                if (Manager<LineUpMgr>.GetIns().IsTriggerLinked(fv))
                {
                    SetLinkedBtn(btnFollValue.GetComponent<UIImageButton>(), true);
                }
                else
                {
                    SetLinkedBtn(btnFollValue.GetComponent<UIImageButton>(), false);
                }
            }
            else
            {
                gold.text = "0";
            }
        }
    }

    /// <summary>
    /// Enables or disables the colliders of all eight slots of the current view; does nothing
    /// before that view exists.
    /// </summary>
    public void SetLineFollActive(bool isActive)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        for (int i = 0; i < 8; i++)
        {
            GameObject obj = GameTools.GetGameObject("LineUpViewItem_Obj_Foll" + (i + 1), lineupView);
            obj.collider.enabled = isActive;
        }
    }

    public void SetSpecialTabBtnState(LineUpMgr.LineUpType from, LineUpMgr.LineUpType to)
    {
    }

    public void SetAllTabBtnState(bool isActive)
    {
        for (int i = 0; i < 5; i++)
        {
            SetTabState((LineUpMgr.LineUpType)i, isActive);
        }
    }

    private void SetTabState(LineUpMgr.LineUpType ty, bool isActive)
    {
        GameObject lineupView = null;
        if (curLineUpType == LineUpMgr.LineUpType.None)
        {
            lineupView = objLineUpView;
        }
        else
        {
            lineupView = GetCurLinUpView();
        }
        if (lineupView == null)
        {
            return;
        }
    }

    /// <summary>
    /// Marks tab tp as active by showing its active sprite and hiding its button, with all other
    /// tabs the reverse. None and unknown values look like Main but put the selection marker under
    /// the White button. Below player level 20 the four colour tabs get fixed sprites.
    /// </summary>
    private void SetBtnActive(LineUpMgr.LineUpType tp)
    {
        GameObject lineupView = GetCurLinUpView();
        if (lineupView == null)
        {
            return;
        }
        GameObject btn0 = GameTools.GetGameObject("LineUpViewItem_Btn_0Main", lineupView);
        UIImageButton btn1 = GameTools.GetComponent<UIImageButton>("LineUpViewItem_Btn_1White", lineupView);
        UIImageButton btn2 = GameTools.GetComponent<UIImageButton>("LineUpViewItem_Btn_2Green", lineupView);
        UIImageButton btn3 = GameTools.GetComponent<UIImageButton>("LineUpViewItem_Btn_3Blue", lineupView);
        UIImageButton btn4 = GameTools.GetComponent<UIImageButton>("LineUpViewItem_Btn_4Purple", lineupView);
        GameObject btnActive0 = GameTools.GetGameObject("LineUpViewItem_Sprt_0MainActive", lineupView);
        GameObject btnActive1 = GameTools.GetGameObject("LineUpViewItem_Sprt_1WhiteActive", lineupView);
        GameObject btnActive2 = GameTools.GetGameObject("LineUpViewItem_Sprt_2GreenActive", lineupView);
        GameObject btnActive3 = GameTools.GetGameObject("LineUpViewItem_Sprt_3BlueActive", lineupView);
        GameObject btnActive4 = GameTools.GetGameObject("LineUpViewItem_Sprt_4PurpleActive", lineupView);

        GameObject selectSpriteObj = GameTools.GetGameObject("imgSelect_topButtons_LineUpviewLG", lineupView);

        GameObject tmpSelectObj = null;
        switch (tp)
        {
            case LineUpMgr.LineUpType.Main:
                NGUITools.SetActive(btnActive0, true);
                NGUITools.SetActive(btnActive1, false);
                NGUITools.SetActive(btnActive2, false);
                NGUITools.SetActive(btnActive3, false);
                NGUITools.SetActive(btnActive4, false);
                NGUITools.SetActive(btn0.gameObject, false);
                NGUITools.SetActive(btn1.gameObject, true);
                NGUITools.SetActive(btn2.gameObject, true);
                NGUITools.SetActive(btn3.gameObject, true);
                NGUITools.SetActive(btn4.gameObject, true);
                tmpSelectObj = btn0;
                break;
            case LineUpMgr.LineUpType.White:
                NGUITools.SetActive(btnActive0, false);
                NGUITools.SetActive(btnActive1, true);
                NGUITools.SetActive(btnActive2, false);
                NGUITools.SetActive(btnActive3, false);
                NGUITools.SetActive(btnActive4, false);
                NGUITools.SetActive(btn0.gameObject, true);
                NGUITools.SetActive(btn1.gameObject, false);
                NGUITools.SetActive(btn2.gameObject, true);
                NGUITools.SetActive(btn3.gameObject, true);
                NGUITools.SetActive(btn4.gameObject, true);
                tmpSelectObj = btn1.gameObject;
                break;
            case LineUpMgr.LineUpType.Green:
                NGUITools.SetActive(btnActive0, false);
                NGUITools.SetActive(btnActive1, false);
                NGUITools.SetActive(btnActive2, true);
                NGUITools.SetActive(btnActive3, false);
                NGUITools.SetActive(btnActive4, false);
                NGUITools.SetActive(btn0.gameObject, true);
                NGUITools.SetActive(btn1.gameObject, true);
                NGUITools.SetActive(btn2.gameObject, false);
                NGUITools.SetActive(btn3.gameObject, true);
                NGUITools.SetActive(btn4.gameObject, true);
                tmpSelectObj = btn2.gameObject;
                break;
            case LineUpMgr.LineUpType.Blue:
                NGUITools.SetActive(btnActive0, false);
                NGUITools.SetActive(btnActive1, false);
                NGUITools.SetActive(btnActive2, false);
                NGUITools.SetActive(btnActive3, true);
                NGUITools.SetActive(btnActive4, false);
                NGUITools.SetActive(btn0.gameObject, true);
                NGUITools.SetActive(btn1.gameObject, true);
                NGUITools.SetActive(btn2.gameObject, true);
                NGUITools.SetActive(btn3.gameObject, false);
                NGUITools.SetActive(btn4.gameObject, true);
                tmpSelectObj = btn3.gameObject;
                break;
            case LineUpMgr.LineUpType.Purple:
                NGUITools.SetActive(btnActive0, false);
                NGUITools.SetActive(btnActive1, false);
                NGUITools.SetActive(btnActive2, false);
                NGUITools.SetActive(btnActive3, false);
                NGUITools.SetActive(btnActive4, true);
                NGUITools.SetActive(btn0.gameObject, true);
                NGUITools.SetActive(btn1.gameObject, true);
                NGUITools.SetActive(btn2.gameObject, true);
                NGUITools.SetActive(btn3.gameObject, true);
                NGUITools.SetActive(btn4.gameObject, false);
                tmpSelectObj = btn4.gameObject;
                break;
            case LineUpMgr.LineUpType.None:
                NGUITools.SetActive(btnActive0, true);
                NGUITools.SetActive(btnActive1, false);
                NGUITools.SetActive(btnActive2, false);
                NGUITools.SetActive(btnActive3, false);
                NGUITools.SetActive(btnActive4, false);
                NGUITools.SetActive(btn0.gameObject, false);
                NGUITools.SetActive(btn1.gameObject, true);
                NGUITools.SetActive(btn2.gameObject, true);
                NGUITools.SetActive(btn3.gameObject, true);
                NGUITools.SetActive(btn4.gameObject, true);
                tmpSelectObj = btn1.gameObject;
                break;
            default:
                NGUITools.SetActive(btnActive0, true);
                NGUITools.SetActive(btnActive1, false);
                NGUITools.SetActive(btnActive2, false);
                NGUITools.SetActive(btnActive3, false);
                NGUITools.SetActive(btnActive4, false);
                NGUITools.SetActive(btn0.gameObject, false);
                NGUITools.SetActive(btn1.gameObject, true);
                NGUITools.SetActive(btn2.gameObject, true);
                NGUITools.SetActive(btn3.gameObject, true);
                NGUITools.SetActive(btn4.gameObject, true);
                tmpSelectObj = btn1.gameObject;
                break;
        }
        if (PlayerInfo.GetIns().lv < 20)
        {
            GameTools.SetImgBtn(btn1, atlasName, "FollowerFormation38", "FollowerFormation38", "FollowerFormation38", "FollowerFormation38", true);
            GameTools.SetImgBtn(btn2, atlasName, "FollowerFormation39", "FollowerFormation39", "FollowerFormation39", "FollowerFormation39", true);
            GameTools.SetImgBtn(btn3, atlasName, "FollowerFormation40", "FollowerFormation40", "FollowerFormation40", "FollowerFormation40", true);
            GameTools.SetImgBtn(btn4, atlasName, "FollowerFormation41", "FollowerFormation41", "FollowerFormation41", "FollowerFormation41", true);
        }
        if (tmpSelectObj != null)
        {
            // Only x follows the selected button; y and z keep the marker's own values.
            selectSpriteObj.transform.localPosition = new Vector3(tmpSelectObj.transform.localPosition.x, selectSpriteObj.transform.localPosition.y, selectSpriteObj.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Shows or hides the disciple panel; Show always turns it back on.
    /// </summary>
    public void HideFollImgTop()
    {
        NGUITools.SetActive(disciplePanel, false);
    }

    public void ShowFollImgTop()
    {
        NGUITools.SetActive(disciplePanel, true);
    }
}
