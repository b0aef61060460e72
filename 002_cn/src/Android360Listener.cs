using UnityEngine;
using System;

/// <summary>
/// Keeps the last 360 login in static fields so platform code can read it without a listener
/// reference.
/// </summary>
public class Android360Listener : BaseListener
{
    public static string AccessToken;
    public static string RefreshToken;
    public static string NickName;
    
    //成功示例 : android360_loginCallBack(AccessToken + "&" + RefreshToken + "&" + result.getName() + "&" + qid);
    public static string code = null;
    /// <summary>
    /// Expects at least three '&amp;'-separated fields: access token, refresh token, name, then the
    /// qid, which becomes the platform UID (the name stands in when it is missing). Empty or short
    /// messages return early and leave earlier values in place.
    /// </summary>
    void android360_loginCallBack(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        
        string[] msgList = msg.Split('&');
        if (msgList.Length < 3)
        {
            return;
        }                
        AccessToken = msgList[0];
        RefreshToken = msgList[1];
        NickName = msgList[2];
        PlatSDKInfo.UID = msgList.Length > 3 ? msgList[3] : NickName;
	OpenFirstLogin ();
        GameTools.SetFirstLoginUserName(NickName);
    }

    //没有CODE直接进入游戏方法时，登陆失败重新调用登录界面
    void android360_loginCallBack_NullCode(string msg)
    {
        // Reopens the login screen only while code is still null.
        if (null == code)
        {
            OutMgr.OpenUserLoad();
        }
    }
}
