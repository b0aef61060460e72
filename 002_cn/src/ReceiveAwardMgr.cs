/*
 * Records which feature the player entered the reward flow from, along with a chapter id, and
 * collects the reward items to show. Rewards accumulate in one list until ClearRewardVOListSlave
 * empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReceiveAwardMgr : Manager<ReceiveAwardMgr>
{
    public enum RACLASS
    {
        RA_SLAVE,	        //奴隶
        RA_SOCIETY,         //山寨
        RA_VIP,		        //邀请VIP 未使用
        RA_SUPPRESS,        //镇压怨魂 
        RA_LunJian,         //论剑
        RA_LV,              //小目标 
        RA_END,		        //最大数字
    };

    /// <summary>
    /// RA_END, the last enum value, is the initial value and means no entry feature has been
    /// recorded yet.
    /// </summary>
    private RACLASS Raclass = RACLASS.RA_END;//记录 之前进入 奴隶or 论剑
   
    private int chapterID = -1;				//段位ID	-1 代表进入第一次
   
    //奖励信息列表
    private List<RewardVO> lstReward = new List<RewardVO>();
    public int nVip = -1; //Vip
  
    /**
     *  设置进入状态
     * */
    public void SetRaclass(RACLASS raclass)
    {
        this.Raclass = raclass;
    }
    /**
     *  获得进入状态
     * */
    public RACLASS GetRaclass()
    {
        return Raclass;
    }

    /// <summary>
    /// Calling this with no argument restores -1, the initial value.
    /// </summary>
    public void SetSocirtyChapterID(int nId = -1)
    {
        chapterID = nId;
    }

    public int GetSocirtyChapterID()
    {
        return chapterID;
    }

    /**
    * 添加宝箱奖励列表Item
    */
    public void AddRewardListSlave(RewardVO rewardVO)
    {
        // List.Contains uses RewardVO's Equals, so adding the same item a second time is ignored.
        if (lstReward.Contains(rewardVO))
            return;

        lstReward.Add(rewardVO);
    }

    /**
     * 获取奖励List
     */
    public List<RewardVO> GetRewardVOListSlave()
    {
        // Returns the live list, so changes made by the caller affect the stored rewards.
        return lstReward;
    }
    /// <summary>
    /// 返回item长度
    /// </summary>
    /// <returns></returns>
    public int GetRewardCount()
    {
        return lstReward.Count;
    }

    /// <summary>
    /// 一次性打开清除List中的数据
    /// </summary>
    public void ClearRewardVOListSlave()
    {
        lstReward.Clear();
    }

}
