/*
 * Caches the last-hit reward window on Start, resets its list panel clip 0.5 s after Show, and
 * closes the window by id when the close button is pressed.
 */
using UnityEngine;
/// <summary>
/// 最后一击 奖励
/// </summary>
public class LastBossFightRewardEvent : BaseEvent
{
    private LastBossFightRewardWnd wnd;

    private void Start()
    {
        wnd = (LastBossFightRewardWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LastBossFightReward);
    }

    public void OnClickClose()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LastBossFightReward);
    }

    public override void Show()
    {
        base.Show();
        Invoke("WaitOtherWnd", 0.5f);
    }

    private void WaitOtherWnd()
    {
        GameTools.ResetPanelClip_Origin(wnd.lassBossRewardListPanel, true);
    }
}
