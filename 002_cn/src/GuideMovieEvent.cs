/*
 * Plays a guide movie and reports its end to the guide movie window. Show plays the movie chosen
 * by _movieType when none is loaded yet, and playback starts 0.1 s after the movie prefab is
 * added. The finish event and a skip both run onFinished, which calls the window's callback for
 * the movie type and closes the window.
 */
using UnityEngine;

public class GuideMovieEvent : BaseEvent
{
    const string BeforeBattleMovie = "GuideMovie_VideoScreen_BeforeBattle";
    const string AfterBattleMovie = "GuideMovie_VideoScreen_AfterBattle";

    GuideMovieWnd _wnd;
    GameObject _moviePanel;
    GameObject _videoScreen;

    MobileMovieTexture m_movieTexture;

    /// <summary>
    /// Chooses the prefab and the finish callback; None plays nothing.
    /// </summary>
    MovieType _movieType;

    public GuideMovieEvent()
    {

    }

    public override void Show()
    {
        base.Show();
        _wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_GuideMovie) as GuideMovieWnd;
        _videoScreen = GameTools.GetGameObject("GuideMovie_VideoScreen", gameObject);
        _moviePanel = GameTools.GetGameObject("GuideMovie_MoviePanel", gameObject);
        _videoScreen.SetActive(true);
        if (m_movieTexture == null)
        {
            playMovieByPrefabName(_movieType);
        }
    }

    void playMovieByPrefabName(MovieType movieType)
    {
        this._movieType = movieType;

        // With no panel or type None, m_movieTexture stays null, so a later Show tries again.
        if (_moviePanel == null || movieType == MovieType.None)
            return;

        string prefabName = getPrefabName(movieType);
        
        GameObject go = NGUITools.AddChild(_moviePanel,PrefabMgr.Instance().GetPrefab(prefabName));
        go.transform.localEulerAngles = new Vector3(90, 180, 0);
        go.transform.localScale = new Vector3(64, 1, 96);

        m_movieTexture = go.GetComponent<MobileMovieTexture>();

        m_movieTexture.onFinished += onFinished;
        Invoke("onPlay",0.1f);
    }

    string getPrefabName(MovieType movieType)
    {
        switch (movieType)
        {
            case MovieType.BeforeBattleMovie:
                return BeforeBattleMovie;
            case MovieType.AfterBattleMovie:
                return AfterBattleMovie;
            default:
                break;
        }

        // Types without a prefab give null.
        return null;
    }

    void onPlay()
    {
        m_movieTexture.Play();

        // The video screen made active in Show is hidden once playback starts, and the speech
        // label is cleared.
        _videoScreen.SetActive(false);

        UILabel speakLb = GameTools.GetComponent<UILabel>("Label_Speek", gameObject);
        speakLb.text = string.Empty;
    }

    void onSkip()
    {
        m_movieTexture.Stop();
        onFinished();
    }

    void onFinished(MobileMovieTexture sender)
    {
        onFinished();
    }

    void onFinished()
    {
        UnityEngine.Debug.Log(m_movieTexture.Path+"视频播放完");

        switch (_movieType)
        {
            case MovieType.None:
                break;
            case MovieType.BeforeBattleMovie:
                _wnd.onBeforeBattleMovieFinished();
                break;
            case MovieType.AfterBattleMovie:
                _wnd.onAfterBattleMovieFinished();
                break;
            default:
                break;
        }

        WndMgr.Instance().CloseWnd(WndID.WND_ID_GuideMovie);

    }

    void onPauseAndPlay()
    {
        // Three-way toggle: pause while playing, resume when paused, otherwise start playback.
        if (m_movieTexture.isPlaying)
            m_movieTexture.pause = true;
        else if (m_movieTexture.pause)
            m_movieTexture.pause = false;
        else m_movieTexture.Play();
    }
}
