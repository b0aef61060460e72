/*
 * Handles the dragon vein dialog's buttons. Show keeps the window manager's showing flag set for
 * 0.5 s and then calls ShowCompleted on the window. Go closes this dialog and the training window
 * and opens the lineup at the type given by the nest's Quality.
 */
using UnityEngine;
public class DragVeinDialogEvent : BaseEvent
{
    DragVeinDialogWnd wnd;
    void Start()
    {
        wnd = (DragVeinDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DragVeinDialog);
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        Invoke("ScaleEnd", 0.5f);
    }
    void ScaleEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DragVeinDialog);
    }
    void OnGoBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DragVeinDialog);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_TRAINING);
        LineUpWnd lineupWnd = (LineUpWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        if (lineupWnd != null)
        {
            lineupWnd.ShowCertainLineUp((LineUpMgr.LineUpType)(wnd.GetNestVo().Quality));
        }
    }
}
