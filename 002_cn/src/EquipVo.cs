/*
 * Equipment record extending BaseVo with two orderings. GetIns creates one shared EquipVo on its
 * first call and returns that same object afterward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class EquipVo : BaseVo , IComparer<EquipVo>
{
    private static EquipVo instance = null;
    public int instId;
    public int price;
    /// <summary>
    /// Per-slot values; CompareDinosByLength treats entries above zero as filled.
    /// </summary>
    public int[] hole;
    public int propertyValue1;
    public int propertyValue2;
    public string owner;

    public static EquipVo GetIns()
    {
        if (instance == null)
        {
            instance = new EquipVo();
        }
        return instance;
    }

    public void SetPropertyValue(int value1, int value2)
    {
    }

    /// <summary>
    /// Entries with a followerId sort after those without; then higher collection comes first, then
    /// lower lv, then larger instId.
    /// </summary>
    public int Compare(EquipVo x, EquipVo y)
    {
        
        // followerId and lv come from BaseVo, and collection from the prop data of resId.
        if (x.followerId !=0&& y.followerId==0)
        {
            return 1;
        }
        if (x.followerId ==0&& y.followerId!=0)
        {
            return -1;
        }
        //资质
        if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetPropData(y.resId)["collection"].ToString()))
        {
            return 1;
        }
        else if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetPropData(y.resId)["collection"].ToString()))
        {
            return -1;
        }

        if (x.lv > y.lv)
        {
            return 1;
        }
        else if (x.lv < y.lv)
        {
            return -1;
        }

        if (x.instId < y.instId)
        {
            return 1;
        }
        else if (x.instId > y.instId)
        {
            return -1;
        }

        return 0;
    }

    //锻造装备使用
    public int CompareDinosByLength(EquipVo x, EquipVo y)
    {
        // Counts only positive hole entries, and a null array counts as zero, e.g. hole {3, 0, 7}
        // gives 2.
        int xHoleCount = 0;
        int yHoleCount = 0;
        if (x.hole!=null)
        {
            for (int i = 0; i < x.hole.Length; i++)
            {
                if (x.hole[i] > 0)
                {
                    xHoleCount++;
                }
            }
        }
        if (y.hole!=null)
        {
            for (int i = 0; i < y.hole.Length; i++)
            {
                if (y.hole[i] > 0)
                {
                    yHoleCount++;
                }
            }
        }

        // Fewer filled holes come first, then lower lv, then smaller instId; unlike Compare,
        // instId ties run ascending here.
        if (xHoleCount > yHoleCount)
        {
            return 1;
        }
        else if (xHoleCount < yHoleCount)
        {
            return -1;
        }

        if (x.lv > y.lv)
        {
            return 1;
        }
        else if (x.lv < y.lv)
        {
            return -1;
        }

        if (x.instId > y.instId)
        {
            return 1;
        }
        else if (x.instId < y.instId)
        {
            return -1;
        }
        return 0;
    }
}
