/*
 * Wires a CD-key dialog to its handlers: the close and turn-off buttons both go to
 * OnCloseBtnClick, and the exchange button goes to OnExchangeBtnClick. Show opens the panel
 * together with its mask, and Close defers to delayClose.
 */
using UnityEngine;

/// <summary>
/// CD-KEY兑换.
/// </summary>
public class CDKeyDialogWnd : SmallPopWndBase
{
    /// <summary>
    /// 注册事件.
    /// </summary>
    public override void InitEvent()
    {
        GameTools.EventClick("CDKeyDialog_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("CDKeyDialog_Btn_TurnOff", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("CDKeyDialog_Btn_Exchange", wndObject, "OnExchangeBtnClick");
    }

    /// <summary>
    /// 显示界面.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("CDKeyDialog_panel", wndObject),
                GameTools.GetGameObject("CDKeyDialog_mask", wndObject));
    }

    /// <summary>
    /// 关闭界面.
    /// </summary>
    public override void Close()
    {
        delayClose();
    }
}
