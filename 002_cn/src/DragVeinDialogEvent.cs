using UnityEngine;
using Wnd;
using Vo;
public class DragVeinDialogEvent : BaseEvent
{
    DragVeinDialogWnd wnd;
    void Start()
    {
        wnd = (DragVeinDialogWnd)WndMgr.Instance().GetWnd((int)WndType.DragVeinDialogWnd);
    }

    /// <summary>
    /// Keeps the window manager flagged as showing for the 0.5 s open animation, then clears the
    /// flag and lets the window finish setting up.
    /// </summary>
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
        WndMgr.Instance().CloseWnd((int)WndType.DragVeinDialogWnd);
    }
    void OnGoBtnClick()
    {
        WndMgr.Instance().CloseWnd((int)WndType.DragVeinDialogWnd);
        WndMgr.Instance().CloseWnd((int)WndType.TrainingWnd);
        LineUpWnd lineupWnd = (LineUpWnd)WndMgr.Instance().ShowWnd((int)WndType.LineUpWnd);
        if (lineupWnd != null)
        {
            // Opens the lineup that matches the nest, using its Quality cast directly to a lineup
            // type.
            lineupWnd.ShowCertainLineUp((LineUpMgr.LineUpType)(wnd.GetNestVo().Quality));
        }
    }
}
