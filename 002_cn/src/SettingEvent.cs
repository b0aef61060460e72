/*
 * Handles the settings window: its slide-in, the music toggle, and buttons that open other
 * windows, platform SDK pages, and back-to-login or quit dialogs. Show marks WndMgr as showing,
 * and 0.6 s later WaitOtherWnd schedules BeginMove. BeginMove slides the panel in and calls
 * MoveEnd after 0.5 s to clear that flag. Status holds the music setting, loaded from PlayerPrefs
 * in Start and saved on each toggle.
 */
using UnityEngine;

public class SettingEvent : BaseEvent
{
    private GameObject Setting_panel;
    /// <summary>
    /// Music state: 1 shows the closed label and any other value shows the open label;
    /// PlayerPrefs.GetInt yields 0 when nothing is saved.
    /// </summary>
    public int Status;
    private SettingWnd wnd;

    private void Activity()
    {
        WndMgr.Instance().ShowWnd(0x213);
    }

    private void AntiAddictionQuery(GameObject sender)
    {
        OutMgr.AntiAddictionQuery();
    }

    private void BackLogin()
    {
        // Returns silently if the dialog window can't be shown; the left button closes the dialog
        // and the right one calls Main.BackLoginDialogBack.
        PublicDialogWnd wnd = (PublicDialogWnd) WndMgr.Instance().ShowWnd(0x22b);
        if (wnd == null)
        {
            return;
        }
        wnd.SetDialogType(1);
        wnd.SetLeftBtnTitle("关闭");
        wnd.SetRightBtnTitle("返回登录");
        // Dialog body is the des field of mix data 0x312a2.
        string text = BaseData.GetInst().GetMixData(0x312a2)["des"].ToString();
        wnd.SetDialogContent(text);
        wnd.SetDialogTitle("返回登录");
        wnd.SetLeftDelegate(new PublicDialogWnd.ResponseDelegate(this.OnBackLoginDialogClose));
        wnd.SetRightDelegate(new PublicDialogWnd.ResponseDelegate(this.OnBackLoginDialogBack));
    }

    private void BeginMove()
    {
        this.Setting_panel.SetActive(true);
        // MoveFrom animates from y -2 to the panel's current position; the 0.5 s MoveEnd delay
        // matches the tween time.
        iTween.MoveFrom(this.Setting_panel, iTween.Hash(new object[] { "y", -2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic }));
        base.Invoke("MoveEnd", 0.5f);
        Music.getInit().PlaySound("FaerieShow");
    }

    public override void Close()
    {
        base.Close();
    }

    private void CDK()
    {
        WndMgr.Instance().ShowWnd(0x16b);
    }

    private void Gamehelp()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_GameHelp);
    }

    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        GameTools.GetPlayerInfoNotGongGao();
        this.wnd.ShowCompleted();
    }

    private void MusicSwitch()
    {
        // Flips Status between 0 and 1; any other stored value becomes 0.
        if (this.Status == 0)
        {
            this.Status = 1;
        }
        else
        {
            this.Status = 0;
        }
        PlayerPrefs.SetInt(LocalData.Instance().Status, this.Status);
        // The setting is persisted before muting, then Switch updates the labels to match.
        Music.getInit().Mute();
        this.Switch();
    }

    private void onShowQuitGameDialog()
    {
        PublicDialogWnd wnd = (PublicDialogWnd) WndMgr.Instance().ShowWnd(0x22b);
        if (wnd == null)
        {
            return;
        }
        wnd.SetDialogType(1);
        wnd.SetLeftBtnTitle("退出游戏");
        wnd.SetRightBtnTitle("返回游戏");
        string text = BaseData.GetInst().GetMixData(0x31294)["des"].ToString();
        wnd.SetDialogContent(text);
        wnd.SetDialogTitle("退出游戏");
        wnd.SetLeftDelegate(new PublicDialogWnd.ResponseDelegate(this.OnQuitGameDialogQuitGame));
        // The right button reuses OnBackLoginDialogClose, which only closes dialog 0x22b.
        wnd.SetRightDelegate(new PublicDialogWnd.ResponseDelegate(this.OnBackLoginDialogClose));
    }

    private void OnBackLoginDialogBack(GameObject sender)
    {
        GameTools.GetMain().GetComponent<Main>().BackLoginDialogBack();
    }

    private void OnBackLoginDialogClose(GameObject sender)
    {
        WndMgr.Instance().CloseWnd(0x22b);
    }

    private void OnQuitGameDialogGetInForum(GameObject sender)
    {
        GameTools.ShowTips(0x3125b);
    }

    private void OnQuitGameDialogQuitGame(GameObject sender)
    {
        // The platform SDK exit runs first when Main.isEixtPlat is set, then the application
        // quits.
        if (Main.isEixtPlat)
        {
            OutMgr.ExitSDK();
        }
        Application.Quit();
    }

    private void OtherPlatCenter()
    {
        OutMgr.OpenPlatUserCenter();
    }

    private void Opinion()
    {
        WndMgr.Instance().ShowWnd(0x211);
    }

    private void QuitGame()
    {
        // When Main.isShowSDKEixtDialog is set, the SDK's own exit dialog replaces the in-game
        // one.
        if (Main.isShowSDKEixtDialog)
        {
            OutMgr.ShowExitDialog();
        }
        else
        {
            this.onShowQuitGameDialog();
        }
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        this.Setting_panel = GameTools.GetGameObject("Setting_panel", base.gameObject);
        base.Invoke("WaitOtherWnd", 0.6f);
    }

    private void Start()
    {
        this.wnd = (SettingWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_SETTING);
        this.Status = PlayerPrefs.GetInt(LocalData.Instance().Status);
    }

    private void Switch()
    {
        if (this.Status == 1)
        {
            GameObject gameObject = GameTools.GetGameObject("Setting_text_MusicOpen", base.gameObject);
            gameObject.SetActive(false);
            GameObject obj3 = GameTools.GetGameObject("Setting_text_MusicClose", base.gameObject);
            obj3.SetActive(true);
        }
        else
        {
            GameObject obj4 = GameTools.GetGameObject("Setting_text_MusicOpen", base.gameObject);
            obj4.SetActive(true);
            GameObject obj5 = GameTools.GetGameObject("Setting_text_MusicClose", base.gameObject);
            obj5.SetActive(false);
        }
    }

    private void UpdateInfo()
    {
        Debug.Log("UpdateInfo");
        WndMgr.Instance().ShowWnd(0x221);
    }

    private void WaitOtherWnd()
    {
        // Zero-delay Invoke, so BeginMove is scheduled rather than run inline.
        base.Invoke("BeginMove", 0f);
    }
}
