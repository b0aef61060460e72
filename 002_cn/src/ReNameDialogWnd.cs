/*
 * Rename dialog that shows its panel with its mask and closes through delayClose.
 */
using UnityEngine;

public class ReNameDialogWnd : SmallPopWndBase
{
	public ReNameDialogWnd(){}

	public override void Show(){
        Show(GameTools.GetGameObject("ReNameDialog_panel", this.wndObject), GameTools.GetGameObject("ReNameDialog_mask", this.wndObject));
	}
	
	public override void Close()
	{
        this.delayClose();
	}
	
}
