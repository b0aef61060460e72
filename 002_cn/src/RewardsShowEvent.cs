/*
 * Shows the rewards window and resets its table panel clip 0.5 s after Show; closing clears
 * DropMgr's reward list and broadcasts event 0x270f.
 */
using UnityEngine;

public class RewardsShowEvent : BaseEvent
{
    private RewardsShowWnd _wnd;

    public override void Show()
    {
        base.Show();
        this._wnd = WndMgr.Instance().GetWnd(0x231) as RewardsShowWnd;
        base.Invoke("onResetPanelClip", 0.5f);
    }

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(0x231);
        Manager<DropMgr>.GetIns().rewards.Clear();
        Messenger.Broadcast(0x270f);
    }

    private void onResetPanelClip()
    {
        GameTools.ResetPanelClip(this._wnd.tblPanel, true);
    }
}
