/*
 * Controls the mail window and its four letter tabs: battle, auction, friend and system. Show
 * registers Messenger listeners, opens the first non-empty tab after 0.6 s, slides the panel in,
 * and clears the showing flag when the slide ends. Claim buttons send per-letter requests. When
 * the server raises MODREDPOINT, OnLetterUpdate refreshes that row and queues any claimed rewards
 * into lstReward. ShowReward_Fix then pushes those rewards into the reward display window. Claimed
 * battle boxes take one more round trip: isGet marks a pending preview, and OnGetBoxInfo turns the
 * REWARD_BOX reply into queued rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InforEvent : BaseEvent
{
    private InforWnd wnd;
    private GameObject info_panel;

    private GameObject rewardParent;
    bool isStartReward =false;
    bool isCatched = false;

    bool isGet = false;
    /// <summary>
    /// Rewards waiting to be shown. ShowReward_Fix empties the list once it has a window to show
    /// them in.
    /// </summary>
    List<RewardSo> lstReward = new List<RewardSo>();

    /// <summary>
    /// Static flag set when a boss battle letter opens the training window.
    /// </summary>
    public static bool inforFanJi = false;

    void Start()
    {
        wnd = (InforWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_INFOR);

        // Fetches the society list when no friends are known yet. OnAcceptBtnClick compares the
        // friend count against the cap.
        if (Manager<FriendsMgr>.GetIns().GetFriendsList() == null || Manager<FriendsMgr>.GetIns().GetFriendsList().Count == 0)
        {
            SessionMgr.Instance().SendGetSocietyList();
        }
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        Messenger.AddListener<List<RewardVO>>(EventID.REWARD_BOX, OnGetBoxInfo);
        Messenger.AddListener(EventID.SESSION_LETTER_GET, OnLetterGetDelegate);
        Messenger.AddListener<int, int>(EventID.MODREDPOINT, OnLetterUpdate);
        Messenger.AddListener<int>(EventID.ADDREDPOINT, OnAddLetterDelegate);

        info_panel = GameTools.GetGameObject("infor_panel", gameObject);
        rewardParent = info_panel.transform.Find("Stretch_Top").gameObject;

        // Waits 0.6 s before choosing a tab and sliding in. The showing flag set above blocks
        // home-page buttons throughout this delay and the slide.
        Invoke("WaitOtherWnd", 0.6f);
     
    }

    void WaitOtherWnd()
    {
        // Tab priority is battle, then auction, then friend, then system. The first tab whose list
        // is non-null and non-empty wins; if all are empty, the battle tab opens.
        if (Manager<SendMessageMgr>.GetIns().GetBattlelist() != null && Manager<SendMessageMgr>.GetIns().GetBattlelist().Count > 0)
        {
            wnd.ShowBattlePanel();
        }
        else if (Manager<SendMessageMgr>.GetIns().GetAuctionlist() != null && Manager<SendMessageMgr>.GetIns().GetAuctionlist().Count > 0)
        {
            wnd.ShowAuctionPanel();
        }
        else if (Manager<SendMessageMgr>.GetIns().GetFriendslist() != null && Manager<SendMessageMgr>.GetIns().GetFriendslist().Count > 0)
        {
            wnd.ShowFriendPanel();
        }
        else if (Manager<SendMessageMgr>.GetIns().GetSystemlist() != null && Manager<SendMessageMgr>.GetIns().GetSystemlist().Count > 0)
        {
            wnd.ShowSystemPanel();
        }
        else
        {
            wnd.ShowBattlePanel();
        }

        Invoke("BeginMove", 0f);


    }

    void BeginMove()
    {
        info_panel.SetActive(true);
        // MoveFrom starts the panel 2 units lower on y and eases it back to its laid-out position
        // over 0.5 s. MoveEnd is scheduled for the same 0.5 s, so the window reports completion
        // when the slide lands.
        iTween.MoveFrom(info_panel, iTween.Hash(
            "y", -2f,
            "time", 0.5f,
            "easetype", "easeOutCubic"));
        Invoke("MoveEnd", 0.5f);

        Music.getInit().PlaySound("FaerieShow");
    }

    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    void ShowReward_Fix()
    {
        // Reuses an open reward display window, or opens one if none exists. If neither works,
        // lstReward is kept for the next call.
        GetUpShowWnd wnd = (GetUpShowWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GetUpShow);
        if (wnd == null)
        {
            wnd = (GetUpShowWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_GetUpShow);
        }
        if (wnd != null)
        {
            int iCountNum=lstReward.Count;
            for (int i = 0; i < lstReward.Count; i++)
            {
                // m_show guards against adding the same reward twice if an entry were still in the
                // list on a later call.
                if (!lstReward[i].m_show)
                {
                    wnd.AddItem(lstReward[i].m_resID, lstReward[i].m_count);
                    lstReward[i].m_show = true;
                }
            }

            isStartReward = false;
            lstReward.Clear();
        }
    }

    public override void Close()
    {
        base.Close();
        // Removes exactly the four listeners Show registered.
        Messenger.RemoveListener<List<RewardVO>>(EventID.REWARD_BOX, OnGetBoxInfo);
        Messenger.RemoveListener(EventID.SESSION_LETTER_GET, OnLetterGetDelegate);
        Messenger.RemoveListener<int, int>(EventID.MODREDPOINT, OnLetterUpdate);
        Messenger.RemoveListener<int>(EventID.ADDREDPOINT, OnAddLetterDelegate);
    }

    void OnAddLetterDelegate(int type)
    {
        // Rebuilds only the list of the letter type that received a new letter, by clearing it and
        // adding it again. Unknown types are ignored.
        switch ((SendMessageVo.MessageType)type)
        {
            case SendMessageVo.MessageType.Battle:
                wnd.ClearBattleList();
                wnd.AddBattleList();
                break;
            case SendMessageVo.MessageType.Auction:
                wnd.ClearAuctionList();
                wnd.AddAuctionList();
                break;
            case SendMessageVo.MessageType.Society:
                wnd.ClearFriendList();
                wnd.AddFriendList();
                break;
            case SendMessageVo.MessageType.System:
                wnd.ClearSystemList();
                wnd.AddSysList();
                break;
        }
    }

    void OnErrorCodeDelegate(int id)
    {

        // Only the letter-box-full code produces a tip; any other code is ignored.
        if (id == ConstInGame.LETTER_GET_FULL)
        {
            GameTools.ShowTips(id);
        }
    }

    void OnLetterGetDelegate()
    {
    }

    void OnLetterUpdate(int type, int idx)
    {
        // idx is the row's position in the manager's list for that type, so lists are read after
        // the window row is updated. Friend letters only refresh the row and queue no reward.
        switch ((SendMessageVo.MessageType)type)
        {
            case SendMessageVo.MessageType.Battle:
                wnd.UpdateBattle(idx);
                List<BattleInfoVo> lstBattle = Manager<SendMessageMgr>.GetIns().GetBattlelist();
                if (lstBattle != null && lstBattle.Count > 0)
                {
                    BattleInfoVo battle = lstBattle[idx];
                    // A claimed battle reward whose resource is a box is not queued here. The box
                    // contents are requested instead and arrive through REWARD_BOX, which
                    // OnGetBoxInfo handles. Claimed battle rewards of other kinds queue nothing.
                    if (battle.type == (int)SendMessageVo.HaveReward.Reward && battle.isGot == 1)
                    {
                        int battleResid = battle.resId;
                        PropType propType = BaseData.GetInst().GetPropType(battleResid);
                        if (propType == PropType.Box)
                        {
                            isGet = true;
                            SessionMgr.Instance().SendTreasureBoxPreview(battleResid);
                        }
                    }
                }
                break;
            case SendMessageVo.MessageType.Auction:
                wnd.UpdateAuction(idx);
                List<AuctionInfoVo> lstAution = Manager<SendMessageMgr>.GetIns().GetAuctionlist();
                if (lstAution != null && lstAution.Count > 0)
                {
                    AuctionInfoVo auction = lstAution[idx];

                    if (auction.isGot == 1)
                    {
                        int auctionResid = 0;
                        int rewardNum = 0;

                        // Type 0 auction letters pay resource 71910, while other types pay their
                        // own resId. In both cases the amount comes from gloryValue.
                        if (auction.type == 0)
                        {
                            auctionResid = 71910;
                            rewardNum = auction.gloryValue;

                            RewardSo rewardSo = new RewardSo(auctionResid, rewardNum);
                            lstReward.Add(rewardSo);
                            ShowReward_Fix();
                        }
                        else
                        {
                            auctionResid = auction.resId;
                            rewardNum = auction.gloryValue;

                            RewardSo rewardSo = new RewardSo(auctionResid, rewardNum);
                            lstReward.Add(rewardSo);
                            ShowReward_Fix();
                        }
                    }
                }
                break;
            case SendMessageVo.MessageType.Society:
                wnd.UpdateFriend(idx);
                break;
            case SendMessageVo.MessageType.System:
                wnd.UpdateSys(idx);
                List<SysInfoVo> lstSys = Manager<SendMessageMgr>.GetIns().GetSystemlist();
                if (lstSys != null && lstSys.Count > 0)
                {
                    SysInfoVo sys = lstSys[idx];
                    if (sys.isGot == 1)
                    {
                        // System letters carry their reward resource in rewardValue and the amount
                        // in count.
                        int sysRewardid = sys.rewardValue;
                        int num = sys.count;
                        RewardSo rewardSo = new RewardSo(sysRewardid, num);
                        lstReward.Add(rewardSo);
                        ShowReward_Fix();
                    }
                }
                break;
        }
    }

    void OnGetBoxInfo(List<RewardVO> list)
    {
        // REWARD_BOX replies are used only while a box preview from OnLetterUpdate is pending.
        // Entries with id 0 or a non-positive count are skipped, and the flag is cleared after
        // every reply.
        if (isGet)
        {
            for (int i = 0; i < list.Count; i++)
            {
                int id = list[i].id;
                int num = list[i].num;
                if (id != 0 && num > 0)
                {
                    RewardSo rewardSo = new RewardSo(id, num);
                    lstReward.Add(rewardSo);
                    ShowReward_Fix();
                }
            }
        }
        isGet = false;
    }

    void OnBattleOptBtnClick()
    {
        wnd.ShowBattlePanel();
    }

    void OnAuctionOptBtnClick()
    {
        wnd.ShowAuctionPanel();
    }

    void OnFriendOptBtnClick()
    {
        wnd.ShowFriendPanel();
    }

    void OnSystemOptBtnClcik()
    {
        wnd.ShowSystemPanel();
    }

    void OnGetAllBtnClick()
    {
        // Claims every unclaimed letter on the current tab with one request each, sending the
        // letter's list index. For example, a battle list whose rows 0 and 2 are unclaimed rewards
        // sends two requests, with indices 0 and 2.
        InforWnd.PanelType panelType = wnd.GetPanelType();
        // Becomes true once any claim request is sent. If it is still false afterwards, tip 201152
        // is shown. That happens for an empty list, for a list with nothing left to claim, and for
        // the friend tab, which no case handles.
        bool isNoReward = false;
        switch (panelType)
        {
            case InforWnd.PanelType.Battle:
                List<BattleInfoVo> lstBattle = null;
                lstBattle = Manager<SendMessageMgr>.GetIns().GetBattlelist();
                if (lstBattle.Count == 0)
                {
                    isNoReward = false;
                }
                else
                {
                    for (int i = 0; i < lstBattle.Count; i++)
                    {
                        // Battle letters are claimable only if they are of the reward type;
                        // auction and system letters need only isGot == 0.
                        if (lstBattle[i].type == (int)SendMessageVo.HaveReward.Reward && lstBattle[i].isGot == 0)
                        {
                            isNoReward = true;
                            SessionMgr.Instance().SendLetterGet((uint)i, (uint)lstBattle[i].messageType);
                        }
                    }
                }

                break;

            case InforWnd.PanelType.Auction:
                List<AuctionInfoVo> lstAction = null;
                lstAction = Manager<SendMessageMgr>.GetIns().GetAuctionlist();
                if (lstAction.Count == 0)
                {
                    isNoReward = false;
                }
                else
                {
                    for (int i = 0; i < lstAction.Count; i++)
                    {
                        if (lstAction[i].isGot == 0)
                        {
                            isNoReward = true;
                            SessionMgr.Instance().SendLetterGet((uint)i, (uint)lstAction[i].messageType);
                        }
                    }
                }
                break;

            case InforWnd.PanelType.System:
                List<SysInfoVo> lstSys = null;
                lstSys = Manager<SendMessageMgr>.GetIns().GetSystemlist();
                if (lstSys.Count == 0)
                {
                    isNoReward = false;
                }
                else
                {
                    for (int i = 0; i < lstSys.Count; i++)
                    {
                        if (lstSys[i].isGot == 0)
                        {
                            isNoReward = true;
                            SessionMgr.Instance().SendLetterGet((uint)i, (uint)lstSys[i].messageType);
                        }
                    }
                }
                break;
        }

        if (!isNoReward)
        {
            GameTools.ShowTips(201152);
        }
    }

    void OnItemBtnClick()
    {
        GameObject tempTip = UICamera.currentTouch.current;
        if (tempTip == null)
        {
            return;
        }

        // The letter's UIData sits two levels above the touched object: the icon's parent's
        // parent.
        GameObject tempParentTip = tempTip.transform.parent.gameObject;
        if (tempParentTip == null)
        {
            return;
        }

        tempParentTip = tempTip.transform.parent.parent.gameObject;
        if (tempParentTip == null)
        {
            return;
        }

        UIData messageVO = tempParentTip.GetComponent<UIData>();
        if (messageVO == null)
        {
            return;
        }

        if (messageVO.Data == null)
        {
            return;
        }

        int resid = 0;

        if (((SendMessageVo)messageVO.Data).messageType == SendMessageVo.MessageType.Battle)
        {
            BattleInfoVo battle = (BattleInfoVo)messageVO.Data;
            // Boss battle letters have no preview. Reward battle letters open the boss reward
            // window directly and leave resid at 0, so the method returns before the resource
            // lookup below.
            if (battle.type == (int)SendMessageVo.HaveReward.Boss)
            {

            }
            else if (battle.type == (int)SendMessageVo.HaveReward.Reward)
            {
                resid = 0;
                LastBossFightRewardWnd wnd = (LastBossFightRewardWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LastBossFightReward);
                if (wnd == null)
                {
                    return;
                }
                wnd.showBossRewardPanel(battle.resId);
            }

        }
        else if (((SendMessageVo)messageVO.Data).messageType == SendMessageVo.MessageType.Auction)
        {
            AuctionInfoVo auction = (AuctionInfoVo)messageVO.Data;
            resid = auction.resId;
            // Auction letters with a nonzero messageId and type 0 preview resource 71910, matching
            // what OnLetterUpdate queues for them; other auction letters preview their resId.
            if (auction.messageId != 0 && auction.type == 0)
            {
                resid = 71910;
            }
            else
            {

            }
        }
        else if (((SendMessageVo)messageVO.Data).messageType == SendMessageVo.MessageType.System)
        {
            SysInfoVo sys = (SysInfoVo)messageVO.Data;
            resid = sys.rewardValue;
        }

        if (resid == 0)
        {
            return;
        }

        // Skills are recognised by GetPropType. Anything else is reclassified from the prop
        // table's cType column to choose between the follower, equipment and generic prop windows.
        PropType prop = BaseData.GetInst().GetPropType(resid);
        if (prop == PropType.Skill)
        {
            SkillInfoWnd skillInfoWnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (skillInfoWnd == null)
            {
                return;
            }
            skillInfoWnd.ShowInfo(-1, resid, -1, SkillInfoWnd.BtnShowType.CloseOnly,false,null);
        }
        else
        {
            prop = (PropType)int.Parse(BaseData.GetInst().GetPropData(resid)["cType"].ToString());
            if (prop == PropType.Follower)
            {
                FollowerInfoWnd followerInfoWnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (followerInfoWnd == null)
                {
                    return;
                }
                followerInfoWnd.ShowInfo(resid, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
            else if (prop == PropType.Weapon || prop == PropType.Clothes || prop == PropType.Belt || prop == PropType.Decoration)
            {
                EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (equipInfoWnd == null)
                {
                    return;
                }
                equipInfoWnd.ShowInfo(resid, -1, EquipInfoWnd.BtnShowType.CloseOnly);
            }
            else
            {
                PropInfoWnd propInfoWnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (propInfoWnd == null)
                {
                    return;
                }
                propInfoWnd.SetProp(resid, -1);
            }
        }
    }

    void OnGetBtnClick()
    {
        GameObject go = UICamera.currentTouch.current;

        // The row's parent carries the letter data. The parent's name, parsed as a number, is the
        // letter's index, which is sent with the letter type.
        Transform tran = go.transform.parent;

        UIData data = tran.GetComponent<UIData>();
        SendMessageVo messageVO = (SendMessageVo)data.Data;
        uint type = (uint)messageVO.messageType;
        uint longtype = uint.Parse(tran.name);

        SessionMgr.Instance().SendLetterGet(longtype, type);
    }

    void OnFightBtnClick()
    {


        GameObject go = UICamera.currentTouch.current;
        if (go == null)
        {
            return;
        }

        Transform tran = go.transform.parent;
        if (tran == null)
        {
            return;
        }

        UIData data = tran.GetComponent<UIData>();

        if (data == null)
        {
            return;
        }
        if (data.Data == null)
        {
            return;
        }

        // Requires the exact runtime type BattleInfoVo; any other data, including a derived type,
        // is ignored.
        if (!data.Data.GetType().Equals(typeof(BattleInfoVo)))
        {
            return;
        }
        BattleInfoVo messageVO = (BattleInfoVo)data.Data;
        // Each battle letter kind opens the training window on a matching tab. Only the boss kind
        // also sets inforFanJi.
        if (messageVO.type == (int)SendMessageVo.HaveReward.Boss)
        {
            inforFanJi = true;
            WndMgr.Instance().HideAllWnd();
            TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
            if (wnd == null)
            {
                return;
            }
            wnd.firstItemType = TrainingWnd.ItemType.Sword;
        }
        else if (messageVO.type == (int)SendMessageVo.HaveReward.BossAdvent)
        {        
            WndMgr.Instance().HideAllWnd();
            TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
            if (wnd == null)
            {
                return;
            }
            wnd.firstItemType = TrainingWnd.ItemType.Boss;
        }
        else if (messageVO.type == (int)SendMessageVo.HaveReward.DragVeinance)
        {
            WndMgr.Instance().HideAllWnd();
            TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
            if (wnd == null)
            {
                return;
            }
            wnd.firstItemType = TrainingWnd.ItemType.DragVein;
        }
        else if (messageVO.type == (int)SendMessageVo.HaveReward.Suppress)
        {
            WndMgr.Instance().HideAllWnd();
            TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
            if (wnd == null)
            {
                return;
            }
            wnd.firstItemType = TrainingWnd.ItemType.Suppress;
        }
        else if (messageVO.type == (int)SendMessageVo.HaveReward.Slave)
        {
            WndMgr.Instance().HideAllWnd();
            TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
            if (wnd == null)
            {
                return;
            }
            wnd.firstItemType = TrainingWnd.ItemType.Slave;
        }
    }

    

    void OnSlaveInfoUpdate()
    {
        // When isCatched is set, the slave tab opens directly. Otherwise, a full slave list shows
        // tip 201162 instead of opening it.
        if(isCatched)
        {
             WndMgr.Instance().HideAllWnd();
        TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
        if (wnd == null)
        {
            return;
        }
        wnd.firstItemType = TrainingWnd.ItemType.Slave;
        }
        else if (Manager<SlaveMgr>.GetIns().IsSlaveFull())
        {
            GameTools.ShowTips(201162);
        }
        else
        {
            WndMgr.Instance().HideAllWnd();
            TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
            if (wnd == null)
            {
                return;
            }
            wnd.firstItemType = TrainingWnd.ItemType.Slave;
        }
    }

    void OnAcceptBtnClick()
    {
        // The friend cap is the "friend" column of mix-data row 400000 plus the VIP level, plus
        // 30. At VIP 2, row 400002 with a value of 10 gives a cap of 40, and accepting at 40
        // friends shows tip 201153.
        int friendNum = (int)(int.Parse(BaseData.GetInst().GetMixData(PlayerInfo.GetIns().viplv + 400000)["friend"].ToString()) + 30);
        if (Manager<FriendsMgr>.GetIns().GetFriendsList().Count >= friendNum)
        {
            GameTools.ShowTips(201153);
        }
        else
        {

            GameObject go = UICamera.currentTouch.current;

            Transform tran = go.transform.parent;
            // The invite's index is parsed from the name of the button's parent row.
            uint longtype = uint.Parse(tran.name);
            SessionMgr.Instance().SendLetterAgreeInvite(longtype);
        }
    }

    void OnRefuseBtnClick()
    {
        GameObject go = UICamera.currentTouch.current;

        Transform tran = go.transform.parent;
        uint longtype = uint.Parse(tran.name);
        SessionMgr.Instance().SendLetterRefuseInvite(longtype);
    }


    public void ShowRewardItem(GameObject parent, int propID, int rewardNum)
    {
        string strName = string.Empty;

        GameObject obj = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("InfoRewardItem"));
        // Spawns the item at local y -710; the tween below lifts it to y -460.
        obj.transform.localPosition = new Vector3(-50f, -710f, -10f);

        UILabel des = GameTools.GetComponent<UILabel>("InfoRewardItem_Lbl_Des", obj);
        UISprite itemImg = GameTools.GetComponent<UISprite>("InfoRewardItem_Sprt_Img", obj);
        UISprite itemFrame = GameTools.GetComponent<UISprite>("InfoRewardItem_Sprt_Frame", obj);

        int quality = 0;
        PropType prop = BaseData.GetInst().GetPropType(propID);
        switch (prop)
        {
            case PropType.Monster:
                break;
            // A skill reward is remapped to the item given by its mix-data itemid, and that item's
            // quality, name and icon are used. Monster and box rewards keep quality 0.
            case PropType.Skill:
                int skillPropID = (int)int.Parse(BaseData.GetInst().GetMixData(propID)["itemid"].ToString());
                quality = (int)int.Parse(BaseData.GetInst().GetPropData(skillPropID)["quality"].ToString());

                propID = skillPropID;
                break;
            case PropType.Follower:
                quality = (int)int.Parse(BaseData.GetInst().GetPropData(propID)["quality"].ToString());
                break;
            case PropType.Box:
                break;
            case PropType.None:
                quality = (int)int.Parse(BaseData.GetInst().GetPropData(propID)["quality"].ToString());
                break;
        }

        IDictionary dic = BaseData.GetInst().GetPropData(propID);
        strName = dic["name"].ToString();

        des.text = strName + " * " + rewardNum.ToString();
        GameTools.SetIconSprite(itemImg, propID);
        GameTools.SetQualitySprite(itemFrame, quality);

        // The move lasts 1.5 s. The punch with time 0 only acts as a timer: it calls
        // FadeRewardItem after 1.2 s (4/5 of 1.5) with a fade time of 0.3 s (1/5), so the fade
        // ends as the move does.
        float speed = 0.5f * 3;
        object[] param = new object[] { obj, speed * (1f / 5f) };
        iTween.MoveTo(obj, iTween.Hash("y", -460,
              "islocal", true,
              "time", speed,
              "delay", 0,
              "easetype", iTween.EaseType.linear,
              "oncomplete", "DestroyRewardItem",
              "oncompletetarget", gameObject,
              "oncompleteparams", obj));
        iTween.PunchScale(obj, iTween.Hash("z", 0,
             "time", 0,
             "delay", speed * (4f / 5f),
             "onstart", "FadeRewardItem",
             "onstarttarget", gameObject,
             "onstartparams", param));
    }

    void FadeRewardItem(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        float time = (float)param[1];

        TweenAlpha.Begin(obj, time, 0);
        // The zero-length shake acts as a timer that destroys the item once the 0.3 s fade has
        // finished.
        iTween.ShakePosition(obj, iTween.Hash("z", 0,
               "time", 0,
               "delay", time,
               "oncomplete", "DestroyRewardItem",
               "oncompletetarget", gameObject,
               "oncompleteparams", obj));
    }

    void DestroyRewardItem(GameObject obj)
    {
        // Both the move and the fade schedule a destroy. Unity's null comparison is true for an
        // object already destroyed, so the later call does nothing.
        if (obj != null)
        {
            Destroy(obj);
        }
    }

    private class RewardSo
    {
        public int m_resID;
        public int m_count;
        /// <summary>
        /// False until ShowReward_Fix has handed the reward to the display window.
        /// </summary>
        public bool m_show;
        public RewardSo(int resID, int count)
        {
            m_resID = resID;
            m_count = count;
        }
    }
}
