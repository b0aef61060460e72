/*
 * Holds client state for the slave-raising feature: wish status, grow value and the time a wish
 * was recorded, plus capped lists of slave slots (four), candidate players (three), wish rewards,
 * and uncapped lists of viewed and raised players. Slots are filled through the AddSlaveCatch
 * overloads. Afterwards they are reset or overwritten in place by index rather than removed, which
 * is how IsSlaveFull finds free ones. CanGet combines isWish, growvalue and GetCutDownTime's
 * four-day countdown from recordTime to decide whether the wish reward can be claimed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 养成奴隶Mgr
/// </summary>
public class SlaveMgr : Manager<SlaveMgr> {
    public bool isWish;
    public int growvalue;
    public int master;//当前玩家的主人
    public string masterName;
    public int hope;//向主人许愿
    public TimeSpan hopeTime = new TimeSpan(4 , 0 , 0 , 0);
    public DateTime recordTime;
    public readonly int MAXWISHVALUE = 533328;
    /// <summary>
    /// Slot cap: every AddSlaveCatch overload drops input once four entries exist.
    /// </summary>
    private readonly int MAXSLAVECOUNT = 4; 
    private readonly int MAXPLAYERCOUNT = 3;

    // 需要养成玩家
    public PlayerInfo slavelist;

    /// <summary>
    /// 玩家许愿产出奖励VO
    /// </summary>
    public class SlaveReward
    {
        /// <summary>
        /// A plain resID/count pair; the parameterless constructor leaves both at 0.
        /// </summary>
        private int resID;
        private int count;

        public SlaveReward()
        { }

        public SlaveReward( int _resID,int _count )
        {
            resID = _resID;
            count = _count;
        }

        public int ResID
        {
            get { return resID; }
            set { resID = value; }
        }
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        
    }

    private List<SlaveReward> lstReward = new List<SlaveReward>();
    private List<SlaveVo> lstSlaveCatch = new List<SlaveVo>();
    private List<PlayerForSlaveVo> lstPlayer = new List<PlayerForSlaveVo>();
    // 养成其他玩家
    private List<PlayerInfo> Slavelist = new List<PlayerInfo>();
    // 查看其他玩家
    private List<PlayerInfo> Playerslist = new List<PlayerInfo>();
    public SlaveMgr()
    {
    }

    public List<SlaveReward> GetSlaveReward()
    {
        return this.lstReward;
    }

    public List<SlaveVo> GetSlaveCatch()
    {
        return this.lstSlaveCatch;
    }

    public List<PlayerForSlaveVo> GetPlayerForSlave()
    {
        return this.lstPlayer;
    }
    public override void Clear()
    {
        // Resets only the reward, slot and candidate lists; Playerslist, Slavelist and the scalar
        // fields keep their values.
        base.Clear();
        Utility.ClearList(lstReward);
        Utility.ClearList(lstSlaveCatch);
        Utility.ClearList(lstPlayer);
    }

    public void ClearSlaveCatch()
    {
        if (null == lstSlaveCatch)
        {
            return;
        }
        lstSlaveCatch.Clear();
    }

    /// <summary>
    /// 添加养成数据
    /// </summary>
    /// <param name="sv"></param>
    public void AddSlaveCatch(SlaveVo sv)
    {
        if (null == lstSlaveCatch)
        {
            lstSlaveCatch = new List<SlaveVo>();
        }
        if (lstSlaveCatch.Count >= MAXSLAVECOUNT)
        {
            return;
        }
        lstSlaveCatch.Add( sv );
    }

    /// <summary>
    /// 添加养成数据
    /// </summary>
    /// <param name="_used">使用次数，0未使用， 1使用</param>
    /// <param name="_name">名称</param>
    /// <param name="_gain">收益</param>
    /// <param name="_lv">等级</param>
    /// <param name="_worth">身价</param>
    public void AddSlaveCatch(int _used, string _name = "", int _gain = 0, int _lv = 1, int _worth = 0)
    {
        if (null == lstSlaveCatch)
        {
            lstSlaveCatch = new List<SlaveVo>();
        }
        if (lstSlaveCatch.Count >= MAXSLAVECOUNT)
        {
            return;
        }
        SlaveVo a = new SlaveVo(_used, _name, _gain, _lv, _worth);
        lstSlaveCatch.Add(a);
    }

    /// <summary>
    /// 按索引插入lstSlaveCatch的值
    /// </summary>
    /// <param name="sv"></param>
    public void AddSlaveCatch(SlaveVo sv, int index)
    {
        if (null == lstSlaveCatch)
        {
            lstSlaveCatch = new List<SlaveVo>();
        }
        if (lstSlaveCatch.Count >= MAXSLAVECOUNT)
            {
                return;
            }
        // Insert positions run from 0 up to Count, so with two slots held, index 0, 1 or 2 is
        // accepted and 3 is rejected; the full-list check before this keeps the total at four.
        if (index >= MAXSLAVECOUNT || index < 0 || index > lstSlaveCatch.Count)
        {
            return;
        }
        lstSlaveCatch.Insert( index, sv );
        
    }    
    
    public void DeleteSlaveCatch(int index)
    {
        if (null == lstSlaveCatch)
        {
            return;
        }
        if (lstSlaveCatch.Count<index+1)
        {
            return;
        }
        // An index at or past Count has already returned. The slot stays in the list with its
        // fields reset to unused defaults (used 0, lv 1, empty name), so the slot count is
        // unchanged and IsSlaveFull counts it as free again.
        SlaveVo reSetsv =  lstSlaveCatch[index];
        reSetsv.used = 0;
        reSetsv.gain = 0;
        reSetsv.lv = 1;
        reSetsv.name = string.Empty;
        reSetsv.worth = 0;
    }
    public void UpdateSlaveCatch(SlaveVo sv, int index)
    {
        if (null == lstSlaveCatch)
        {
            return;
        }        
        if (lstSlaveCatch.Count<index+1)
        {
            return;
        }
        // Copies the five fields into the stored object instead of replacing it, so other
        // references to that SlaveVo see the update and sv itself is not kept.
        SlaveVo reSetsv =  lstSlaveCatch[index];
        reSetsv.used = sv.used;
        reSetsv.gain = sv.gain;
        reSetsv.lv = sv.lv;
        reSetsv.name = sv.name;
        reSetsv.worth = sv.worth;
    }

    public void ClearSlaveReward()
    {
        if (null == lstReward)
        {
            return;
        }
        lstReward.Clear();
    }
    /// <summary>
    /// 添加奴隶许愿产出
    /// </summary>
    /// <param name="resID"></param>
    /// <param name="count"></param>
    public void AddSlaveReward(int resID, int count)
    {
        if (null == lstReward)
        {
            lstReward = new List<SlaveReward>();
        }         
        // Rewards have no cap, unlike slots and candidate players.
        SlaveReward sr = new SlaveReward( resID, count );
        lstReward.Add( sr );        
    }

    public void ClearPlayerList()
    {
        if (null == lstPlayer)
        {
            return;
        }
        lstPlayer.Clear();
    }
    /// <summary>
    /// 添加一个需要养成或掠夺的玩家
    /// </summary>
    /// <param name="pv"></param>
    public void AddPlayer(PlayerForSlaveVo pv)
    {
        if (null == lstPlayer)
        {
            lstPlayer = new List<PlayerForSlaveVo>();
        }
        // Candidate players are capped at three; later ones are dropped.
        if (lstPlayer.Count >= MAXPLAYERCOUNT)
        {
            return;
        }
        lstPlayer.Add( pv );
    }
    /// <summary>
    /// 是否满足开放条件
    /// </summary>
    /// <returns></returns>
    public bool CanSlave()
    {
        // Opens at player level 11 or above.
        if (PlayerInfo.GetIns().lv >= 11)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 是否可以领取玩家许愿奖励
    /// </summary>
    /// <returns></returns>
    public bool CanGet()
    {
        if (!isWish)
            return false;        
        // With isWish set, the reward is claimable once growvalue reaches MAXWISHVALUE or the
        // countdown has run out. An unset recordTime yields a zero span, which also counts as run
        // out.
        TimeSpan costTime = GetCutDownTime();
        if (growvalue >= MAXWISHVALUE || costTime.TotalSeconds <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 申请养成倒计时
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetCutDownTime()
    {
        // A default DateTime equals DateTime.MinValue, so an unset recordTime returns a zero span.
        if (recordTime <= DateTime.MinValue)
        {
            return new TimeSpan();
        }        
        TimeSpan costTime = DateTime.Now.Subtract(recordTime);
        // Elapsed time is cut to whole seconds before the subtraction, and the result goes
        // negative once the four days pass. Example: a wish recorded 1 day 2 hours ago leaves 2
        // days 22 hours.
        costTime = hopeTime.Subtract(new TimeSpan(costTime.Days,costTime.Hours,costTime.Minutes,costTime.Seconds));
        return costTime;
    }

    /// <summary>
    /// 判断奴隶栏是否已经满了
    /// </summary>
    /// <returns></returns>
    public bool IsSlaveFull()
    {
        if (null == lstSlaveCatch)
        {
            return false;
        }
        // Any non-null slot with used 0 counts as free; an empty list reports full, while a null
        // list reports not full.
        for (int i = 0; i < lstSlaveCatch.Count;++i)
        {
            if( lstSlaveCatch[i] != null && lstSlaveCatch[i].used == 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 查看其他玩家
    /// </summary>
    /// <param name="Players"></param>
    public void AddPlayers(PlayerInfo Players)
    {
        Playerslist.Add(Players);
    }

    /// <summary>
    /// 查看其他玩家
    /// </summary>
    /// <returns></returns>
    public List<PlayerInfo> GetPlayers()
    {
        return Playerslist;
    }

    /// <summary>
    /// 删除--查看其他玩家
    /// </summary>
    /// <returns></returns>
    public List<PlayerInfo> DelePlayerslist()
    {
        Playerslist.Clear();
        return Playerslist;
    }

    /// <summary>
    /// 养成其他玩家
    /// </summary>
    /// <param name="OtherPlayers"></param>
    public void AddOtherPlayers(PlayerInfo OtherPlayers)
    {
        // No cap or duplicate check; DeleSlavelist clears and returns the same list object.
        Slavelist.Add(OtherPlayers);
    }

    /// <summary>
    /// 养成其他玩家
    /// </summary>
    /// <returns></returns>
    public List<PlayerInfo> GetSlavelist()
    {
        return Slavelist;
    }

    /// <summary>
    /// 删除--养成其他玩家
    /// </summary>
    /// <returns></returns>
    public List<PlayerInfo> DeleSlavelist()
    {
        Slavelist.Clear();
        return Slavelist;
    }
}
