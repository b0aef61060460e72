/*
 * Closing the encounter reward window opens the Award7 window in its place.
 */
using UnityEngine;
public class EncouterRewardEvent : BaseEvent
{
    #region     --- 自定义方法 ---
    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ENCOUTER_REWARD);
        WndMgr.Instance().ShowWnd(WndID.Award7Wnd);
    }
    #endregion
}
