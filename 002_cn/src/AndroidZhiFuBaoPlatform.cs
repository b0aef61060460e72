/*
 * Handles Alipay recharge on Android: SendRecharge asks the game server for an order, and OpenPay
 * then hands the order id, goods text, price and notify URI from RechargeVo to an instance method
 * on Unity's current Android activity.
 */
using System.Collections.Generic;
using UnityEngine;

public class AndroidZhiFuBaoPlatform : BasePlat
{
	public override void SendRecharge(string index)
	{
		Dictionary<string, string> dic = getSendRechargeDic(Manager<RechargeVo>.GetIns().resID.ToString(),
		                                                                index, Main.platformChannel.ToString()
		                                                                , PlayerInfo.GetIns().playerId.ToString(), "android");
		// Adds the purchase channel on top of the shared recharge fields.
		dic.Add("purchase", Main.purchaseChannel.ToString());
		SessionMgr.Instance().SendRechargeByOtherPlatform(dic);
	}
	
	public override void OpenPay()
	{
		PayProp();
	}
	
	public void PayProp()
	{
		// An empty notify URI means no order is ready, so nothing is sent to Java.
		if(Manager<RechargeVo>.GetIns().notifyuri.Length<1)
		{
			return;
		}
		callSdkApi("PayProp", new object[]{Manager<RechargeVo>.GetIns().orderId, 
			goodsName(), 
			goodsDescription(), 
			Manager<RechargeVo>.GetIns().money, 
			Manager<RechargeVo>.GetIns().notifyuri });
	}

	/// <summary>
	/// Calls an instance method on the current activity, so the Java method must live on that
	/// activity class.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args) {
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jb = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jb.Call(apiName, args);
			}
		}
	}
	
}
