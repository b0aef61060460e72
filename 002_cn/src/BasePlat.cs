/*
 * Base for every platform binding: most hooks are empty virtuals for subclasses to override,
 * SendEnterGameByOtherPlat sends a default enter-game login, and the protected helpers build the
 * recharge request and goods text from the RechargeVo singleton.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public abstract class BasePlat
{
	protected BasePlat()
	{
	}
	
	public virtual void OpenUserLoad()
	{
	}
	
	public virtual void SwitchAccount()
	{
	}
	
	public virtual void SendLoginByOtherPlat()
	{
	}
	
	public virtual void SendGetUserName()
	{
	}

	/// <summary>
	/// The default enter-game request uses the playerId from PlayerPrefs (default "0", and
	/// long.Parse throws on non-numeric text), the player's user id, and the saved server id cast
	/// to uint.
	/// </summary>
	public virtual void SendEnterGameByOtherPlat()
	{
		SessionMgr.Instance().SendLoginRQ(long.Parse(PlayerPrefs.GetString("playerId", "0")), PlayerInfo.GetIns().userid.ToString(), 1,
		                                  Main.platformChannel, (uint)PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
	}
	
	public virtual void SendRecharge(string index)
	{
	}
	
	public virtual void OpenPay()
	{
	}
	
	public virtual void HandleLoginErrorCode(int code)
	{
	}
	
	public virtual void OpenPlatUserCenter()
	{
	}
	
	public virtual void InitSDK()
	{
	}
	
	public virtual void ExitSDK()
	{
		
	}

    public virtual void AntiAddictionQuery()
    {
    }

    public virtual void ShowExitDialog()
    {

    }
	
	/// <summary>
	/// Builds the five fields every recharge request shares; callers can add more, as the Alipay
	/// binding adds purchase.
	/// </summary>
	protected Dictionary<string, string> getSendRechargeDic(string resid, string index, string channel, string guid, string platForm)
	{
		
		return new Dictionary<string, string>()
		{
			{"resid", resid}, 
			{"index", index}, 
			{"channel", channel}, 
			{"guid", guid}, 
			{"platForm", platForm}
		};
	}
	
	/// <summary>
	/// A rate of 0 is treated as 1. With money "30" and rate 2 the result is 60; int.Parse throws
	/// on a money string like "0.99".
	/// </summary>
	protected int getInterstRates(  int interestRates = 1 )
	{
		if(interestRates == 0) interestRates = 1;
		int MoneyNumber = int.Parse(Manager<RechargeVo>.GetIns().money);
		int showMoneyNumber = interestRates * MoneyNumber;
		return showMoneyNumber;
	}
	
	protected string goodsName()
	{
		// Embeds the gold amount, e.g. gold 100 gives "充值100星钻".
		string goodsName = "充值" + Manager<RechargeVo>.GetIns().gold + "星钻";
		return goodsName;
	}
	
	protected string goodsDescription()
	{
		// Combines price and gold, e.g. money 30 and gold 300 give "以￥30的价格购买300星钻".
		string goodsDescription = "以￥" + Manager<RechargeVo>.GetIns().money + "的价格购买" + Manager<RechargeVo>.GetIns().gold + "星钻";
		return goodsDescription;
	}
	
}
