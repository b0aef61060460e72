/*
 * Defines a second platform adapter in the same shape as the Kunyou one: PPPlatform sends recharge
 * requests tagged "PP_ios" and login requests built from the token held in PPListener. Most of its
 * overrides have empty bodies, and the user name and id getters return empty strings.
 */
using System.Collections.Generic;
using UnityEngine;

#region Listener
public class PPListener : BaseListener
{
    #region property

    public static string getMgrTokenKey, getName;

    public static bool IsFirst = true;

    #endregion 

}
#endregion

#region Platform
public class PPPlatform : BasePlat
{
    public override void OpenUserLoad()
    {
         
    }

    public override void SwitchAccount()
    {  
    }
     
    public override void SendRecharge(string index)
    {
         
        Dictionary<string, string> senderinfo = getSendRechargeDic(Manager<RechargeVo>.GetIns().resID.ToString(), index, Main.platformChannel.ToString(), PlayerInfo.GetIns().userid.ToString(), "PP_ios");
        SessionMgr.Instance().SendRechargeByOtherPlatform(senderinfo);
    }

    public override void SendLoginByOtherPlat()
    {

        Debug.Log("call PPplatform sendLoginByotherplat");
        Dictionary<string, string> senderinfo = new Dictionary<string, string>();
        // PPListener.getMgrTokenKey must already hold the platform token; a null value would go
        // out as the login token.
        senderinfo.Add("tokenKey", PPListener.getMgrTokenKey);
        senderinfo.Add("channel", Main.platformChannel.ToString());
        SessionMgr.Instance().SendPlatformLogin(senderinfo);
    }
 
    public override void OpenPay()
    {
         
    }

    public override void OpenPlatUserCenter()
    {
         
    }

    public void BackToLog()
    {
         
    }
    public string GetUserName()
    {
        string userName = string.Empty;
         
        return userName;
    }

    public string GetUserId()
    {
        string userId = string.Empty;
          
        return userId;
    }
}

#endregion

public class PlatSDKInfo
{
    /// <summary>
    /// UID and NickName are static and writable, so any caller can replace them; both begin as
    /// empty strings.
    /// </summary>
    public static string UID = string.Empty;

    public static string NickName = string.Empty;

    public const string PayNotifyURL = "";
}
