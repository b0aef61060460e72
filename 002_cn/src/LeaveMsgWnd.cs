/*
 * Message window whose close and quit buttons share one handler, with a separate send button; on
 * show it fills its "info" child label with a fixed text.
 */
using UnityEngine;
/// <summary>
/// 留言窗口管理
/// </summary>
public class LeaveMsgWnd : BaseWnd
{
    public override void InitEvent()
    {
        GameTools.EventClick(wndObject, "CloseBtn", "OnCloseBtnClick");
        GameTools.EventClick(wndObject, "QuitBtn", "OnCloseBtnClick");
        GameTools.EventClick(wndObject, "SendBtn", "OnSendBtnClick");
    }
    public override void Show()
    {
        base.Show();
        ShowInformation();
    }
    private void ShowInformation()
    {
        UILabel infoLabel = wndObject.transform.FindChild("info").GetComponent<UILabel>();
        infoLabel.text = "111";
    }
}
