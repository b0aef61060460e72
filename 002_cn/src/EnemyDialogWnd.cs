/*
 * Wires four child buttons by path to named click handlers. On every Show it runs the base display
 * and then sets the text of the child label named info to a fixed value.
 */
using UnityEngine;

public class EnemyDialogWnd : BaseWnd
{
    public EnemyDialogWnd()
    {

    }

    public override void InitEvent()
    {
        GameTools.EventClick(wndObject, "AttackBtn", "OnAttackBtnClick");
        GameTools.EventClick(wndObject, "AttentionBtn", "OnAttentionBtnClick");
        GameTools.EventClick(wndObject, "CloseBtn", "OnCloseBtnClick");
        GameTools.EventClick(wndObject, "LeaveMsgBtn", "OnLeaveMsgBtnClick");
    }

    public override void Show()
    {
        base.Show();
        ShowInformation();
    }

    private void ShowInformation()
    {
        UILabel info = wndObject.transform.FindChild("info").GetComponent<UILabel>();
        info.text = "111";
    }

}
