/*
 * Shows the filter window with the showing flag set for 0.5 s. The list panel clip is reset after
 * 0.1 s by a coroutine and again when MoveEnd runs. MoveEnd then clears the flag, tells the window
 * it is shown, and may fire guide step 2 for players below level 4. The page buttons forward to
 * the window.
 */
using System.Collections;
using UnityEngine;

public class FilterEvent : BaseEvent
{
    FilterWnd wnd;
    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        wnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        StartCoroutine(ResetClip());
        Invoke("MoveEnd", 0.5f);
    }

    IEnumerator ResetClip()
    {
        yield return new WaitForSeconds(0.1f);
        GameTools.ResetPanelClip_Origin(GameTools.GetComponent<UIPanel>("Fitler_Pnl_List", this.gameObject), true);
    }

    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
        BeginnerGuideWnd beginnerGuilde = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (PlayerInfo.GetIns().lv < 4 && beginnerGuilde != null && !beginnerGuilde.isStrongGuideFinished)//监听强制引导步骤
        {
            // The level check is repeated inside the broadcast method, so the step never fires at
            // level 4 or above.
            BeginnersGuideBroadcast();
        }

        GameTools.ResetPanelClip(wnd.Fitler_Pnl_List, true);
    }

    private void BeginnersGuideBroadcast()
    {
        if (PlayerInfo.GetIns().lv < 4)
        {
            BeginnersGuideMessenger.Broadcast<bool>(2, true);
        }
    }

    void OnPrePageClick()
    {
        wnd.PrePage();
    }

    void OnNextPageClick()
    {
        wnd.NextPage();
    }
}
