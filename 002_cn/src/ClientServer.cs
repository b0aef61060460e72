/*
 * Runs the client's links to the gateway, game, chat and boss servers through JFSocket, using
 * Unity coroutines and named Invoke timers. Most connects follow the same pattern: check
 * reachability, call Connection, then poll a connected flag with waits a few times. An End method
 * then either starts 60 s keep-alive timers and a poll that sends the login or enter message, or
 * hands off to the failure paths. Those paths are ReConnect and ReconnectConnectFailure, and both
 * show the reconnection window. Timers are found by method-name strings, so renaming a method
 * silently stops its Invoke. A 0.1 s timer also sends a day update once per day.
 */
using System;
using System.Collections;
using UnityEngine;

public class ClientServer : MonoBehaviour
{
    /// <summary>
    /// With the check running ten times a second, this flag makes the day update fire once during
    /// that second.
    /// </summary>
    private bool isDayUpdated;

    public void AddStartListener()
    {
        Messenger.AddListener(10228, ReconnectOver);
    }

    /// <summary>
    /// Closes all four sockets, including the gateway.
    /// </summary>
    public void CloseListener()
    {
        Messenger.RemoveListener(10228, ReconnectOver);
        ClearSocket();
    }

    public void StartCircle()
    {
        // Cancelling first keeps repeated calls from stacking duplicate 0.1 s timers.
        CancelInvoke("GetDataCircle");
        InvokeRepeating("GetDataCircle", 0f, 0.1f);
    }

    private void GetDataCircle()
    {
        DateTime dateTime = DateTime.Now.Subtract(GlobalData.deltaSysTime);
        // This counts seconds since midnight on the clock shifted by GlobalData.deltaSysTime.
        // Example: 00:00:01.4 gives 1 and fires, and 00:00:02 resets the flag.
        int totalSeconds = (int)dateTime.TimeOfDay.TotalSeconds;
        if (totalSeconds == 1)
        {
            if (!isDayUpdated)
            {
                isDayUpdated = true;
                SessionMgr.Instance().SendDayUpdate();
                Manager<ToggleMgr>.GetIns().Clear();
            }
        }
        else
        {
            isDayUpdated = false;
        }
    }

    public void ClearGameSocket()
    {
        // The gateway socket stays open here, unlike in ClearSocket.
        JFSocket.GetInstance().Closed(ServerType.GameServer);
        JFSocket.GetInstance().Closed(ServerType.BossServer);
        JFSocket.GetInstance().Closed(ServerType.ChatServer);
    }

    private void ClearSocket()
    {
        JFSocket.GetInstance().Closed(ServerType.GateWayServer);
        JFSocket.GetInstance().Closed(ServerType.GameServer);
        JFSocket.GetInstance().Closed(ServerType.BossServer);
        JFSocket.GetInstance().Closed(ServerType.ChatServer);
    }

