/*
 * Singleton state for the sword-fight list. It holds two PlayerInfo lists, which the Add methods
 * fill without checking for duplicates, along with counters and level-based checks that read
 * PlayerInfo and BaseData.
 */
using System.Collections.Generic;

public class SwordfightMgr : Manager<SwordfightMgr>
{
    private List<PlayerInfo> SwordfightList = new List<PlayerInfo>();
    private List<PlayerInfo> PlayersInformationList = new List<PlayerInfo>();
    
    public int FightCount;
    public int obtainGold;
    public int receiveObtainGold;
    public int obtainSilver;
    public int perSilver;
    public int dispExtraCount;
    public int dispExtraGold;
    public int selfrank;
    public SwordfightMgr()
    {
    }

    /// <summary>
    /// 比较银币，返回是否超出上限
    /// </summary>
    /// <param name="silver"></param>
    /// <returns></returns>
    public bool SilverIsTop(int silver)
    {
        // Reads the max value for the player's current level from mix data; the result is true
        // only when silver is strictly above it, so a value equal to max gives false.
        int maxsilver = int.Parse(BaseData.GetInst().GetMixData(PlayerInfo.GetIns().lv)["max"].ToString()) ;
        if (silver > maxsilver)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 返回所需的金币
    /// </summary>
    /// <returns></returns>
    public int GoldIsEnough()
    {
        int count = 1;
        int usegold;
        // Only a FightCount of 0 costs gold, 50 in that case; otherwise the cost is 0.
        if (FightCount==0)
        {
            usegold = count * 50;
        }
        else
        {
           return 0;
        }
        return usegold;
    }

    /// <summary>
    /// 加入论剑列表
    /// </summary>
    /// <param name="Swordfight"></param>
    public void AddSwordfight(PlayerInfo Swordfight)
    {
        SwordfightList.Add(Swordfight);
    }

    public void AddPlayersInformation(PlayerInfo Swordfight)
    {
        PlayersInformationList.Add(Swordfight);
    }

    public List<PlayerInfo> GetPlayersInformationList()
    {
        return PlayersInformationList;
    }

    /// <summary>
    /// 得到论剑列表
    /// </summary>
    /// <returns></returns>
    public List<PlayerInfo> GetList()
    {
        return SwordfightList;
    }

    /// <summary>
    /// 更新论剑玩家信息
    /// </summary>
    /// <param name="Player"></param>
    public void Updatelist(PlayerInfo Player)
    {
        // Replaces the first entry whose name matches with the given object and stops; nothing is
        // added when no name matches.
        for (int i = 0; i < SwordfightList.Count; i++)
        {
            if (SwordfightList[i].name == Player.name)
            {
                SwordfightList[i] = Player;
                break;
            }
        }
    }

    public bool CanOpenLunJian()
    {
        // Unlocks at level 10 and above.
        if (PlayerInfo.GetIns().lv >= 10)
        {
            return true;
        }
        return false;
    }
}
