/*
 * Handles the drop prop window. Close hides it and broadcasts OnChatShowNotice. Open requests bag
 * info and, 0.3 seconds later, tries to use the prop held in DropMgr.resid. Ids 71801 to 71804 are
 * used only when their paired key getter returns the expected value. Otherwise a tip names the box
 * from PackageMgr.GetKey.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PropInfodropEvent : BaseEvent
{
    void Start()
    {

    }
    void closes()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PropInfoDrop);
        Messenger.Broadcast(EventID.OnChatShowNotice);
    }
    /// <summary>
    /// 点击按钮进行使用
    /// </summary>
    void open()
    {
        SessionMgr.Instance().SendGetBagInfoRQ();
        GetGameServer();
    }
    public void GetGameServer()
    {
        StartCoroutine(Delay());
    }
    IEnumerator Delay()
    {
        // The check runs after a fixed wait, not after a reply event to the bag request sent in
        // open.
        yield return new WaitForSeconds(0.3f);
        if (DropMgr.GetIns().resid == 71801 || DropMgr.GetIns().resid == 71802 || DropMgr.GetIns().resid == 71803 || DropMgr.GetIns().resid == 71804)
        {
            if ((PackageMgr.GetIns().GetGoldenKey() == 71851 && DropMgr.GetIns().resid == 71801) || (PackageMgr.GetIns().GetSilverKey() == 71852 && DropMgr.GetIns().resid == 71802) ||
                (PackageMgr.GetIns().GetBrasskeys() == 71853 && DropMgr.GetIns().resid == 71803) || (PackageMgr.GetIns().GetWoodenkey() == 71854 && DropMgr.GetIns().resid == 71804))
            {
                SessionMgr.Instance().SendUseProp((uint)DropMgr.GetIns().resid);
            }
            else if ((PackageMgr.GetIns().GetGoldenKey() != 71851 && DropMgr.GetIns().resid == 71801) || (PackageMgr.GetIns().GetSilverKey() != 71852 && DropMgr.GetIns().resid == 71802) ||
                (PackageMgr.GetIns().GetBrasskeys() != 71853 && DropMgr.GetIns().resid == 71803) || (PackageMgr.GetIns().GetWoodenkey() != 71854 && DropMgr.GetIns().resid == 71804))
            {
                int boxId = PackageMgr.GetIns().GetKey(DropMgr.GetIns().resid);
                string namess = BaseData.GetInst().GetPropData(boxId)[GameDataKey.Prop_Name].ToString();
                GameTools.ShowTips(ReflectionData.Notics_KeyNotUse, namess);
            }
        }
        else
        {
            // Any other resid is sent for use without a key check.
            SessionMgr.Instance().SendUseProp((uint)DropMgr.GetIns().resid);
        }
    }
}
