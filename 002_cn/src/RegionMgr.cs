/*
 * Keeps a list of region entries and answers whether a region id is present, or which entry has
 * it, by a linear scan that stops at the first match.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegionMgr : Manager<RegionMgr> {

    //关心的地区区域列表
    private List<RegionVo> Regionlist = new List<RegionVo>();
    public RegionMgr() { }

    public void AddRegionlist(RegionVo regionVo)
    {
        // There is no duplicate check: a repeated RegionID is stored again, and lookups find the
        // earlier entry.
        Regionlist.Add(regionVo);
    }

    public List<RegionVo> GetRegionlist()
    {
        return Regionlist;
    }

    public override void Clear()
    {
        // Empties the list without calling base.Clear.
        Regionlist.Clear();
    }

    //是否包含地区
    public bool IsContainArea(int areaID)
    {
        if (Regionlist == null)
            return false;
        for (int i = 0; i < Regionlist.Count; i++)
        {
            if (Regionlist[i].RegionID == areaID)
                return true;
        }
        return false;
    }

    public RegionVo GetRegionVoByRegionID(int _RegionID)
    {
        if (Regionlist == null)
            return null;
        for (int i = 0; i < Regionlist.Count; i++)
        {
            RegionVo _regionVo = Regionlist[i];
            if (_regionVo.RegionID == _RegionID)
            {
                return _regionVo;
            }
        }
        return null;
    }
}
