/*
 * Keeps four dragon nests, one per quality 1 to 4, plus a list of occupation rewards. Nearly every
 * nest or hole method goes through GetDragNest to turn a quality into a list index. These methods
 * quietly do nothing, or return null or false, when the quality or hole is not found. Remaining
 * time, hole lists and loaded flags live on DragonNestVo and DragonHoleVo, and this class only
 * routes calls to them. CanShow, CanOpen and GetDragonLv map the player's level to visibility,
 * access and a reward pool number.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class DragonVeinMgr : Manager<DragonVeinMgr>
{
    private List<DragonNestVo> lstDragon = new List<DragonNestVo>();
    private List<RewardVO> lstReward = new List<RewardVO>();

    public DragonVeinMgr()
        : base()
    {
        if (lstDragon == null)
        {
            lstDragon = new List<DragonNestVo>();
        }

        // Builds the nests in quality order 1 to 4, which is what lets GetDragNest find a nest at
        // index quality - 1.
        for (int i = 0; i < 4; i++)
        {
            DragonNestVo dnv = new DragonNestVo();
            dnv.Quality = i + 1;
            lstDragon.Add(dnv);
        }
    }

    //取得龙脉
    public List<DragonNestVo> GetDragonNestList()
    {
        return lstDragon;
    }

    //龙脉默认总时间
    public int GetTotalTime()
    {
        return 5;
    }

    /// <summary>
    /// Level 20 shows the feature while CanOpen needs 35, so levels 20 to 34 see it but cannot
    /// enter.
    /// </summary>
    public bool CanShow()
    {
        if (PlayerInfo.GetIns().lv >= 20)
        {
            return true;
        }
        return false;
    }

    public bool CanOpen()
    {
        if (PlayerInfo.GetIns().lv >= 35)
        {
            return true;
        }
        return false;
    }

    public DragonNestVo GetDragNest(int quality)
    {
        // Quality 1 maps to index 0; quality 0 or 5 falls outside the four nests and yields null.
        int index = quality - 1;
        if (lstDragon == null)
        {
            return null;
        }
        if (index < 0 || index >= lstDragon.Count)
        {
            return null;
        }
        return lstDragon[index];
    }

    public DragonHoleVo GetDragHole(int quality, int index)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            return dnv.GetHole(index);
        }
        return null;
    }

    public void SetDragonNest(int quality, int remainTime)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            dnv.Times = remainTime;
        }
    }

    public void SetDragonNest(int quality, int remainTime, List<DragonHoleVo> lstHole)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            dnv.Times = remainTime;
            // Clears the nest's current holes before passing in lstHole, so this call does not
            // keep the old holes.
            dnv.ClearDragonHoleList();
            dnv.SetDragonHoleList(lstHole);
        }
    }

    public void AddDragonHole(int quality, DragonHoleVo hv)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            // Stamps the hole with the nest's quality before storing it. hv is dereferenced here,
            // so it must not be null when the nest exists.
            hv.Quality = quality;
            dnv.AddDragonHole(hv);
        }
    }

    public void SetDragonHole(int quality, DragonHoleVo hv, int pos)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            dnv.SetDragonHole(hv, pos);
        }
    }

    public void ClearDragonHoleList(int quality)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            dnv.ClearDragonHoleList();
        }
    }

    public bool GetNestLoaded(int quality)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            return dnv.IsLoad;
        }
        return false;
    }

    public void SetNestLoaded(int quality, bool load)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            dnv.IsLoad = load;
        }
    }

    public bool GetHoleLoaded(int quality, int index)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            DragonHoleVo dhv = dnv.GetHole(index);
            if (dhv != null)
            {
                return dhv.IsLoad;
            }
        }
        return false;
    }

    public void SetHoleLoaded(int quality, bool load, int index)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            DragonHoleVo dhv = dnv.GetHole(index);
            if (dhv != null)
            {
                dhv.IsLoad = load;
            }
        }
    }

    public void ClearRewardOccupy()
    {
        lstReward.Clear();
    }

    public void AddRewardOccupy(RewardVO rv)
    {
        // A null reward is ignored rather than stored.
        if (rv == null)
        {
            return;
        }

        if (lstReward == null)
        {
            lstReward = new List<RewardVO>();
        }

        lstReward.Add(rv);
    }

    public void AddRewardOccupy(int _resID, int _count)
    {
        RewardVO rv = new RewardVO(_resID, _count);
        AddRewardOccupy(rv);
    }

    public List<RewardVO> GetOccupyRewardList()
    {
        return lstReward;
    }

    public string GetOccupyRewardToString()
    {
        string rewardStr = string.Empty;

        if (lstReward == null)
        {
            return rewardStr;
        }

        // Each reward whose prop data is found adds its name directly followed by its count. A
        // comma follows every entry except the last index, so rewards named A x3 and B x5 give
        // "A3,B5".
        for (int i = 0; i < lstReward.Count; i++)
        {
            IDictionary id = BaseData.GetInst().GetPropData(lstReward[i].id);
            if (id != null)
            {
                rewardStr += id["name"].ToString();
                rewardStr += lstReward[i].num.ToString();

                if (i < lstReward.Count - 1)
                {
                    rewardStr += ",";
                }
            }
        }
        return rewardStr;
    }

    public bool IsSelfOccupy(int quality)
    {
        DragonNestVo dnv = GetDragNest(quality);
        if (dnv != null)
        {
            return dnv.IsSelfOccupy();
        }
        return false;
    }

    //根据玩家等级取出该奖励池的编号
    public int GetDragonLv()
    {
        // Levels 35-55 give pool 1, 56-75 pool 2, and 76-100 pool 3. Any other level, such as 20
        // or 120, falls through to 1.
        int playLv = PlayerInfo.GetIns().lv;
        if (playLv >= 35 && playLv <= 55)
        {
            return 1;
        }
        if (playLv >= 56 && playLv <= 75)
        {
            return 2;
        }
        if (playLv >= 76 && playLv <= 100)
        {
            return 3;
        }
        return 1;
    }
}
