/*
 * Client-side store for the world-boss feature. Callers write the public counters and timestamps
 * directly. They append CombatBossVo entries to five lists through the Add methods and read them
 * back through the matching Get methods, which hand out the live lists rather than copies. Boss
 * periods, player rank, lineups and spoils are kept by reference through the Set methods, and the
 * properties that read them stay null until set. Sorting helpers reorder a caller's list in place,
 * and CanOpenBoss gates the feature on player level.
 */
using System;
using System.Collections.Generic;


public class CombatBossMgr : Manager<CombatBossMgr>
{
    public int buff;//血量加成       
    public int ReliveCount;//复活次数       
    public int AllHarm;//伤害加成
    public int HarmCount;//今天挑战次数
    public int lastBattleBossID;//上次挑战BOSSID
    public int totalBossBlood;//BOSS总血量
    public int bossBlood;//BOSS当前血量       
    public int PointsSequence;//伤害排名
    public long startTime;//BOSS开始时间        
    public long enterTime;
    public int flag;
    public int rank;//玩家排名

    public List<CombatBossVo> lstTenReward = new List<CombatBossVo>();

    public List<CombatBossVo> lstLastBattleState = new List<CombatBossVo>();//上次战斗状态

    public List<CombatBossVo> lstBattleDrop = new List<CombatBossVo>();//战斗掉落信息

    public List<CombatBossVo> lstPlayerBossFightingStatus = new List<CombatBossVo>();//玩家挑战BOSS伤害奖励状态

    public List<CombatBossVo> lstHarmRankTop10 = new List<CombatBossVo>();//伤害排名前10玩家

    /// <summary>
    /// Nothing in this class adds to this list; it is filled only through the reference that
    /// getbattleList returns.
    /// </summary>
    private List<int> lstBOSSID = new List<int>();
    
    private List<int> bossPeriod;//BOSS活动期数

    private List<PlayerInfo> playerRank;

    private List<LineUpVo> follIds;
    
    private Dictionary<int, int> spoils;

    private bool isBossDie;

    private bool isTopTen;

    private DateTime enterBossLocalTime = DateTime.MinValue;

    private DateTime endBossTime = DateTime.MinValue;

    public CombatBossMgr()
        : base()
    {

    }

    /// <summary>
    /// Runs the base Clear first, then resets the five CombatBossVo lists and the boss-dead flag.
    /// The counters, timestamps, lstBOSSID and the collections stored by the Set methods keep their
    /// values.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(lstTenReward);
        Utility.ClearList(lstLastBattleState);
        Utility.ClearList(lstBattleDrop);
        Utility.ClearList(lstPlayerBossFightingStatus);
        Utility.ClearList(lstHarmRankTop10);
        this.isBossDie = false;
    }

    public bool IsBossDie
    {
        get { return isBossDie; }
        set { isBossDie = value; }
    }

    public bool IsTopTen
    {
        get { return isTopTen; }
        set { isTopTen = value; }
    }

    public DateTime EnterBossLocalTime
    {
        get { return enterBossLocalTime; }
        set { enterBossLocalTime = value; }
    }

    public DateTime EndBossTime
    {
        get { return endBossTime; }
        set { endBossTime = value; }
    }

    public void AddShowCombatBoss(CombatBossVo CombatBoss)
    {
        lstTenReward.Add(CombatBoss);
    }


    public void AddCombatBoss(CombatBossVo CombatBoss)
    {
        lstLastBattleState.Add(CombatBoss);
    }

    public void AddCombatBossdrop(CombatBossVo CombatBoss)
    {
        lstBattleDrop.Add(CombatBoss);
    }

    public void AddFightingBossStatus(CombatBossVo CombatBoss)
    {
        lstPlayerBossFightingStatus.Add(CombatBoss);
    }

    public void Addtop10Status(CombatBossVo CombatBoss)
    {
        lstHarmRankTop10.Add(CombatBoss);
    }

    public List<CombatBossVo> GetShowCombatBoss()
    {
        return lstTenReward;
    }

    public List<CombatBossVo> GetList()
    {
        return lstLastBattleState;
    }

    public List<CombatBossVo> GetCombatBossdroplist()
    {
        return lstBattleDrop;
    }

    public List<CombatBossVo> GetFightingBossStatuslist()
    {
        return lstPlayerBossFightingStatus;
    }

    public List<CombatBossVo> Gettop10Statuslist()
    {
        return lstHarmRankTop10;
    }

    public List<int> getbattleList()
    {
        return lstBOSSID;
    }

    public List<int> BossPeriod
    {
        get { return bossPeriod; }
    }

    /// <summary>
    /// Keeps the caller's list itself, so later changes the caller makes show through BossPeriod.
    /// </summary>
    public void SetBossList(List<int> bossPeriod)
    {
        this.bossPeriod = bossPeriod;
    }

    public List<PlayerInfo> PlayerRank
    {
        get { return playerRank; }
    }

    public void SetRank(List<PlayerInfo> playerRank)
    {
        this.playerRank = playerRank;
    }

    public List<LineUpVo> FollIds
    {
        get { return follIds; }
    }


    public void SetFolls(List<LineUpVo> follIds)
    {
        this.follIds = follIds;
    }

    public Dictionary<int, int> Spoils
    {
        get { return spoils; }
    }

    public void SetSpoils(Dictionary<int, int> spoils)
    {
        this.spoils = spoils;
    }

    /// <summary>
    /// Scans last-battle entries in insertion order and returns the first whose dead field equals
    /// 1. Returns null when none does, including when the list is empty.
    /// </summary>
    public CombatBossVo GetFirstKill()
    {
        for (int i = 0; i < lstLastBattleState.Count; i++)
        {
            if (lstLastBattleState[i].dead == 1)
            {
                return lstLastBattleState[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Sorts the given list in place with a new CombatBossVo as comparer, then reverses it, giving
    /// the opposite order to UpList. The returned reference is the caller's own list, already
    /// changed.
    /// </summary>
    public List<CombatBossVo> DownList(List<CombatBossVo> CombatBosslist)
    {
        CombatBosslist.Sort(new CombatBossVo());
        CombatBosslist.Reverse();
        return CombatBosslist;
    }

    public List<CombatBossVo> UpList(List<CombatBossVo> CombatBosslist)
    {
        CombatBosslist.Sort(new CombatBossVo());
        return CombatBosslist;
    }

    /// <summary>
    /// Same steps as DownList, applied to a rank list.
    /// </summary>
    public List<CombatBossVo> DownLists(List<CombatBossVo> top10Statuslist)
    {
        top10Statuslist.Sort(new CombatBossVo());
        top10Statuslist.Reverse();
        return top10Statuslist;
    }

    public List<CombatBossVo> UpLists(List<CombatBossVo> top10Statuslist)
    {
        top10Statuslist.Sort(new CombatBossVo());
        return top10Statuslist;
    }

    /// <summary>
    /// Level 12 or higher opens the boss; level 11 returns false.
    /// </summary>
    public bool CanOpenBoss()
    {
        if (PlayerInfo.GetIns().lv >= 12)
        {
            return true;
        }
        return false;
    }
}
