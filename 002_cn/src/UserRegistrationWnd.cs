/*
 * Registration popup: the return and register buttons are bound to handlers by name, Show hands
 * only the panel child to the base, and Close uses the base's delayed close.
 */
using UnityEngine;
public class UserRegistrationWnd : SmallPopWndBase
{
    public UserRegistrationWnd()
    {

    }

    public override void InitEvent()
    {
        GameTools.EventClick("UserRegistration_btn_Return", wndObject, "OnReturnClick");
        GameTools.EventClick("UserRegistration_btn_Registration", wndObject, "OnRegistrationClick");
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("UserRegistration_panel", wndObject));
    }
    public override void Close()
    {
		base.delayClose ();
    }
}
