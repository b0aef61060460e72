/*
 * Keeps the player's item inventory plus two side lists: one for items just obtained and one for
 * boxes opened in a series. Items are matched by resId with linear scans that stop at the first
 * match, so every helper treats resId as unique within listPackage. GetList and
 * GetObtainPackagelist pass their backing list through DownList, which sorts it in place and
 * returns the same instance, so callers share the stored list and its order changes. A block of
 * fixed-id helpers pairs four box ids with four key ids and reports presence or counts for each.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道具数据管理类
/// </summary>
public class PackageMgr : Manager<PackageMgr>
{
    /// <summary>
    /// Main inventory. Every lookup, update and delete below works on this list only.
    /// </summary>
    private List<PackageVo> listPackage = new List<PackageVo>();
    // 获得数据
    private List<PackageVo> ObtainPackagelist = new List<PackageVo>();
    /// <summary>
    /// Filled by AddSeriesOpenBox and returned unsorted by GetSeriesOpenList. No method in this
    /// class clears it.
    /// </summary>
    private List<PackageVo> SeriesOpenBoxList = new List<PackageVo>();

    public int type;
    public int count;
    /// <summary>
    /// 清空列表
    /// </summary>
    public void ClearList()
    {
        // Only listPackage is emptied; the obtained and series lists keep their contents.
        listPackage.Clear();
    }
    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="prop"></param>
    public void AddProp(PackageVo prop)
    {
        // There is no duplicate check. Adding a resId that is already present creates a second
        // entry, and the lookups below only ever see the first one.
        listPackage.Add(prop);
    }
    /// <summary>
    /// 获取时添加赠与的数据
    /// </summary>
    /// <param name="prop"></param>
    public void AddObtainPackage(PackageVo prop)
    {
        ObtainPackagelist.Add(prop);
    }
    /// <summary>
    /// 添加系列开启的礼盒
    /// </summary>
    /// <param name="prop"></param>
    public void AddSeriesOpenBox(PackageVo prop)
    {
        SeriesOpenBoxList.Add(prop);
    }
    /// <summary>
    /// 删除道具
    /// </summary>
    /// <param name="resId"></param>
    public void DelProp(int resId)
    {
        // Removes only the first entry with this resId. The break ends the scan right after
        // Remove, so the shift in indexes has no effect.
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == resId)
            {
                listPackage.Remove(listPackage[i]);
                break;
            }
        }
    }
    /// <summary>
    /// 更新道具
    /// </summary>
    /// <param name="prop"></param>
    public void UpdateProp(PackageVo prop)
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            // Replaces the first entry with the same resId. If no entry matches, the item is not
            // added.
            if (listPackage[i].resId == prop.resId)
            {
                listPackage[i] = prop;
                break;
            }
        }
    }
    /// <summary>
    /// 获取单个道具数据
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public PackageVo GetSingleProps(int resId)
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == resId)
            {
                return listPackage[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取道具数量
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public int GetPropCount(int resId)
    {
        // Returns the stack count of the first match, or 0 when the item is absent, so an absent
        // item and an empty stack look the same.
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == resId)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取纹样
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public PackageVo GetPattern(int resId)
    {
        // Same lookup as GetSingleProps: the first entry with this resId, otherwise null.
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == resId)
            {
                return listPackage[i];
            }
        }
        return null;
    }
    /// <summary>
    ///  list
    /// </summary>
    /// <returns></returns>
    public List<PackageVo> GetList()
    {
        // Sorts listPackage itself before returning it, so the stored order changes on every call.
        return DownList(listPackage);
    }
    public List<PackageVo> GetObtainPackagelist()
    {
        return DownList(ObtainPackagelist);
    }
    public List<PackageVo> GetSeriesOpenList()
    {
        // Returned as stored, without DownList sorting.
        return SeriesOpenBoxList;
    }
    /// <summary>
    /// 获取钥匙;
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public int GetKey(int resId)
    {
        // Maps each box id to its key id: 71801 to 71851, 71802 to 71852, 71803 to 71853 and 71804
        // to 71854. Any other id gives 0. GetBox is the exact inverse; for example, GetKey(71803)
        // is 71853 and GetBox(71853) is 71803.
        if (resId == 71801)
        {
            return 71851;
        }
        if (resId == 71802)
        {
            return 71852;
        }
        if (resId == 71803)
        {
            return 71853;
        }
        if (resId == 71804)
        {
            return 71854;
        }
        return 0;
    }

    /// <summary>
    /// 获取宝箱
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public int GetBox(int resId)
    {
        // Inverse of GetKey. Any id outside the four key ids gives 0.
        if (resId == 71851)
        {
            return 71801;
        }
        if (resId == 71852)
        {
            return 71802;
        }
        if (resId == 71853)
        {
            return 71803;
        }
        if (resId == 71854)
        {
            return 71804;
        }
        return 0;
    }
    /// <summary>
    /// 获取金匣
    /// </summary>
    /// <returns></returns>
    public int GetGoldBox()
    {
        // Returns the id itself when at least one entry with that id is in the inventory, and 0
        // otherwise, so the result works both as a flag and as the id to use. The seven methods
        // that follow do the same for the other three box ids and the four key ids.
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71801)
            {
                return 71801;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取银匣
    /// </summary>
    /// <returns></returns>
    public int GetSilverBox()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71802)
            {
                return 71802;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取铜匣
    /// </summary>
    /// <returns></returns>
    public int GetCopperBox()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71803)
            {
                return 71803;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取木匣
    /// </summary>
    /// <returns></returns>
    public int GetWoodenboxes()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71804)
            {
                return 71804;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取金钥匙
    /// </summary>
    /// <returns></returns>
    public int GetGoldenKey()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71851)
            {
                return 71851;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取银钥匙
    /// </summary>
    /// <returns></returns>
    public int GetSilverKey()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71852)
            {
                return 71852;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取铜钥匙
    /// </summary>
    /// <returns></returns>
    public int GetBrasskeys()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71853)
            {
                return 71853;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取木钥匙
    /// </summary>
    /// <returns></returns>
    public int GetWoodenkey()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71854)
            {
                return 71854;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取金匣数量
    /// </summary>
    /// <returns></returns>
    public int GetGoldBoxCount()
    {
        // Returns the count of the first 71801 entry, or 0 if there is none, which is the same as
        // GetPropCount(71801). The following count methods repeat this for the other three box ids
        // and the four key ids.
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71801)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取银匣数量
    /// </summary>
    /// <returns></returns>
    public int GetSilverBoxCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71802)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取铜匣数量
    /// </summary>
    /// <returns></returns>
    public int GetCopperBoxCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71803)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取木匣数量
    /// </summary>
    /// <returns></returns>
    public int GetWoodenboxesCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71804)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取金钥匙数量
    /// </summary>
    /// <returns></returns>
    public int GetGoldenKeyCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71851)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取银钥匙数量
    /// </summary>
    /// <returns></returns>
    public int GetSilverKeyCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71852)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取铜钥匙数量
    /// </summary>
    /// <returns></returns>
    public int GetBrasskeysCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71853)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取木钥匙数量
    /// </summary>
    /// <returns></returns>
    public int GetWoodenkeyCount()
    {
        for (int i = 0; i < listPackage.Count; i++)
        {
            if (listPackage[i].resId == 71854)
            {
                return listPackage[i].count;
            }
        }
        return 0;
    }
    /// <summary>
    /// 清空获得的数据
    /// </summary>
    /// <returns></returns>
    public List<PackageVo> GetRemoveList()
    {
        // The main effect is clearing ObtainPackagelist. The returned reference is that same list,
        // now empty.
        ObtainPackagelist.Clear();
        return ObtainPackagelist;
    }

    /// <summary>
    /// 降序排列
    /// </summary>
    /// <param name="listSkill"></param>
    /// <returns></returns>
    public List<PackageVo> DownList(List<PackageVo> listSkill)
    {
        // A null list is passed straight back as null.
        if (listSkill == null)
        {
            return null;
        }
        // Sorting with the PackageVo comparer and then reversing gives the reverse of the
        // comparer's order. Both steps work in place on the argument, which is also the list
        // returned.
        listSkill.Sort(new PackageVo());
        listSkill.Reverse();
        return listSkill;
    }
}
