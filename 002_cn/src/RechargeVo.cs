/*
 * Recharge order record: list info, resource id, and order, money, gold, notify and identify
 * strings.
 */
using System.Collections;
using System.Collections.Generic;

public class RechargeVo : Manager<RechargeVo>
{
	public IList rechargeListInfo;
	
	public int resID;
	
	public string orderId;
	
	public string money;
	
	public string gold;
	
	public string notifyuri;
	
	public string identify;
}
