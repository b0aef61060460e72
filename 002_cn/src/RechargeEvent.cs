/*
 * Binds the recharge window's buttons and messenger events to handlers. Start fetches the recharge
 * window and subscribes pay-opening handlers and window refresh methods to messenger events. It
 * then loads VIP awards, either by asking the server or from the already loaded VIP privilege
 * manager. Close unsubscribes each of those listeners. Clicking an award item opens an info window
 * chosen by the item's cType, and recharge clicks hand the button's UIData to OutMgr.
 */
using System.Collections;
using UnityEngine;

public class RechargeEvent : BaseEvent
{
    /// <summary>
    /// Recharge window fetched once in Start; the listeners Close removes are bound to this same
    /// instance.
    /// </summary>
    private RechargeWnd wnd;

    private void Start()
    {
        this.wnd = (RechargeWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_RECHARGE);
        // Both 14000 and 14029 open the platform pay view through OpenRechargeView.
        Messenger.AddListener(14000, new Callback(this.OpenRechargeView));
        Messenger.AddListener(14029, new Callback(this.OpenRechargeView));
        Messenger.AddListener(EventID.ONeventRequestvipMessage, new Callback(wnd.AddAwardItem));
        Messenger.AddListener(EventID.RechargeListinfo, new Callback(wnd.AddRechargeItem));
        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, new Callback(wnd.UpdateRechargeWnd));
        Messenger.AddListener(EventID.SESSION_VIPGET, new Callback(wnd.GetVipPrivilegeAward));
        // Awards are only loaded while the player's VIP level is below the window's maxVipLv; if
        // the VIP privilege manager has not loaded yet, a server request is sent instead of
        // filling the list here.
        if (PlayerInfo.GetIns().viplv < wnd.maxVipLv)
        {
            if (!Manager<VipPriviligeMgr>.GetIns().Loaded)
            {
                SessionMgr.Instance().SendIsGotVipPrivilegeAward();
            }
            else
            {
                wnd.AddAwardItem();
                this.SetAwardPanelClip();
            }
        }
        base.StartCoroutine(this.ResetRechargePanelClip());
    }

    public void SetAwardPanelClip()
    {
        base.StartCoroutine(this.ResetAwardPanelClip());
    }

    private IEnumerator ResetAwardPanelClip()
    {
        // Waiting 0.1 s puts the clip reset on a later frame than the call that started it.
        yield return new WaitForSeconds(0.1f);
        UIPanel panel = GameTools.GetComponent<UIPanel>("AwardPanel", base.gameObject);
        GameTools.ResetPanelClip_Origin(panel, true);
    }

    private IEnumerator ResetRechargePanelClip()
    {
        yield return new WaitForSeconds(0.1f);
        UIPanel panel = GameTools.GetComponent<UIPanel>("RechargePanel", base.gameObject);
        GameTools.ResetPanelClip_Origin(panel, true);
    }

    private void OnAwardItemClick(GameObject senderName)
    {
        // The index comes from the last character of the sender's name minus one: an object named
        // "AwardItem3" gives 3 - 1 = 2 and reads listAwardItemID[2]. Only a single trailing digit
        // is read, and a non-digit makes int.Parse throw.
        int num = int.Parse(senderName.name.Substring(senderName.name.Length - 1, 1)) - 1;
        int num2 = this.wnd.listAwardItemID[num];
        // cType selects the info window: 1 is follower, 2 is skill (looked up in skillDic), 4, 11,
        // 12 or 13 is equipment, and anything else opens the generic prop window.
        int num3 = int.Parse(BaseData.GetInst().GetPropData(num2)["cType"].ToString());
        if (num3 == 1)
        {
            FollowerInfoWnd wnd = (FollowerInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd != null)
            {
                wnd.ShowInfo(num2, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
        }
        else if (num3 == 2)
        {
            SkillInfoWnd wnd2 = (SkillInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (wnd2 != null)
            {
                wnd2.ShowInfo(-1, this.wnd.skillDic[num2], -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);
            }
        }
        else if ((((num3 == 4) || (num3 == 11)) || (num3 == 12)) || (num3 == 13))
        {
            EquipInfoWnd wnd3 = (EquipInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
            if (wnd3 != null)
            {
                wnd3.ShowInfo(num2, 0, EquipInfoWnd.BtnShowType.CloseOnly);
            }
        }
        else
        {
            PropInfoWnd wnd4 = (PropInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
            if (wnd4 != null)
            {
                wnd4.SetProp(num2, -1);
            }
        }
    }

    public override void Close()
    {
        base.Close();
        // New delegates match those added in Start because delegates compare equal by target and
        // method.
        Messenger.RemoveListener(14000, new Callback(this.OpenRechargeView));
        Messenger.RemoveListener(14029, new Callback(this.OpenRechargeView));
        Messenger.RemoveListener(EventID.ONeventRequestvipMessage, new Callback(this.wnd.AddAwardItem));
        Messenger.RemoveListener(EventID.RechargeListinfo, new Callback(this.wnd.AddRechargeItem));
        // The 10490 removal names GetVipPrivilegeAward, the method Start registered for that
        // event.
        Messenger.RemoveListener(EventID.SESSION_VIPGET, new Callback(this.wnd.GetVipPrivilegeAward));
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, new Callback(this.wnd.UpdateRechargeWnd));
    }

    private void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_RECHARGE);
    }

    private void OnRechargeClick(GameObject sender)
    {
        // The button's UIData.Data is passed as a string to OutMgr.SendRecharge.
        OutMgr.SendRecharge(sender.GetComponent<UIData>().Data.ToString());
    }

    private void OnVipPrivilegeClick()
    {
        WndMgr.Instance().ShowWnd(0x1e1);
    }

    private void OpenRechargeView()
    {
        OutMgr.OpenPay();
    }
}
