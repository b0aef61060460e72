/*
 * Login popup: InitEvent binds the registration, login and change-password buttons by handler
 * name, Show hands the panel and mask children to the small-popup base, and Close defers to the
 * base's delayed close.
 */
using UnityEngine;

public class UserLoginWnd : SmallPopWndBase
{
    private GameObject UserLogin_panel;
    private GameObject UserLogin_mask;
    public UserLoginWnd()
    { }

    public override void InitEvent()
    {
        GameTools.EventClick("UserLogin_btn_Registration", wndObject, "Registration");
        GameTools.EventClick("UserLogin_btn_login", wndObject, "login");
        GameTools.EventClick("UserLogin_btn_ChangePW", wndObject, "OnChangePWBtnClick");
    }
    public override void Show()
    {
        Show(GameTools.GetGameObject("UserLogin_panel", wndObject), GameTools.GetGameObject("UserLogin_mask", wndObject));
    }
    public override void Close()
    {
		base.delayClose ();
    }
}
