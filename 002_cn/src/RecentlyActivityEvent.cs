/*
 * The close button shuts the window. An item click hides all windows, then opens the adventure or
 * recharge window by the UIData string on the sender. Any other string only hides the windows.
 */
using UnityEngine;
public class RecentlyActivityEvent : BaseEvent
{
   
    public RecentlyActivityEvent()
    {

    }
    void btn_colos()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_RecentlyActivity);
    }
    private void OnBagItemBtnClick(GameObject sender)
    {
        string type = sender.GetComponent<UIData>().Data.ToString();
        WndMgr.Instance().HideAllWnd();
        if (type == "聚宝界面")
        {
            AdventureWnd wnd = (AdventureWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_Adventure);
            if (wnd != null && wnd != null)
            {
               // Opens the adventure window with MoneyGold as its first item type.
               wnd.firstItemType = AdventureWnd.ItemType.MoneyGold;
            }
        }
        else if (type == "充值界面")
        {
            RechargeWnd wnd = (RechargeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
        }
    }
}
