/*
 * iOS Alipay binding whose recharge hook only logs; OpenPay does nothing.
 */
using UnityEngine;
public class IOSZhiFuBao : BasePlat
{
	public override void OpenPay()
	{
		
	}
	
	public override void SendRecharge(string index)
	{
		Debug.Log("call ios zhifubao platform SendRecharge");
	}
}
