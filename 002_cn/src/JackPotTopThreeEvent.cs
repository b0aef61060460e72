/*
 * Shows the top three of the jackpot pool ranking: Start caches the window, listens for message
 * 14038 and requests the ranking, and the reply redraws the panel.
 */
using UnityEngine;

public class JackPotTopThreeEvent : BaseEvent
{
    private JackPotTopThreeWnd jackPotThreeWnd;

    private void Start()
    {
        jackPotThreeWnd = (JackPotTopThreeWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_JackPotTopThree);
        Messenger.AddListener(14038, getPoolRankInfo);
        // The request goes out after the listener is added, so the reply cannot arrive unheard.
        SessionMgr.Instance().SendGetPoolRankInfo();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Close()
    {
        Messenger.RemoveListener(14038, getPoolRankInfo);
        base.Close();
    }

    // 首次发送协议后 回调的界面刷新操作
    public void getPoolRankInfo()
    {
        jackPotThreeWnd.showJackPotTopThreePanel();
    }
    /// <summary>
    ////关闭奖池列表 前3 名界面
    /// </summary>
    public void OnClickCloseBtn()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_JackPotTopThree);
    }

}
