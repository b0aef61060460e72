/*
 * Pattern record with a count. Its comparer looks up each entry's mix goalId and orders entries by
 * that goal prop's collection value, highest first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PatternVo : BaseVo, IComparer<PatternVo>
{
	public int count;

	public int Compare(PatternVo x, PatternVo y)
	{
		// resId keys the mix table, and goalId keys the prop table.
		int xresId=int.Parse(BaseData.GetInst().GetMixData(x.resId)["goalId"].ToString());
		int yresId=int.Parse(BaseData.GetInst().GetMixData(y.resId)["goalId"].ToString());
		if (int.Parse(BaseData.GetInst().GetPropData(xresId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetPropData(yresId)["collection"].ToString()))
		{
			return 1;
		}
		else if (int.Parse(BaseData.GetInst().GetPropData(xresId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetPropData(yresId)["collection"].ToString()))
		{
			return -1; 
		}
		return 0;	
	}
}
