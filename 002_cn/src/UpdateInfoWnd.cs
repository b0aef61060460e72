/*
 * Shows a popup built from an info panel and a mask. Its close button is bound by name to
 * onCloseBtn, and it closes through delayClose.
 */
using UnityEngine;

public class UpdateInfoWnd : PopWndBase
{
	public UpdateInfoWnd()
	{
	}

	public override void InitEvent()
	{
		base.InitEvent();
		GameTools.EventClick("UpdateInfo_CloseBtn", this.wndObject, "onCloseBtn");
	}

	public override void Show()
	{
		base.Show(GameTools.GetGameObject("UpdateInfo_info_panel", this.wndObject), GameTools.GetGameObject("UpdateInfo_info_mask", this.wndObject), new object[0]);
	}

	public override void Close()
	{
		this.delayClose();
	}
}
