/*
 * Item record whose Compare sorts a mixed list by the cType read from prop data. Entries with
 * cType below 16 and above 16 are separated first, then each group is ordered by its own keys. An
 * entry with cType exactly 16 matches no branch, so any pair involving one compares equal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BaseVo : IComparer<BaseVo>
{
    //1为装备 16为英灵 
    public int resId;
    /// <summary>
    /// Compare never reads type or followerId.
    /// </summary>
    public int type;
    public int followerId;
    /// <summary>
    /// lv is used as a key only between two entries whose cType is below 16.
    /// </summary>
    public int lv;

    public int Compare(BaseVo x, BaseVo y)
    {
        //前后一个是英灵，一个是装备，英灵在前
        if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["cType"].ToString()) < 16 && int.Parse(BaseData.GetInst().GetPropData(y.resId)["cType"].ToString()) > 16)
        {
            return 1;
        }
        else if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["cType"].ToString()) > 16 && int.Parse(BaseData.GetInst().GetPropData(y.resId)["cType"].ToString()) < 16)
        {
            return -1;
        }

        //英灵按等级排序，等级相同按集合点数排序
        if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["cType"].ToString()) < 16 && int.Parse(BaseData.GetInst().GetPropData(y.resId)["cType"].ToString()) < 16)
        {
            // For two below-16 entries, higher lv comes first; equal lv falls through to
            // collection ascending.
            if (x.lv < y.lv)
            {
                return 1;
            }
            else if (x.lv > y.lv)
            {
                return -1;
            }

            if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetPropData(y.resId)["collection"].ToString()))
            {
                return 1;
            }
            else if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetPropData(y.resId)["collection"].ToString()))
            {
                return -1;
            }
        }

        //按照石头上面的集合点数排序
        if (int.Parse(BaseData.GetInst().GetPropData(x.resId)["cType"].ToString()) > 16 && int.Parse(BaseData.GetInst().GetPropData(y.resId)["cType"].ToString()) > 16)
        {
            // Above-16 entries are ranked by the collection of the prop named by their mix data's
            // goalId, not by their own prop, in ascending order.
            int xResid = int.Parse(BaseData.GetInst().GetMixData(x.resId)["goalId"].ToString());
            int yResid = int.Parse(BaseData.GetInst().GetMixData(y.resId)["goalId"].ToString());
            if (int.Parse(BaseData.GetInst().GetPropData(xResid)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetPropData(yResid)["collection"].ToString()))
            {
                return 1;
            }
            else if (int.Parse(BaseData.GetInst().GetPropData(xResid)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetPropData(yResid)["collection"].ToString()))
            {
                return -1;
            }
        }


        return 0;

    }
}
