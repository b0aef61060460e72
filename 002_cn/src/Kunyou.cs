/*
 * Connects a platform login and payment SDK to the game: KYListener handles callbacks that each
 * carry one string, and KYPlatform turns login and recharge data into server requests through
 * SessionMgr. GameLoginSuc stores the token in a static field that KYPlatform's login and
 * user-name requests read, so that callback must come first. Payment callbacks only log the
 * reported code and then tell the player to wait for server verification.
 */
using System.Collections.Generic;
using UnityEngine;

#region Listener
public class KYListener : BaseListener
{
    #region property

    /// <summary>
    /// Set only by GameLoginSuc; KYPlatform.SendLoginByOtherPlat and SendGetUserName copy it into
    /// their requests, so until that callback runs they send null as the token.
    /// </summary>
    public static string getMgrTokenKey;
     
    #endregion

    void UserLoginOut(string infoMap)
    {
        GameTools.GetMain().GetComponent<Main>().PlatLogOut();
    }

    void UserNotLogin(string notlogin)
    {
        GameTools.GetMain().GetComponent<Main>().ShowTips(notlogin);
    }

    void UserLoginTimeOut(string loginTime)
    {
        GameTools.GetMain().GetComponent<Main>().ShowTips(loginTime);
        OutMgr.OpenUserLoad();

    }

    void CloseUserLoginWindow(string close)
    {
        GameTools.GetMain().GetComponent<Main>().ShowTips(close);
        OutMgr.OpenUserLoad();
    }

    void GameLoginSuc(string tokenKey)
    {
        Debug.Log("Call GameLoginSuc");

        getMgrTokenKey = tokenKey;

        OutMgr.SendGetUserName();
    }

    /// <summary>
    /// int.Parse throws FormatException on non-numeric text, so a malformed result string ends the
    /// handler before the tip is shown; a number outside the enum, such as 7, falls to default and
    /// still shows the tip.
    /// </summary>
    void ZFBShortCutResult(string result)
    {
        int resultInt = int.Parse(result);
        switch (resultInt)
        {
            case (int)ZFBShorCutCheckResult.SERVICE_CHECK: Debug.Log("ZFBShorCutCheckResult.SERVICE_CHECK"); break;
            case (int)ZFBShorCutCheckResult.PAY_SUCCESS:   Debug.Log("ZFBShorCutCheckResult.PAY_SUCCESS"); break;
            case (int)ZFBShorCutCheckResult.PAY_ERROR:     Debug.Log("ZFBShorCutCheckResult.PAY_ERROR"); break;
            case (int)ZFBShorCutCheckResult.PAY_FAILE:     Debug.Log("ZFBShorCutCheckResult.PAY_FAILE"); break;
            default: break;
        }
        // No code is treated as final here; the tip is shown for every parsed value, success
        // included.
        GameTools.ShowTips("请等待服务器验证结果");
    }

    void UserPayMent(string kind)
    {
        // Same parsing rule as ZFBShortCutResult: codes 0 to 6 are logged by name, anything else
        // is silently ignored, and a non-numeric string throws.
        int PayKindint = int.Parse(kind);
        switch (PayKindint)
        {
            case (int)PayBehaviour.USER_CLOSEVIEW:   Debug.Log("PayBehaviour.USER_CLOSEVIEW"); break;
            case (int)PayBehaviour.USER_DOALIPAY:    Debug.Log("PayBehaviour.USER_DOALIPAY"); break;
            case (int)PayBehaviour.USER_DOCARDPAY:   Debug.Log("PayBehaviour.USER_DOCARDPAY"); break;
            case (int)PayBehaviour.USER_DOUNIONPAY:  Debug.Log("PayBehaviour.USER_DOUNIONPAY"); break;
            case (int)PayBehaviour.USER_UNIPAY_CANCEL:   Debug.Log("PayBehaviour.USER_UNIPAY_CANCEL"); break;
            case (int)PayBehaviour.USER_UNIPAY_FAIL:  Debug.Log("PayBehaviour.USER_UNIPAY_FAIL"); break;
            case (int)PayBehaviour.USER_UNIPAY_SUCCESS:   Debug.Log("PayBehaviour.USER_UNIPAY_SUCCESS"); break;
            default: break;
        }
        GameTools.ShowTips("请等待服务器验证结果");
    }

    void login()
    {
    }
    void cancelLogin()
    {

        OutMgr.OpenUserLoad();
    }
    void switchAccount()
    {
        OutMgr.SwitchAccount();
    }
    void exitPlatform()
    {
        OutMgr.OpenUserLoad();
    }
    void rechargeSubmitted(string orderInfo)
    {
        Debug.Log(orderInfo);
    }
    void rechargeFinished(string orderInfo)
    {
        Debug.Log(orderInfo);
    }
    void SetUserName(string userName)
    {
        GameTools.SetFirstLoginUserName(userName);
    }
   
    public enum PayBehaviour
    {
        USER_DOUNIONPAY = 0,// 直接进行银联支付
        USER_DOCARDPAY = 1,// 直接进行充值卡支付
        USER_CLOSEVIEW = 2,// 关闭界面
        USER_DOALIPAY = 3,//调用支付宝
        USER_UNIPAY_SUCCESS = 4,//联动网关会完成充值
        USER_UNIPAY_FAIL = 5,//联动网关充值失败
        USER_UNIPAY_CANCEL = 6,//取消充值
    }
    public enum ZFBShorCutCheckResult
    {
        SERVICE_CHECK = -1,// 表示服务器正在校验 
        PAY_SUCCESS = 0, // 支付成功
        PAY_FAILE = 1, // 表示支付成功, 但验证失败 
        PAY_ERROR = 2, // 表示支付出错 
    }
}
#endregion

#region Platform
public class KYPlatform : BasePlat
{

    public override void OpenUserLoad()
    {
    }
    public override void OpenPlatUserCenter()
    {
    }
    public override void SwitchAccount()
    {
    }
    public override void OpenPay()
    {
    }
    public override void SendRecharge(string index)
    {
        
        // Builds the recharge request from the current recharge item's resID, the chosen index,
        // the channel, the player's user id and the platform tag "ios", which PPPlatform replaces
        // with "PP_ios".
        Dictionary<string, string> senderinfo = getSendRechargeDic(Manager<RechargeVo>.GetIns().resID.ToString(), index, Main.platformChannel.ToString(), PlayerInfo.GetIns().userid.ToString(), "ios");
        SessionMgr.Instance().SendRechargeByOtherPlatform(senderinfo);
    }
    public override void SendLoginByOtherPlat()
    {

        Dictionary<string, string> senderinfo = new Dictionary<string, string>();
         
        // Token and channel are the only fields of the login request; SendGetUserName sends the
        // same pair to a different SessionMgr call.
        senderinfo.Add("tokenKey", KYListener.getMgrTokenKey);
        senderinfo.Add("channel", Main.platformChannel.ToString());
        SessionMgr.Instance().SendPlatformLogin(senderinfo);
    }

    public override void SendGetUserName()
    {
        Dictionary<string, string> senderinfo = new Dictionary<string, string>();

        senderinfo.Add("tokenKey", KYListener.getMgrTokenKey);
        senderinfo.Add("channel", Main.platformChannel.ToString());
        SessionMgr.Instance().SendGetUserName(senderinfo);
    }
}

#endregion
