using System;
using System.Collections.Generic;
using UnityEngine;

public class RoundVo : Manager<RoundVo>
{
	//0 pvp 1 pve 2 本服夺宝 3跨服夺宝 4守关 5 试练塔
	/// <summary>
	/// The type.
	/// </summary>
	public int type;
	/// <summary>
	/// The current round.
	/// </summary>
	public int curRoundNum;
	/// <summary>
	/// 是否升级了
	/// </summary>
	public int isLevelUp;//0代表升级了 -1代表没升级
	
	private List<turnVo> Round = new List<turnVo>();
	public List<int> enemyhp = new List<int>();
	public List<int> selfhp = new List<int>();
	/// <summary>
	/// Returns the live list, not a copy; changes by callers affect this round.
	/// </summary>
	public List<turnVo> GetRoundlist()
	{
		return Round;
	}
	
	public void AddRoundList(turnVo turn)
	{
		// A turn the list already contains is not added again, so repeats are kept once.
		if (!Round.Contains(turn))
		{
			Round.Add(turn);
		}
	}
	
	public void ClearRoundList()
	{
		if( Round!=null){
			Round.Clear();
		}
		
	}
}

public class turnVo : Manager<turnVo>
{
	public int[] cell;//40个cell
	public int[] groupHp;//战斗双方总血量
	public int[] groupDead;//战斗双方总死亡数
	public int[] overCome;
	//下面两个list0代表自己各式各样的0-5.6.代表敌人的0-5.7和999代表对方0对方武将5己方的7己方位置,8玩家（沙地镇压暴击！），9和10代表星星
	public List<List<int>> listRandom = new List<List<int>>();
}
