/*
 * Runs the lineup screen as the event side of LineUpWnd: it answers NGUI clicks, sends follower,
 * skill and equipment requests through SessionMgr, and applies results that arrive as Messenger
 * messages. Start gets the window and registers the Messenger handlers. After 0.6 s, WaitOtherWnd
 * requests whatever data its managers have not loaded, and the three On*Load methods together
 * unlock OnStart, which loads the follower cards once. Click handlers record the active card and
 * slot in objCurInfor and iCurIndex, mostly by walking up the transform tree and parsing a digit
 * from an object name, then open a FilterWnd whose pages come from a BaseVoPageMgr. Confirming a
 * choice stores it in selectVo, tags the window's OptType and sends a request; the matching
 * Messenger handler later reads those same fields, updates the view and sets the operation back to
 * None. The canOp flag works as a lock: operations clear it while they run, and completion, cancel
 * and most clicks set it again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

/// <summary>
/// Many handlers here are reached only by method-name strings: Invoke, InvokeRepeating,
/// LeanTween.delayedCall, SendMessage, GameTools.EventClick and SetOKBtnClickDelegate all name
/// them. Renaming or changing the signature of such a method breaks its binding without a compile
/// error.
/// </summary>
public class LineUpEvent : BaseEvent
{
    /// <summary>
    /// The lineup window this handler drives. Start fetches it and Show fetches it again, so later
    /// handlers use whatever instance WndMgr returned when the screen was last shown.
    /// </summary>
    private LineUpWnd wnd;
    private GameObject lineup_panel;
    private GameObject disciplePanel;
    /// <summary>
    /// The lineup card or slot object from the most recent click that records one. Handlers parse
    /// the first or the last character of its name as a digit. Its UIData holds either a FollowerVo
    /// or a marker string such as "empty" or "lock".
    /// </summary>
    private GameObject objCurInfor;
    /// <summary>
    /// A zero-based index parsed from a clicked object's name, minus one. Its meaning depends on
    /// which handler set it last: a follower position, a skill slot, or an equipment slot
    /// (SelectEquip maps 0 to 3 to weapon, armor, girdle and accessory).
    /// </summary>
    private int iCurIndex;
    /// <summary>
    /// The destination position picked in OnTransPositionBtnClick, zero-based. OnExchange and
    /// OnMoveFollOKBtnClick read it after the exchange request.
    /// </summary>
    private int indexChoose;
    /// <summary>
    /// The item confirmed in a filter window: a FollowerVo, a SkillVo or an EquipVo. The Messenger
    /// callbacks cast it to the type of their own operation, so it must be set by the matching
    /// confirm handler before its reply is handled.
    /// </summary>
    private object selectVo;
    /// <summary>
    /// The follower picked in OnMoveBtnClick. It stays set across lineup tab switches so that
    /// OnTransPositionBtnClick and OnExchange can place it on the target lineup.
    /// </summary>
    private FollowerVo moveFollVo;
    /// <summary>
    /// Load flags for skills, equipment and followers. Init resets them to false. Each On*Load sets
    /// its own flag and calls OnStart only when the other two are already set.
    /// </summary>
    private bool bIsSkillLoad;
    private bool bIsEquipLoad;
    private bool bIsFollLoad;
    /// <summary>
    /// Set by OnStart so that LoadFoll runs once. GetDataCircle also does nothing until it is true.
    /// </summary>
    private bool bIsStart;
    /// <summary>
    /// Sort direction for the filter lists. The order buttons toggle it, and every handler that
    /// opens a filter window resets it to false (descending).
    /// </summary>
    private bool bIsAscending;
    /// <summary>
    /// Set by OnSkillSMImgClick: true when the clicked skill slot already holds a skill.
    /// AddSkillList then leaves slot iCurIndex out of its duplicate-skill check.
    /// </summary>
    private bool isReplace;
    private bool isMove;
    /// <summary>
    /// The zero-based page of whichever filter list is showing. The follower, skill and equipment
    /// lists share it. It is reset to 0 each time a pager is rebuilt and changed only by the
    /// previous and next page buttons.
    /// </summary>
    private int page;
    /// <summary>
    /// Pagers for the filter window. Each is rebuilt from a new list when a list is opened or
    /// re-sorted, and the Add*List methods read the page numbered by page.
    /// </summary>
    private BaseVoPageMgr<FollowerVo> follPageMgr;
    private BaseVoPageMgr<EquipVo> equipPageMgr;
    private BaseVoPageMgr<SkillVo> skillPageMgr;
    /// <summary>
    /// The checkbox last ticked in a filter list. Clicking an item that cannot be chosen unticks it
    /// and clears this field.
    /// </summary>
    private UICheckbox chooseCkb;
    /// <summary>
    /// The lineup a pending move must land on. It is the follower's own quality lineup when the
    /// move starts in Main, and Main when the move starts in an assist lineup.
    /// </summary>
    private LineUpMgr.LineUpType moveLineUp = LineUpMgr.LineUpType.None;
    /// <summary>
    /// Unpaged source lists, kept so that the order buttons can re-sort them and rebuild the
    /// pagers.
    /// </summary>
    private List<FollowerVo> lstFoll = new List<FollowerVo>();
    private List<SkillVo> lstSkill = new List<SkillVo>();
    private List<EquipVo> lstEquip = new List<EquipVo>();
    /// <summary>
    /// The lineup that was visible when a move started. In OnClickLineUp, clicking its tab while on
    /// the target lineup cancels the move.
    /// </summary>
    private LineUpMgr.LineUpType preMove = LineUpMgr.LineUpType.None;
    /// <summary>
    /// Operation lock. Replace, transpose, move and unload check it and clear it when they start.
    /// Result callbacks, cancels and most other clicks set it again.
    /// </summary>
    private bool canOp = true;

    private void Start()
    {
        wnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);

        lineup_panel = GameTools.GetGameObject("lineup_panel", gameObject);
        disciplePanel = GameTools.GetGameObject("lineup_disciple_panel", gameObject);

        // Init registers the Messenger handlers here, before any request can go out; requests are
        // sent only from WaitOtherWnd, 0.6 s later.
        Init();

        // Data requests wait 0.6 s in WaitOtherWnd. GetDataCircle starts polling every 0.1 s right
        // away but returns at once until bIsStart is set.
        Invoke("WaitOtherWnd", 0.6f);
        InvokeRepeating("GetDataCircle", 0.0f, 0.1f);

        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", -3);
    }

    /// <summary>
    /// Removes the eight listeners that Init adds, with the same message ids, delegates and generic
    /// arities; a listener removed under a different arity would not match. Close is the caller in
    /// this class.
    /// </summary>
    private void Destroy()
    {
        Messenger.RemoveListener(10090, OnExchange);
        Messenger.RemoveListener(10100, OnReplace);
        Messenger.RemoveListener(14035, OnUnloadFoll);

        Messenger.RemoveListener(10101, OnChangeEquip);
        Messenger.RemoveListener(10102, OnChangeSkill);
        Messenger.RemoveListener<int>(EventID.UPDATEFOLLOWER, OnUpdateFollower);
        Messenger.RemoveListener<int>(EventID.MODEQUIP, OnEquipUpdate);
        Messenger.RemoveListener<int>(EventID.UPDATESKILL, OnSkillUpdate);
    }

    public override void Close()
    {
        // The base class closes first, and then the Messenger listeners are dropped.
        base.Close();
        Destroy();
    }

    public override void Show()
    {
        base.Show();
        // The showing flag stays set until MoveEnd clears it: BeginMove runs 0.8 s after Show and
        // schedules MoveEnd 0.5 s later, so the flag clears 1.3 s after Show.
        WndMgr.Instance().SetShowing(true);
        Invoke("BeginMove", 0.8f);
        // Reopening the screen releases any lock left by an earlier operation.
        canOp = true;

        wnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        // The window is fetched again and its operation set to None, so a reopened screen starts
        // with no pending replace, move or transpose.
        wnd.SetCurOperation(LineUpWnd.OptType.None);
    }

    public override void Hide()
    {
        // Hides nothing itself: after 0.5 s, DelayHide switches the window back to the Main
        // lineup.
        Invoke("DelayHide", 0.5f);
    }

    private void DelayHide()
    {
        wnd.ShowCertainLineUp(LineUpMgr.LineUpType.Main);
    }

    /// <summary>
    /// Public entry that resets the three load flags, so OnStart waits for this round of SendRQ,
    /// and subscribes the result handlers. The int-keyed messages carry no payload; the EventID
    /// messages carry an instance id. Destroy removes the same set.
    /// </summary>
    public void Init()
    {
        bIsSkillLoad = false;
        bIsEquipLoad = false;
        bIsFollLoad = false;
        Messenger.AddListener(10090, OnExchange);
        Messenger.AddListener(10100, OnReplace);
        Messenger.AddListener(14035, OnUnloadFoll);

        Messenger.AddListener(10101, OnChangeEquip);
        Messenger.AddListener(10102, OnChangeSkill);
        Messenger.AddListener<int>(EventID.UPDATEFOLLOWER, OnUpdateFollower);
        Messenger.AddListener<int>(EventID.MODEQUIP, OnEquipUpdate);
        Messenger.AddListener<int>(EventID.UPDATESKILL, OnSkillUpdate);
    }

    private void SendRQ()
    {
        // For followers, skills and equipment in turn, requests are sent only while the matching
        // manager is not Loaded. A set that is already loaded just has its flag marked.
        SessionMgr.Instance().SendRebateIsOpen();
        if (!Manager<FollowerMgr>.GetIns().Loaded)
        {
            SessionMgr.Instance().SendObtainFollowerInfo();
            SessionMgr.Instance().SendObtainSoulInfo();
        }
        else
        {
            bIsFollLoad = true;
        }
        if (!Manager<SkillMgr>.GetIns().Loaded)
        {
            SessionMgr.Instance().SendGetSkillInfo();
        }
        else
        {
            bIsSkillLoad = true;
        }
        if (!Manager<EquipMgr>.GetIns().Loaded)
        {
            SessionMgr.Instance().SendGetEquipCountRQ();
            SessionMgr.Instance().SendGetWeaponInfoRQ();
            SessionMgr.Instance().SendGetBeltInfoRQ();
            SessionMgr.Instance().SendGetClothesInfoRQ();
            SessionMgr.Instance().SendGetOrnamentInfoRQ();
            SessionMgr.Instance().SendGetMaterialInfoRQ();
        }
        else
        {
            bIsEquipLoad = true;
        }
        // These three calls set all three flags whatever was sent above, so the third one reaches
        // OnStart. LoadFoll therefore runs inside this call, not when the replies to the requests
        // arrive.
        OnFollLoad();
        OnSkillLoad();
        OnEquipLoad();
    }

    // 弟子大图弟子
    private void OnDetailsClick()
    {
        // The touched object must sit four levels below the card that carries UIData, and each
        // missing parent ends the handler without effect. Only a card holding a FollowerVo opens
        // the details dialog; marker strings such as "empty" do nothing.
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform aty = go.transform.parent;
        if (aty == null)
        {
            return;
        }
        aty = aty.parent;
        if (aty == null)
        {
            return;
        }
        aty = aty.parent;
        if (aty == null)
        {
            return;
        }
        aty = aty.parent;
        if (aty == null)
        {
            return;
        }
        UIData data = aty.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            // Inside this branch, the local wnd hides the LineUpWnd field.
            LineFollDetailsDialogWnd wnd = (LineFollDetailsDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LineFollDetailsDialogWnd);
            if (wnd == null)
            {
                return;
            }
            FollowerVo followerVo = (FollowerVo)data.Data;
            wnd.SetFoll(followerVo);
        }
    }

    /// <summary>
    /// 等待其他窗体打开
    /// </summary>
    private void WaitOtherWnd()
    {
        // The lineup view is added before SendRQ, which can reach OnStart and wnd.LoadFoll in the
        // same call. SetClip follows 0.5 s later.
        wnd.AddLineupView();
        SendRQ();
        Invoke("SetClip", 0.5f);
    }

    private void SetClip()
    {
        wnd.SetPanelClip();
    }

    /// <summary>
    /// Tweens disciplePanel to y = 1 and lineup_panel to y = 0 over 0.5 s with easeOutCubic.
    /// MoveEnd is scheduled at the same 0.5 s, so it runs as the slide finishes.
    /// </summary>
    private void BeginMove()
    {
        iTween.MoveTo(disciplePanel, iTween.Hash("y", 1f, "time", 0.5f, "easetype", "easeOutCubic"));
        iTween.MoveTo(lineup_panel, iTween.Hash("y", 0f, "time", 0.5f, "easetype", "easeOutCubic"));
        Invoke("MoveEnd", 0.5f);
        Music.getInit().PlaySound("FaerieShow");
    }

    /// <summary>
    /// Clears the showing flag set in Show and tells the window it is ready. LeanTween calls
    /// BeginnersGuideBroadcast by name 0.5 s later.
    /// </summary>
    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
        LeanTween.delayedCall(gameObject, 0.5f, "BeginnersGuideBroadcast");
    }

    private void BeginnersGuideBroadcast()
    {
        // Guide message 2 is broadcast with true only for players below level 4.
        if (PlayerInfo.GetIns().lv < 4)
        {
            BeginnersGuideMessenger.Broadcast<bool>(2, true);
        }
    }

    /// <summary>
    /// Whichever of the three load callbacks runs last triggers OnStart, whatever the order of
    /// arrival. A repeated call sets its flag again and can call OnStart again, which bIsStart
    /// turns into a no-op.
    /// </summary>
    private void OnSkillLoad()
    {
        bIsSkillLoad = true;
        if (bIsEquipLoad && bIsFollLoad)
        {
            OnStart();
        }
    }

    private void OnEquipLoad()
    {
        bIsEquipLoad = true;
        if (bIsSkillLoad && bIsFollLoad)
        {
            OnStart();
        }
    }

    private void OnFollLoad()
    {
        bIsFollLoad = true;
        if (bIsSkillLoad && bIsEquipLoad)
        {
            OnStart();
        }
    }

    private void OnUnloadFoll()
    {
        // Handles the unload result sent after OnUnloadBtnClick. The slot comes from objCurInfor
        // as an earlier click left it.
        if (objCurInfor == null)
        {
            return;
        }
        int temp = -1;
        // Only the last character of the name is parsed. A name ending in "3" passes 3 to
        // UpdateFoll unchanged; OnReplaceLoad likewise passes UpdateFoll a one-based position,
        // iCurIndex + 1.
        bool re = int.TryParse(objCurInfor.name.Substring(objCurInfor.name.Length - 1, 1), out temp);
        if (re)
        {
            wnd.UpdateFoll(temp, "empty");
        }
        // The lock is released and the operation reset even when the name ends in a non-digit and
        // no slot was updated.
        canOp = true;
        wnd.SetCurOperation(LineUpWnd.OptType.None);
    }

    /// <summary>
    /// 移动弟子
    /// </summary>
    private void OnExchange()
    {
        // Type2 is never reassigned, so every call that passes it uses LineUpType.None, the value
        // the other handlers pass to GetFollInLineUp. Type1 changes only inside the two Move
        // branches.
        LineUpMgr.LineUpType Type1 = LineUpMgr.LineUpType.None;
        LineUpMgr.LineUpType Type2 = LineUpMgr.LineUpType.None;
        object vo1 = null;
        object vo2 = null;
        if (wnd.GetCurLineUpType() == LineUpMgr.LineUpType.Main)
        {
            // Main is visible during a move only when the move began in an assist lineup:
            // OnMoveBtnClick then sets moveLineUp to Main, and OnTransPositionBtnClick requires
            // the visible lineup to equal moveLineUp. The moved follower goes into slot
            // indexChoose. The small card takes the zero-based index and the large card takes
            // index + 1.
            if (wnd.GetCurOperation() == LineUpWnd.OptType.Move)
            {
                Type1 = LineUpMgr.LineUpType.White;
                vo1 = wnd.GetFollInLineUp(indexChoose, Type2).GetComponent<UIData>().Data;

                wnd.SetFollInLineUp(indexChoose, moveFollVo, Type2);
                wnd.UpdateFollSM(indexChoose, moveFollVo, Type2);
                wnd.UpdateFollLG(indexChoose + 1, moveFollVo, Type2);

                canOp = true;
                wnd.CancelLineUpOpt();
                // OnMoveBtnClick narrowed the tab buttons through SetSpecialTabBtnState, so all of
                // them are enabled again here.
                wnd.SetAllTabBtnState(true);
                wnd.SetCurOperation(LineUpWnd.OptType.None);

                return;
            }
        }
        else
        {
            // An assist lineup is visible during a move only when the follower left Main for it.
            // The follower goes into indexChoose here, and vo1, the previous occupant of
            // indexChoose, is written into slot iCurIndex on the Main lineup.
            if (wnd.GetCurOperation() == LineUpWnd.OptType.Move)
            {
                Type1 = LineUpMgr.LineUpType.Main;

                vo1 = wnd.GetFollInLineUp(indexChoose, Type2).GetComponent<UIData>().Data;
                vo2 = wnd.GetFollInLineUp(iCurIndex, Type1).GetComponent<UIData>().Data;

                wnd.SetFollInLineUp(indexChoose, moveFollVo, Type2);
                wnd.UpdateFollSM(indexChoose, moveFollVo, Type2);
                wnd.UpdateFollLG(indexChoose + 1, moveFollVo, Type2);

                wnd.SetFollInLineUp(iCurIndex, vo1, Type1);
                wnd.UpdateFollSM(iCurIndex, vo1, Type1);
                wnd.UpdateFollLG(iCurIndex + 1, vo1, Type1);


                canOp = true;
                wnd.CancelLineUpOpt();
                wnd.SetAllTabBtnState(true);
                wnd.SetCurOperation(LineUpWnd.OptType.None);

                return;
            }
        }
        // Outside a move both types are None, so this is a plain swap on one lineup. With
        // indexChoose 0 and iCurIndex 2, slot 0 gets vo2 and slot 2 gets vo1, and large cards 1
        // and 3 are redrawn.
        vo1 = wnd.GetFollInLineUp(indexChoose, Type2).GetComponent<UIData>().Data;
        vo2 = wnd.GetFollInLineUp(iCurIndex, Type1).GetComponent<UIData>().Data;

        wnd.SetFollInLineUp(indexChoose, vo2, Type2);
        wnd.SetFollInLineUp(iCurIndex, vo1, Type1);
        wnd.UpdateFollSM(indexChoose, vo2, Type2);
        wnd.UpdateFollSM(iCurIndex, vo1, Type1);
        wnd.UpdateFollLG(indexChoose + 1, vo2, Type2);
        wnd.UpdateFollLG(iCurIndex + 1, vo1, Type2);

        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
    }

    /// <summary>
    /// 替换弟子
    /// </summary>
    private void OnReplace()
    {
        OnReplaceLoad();
    }

    private void OnReplaceLoad()
    {
        // Slot iCurIndex of the visible lineup decides what happens. A missing object or missing
        // data only cancels the operation and releases the lock.
        GameObject go = wnd.GetFollInLineUp(iCurIndex, LineUpMgr.LineUpType.None);
        if (go == null)
        {
            canOp = true;
            wnd.CancelLineUpOpt();
            wnd.SetCurOperation(LineUpWnd.OptType.None);
            return;
        }
        UIData data = go.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            canOp = true;
            wnd.CancelLineUpOpt();
            wnd.SetCurOperation(LineUpWnd.OptType.None);
            return;
        }
        // A follower in the slot is replaced by selectVo, an "empty" slot gets selectVo added, and
        // a "lock" slot is left as it is. The window calls take the one-based position iCurIndex +
        // 1.
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            wnd.UpdateFoll(iCurIndex + 1, selectVo);
        }
        else if (data.Data.Equals("empty"))
        {
            wnd.AddFoll(selectVo, iCurIndex + 1);
        }
        else if (data.Data.Equals("lock"))
        {

        }
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        // Clearing selectVo ends the check in OnUpdateFollower that holds back refreshes for the
        // incoming follower.
        selectVo = null;
    }

    /// <summary>
    /// 武器
    /// </summary>
    private void OnChangeEquip()
    {
        // Handles the result of the request sent by OnFilterOkBtnClick_Equip, so selectVo,
        // objCurInfor and iCurIndex must still hold the values chosen there. UnloadEquip runs with
        // the piece's instance id before SetEquip places the piece on the current card, and a
        // non-null return counts as found.
        GameObject go = wnd.UnloadEquip(((EquipVo)selectVo).instId);
        wnd.SetEquip(objCurInfor, iCurIndex, (EquipVo)selectVo);
        wnd.UpdateFollBrif(objCurInfor);
        wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);

        if (go != null)
        {
        }
        else if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main)
        {
            go = wnd.UnloadEquip(((EquipVo)selectVo).instId, LineUpMgr.LineUpType.Main);
            if (go != null)
            {
                GameObject thisGo = go.transform.parent.parent.gameObject;
                wnd.UpdateFollBrif(thisGo);
                wnd.UpdateLineUpGold(LineUpMgr.LineUpType.Main);
            }
        }

        wnd.SetCurOperation(LineUpWnd.OptType.None);
    }

    /// <summary>
    /// 武功
    /// </summary>
    private void OnChangeSkill()
    {
        // Same flow as OnChangeEquip for the skill confirmed in OnFilterOkBtnClick_Skill, except
        // that the current card is updated after the Main lineup search instead of before it.
        GameObject go = wnd.UnloadSkill(((SkillVo)selectVo).instId);

        if (go != null)
        {
        }
        else if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main)
        {
            go = wnd.UnloadSkill(((SkillVo)selectVo).instId, LineUpMgr.LineUpType.Main);
            if (go != null)
            {
                GameObject thisGo = go.transform.parent.parent.gameObject;
                wnd.UpdateFollBrif(thisGo);
                wnd.UpdateLineUpGold(LineUpMgr.LineUpType.Main);
            }
        }

        wnd.SetSkill(objCurInfor, iCurIndex, (SkillVo)selectVo);
        wnd.UpdateFollBrif(objCurInfor);
        wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);

        wnd.SetCurOperation(LineUpWnd.OptType.None);
    }

    private void OnUpdateFollower(int insID)
    {
        // Followers that cannot be found or are not flagged lineUp are ignored.
        FollowerVo fv = Manager<FollowerMgr>.GetIns().GetFollower(insID, false);
        if (fv == null)
        {
            return;
        }
        if (!fv.lineUp)
        {
            return;
        }
        // While the window is hidden, only the follower's large card brief and the gold total are
        // refreshed.
        if (!wnd.IsShow) 
        {
            GameObject lgGo = wnd.GetFollLGByFv(fv);
            wnd.UpdateFollBrif(lgGo);
            wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);
            return;
        }
        // With no operation pending, the follower is redrawn on the lineup that LineUpMgr reports
        // for it.
        if (wnd.GetCurOperation() == LineUpWnd.OptType.None)
        {
            wnd.UpdateFollByInsID(insID, fv, Manager<LineUpMgr>.GetIns().GetFollowerLineType(insID));
            wnd.UpdateLineUpGold(Manager<LineUpMgr>.GetIns().GetFollowerLineType(insID));
        }
        else if (wnd.GetCurOperation() == LineUpWnd.OptType.Replace || wnd.GetCurOperation() == LineUpWnd.OptType.UnLoad)
        {
            // During Replace or UnLoad, refreshes are narrowed. A Main follower is refreshed on
            // Main when an assist lineup is visible. A follower on the visible lineup is refreshed
            // unless it is the follower now in slot iCurIndex or the FollowerVo held in selectVo;
            // OnReplaceLoad places those two itself.
            if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main && Manager<LineUpMgr>.GetIns().GetFollowerLineType(insID) == LineUpMgr.LineUpType.Main)
            {
                wnd.UpdateFollByInsID(insID, fv, LineUpMgr.LineUpType.Main);
                wnd.UpdateLineUpGold(LineUpMgr.LineUpType.Main);
            }
            else if (wnd.GetCurLineUpType() == Manager<LineUpMgr>.GetIns().GetFollowerLineType(insID))
            {
                GameObject go = wnd.GetFollInLineUp(iCurIndex, LineUpMgr.LineUpType.None);
                if (go != null)
                {
                    UIData data = go.GetComponent<UIData>();
                    if (data != null && data.Data != null && data.Data.GetType().Equals(typeof(FollowerVo)))
                    {
                        FollowerVo replaceVo = (FollowerVo)data.Data;
                        if (replaceVo.instId != insID)
                        {
                            if (selectVo == null)
                            {
                                wnd.UpdateFollByInsID(insID, fv, LineUpMgr.LineUpType.None);
                                wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);
                            }
                            else if (selectVo.GetType().Equals(typeof(FollowerVo)))
                            {
                                if (((FollowerVo)selectVo).instId != insID)
                                {
                                    wnd.UpdateFollByInsID(insID, fv, LineUpMgr.LineUpType.None);
                                    wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);
                                }
                            }
                            else
                            {
                                wnd.UpdateFollByInsID(insID, fv, LineUpMgr.LineUpType.None);
                                wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);
                            }

                        }
                    }
                    else
                    {
                        wnd.UpdateFollByInsID(insID, fv, LineUpMgr.LineUpType.None);
                        wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);
                    }
                }
                else
                {
                    wnd.UpdateFollByInsID(insID, fv, LineUpMgr.LineUpType.None);
                    wnd.UpdateLineUpGold(LineUpMgr.LineUpType.None);
                }
            }
        }
        // Stat fly-ups run only outside a move and only for the follower on the card in
        // objCurInfor.
        if (wnd.GetCurOperation() == LineUpWnd.OptType.Move)
        {
            return;
        }
        if (objCurInfor == null)
        {
            return;
        }
        UIData thisData = objCurInfor.GetComponent<UIData>();
        if (thisData == null)
        {
            return;
        }
        if (thisData.Data == null)
        {
            return;
        }
        if (!thisData.Data.GetType().Equals(typeof(FollowerVo)))
        {
            return;
        }
        int thisInsID = ((FollowerVo)(thisData.Data)).instId;

        UpgradeWnd upGradeWnd = (UpgradeWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_UPGRADE);
        // 在窗体打开 且 弟子的ID是同一个的时候才播放动画
        if (wnd.IsShow && insID == thisInsID && upGradeWnd == null)
        {
            // Each non-zero delta starts 0.3 s after the previous one. If only HP and defense
            // changed, HP flies at 0 s and defense at 0.3 s. The numbers passed to GetEquipProName
            // select the property label.
            float time = 0f;
            if (Manager<FollowerMgr>.GetIns().HpDelta != 0)
            {
                GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(3), Manager<FollowerMgr>.GetIns().HpDelta, lineup_panel, new Vector3(0, -245, -300), 395f, time, "Camera_L2");
                time += 0.3f;
            }
            if (Manager<FollowerMgr>.GetIns().AttackDelta != 0)
            {
                GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(1), Manager<FollowerMgr>.GetIns().AttackDelta, lineup_panel, new Vector3(0, -245, -300), 395f, time, "Camera_L2");
                time += 0.3f;
            }
            if (Manager<FollowerMgr>.GetIns().DefenseDelta != 0)
            {
                GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(4), Manager<FollowerMgr>.GetIns().DefenseDelta, lineup_panel, new Vector3(0, -245, -300), 395f, time, "Camera_L2");
                time += 0.3f;
            }
            if (Manager<FollowerMgr>.GetIns().AgilityDelta != 0)
            {
                GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(2), Manager<FollowerMgr>.GetIns().AgilityDelta, lineup_panel, new Vector3(0, -245, -300), 395f, time, "Camera_L2");
                time += 0.3f;
            }
        }

    }

    private void OnEquipUpdate(int insID)
    {
        // Redraws the changed piece on the card in objCurInfor at slot iCurIndex, but only while
        // the window is visible and no operation is pending. A null lookup changes nothing.
        EquipVo ev = Manager<EquipMgr>.GetIns().GetEquip(insID);
        if (!wnd.IsShow)
        {
            return;
        }
        if (wnd.GetCurOperation() != LineUpWnd.OptType.None)
        {
            return;
        }
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        if (ev != null)
        {
            wnd.UpdateEquip(objCurInfor, iCurIndex, ev);
        }
    }

    private void OnSkillUpdate(int insID)
    {
        // Same as OnEquipUpdate for a changed skill. It draws into slot iCurIndex of the card in
        // objCurInfor.
        SkillVo sv = Manager<SkillMgr>.GetIns().GetSkill(insID);
        if (!wnd.IsShow)
        {
            return;
        }
        if (wnd.GetCurOperation() != LineUpWnd.OptType.None)
        {
            return;
        }
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        if (sv != null)
        {
            wnd.UpdateSkill(objCurInfor, iCurIndex, sv);
        }
    }

    /// <summary>
    /// 开始加载资源
    /// </summary>
    private void OnStart()
    {
        // Later calls, such as a second round of load callbacks, return here, so LoadFoll runs
        // only once per instance.
        if (bIsStart)
        {
            return;
        }
        wnd.LoadFoll();
        bIsStart = true;
    }

    /// <summary>
    /// 取消阵型选择
    /// </summary>
    private void OnCancelLineUpOpt()
    {
        // Drops any pending selection, enables every tab button a move may have restricted, and
        // releases the lock.
        wnd.CancelLineUpOpt();
        isMove = false;
        isReplace = false;
        wnd.SetAllTabBtnState(true);
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        canOp = true;
    }

    /// <summary>
    /// 主阵
    /// </summary>
    private void OnMainLineUpBtnClick()
    {
        // Each tab button passes its LineUpType as an int, and OnClickLineUp casts it back.
        OnClickLineUp((int)LineUpMgr.LineUpType.Main);
    }

    /// <summary>
    /// 白阵
    /// </summary>
    private void OnWhiteLineUpBtnClick()
    {
        OnClickLineUp((int)LineUpMgr.LineUpType.White);
    }

    /// <summary>
    /// 绿阵
    /// </summary>
    private void OnGreenLineUpBtnClick()
    {
        OnClickLineUp((int)LineUpMgr.LineUpType.Green);
    }

    /// <summary>
    /// 蓝阵
    /// </summary>
    private void OnBlueLineUpBtnClick()
    {
        OnClickLineUp((int)LineUpMgr.LineUpType.Blue);
    }

    /// <summary>
    /// 紫阵
    /// </summary>
    private void OnPurpleLineUpBtnClick()
    {
        OnClickLineUp((int)LineUpMgr.LineUpType.Purple);
    }

    private void OnClickLineUp(int ty)
    {
        // During a move, only certain tabs respond. On the target lineup, only the tab of the
        // lineup the move started from works, and it cancels the move. Elsewhere, only the target
        // tab works. Example: a move from Main of a Blue follower has moveLineUp Blue and preMove
        // Main, so on Main only the Blue tab responds, and on Blue only the Main tab does.
        if (wnd.GetCurOperation() == LineUpWnd.OptType.Move)
        {
            if (wnd.GetCurLineUpType() == moveLineUp)
            {
                if (ty != (int)preMove)
                {
                    return;
                }
                wnd.SetCurOperation(LineUpWnd.OptType.None);
                canOp = true;
            }
            else
            {
                if (moveLineUp != (LineUpMgr.LineUpType)ty)
                {
                    return;
                }
            }
        }
        // When LineUpMgr reports the lineup as not open, a tip is shown and the view does not
        // switch.
        if (Manager<LineUpMgr>.GetIns().Open(ty))
        {
            if (ty == (int)LineUpMgr.LineUpType.Main)
            {
                wnd.ShowCertainLineUp((LineUpMgr.LineUpType)ty);
            }
            else
            {
                // An assist lineup is torn down first and shown 0.2 s later by DelayShowLineUp;
                // Main is shown at once.
                wnd.DestroyAssistLineUp();
                StartCoroutine(DelayShowLineUp(ty));
            }
        }
        else
        {
            GameTools.ShowTips(201373);
        }
        // While a move is still pending after the switch, all tab buttons are enabled again.
        if (wnd.GetCurOperation() == LineUpWnd.OptType.Move)
        {
            wnd.SetAllTabBtnState(true);
        }
    }

    private IEnumerator DelayShowLineUp(int ty)
    {
        // Waits 0.2 s after DestroyAssistLineUp before the requested lineup is shown; the type
        // arrives as the int from OnClickLineUp.
        yield return new WaitForSeconds(0.2f);
        wnd.ShowCertainLineUp((LineUpMgr.LineUpType)ty);
    }

    /// <summary>
    /// 弟子面板详细属性值
    /// </summary>
    private void OnFollValueClick()
    {
        // The pending operation is cancelled and the lock released before the card is looked up,
        // so a click that finds no follower still cancels a replace or move in progress.
        wnd.CancelLineUpOpt();
        canOp = true;
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        UIData data = thisTransform.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        // The card with UIData sits four levels above the touched object, as in OnDetailsClick.
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            FollowerValueWnd wnd = (FollowerValueWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FollowerValue);
            if (wnd == null)
            {
                return;
            }
            FollowerVo followerVo = (FollowerVo)data.Data;
            wnd.SetFoll(followerVo);
        }
    }

    /// <summary>
    /// 弟子面板气功绝技
    /// </summary>
    private void OnAchieveClick()
    {
        // Same reset and four-level card lookup as OnFollValueClick, but it opens the achievement
        // window for the follower.
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        UIData data = thisTransform.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            FollowerAchieveWnd wnd = (FollowerAchieveWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FollowerAchieve);
            if (wnd == null)
            {
                return;
            }
            FollowerVo followerVo = (FollowerVo)data.Data;
            wnd.SetFoll(followerVo);
        }
    }

    /// <summary>
    /// 弟子面板弟子img
    /// </summary>
    public void OnDiscipleImgClick()
    {
        // Resets any pending operation, then finds the card three levels above the touched image.
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        UIData data = thisTransform.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        objCurInfor = thisTransform.gameObject;
        // The card name's first character is a one-based position, so a name starting with "2"
        // gives iCurIndex 1. A non-digit there makes int.Parse throw.
        iCurIndex = int.Parse(objCurInfor.name.Substring(0, 1)) - 1;
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            // This FollowerInfoWnd local is scoped to this branch and hides the LineUpWnd field
            // only here.
            FollowerInfoWnd wnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd == null)
            {
                return;
            }
            FollowerVo followerVo = (FollowerVo)data.Data;
            wnd.ShowInfo(followerVo.resId, true, -1, FollowerInfoWnd.BtnShowType.CloseAndNotRelease);
        }
        else if (data.Data.Equals("empty"))
        {
            bIsAscending = false;
            FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
            if (filterWnd == null)
            {
                return;
            }
            filterWnd.SetTitle(FilterWnd.TitleType.ChooseLineUpFoll);
            filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
            filterWnd.SetDes("请选择出阵弟子。");
            // Followers flagged lineUp are dropped again here. On an assist lineup, a follower is
            // kept only when its prop-data quality equals the lineup's enum value, so White,
            // Green, Blue and Purple correspond to quality numbers.
            lstFoll = Manager<FollowerMgr>.GetIns().GetNoLineUpList(true);
            List<FollowerVo> tempList = new List<FollowerVo>();
            for (int i = 0; i < lstFoll.Count; i++)
            {
                if (lstFoll[i].lineUp)
                {
                    continue;
                }
                // Here wnd is the LineUpWnd field again, because the FollowerInfoWnd local belongs
                // to the branch above.
                LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
                if (lineType != LineUpMgr.LineUpType.Main)
                {
                    int quality = int.Parse(BaseData.GetInst().GetPropData(lstFoll[i].resId)["quality"].ToString());
                    if (quality != (int)lineType)
                    {
                        continue;
                    }
                }
                tempList.Add(lstFoll[i]);
            }
            // Each new list starts at page 0 with a new pager built from the filtered list.
            page = 0;
            follPageMgr = new BaseVoPageMgr<FollowerVo>(tempList);
            AddFollList();
        }
    }

    public void OnDiscipleEmptyClick()
    {
        // Same reset and three-level card lookup as OnDiscipleImgClick, but it opens the follower
        // filter directly without checking whether the card holds "empty".
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        UIData data = thisTransform.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        objCurInfor = thisTransform.gameObject;
        // A card name starting with "3" gives iCurIndex 2.
        iCurIndex = int.Parse(objCurInfor.name.Substring(0, 1)) - 1;
        bIsAscending = false;
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.ChooseLineUpFoll);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
        filterWnd.SetDes("请选择出阵弟子。");
        lstFoll = Manager<FollowerMgr>.GetIns().GetNoLineUpList(true);
        List<FollowerVo> tempList = new List<FollowerVo>();
        for (int i = 0; i < lstFoll.Count; i++)
        {
            if (lstFoll[i].lineUp)
            {
                continue;
            }
            LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
            if (lineType != LineUpMgr.LineUpType.Main)
            {
                int quality = int.Parse(BaseData.GetInst().GetPropData(lstFoll[i].resId)["quality"].ToString());
                if (quality != (int)lineType)
                {
                    continue;
                }
            }
            tempList.Add(lstFoll[i]);
        }
        page = 0;
        follPageMgr = new BaseVoPageMgr<FollowerVo>(tempList);
        AddFollList();
    }

    /// <summary>
    /// Opens the follower's innate skill, selfSkillResid, from the initial-skill icon.
    /// </summary>
    public void OnInitSkillSMImgClick()
    {
        Debug.Log("zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz");
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform;
        if (thisTransform == null)
        {
            return;
        }
        // The touched icon's own UIData is read before the walk; the card holding the FollowerVo
        // sits four levels above it.
        UIData data = thisTransform.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }

        GameObject tempGO = thisTransform.gameObject;
        if (tempGO == null)
        {
            return;
        }
        UIData temp = tempGO.GetComponent<UIData>();
        if (temp == null || temp.Data == null)
        {
            return;
        }
        if (!temp.Data.GetType().Equals(typeof(FollowerVo)))
        {
            return;
        }

        Debug.Log("uiData.Data.Equals(0) = " + data.Data.Equals(0));
        // Equals(0) is true only when the icon holds a boxed int 0. Any other value, including a
        // string or a zero of another numeric type, opens the window.
        if (!data.Data.Equals(0))
        {
            SkillInfoWnd wnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (wnd == null)
            {
                return;
            }
            FollowerVo fv = (FollowerVo)temp.Data;
            // No instance id is passed (-1), because the innate skill is shown from its resource
            // id and the follower.
            wnd.ShowInfo(-1, fv.selfSkillResid, -1, SkillInfoWnd.BtnShowType.UnderstandAndClose, true, fv);
        }
    }

    public void OnSkillSMImgClick()
    {
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        // Resets any pending operation. The card is four levels above the touched slot, and the
        // slot index comes from the slot's own name.
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        objCurInfor = thisTransform.gameObject;
        if (objCurInfor == null)
        {
            return;
        }

        // A slot name ending in "3" gives iCurIndex 2, and that index is sent as the skill
        // position by OnFilterOkBtnClick_Skill.
        iCurIndex = int.Parse(go.name.Substring(go.name.Length - 1, 1)) - 1;
        UIData data = go.transform.GetComponent<UIData>();
        if (data.Data == null)
        {
            // isReplace must be set before SelectSkill, because AddSkillList reads it while
            // building the list.
            isReplace = false;
            SelectSkill();
        }
        else
        {
            isReplace = true;
            SkillInfoWnd wnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (wnd == null)
            {
                return;
            }
            // An occupied slot shows its skill with a change button. isReplace stays true so that
            // a later list excludes this slot from the duplicate check.
            wnd.ShowInfo(((SkillVo)data.Data).instId, ((SkillVo)data.Data).resId, -1, SkillInfoWnd.BtnShowType.Change_Understand_Close);
        }
    }

    public void SelectSkill()
    {
        // Public entry that opens the skill filter for the slot already in objCurInfor and
        // iCurIndex.
        bIsAscending = false;
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.ChooseSkill);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Skill");
        filterWnd.SetDes("请选择武功。");
        lstSkill = Manager<SkillMgr>.GetIns().GetList(true);
        List<SkillVo> tempList = new List<SkillVo>();
        for (int i = 0; i < lstSkill.Count; i++)
        {
            // On an assist lineup, a skill's quality is found by mapping its resId through mix
            // data "itemid" to prop data "quality". A skill with a missing row is skipped. On
            // Main, every skill from GetList is listed.
            LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
            if (lineType != LineUpMgr.LineUpType.Main)
            {
                IDictionary temp = BaseData.GetInst().GetMixData(lstSkill[i].resId);
                if (temp == null)
                {
                    continue;
                }
                int propId = int.Parse(temp["itemid"].ToString());
                IDictionary temp1 = BaseData.GetInst().GetPropData(propId);
                if (temp1 == null)
                {
                    continue;
                }
                int quality = int.Parse(temp1["quality"].ToString());
                if (quality != (int)lineType)
                {
                    continue;
                }
            }
            tempList.Add(lstSkill[i]);
        }
        page = 0;
        skillPageMgr = new BaseVoPageMgr<SkillVo>(tempList);
        AddSkillList();
    }
    public void AddSkillList()
    {

        // Appends the current page of skillPageMgr to the filter table. Nothing is added when no
        // filter window is open, no pager exists, or the page is null.
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (filterWnd != null)
        {
            UITable mTable = filterWnd.FilterTable();
            if (skillPageMgr == null)
            {
                return;
            }
            List<SkillVo> tempDataList = skillPageMgr.GetPage(page);
            if (tempDataList == null)
            {
                return;
            }
            // Items get their loop index as a name prefix. The previous-page button is named "00"
            // and the next-page button is named after the page's item count. Ordered by name,
            // these sit first and last while a page holds fewer than ten items.
            if (page > 0)
            {
                GameObject pageLab = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                pageLab.name = "00";
                UILabel lab = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pageLab);
                lab.text = "上一页";
                GameTools.EventClick(pageLab, null, gameObject, "OnPreSkillPageClick");
            }
            for (int i = 0; i < tempDataList.Count; i++)
            {
                SkillVo data = tempDataList[i];
                GameObject obj = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SkillItemChoose"));
                UIImageButton imgBtn = GameTools.GetComponent<UIImageButton>("SkillItemChoose_Btn_Hight", obj);
                obj.name = i.ToString() + obj.name;
                UIData thisData = obj.AddComponent<UIData>();
                thisData.Data = data;
                GameObject outGlowSM = GameTools.GetGameObject("SkillItemChoose_Btn_Hight", obj);
                UIData outGlowSMData = (UIData)outGlowSM.AddComponent("UIData");
                outGlowSMData.Data = data;
                GameTools.EventClick("SkillItemChoose_Btn_Hight", obj, gameObject, "OnFilterSkillItemClick");
                UICheckbox ckb = GameTools.GetComponent<UICheckbox>("SkillItemChoose_Ckb_Select", obj);
                ckb.optionCanBeNone = true;
                GameTools.SetSkillFilterItem(obj, data, mTable.transform);
                // The large-card grid child at the window's current index supplies the follower
                // for the duplicate check. An index of 0 or at or past childCount ends the method.
                int CurrentIndex = wnd.GetCurIndex();
                UIGrid lgGrid =wnd.GetCurLGGrid();
                if (CurrentIndex <= 0 || CurrentIndex >= lgGrid.transform.childCount)
                {
                    return;
                }
                Transform tempDataTransform = lgGrid.transform.GetChild(CurrentIndex);
                if (tempDataTransform == null)
                {
                    return;
                }
                UIData tempData = tempDataTransform.GetComponent<UIData>();
                if (tempData == null || tempData.Data == null)
                {
                    return;
                }
                FollowerVo fv = (FollowerVo)tempData.Data;

                // Skills are compared by the item id that mix data maps each resId to, not by
                // resId.
                int skillNum = int.Parse(BaseData.GetInst().GetMixData(data.resId)["itemid"].ToString());
                
                int skillIdx = -1;
                // With isReplace, skillIdx is the slot being replaced. Otherwise it is -1, which
                // equals none of 1, 2 and 3, so every gest slot takes part in the check.
                if (isReplace)
                {
                    skillIdx = iCurIndex;
                }
                else
                {
                    skillIdx = -1;
                }

                // An item is blocked when its item id equals the follower's own initiative skill
                // or a skill in gest slot 1, 2 or 3, leaving out the slot skillIdx names. For
                // example, replacing with skillIdx 2 lets a copy of the slot 2 skill through, but
                // a skill already in slot 1 is still blocked.
                if (int.Parse(BaseData.GetInst().GetMixData(int.Parse(BaseData.GetInst().GetMixData(fv.resId)["skillInitiative"].ToString()))["itemid"].ToString()) == skillNum
                    || (skillIdx != 1 && Manager<LineUpMgr>.GetIns().GetGest1(fv) != null && int.Parse(BaseData.GetInst().GetMixData(Manager<LineUpMgr>.GetIns().GetGest1(fv).resId)["itemid"].ToString()) == skillNum)
                    || (skillIdx != 2 && Manager<LineUpMgr>.GetIns().GetGest2(fv) != null && int.Parse(BaseData.GetInst().GetMixData(Manager<LineUpMgr>.GetIns().GetGest2(fv).resId)["itemid"].ToString()) == skillNum)
                    || (skillIdx != 3 && Manager<LineUpMgr>.GetIns().GetGest3(fv) != null && int.Parse(BaseData.GetInst().GetMixData(Manager<LineUpMgr>.GetIns().GetGest3(fv).resId)["itemid"].ToString()) == skillNum))
                {

                    // A blocked item gets the "Adventure_88" sprite and loses its checkbox, so it
                    // cannot be selected. A click on it runs the no-argument OnSkillCheckBox,
                    // which shows a tip.
                    GameTools.SetImgBtn(imgBtn, "BXJG_AtlasAdventure", "Adventure_88", "Adventure_88", "Adventure_88", "Adventure_88", true);
                    GameObject.Destroy(ckb);
                    GameTools.EventClick("SkillItemChoose_Ckb_Select", obj, gameObject, "OnSkillCheckBox");
                }
                else
                {
                    // A selectable item reports state changes to OnSkillCheckBox(bool), which
                    // records the ticked box.
                    ckb.onStateChange = OnSkillCheckBox;
                }

            }
            // The next button appears on every page except the last. With 3 pages, pages 0 and 1
            // get it and page 2 does not.
            if (page < skillPageMgr.GetPageCount() - 1)
            {
                GameObject pageLab = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                pageLab.name = tempDataList.Count.ToString();
                UILabel lab = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pageLab);
                lab.text = "下一页";
                GameTools.EventClick(pageLab, null, gameObject, "OnNextSkillPageClick");
            }
            GameTools.AddUITableEmpty(mTable.transform.parent.GetComponent<UIPanel>(), mTable, 593, 141);
            mTable.Reposition();
        }
    }

    private void OnPreSkillPageClick()
    {
        // The previous button exists only when page > 0, so page stays at 0 or above. PrePage runs
        // on the filter window before the list is rebuilt.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            page--;
            wnd.PrePage();
            AddSkillList();
        }
    }

    private void OnNextSkillPageClick()
    {
        // The next button exists only before the last page, so page stays below GetPageCount().
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            page++;
            wnd.NextPage();
            AddSkillList();
        }
    }

    private void OnFilterSkillItemClick()
    {
        // The highlight button carries its own UIData with the SkillVo, added in AddSkillList, so
        // the touched object can be read directly. The info window offers close only.
        GameObject go = UICamera.currentTouch.current;
        UIData data = go.GetComponent<UIData>();
        if (data != null)
        {
            SkillVo skill = (SkillVo)data.Data;
            SkillInfoWnd wnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (wnd == null)
            {
                return;
            }
            wnd.ShowInfo(skill.instId, skill.resId, -1, SkillInfoWnd.BtnShowType.CloseOnly);
        }
    }

    private void OnSkillCheckBox()
    {
        // Bound to blocked skill items. Any previously ticked checkbox is unticked and forgotten
        // before the tip shows.
        if (chooseCkb != null)
        {
            chooseCkb.isChecked = false;
            chooseCkb = null;
        }
        GameTools.ShowTips(201095);
    }

    private void OnSkillCheckBox(bool isEnable)
    {
        // Only ticks are recorded; since optionCanBeNone is set on every box, an untick reaches
        // here as false and is ignored.
        if (!isEnable)
        {
            return;
        }
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        UICheckbox ckb = go.GetComponent<UICheckbox>();
        chooseCkb = ckb;
    }

    private void OnFilterOkBtnClick_Skill()
    {
        // Only the first selected item is used. The request is sent only when the card in
        // objCurInfor holds a FollowerVo.
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        List<Transform> lstSelect = filterWnd.GetSelectItemList();
        if (lstSelect.Count > 0)
        {
            selectVo = lstSelect[0].GetComponent<UIData>().Data;
            UIData uiData = objCurInfor.GetComponent<UIData>();
            if (uiData.Data.GetType().Equals(typeof(FollowerVo)))
            {
                wnd.SetCurOperation(LineUpWnd.OptType.ChangeSkill);
                // The change request carries the follower's instance id, the skill's instance id
                // and slot iCurIndex as unsigned ints. OnChangeSkill later reads the same
                // selectVo, objCurInfor and iCurIndex.
                SessionMgr.Instance().SendFollowerChangeSkill((uint)((FollowerVo)uiData.Data).instId, (uint)((SkillVo)selectVo).instId, (uint)iCurIndex);
            }
        }
        // The filter window closes and the brief player info toggles even when nothing was
        // selected.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_PLAYERINFO_BRIEF);
    }

    private void OnFilterOrderBtnClick_Skill()
    {
        // Each click flips the order and re-sorts lstSkill.
        bIsAscending = !bIsAscending;
        ResettFilterOrder_Skill(lstSkill);
    }

    private void ResettFilterOrder_Skill(List<SkillVo> list)
    {
        // The table is cleared, the list is re-sorted up or down through SkillMgr, and paging
        // restarts at page 0.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        wnd.SetOrder(bIsAscending);
        List<SkillVo> temp = new List<SkillVo>();
        if (bIsAscending)
        {
            wnd.ClearFilterList();
            temp = Manager<SkillMgr>.GetIns().UpList(list);
        }
        else
        {
            wnd.ClearFilterList();
            temp = Manager<SkillMgr>.GetIns().DownList(list);
        }
        page = 0;
        skillPageMgr = new BaseVoPageMgr<SkillVo>(temp);
        AddSkillList();
    }

    /// <summary>
    /// 弟子装备
    /// </summary>
    public void OnEquipmentSMImgClick()
    {
        // Resets any pending operation. The card is four levels above the touched slot; the walk
        // starts at the touched transform itself.
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        Transform thisTransform = go.transform;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        thisTransform = thisTransform.parent;
        if (thisTransform == null)
        {
            return;
        }
        objCurInfor = thisTransform.gameObject;
        if (objCurInfor == null)
        {
            return;
        }
        // The slot name's last digit minus one becomes iCurIndex, which SelectEquip maps to an
        // equipment type and the change request sends as the position.
        iCurIndex = int.Parse(go.name.Substring(go.name.Length - 1, 1)) - 1;


        UIData otherData = objCurInfor.GetComponent<UIData>();
        if (otherData == null || otherData.Data == null)
        {
            return;
        }
        if (!otherData.Data.GetType().Equals(typeof(FollowerVo)))
        {
            return;
        }

        // An empty slot opens the equipment filter; a filled one shows the piece with upgrade,
        // change and close buttons.
        UIData data = go.GetComponent<UIData>();
        if (data.Data == null)
        {
            SelectEquip();
        }
        else
        {
            EquipInfoWnd wnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
            if (wnd == null)
            {
                return;
            }
            wnd.ShowInfo((EquipVo)data.Data, -1, EquipInfoWnd.BtnShowType.UpGrade_Change_Close);
        }
    }

    public void SelectEquip()
    {
        // Public entry that opens the equipment filter for the slot in iCurIndex.
        bIsAscending = false;
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.ChooseEquip);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Equip");
        filterWnd.SetDes("请选择装备。");
        List<EquipVo> tempList = new List<EquipVo>();
        // iCurIndex 0 to 3 picks weapon, armor, girdle or accessory. Any other value leaves
        // lstEquip as it was.
        if (iCurIndex == 0)
        {
            lstEquip = Manager<EquipMgr>.GetIns().GetList((int)EquipMgr.EquipType.Weapon, true);
        }
        else if (iCurIndex == 1)
        {
            lstEquip = Manager<EquipMgr>.GetIns().GetList((int)EquipMgr.EquipType.Armor, true);
        }
        else if (iCurIndex == 2)
        {
            lstEquip = Manager<EquipMgr>.GetIns().GetList((int)EquipMgr.EquipType.Girdle, true);
        }
        else if (iCurIndex == 3)
        {
            lstEquip = Manager<EquipMgr>.GetIns().GetList((int)EquipMgr.EquipType.Accessory, true);
        }
        for (int i = 0; i < lstEquip.Count; i++)
        {
            // On an assist lineup, a piece is kept only when its own prop-data quality equals the
            // lineup's enum value; a missing row skips it.
            LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
            if (lineType != LineUpMgr.LineUpType.Main)
            {
                IDictionary temp = BaseData.GetInst().GetPropData(lstEquip[i].resId);
                if (temp == null)
                {
                    continue;
                }
                int quality = int.Parse(temp["quality"].ToString());
                if (quality != (int)lineType)
                {
                    continue;
                }
            }
            tempList.Add(lstEquip[i]);
        }
        page = 0;
        equipPageMgr = new BaseVoPageMgr<EquipVo>(tempList);
        AddEquipList();
    }

    public void AddEquipList()
    {

        // Builds the equipment page the same way AddSkillList builds skills, except that items are
        // limited by the follower's level instead of by duplicate skills.
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (filterWnd != null)
        {
            UITable mTable = filterWnd.FilterTable();
            if (equipPageMgr == null)
            {
                return;
            }
            List<EquipVo> tempDataList = equipPageMgr.GetPage(page);
            if (tempDataList == null)
            {
                return;
            }
            if (page > 0)
            {
                GameObject pageLab = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                pageLab.name = "00";
                UILabel lab = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pageLab);
                lab.text = "上一页";
                GameTools.EventClick(pageLab, null, gameObject, "OnPreEquipPageClick");
            }
            for (int i = 0; i < tempDataList.Count; i++)
            {
                EquipVo data = tempDataList[i];
                GameObject obj = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("EquipItemChoose"));
                obj.name = i.ToString() + obj.name;
                UIData thisData = obj.AddComponent<UIData>();
                thisData.Data = data;
                GameObject outGlowSM = GameTools.GetGameObject("EquipItemChoose_Btn_Hight", obj);
                UIData outGlowSMData = (UIData)outGlowSM.AddComponent("UIData");
                outGlowSMData.Data = data;
                GameTools.EventClick("EquipItemChoose_Btn_Hight", obj, gameObject, "OnFilterEquipItemClick");
                UICheckbox ckb = GameTools.GetComponent<UICheckbox>("EquipItemChoose_Ckb_Select", obj);
                UIImageButton imgBtn = GameTools.GetComponent<UIImageButton>("EquipItemChoose_Btn_Hight", obj);
                ckb.optionCanBeNone = true;
                GameTools.SetEquipFilterItem(obj, data, mTable.transform);

                // Here the card name's first digit is used as the grid child index without
                // subtracting one. A card starting with "2" reads child 2, and 0 or anything at or
                // past childCount ends the method.
                int temp = int.Parse(((GameObject)objCurInfor).name.Substring(0, 1));
                UIGrid lgGrid = wnd.GetCurLGGrid();
                if (temp <= 0 || temp >= lgGrid.transform.childCount)
                {
                    return;
                }
                Transform tempDataTransform = lgGrid.transform.GetChild(temp);
                if (tempDataTransform == null)
                {
                    return;
                }
                UIData tempData = tempDataTransform.GetComponent<UIData>();
                if (tempData == null || tempData.Data == null)
                {
                    return;
                }
                FollowerVo fv = (FollowerVo)tempData.Data;

                // A piece whose prop-data "uLevel" is above the follower's level cannot be chosen.
                // A level 20 follower cannot pick a piece with uLevel 25.
                int level = int.Parse(BaseData.GetInst().GetPropData(data.resId)["uLevel"].ToString());
                if (fv.lv < level)
                {
                    GameObject.Destroy(ckb);
                    GameTools.EventClick("EquipItemChoose_Ckb_Select", obj, gameObject, "OnEquipCheckBox");
                    GameTools.SetImgBtn(imgBtn, "BXJG_AtlasAdventure", "Adventure_88", "Adventure_88", "Adventure_88", "Adventure_88", true);
                    // MakePixelPerfect resizes the sprite to the new image's native size after the
                    // swap.
                    imgBtn.GetComponentInChildren<UISprite>().MakePixelPerfect();
                }
                else
                {
                    ckb.onStateChange = OnEquipCheckBox;
                }
            }
            // Same next-page rule and naming as in AddSkillList.
            if (page < equipPageMgr.GetPageCount() - 1)
            {
                GameObject pageLab = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                pageLab.name = tempDataList.Count.ToString();
                UILabel lab = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pageLab);
                lab.text = "下一页";
                GameTools.EventClick(pageLab, null, gameObject, "OnNextEquipPageClick");
            }
            GameTools.AddUITableEmpty(mTable.transform.parent.GetComponent<UIPanel>(), mTable, 593, 141);
            mTable.Reposition();
        }
    }

    private void OnPreEquipPageClick()
    {
        // Same paging as the skill list, for equipment.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            page--;
            wnd.PrePage();
            AddEquipList();
        }
    }

    private void OnNextEquipPageClick()
    {
        // Moves to the next equipment page; the button exists only before the last page.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            page++;
            wnd.NextPage();
            AddEquipList();
        }
    }

    private void OnFilterEquipItemClick()
    {
        // The highlight button's own UIData holds the EquipVo, so the info window opens with close
        // only.
        GameObject go = UICamera.currentTouch.current;
        UIData data = go.GetComponent<UIData>();
        if (data != null)
        {
            EquipVo e = (EquipVo)data.Data;
            EquipInfoWnd wnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
            if (wnd == null)
            {
                return;
            }
            wnd.ShowInfo(e, -1, EquipInfoWnd.BtnShowType.CloseOnly);
        }
    }

    private void OnEquipCheckBox()
    {
        // Bound to items blocked by level. The item root, the checkbox's parent, holds the
        // EquipVo, and the tip shows its "uLevel" as the required level.
        if (chooseCkb != null)
        {
            chooseCkb.isChecked = false;
            chooseCkb = null;
        }
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        UIData data = go.transform.parent.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        EquipVo equip = (EquipVo)data.Data;
        int minlv = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["uLevel"].ToString());
        GameTools.ShowTips(201236, minlv.ToString());
    }
    private void OnEquipCheckBox(bool isEnable)
    {
        // Records the ticked checkbox, as OnSkillCheckBox(bool) does for skills.
        if (!isEnable)
        {
            return;
        }
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        UICheckbox ckb = go.GetComponent<UICheckbox>();
        chooseCkb = ckb;
    }

    private void OnFilterOkBtnClick_Equip()
    {
        // Mirrors OnFilterOkBtnClick_Skill: the first selection goes into selectVo and, if the
        // card holds a follower, a change request carries slot iCurIndex for OnChangeEquip to
        // apply.
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        List<Transform> lstSelect = filterWnd.GetSelectItemList();
        if (lstSelect.Count > 0)
        {
            selectVo = lstSelect[0].GetComponent<UIData>().Data;
            UIData uiData = objCurInfor.GetComponent<UIData>();
            if (uiData.Data.GetType().Equals(typeof(FollowerVo)))
            {
                wnd.SetCurOperation(LineUpWnd.OptType.ChangeEquip);
                SessionMgr.Instance().SendFollowerChangeEquip((uint)((FollowerVo)uiData.Data).instId, (uint)((EquipVo)selectVo).instId, (uint)iCurIndex);
            }
        }
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_PLAYERINFO_BRIEF);
    }

    private void OnFilterOrderBtnClick_Equip()
    {
        // Flips the order and re-sorts lstEquip for the current filter.
        bIsAscending = !bIsAscending;
        ResettFilterOrder_Equip(lstEquip);
    }

    private void ResettFilterOrder_Equip(List<EquipVo> lst)
    {
        // Clears the table, re-sorts through EquipMgr, and rebuilds from page 0.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        wnd.SetOrder(bIsAscending);
        List<EquipVo> temp = new List<EquipVo>();
        if (bIsAscending)
        {
            wnd.ClearFilterList();
            temp = Manager<EquipMgr>.GetIns().UpList(lst);
        }
        else
        {
            wnd.ClearFilterList();
            temp = Manager<EquipMgr>.GetIns().DownList(lst);
        }
        page = 0;
        equipPageMgr = new BaseVoPageMgr<EquipVo>(temp);
        AddEquipList();


    }

    private void OnLineUpBtnClick()
    {
        // Resets any pending operation and scrolls the large-card list back to index 0.
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        wnd.ScrollLGItemList(0);
    }

    /// <summary>
    /// 底部弟子小图
    /// </summary>
    public void OnDiscipleItemSMFrameClick()
    {
        // Resets any pending operation, then scrolls the large-card list to the position in the
        // small frame's first character. A frame named "3..." scrolls to 3.
        canOp = true;
        wnd.CancelLineUpOpt();
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        wnd.SetAllTabBtnState(true);
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        string tempName = go.name;
        int index = int.Parse(tempName.Substring(0, 1));
        wnd.ScrollLGItemList(index);
    }

    private void OnFollInLineUpClick()
    {
        // objCurInfor becomes the touched object itself. Its last digit minus one gives iCurIndex,
        // so a name ending in "1" gives slot 0.
        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }
        UIData data = go.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        objCurInfor = go;
        iCurIndex = int.Parse(((GameObject)objCurInfor).name.Substring(((GameObject)objCurInfor).name.Length - 1, 1)) - 1;
        // A follower is handed to the window's click handling, "empty" opens the follower filter,
        // and "lock" does nothing.
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            wnd.ClickLineUpFoll(iCurIndex);
        }
        else if (data.Data.Equals("empty"))
        {
            bIsAscending = false;
            FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
            if (filterWnd == null)
            {
                return;
            }
            filterWnd.SetTitle(FilterWnd.TitleType.ChooseLineUpFoll);
            filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
            lstFoll = Manager<FollowerMgr>.GetIns().GetNoLineUpList(true);
            List<FollowerVo> tempList = new List<FollowerVo>();
            for (int i = 0; i < lstFoll.Count; i++)
            {
                if (lstFoll[i].lineUp)
                {
                    continue;
                }
                LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
                if (lineType != LineUpMgr.LineUpType.Main)
                {
                    IDictionary temp = BaseData.GetInst().GetPropData(lstFoll[i].resId);
                    if (temp == null)
                    {
                        continue;
                    }
                    int quality = int.Parse(temp["quality"].ToString());
                    if (quality != (int)lineType)
                    {
                        continue;
                    }
                }
                tempList.Add(lstFoll[i]);
            }
            page = 0;
            follPageMgr = new BaseVoPageMgr<FollowerVo>(tempList);
            AddFollList();
        }
        else if (data.Data.Equals("lock"))
        {
        }
    }

    /// <summary>
    /// 选择替换的弟子列表
    /// </summary>
    private void AddFollList()
    {
        // wnd here is the FilterWnd local, not the lineup window.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            UITable mTable = wnd.FilterTable();
            if (follPageMgr == null)
            {
                return;
            }
            List<FollowerVo> tempDataList = follPageMgr.GetPage(page);
            if (tempDataList == null)
            {
                return;
            }
            if (page > 0)
            {
                GameObject pageLab = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                pageLab.name = "00";
                UILabel lab = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pageLab);
                lab.text = "上一页";
                GameTools.EventClick(pageLab, null, gameObject, "OnPreFollPageClick");
            }
            for (int i = 0; i < tempDataList.Count; i++)
            {
                // The lineUp flag is checked again while drawing, so a follower placed after the
                // pager was built is left off the page.
                if (tempDataList[i].lineUp)
                {
                    continue;
                }
                GameObject obj = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("DiscipleFilterItem"));
                UIData thisData = (UIData)obj.AddComponent("UIData");
                thisData.Data = tempDataList[i];
                GameObject outGlowSM = GameTools.GetGameObject("DiscipleFilterItem_Btn_FollHight", obj);
                UIData outGlowSMData = (UIData)outGlowSM.AddComponent("UIData");
                outGlowSMData.Data = tempDataList[i];
                GameTools.EventClick("DiscipleFilterItem_Btn_FollHight", obj, gameObject, "OnFilterFollItemClick");
                UICheckbox ckb = GameTools.GetComponent<UICheckbox>("DiscipleFilterItem_Ckb_Select", obj);
                ckb.optionCanBeNone = true;
                GameTools.SetFollFilterItem(obj, tempDataList[i], mTable.transform,false);
            }
            if (page < follPageMgr.GetPageCount() - 1)
            {
                GameObject pageLab = NGUITools.AddChild(mTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
                pageLab.name = tempDataList.Count.ToString();
                UILabel lab = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", pageLab);
                lab.text = "下一页";
                GameTools.EventClick(pageLab, null, gameObject, "OnNextFollPageClick");
            }
            mTable.Reposition();
        }
    }

    private void OnPreFollPageClick()
    {
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            page--;
            wnd.PrePage();
            AddFollList();
        }
    }

    private void OnNextFollPageClick()
    {
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (wnd != null)
        {
            page++;
            wnd.NextPage();
            AddFollList();
        }
    }

    private void OnFilterFollItemClick()
    {
        // Opens the follower's info with close only. The highlight button's UIData was added in
        // AddFollList.
        GameObject go = UICamera.currentTouch.current;
        UIData data = go.GetComponent<UIData>();
        if (data != null)
        {
            FollowerVo fv = (FollowerVo)data.Data;
            FollowerInfoWnd wnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd == null)
            {
                return;
            }
            wnd.ShowInfo(fv.resId, true, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
        }
    }

    public void OnFilterOkBtnClick_Foll()
    {
        // Public so that the filter window can call it by name. Only the first selection is used,
        // and the target is slot iCurIndex on the visible lineup.
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        List<Transform> lstSelect = filterWnd.GetSelectItemList();
        if (lstSelect.Count > 0)
        {
            GameObject selectGo = wnd.GetFollInLineUp(iCurIndex, LineUpMgr.LineUpType.None);
            UIData selectData = selectGo.GetComponent<UIData>();
            selectVo = lstSelect[0].GetComponent<UIData>().Data;
            if (!selectData.Data.GetType().Equals(typeof(FollowerVo)))
            {
                // The target slot holds no follower, so the new follower goes as srcid with 0 as
                // targetid and is simply placed.
                SessionMgr.Instance().SendFollowerReplace((uint)((FollowerVo)selectVo).instId, 0, (uint)wnd.GetCurLineUpType(), (uint)iCurIndex);
            }
            else
            {
                // 是否能够完全替换
                if (CanReplaceAllEquip(((FollowerVo)selectData.Data), ((FollowerVo)selectVo)))
                {
                    // Here the current occupant's id goes first and the incoming follower's id
                    // second, the reverse of the empty-slot request above.
                    SessionMgr.Instance().SendFollowerReplace((uint)((FollowerVo)selectData.Data).instId, (uint)((FollowerVo)selectVo).instId, (uint)wnd.GetCurLineUpType(), (uint)iCurIndex);
                }
                else
                {
                    // When the occupant's gear or skills cannot all pass to the newcomer, the
                    // request waits for OnRePlaceFollOKBtnClick, and the lock is released here.
                    DialogWnd noticeWnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
                    if (noticeWnd == null)
                    {
                        return;
                    }
                    noticeWnd.SetTxt(BaseData.GetInst().GetTips(201148));
                    noticeWnd.SetOKBtnClickDelegate(gameObject, "OnRePlaceFollOKBtnClick");
                    canOp = true;
                }
            }
        }
        else
        {
            canOp = true;
        }
        // The filter window closes in every case, except the one where the dialog cannot be opened
        // and the method returns first.
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_PLAYERINFO_BRIEF);
    }

    private void OnRePlaceFollOKBtnClick()
    {
        // Confirms the replace after the dialog. The slot is read again and must still hold a
        // follower; selectVo still holds the choice from OnFilterOkBtnClick_Foll.
        GameObject go = wnd.GetFollInLineUp(iCurIndex, LineUpMgr.LineUpType.None);
        if (go == null)
        {
            return;
        }
        UIData data = go.GetComponent<UIData>();
        if (data == null || data.Data == null)
        {
            return;
        }
        if (!data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            return;
        }
        SessionMgr.Instance().SendFollowerReplace((uint)((FollowerVo)data.Data).instId, (uint)((FollowerVo)selectVo).instId, (uint)wnd.GetCurLineUpType(), (uint)iCurIndex);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
    }

    private void OnFilterOrderBtnClick_Foll()
    {
        // Flips the order and re-sorts lstFoll.
        bIsAscending = !bIsAscending;
        ResettFilterOrder_Foll(lstFoll);
    }

    private void ResettFilterOrder_Foll(List<FollowerVo> lst)
    {
        // Re-sorts through FollowerMgr, stores the result back into lstFoll, and restarts paging
        // at 0.
        FilterWnd wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        wnd.SetOrder(bIsAscending);
        if (bIsAscending)
        {
            wnd.ClearFilterList();
            lstFoll = Manager<FollowerMgr>.GetIns().UpList(lst);
        }
        else
        {
            wnd.ClearFilterList();
            lstFoll = Manager<FollowerMgr>.GetIns().DownList(lst);
        }
        // 删除已经在阵容中的弟子
        List<FollowerVo> tempList = new List<FollowerVo>();
        for (int i = 0; i < lstFoll.Count; i++)
        {
            if (lstFoll[i].lineUp)
            {
                continue;
            }
            tempList.Add(lstFoll[i]);
        }
        page = 0;
        follPageMgr = new BaseVoPageMgr<FollowerVo>(tempList);
        AddFollList();
    }

    /// <summary>
    /// 替换弟子
    /// </summary>
    private void OnReplaceBtnClick()
    {
        // Ignored while another operation holds the lock. Otherwise it takes the lock and marks
        // the operation Replace.
        if (!canOp)
        {
            return;
        }
        canOp = false;
        wnd.SetCurOperation(LineUpWnd.OptType.Replace);
        GameObject go = UICamera.currentTouch.current;

        // The card sits two levels above the replace button, and its last digit minus one is the
        // slot.
        objCurInfor = go.transform.parent.parent.gameObject;
        iCurIndex = int.Parse(((GameObject)objCurInfor).name.Substring(((GameObject)objCurInfor).name.Length - 1, 1)) - 1;
        wnd.CancelLineUpOpt(false);
        bIsAscending = false;
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.ChooseLineUpFoll);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
        lstFoll = Manager<FollowerMgr>.GetIns().GetNoLineUpList(true);
        List<FollowerVo> tempList = new List<FollowerVo>();
        for (int i = 0; i < lstFoll.Count; i++)
        {
            if (lstFoll[i].lineUp)
            {
                continue;
            }
            LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
            if (lineType != LineUpMgr.LineUpType.Main)
            {
                IDictionary temp = BaseData.GetInst().GetPropData(lstFoll[i].resId);
                if (temp == null)
                {
                    continue;
                }
                int quality = int.Parse(temp["quality"].ToString());
                if (quality != (int)lineType)
                {
                    continue;
                }
            }
            tempList.Add(lstFoll[i]);
        }
        page = 0;
        follPageMgr = new BaseVoPageMgr<FollowerVo>(tempList);
        AddFollList();
    }

    /// <summary>
    /// 选择替换的弟子列表
    /// </summary>
    public void SelectFoll()
    {
        // Public entry that opens the follower filter for the slot already in iCurIndex, with the
        // same quality rule as the other follower lists.
        bIsAscending = false;
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
        if (filterWnd == null)
        {
            return;
        }
        filterWnd.SetTitle(FilterWnd.TitleType.ChooseLineUpFoll);
        filterWnd.SetOKBtnClickDelegate(gameObject, "OnFilterOkBtnClick_Foll");
        lstFoll = Manager<FollowerMgr>.GetIns().GetNoLineUpList(true);
        List<FollowerVo> tempList = new List<FollowerVo>();
        for (int i = 0; i < lstFoll.Count; i++)
        {
            if (lstFoll[i].lineUp)
            {
                continue;
            }
            LineUpMgr.LineUpType lineType = wnd.GetCurLineUpType();
            if (lineType != LineUpMgr.LineUpType.Main)
            {
                IDictionary temp = BaseData.GetInst().GetPropData(lstFoll[i].resId);
                if (temp == null)
                {
                    continue;
                }
                int quality = int.Parse(temp["quality"].ToString());
                if (quality != (int)lineType)
                {
                    continue;
                }
            }
            tempList.Add(lstFoll[i]);
        }
        page = 0;
        follPageMgr = new BaseVoPageMgr<FollowerVo>(tempList);
        AddFollList();
    }

    /// <summary>
    /// 交换位置
    /// </summary>
    private void OnTransPositionBtnClick()
    {
        // Outside a move, the lock must be free. During a move, the target lineup must be the
        // visible one.
        if (wnd.GetCurOperation() != LineUpWnd.OptType.Move)
        {
            if (!canOp)
            {
                return;
            }
        }
        else
        {
            if (wnd.GetCurLineUpType() != moveLineUp)
            {
                return;
            }
        }
        int moveQuality = 0;
        object moveVo = null;
        // Outside a move, the source is whatever objCurInfor holds (a follower or "empty", but not
        // "lock"), and the operation becomes Trans. During a move, the source is moveFollVo with
        // its quality.
        if (wnd.GetCurOperation() != LineUpWnd.OptType.Move)
        {
            if (objCurInfor == null)
            {
                return;
            }
            UIData thisData = objCurInfor.GetComponent<UIData>();
            if (thisData == null)
            {
                return;
            }
            if (thisData.Data == null)
            {
                return;
            }
            if (thisData.Data.Equals("lock"))
            {
                return;
            }
            moveVo = thisData.Data;
            wnd.SetCurOperation(LineUpWnd.OptType.Trans);
        }
        else
        {
            IDictionary temp = BaseData.GetInst().GetPropData(moveFollVo.resId);
            moveQuality = int.Parse(temp["quality"].ToString());
            moveVo = moveFollVo;
        }
        canOp = false;
        GameObject go = UICamera.currentTouch.current;

        // The destination card sits two levels above the touched button; its last digit minus one
        // is indexChoose.
        objCurInfor = go.transform.parent.parent.gameObject;
        indexChoose = int.Parse(((GameObject)objCurInfor).name.Substring(((GameObject)objCurInfor).name.Length - 1, 1)) - 1;
        wnd.CancelLineUpOpt(false);

        object chooseVo = wnd.GetFollInLineUp(indexChoose, LineUpMgr.LineUpType.None).GetComponent<UIData>().Data;
        // An id stays 0 when its side is not a follower, so moving onto an empty slot sends 0 as
        // chooseId.
        uint moveId = 0;
        uint chooseId = 0;

        if (moveVo.GetType().Equals(typeof(FollowerVo)))
        {
            moveId = (uint)((FollowerVo)moveVo).instId;
        }
        if (chooseVo.GetType().Equals(typeof(FollowerVo)))
        {
            FollowerVo fv = (FollowerVo)chooseVo;
            IDictionary temp = BaseData.GetInst().GetPropData(fv.resId);
            int chooseQuality = int.Parse(temp["quality"].ToString());
            // When a move lands on Main, an occupant of a different quality blocks it. A Blue
            // follower cannot take a Main slot held by a Purple one.
            if (wnd.GetCurOperation() == LineUpWnd.OptType.Move && wnd.GetCurLineUpType() == LineUpMgr.LineUpType.Main && moveQuality != chooseQuality)
            {
                GameTools.ShowTips(201124);
                return;
            }


            chooseId = (uint)((FollowerVo)chooseVo).instId;
        }
        // When a move lands on an assist lineup, every equipped skill and piece must match that
        // lineup's quality. Otherwise a dialog asks first, and its close and exit buttons cancel
        // the whole move.
        if (wnd.GetCurOperation() == LineUpWnd.OptType.Move && wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main)
        {
            if (CanMoveAllEquip((FollowerVo)moveFollVo, (int)wnd.GetCurLineUpType()))
            {

            }
            else
            {
                DialogWnd dlg = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
                if (dlg == null)
                {
                    return;
                }
                dlg.SetTxt(BaseData.GetInst().GetTips(201087));
                dlg.SetOKBtnClickDelegate(gameObject, "OnMoveFollOKBtnClick");
                dlg.SetCloseBtnClickDelegate(gameObject, "OnMoveFollCloseBtnClick");
                dlg.SetExitBtnClickDelegate(gameObject, "OnMoveFollCloseBtnClick");
                return;
            }
        }

        wnd.CancelLineUpOpt(false);
        // The exchange request carries the source id, the destination id, the visible lineup and
        // indexChoose. OnExchange applies the result.
        SessionMgr.Instance().SendFollowerExchange(moveId, chooseId, (uint)wnd.GetCurLineUpType(), (uint)indexChoose);
    }

    private void OnMoveFollCloseBtnClick()
    {
        // Cancels the whole move, not just the dialog.
        wnd.SetAllTabBtnState(true);
        wnd.CancelLineUpOpt();
        canOp = true;
        wnd.SetCurOperation(LineUpWnd.OptType.None);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
    }

    private void OnMoveFollOKBtnClick()
    {
        // Resends the move after confirmation. The destination id is read again from slot
        // indexChoose, and moveFollVo is the source.
        wnd.CancelLineUpOpt(false);
        uint chooseId = 0;
        object chooseVo = wnd.GetFollInLineUp(indexChoose, LineUpMgr.LineUpType.None).GetComponent<UIData>().Data;
        if (chooseVo.GetType().Equals(typeof(FollowerVo)))
        {
            FollowerVo fv = (FollowerVo)chooseVo;
            chooseId = (uint)((FollowerVo)chooseVo).instId;
        }
        SessionMgr.Instance().SendFollowerExchange((uint)moveFollVo.instId, chooseId, (uint)wnd.GetCurLineUpType(), (uint)indexChoose);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
    }

    private void OnUnloadBtnClick()
    {
        // Ignored while another operation holds the lock.
        if (!canOp)
        {
            return;
        }
        // Unloading on Main is refused while the list from GetLineUpListVo(0) has one entry or
        // none.
        if (wnd.GetCurLineUpType() == LineUpMgr.LineUpType.Main && Manager<LineUpMgr>.GetIns().GetLineUpListVo(0).Count() <= 1)
        {
            GameTools.ShowTips(201244);
            canOp = true;
            return;
        }
        canOp = false;
        GameObject go = UICamera.currentTouch.current;
        // The card sits two levels above the button; its last digit minus one is the position.
        GameObject orign = go.transform.parent.parent.gameObject;
        int orignIndex = int.Parse(orign.name.Substring(orign.name.Length - 1, 1)) - 1;
        wnd.CancelLineUpOpt(false);
        object unLoadFoll = wnd.GetFollInLineUp(orignIndex, LineUpMgr.LineUpType.None).GetComponent<UIData>().Data;
        uint id = 0;
        if (unLoadFoll.GetType().Equals(typeof(FollowerVo)))
        {
            id = (uint)((FollowerVo)(unLoadFoll)).instId;
            // The drop request goes out before the operation is marked UnLoad. OnUnloadFoll resets
            // it to None.
            SessionMgr.Instance().SendDropFollower(id);
            wnd.SetCurOperation(LineUpWnd.OptType.UnLoad);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 移动位置
    /// </summary>
    private void OnMoveBtnClick()
    {
        // Starting a move while one is pending shows a tip and then continues, so the new follower
        // replaces moveFollVo.
        if (wnd.GetCurOperation() == LineUpWnd.OptType.Move)
        {
            GameTools.ShowTips(201121);
        }
        else if (!canOp)
        {
            return;
        }


        GameObject orign = UICamera.currentTouch.current;
        if (orign == null)
        {
            return;
        }
        // The card with UIData sits three levels above the move button and must hold a follower.
        Transform oriTransform = orign.transform.parent;
        if (oriTransform == null)
        {
            return;
        }
        oriTransform = oriTransform.parent;
        if (oriTransform == null)
        {
            return;
        }
        oriTransform = oriTransform.parent;
        if (oriTransform == null)
        {
            return;
        }
        UIData oriData = oriTransform.GetComponent<UIData>();
        if (oriData == null)
        {
            return;
        }
        if (oriData.Data == null)
        {
            return;
        }
        if (!oriData.Data.GetType().Equals(typeof(FollowerVo)))
        {
            return;
        }

        canOp = false;
        // From Main, the move is refused when the Main list has one entry or none, or when the
        // follower's quality equals LineUpType.Chas. Otherwise the target is the lineup numbered
        // by its quality.
        if (wnd.GetCurLineUpType() == LineUpMgr.LineUpType.Main)
        {
            if (Manager<LineUpMgr>.GetIns().GetLineUpListVo(0).Count() <= 1)
            {
                GameTools.ShowTips(201088);
                canOp = true;
                return;
            }
            moveFollVo = (FollowerVo)oriData.Data;
            IDictionary temp = BaseData.GetInst().GetPropData(moveFollVo.resId);
            if(temp == null)
            {
                return;
            }
            int thisQuality = int.Parse(temp["quality"].ToString());
            if (thisQuality == (int)LineUpMgr.LineUpType.Chas)
            {
                GameTools.ShowTips(201088);
                canOp = true;
                return;
            }
            moveLineUp = (LineUpMgr.LineUpType)thisQuality;
        }
        else
        {
            // From an assist lineup, the target is always Main.
            moveFollVo = (FollowerVo)oriData.Data;
            moveLineUp = LineUpMgr.LineUpType.Main;
        }
        preMove = wnd.GetCurLineUpType();

        string tempName = orign.name;
        // The button's last digit minus one marks the source slot; a name ending in "2" marks slot
        // 1.
        int index = int.Parse(tempName.Substring(tempName.Length - 1, 1)) - 1;

        wnd.SetMoveClick(index);
        // Only the tabs of the current and target lineups are enabled until the move ends or is
        // cancelled.
        wnd.SetSpecialTabBtnState(wnd.GetCurLineUpType(), moveLineUp);
        wnd.SetCurOperation(LineUpWnd.OptType.Move);
    }

    // 判断是否能完全交换装备
    public bool CanReplaceAllEquip(FollowerVo f1, FollowerVo f2)
    {
        // A null follower counts as replaceable. The replace fails if any of f1's four pieces has
        // a "uLevel" above f2's level, e.g. a uLevel 30 weapon against a level 25 newcomer, or if
        // f1's gest slots hold f2's own innate skill.
        if (f1 == null || f2 == null)
        {
            return true;
        }
        // 武器 衣服 饰品 腰带
        EquipVo w = Manager<LineUpMgr>.GetIns().GetWeapon(f1);
        EquipVo a = Manager<LineUpMgr>.GetIns().GetArmour(f1);
        EquipVo b = Manager<LineUpMgr>.GetIns().GetAccessory(f1);
        EquipVo c = Manager<LineUpMgr>.GetIns().GetGirdle(f1);
        if ((w != null && int.Parse(BaseData.GetInst().GetPropData(w.resId)["uLevel"].ToString()) > f2.lv)
            || (a != null && int.Parse(BaseData.GetInst().GetPropData(a.resId)["uLevel"].ToString()) > f2.lv)
            || (b != null && int.Parse(BaseData.GetInst().GetPropData(b.resId)["uLevel"].ToString()) > f2.lv)
            || (c != null && int.Parse(BaseData.GetInst().GetPropData(c.resId)["uLevel"].ToString()) > f2.lv))
        {
            return false;
        }
        // 武功
        if (ContianInitSkill(f1, f2))
        {
            return false;
        }
        return true;
    }

    private bool IsTheSameSkill(SkillVo sv, int resID)
    {
        // A null skill never matches. Otherwise its resId is mapped through mix data "itemid" and
        // compared with the given item id.
        if (sv == null)
        {
            return false;
        }
        IDictionary gsTemp = BaseData.GetInst().GetMixData(sv.resId);
        if (gsTemp != null)
        {
            int resId = int.Parse(gsTemp["itemid"].ToString());
            if (resId == resID)
            {
                return true;
            }
        }
        return false;
    }

    // 是否包含初始心法
    public bool ContianInitSkill(FollowerVo f1, FollowerVo f2)
    {
        // Maps f2's selfSkillResid to its item id and checks f1's three gest slots for it. Null
        // followers or a missing row give false.
        if (f1 == null || f2 == null)
        {
            return false;
        }
        IDictionary temp = BaseData.GetInst().GetMixData(f2.selfSkillResid);
        if (temp == null)
        {
            return false;
        }
        int itemId = int.Parse(temp["itemid"].ToString());
        SkillVo sv = null;
        // gest1
        sv = Manager<LineUpMgr>.GetIns().GetGest1(f1);
        if (IsTheSameSkill(sv, itemId))
        {
            return true;
        }
        // gest2
        sv = Manager<LineUpMgr>.GetIns().GetGest2(f1);
        if (IsTheSameSkill(sv, itemId))
        {
            return true;
        }
        // gest3
        sv = Manager<LineUpMgr>.GetIns().GetGest3(f1);
        if (IsTheSameSkill(sv, itemId))
        {
            return true;
        }
        return false;
    }

    private bool CanSkillMatch(SkillVo sv, int quality)
    {
        // An empty slot, or a skill without mix or prop rows, counts as matching. Only a found
        // quality that differs fails.
        IDictionary gsTemp = null;
        IDictionary gspropTemp = null;
        if (sv != null)
        {
            gsTemp = BaseData.GetInst().GetMixData(sv.resId);
            if (gsTemp != null)
            {
                int gsSystemID = int.Parse(gsTemp["itemid"].ToString());
                gspropTemp = BaseData.GetInst().GetPropData(gsSystemID);
                if (gspropTemp != null)
                {
                    int skillQ = int.Parse(gspropTemp["quality"].ToString());
                    if (skillQ != quality)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    private bool CanEquipMatch(EquipVo eV, int quality)
    {
        // An empty slot or a piece without a prop row counts as matching. Only a found "quality"
        // that differs fails.
        IDictionary temp = null;
        if (eV != null)
        {
            temp = BaseData.GetInst().GetPropData(eV.resId);
            if (temp != null)
            {
                int eq = int.Parse(temp["quality"].ToString());
                if (eq != quality)
                {
                    return false;
                }
            }
        }
        return true;
    }

    // 判断是否能完全交换装备
    private bool CanMoveAllEquip(FollowerVo fv, int quality)
    {
        // A null follower fails. Otherwise all three gest skills and all four pieces must match
        // the quality, which is the target lineup's enum value: moving to Blue requires every item
        // to have quality (int)LineUpType.Blue.
        if (fv == null)
        {
            return false;
        }
        SkillVo sv = null;
        int moveQuality = quality;
        // gest1
        sv = Manager<LineUpMgr>.GetIns().GetGest1(fv);
        if (!CanSkillMatch(sv, moveQuality))
        {
            return false;
        }
        // gest2
        sv = Manager<LineUpMgr>.GetIns().GetGest2(fv);
        if (!CanSkillMatch(sv, moveQuality))
        {
            return false;
        }
        // gest3
        sv = Manager<LineUpMgr>.GetIns().GetGest3(fv);
        if (!CanSkillMatch(sv, moveQuality))
        {
            return false;
        }

        // weapon
        EquipVo eV = Manager<LineUpMgr>.GetIns().GetWeapon(fv);
        if (!CanEquipMatch(eV, moveQuality))
        {
            return false;
        }
        // 衣服
        eV = Manager<LineUpMgr>.GetIns().GetArmour(fv);
        if (!CanEquipMatch(eV, moveQuality))
        {
            return false;
        }
        // 饰品
        eV = Manager<LineUpMgr>.GetIns().GetAccessory(fv);
        if (!CanEquipMatch(eV, moveQuality))
        {
            return false;
        }
        // 腰带
        eV = Manager<LineUpMgr>.GetIns().GetGirdle(fv);
        if (!CanEquipMatch(eV, moveQuality))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Each *Asy coroutine waits 0.2 s, then releases the icon assets of its list.
    /// </summary>
    private IEnumerator DeleteFollAssetAsy(List<FollowerVo> list)
    {
        yield return new WaitForSeconds(0.2f);
        DeleteFollAsset(list);
    }

    private IEnumerator DeleteSkillAssetAsy(List<SkillVo> list)
    {
        yield return new WaitForSeconds(0.2f);
        DeleteSkillAsset(list);
    }

    private IEnumerator DeleteEquipAssetAsy(List<EquipVo> list)
    {
        yield return new WaitForSeconds(0.2f);
        DeleteEquipAsset(list);
    }
    /// <summary>
    /// Resolves each follower's "headID" to an atlas name and then to an asset name, and asks
    /// PrefabMgr to drop it. Nothing is released while IsNoConfig is true, and a null asset name is
    /// skipped.
    /// </summary>
    private void DeleteFollAsset(List<FollowerVo> list)
    {
        if (null == list)
        {

            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary temp = BaseData.GetInst().GetMixData(list[i].resId);
            string tempStr = temp["headID"].ToString();
            string t = IconBaseData.GetInst().GetAtlasName(tempStr);
            if (!LoadConfigData.GetInst().IsNoConfig())
            {
                string t2 = LoadConfigData.GetInst().GetAssetName(t);
                if (t2 == null)
                {
                    continue;
                }
                PrefabMgr.Instance().DelAsset(t2);
            }
        }
    }

    /// <summary>
    /// Same release for skills, found through mix data "itemid" and then the prop data
    /// "SmallIconId".
    /// </summary>
    private void DeleteSkillAsset(List<SkillVo> list)
    {
        if (null == list)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary gs = BaseData.GetInst().GetMixData(list[i].resId);
            int gsId = int.Parse(gs["itemid"].ToString());
            IDictionary temp = BaseData.GetInst().GetPropData(gsId);
            string tempStr = temp["SmallIconId"].ToString();

            string t = IconBaseData.GetInst().GetAtlasName(tempStr);

            if (!LoadConfigData.GetInst().IsNoConfig())
            {
                string t2 = LoadConfigData.GetInst().GetAssetName(t);
                if (t2 == null)
                {
                    continue;
                }
                PrefabMgr.Instance().DelAsset(t2);
            }
        }
    }

    /// <summary>
    /// Same release for equipment, through the prop data "SmallIconId".
    /// </summary>
    private void DeleteEquipAsset(List<EquipVo> list)
    {
        if (null == list)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary temp = BaseData.GetInst().GetPropData(list[i].resId);
            string tempStr = temp["SmallIconId"].ToString();

            string t = IconBaseData.GetInst().GetAtlasName(tempStr);

            if (!LoadConfigData.GetInst().IsNoConfig())
            {
                string t2 = LoadConfigData.GetInst().GetAssetName(t);
                if (t2 == null)
                {
                    continue;
                }
                PrefabMgr.Instance().DelAsset(t2);
            }
        }
    }

    private void GetDataCircle()
    {
        // Polled every 0.1 s from Start. While the small-card panel still has momentum, its x
        // offset is turned into a card index.
        if (bIsStart)
        {
            UIDraggablePanel realPanel = wnd.GetCurSMDraggablePanel();
            UIGrid grid = wnd.GetCurLGGrid();
            if (realPanel == null)
            {
                return;
            }
            if (grid == null)
            {
                return;
            }
            if (!realPanel.currentMomentum.Equals(Vector3.zero))
            {
                // index = ceil((-x - w/2) / w). With cellWidth 200 and x = -450: (450 - 100) / 200
                // = 1.75, which rounds up to 2. With x = -50 the result is 0.
                int index = (int)Mathf.Ceil(((-realPanel.gameObject.transform.localPosition.x) - grid.cellWidth / 2) / grid.cellWidth);
                if (index != 0)
                {
                    // Any non-zero index releases the lock; the index is passed to the window
                    // either way.
                    canOp = true;
                }
                wnd.SetCurIndex(index);
            }
        }
    }

    private void bianshen(GameObject obj)
    {
        // The effect goes on the Camera_L2 layer at scale 480, turned -90 degrees about x and
        // raised 10 units. SendMessage then calls DestroyBSTX by name on this object, passing the
        // effect.
        GameObject bstxRes = NGUITools.AddChild(obj, PrefabMgr.Instance().GetPrefab("bian_shen"));
        NGUITools.SetLayer(bstxRes, LayerMask.NameToLayer("Camera_L2"));
        bstxRes.transform.localScale = new Vector3(480, 480, 480);
        bstxRes.transform.localEulerAngles = new Vector3(-90, 0);
        bstxRes.transform.localPosition = new Vector3(0, 10);
        gameObject.SendMessage("DestroyBSTX", bstxRes);
    }

    private void OnBecomeBtnClick()
    {
        // The card sits four levels above the button, and its first digit minus one is iCurIndex.
        // Only a follower card plays the effect and sends the request.
        GameObject goBtn = UICamera.currentTouch.current;
        if (goBtn == null)
        {
            return;
        }
        objCurInfor = goBtn.transform.parent.parent.parent.parent.gameObject;
        iCurIndex = int.Parse(objCurInfor.name.Substring(0, 1)) - 1;
        UIData data = objCurInfor.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }
        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            bianshen(objCurInfor);
            FollowerVo fv = (FollowerVo)data.Data;
            StartCoroutine(sendChageFollower(fv.instId));
        }
    }

    private IEnumerator sendChageFollower(int id)
    {
        // The request goes out 1.3 s after the effect starts, and the window's isChange flag is
        // set just before it.
        yield return new WaitForSeconds(1.3f);
        wnd.isChange = true;
        SessionMgr.Instance().SendChangeFollower(id);
    }

    private void OnNoBecomeBtnClick()
    {
        GameTools.ShowTips(201123);
    }

    /// <summary>
    /// Public setter that lets other code supply the follower that OnReplaceLoad places.
    /// </summary>
    public void SetSelectVo(FollowerVo _data)
    {
        selectVo = _data;
    }

    private void OnHighEquipBtnClick()

    {
        // The card sits four levels above the button. For each of the four slots, an unused piece
        // may be chosen, and its instance id goes into ids in the order weapon, armour, girdle,
        // accessory.
        GameObject g = UICamera.currentTouch.current;
        if (g == null)
        {
            return;
        }
        objCurInfor = g.transform.parent.parent.parent.parent.gameObject;
        iCurIndex = int.Parse(objCurInfor.name.Substring(0, 1)) - 1;
        UIData data = objCurInfor.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }
        // A slot left at 0 means no change for that slot.
        int[] ids = new int[4];

        if (data.Data.GetType().Equals(typeof(FollowerVo)))
        {
            FollowerVo fv = (FollowerVo)data.Data;

            // Only the first piece in GetNoUsedList order that passes the lineup quality rule and
            // the follower's level is compared, because the loop breaks after it whether or not it
            // beats the worn piece.
            List<EquipVo> weapon = Manager<EquipMgr>.GetIns().GetNoUsedList((int)EquipMgr.EquipType.Weapon, true);
            foreach (EquipVo e in weapon)
            {
                IDictionary equipData = BaseData.GetInst().GetPropData(e.resId);
                if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main && wnd.GetCurLineUpType() != (LineUpMgr.LineUpType)(int.Parse(equipData["quality"].ToString())))
                {
                    continue;
                }
                if (int.Parse(equipData["uLevel"].ToString()) <= fv.lv)
                {
                    EquipVo ev = Manager<LineUpMgr>.GetIns().GetWeapon(fv);
                    if (ev != null)
                    {
                        IDictionary evData = BaseData.GetInst().GetPropData(ev.resId);

                        // A candidate wins on higher quality, then on higher "uLevel", then on
                        // higher e.lv. Against a worn piece of quality 3, uLevel 20 and lv 4, a
                        // candidate of quality 3, uLevel 20 and lv 5 is chosen.
                        if (int.Parse(equipData["quality"].ToString()) > int.Parse(evData["quality"].ToString()))
                        {
                            ids[0] = e.instId;
                        }
                        else if (int.Parse(equipData["quality"].ToString()) == int.Parse(evData["quality"].ToString()))
                        {
                            if (int.Parse(equipData["uLevel"].ToString()) > int.Parse(evData["uLevel"].ToString()))
                            {
                                ids[0] = e.instId;
                            }
                            else if (int.Parse(equipData["uLevel"].ToString()) == int.Parse(evData["uLevel"].ToString()))
                            {
                                if (e.lv > ev.lv)
                                {
                                    ids[0] = e.instId;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty slot takes the candidate without comparison.
                        ids[0] = e.instId;
                    }
                    break;
                }
            }

            List<EquipVo> armour = Manager<EquipMgr>.GetIns().GetNoUsedList((int)EquipMgr.EquipType.Armor, true);
            foreach (EquipVo e in armour)
            {
                IDictionary equipData = BaseData.GetInst().GetPropData(e.resId);
                if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main && wnd.GetCurLineUpType() != (LineUpMgr.LineUpType)(int.Parse(equipData["quality"].ToString())))
                {
                    continue;
                }
                if (int.Parse(equipData["uLevel"].ToString()) <= fv.lv)
                {

                    EquipVo ev = Manager<LineUpMgr>.GetIns().GetArmour(fv);
                    if (ev != null)
                    {
                        IDictionary evData = BaseData.GetInst().GetPropData(ev.resId);
                        if (int.Parse(equipData["quality"].ToString()) > int.Parse(evData["quality"].ToString()))
                        {
                            ids[1] = e.instId;
                        }
                        else if (int.Parse(equipData["quality"].ToString()) == int.Parse(evData["quality"].ToString()))
                        {
                            if (int.Parse(equipData["uLevel"].ToString()) > int.Parse(evData["uLevel"].ToString()))
                            {
                                ids[1] = e.instId;
                            }
                            else if (int.Parse(equipData["uLevel"].ToString()) == int.Parse(evData["uLevel"].ToString()))
                            {
                                if (e.lv > ev.lv)
                                {
                                    ids[1] = e.instId;
                                }
                            }
                        }
                    }
                    else
                    {
                        ids[1] = e.instId;
                    }
                    break;
                }
            }

            List<EquipVo> girdle = Manager<EquipMgr>.GetIns().GetNoUsedList((int)EquipMgr.EquipType.Girdle, true);
            foreach (EquipVo e in girdle)
            {
                IDictionary equipData = BaseData.GetInst().GetPropData(e.resId);
                // Here the level test runs before the quality filter, but the result is the same:
                // a piece is used only if it passes both.
                if (int.Parse(equipData["uLevel"].ToString()) <= fv.lv)
                {
                    EquipVo ev = Manager<LineUpMgr>.GetIns().GetGirdle(fv);
                    if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main && wnd.GetCurLineUpType() != (LineUpMgr.LineUpType)(int.Parse(equipData["quality"].ToString())))
                    {
                        continue;
                    }
                    if (ev != null)
                    {
                        IDictionary evData = BaseData.GetInst().GetPropData(ev.resId);
                        if (int.Parse(equipData["quality"].ToString()) > int.Parse(evData["quality"].ToString()))
                        {
                            ids[2] = e.instId;
                        }
                        else if (int.Parse(equipData["quality"].ToString()) == int.Parse(evData["quality"].ToString()))
                        {
                            if (int.Parse(equipData["uLevel"].ToString()) > int.Parse(evData["uLevel"].ToString()))
                            {
                                ids[2] = e.instId;
                            }
                            else if (int.Parse(equipData["uLevel"].ToString()) == int.Parse(evData["uLevel"].ToString()))
                            {
                                if (e.lv > ev.lv)
                                {
                                    ids[2] = e.instId;
                                }
                            }
                        }
                    }
                    else
                    {
                        ids[2] = e.instId;
                    }
                    break;
                }
            }

            List<EquipVo> accessory = Manager<EquipMgr>.GetIns().GetNoUsedList((int)EquipMgr.EquipType.Accessory, true);
            foreach (EquipVo e in accessory)
            {
                IDictionary equipData = BaseData.GetInst().GetPropData(e.resId);
                if (wnd.GetCurLineUpType() != LineUpMgr.LineUpType.Main && wnd.GetCurLineUpType() != (LineUpMgr.LineUpType)(int.Parse(equipData["quality"].ToString())))
                {
                    continue;
                }
                if (int.Parse(equipData["uLevel"].ToString()) <= fv.lv)
                {
                    EquipVo ev = Manager<LineUpMgr>.GetIns().GetAccessory(fv);
                    if (ev != null)
                    {
                        IDictionary evData = BaseData.GetInst().GetPropData(ev.resId);
                        if (int.Parse(equipData["quality"].ToString()) > int.Parse(evData["quality"].ToString()))
                        {
                            ids[3] = e.instId;
                        }
                        else if (int.Parse(equipData["quality"].ToString()) == int.Parse(evData["quality"].ToString()))
                        {
                            if (int.Parse(equipData["uLevel"].ToString()) > int.Parse(evData["uLevel"].ToString()))
                            {
                                ids[3] = e.instId;
                            }
                            else if (int.Parse(equipData["uLevel"].ToString()) == int.Parse(evData["uLevel"].ToString()))
                            {
                                if (e.lv > ev.lv)
                                {
                                    ids[3] = e.instId;
                                }
                            }
                        }
                    }
                    else
                    {
                        ids[3] = e.instId;
                    }
                    break;
                }
            }

            // The request is sent when at least one slot found a piece; otherwise only a tip
            // appears.
            if (ids[0] != 0 || ids[1] != 0 || ids[2] != 0 || ids[3] != 0)
            {
                wnd.isEquip = true;
                SessionMgr.Instance().SendChangeEquip(fv.instId, ids);
            }
            else
            {
                GameTools.ShowTips(201424);
            }
        }
    }

    private void WaitBSTX(GameObject _bstx)
    {
        // Starts DestroyBSTX as a coroutine for the given effect.
        StartCoroutine(DestroyBSTX(_bstx));
    }

    private IEnumerator DestroyBSTX(GameObject _bstx)
    {
        // The effect is destroyed through NGUITools 2 s later.
        yield return new WaitForSeconds(2.0f);
        NGUITools.Destroy(_bstx);
    }
}
