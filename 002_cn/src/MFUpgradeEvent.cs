/*
 * Handles the upgrade window. Start caches the window. Exit closes it, and 0.3 seconds later
 * BroadBattleFinish broadcasts STRONG_LEAD_COMPLATED if the window's flag is set, then sends the
 * beginner-guide collider notice. OnGameShare builds text from tip 201434, the player level and
 * the share URL, and passes it to Main.CallShare. resetLocalPosition moves the up sprite to a
 * fixed spot after a chosen delay.
 */
using System;
using UnityEngine;

public class MFUpgradeEvent : BaseEvent
{
    private MFUpgradeWnd wnd;

    public MFUpgradeEvent()
    { }

    // Use this for initialization
    void Start ()
    {
        wnd=(MFUpgradeWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_MFUpgradeWnd);
    }

    void Exit()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_MFUpgradeWnd);
        // Runs after CloseWnd and reads the cached wnd, so the window object must still be valid.
        Invoke("BroadBattleFinish",0.3f);
    }

    void OnGameShare(){
        string shareText = BaseData.GetInst().GetTips(201434,PlayerInfo.GetIns().level,GameTools.GetShareUrlText);
        GameTools.GetMain().GetComponent<Main>().
            CallShare(shareText,"擎天柱 OnLine","test description",GameTools.GetShareUrl,Convert.ToString(2),GameTools.GetShareUrl,"擎天柱 OnLine",string.Empty,Main.shareTypes,"ScreenShot.png");
        
    }


    void BroadBattleFinish()
    {
		if (wnd.IsBroadBattleFinish) {
            Messenger.Broadcast (EventID.STRONG_LEAD_COMPLATED);
		}
		BeginnersGuideBroadcast ();
    }


	void BeginnersGuideBroadcast()
	{
		BeginnerGuideWnd f = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
		// Only sent below level 5, when the guide window exists and its strong guide is
		// unfinished.
		if (PlayerInfo.GetIns ().lv < 5 && f != null && !f.isStrongGuideFinished) {
			BeginnersGuideMessenger.Broadcast(BeginnersGuideMessenger.BeginnersGuideMessageType.NoticeWndEnableCollider, true);
		}
	}

	void resetLocalPositionInvoke(float time)
    {
        Invoke("resetLocalPosition", time);
    }

    void resetLocalPosition()
    {
        GameObject sprite_Up = GameTools.GetGameObject("MfUpgrade_Sprite_Up", this.gameObject);
        // Fixed x and y of 109 and 267; z is kept.
        sprite_Up.transform.localPosition = new Vector3(109, 267, sprite_Up.transform.localPosition.z);
    }

}
