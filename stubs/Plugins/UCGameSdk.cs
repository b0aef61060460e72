// Stand-in for the UC game SDK's Java class (com.tornerel.transformers.uc.UCGameSdk), reached through
// the engine stand-in's Java bridge where the host registers it. It is a sign-in service, not rebuilt:
// login answers at the next frame with the success callback to the AndroidUCListener on Main, carrying a
// session id made up for this run, which getSid returns; logout and exit answer with their callbacks.
// Payment is billing: pay answers unpaid (no callback, nothing is credited). Only a test's own call (PayNextPaid)
// makes the next pay answer paid: UC's server then tells the game server, here the call the test gave, the order id.
using System;
using UnityEngine;

public static class UCGameSdk
{
    public const string JavaClassName = "com.tornerel.transformers.uc.UCGameSdk";
    static readonly string sessionId = "uc-" + Guid.NewGuid().ToString("N");
    static bool loggedIn;

    static void Callback(string method, string message)
    {
        Engine.Post(() =>
        {
            GameObject main = GameObject.Find("Main");
            if (main != null) main.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
        });
    }

    public static void login(bool enableGameAccount, string gameAccountTitle)
    {
        loggedIn = true;
        Callback("androidUC_loginCallBack", sessionId);
    }

    public static string getSid() { return loggedIn ? sessionId : ""; }

    public static void logout()
    {
        loggedIn = false;
        Callback("androidUC_logoutCallBack", "");
    }

    public static void exitSDK() { Callback("androidUC_exitCallBack", ""); }

    static Action<string> paidNotice;

    /// <summary>Test only: the next pay answers paid, and UC's server's notice of the order id goes to the given call.</summary>
    public static void PayNextPaid(Action<string> notifyGameServer) { paidNotice = notifyGameServer; }

    public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
    {
        Action<string> notice = paidNotice;
        paidNotice = null;
        Debug.Log("UC pay " + amount + " for order " + customInfo + (notice == null ? ": unpaid" : ": paid"));
        if (notice != null) notice(customInfo);
    }
}
