/*
 * Runs the landing-award window for three activities: per-day open-server rewards, daily sign-in
 * and spending rebates. Show registers reply listeners for each, schedules a clip reset and the
 * activity panel, and starts a one-second countdown. Click handlers store the clicked row in
 * clickGet and send a request. The matching listener then uses clickGet to swap that row's buttons
 * and pushes the rewards into GetUpShowWnd, which it reuses or opens. Close removes the listeners
 * and, if the countdown activity has ended, asks the server again for the rebate state.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

public class LandingAwardEvent : BaseEvent
{
    /// <summary>
    /// Event id of the open-server reward list ([get, day]): HandleGetOpenServerReward broadcasts
    /// it under its cmd, 14103, and PlayerInfoEvent opens this window on it.
    /// </summary>
    public const int RESLIGHTBTN = 14103;

    /// <summary>
    /// Grandparent of the last clicked claim button, i.e. the row the next reply listener updates.
    /// </summary>
    private GameObject clickGet;
    private LandingAwardWnd law;

    public override void Show()
    {
        law = (LandingAwardWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LandingAward);
        Messenger.AddListener<int[]>(14104, ListenerLaningAwardClick);
        Messenger.AddListener(14108, ListenerSignAwardClick);
        Messenger.AddListener<int>(10227, ListenerGoldAwardClick);
        base.Show();
        // Both delays run after base.Show, the panel at 0.1 s and the clip reset at 0.5 s.
        Invoke("GoOn", 0.5f);
        Invoke("showDialog", 0.1f);
        InvokeRepeating("GetDataCircle", 0f, 1f);
    }

    /// <summary>
    /// 计时器
    /// </summary>
    private void GetDataCircle()
    {
        if (law.isTimer == true)
        {
            StringBuilder sb = new StringBuilder();
            DateTime endTime = GameTools.GetDateTimeByTimeStamp(Manager<LandingAwardMgr>.GetIns().endTime);//获取活动的截止时间
            DateTime dtNow = System.DateTime.Now.Subtract(GlobalData.deltaSysTime);
            TimeSpan dtEnd = endTime.Subtract(dtNow);//获取已结束时间
            // The truncating int cast treats any remaining time under one second as ended.
            if ((int)dtEnd.TotalSeconds > 0)
            {
                if (dtEnd.Days > 0)
                {
                    sb.Append(dtEnd.Days);
                    sb.Append("天");
                }
                if (dtEnd.Hours > 0)
                {
                    sb.Append(dtEnd.Hours);
                    sb.Append("时");
                }
                if (dtEnd.Minutes > 0)
                {
                    sb.Append(dtEnd.Minutes);
                    sb.Append("分");
                }
                else if (dtEnd.Seconds > 0)
                {
                    sb.Append("1分");
                }
                law.landingAward_text_lab.text = "活动剩余时间:" + GameTools.EncodeColor(Color.red) + sb.ToString() + "[-]";
            }
            else
            {
                law.landingAward_text_lab.text = GameTools.EncodeColor(Color.red) + "活动已结束[-]";
            }
        }
    }
    /// <summary>
    /// 调整ClipRange
    /// </summary>
    private void GoOn()
    {
        GameTools.ResetPanelClip_Origin(law.landingAward_Pnl.GetComponent<UIPanel>(), true);//调整裁切位置
    }

    public override void Close()
    {
        Messenger.RemoveListener<int[]>(14104, ListenerLaningAwardClick);
        Messenger.RemoveListener(14108, ListenerSignAwardClick);
        Messenger.RemoveListener<int>(10227, ListenerGoldAwardClick);
        if (law.isTimer == true)
        {
            DateTime endTime = GameTools.GetDateTimeByTimeStamp(Manager<LandingAwardMgr>.GetIns().endTime);//获取活动的截止时间
            DateTime dtNow = System.DateTime.Now.Subtract(GlobalData.deltaSysTime);
            TimeSpan dtEnd = endTime.Subtract(dtNow);//获取已结束时间
            if (dtEnd.TotalSeconds <= 0)
            {
                SessionMgr.Instance().SendRebateIsOpen();
            }
        }
        base.Close();
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LandingAward);
    }

    /// <summary>
    /// 显示物品信息
    /// </summary>
    private void ShowWpInfo()
    {
        GameObject args = UICamera.currentTouch.current;

        UIData data = args.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }

        int _resID = (int)data.Data;
        PropType _type = BaseData.GetInst().GetInforType(_resID);

        switch (_type)
        {
            //跟随者
            case PropType.Follower:
                FollowerInfoWnd follower = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (follower == null)
                    return;

                follower.ShowInfo(_resID, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
                break;

            //装备
            case PropType.equip:
                EquipInfoWnd equip = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (equip == null)
                    return;

                equip.ShowInfo(_resID, -1, EquipInfoWnd.BtnShowType.CloseOnly);
                break;

            //技能
            case PropType.Skill:
                SkillInfoWnd skillInfo = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
                if (skillInfo == null)
                    return;
                skillInfo.ShowInfo(0, _resID, -1, SkillInfoWnd.BtnShowType.CloseOnly);
                break;

            default:
                PropInfoWnd propInfo = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (propInfo == null)
                    return;

                propInfo.SetProp(_resID, -1);
                break;
        }
    }

    /// <summary>
    /// 天数活动   领取奖励
    /// </summary>
    private void OnLaningAwardClick()
    {
        GameObject args = UICamera.currentTouch.current;
        // The row is two levels above the button; the reply listener finds the Have/get buttons
        // beneath it.
        clickGet = args.transform.parent.parent.gameObject;

        if (clickGet != null)
        {
            SessionMgr.Instance().SendOpenServerReward();
        }
    }

    private void OnNoClick()
    {
        GameTools.ShowTips(201488);
    }

    /// <summary>
    /// _sr[1] is the claimed day. Day 30 or above hides the open award entry on the player info
    /// window. Rewards come from mix data 400600 + day, e.g. day 3 reads 400603, and
    /// reward1..reward3 are added with number1..number3 until the first zero.
    /// </summary>
    private void ListenerLaningAwardClick(int[] _sr)
    {
        SessionMgr.Instance().SendRebateIsOpen();

        NGUITools.SetActive(GameTools.GetGameObject("LandingAward_Btn_Have", clickGet), true);

        UIImageButton btnGet = GameTools.GetComponent<UIImageButton>("LandingAward_Btn_get", clickGet);
        NGUITools.SetActive(btnGet.gameObject, false);
        if (_sr[1] >= 30)
        {
            PlayerInfoWnd playeInfoWnd = (PlayerInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_PLAYERINFO);
            if (playeInfoWnd != null)
            {
                playeInfoWnd.HideOpenAward();
            }
        }
        //奖励获取完成

        int resId = 400600 + _sr[1];
        IDictionary data = BaseData.GetInst().GetMixData(resId);
        GetUpShowWnd gus = (GetUpShowWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GetUpShow);
        if (gus == null)
        {
            gus = (GetUpShowWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_GetUpShow);
        }
        if (gus != null)
        {
            for (int i = 0; i < 3; ++i)
            {
                if (int.Parse(data["reward" + (i + 1)].ToString()) != 0)
                {
                    gus.AddItem(int.Parse(data["reward" + (i + 1)].ToString()), int.Parse(data["number" + (i + 1)].ToString()));
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 签到活动   领取奖励
    /// </summary>
    private void OnSignAwardClick()
    {
        GameObject args = UICamera.currentTouch.current;
        clickGet = args.transform.parent.parent.gameObject;

        UIData data = args.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }

        if (clickGet != null)
        {
            int[] sr = (int[])data.Data;
            // Type 2 claims cost gold. For sr = {2, 3} the third entry of GetNeedCountList is
            // compared, and when gold is short the recharge dialog opens instead of sending the
            // request.
            if (sr[0] == 2 && PlayerInfo.GetIns().gold < Manager<LandingAwardMgr>.GetIns().GetNeedCountList()[sr[1] - 1])
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
                return;
            }

            SessionMgr.Instance().SendGetDaySignReward(sr[0], sr[1]);
        }
    }

    private void OnNoSignClick()
    {
        GameTools.ShowTips(201313);
    }

    private void OnNoFinalSignClick()
    {
        GameTools.ShowTips(201314);
    }

    /// <summary>
    /// Refreshes sign-in and rebate state, disables the clicked row's claim collider so it cannot
    /// be pressed again, and shows the reward stored in LandingAwardMgr.
    /// </summary>
    private void ListenerSignAwardClick()
    {
        SessionMgr.Instance().SendGetDaySignInfo();
        SessionMgr.Instance().SendRebateIsOpen();
        GameTools.GetGameObject("LandingSign_Btn_get", clickGet).collider.enabled = false;
        GetUpShowWnd gus = (GetUpShowWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GetUpShow);
        if (gus == null)
        {
            gus = (GetUpShowWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_GetUpShow);
        }
        if (gus != null)
        {
            gus.AddItem(Manager<LandingAwardMgr>.GetIns().resid, Manager<LandingAwardMgr>.GetIns().count);
        }
    }

    /// <summary>
    /// 消费返利   领取奖励
    /// </summary>
    private void OnLaningAwardGoldClick()
    {
        GameObject args = UICamera.currentTouch.current;
        clickGet = args.transform.parent.parent.gameObject;

        UIData data = args.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }

        if (clickGet != null)
        {
            int instId = (int)data.Data;
            SessionMgr.Instance().SendGetRebate(instId, Manager<LandingAwardMgr>.GetIns().type);
        }
    }

    /// <summary>
    /// Finds the first rebate entry whose instid matches and adds its parallel ids/counts lists as
    /// rewards; no match adds nothing.
    /// </summary>
    private void ListenerGoldAwardClick(int _instid)
    {
        SessionMgr.Instance().SendRebateIsOpen();
        NGUITools.SetActive(GameTools.GetGameObject("LandingAwardGold_Btn_Have", clickGet), true);
        NGUITools.SetActive(GameTools.GetGameObject("LandingAwardGold_Btn_get", clickGet), false);

        GetUpShowWnd gus = (GetUpShowWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GetUpShow);
        if (gus == null)
        {
            gus = (GetUpShowWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_GetUpShow);
        }
        if (gus != null)
        {
            for (int i = 0; i < Manager<LandingAwardMgr>.GetIns().infos.Count; i++)
            {
                IDictionary val = (IDictionary)Manager<LandingAwardMgr>.GetIns().infos[i];
                if (int.Parse(val["instid"].ToString()) == _instid)
                {
                    IList ids = (IList)val["ids"];
                    IList counts = (IList)val["counts"];
                    for (int j = 0; j < ids.Count; ++j)
                    {
                        gus.AddItem(int.Parse(ids[j].ToString()), int.Parse(counts[j].ToString()));
                    }
                    break;
                }
            }
        }
    }

    private void OnNoGoldClick()
    {
        // The tip depends on the manager's rebate type: 1 gets one tip and every other value the
        // other.
        if (Manager<LandingAwardMgr>.GetIns().type == 1)
        {
            GameTools.ShowTips(201489);
        }
        else
        {
            GameTools.ShowTips(201490);
        }
    }

    /// <summary>
    /// Starts one delayed panel display according to law.LD; a value outside the three cases shows
    /// nothing.
    /// </summary>
    private void showDialog()
    {
        switch (law.LD)
        {
            case LandingAwardWnd.LANDDIALOG.LAND_SIGN:
                StartCoroutine(ShowSignAward(law));
                break;
            case LandingAwardWnd.LANDDIALOG.LAND_GoldAward:
                StartCoroutine(ShowGoldAward(law));
                break;
            case LandingAwardWnd.LANDDIALOG.LAND_Award:
                StartCoroutine(ShowAward(law, law.LInt));
                break;
        }
    }

    IEnumerator ShowSignAward(LandingAwardWnd law)
    {
        yield return new WaitForSeconds(0.55f);
        law.ShowSignAward();
    }

    IEnumerator ShowGoldAward(LandingAwardWnd law)
    {
        yield return new WaitForSeconds(0.55f);
        law.ShowXiaoFeiAward();
    }

    /// <summary>
    /// Waits 0.55 s more and then hands the stored day data to the window.
    /// </summary>
    IEnumerator ShowAward(LandingAwardWnd law, int[] sr)
    {
        yield return new WaitForSeconds(0.55f);
        law.ShowOpenAward(sr);
    }
}
