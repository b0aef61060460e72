/*
 * Drives the home-page player panel. Start subscribes handlers to messenger events for user info,
 * power, notices, VIP award status and award replies, and Close removes the same subscriptions
 * before closing. Show caches the labels, reads the VIP level and asks the server for VIP award
 * status; the VIP effect itself is built later by ShowVipAnimation. The top bar shares space
 * between two scrolling labels. The prompt ticker keeps stepping through prompt data ids through
 * iTween completion callbacks, and while a notice label scrolls, the newsScrollIng flag stops a
 * new notice from replacing its text. Button handlers open related windows or send requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerInfoEvent : BaseEvent
{
    private PlayerInfoWnd wnd;

    private UILabel homepage_lbl_News;
    private UILabel homepage_prompt_News;
    private GameObject PlayerInfo_Btn_grid;
    /// <summary>
    /// Advanced by ResetPromptPostion after each scroll; once it passes PromptDataEndId it goes
    /// back to PromptDataStartId.
    /// </summary>
    private int promptNewsId = ReflectionData.PromptDataStartId;//id: 201042--201066

    /// <summary>
    /// The VIP level last handled, seeded in Show and updated by ShowVipAnimation, so UpdateInfor
    /// replays the effect only when the level changes.
    /// </summary>
    private int curVipLv;
    private GameObject vip_particle_prefab;
    /// <summary>
    /// The single VIP effect instance placed under vipPanel; ClearVipParticle destroys it.
    /// </summary>
    private GameObject vip_particle;
    private GameObject vipPanel;
    private SystemInfoEvent systemEvent;

    void Start()
    {
        // Fetched before the listeners because wnd.ActivityControl is registered below, and Close
        // must remove the delegate from this same window instance for the removal to match.
        wnd = (PlayerInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_PLAYERINFO);
        //Actor_Info
        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfor);
        Messenger.AddListener(EventID.CLIENT_Power, UpdatePower);
        Messenger.AddListener(EventID.ID_NOTICEINFO, GetNoticeInfo);
        Messenger.AddListener(EventID.ONeventRequestvipMessage, ShowVipAnimation);
        //play Info
        Messenger.AddListener<int[]>(LandingAwardEvent.RESLIGHTBTN, ListenerOpenAwardClick);
        Messenger.AddListener(EventID.CLIENT_GETDAYSIGNINFO, ListenerSignAwardClick);
        Messenger.AddListener(EventID.CLIENT_GET_GOLDAWARD, ListenerGoldAwardClick);
        Messenger.AddListener(EventID.ACTIVITY_USERACTIVITYINF_TOS_READY, wnd.ActivityControl);

        // The panel clip is reset by a coroutine, 0.3 seconds after Start rather than at once.
        StartCoroutine(resetPanelClip());
    }

    private IEnumerator resetPanelClip()
    {
        yield return new WaitForSeconds(.3f);
        UIPanel homepage_top_panel = GameTools.GetComponent<UIPanel>("homepage_top_panel", gameObject);
        GameTools.ResetPanelClip_Origin(homepage_top_panel, true);
    }

    public override void Close()
    {
        // Removes the VIP effect so it does not stay under vipPanel after the panel closes.
        ClearVipParticle();

        //Actor_Info
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfor);
        Messenger.RemoveListener(EventID.CLIENT_Power, UpdatePower);
        Messenger.RemoveListener(EventID.ID_NOTICEINFO, GetNoticeInfo);
        Messenger.RemoveListener(EventID.ONeventRequestvipMessage, ShowVipAnimation);
        //play Info
        Messenger.RemoveListener<int[]>(LandingAwardEvent.RESLIGHTBTN, ListenerOpenAwardClick);
        Messenger.RemoveListener(EventID.CLIENT_GETDAYSIGNINFO, ListenerSignAwardClick);
        Messenger.RemoveListener(EventID.CLIENT_GET_GOLDAWARD, ListenerGoldAwardClick);
        // Uses the same wnd as Start; a delegate from a different window object would not match
        // the registered one.
        Messenger.RemoveListener(EventID.ACTIVITY_USERACTIVITYINF_TOS_READY, wnd.ActivityControl);

        base.Close();
    }

    public override void Show()
    {
        base.Show();
        homepage_lbl_News = GameTools.GetComponent<UILabel>("HomePage_Lbl_News", gameObject);
        homepage_prompt_News = GameTools.GetComponent<UILabel>("HomePage_Prompt_News", gameObject);
        PlayerInfo_Btn_grid = GameTools.GetGameObject("PlayerInfo_Btn_grid", gameObject);

        // Seeding curVipLv here means an UpdateInfor that arrives before the VIP reply compares
        // against the current level and does not replay the effect.
        curVipLv = PlayerInfo.GetIns().viplv;
        vip_particle_prefab = PrefabMgr.Instance().GetPrefab("VIP_fx");
        vipPanel = GameTools.GetGameObject("PlayerInfo_Btn_Vip", gameObject);

        SessionMgr.Instance().SendIsGotVipPrivilegeAward(); //展示vip动画
        ScrollPromptNews();
    }

    /// <summary>
    /// Walks the award flags for VIP levels 0 to curVipLv-1 and stops at the first entry equal to
    /// 0, placing one effect on the VIP button. For example, viplv 3 with flags [1,0,0] stops at
    /// index 1. If every entry is non-zero, no effect is added. A level of 0 skips the loop, so an
    /// existing effect stays.
    /// </summary>
    private void ShowVipAnimation()
    {
        int curVipLv = PlayerInfo.GetIns().viplv;
        List<int> listGotVipAward = Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward;
        for (int i = 0; i < curVipLv; i++)
        {
            // Clearing runs on every pass and also nulls the cached prefab, which is why the
            // prefab is fetched again just below. It also means that any existing effect is
            // removed whenever the loop runs, even if no flag is 0.
            ClearVipParticle();
            if (listGotVipAward[i] == 0)
            {
                if (vip_particle_prefab == null)
                {
                    vip_particle_prefab = PrefabMgr.Instance().GetPrefab("VIP_fx");
                }
                vip_particle = GameTools.AddPrimaryChild(vipPanel, vip_particle_prefab);
                vip_particle.transform.localPosition = new Vector3(140, 0, -1);
                vip_particle.transform.localScale = new Vector3(10, 10, 1);
                break;
            }
        }
        // Records the handled level so that UpdateInfor's comparison only triggers on a real
        // change.
        this.curVipLv = curVipLv;
    }

    /// <summary>
    /// Destroys the current effect and drops the cached prefab reference, so the next
    /// ShowVipAnimation fetches the prefab again.
    /// </summary>
    private void ClearVipParticle()
    {
        if (vip_particle != null)
        {
            Destroy(vip_particle);
        }
        vip_particle_prefab = null;
    }

    /// <summary>
    /// Shows the prompt label and button grid, then loads the entry for promptNewsId. It starts the
    /// label at x=320 and tweens it linearly to the left. When the tween completes, iTween calls
    /// ResetPromptPostion on this object, which advances the id and calls back here, so the ticker
    /// loops for as long as each id has prompt data. A null entry starts no tween, and the loop
    /// stops at that id.
    /// </summary>
    private void ScrollPromptNews()
    {
        if (homepage_prompt_News != null)
        {
            NGUITools.SetActive(homepage_prompt_News.gameObject, true);
            PlayerInfo_Btn_grid.SetActive(true);
        }

        IDictionary prompt = BaseData.GetInst().GetPromptData(promptNewsId);
        if (homepage_prompt_News != null && prompt != null)
        {
            homepage_prompt_News.text = prompt["des"].ToString();
            homepage_prompt_News.transform.localPosition = new Vector3(320, 0, -5);
            int length = prompt["des"].ToString().Length;
            // The distance and the duration both grow with text length. For example, 10 characters
            // give Xpos = -320 - 240 = -560 and a time of 4 + 3 = 7 seconds after a 0.1 second
            // delay.
            float Xpos = -320 + (-1 * length * 24);
            iTween.MoveTo(homepage_prompt_News.gameObject,
                iTween.Hash(
                    "x", Xpos,
                    "islocal", true,
                    "time", 4 + length * .3f,
                    "delay", .1f,
                    "oncomplete", "ResetPromptPostion",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", homepage_prompt_News.gameObject,
                    "easetype", iTween.EaseType.linear
            ));
        }
    }

    /// <summary>
    /// Parks the prompt label at x=540 and hides it when wnd.IsShowGongGao is true. It then steps
    /// the id with wraparound and starts the next scroll.
    /// </summary>
    private void ResetPromptPostion()
    {
        homepage_prompt_News.transform.localPosition = new Vector3(540, 0, -5); ;
        if (homepage_prompt_News != null && wnd.IsShowGongGao == true)
        {
            NGUITools.SetActive(homepage_prompt_News.gameObject, false);
        }

        ++promptNewsId;
        if (promptNewsId > ReflectionData.PromptDataEndId)
        {
            promptNewsId = ReflectionData.PromptDataStartId;
        }

        ScrollPromptNews();
    }

    /// <summary>
    /// Refreshes the shown info and power, and replays the VIP effect only when the level differs
    /// from the one last handled.
    /// </summary>
    private void UpdateInfor()
    {
        wnd.UpdatePlayerInfor();
        if (curVipLv != PlayerInfo.GetIns().viplv)
        {
            ShowVipAnimation();
        }
    }

    private void UpdatePower()
    {
        wnd.UpdatePlayerPower();
    }

    void OnBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LEADERINFO);
    }

    void OnSystemBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_SETTING);
    }

    void OnVipBtnClick()
    {
        Debug.Log("Call OnVipBtnClick");
        WndMgr.Instance().ShowWnd(WndID.WND_ID_VIP_PRIVILEGE);
    }

    #region 公告控制

    /// <summary>
    /// Set by MoveLblNews when a notice starts scrolling and cleared by ResetPostion. While it is
    /// true, GetNoticeInfo neither rewrites the label nor starts another tween.
    /// </summary>
    private bool newsScrollIng = false;

    /// <summary>
    /// Acts only on notice types 7 and 3. Type 7 shows the notice text directly in quality-5 color.
    /// Type 3 builds a tip from the player name and a quality-colored item name, and picks the
    /// template by the prop type of resid and by minType. The label is shown and the prompt hidden
    /// before the newsScrollIng check, so this happens even during a scroll.
    /// </summary>
    void GetNoticeInfo()
    {
        if (Manager<NoticeInfoMgr>.GetIns().type != 7
            && Manager<NoticeInfoMgr>.GetIns().type != 3)
        {
            return;
        }
        if (homepage_lbl_News != null && wnd.IsShowGongGao == true)
        {
            NGUITools.SetActive(homepage_lbl_News.gameObject, true);
        }
        if (homepage_prompt_News != null && wnd.IsShowGongGao == true)
        {
            NGUITools.SetActive(homepage_prompt_News.gameObject, false);
        }

        if (!newsScrollIng)
        {
            if (Manager<NoticeInfoMgr>.GetIns().type == 7)
            {
                homepage_lbl_News.text = GameTools.GetColorByQuality(5) + Manager<NoticeInfoMgr>.GetIns().info;
            }
            else if (Manager<NoticeInfoMgr>.GetIns().type == 3)
            {
                // Uid is resolved in one of three ways: skills go through mix data to a prop
                // entry, followers use their mix data directly, and everything else uses prop data
                // with its cType.
                int Uid = Manager<NoticeInfoMgr>.GetIns().resid;
                string name = Manager<NoticeInfoMgr>.GetIns().name;
                if (BaseData.GetInst().GetPropType(Uid) == PropType.Skill)
                {
                    IDictionary skillData = BaseData.GetInst().GetMixData(Uid);
                    // A skill's mix data points through "itemid" to the prop entry that supplies
                    // the displayed quality and name.
                    int ItemId = int.Parse(skillData["itemid"].ToString());
                    IDictionary data = BaseData.GetInst().GetPropData(ItemId);
                    if (data != null)
                    {
                        string itemName = GameTools.GetColorByQuality(int.Parse(data["quality"].ToString())) + data["name"].ToString();
                        // minType picks the template: 3 gives Skillbook, 4 gives tip 201498, and
                        // any other value gives Skill.
                        if (Manager<NoticeInfoMgr>.GetIns().minType == 3)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_Skillbook, name, itemName);
                        }
                        else if (Manager<NoticeInfoMgr>.GetIns().minType == 4)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(201498, name, itemName); ;
                        }
                        else
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_Skill, name, itemName);
                        }
                    }
                }
                else if (BaseData.GetInst().GetPropType(Uid) == PropType.Follower)
                {
                    IDictionary heroData = BaseData.GetInst().GetMixData(Uid);
                    if (heroData != null)
                    {
                        string itemName = GameTools.GetColorByQuality(int.Parse(heroData["CEDuality"].ToString())) + heroData["name"].ToString();
                        // For followers, minType 1 selects the HeroJiangHun template, and any
                        // other value selects Hero.
                        if (Manager<NoticeInfoMgr>.GetIns().minType == 1)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_HeroJiangHun, name, itemName);
                        }
                        else
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_Hero, name, itemName);
                        }
                    }
                }
                else
                {
                    IDictionary data = BaseData.GetInst().GetPropData(Uid);
                    if (data == null)
                    {
                        // Returning here skips MoveLblNews, so the label keeps its old text and no
                        // ResetPostion follows for this notice.
                        return;
                    }
                    int type = int.Parse(data["cType"].ToString());
                    int quality = int.Parse(data["quality"].ToString());
                    string itemName = GameTools.GetColorByQuality(quality) + data["name"].ToString();
                    if (type == (int)PropType.Weapon || type == (int)PropType.Decoration
                        || type == (int)PropType.Clothes || type == (int)PropType.Belt)  //武器、服饰、腰带、挂坠
                    {
                        // For the four equipment types, minType 2 gives EquipHouFa, 4 gives tip
                        // 201496, and anything else gives Equip.
                        if (Manager<NoticeInfoMgr>.GetIns().minType == 2)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_EquipHouFa, name, itemName);
                        }
                        else if (Manager<NoticeInfoMgr>.GetIns().minType == 4)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(201496, name, itemName); ;
                        }
                        else
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_Equip, name, itemName);
                        }
                    }
                    else if (type == (int)PropType.Silk || type == (int)PropType.Darksteel
                        || type == (int)PropType.Fragment || type == (int)PropType.Follower) //材料、材料、副本碎片、将魂碎片
                    {
                        // For the material and fragment types, minType 2 gives SuipianHouFa, 4
                        // gives tip 201497, and anything else gives Suipian.
                        if (Manager<NoticeInfoMgr>.GetIns().minType == 2)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_SuipianHouFa, name, itemName);
                        }
                        else if (Manager<NoticeInfoMgr>.GetIns().minType == 4)
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(201497, name, itemName);
                        }
                        else
                        {
                            homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_Suipian, name, itemName);
                        }
                    }
                    else if (type == (int)PropType.GiftBag)//特殊道具
                    {
                        homepage_lbl_News.text = BaseData.GetInst().GetTips(ReflectionData.Notics_Prop_Type_Prop, name, itemName);
                    }
                }
            }
            // Called whether or not a branch set new text.
            MoveLblNews();
        }
    }

    /// <summary>
    /// Starts the notice scroll only when wnd.IsShowGongGao is true; otherwise newsScrollIng stays
    /// false. The target is x = -300 - 24 × length, so 20 characters end at -780. The time is fixed
    /// at 9 seconds, so longer text moves faster.
    /// </summary>
    private void MoveLblNews()
    {
        if (homepage_lbl_News != null && wnd.IsShowGongGao == true)
        {
            newsScrollIng = true;
            iTween.MoveTo(homepage_lbl_News.gameObject,
                iTween.Hash(
                    "x", -300 - homepage_lbl_News.text.Length * 24,
                    "islocal", true,
                    "time", 9f,
                    "delay", .1f,
                    "oncomplete", "ResetPostion",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", homepage_lbl_News.gameObject,
                    "easetype", iTween.EaseType.linear
            ));
        }
    }

    /// <summary>
    /// Completion callback for the notice tween. It returns the label to its x=390 start, hides it,
    /// brings back the prompt label and button grid, and clears the flag so the next notice can
    /// scroll.
    /// </summary>
    private void ResetPostion()
    {
        homepage_lbl_News.transform.localPosition = new Vector3(390, 0, -5);
        if (homepage_lbl_News != null && wnd.IsShowGongGao == true)
        {
            NGUITools.SetActive(homepage_lbl_News.gameObject, false);
        }
        if (homepage_prompt_News != null && wnd.IsShowGongGao == true)
        {
            NGUITools.SetActive(homepage_prompt_News.gameObject, true);
            PlayerInfo_Btn_grid.SetActive(true);
        }
        newsScrollIng = false;
    }
    #endregion

    void GetSystemInfo(int info)
    {
        wnd.GetSystemButtonIsShow();
        systemEvent.GetInfoFromPlayerInfo(info);
    }

    void OnOpenAwardClick()
    {
        SessionMgr.Instance().SendGetOpenServerReward();
    }

    /// <summary>
    /// Opens the landing award window in LAND_Award mode and hands it the broadcast array. The
    /// local wnd shadows the field.
    /// </summary>
    void ListenerOpenAwardClick(int[] sr)
    {
        LandingAwardWnd wnd = (LandingAwardWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LandingAward);
        if (wnd != null)
        {
            wnd.LD = LandingAwardWnd.LANDDIALOG.LAND_Award;
            wnd.LInt = sr;
        }
    }

    void OnLandingAwardClick()
    {
        SessionMgr.Instance().SendGetDaySignInfo();
    }

    /// <summary>
    /// If the award window already exists, it refreshes the sign view in place; otherwise it opens
    /// the window in LAND_SIGN mode.
    /// </summary>
    void ListenerSignAwardClick()
    {
        LandingAwardWnd wnd = (LandingAwardWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LandingAward);
        if (wnd == null)
        {
            wnd = (LandingAwardWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LandingAward);
            if (wnd != null)
                wnd.LD = LandingAwardWnd.LANDDIALOG.LAND_SIGN;
        }
        else
            wnd.ShowSignAward();
    }

    void OnMoneyClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
    }

    /// <summary>
    /// Ignored while WndMgr reports a window showing, as PublicDialogEvent sets during its first
    /// 0.5 seconds. Otherwise it hides all windows, opens chat and, half a second later, asks the
    /// chat window to open its notice view.
    /// </summary>
    void OnGoToNotice()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        ChattingWnd wnd = (ChattingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_CHATTING);
        if (wnd != null)
        {
            StartCoroutine(OpenNotice(wnd.GetWndGameObject()));
        }
    }

    IEnumerator OpenNotice(GameObject _cw)
    {
        yield return new WaitForSeconds(.5f);
        // SendMessage with the default options logs an error if no component on _cw has
        // OnOpenGongGaoBtnClick.
        _cw.SendMessage("OnOpenGongGaoBtnClick");
    }

    void OnGoToGoldAward()
    {
        // Sends the reward type held by LandingAwardMgr. ListenerGoldAwardClick opens the window
        // in LAND_GoldAward mode when CLIENT_GET_GOLDAWARD is broadcast.
        SessionMgr.Instance().SendGetRebateInfo(Manager<LandingAwardMgr>.GetIns().type);
    }

    void ListenerGoldAwardClick()
    {
        LandingAwardWnd wnd = (LandingAwardWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LandingAward);
        if (wnd != null)
        {
            wnd.LD = LandingAwardWnd.LANDDIALOG.LAND_GoldAward;
        }
    }
}
