/*
 * Start hooks wnd.AddAwardItem to the VIP message. If VIP data is not loaded yet it requests it;
 * otherwise it fills the items at once. Both buttons unhook the listener before leaving.
 */
using UnityEngine;

public class RechargeDialogEvent : BaseEvent
{
    RechargeDialogWnd wnd;
    public RechargeDialogEvent()
    {

    }

    void Start()
    {
        wnd = (RechargeDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_RECHARGEDIALOG);
        Messenger.AddListener(EventID.ONeventRequestvipMessage, wnd.AddAwardItem);
        if (!Manager<VipPriviligeMgr>.GetIns().Loaded)
        {
            SessionMgr.Instance().SendIsGotVipPrivilegeAward(); //展示vip动画
            Debug.Log("SendIsGotVipPrivilegeAward");
        }
        else
            wnd.AddAwardItem();
    }

    public void OnCloseBtnClick()
    {
        Messenger.RemoveListener(EventID.ONeventRequestvipMessage, wnd.AddAwardItem);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_RECHARGEDIALOG);
    }

    void OnRechargeBtnClick()
    {
        Messenger.RemoveListener(EventID.ONeventRequestvipMessage, wnd.AddAwardItem);
        RechargeWnd rechargeWnd = (RechargeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
        if (rechargeWnd == null)
        {
            // If the recharge window fails to open, this dialog stays open, although its listener
            // is already removed.
            return;
        }
        WndMgr.Instance().CloseWnd(WndID.WND_ID_RECHARGEDIALOG);
    }
}
