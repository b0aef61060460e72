/*
 * Runs the top-ten reward window. Show waits 0.3 s, then resets the clipping of the list panel.
 * The claim button closes the window and clears the window manager's showing flag. It then empties
 * the boss battle list, notifies the server and refreshes the training window's boss panel. Last,
 * it shows a tip and closes the boss-fighting connection through the root ClientServer.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BossFightRewardTenEvent : BaseEvent
{
    private BossFightRewardTenWnd wnd;
    void Start()
    {
        wnd = (BossFightRewardTenWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BossFightRewardTen);
    }

    public override void Show()
    {
        base.Show();
        Invoke("WaitOtherWnd", 0.3f);
    }
    void WaitOtherWnd()
    {
        GameTools.ResetPanelClip_Origin(wnd.bossfightTenListPanel, true);
    }
    /// <summary>
    /// 点击领取按钮
    /// </summary>
    public void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BossFightRewardTen);
        WndMgr.Instance().SetShowing(false);
        // The list is cleared before SendBossBattle, matching the order used by the other boss
        // teardown paths.
        Manager<CombatBossMgr>.GetIns().getbattleList().Clear();
        //发送协议 告知服务端
        SessionMgr.Instance().SendBossBattle();
        TrainingWnd trainingWnd1 = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        trainingWnd1.GetWndGameObject().GetComponent<TrainingEvent>().trainingshowBossPanle();
        GameTools.ShowTips(201274);
        Utility.GetRoot().GetComponent<ClientServer>().CloseBossFighting();
    }

    public override void Close()
    {
        base.Close();

    }
}
