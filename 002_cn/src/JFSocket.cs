/*
 * Keeps four TCP connections, to a gateway, game, boss and chat server, sends JSON command strings
 * over them and collects what they return. Connection opens a link through TryConnect, which waits
 * up to the timeout while CallBackMethod completes the connect, stores the client in the matching
 * field and starts that link's read loop. Each read loop decodes bytes through Utility.SpliteNet,
 * splits the text on backticks and appends every non-empty piece to one static map under a rising
 * ID, then issues the next read. SendMessage routes outgoing text by a type code to one of four
 * senders, which encrypt and write it, or ask ClientServer to reconnect when the link is down.
 * Closed shuts a link and hands recovery back to ClientServer.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;
using System.Collections.Generic;
using MiniJSON;
using System.Threading;

/// <summary>
/// Used as one shared instance through GetInstance; the receive map is static, so every read
/// callback writes into the same store.
/// </summary>
public class JFSocket {
    /// <summary>
    /// Receive buffers, one per link, each sized to its client's ReceiveBufferSize when a read loop
    /// starts; the gateway loop reuses data across reads while the other three allocate a fresh
    /// buffer before every read.
    /// </summary>
    private byte[] data;
    private byte[] dataEx;
    private byte[] dataBoss;
    private byte[] dataChat;
    private TcpClient tclient;
    public TcpClient tclientEx;
    private TcpClient tclientboss;
    private TcpClient tclientChat;
    private static JFSocket instance;
    public  string   ipaddress = "203.0.113.10";
    public  int port = 8102;
    public  string   GameIp;
    public  int GamePort=0;
    public  string bossIp = "0";
    public  int bossPort=0;
    public  string ChatIp = "0";
    public  int ChatPort=0;
    public bool duankai;
    /// <summary>
    /// Last ID handed out by UpdateReciveData; 0 means nothing has been received yet, since key 0
    /// is the constructor's empty entry.
    /// </summary>
    private int reciveID;
    private bool IsConnectionSuccessful = false;
    private Exception socketexception;
    public string connectInfo;
    private bool ifConnect = false;
    private string encrypt_key = "ENCRYPTION_KEY_PLACEHOLDER";
    /// <summary>
    /// Connect wait in milliseconds that Connection passes to TryConnect.
    /// </summary>
    int timeout = 3000;
    /// <summary>
    /// Counts of reads on the game, boss and chat links whose decoded text did not end in '#', kept
    /// per link and only ever incremented.
    /// </summary>
    private int num=0;
    private int bossnum=0;
    private int Chatnum=0;
    /// <summary>
    /// Selects the read loop CallBackMethod starts: 0 gateway, 1 game, 2 boss, 3 chat, and -1
    /// before any Connection call.
    /// </summary>
    private int currConnectServerIndex = -1;
    /// <summary>
    /// Shared by all four read loops, which call UpdateReciveData from thread-pool callbacks, and
    /// read by the game through GetReciveDataMap; each use locks the map.
    /// </summary>
    static Dictionary<int, string> reciveDataMap = new Dictionary<int, string>();
    /// <summary>
    /// Signalled by CallBackMethod when a connect attempt finishes either way; TryConnect resets it
    /// first and then blocks on it.
    /// </summary>
    private ManualResetEvent TimeoutObject = new ManualResetEvent(false);

    /// <summary>
    /// Placeholder clients keep the Connected getters and Closed from meeting null before any link
    /// is opened. Key 0 is seeded with an empty string; because the map is static, a second
    /// construction would make Add throw on the existing key, which GetInstance avoids by building
    /// only once.
    /// </summary>
    public JFSocket() {
        tclient = new TcpClient();
        tclientEx = new TcpClient();
        tclientboss = new TcpClient();
        tclientChat = new TcpClient();
        reciveDataMap.Add(0,"");
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static JFSocket GetInstance() {
        if (instance == null)
        {
            instance = new JFSocket();
        }
        return instance;
    }
    public TcpClient GetSocket() {
        return tclient;
    }
    public bool IFConnect {
        get { return ifConnect; } set { ifConnect = value; }
    }
    
    /// <summary>
    /// Each case records the read-loop index before connecting so CallBackMethod knows which field
    /// and loop to use. Failures from TryConnect, either a timeout or the stored connect error, are
    /// swallowed here, so the field keeps its previous client and the caller learns of failure only
    /// through the Connected getters or connectInfo.
    /// </summary>
    public void Connection(ServerType type) {
        switch (type)
        {
            case ServerType.GateWayServer:
                try
                {
                    currConnectServerIndex = 0;
                    tclient = TryConnect(ipaddress,port, timeout);                   
                }
                catch (Exception e)
                {
                }
                break;
            case ServerType.GameServer:
                try
                {
                    currConnectServerIndex = 1;
                    tclientEx = TryConnect(GameIp,GamePort,timeout);
                }
                catch (Exception e)
                {
                }
                break;
            case ServerType.BossServer:
                try
                {
                    currConnectServerIndex = 2;
                    tclientboss = TryConnect(bossIp,bossPort,timeout);
                }
                catch (Exception e)
                {
                }

                break;
            case ServerType.ChatServer:
                try
                {
                    currConnectServerIndex = 3;
                    tclientChat = TryConnect(ChatIp,ChatPort, timeout);
                }
                catch (Exception e)
                {
                }
                break;
        }
    }

    /// <summary>
    /// The increment and the Add happen under one lock so two loops finishing at once cannot take
    /// the same ID; IDs start at 1, so the first message gets 1 and the second 2, and GetReciveID
    /// exposes the latest for polling.
    /// </summary>
    public void UpdateReciveData(string data) {
        lock (reciveDataMap) {
            reciveID++;
            reciveDataMap.Add(reciveID, data);
        }
    }

    public Dictionary<int, string> GetReciveDataMap() {
        return reciveDataMap;
    }

    public int GetReciveID() {
        lock (reciveDataMap) {
            return reciveID;
        }
    }

    /// <summary>
    /// Gateway read loop, started by CallBackMethod or SendGateMsg, which re-arms itself after
    /// every read and reuses data as its buffer. Channel 0 is passed to SpliteNet here and to
    /// ClearNetBytesOne on failure; once an exception is caught no further read is issued, so the
    /// loop ends.
    /// </summary>
    public void ReceiveMessage(IAsyncResult ar) {
        try
        {
            int bytesRead = tclient.GetStream().EndRead(ar);
            string recvtep = Utility.SpliteNet(data, encrypt_key, 0, bytesRead);
            if (recvtep != null)
            {
                // Both entries are the same backtick, so text like "a`b`" splits into "a", "b" and
                // "", and the empty piece is skipped below.
                char[] split = new char[2] { '`', '`' };
                string[] recv = recvtep.Split(split);
                for (int i = 0; i < recv.Length; i++)
                {
                    if (recv[i].Length > 0)
                    {
                        GDebug.Log5("net:" + recv[i]);
                        UpdateReciveData(recv[i]);
                    }
                }
            }
            // A zero-byte read means the peer closed the stream.
            if (bytesRead < 1)
            {
                GDebug.Log2("net stop received!");
                Closed(ServerType.GateWayServer);
                return;
            }
            // Reached only for a positive byte count, so a closed stream never gets another read.
            tclient.GetStream().BeginRead(data, 0, System.Convert.ToInt32(tclient.ReceiveBufferSize), ReceiveMessage, null);
        }
        catch (Exception e)
        {
            GDebug.Log2("net exception: " + e);
            Utility.ClearNetBytesOne(0);
        }
    }
    /// <summary>
    /// Game read loop on channel 1. It returns without re-arming if the client is no longer
    /// connected. Decoded text is dispatched only when it ends with '#'; otherwise the read is
    /// simply re-armed and num grows by one.
    /// </summary>
    public void ReceiveMessageEx(IAsyncResult ar)
    {
        if (!tclientEx.Connected) return;
        try
        {
            int bytesRead = tclientEx.GetStream().EndRead(ar);
            string recvtep = Utility.SpliteNet(dataEx, encrypt_key, 1, bytesRead);
            if (recvtep != null && recvtep.Length > 0 && recvtep.Substring(recvtep.Length - 1) == "#") {
                char[] split = new char[2] { '`', '`' };
                string[] recv = recvtep.Split(split);
                foreach (string rev in recv)
                {
                    if (rev != string.Empty) 
                    {
                        GDebug.Log5("Ex:" + rev);
                        UpdateReciveData(rev);
                    }
                }
                // In this branch the messages are stored before the zero-byte check, so text
                // returned for an empty read still reaches the map before the link is closed.
                if (bytesRead < 1)
                {
                    GDebug.Log2("ex stop receive");
                    Closed(ServerType.GameServer);
                    return;
                }
                bytesRead = 0;
                // A new array for every read, so the buffer just handed to SpliteNet is not the
                // one the next read fills.
                dataEx = new byte[tclientEx.ReceiveBufferSize];
                tclientEx.GetStream().BeginRead(dataEx, 0, System.Convert.ToInt32(tclientEx.ReceiveBufferSize), ReceiveMessageEx, null);
            }
            else {
                if (bytesRead < 1) { Closed(ServerType.GameServer); return; } // the peer closed the stream
                dataEx = new byte[tclientEx.ReceiveBufferSize];
                tclientEx.GetStream().BeginRead(dataEx, 0, System.Convert.ToInt32(tclientEx.ReceiveBufferSize), ReceiveMessageEx, null);
                num += 1;
            }
        }
        catch (Exception e)
        {
            GDebug.Log2("ex exception: " + e);
            Utility.ClearNetBytesOne(1);
        }
    }


    /// <summary>
    /// Boss read loop on channel 2, following the same steps as ReceiveMessageEx, with bossnum
    /// counting reads that did not end in '#'.
    /// </summary>
    public void ReceiveMessageboss(IAsyncResult ar)
    {
        try
        {
            int bytesRead = tclientboss.GetStream().EndRead(ar);
            string recvtep = Utility.SpliteNet(dataBoss, encrypt_key, 2, bytesRead);
            if (recvtep != null && recvtep.Length>0 && recvtep.Substring(recvtep.Length-1)=="#")
            {
                char[] split = new char[2] { '`', '`' };
                string[] recv = recvtep.Split(split);
                foreach (string rev in recv)
                {
                    if (rev != string.Empty)
                    {
                        GDebug.Log5("boss:" + rev);
                        UpdateReciveData(rev);
                    }
                }
                if (bytesRead < 1)
                {
                    GDebug.Log2("boss stop receive");
                    Closed(ServerType.BossServer);
                    return;
                }
                	
                bytesRead = 0;
                dataBoss = new byte[tclientboss.ReceiveBufferSize];
                tclientboss.GetStream().BeginRead(dataBoss, 0, System.Convert.ToInt32(tclientboss.ReceiveBufferSize), ReceiveMessageboss, null);
            }
            else
            {
                if (bytesRead < 1) { Closed(ServerType.BossServer); return; } // the peer closed the stream
                dataBoss = new byte[tclientboss.ReceiveBufferSize];
                tclientboss.GetStream().BeginRead(dataBoss, 0, System.Convert.ToInt32(tclientboss.ReceiveBufferSize), ReceiveMessageboss, null);
                bossnum += 1;
            }
        }
        catch (Exception e)
        {
            GDebug.Log2("boss exception: " + e);
            Utility.ClearNetBytesOne(2);
        }
    }
    /// <summary>
    /// Chat read loop on channel 3, the same pattern as the game and boss loops, with Chatnum
    /// counting reads without a trailing '#'.
    /// </summary>
    public void ReceiveMessageChat(IAsyncResult ar)
    {
        try
        {
            int bytesRead = tclientChat.GetStream().EndRead(ar);
            string recvtep = Utility.SpliteNet(dataChat, encrypt_key, 3, bytesRead);
            if (recvtep != null && recvtep.Length > 0 && recvtep.Substring(recvtep.Length - 1) == "#")
            {
                char[] split = new char[2] { '`', '`' };
                string[] recv = recvtep.Split(split);
                foreach (string rev in recv)
                {
                    if (rev != string.Empty)
                    {
                        GDebug.Log5("chat:" + rev);
                        UpdateReciveData(rev);
                    }
                }
                if (bytesRead < 1)
                {
                    GDebug.Log2("chat stop receive");
                    Closed(ServerType.ChatServer);
                    return;
                }
                bytesRead = 0;
                dataChat = new byte[tclientChat.ReceiveBufferSize];
                tclientChat.GetStream().BeginRead(dataChat, 0, System.Convert.ToInt32(tclientChat.ReceiveBufferSize), ReceiveMessageChat, null);
            }
            else
            {
                if (bytesRead < 1) { Closed(ServerType.ChatServer); return; } // the peer closed the stream
                dataChat = new byte[tclientChat.ReceiveBufferSize];
                tclientChat.GetStream().BeginRead(dataChat, 0, System.Convert.ToInt32(tclientChat.ReceiveBufferSize), ReceiveMessageChat, null);
                Chatnum += 1;
            }
        }
        catch (Exception e)
        {
            GDebug.Log2("chat exception: " + e);
            Utility.ClearNetBytesOne(3);
        }
    }
    /// <summary>
    /// Type codes here are -1 gateway, 0 boss, 1 game and 2 chat, which differs from the
    /// currConnectServerIndex numbering. The message must be JSON with a numeric cmd field; if
    /// parsing fails, the catch logs it and nothing is sent.
    /// </summary>
    public void SendMessage(String message, int type) {
        try
        {
            IDictionary dic = (IDictionary)Json.Deserialize(message);
            uint cmd = uint.Parse(dic["cmd"].ToString());
            // Command 10034 is handed to Session for resending before any send decision, so it is
            // recorded even when the gate below drops it.
            if (cmd == 10034)
            {
                Utility.GetRoot().GetComponent<Session>().SetReSendMessage(message, type);
            }
            // While IFConnect is true, only gateway traffic and command 10228 pass; anything else
            // shows a ten-second wait and is dropped, not queued.
            if (IFConnect && type != -1 && cmd != 10228) {
                GameTools.ShowWait(10f);
                return;
            }
            switch (type)
            {
                case -1:
                    SendGateMsg(message);
                    break;
                case 0:
                    SendBossMsg(message);
                    break;
                case 1:
                    SendGameMsg(message);
                    break;
                case 2:
                    SendChatMsg(message);
                    break;
                default:
                    break;
            }
        }
        catch (System.Exception e) {
            UnityEngine.Debug.Log("send message : "+ e);
        }
    }

    /// <summary>
    /// If the gateway link is down, it builds a new client, connects synchronously without the
    /// TryConnect timeout, starts the read loop and calls itself once more, which then takes the
    /// write branch. If the new client still reports no connection, the message is not sent. Only
    /// SocketException triggers ClientServer.ReConnect; other exceptions reach SendMessage's catch.
    /// </summary>
    void SendGateMsg(String message)
    {
        try 
        {
            if (!tclient.Connected)
            {
                tclient.Close();
                tclient = new TcpClient();
                tclient.Connect(ipaddress, port);
                data = new byte[tclient.ReceiveBufferSize];
                if (tclient.Connected) {
                    tclient.GetStream().BeginRead(data, 0, System.Convert.ToInt32(tclient.ReceiveBufferSize), ReceiveMessage, null);
                    SendGateMsg(message);
                }
            }
            else
            {
                NetworkStream ns = tclient.GetStream();
                byte[] outBytes = Utility.EncryptString(message, encrypt_key);
                ns.Write(outBytes, 0, outBytes.Length);
                ns.Flush();
                GDebug.Log5("SendMsg:" + message);
                Wait(message);
            }
        }
        catch (System.Net.Sockets.SocketException e) {
            GDebug.Log5("SendGateMsg Exception:"+e.Message);
            Utility.GetRoot().GetComponent<ClientServer>().ReConnect();
        }
    }
    /// <summary>
    /// When the boss link is down, the message is not written; ClientServer is asked to connect and
    /// the caller must send again. A write that throws SocketException gets the same handling.
    /// </summary>
    void SendBossMsg(String message)
    {
        try 
        {
            if (!tclientboss.Connected)
            {
                Utility.GetRoot().GetComponent<ClientServer>().ConnectBossServer();
            }
            else
            {
                NetworkStream ns = tclientboss.GetStream();
                byte[] outBytes = Utility.EncryptString(message, encrypt_key);
                ns.Write(outBytes, 0, outBytes.Length);
                ns.Flush();
                GDebug.Log5("SendMsg:" + message);
                WaitGame(message);
            }
        }
        catch (SocketException e) {
            GDebug.Log5("SendBossMsg Exception:" + e.Message);
            Utility.GetRoot().GetComponent<ClientServer>().ConnectBossServer();
        }
    }
    /// <summary>
    /// Same shape as SendBossMsg for the game link, with GameRerConnect as the recovery call; the
    /// connection state is logged before every attempt.
    /// </summary>
    void SendGameMsg(String message)
    {
        try 
        {
            GDebug.Log5("tclientEx.Connected:" + tclientEx.Connected);
            if (!tclientEx.Connected) {
                Utility.GetRoot().GetComponent<ClientServer>().GameRerConnect();
            }
            else {
                NetworkStream ns = tclientEx.GetStream();
                byte[] outBytes = Utility.EncryptString(message, encrypt_key);
                ns.Write(outBytes, 0, outBytes.Length);
                ns.Flush();
                GDebug.Log5("SendMsg:" + message);
                WaitGame(message);
            }
        }
        catch (SocketException e) {
            GDebug.Log5("SendGameMsg Exception:" + e.Message);
            Utility.GetRoot().GetComponent<ClientServer>().GameRerConnect();
        }
    }
    /// <summary>
    /// Chat sender following the same pattern, with ChatRerConnect for recovery and the chat wait
    /// indicator after a write.
    /// </summary>
    void SendChatMsg(String message)
    {
        try 
        {
            if (!tclientChat.Connected) {
                Utility.GetRoot().GetComponent<ClientServer>().ChatRerConnect();
            }
            else {
                NetworkStream ns = tclientChat.GetStream();
                byte[] outBytes = Utility.EncryptString(message, encrypt_key);
                ns.Write(outBytes, 0, outBytes.Length);
                ns.Flush();
                GDebug.Log5("SendMsg:" + message);
                WaitChat(message);
            }
        }
        catch (SocketException e) {
            GDebug.Log5("SendChatMsg Exception:" + e.Message);
            Utility.GetRoot().GetComponent<ClientServer>().ChatRerConnect();
        }
    }
    /// <summary>
    /// Parses the message again for its cmd and returns false only for command 100, so sending that
    /// command shows no wait indicator.
    /// </summary>
    bool CMDLive(String message) {
        IDictionary dic = (IDictionary)Json.Deserialize(message);
        uint cmd = uint.Parse(dic["cmd"].ToString());
        if (cmd == 100) {
            GDebug.Log5("Live:" + cmd);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Wait, WaitGame and WaitChat differ only in which ten-second indicator they show: the gateway
    /// one, the one shared by game and boss, or the chat one.
    /// </summary>
    void Wait(String message) {
        if (CMDLive(message)) {
            GameTools.ShowWaitAni(10f);
        }
    }
    void WaitGame(String message) {
        if (CMDLive(message)) {
            GameTools.ShowWait(10f);
        }
    }
    void WaitChat(String message) {
        if (CMDLive(message)) {
            GameTools.ShowWaitChat(10f);
        }
    }
    /// <summary>
    /// Closes the chosen link if it is still connected and cancels ClientServer's invokes for it;
    /// gateway and game share CancelInvoke, while boss and chat have their own. StartCircle runs
    /// after every call, even for a type that matches no branch.
    /// </summary>
    public void Closed(ServerType type) {
        if (type == ServerType.GateWayServer)
        {
            if (tclient.Connected)
            {
                tclient.Close();
            }
            Utility.GetRoot().GetComponent<ClientServer>().CancelInvoke();
        }
        else if (type == ServerType.GameServer)
        {
            if (tclientEx.Connected)
            {
                tclientEx.Close();
            }
            Utility.GetRoot().GetComponent<ClientServer>().CancelInvoke();
        }
        else if (type == ServerType.BossServer)
        {
            if (tclientboss.Connected)
            {
                tclientboss.Close();
            }
            Utility.GetRoot().GetComponent<ClientServer>().CancelInvokeBoss();
        }
        else if (type == ServerType.ChatServer)
        {
            if (tclientChat.Connected)
            {
                tclientChat.Close();
            }
            Utility.GetRoot().GetComponent<ClientServer>().CancelInvokeChat();
        }
        Utility.GetRoot().GetComponent<ClientServer>().StartCircle();
    }

    /// <summary>
    /// Connected getters the rest of the game polls; each reports the socket's state as of its last
    /// operation, not a fresh probe.
    /// </summary>
    public bool GetTcpclientConnected() {
        return tclient.Connected;
    }
    public bool GetTcpclientExConnected() {
        return tclientEx.Connected;
    }
    public bool GetTcpclientChatConnected() {
        return tclientChat.Connected;
    }
    public bool GetTcpclientBossConnected() {
        return tclientboss.Connected;
    }
    /// <summary>
    /// Starts an asynchronous connect and blocks the caller for at most timeoutMiliSecond, 3000 by
    /// default, while CallBackMethod finishes it. A signal with success returns the new client,
    /// which the callback has already stored and begun reading on. A signal with failure rethrows
    /// the callback's exception, and no signal closes the client and throws TimeoutException.
    /// </summary>
    private TcpClient TryConnect(string ipAddress,int Port, int timeoutMiliSecond)
    {
        // Reset and cleared first so a signal or error left by an earlier attempt is not mistaken
        // for this one.
        TimeoutObject.Reset();
        socketexception = null;
        TcpClient tcpclient = new TcpClient();
        tcpclient.BeginConnect(ipAddress,Port, new AsyncCallback(CallBackMethod), tcpclient);
        if (TimeoutObject.WaitOne(timeoutMiliSecond, true))
        {
            if (IsConnectionSuccessful)
            {
                connectInfo = "状态是已连接！";
                return tcpclient;
            }
            else
            {
                connectInfo = "未连接！";
                throw socketexception;
            }
        }
        else
        {
            tcpclient.Close();
            connectInfo = "超时异常！";
            throw new TimeoutException("TimeOut Exception");
        }
    }

    /// <summary>
    /// Runs on a pool thread when the connect completes. The finally block always sets
    /// TimeoutObject, so TryConnect wakes whether EndConnect succeeded or threw; the caught
    /// exception is kept in socketexception for TryConnect to rethrow.
    /// </summary>
    private void CallBackMethod(IAsyncResult asyncresult)
    {
        try
        {
            // Cleared at the start so a success flag from a previous attempt cannot carry into
            // this one.
            IsConnectionSuccessful = false;
            TcpClient tcpclient = asyncresult.AsyncState as TcpClient;

            if (tcpclient.Client != null)
            {
                tcpclient.EndConnect(asyncresult);
                IsConnectionSuccessful = true;
                connectInfo = "连接成功！状态:" + tcpclient.Connected;
                // The read loop is chosen by currConnectServerIndex, which Connection sets just
                // before TryConnect. Connecting two server types at once would let one callback
                // start the wrong loop, so connects are expected one at a time. The field is set
                // here, before the first read, since its loop reads through the field.
                switch (currConnectServerIndex)
                {
                    case 0:
                        tclient = tcpclient;
                        data = new byte[tcpclient.ReceiveBufferSize];
                        if (tcpclient.Connected) tcpclient.GetStream().BeginRead(data, 0, System.Convert.ToInt32(tcpclient.ReceiveBufferSize), ReceiveMessage, null);
                        break;
                    case 1:
                        tclientEx = tcpclient;
                        dataEx = new byte[tcpclient.ReceiveBufferSize];
                        if (tcpclient.Connected) tcpclient.GetStream().BeginRead(dataEx, 0, System.Convert.ToInt32(tcpclient.ReceiveBufferSize), ReceiveMessageEx, null);
                        break;
                    case 2:
                        tclientboss = tcpclient;
                        dataBoss = new byte[tcpclient.ReceiveBufferSize];
                        if (tcpclient.Connected) tcpclient.GetStream().BeginRead(dataBoss, 0, System.Convert.ToInt32(tcpclient.ReceiveBufferSize), ReceiveMessageboss, null);
                        break;
                    case 3:
                        tclientChat = tcpclient;
                        dataChat = new byte[tcpclient.ReceiveBufferSize];
                        if (tcpclient.Connected) tcpclient.GetStream().BeginRead(dataChat, 0, System.Convert.ToInt32(tcpclient.ReceiveBufferSize), ReceiveMessageChat, null);
                        break;
                    default:
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            IsConnectionSuccessful = false;
            socketexception = ex;
            connectInfo = "连接异常！";
        }
        finally
        {
            TimeoutObject.Set();
        }
    }
}
