/// <summary>
/// Window that binds only its back button's click to OnBackBtnClick.
/// </summary>
public class CustomServiceDialogWnd : BaseWnd
{
	public override void InitEvent()
	{
		GameTools.EventClick(wndObject, "Anchor/Panel/BackBtn", "OnBackBtnClick");
	}
}
