/*
 * Binds a change-password dialog's return and OK buttons to named handlers, opens only its panel
 * on Show with no mask, and closes through delayClose.
 */
using UnityEngine;

/// <summary>
/// 修改密码.
/// </summary>
public class ChangePasswordWnd : SmallPopWndBase
{
    /// <summary>
    /// 注册事件.
    /// </summary>
    public override void InitEvent()
    {
        GameTools.EventClick("ChangePassword_btn_Return", wndObject, "OnReturnBtnClick");
        GameTools.EventClick("ChangePassword_btn_OK", wndObject, "OnOKBtnClick");
    }

    /// <summary>
    /// 显示界面.
    /// </summary>
    public override void Show()
    {
        base.Show(GameTools.GetGameObject("ChangePassword_panel", wndObject));
    }

    /// <summary>
    /// 关闭界面.
    /// </summary>
    public override void Close()
    {
        delayClose();
    }
}
