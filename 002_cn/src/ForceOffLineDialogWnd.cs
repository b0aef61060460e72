using UnityEngine;

/// <summary>
/// 强制下线. Shown when the server logs this account out (another login); the player can only
/// quit or go back to the login.
/// </summary>
public class ForceOffLineDialogWnd : SmallPopWndBase
{
    /// <summary>
    /// 注册事件.
    /// </summary>
    public override void InitEvent()
    {
        GameTools.EventClick("ForceOffLineDialog_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("ForceOffLineDialog_Btn_ReLogin", wndObject, "OnReLoginBtnClick");
    }

    /// <summary>
    /// 显示界面.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("ForceOffLineDialog_panel", wndObject),
                GameTools.GetGameObject("ForceOffLineDialog_mask", wndObject));
    }

    /// <summary>
    /// 关闭界面.
    /// </summary>
    public override void Close()
    {
        delayClose();
    }
}
