/*
 * Plays a movie before or after a battle and reports its end to a caller-supplied callback. Each
 * static Show method opens the window, adds the callback to its event and sends
 * playMovieByPrefabName with the movie type to the window object. The public finish methods invoke
 * whatever callbacks are subscribed to their event.
 */
using UnityEngine;

public class GuideMovieWnd : BaseWnd
{
    public GuideMovieWnd()
    {

    }

    private event OnBeforeBattleMovieFinished onBeforeBattleMovieFinishedFunc;
    private event OnAfterBattleMovieFinished onAfterBattleMovieFinishedFunc;

    public override void InitEvent()
    {
        base.InitEvent();
        GameTools.EventClick("GuideMovie_btnSkip", wndObject, "onSkip");
    }

    public override void Show()
    {
        base.Show();

        // Showing this window also turns on the first-login window's mask when that window exists.
        FirstLoginWnd firstLoginWnd = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);
        if (firstLoginWnd != null)
        {
            firstLoginWnd.SetMaskActive(true);
        }
    }

    public void onBeforeBattleMovieFinished()
    {
        if (onBeforeBattleMovieFinishedFunc != null)
        {
            onBeforeBattleMovieFinishedFunc();
        }
    }

    public void onAfterBattleMovieFinished()
    {
        if (onAfterBattleMovieFinishedFunc != null)
        {
            onAfterBattleMovieFinishedFunc();
        }
    }

    internal static void ShowBeforeBattleMovie(OnBeforeBattleMovieFinished onFinished)
    {
        // If WndMgr returns no GuideMovieWnd, the callback is never subscribed and no movie is
        // requested.
        var wnd = (WndMgr.Instance().ShowWnd(WndID.WND_ID_GuideMovie) as GuideMovieWnd);
        if (wnd == null)
        {
            return;
        }
        // The callback is added before the play message is sent, and this class never removes it.
        wnd.onBeforeBattleMovieFinishedFunc += onFinished;

        wnd.wndObject.SendMessage("playMovieByPrefabName", MovieType.BeforeBattleMovie);
    }

    internal static void ShowAfterBattleMovie(OnAfterBattleMovieFinished onFinished)
    {
        var wnd = (WndMgr.Instance().ShowWnd(WndID.WND_ID_GuideMovie) as GuideMovieWnd);
        if (wnd == null)
        {
            return;
        }
        wnd.onAfterBattleMovieFinishedFunc += onFinished;

        wnd.wndObject.SendMessage("playMovieByPrefabName", MovieType.AfterBattleMovie);
    }

    public delegate void OnBeforeBattleMovieFinished();
    public delegate void OnAfterBattleMovieFinished();
}
