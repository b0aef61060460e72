/*
 * Plain record holding a resource id, a count and a get value.
 */
using UnityEngine;

public class LotteryVo
{
    public int resid;
    public int count;
	public int get;
}
