using UnityEngine;

/// <summary>
/// Receives the UC SDK's callbacks, sent by message to this component on Main. The SDK names the
/// user only by the session id it returns (AndroidUCPlatform.getSid sends the same id to the
/// server), so that id is the platform user; the account's name comes from the server (14061).
/// </summary>
public class AndroidUCListener : BaseListener
{
	public static string Sid = string.Empty;

	/// <summary>
	/// Message is the session id. An empty message keeps the previous login. The server answers the
	/// session's user name (HandlePlatformName), which the login window shows.
	/// </summary>
	void androidUC_loginCallBack(string msg)
	{
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}
		Sid = msg;
		PlatSDKInfo.UID = Sid;
		OpenFirstLogin();
		OutMgr.SendGetUserName();
	}

	/// <summary>
	/// The user logged out in the SDK: the platform user is cleared and the game goes back to login
	/// as Main's own logout does.
	/// </summary>
	void androidUC_logoutCallBack(string msg)
	{
		Sid = string.Empty;
		PlatSDKInfo.UID = string.Empty;
		GameTools.GetMain().GetComponent<Main>().PlatLogOut();
	}

	/// <summary>
	/// The user confirmed leaving in the SDK's exit dialog; the SDK has already exited.
	/// </summary>
	void androidUC_exitCallBack(string msg)
	{
		Application.Quit();
	}
}
