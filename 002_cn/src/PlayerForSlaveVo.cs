/*
 * Player summary record: name, level, total worth and head list.
 */
using System.Collections.Generic;

public class PlayerForSlaveVo : Manager<PlayerForSlaveVo>
{
	public string name;//玩家名
	public int lv;//玩家等级
	public int worth;//玩家总战力
	public List<int> heads = new List<int>();//玩家前六阵型武将resver
	
	public PlayerForSlaveVo(){}
	public PlayerForSlaveVo(string _name, int _lv, int _worth, List<int> _heads){
		name = _name;
		lv = _lv;
		worth = _worth;
		// Stores the caller's list itself in place of the default empty list, so later changes to
		// it show here.
		heads = _heads;
	}
}
