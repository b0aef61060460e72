/*
 * Root receiver: the close handler closes PopWndBase's window, and onLoad forwards the dialog
 * panel to it.
 */
using UnityEngine;

public class DialogPanelCloseEvent : MonoBehaviour {
	
	public PopWndBase PopWndBase { get; set; }
	
	void onPopWndBaseCloseBtnClick() {
		WndMgr.Instance().CloseWnd(PopWndBase.wndType);
	}
	

	void onLoad(DialogPanel_ExecuteInEditMode dp_eie){
		if(dp_eie != null)
			PopWndBase.LoadDialogPanel(dp_eie);
	}
}
