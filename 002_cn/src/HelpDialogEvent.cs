/*
 * Closes the help dialog window when its close button is clicked.
 */
using UnityEngine;

public class HelpDialogEvent : BaseEvent
{
    public HelpDialogEvent()
	{

	}

    void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_HelpDialogWnd);
    }
}
