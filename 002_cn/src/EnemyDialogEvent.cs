/*
 * Every button on the enemy dialog (attack, attention, leave message and close) only closes that
 * dialog; none of them does anything else here.
 */
using UnityEngine;

public class EnemyDialogEvent : BaseEvent
{

    public void OnAttackBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ENEMYDIALOG);
    }
    public void OnAttentionBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ENEMYDIALOG);
    }
    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ENEMYDIALOG);
    }
    public void OnLeaveMsgBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ENEMYDIALOG);
    }
}
