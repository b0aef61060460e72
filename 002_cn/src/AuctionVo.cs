/*
 * Auction listing record that is also its own comparer. Compare resolves each listing's prop id
 * and level through BaseData, then orders by item quality, then by a price score, then by instance
 * id. A positive result places x after y, so lower quality comes first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AuctionVo :IComparer<AuctionVo>
{


    public int resid;
    public string owner;
    public int count;
    public int worth;
    public int instId;
    public int state;
    public int isFirst;
    public float time;
    public int timeOut; //超时时间（单位：分钟）

    public int Compare(AuctionVo x, AuctionVo y)
    {
        int xId;
        int yId;
        int xLevel = 0;
        int yLevel = 0;
        // Resids of 70000 and up are used directly as prop ids with level 0; smaller ones are mix
        // entries whose LV and itemid give the level and the prop id.
        if (x.resid >= 70000)
        {
            xId = x.resid;
        }
        else
        {
            xLevel = int.Parse(BaseData.GetInst().GetMixData(x.resid)["LV"].ToString());
            xId = int.Parse(BaseData.GetInst().GetMixData(x.resid)["itemid"].ToString());
        }

        if (y.resid >= 70000)
        {
            yId = y.resid;
        }
        else
        {
            yLevel = int.Parse(BaseData.GetInst().GetMixData(y.resid)["LV"].ToString());
            yId = int.Parse(BaseData.GetInst().GetMixData(y.resid)["itemid"].ToString());
        }
        if (int.Parse(BaseData.GetInst().GetPropData(xId) ["quality"].ToString())> int.Parse(BaseData.GetInst().GetPropData(yId) ["quality"].ToString()))
        {
            return 1;
        }
        else if (int.Parse(BaseData.GetInst().GetPropData(xId) ["quality"].ToString()) < int.Parse(BaseData.GetInst().GetPropData(yId) ["quality"].ToString()))
        {
            return -1;
        }
        // The score is (auctionPrice + level) * count, e.g. price 100, level 5 and count 3 give
        // 315; lower scores sort first.
        if ((int.Parse(BaseData.GetInst().GetPropData(xId)["auctionPrice"].ToString()) + xLevel) * x.count > (int.Parse(BaseData.GetInst().GetPropData(yId) ["auctionPrice"].ToString()) + yLevel) * y.count)
        {
            return 1;
        }
        else if ((int.Parse(BaseData.GetInst().GetPropData(xId) ["auctionPrice"].ToString()) + xLevel) * x.count < (int.Parse(BaseData.GetInst().GetPropData(yId) ["auctionPrice"].ToString()) + yLevel) * y.count)
        {
            return -1;
        }

        // Ties fall back to instance id, with larger ids first.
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
}
