using System.Collections.Generic;

/// <summary>
/// Keeps jackpot records, a capped rank list, and the last luck type and reward, set and read
/// through plain accessors.
/// </summary>
public class JackPotMgr : Manager<JackPotMgr>
{
    private int luckType = 0;
    private int reward;
    List<JackPotVo> jackPotList = new List<JackPotVo>();
    List<int> jackRank = new List<int>();

    public JackPotMgr()
    {
    }

   
    
    public void AddRewardGold(JackPotVo jackpot)
    {
        jackPotList.Add(jackpot);
    }

    public List<JackPotVo> GetList()
    {
        return jackPotList;
    }

    /// <summary>
    /// Empties both lists; luckType and reward keep their values.
    /// </summary>
    public override void Clear()
    {
        jackPotList.Clear();
        jackRank.Clear();

    }

    public List<int> GetJackRank()
    {
        return jackRank;
    }

    /// <summary>
    /// The check on Count &gt; 4 lets at most five ranks in, so once five are held further ranks
    /// are ignored.
    /// </summary>
    public void AddJackRank(int rank)
    {
        if (jackRank == null)
            jackRank = new List<int>();
        if (jackRank.Count > 4)
        {
            return;
        }

        jackRank.Add(rank);
    }

    public void SetLuckType(int ly)
    {
        luckType = ly;
    }

    public int GetLuckType()
    {
        return luckType;
    }

    public void SetReward(int r)
    {
        reward = r;
    }

    public int GetReward()
    {
        return reward;
    }
}
