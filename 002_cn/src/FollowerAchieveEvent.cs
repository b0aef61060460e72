/*
 * Caches the follower achieve window at Start. Show holds the showing flag for 0.2 s, then MoveEnd
 * clears it and tells the window it is shown. The close button closes the window.
 */
using System;
using UnityEngine;

public class FollowerAchieveEvent : BaseEvent
{
    FollowerAchieveWnd wnd;

    void Start()
    {
        wnd = (FollowerAchieveWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FollowerAchieve);
    }


    public override void Show()
    {
        base.Show();

        WndMgr.Instance().SetShowing(true);

        Invoke("MoveEnd", 0.2f);
    }


    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FollowerAchieve);

    }


}
