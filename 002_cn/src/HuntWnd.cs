/*
 * Binds the exit, package and hunt buttons under the Bottom child to their named handlers.
 */
using UnityEngine;

public class HuntWnd : BaseWnd
{
    public override void InitEvent()
    {
        GameTools.EventClick(wndObject, "Bottom/exitBtn", "OnExitBtnClick");
        GameTools.EventClick(wndObject, "Bottom/packageBtn", "OnPackageBtnClick");
        GameTools.EventClick(wndObject, "Bottom/huntBtn", "OnHuntBtnClick");
    }
}
