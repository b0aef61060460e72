using UnityEngine;
using Wnd;
using Vo;
public class EncouterRewardEvent : BaseEvent
{
    #region     --- 自定义方法 ---
    /// <summary>
    /// Closing this reward window always opens Award7Wnd next.
    /// </summary>
    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd((int)WndType.Award1Wnd);
        WndMgr.Instance().ShowWnd((int)WndType.Award7Wnd);
    }
    #endregion
}
