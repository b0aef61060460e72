/*
 * Dialog window that binds three buttons to handlers by name and sets the text of its child label
 * "info" each time it is shown.
 */
using UnityEngine;

public class AttentionDialogWnd : BaseWnd {

    public AttentionDialogWnd() { }

    public override void InitEvent() {
        // Paths here are direct children of wndObject.
        GameTools.EventClick(wndObject, "CancelAttentionBtn", "OnCancelAttentionBtnClick");
        GameTools.EventClick(wndObject, "CloseBtn", "OnCloseBtnClick");
        GameTools.EventClick(wndObject, "LeaveMsgBtn", "OnLeaveMsgBtnClick");
    }

    public override void Show() {
        base.Show();

        ShowInformation();
    }

    private void ShowInformation() {
        UILabel info = wndObject.transform.FindChild("info")
            .GetComponent<UILabel>();
        info.text = "111";
    }

}
