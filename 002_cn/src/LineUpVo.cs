using System.Collections.Generic;

/// <summary>
/// A team line-up: its name, team type, chest count and member list.
/// </summary>
public class LineUpVo
{
	public string name;//名字
	public int type;//队伍类型
	public int boxs;//宝箱个数
	public List<FollowerVo> folls = new List<FollowerVo>();//队员列表
}
