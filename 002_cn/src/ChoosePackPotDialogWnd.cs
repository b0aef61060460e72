/*
 * Drives a stat-choice dialog with a close button and four choice buttons for attack, defence, hp
 * and agility, each bound by handler name. Show caches the panel and its mask. Close starts the
 * delayed close, then shrinks the panel over 0.25 s and fades the mask to transparent over 0.2 s,
 * so it depends on Show having run.
 */
using UnityEngine;

public class ChoosePackPotDialogWnd : BaseWnd
{
	private GameObject dialog_panel;
	private GameObject dialog_mask;
	
	public override void InitEvent()
	{
		GameTools.EventClick("ChoosePackPotDialog_Btn_Close", wndObject, "OnCloseBtnClick");
		GameTools.EventClick("ChoosePackPotDialog_Btn_Attack", wndObject, "OnAttackBtnClick");
		GameTools.EventClick("ChoosePackPotDialog_Btn_Defence", wndObject, "OnDefenceBtnClick");
		GameTools.EventClick("ChoosePackPotDialog_Btn_Hp", wndObject, "OnHpBtnClick");
		GameTools.EventClick("ChoosePackPotDialog_Btn_Agility", wndObject, "OnAgilityBtnClick");
	}
	
	public override void Show ()
	{
		base.Show();
		
		dialog_panel = GameTools.GetGameObject("ChoosePackPotDialog_panel", wndObject);
		dialog_mask = GameTools.GetGameObject("ChoosePackPotDialog_mask", wndObject);
		
	}
	public override void Close()
	{
		base.delayClose();
		
		iTween.ScaleTo (dialog_panel, iTween.Hash ("scale", new Vector3 (0.001f, 0.001f, 0.001f), "time", 0.25f, "easetype", "easeInCubic"));
		TweenColor.Begin (dialog_mask, 0.2f, new Color(0f,0f,0f,0f));
	}
	
}
