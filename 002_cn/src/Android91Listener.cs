/*
 * Receives the Android 91 login callback as a '&'-separated message, stores the session, uin and
 * nickname in static fields and in the player record, then opens the first-login flow.
 */
using UnityEngine;
using System;

public class Android91Listener : BaseListener
{
	public static string UIn;
	public static string NickName;
	public static string SessionId = null;
	/// <summary>
	/// Resets all three stored login values to null.
	/// </summary>
	public static void ClearLoginMsg() {
		SessionId = null;
		UIn = null;
		NickName = null;
	}
	void android91_loginCallBack(string msg)
	{
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}
		
		string[] msgList = msg.Split('&');
		// Messages with fewer than three fields return early, so earlier login values stay in
		// place.
		if (msgList.Length < 3)
		{
			return;
		}                
		SessionId = msgList[0];
		UIn = msgList[1];
        PlatSDKInfo.UID = UIn;
		NickName = msgList[2];
		// The uin doubles as both the platform UID and the player's user id.
		PlayerInfo.GetIns().userid = UIn;
		OpenFirstLogin ();
        GameTools.SetFirstLoginUserName(NickName);
	}

	void android91_exitLoginView()
	{
		OutMgr.OpenUserLoad();
	}
}
