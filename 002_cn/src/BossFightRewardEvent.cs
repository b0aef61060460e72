/*
 * Runs the boss reward window. Show waits 0.4 s, then resets the clipping of the reward list
 * panel. The claim button closes the window and then branches on CombatBossMgr. If the boss is
 * dead and the player is flagged top-ten, it opens the top-ten reward window. If the boss is dead
 * otherwise, it clears the battle list, notifies the server and returns to the training boss
 * panel. If the boss is alive, it only marks the fighting window as back on its GUI.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BossFightRewardEvent : BaseEvent
{
    private BossFightRewardWnd wnd;
    void Start()
    {
        wnd = (BossFightRewardWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BossFightReward);
    }

    public override void Show()
    {
        base.Show();
        // The panel clip is reset after a delay rather than at once; the delay is fixed at 0.4 s.
        Invoke("WaitOtherWnd", 0.4f);
    }
    void WaitOtherWnd()
    {
        GameTools.ResetPanelClip_Origin(wnd.BossFightRewardListPanel, true);
    }
    /// <summary>
    /// 点击领取按钮
    /// </summary>
    public void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BossFightReward);
        if (Manager<CombatBossMgr>.GetIns().IsBossDie)
        {
            if (Manager<CombatBossMgr>.GetIns().IsTopTen)
            {
              // The flag is cleared before the top-ten window opens, so a later claim on a dead
              // boss takes the server-notify branch instead.
              Manager<CombatBossMgr>.GetIns().IsTopTen = false;
              WndMgr.Instance().ShowWnd(WndID.WND_ID_BossFightRewardTen);
            }
            else
            {
                Manager<CombatBossMgr>.GetIns().getbattleList().Clear();
                //发送协议 告知服务端
                SessionMgr.Instance().SendBossBattle();
                TrainingWnd trainingWnd1 = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
                trainingWnd1.GetWndGameObject().GetComponent<TrainingEvent>().trainingshowBossPanle();

                GameTools.ShowTips(201274);
            } 
        }
        else
        {
            BossFightingWnd bossFightingWnd= (BossFightingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BOSS_FIGHTING);
            if (bossFightingWnd != null)
            {
                bossFightingWnd.IsInBossFihtGUI = true;
            }
        }
    }

    public override void Close()
    {
        base.Close();

    }
}
