/*
 * Drives the VIP privilege window. On start it listens for the award-status and award-claim
 * events, and requests the award status if the manager has not loaded it. Clicking an item opens
 * the info window that matches the item's cType. Claiming an award records which objects to swap,
 * and UpdateShow later swaps them, marks the level as claimed and shows the award window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class VipPrivilegeEvent : BaseEvent
{
    private VipPrivilegeWnd wnd;
    private string oldKey;//需要隐藏的Key
    private string newKey;//需要显示的Key
    private int indexkey;
    private char[] awardItemName;
    void Start()
    {
        wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_VIP_PRIVILEGE) as VipPrivilegeWnd;
        Messenger.AddListener(EventID.ONeventRequestvipMessage, HandIsGotVipPrivilegeAward);
        Messenger.AddListener(EventID.SESSION_VIPGET, UpdateShow);
        StartCoroutine(ResetPanelClip());
        // TrimEnd uses this as a set of characters, not as a suffix: from "3AwardItem(Clone)"
        // every trailing character in the set is removed, leaving "3", since digits are not in the
        // set.
        awardItemName = "AwardItem(Clone)".ToCharArray();
        if (!Manager<VipPriviligeMgr>.GetIns().Loaded)
        {
            Debug.Log("call SessionMgr.Instance ().SendIsGotVipPrivilegeAward");
            SessionMgr.Instance().SendIsGotVipPrivilegeAward();
        }
    }
    public override void Close()
    {
        base.Close();
    }

    void HandIsGotVipPrivilegeAward()
    {
        Debug.Log("call HandIsGotVipPrivilegeAward");
        // The IsAddVipItem flag on the window keeps repeated status replies from adding the items
        // twice.
        if (!wnd.IsAddVipItem)
        {
            wnd.AddVIPItem();
            wnd.UpdateVipItemposition();//调整位置
            wnd.IsAddVipItem = true; 
        }
    }

    IEnumerator ResetPanelClip()
    {
        yield return new WaitForSeconds(0.2f);
        GameTools.ResetPanelClip_Origin(GameTools.GetComponent<UIPanel>("VIPDropPanel", gameObject), true);
    }

    void OnAwardItemClick(GameObject senderName)
    {
        string name = senderName.name.TrimEnd(awardItemName);
        GDebug.Log5(name);
        int index = int.Parse(name);
        int ResId = wnd.listIconId[index];
        Debug.Log("ResId is " + ResId);
        // The prop table's cType picks the info window; the skill case also needs a level, read
        // from wnd.skillDic by the same resource id.
        int cType = int.Parse(BaseData.GetInst().GetPropData(ResId)["cType"].ToString());
        if (cType == 1) 
        {
            FollowerInfoWnd followerWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO) as FollowerInfoWnd;
            if (followerWnd == null) 
                return;
            followerWnd.ShowInfo(ResId, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
        }
        else if (cType == 2) 
        {
            SkillInfoWnd skillWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO) as SkillInfoWnd;
            if (skillWnd == null) 
                return;
            int level = wnd.skillDic[ResId];
            skillWnd.ShowInfo(-1, level, -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);
        }
        else if (cType == 4 || cType == 11 || cType == 12 || cType == 13)
        {
            EquipInfoWnd equipWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO) as EquipInfoWnd;
            if (equipWnd == null)
                return;
            equipWnd.ShowInfo(ResId, 0,EquipInfoWnd.BtnShowType.CloseOnly);
        }
        else 
        {
            PropInfoWnd propInfoWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO) as PropInfoWnd;
            if (propInfoWnd == null)
                return;
            propInfoWnd.SetProp(ResId, -1);
        }
    }

    void OnGetAwardClick(GameObject sender)
    {
        // The parent's UIData holds a one-based index; the names of the clicked object and of its
        // claimed sprite are kept for UpdateShow.
        indexkey = (int)sender.transform.parent.gameObject.GetComponent<UIData>().Data;
        SessionMgr.Instance().SendVIPGet((uint)indexkey);
        oldKey = sender.name;
        newKey = "VipItemHaveGotAwardSprite" + indexkey;
        GDebug.Log5(sender.name);
    }

    void OnRechargeClick()
    {
        // Closes this window first, which also removes both listeners, then opens the recharge
        // window unless it already exists.
        OnCloseClick();
        if (WndMgr.Instance().GetWnd(WndID.VipRechargeAward_Wnd) == null)
        {
            Debug.Log("Vip Show Recharge");
            WndMgr.Instance().ShowWnd(WndID.VipRechargeAward_Wnd);
        }
    }

    void OnCloseClick()
    {
        Messenger.RemoveListener(EventID.SESSION_VIPGET, UpdateShow);
        Messenger.RemoveListener(EventID.ONeventRequestvipMessage, HandIsGotVipPrivilegeAward);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_VIP_PRIVILEGE);
    }

    void UpdateShow()
    {
        // Depends on OnGetAwardClick having set oldKey, newKey and indexkey before the claim event
        // arrives.
        GameObject oldObj = wnd.changeObjDic[oldKey];
        oldObj.SetActive(false);
        GameObject newObj = wnd.changeObjDic[newKey];
        newObj.SetActive(true);
        // The list is zero-based, so index 3 marks slot 2; the award status is then requested
        // again.
        Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward[indexkey - 1] = 1;
        SessionMgr.Instance().SendIsGotVipPrivilegeAward();
        Manager<ReceiveAwardMgr>.GetIns().nVip = indexkey - 1;
        WndMgr.Instance().ShowWnd(WndID.VipUpdateAward_Wnd);
    }
}
