/// <summary>
/// Binds the top-right close button and the bottom OK button by path to the single OnCloseBtnClick
/// handler.
/// </summary>
public class EncouterRewardWnd : BaseWnd {

    public EncouterRewardWnd()
    {
    }

    public override void InitEvent()
    {
        GameTools.EventClick(wndObject, "TopRight/GameObject/closeBtn", "OnCloseBtnClick");
        GameTools.EventClick(wndObject, "Bottom/GameObject/okBtn", "OnCloseBtnClick");
    }
}
