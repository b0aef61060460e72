/*
 * Wraps BaseWnd for pop-up windows that slide in from the bottom. Show(panel, mask, args) stores
 * the panel and optional mask, shows the window, then plays PopWndHelper's bottom-in animation on
 * them. delayClose later plays the bottom-out animation on the same stored objects, so a
 * panel-taking Show must run before closing for the exit animation to play.
 */
using UnityEngine;

/// <summary>
///  继承popwnd的windows的原型类
/// </summary>
public class ListPopWndBase : BaseWnd
{
    private GameObject _panel;
    private GameObject _mask;

    public ListPopWndBase() : base()
    { }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// base.Show runs before the null check, so a null panel still shows the window and only skips
    /// the animation; the fields are overwritten on every call, including with null.
    /// </summary>
    public virtual void Show(GameObject panel, GameObject mask, params object[] args)
    {
        _panel = panel;
        _mask = mask;

        base.Show();
        if (_panel == null)
        {
            Debug.Log("_helpPanel is null");
            return;
        }

        //动画
        wndShowAnimation(_panel, _mask, args); 
    }

    public virtual void Show(GameObject panel, params object[] args)
    {
        Show(panel, null, args);
    }

    /// <summary>
    /// If no panel was stored by an earlier Show, only base.delayClose runs and the exit animation
    /// is skipped.
    /// </summary>
    public virtual void delayClose(params object[] args)
    {
        base.delayClose();
        if (_panel == null)
        {
            Debug.Log("_panel is null");
            return;
        }

        wndCloseAnimation(_panel, _mask, args);
    }

    public virtual void Close(params object[] args)
    {
        delayClose(args);
    }

    private void wndShowAnimation(GameObject panel, GameObject mask, params object[] args)
    {
        PopWndHelper.WndShowAnimation_BottomIn(panel, mask, args);
    }

    private void wndCloseAnimation(GameObject panel, GameObject mask, params object[] args)
    {
        PopWndHelper.WndCloseAnimation_BottomOut(panel, mask, args);
    }
}
