/*
 * Holds one battle's data: our fighters, enemy fighters, rounds and result entries, each in a list
 * filled by the Add methods. The getters return the live lists, so changes made by callers show up
 * here too, and the delete methods empty a list and return that same instance.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightingMgr : Manager<FightingMgr>
{
    private int battleResult;
    List<FightingVo> listFighting = new List<FightingVo>();
    List<FightingVo> listEnemy = new List<FightingVo>();
    List<RoundVo> listRound = new List<RoundVo>();

    List<FightingVo> Resultlist = new List<FightingVo>();
    public string selfArray = string.Empty;
    public string enemyArray = string.Empty;
    public List<int> enemyResIDLis = new List<int>();
    public List<int> selfResIDLis = new List<int>();
    public int enemyLV = -1;

	public FightingMgr():base() {}

	/// <summary>
	/// Empties only the four lists; battleResult, both array strings, the two resource id lists and
	/// enemyLV keep their values.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
        Utility.ClearList(listFighting);
        Utility.ClearList(listEnemy);
        Utility.ClearList(listRound);
        Utility.ClearList(Resultlist);
	}
   
    public void AddResult(FightingVo Fighting)
    {
        Resultlist.Add(Fighting);
    }
    public void AddFighting(FightingVo Fighting)
    {
        listFighting.Add(Fighting);
    }
    public void AddEnemy(FightingVo Fighting)
    {
        listEnemy.Add(Fighting);
    }
    public void AddlistRound(RoundVo Round)
    {
        listRound.Add(Round);
    }
    

    public int BattleResult
    {
        get { return battleResult; }
        set { battleResult = value; }
    }
   
    
    

    public List<FightingVo> GetResultlist()
    {
        return Resultlist;
    }
   

    public List<FightingVo> GetlistFighting()
    {
        return listFighting;
    }
    public List<FightingVo> GetlistEnemy()
    {
        return listEnemy;
    }
    public List<RoundVo> GetlistRound()
    {
        return listRound;
    }
    public List<FightingVo> deletelistFighting()
    {
        listFighting.Clear();
        return listFighting;
    }
    public List<FightingVo> deletelistEnemy()
    {
        listEnemy.Clear();
        return listEnemy;
    }
    public List<RoundVo> deletelistRound()
    {
        listRound.Clear();
        return listRound;
    }
    public List<FightingVo> deleteResultlistlist()
    {
        Resultlist.Clear();
        return Resultlist;
    }
	//判断技能品质是否是红紫  红色4紫色3
	public bool GetSkillQuality(int Skill)
	{
		// A skill id keys the mix table to find its item id, and that item's quality comes from
		// the prop table; quality 3 or 4 returns true, anything else false.
		int itemId = int.Parse(BaseData.GetInst().GetMixData(Skill)["itemid"].ToString());
        int quality = int.Parse(BaseData.GetInst().GetPropData(itemId)["quality"].ToString());
        if (quality == 3 || quality == 4)
		{
			return true;
		}
		return false;
	}
}
