/*
 * Holds state for the formation-breaking feature: counters written by callers, two lineup lists,
 * and a de-duplicated reward list built for one settlement. CanDestroy and CanOpenBreakArray gate
 * entry on player combat power, break count, gold and level.
 */
using System;
using System.Collections.Generic;


public class DestroysMgr : Manager<DestroysMgr>
{

    public int remainFightTimes2;//未杀死玩家挑战次数

    public int isBox;

    public int curRound;// 当前阵法关卡数

    public int remainFightTimes;// 剩余挑战次数

    public int remainRefreshTimes;// 剩余刷新次数

    private int destroyCount;//破阵次数

    public List<RewardVO> rewardVOList = new List<RewardVO>();//阵法奖励List

    private List<RewardVO> curBlockRewardVOList = new List<RewardVO>();//临时集合

    public List<LineUpVo> lineUplist = new List<LineUpVo>();
    public List<LineUpVo> listLineUp = new List<LineUpVo>();

    public DestroysMgr()
        : base()
    {

    }
    public int DestroyCount
    {
        get { return destroyCount; }
        set { destroyCount = value; }
    }

    /// <summary>
    /// Needs combat power above 0, then either fewer than 10 breaks or at least 5 gold. For
    /// example, 12 breaks with 4 gold fails, while 12 breaks with 5 gold passes.
    /// </summary>
    public bool CanDestroy()
    {
        if (PlayerInfo.GetIns().curforce > 0)//战斗力大于0
        {
            if (DestroyCount < 10 || PlayerInfo.GetIns().gold >= 5)//破阵次数小于10次或者元宝数量不少于5
            {
                return true;
            }
        }

        return false;
    }

    public void SetLineUp(LineUpVo lineUp)
    {
        lineUplist.Add(lineUp);
    }

    /// <summary>
    /// Unlike the other overload, which appends to lineUplist, this replaces an existing slot of
    /// listLineUp. Position must therefore be from 0 to Count - 1, or the indexer throws.
    /// </summary>
    public void SetLineUp(int position)
    {
        listLineUp[position] = new LineUpVo();
        listLineUp[position].type = 0;
    }

    public bool CanOpenBreakArray()
    {
        if (PlayerInfo.GetIns().lv >= 7)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Skips a reward the list already Contains, as judged by RewardVO equality.
    /// </summary>
    public void AddRewardList(RewardVO rewardVO) // 添加阵法奖励结算奖励
    {
        if (!curBlockRewardVOList.Contains(rewardVO))
        {
            curBlockRewardVOList.Add(rewardVO);
        }
    }

    public List<RewardVO> GetRewardList()
    {
        return curBlockRewardVOList;
    }

    public void ClearRewardList()
    {
        if (curBlockRewardVOList != null)
        {
            curBlockRewardVOList.Clear();
        }
    }
}
