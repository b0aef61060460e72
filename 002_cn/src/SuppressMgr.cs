/*
 * Singleton store holding a rank list, a reward list, and counters and countdown values set
 * elsewhere. Both lists are handed out by reference, so callers see and can change the live
 * contents.
 */
using System.Collections.Generic;
using System;

public class SuppressMgr : Manager<SuppressMgr> {

    private List<SuppressRankVO> rankList = new List<SuppressRankVO>();
	public List<RewardVO> rewardList = new List<RewardVO>();

    public int lastWeekRank;
    public int totalDamage;
    public string stageName;
    public int totalHurtValue;
    public int totalTimes;
    public int usableTimes;
    public long delayTime;
    public long StartCountDown;
    public long EndCountDown;

    public SuppressMgr()
    {
    }

    #region 排行榜
    /// <summary>
    /// 新增一个rank
    /// </summary>
    /// <param name="rankVO"></param>
    public void AddRankList(SuppressRankVO rankVO)
    {
        // Skips an item the list already Contains, as judged by the item type's Equals.
        if (!this.rankList.Contains(rankVO))
        {
            this.rankList.Add(rankVO);
        }
    }

    /// <summary>
    /// 获取rankList列表
    /// </summary>
    /// <returns></returns>
    public List<SuppressRankVO> GetRankVOList()
    {
        // Returns the live list, not a copy.
        return this.rankList;
    }

    /// <summary>
    /// 清空rankList列表
    /// </summary>
    public void ClearRankVOList()
    {
        this.rankList.Clear();
    }
    #endregion
	
	#region 奖励
    /// <summary>
    /// 新增一个rewardList
    /// </summary>
    /// <param name="rewardVO"></param>
    public void AddRewardList(RewardVO rewardVO)
    {
        if (!this.rewardList.Contains(rewardVO))
        {
            this.rewardList.Add(rewardVO);
        }
    }

    /// <summary>
    /// 获取rewardList列表
    /// </summary>
    /// <returns></returns>
    public List<RewardVO> GetRewardVOList()
    {
        return this.rewardList;
    }

    /// <summary>
    /// 清空rewardList列表
    /// </summary>
    public void ClearRewardVOList()
    {
        this.rewardList.Clear();
    }
    #endregion

    /// <summary>
    /// Empties both lists; base.Clear is not called, so Loaded keeps its value.
    /// </summary>
    public override void Clear()
    {
        this.rewardList.Clear();
        this.rankList.Clear();
    }
}
