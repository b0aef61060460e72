/*
 * Closing the drop window broadcasts a guide event and, after 0.5 seconds, a guide state change
 * for players below level 4. The equipment button hides all windows, opens the equipment window
 * and, one second later, shows its upgrade panel.
 */
using UnityEngine;

public class equipDropEvent : BaseEvent
{
	void closes()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_equipDrop);
		Messenger.Broadcast(EventID.BEGINNERS_GUIDE_DROP_CLOSE);
		Invoke("BeginnersGuideBroadcast",0.5f);
	}
	
	void equiplist()
	{
		WndMgr.Instance().HideAllWnd();
		WndMgr.Instance().SetShowing(false);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
		Invoke("delaySet", 1f);
	}

	void delaySet()
	{
		EquipWnd equipWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_EQUIP) as EquipWnd;
		if (equipWnd != null)
		{
			equipWnd.ShowCertainPanel(EquipWnd.OptType.UpGrade);
		}
	}

	private void BeginnersGuideBroadcast()
	{
		if (PlayerInfo.GetIns().lv < 4)
		{
			BeginnersGuideMessenger.Broadcast<bool>(BeginnersGuideMessenger.BEGINNERS_STATECHANGE,true);
		}
	}
}
