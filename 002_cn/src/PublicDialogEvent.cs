/*
 * On show, WndMgr is marked as showing for 0.5 seconds, after which the window is told its display
 * has completed. The three buttons forward the sender to the window's delegates when they are set.
 * Close shuts the dialog and, 0.45 seconds later, turns off the quit camera on Main.
 */
using UnityEngine;

public class PublicDialogEvent : BaseEvent
{
    PublicDialogWnd wnd;

    void Start()
    {
        wnd = (PublicDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_PublicDialogWnd);
    }

    public override void Show()
    {
        base.Show();
        // While this flag is true, PlayerInfoEvent.OnGoToNotice ignores clicks.
        WndMgr.Instance().SetShowing(true);
        Invoke("ScaleEnd", 0.5f);
    }

    void ScaleEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    void OnLeftBtn(GameObject sender)
    {
        if (null != wnd.leftDelegate) wnd.leftDelegate(sender);
    }

    void OnMidBtn(GameObject sender)
    {
        if (null != wnd.midDelegate) wnd.midDelegate(sender);
    }

    void OnRightBtn(GameObject sender)
    {
        if (null != wnd.rightDelegate) wnd.rightDelegate(sender);
    }

    void OnClose()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PublicDialogWnd);
        Invoke("SetQuitCameraDisactive", 0.45f);
    }

    private void SetQuitCameraDisactive()
    {
        GameTools.GetMain().GetComponent<Main>().SetQuitCameraActive(false);
    }
}
