/*
 * iOS TBT binding: its only active hooks send the platform login built from IOSTBTListener's
 * stored session values and the enter-game request keyed by the saved account name; the other
 * overrides are empty.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class IOSTBTPlatform : BasePlat
{
	public override void OpenUserLoad()
    {
     }
	
	public override void SwitchAccount()
	{
	}
	
	/// <summary>
	/// Uses IOSTBTListener's token and uin, which must be set first; if they are still null, null
	/// values are sent.
	/// </summary>
	public override void SendLoginByOtherPlat()
    {
		Debug.Log("call ios TBT platform sendLoginByotherplat");
        Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("sessionId", IOSTBTListener.getMgrTokenKey);
		dic.Add("uin", IOSTBTListener.getmgrUin);
		dic.Add("channel", Main.platformChannel.ToString());
		dic.Add("platForm", "ios");
		SessionMgr.Instance().SendPlatformLogin(dic);
	}
	
	public override void SendRecharge(string index)
	{
		Debug.Log("call ios TBT platform SendRecharge");
		
	}

	public override void OpenPay()
	{
	}
	
	public void Leave()
	{
	}
	
	public override void HandleLoginErrorCode(int code)
	{
		
	}
	
	public override void OpenPlatUserCenter()
	{
		
	}
	
	public override void InitSDK()
	{
		
	}
	
	public override void ExitSDK()
	{
		
	}

	/// <summary>
	/// Sends the PlayerPrefs account name (empty if none is saved) rather than the user id.
	/// </summary>
	public override void SendEnterGameByOtherPlat()
    {
        SessionMgr.Instance().SendLoginRQ(long.Parse(PlayerPrefs.GetString("playerId", "0")),
								          PlayerPrefs.GetString(LocalData.Instance().Account, string.Empty), 1,
		                                  Main.platformChannel, (uint)PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
    }
}
