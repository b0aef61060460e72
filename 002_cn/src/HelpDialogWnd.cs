/*
 * Help popup. Its static Show opens the window through WndMgr and fills in the title and
 * description, and the one-argument form supplies a fixed default title.
 */
using UnityEngine;

public class HelpDialogWnd : PopWndBase
{
    public HelpDialogWnd()
    {

    }

    public override void Show()
    {
        // Shows the panel with its mask and binds the close button each time the window is shown.
        Show(GameTools.GetGameObject("HelpDialog_panel", wndObject), GameTools.GetGameObject("HelpDialog_mask", wndObject));
        GameTools.EventClick("HelpDialogCloseBtn", wndObject, "OnCloseClick");
    }

    public override void Close()
    {
        delayClose();
    }

    private void SetMsg(string titleText, string desc)
    {
        setTitleText(titleText);
        UILabel LB_Desc = GameTools.GetComponent<UILabel>("HelpDialog_Desc", wndObject);
        LB_Desc.text = desc;
    }

    internal static void Show(string desc)
    {
        Show("帮助", desc);
    }

    internal static void Show(string titleText, string desc)
    {
        // If WndMgr returns no HelpDialogWnd, the text is dropped.
        HelpDialogWnd wnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_HelpDialogWnd) as HelpDialogWnd;
        if (wnd != null)
        {
            wnd.SetMsg(titleText, desc);
        }
    }
}
