/*
 * Sets up a private-chat dialog. InitEvent runs the base class's setup first, then routes the
 * close and turn-off buttons to OnClickCloseBtn and the exchange button to OnClickSendBtn. Show
 * opens the panel and mask, and Close calls delayClose.
 */
using UnityEngine;

/// <summary>
/// 私聊对话.
/// </summary>
public class ChattingDialogWnd : SmallPopWndBase
{
    /// <summary>
    /// 注册事件.
    /// </summary>
    public override void InitEvent()
    {
        base.InitEvent();
        GameTools.EventClick("ChattingDialog_Btn_Close", wndObject, "OnClickCloseBtn");
        GameTools.EventClick("ChattingDialog_Btn_TurnOff", wndObject, "OnClickCloseBtn");
        GameTools.EventClick("ChattingDialog_Btn_Exchange", wndObject, "OnClickSendBtn");
    }

    /// <summary>
    /// 显示界面.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("ChattingDialog_panel", wndObject),
                GameTools.GetGameObject("ChattingDialog_mask", wndObject));
    }

    /// <summary>
    /// 关闭界面.
    /// </summary>
    public override void Close()
    {
        delayClose();
    }
}
