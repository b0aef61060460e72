/*
 * A feedback dialog window; InitEvent binds its close, quit and send buttons to their handler
 * names.
 */
using UnityEngine;

/// <summary>
/// 反馈小窗口.
/// </summary>
public class FeedbackDialogWnd : BaseWnd
{
	public FeedbackDialogWnd()
	{

    }

	public override  void InitEvent()
	{
		GameTools.EventClick(wndObject,"CloseBtn","OnCloseBtnClick");
		GameTools.EventClick(wndObject,"QuitBtn","OnQuitBtnClick");
		GameTools.EventClick(wndObject,"SendBtn","OnSendBtnClick");
	}
}
