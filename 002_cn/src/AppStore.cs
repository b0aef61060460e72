/*
 * App Store platform: SendRecharge sends the resource id and index to the game server, and OpenPay
 * does nothing.
 */
using UnityEngine;

public class AppStore : BasePlat
{
	public AppStore()
	{
	}
	
	public override void OpenPay()
	{
		
	}
	
	public override void SendRecharge(string index)
	{
		Debug.Log("app send");
		SessionMgr.Instance().SendRecharge(Manager<RechargeVo>.GetIns().resID.ToString(), index);
	}
}