    public bool InternetReachability()
    {
        // Carrier and LAN both count as online; NotReachable and any other value count as offline.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                GDebug.Log5("如果物理网络断开ReconnectConnectEnd!!!");
                return false;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                return true;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                return true;
            default:
                return false;
        }
    }

    public void WaitForCmd(float time = 10f)
    {
        // Schedules ReConnect after the delay unless StopWaitCmd cancels it first.
        Invoke("ReConnect", time);
    }

    public void StopWaitCmd()
    {
        CancelInvoke("ReConnect");
    }

    public void WaitForCmdGame(float time = 10f)
    {
        // Schedules ReconnectConnectFailure after the delay; StopForCmdGame cancels it.
        Invoke("ReconnectConnectFailure", time);
    }

    public void StopForCmdGame()
    {
        CancelInvoke("ReconnectConnectFailure");
    }

    public void WaitForCmdChat(float time = 10f)
    {
        // Schedules ChatRerConnect after the delay; StopForCmdChat cancels it.
        Invoke("ChatRerConnect", time);
    }

    public void StopForCmdChat()
    {
        CancelInvoke("ChatRerConnect");
    }

    public void BeginSendExLiveRQ()
    {
        // Once on the game server, the gateway keep-alive is stopped and that socket closed. The
        // game keep-alive is then sent every 60 s after a 5 s delay.
        CancelInvoke("RepeatSendLiveRQ");
        JFSocket.GetInstance().Closed(ServerType.GateWayServer);
        InvokeRepeating("RepeatSendExLiveRQ", 5f, 60f);
    }

    public void CancelInvokeChat()
    {
        CancelInvoke("RepeatSendChatLiveRQ");
    }

    public void BeginSendChatLiveRQ()
    {
        // The game keep-alive is cancelled before being restarted, so it is not doubled; the chat
        // keep-alive is added.
        CancelInvoke("RepeatSendExLiveRQ");
        InvokeRepeating("RepeatSendExLiveRQ", 5f, 60f);
        InvokeRepeating("RepeatSendChatLiveRQ", 5f, 60f);
    }

    public void CancelInvokeBoss()
    {
        CancelInvoke("RepeatSendBossLiveRQ");
    }

    public void BeginSendBossLiveRQ()
    {
        // Game and chat timers are cancelled and restarted alongside the new boss keep-alive, all
        // on the same 5 s / 60 s schedule.
        CancelInvoke("RepeatSendExLiveRQ");
        CancelInvoke("RepeatSendChatLiveRQ");
        InvokeRepeating("RepeatSendExLiveRQ", 5f, 60f);
        InvokeRepeating("RepeatSendBossLiveRQ", 5f, 60f);
        InvokeRepeating("RepeatSendChatLiveRQ", 5f, 60f);
    }

    private void RepeatSendLiveRQ()
    {
        SessionMgr.Instance().SendLiveRQ();
    }

    private void RepeatSendExLiveRQ()
    {
        SessionMgr.Instance().SendLiveExRQ();
    }

    private void RepeatSendChatLiveRQ()
    {
        SessionMgr.Instance().SendLiveChatRQ();
    }

    private void RepeatSendBossLiveRQ()
    {
        SessionMgr.Instance().SendLiveBossRQ();
    }

    public void ConnectGate()
    {
        // Offline, ReconnectConnectFailure runs after 1.5 s instead of a connect attempt.
        Utility.stepStatus = Utility.Status.BeginConnect;
        if (InternetReachability())
        {
            GDebug.Log5("BeginConnect::ConnectGate加载游戏!!!");
            StartCoroutine(ConnectGate(3));
        }
        else
        {
            WaitForCmdGame(1.5f);
        }
    }

    public void ConnectWWWGate()
    {
        if (InternetReachability())
        {
            GDebug.Log5("StartHTTPConnect加载游戏!!!");
            HJ_HTTP.Instance.StartHTTPConnect(Main.platformChannel);
            return;
        }
        WaitForCmd(1.5f);
        GDebug.Log5("ConnectWWWGateReConnectNo!!");
    }

    /// <summary>
    /// Waits for the next frame, then reports success to ConnectGateEnd without opening a socket;
    /// count is not read.
    /// </summary>
    private IEnumerator ConnectGate(int count)
    {
        yield return new WaitForSeconds(0f);
        ConnectGateEnd(true);
    }

    private void ConnectGateEnd(bool connected)
    {
        if (connected)
        {
            // While stepStatus as an integer is 0 or less, config loading starts: the
            // update-config path in debug, basic config data otherwise. At higher steps only the
            // gate keep-alive starts.
            if ((int)Utility.stepStatus <= 0)
            {
                if (Utility.IsDebug)
                {
                    Utility.GetRoot().SendMessage("fadeOut");
                    HJ_HTTP.Instance.StartHTTPConnect(Main.platformChannel);
                    Utility.GetRoot().GetComponent<Main>().LoadUpdateConfig_Callback();
                    return;
                }
                GDebug.Log5("LoadConfigBasicData:加载Load资源!!!");
                Utility.GetRoot().GetComponent<Main>().ReadConfigBasicData();
                return;
            }
            InvokeRepeating("RepeatSendLiveRQ", 5f, 60f);
        }
        else
        {
            GDebug.Log5("ConnectGateEnd Failed, Reconnect!");
            ReConnect();
        }
    }

    public void ConnectGame()
    {
        if (InternetReachability())
        {
            StartCoroutine(ConnectGame(3));
        }
        else
        {
            GameTools.ShowWait(1.5f);
        }
    }

    /// <summary>
    /// With count 3: connect, then up to three rounds of a 3 s wait and reconnect-if-down, so about
    /// 9 s at most before ConnectGameEnd decides.
    /// </summary>
    private IEnumerator ConnectGame(int count)
    {
        JFSocket.GetInstance().Connection(ServerType.GameServer);
        for (int i = 0; i < count; i++)
        {
            if (JFSocket.GetInstance().GetTcpclientExConnected())
                break;
            yield return new WaitForSeconds(3f);
            if (!JFSocket.GetInstance().GetTcpclientExConnected())
            {
                JFSocket.GetInstance().Connection(ServerType.GameServer);
            }
        }
        ConnectGameEnd();
    }

    private void ConnectGameEnd()
    {
        if (JFSocket.GetInstance().GetTcpclientExConnected())
        {
            // On success the keep-alive moves to the game server, and a 1 s poll sends enter-game
            // once the link reports connected.
            Utility.stepStatus = Utility.Status.ConnectGameFinished;
            BeginSendExLiveRQ();
            InvokeRepeating("UntilGameConnected", 0f, 1f);
            return;
        }
        GDebug.Log5("ConnectGameEnd Failed, Reconnect!");
        ReconnectConnectFailure();
    }

    public void GoonStart()
    {
        if (InternetReachability())
        {
            GDebug.Log5("ConnectGateAgain:连接网关!!!");
            StartCoroutine(ConnectGateAgain());
        }
        else
        {
            // Offline, only a 3 s wait animation is shown and no retry is scheduled here.
            GameTools.ShowWaitAni(3f);
        }
    }

    private IEnumerator ConnectGateAgain()
    {
        // The step is set to ConnectGateFinished before the attempt, whatever the outcome.
        Utility.stepStatus = Utility.Status.ConnectGateFinished;
        JFSocket.GetInstance().Connection(ServerType.GateWayServer);
        for (int i = 0; i < 3; i++)
        {
            if (JFSocket.GetInstance().GetTcpclientConnected())
                break;
            yield return new WaitForSeconds(3f);
            if (!JFSocket.GetInstance().GetTcpclientConnected())
            {
                JFSocket.GetInstance().Connection(ServerType.GateWayServer);
            }
        }
        GoonConnectEnd();
    }

    public void GoonConnectEnd()
    {
        if (JFSocket.GetInstance().GetTcpclientConnected())
        {
            // Restarts the day-check timer without duplicating it, since ReConnect's CancelInvoke
            // may have stopped it.
            CancelInvoke("GetDataCircle");
            InvokeRepeating("GetDataCircle", 0f, 0.1f);
            InvokeRepeating("RepeatSendLiveRQ", 5f, 60f);
            // Config loads only on the first successful gateway connect of the run.
            if (!GlobalData.isFirstRunApp)
            {
                GlobalData.isFirstRunApp = true;
                if (Utility.IsDebug)
                {
                    Utility.GetRoot().GetComponent<Main>().LoadUpdateConfig_Callback();
                }
                else
                {
                    Utility.GetRoot().GetComponent<Main>().ReadConfigUpdate();
                }
            }
        }
        else
        {
            ReConnect();
        }
        // The wait effect closes on both success and failure.
        GameTools.CloseWaitEffect();
    }

    public void GameRerConnect()
    {
        var lineUp = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        // A game reconnect is only attempted while the lineup window exists. Without that window,
        // an online client does nothing and an offline one gets a wait animation.
        if (lineUp != null)
        {
            if (InternetReachability())
            {
                GameTools.ShowWait(10f);
                GDebug.Log5("GameRerConnect:Game服务器!!!");
                // All keep-alives stop and the game, chat and boss sockets close before only the
                // game link is reopened.
                CancelInvoke("RepeatSendExLiveRQ");
                CancelInvoke("RepeatSendChatLiveRQ");
                CancelInvoke("RepeatSendBossLiveRQ");
                JFSocket.GetInstance().Closed(ServerType.GameServer);
                JFSocket.GetInstance().Closed(ServerType.ChatServer);
                JFSocket.GetInstance().Closed(ServerType.BossServer);
                StartCoroutine(ReconnectConnect(3));
            }
            else
            {
                GameTools.ShowWait(3f);
            }
        }
        else if (!InternetReachability())
        {
            GDebug.Log5("GameRerConnect:Game物理未断开服务器!!!");
            GameTools.ShowWaitAni(3f);
        }
    }

    private IEnumerator ReconnectConnect(int count)
    {
        JFSocket.GetInstance().Connection(ServerType.GameServer);
        for (int i = 0; i < count; i++)
        {
            if (JFSocket.GetInstance().GetTcpclientExConnected())
                break;
            yield return new WaitForSeconds(3f);
            if (!JFSocket.GetInstance().GetTcpclientExConnected())
            {
                JFSocket.GetInstance().Connection(ServerType.GameServer);
            }
        }
        ReconnectConnectEnd();
    }

    private void ReconnectConnectEnd()
    {
        GDebug.Log5("ReconnectConnectEnd连接游戏服");
        if (JFSocket.GetInstance().GetTcpclientExConnected())
        {
            Utility.stepStatus = Utility.Status.ConnectGameFinished;
            BeginSendExLiveRQ();
            // IFConnect stays true until ReconnectOver, the handler for message 10228, clears it
            // after the server answers SendReconnect.
            JFSocket.GetInstance().IFConnect = true;
            SessionMgr.Instance().SendReconnect(PlayerInfo.GetIns().playerId, PlayerInfo.GetIns().area);
            GameTools.ShowWait(1f);
        }
        else
        {
            GDebug.Log5("ConnectGameEnd Failed, Reconnect!");
            ReconnectConnectFailure();
        }
    }

    public void ChatRerConnect()
    {
        if (InternetReachability())
        {
            // The old chat socket and its keep-alive are dropped before reconnecting.
            JFSocket.GetInstance().Closed(ServerType.ChatServer);
            CancelInvoke("RepeatSendChatLiveRQ");
            StartCoroutine(ReconnectChatConnect(3));
        }
        else
        {
            GameTools.ShowWait(1.5f);
        }
    }

    private IEnumerator ReconnectChatConnect(int count)
    {
        JFSocket.GetInstance().Connection(ServerType.ChatServer);
        for (int i = 0; i < count; i++)
        {
            if (JFSocket.GetInstance().GetTcpclientChatConnected())
                break;
            // Chat retries wait 1.5 s each, so about 4.5 s for count 3.
            yield return new WaitForSeconds(1.5f);
            if (!JFSocket.GetInstance().GetTcpclientChatConnected())
            {
                JFSocket.GetInstance().Connection(ServerType.ChatServer);
            }
        }
        ReconnectChatConnectEnd();
    }

    private void ReconnectChatConnectEnd()
    {
        if (JFSocket.GetInstance().GetTcpclientChatConnected())
        {
            Utility.stepStatus = Utility.Status.ConnectGameFinished;
            BeginSendChatLiveRQ();
            StopForCmdChat();
            UntilChatConnected();
        }
        else
        {
            // A chat retry is scheduled 4 s later only while the game link is up; otherwise chat
            // stays down.
            if (JFSocket.GetInstance().GetTcpclientExConnected())
            {
                WaitForCmdChat(4f);
            }
            GDebug.Log5("ReconnectChatConnectEnd Failed, Reconnect!");
        }
    }

    public void ConnectBossServer()
    {
        if (InternetReachability())
        {
            GDebug.Log5("ConnectBossServer::检测boss否NONO连接");
            // The boss keep-alive stops and a click-blocking wait effect shows before ConnectBoss
            // closes the socket and reconnects.
            CancelInvoke("RepeatSendBossLiveRQ");
            GameTools.showWaitEffectClick();
            JFSocket.GetInstance().Closed(ServerType.BossServer);
            ConnectBoss();
        }
        else
        {
            GDebug.Log5("ConnectBossServer::ShowWaitShowWait");
            GameTools.ShowWait(1.5f);
        }
    }

    public void ConnectBoss()
    {
        if (InternetReachability())
        {
            JFSocket.GetInstance().Closed(ServerType.BossServer);
            StartCoroutine(ConnectBoss(3));
        }
        else
        {
            GameTools.ShowWait(1.5f);
        }
    }

    private IEnumerator ConnectBoss(int count)
    {
        Utility.stepStatus = Utility.Status.ConnectBossFinished;
        JFSocket.GetInstance().Connection(ServerType.BossServer);
        for (int i = 0; i < count; i++)
        {
            if (JFSocket.GetInstance().GetTcpclientBossConnected())
                break;
            yield return new WaitForSeconds(1.5f);
            if (!JFSocket.GetInstance().GetTcpclientBossConnected())
            {
                JFSocket.GetInstance().Connection(ServerType.BossServer);
            }
        }
        ConnectBossEnd();
    }

    private void ConnectBossEnd()
    {
        if (JFSocket.GetInstance().GetTcpclientBossConnected())
        {
            Utility.stepStatus = Utility.Status.ConnectBossFinished;
            BeginSendBossLiveRQ();
            // A 1 s poll sends enter-boss-game once the boss link reports connected.
            InvokeRepeating("UntilBossConnected", 0f, 1f);
            CloseWaitAndLoad();
        }
        else
        {
            GDebug.Log5("ConnectBossEnd Failed, Reconnect!");
            CloseWaitAndLoad();
            // On failure the player gets tip 201158, and the boss fight window closes 0.5 s later.
            GameTools.ShowTips(201158);
            Invoke("CloseBossFighting", 0.5f);
        }
    }

    private void CloseWaitAndLoad()
    {
        // Clears the showing flag, the battle-load window and every wait overlay, so no blocking
        // UI stays on top of what follows.
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
        Messenger.Broadcast(EventID.AddListDisap);
        GameTools.CloseWaitAll();
        GameTools.CloseWaitEffectClick();
    }

    private void ReconnectConnectFailure()
    {
        CloseWaitAndLoad();
        var reconnectionWnd = (ReconnectionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_Reconnection);
        // If the reconnection window is already open, it is refreshed: button on, failure message
        // shown, tip hidden 1 s later. Otherwise it is opened. Page movement is blocked in both
        // cases.
        if (reconnectionWnd != null)
        {
            Utility.enablePageMove = false;
            reconnectionWnd.SetBtnEnabled(true);
            reconnectionWnd.ShowConnectFailed();
            Invoke("HideConnectTips", 1f);
        }
        else
        {
            Utility.enablePageMove = false;
            WndMgr.Instance().ShowWnd(WndID.WND_ID_Reconnection);
        }
    }

    public void ReConnect()
    {
        CloseWaitAndLoad();
        // CancelInvoke() with no name stops every timer on this component: keep-alives, polls and
        // the day check. The early return below restarts none of them, apart from scheduling
        // HideConnectTips.
        CancelInvoke();
        var reconnectionWnd = (ReconnectionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_Reconnection);
        if (reconnectionWnd != null)
        {
            reconnectionWnd.SetBtnEnabled(true);
            reconnectionWnd.ShowConnectFailed();
            Invoke("HideConnectTips", 1f);
            return;
        }
        // Invoke timers run on scaled time, so a timeScale of 0 would stop them; resetting it
        // keeps the reconnection flow's timers running.
        Time.timeScale = 1f;
        Utility.enablePageMove = false;
        // The day check is restarted here after CancelInvoke cleared it.
        InvokeRepeating("GetDataCircle", 0f, 0.1f);
        ClearSocket();
        GameObject guideObj = GameObject.Find("BeginnerGuide(Clone)");
        // Turns off the beginner-guide mask collider, if that object exists, before the
        // reconnection window is shown.
        if (guideObj != null)
        {
            guideObj.GetComponent<BeginnerGuideEvent>().SetMaskColliderStatus(false);
        }
        // When soonQuit is set, sockets are closed but no reconnection window is opened.
        if (Utility.soonQuit)
        {
            return;
        }
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_Reconnection);
        Utility.ChearNetBytes();
    }

    public void InvokeUntilGateConnected()
    {
        InvokeRepeating("UntilGateConnected", 0f, 1f);
    }

    private void UntilGateConnected()
    {
        // Polls every second and cancels itself once the gateway is connected, then sends the
        // login. The area list is only requested while stepStatus is GateLogining.
        if (JFSocket.GetInstance().GetTcpclientConnected())
        {
            CancelInvoke("UntilGateConnected");
            string account = PlayerPrefs.GetString(LocalData.Instance().Account, string.Empty);
            OutMgr.SendLoginByOtherPlat();
            if (Utility.stepStatus == Utility.Status.GateLogining)
            {
                SessionMgr.Instance().SendGetAreaListRQ();
            }
        }
    }

    private void UntilGameConnected()
    {
        if (JFSocket.GetInstance().GetTcpclientExConnected())
        {
            // Cancels its own 1 s poll on the first connected tick and sends enter-game.
            CancelInvoke("UntilGameConnected");
            int serverid = PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId);
            OutMgr.SendEnterGameByOtherPlat();
        }
    }

    private void UntilChatConnected()
    {
        // This is called once from ReconnectChatConnectEnd, not on a timer, so if chat is not
        // connected it simply returns.
        if (JFSocket.GetInstance().GetTcpclientChatConnected())
        {
            CancelInvoke("UntilChatConnected");
            SessionMgr.Instance().SendConnectChatServer(PlayerInfo.GetIns().playerId, (uint)PlayerInfo.GetIns().area, PlayerInfo.GetIns().name, (uint)PlayerInfo.GetIns().viplv);
            GDebug.Log2("Re SendConnectChatServer");
        }
    }

    private void UntilBossConnected()
    {
        if (JFSocket.GetInstance().GetTcpclientBossConnected())
        {
            // The repeating timer is cancelled only after this send. While the boss link is down,
            // every 1 s tick calls ConnectBossServer again.
            SessionMgr.Instance().SendEnterBossgame(PlayerInfo.GetIns().playerId, PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
            CancelInvoke("UntilBossConnected");
            Debug.Log("Re SendEnterBossgame");
            return;
        }
        ConnectBossServer();
    }

    private void HideConnectTips()
    {
        var reconnectionWnd = (ReconnectionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_Reconnection);
        if (reconnectionWnd != null)
        {
            reconnectionWnd.HideTips();
        }
    }

    public void ReconnectOver()
    {
        // Handler for message 10228, registered in AddStartListener; it finishes a game-server
        // reconnect.
        UpdataGameTime();
        CloseWaitAndLoad();
        JFSocket.GetInstance().IFConnect = false;
        GDebug.Log5("接收短线重练的消息::ReconnectOver");
        Utility.enablePageMove = true;
        // A delay of 0 runs ChatRerConnect on a later timer tick, reopening chat after the game
        // link returns.
        WaitForCmdChat(0f);
        SessionMgr.Instance().SendGetPowerInfoRQ();
        var boss = (BossFightingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BOSS_FIGHTING);
        // If the boss fight window is open, the client re-enters the battlefield on the restored
        // game link.
        if (boss != null)
        {
            SessionMgr.Instance().SendEnterBattleField();
        }
        OpenInterface();
    }

    public void OpenInterface()
    {
        Messenger.Broadcast(EventID.GameDisconnection);
    }

    public void UpdataGameTime()
    {
        // Only the day of the month is compared. Example: entered on the 5th and now the 6th
        // resets the time and clears ToggleMgr.
        if (GlobalData.enterGameTime.Day != DateTime.Now.Day)
        {
            GlobalData.enterGameTime = DateTime.Now;
            Manager<ToggleMgr>.GetIns().Clear();
        }
    }

    public void CloseBossFighting()
    {
        GameTools.CloseWaitEffectClick();
        BossFightingWnd boss = (BossFightingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BOSS_FIGHTING);
        // The socket and window are closed only while the boss fight window exists.
        if (boss != null)
        {
            CloseBossServer();
            WndMgr.Instance().CloseWnd(WndID.WND_ID_BOSS_FIGHTING);
        }
    }

    public void CloseBossServer()
    {
        // After the boss link closes, the game and chat keep-alives are restarted in place of the
        // boss one.
        JFSocket.GetInstance().Closed(ServerType.BossServer);
        CancelInvoke("RepeatSendBossLiveRQ");
        BeginSendChatLiveRQ();
    }
}
