/*
 * Holds the results of the latest battle in public fields written by callers, and predicts the
 * level a follower will show after it. WhetherUpgrade reads the follower's quality from prop data
 * and picks that quality's exp column from mix data at the follower's level. It then compares that
 * threshold with the follower's current exp.
 */
using System.Collections;
using UnityEngine;


public class DropMgr : Manager<DropMgr>
{
    public int[] Upgrade = new int[8];//显示升级
    public int[] followerExp = new int[8];//显示武将经验
    public int hurtValue;//伤害值
    public int silver;//银币
    public int exp;//经验
    public int battleResult;//战斗结果
    public int star;//星数
    public int totalCount;//战斗次数
    public int resid;//物品resid
    public int count;//物品掉落数量
    public IList rewards;//击杀怪物奖励列表 

    public int WhetherUpgrade(FollowerVo foll)
    {
        //获取武将品质
        int quality = int.Parse(BaseData.GetInst().GetPropData(foll.resId)["quality"].ToString());

        int greenEx = 0;
        if (quality == 1)
        {
            greenEx = int.Parse(BaseData.GetInst().GetMixData(foll.lv)["WhiteExp"].ToString());
        }
        else if (quality == 2)
        {
            greenEx = int.Parse(BaseData.GetInst().GetMixData(foll.lv)["GreenExp"].ToString());
        }
        else if (quality == 3)
        {
            greenEx = int.Parse(BaseData.GetInst().GetMixData(foll.lv)["BlueExp"].ToString());
        }
        else if (quality == 4)
        {
            greenEx = int.Parse(BaseData.GetInst().GetMixData(foll.lv)["PurpleExp"].ToString());
        }
        else if (quality == 5)
        {
            greenEx = int.Parse(BaseData.GetInst().GetMixData(foll.lv)["OrangeExp"].ToString());
        }

        // Level 100 or above returns 100 straight away, after the table lookups have already run.
        if (foll.lv >= 100)
        {
            return 100;
        }

        // The loop only asks whether any followerExp slot is non-zero. With a threshold of 1000,
        // currExp 1200 and one non-zero slot, a level 30 follower reports 31. A quality outside
        // 1-5 leaves the threshold 0 and returns the current level.
        for (int i = 0; i < followerExp.Length; i++)
        {
            if (greenEx != 0 && followerExp[i] != 0)
            {
                if (foll.currExp >= greenEx)
                {
                    return foll.lv + 1;
                }
            }
        }

        return foll.lv;
    }

    public DropMgr()
        : base()
    {

    }

    public override void Clear()
    {
        base.Clear();
    }
}
