/*
 * Drives the reconnection prompt. Pressing reconnect shows a connecting state and starts a
 * once-per-second CheckConnect poll that hides the tips once the TCP socket reports connected. It
 * also restarts the connection step that matches Utility.stepStatus. Pressing close exits the SDK
 * when required and quits the application.
 */
using System.Collections;
using UnityEngine;

public class ReconnectionEvent : BaseEvent
{
    private string name = "ReconnectionEvent";
    private ReconnectionWnd wnd;
    private int tryConnectCount;

    private void Start()
    {
        this.wnd = (ReconnectionWnd) WndMgr.Instance().GetWnd(0x220);
    }

    public override void Show()
    {
        base.Show();
        base.StartCoroutine(this.resetPanelClip());
    }

    private IEnumerator resetPanelClip()
    {
        yield return new WaitForSeconds(0.3f);
        UIPanel panel = GameTools.GetComponent<UIPanel>("Panel_Reconnection", base.gameObject);
        GameTools.ResetPanelClip_Origin(panel, true);
    }

    /// <summary>
    /// Run by InvokeRepeating; cancelling the repeat here is what stops the poll.
    /// </summary>
    private void CheckConnect()
    {
        this.tryConnectCount++;
        if (JFSocket.GetInstance().GetTcpclientConnected())
        {
            base.CancelInvoke("CheckConnect");
            this.wnd.HideTips();
        }
    }

    public override void Close()
    {
        base.Close();
    }

    public void OnClickCloseButton()
    {
        if (Main.isEixtPlat)
        {
            OutMgr.ExitSDK();
        }
        this.name = "OnClickCloseButton";
        Application.Quit();
    }

    public void OnClickReconnectionButton()
    {
        if (this.wnd != null)
        {
            this.wnd.SetBtnEnabled(false);
        }
        this.wnd.ShowConnecting();
        this.tryConnectCount = 0;
        // The first check runs immediately (0 s delay), then every second until CheckConnect sees
        // a connection.
        base.InvokeRepeating("CheckConnect", 0f, 1f);
        UserLoginWnd wnd = (UserLoginWnd) WndMgr.Instance().GetWnd(0x219);
        if (wnd != null)
        {
            // Flags the login screen's event so the next login is handled as a reconnect.
            wnd.GetWndGameObject().GetComponent<UserLoginEvent>().IsReconnect = true;
        }
        ClientServer component = Utility.GetRoot().GetComponent<ClientServer>();
        // Statuses not listed fall through with no connect call, but game time is still updated
        // and the window closed.
        switch (Utility.stepStatus)
        {
            case Utility.Status.BeginConnect:
                component.ConnectGate();
                break;

            case Utility.Status.BeginConnect_Two:
                component.ConnectWWWGate();
                break;

            case Utility.Status.ConnectGateFinished:
                component.GoonStart();
                break;

            case Utility.Status.GateLogining:
            case Utility.Status.ConnectGameFinished:
            case Utility.Status.ConnectChatFinished:
                component.GameRerConnect();
                break;

            case Utility.Status.ConnectBossFinished:
                component.GameRerConnect();
                break;
        }
        component.UpdataGameTime();
        WndMgr.Instance().CloseWnd(0x220);
    }
}
