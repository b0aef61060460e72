/*
 * Holds one notice's fields and is also its own comparer, ordering notices by ascending resid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeInfoVo : IComparer<NoticeInfoVo>
{
	public int type;
	public string name;
	public int resid;
	public int code;
	public string info;
	public int vip;
	public int rank;
	public string otherName;
	public int minType;

	/// <summary>
	/// Equal resids return 0, so a List.Sort leaves those notices in no fixed order.
	/// </summary>
	public int Compare(NoticeInfoVo x, NoticeInfoVo y){
		if(x.resid>y.resid){
			return 1;
		}else if(x.resid<y.resid){
			return -1;
		}else{
			return 0;
		}
	}
}
