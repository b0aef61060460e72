/*
 * Keeps soul entries as FollowerVo objects in a dictionary keyed by resId. The dictionary is
 * filled lazily from a raw network string in netSoulStr, which SoulUnPack hands to NetPackMgr on
 * first need and then drops. Lookups, updates and deletes unpack first, while AddSoulDic writes
 * directly. Lists come back as sorted copies, GetAdventureSoulList filters that copy by quality,
 * and the DownList and UpListCollection helpers sort caller lists in place.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SoulMgr : Manager<SoulMgr> {
    private Dictionary<int, FollowerVo> soulDic = new Dictionary<int, FollowerVo>();
    public string netSoulStr = null;

    /// <summary>
    /// 清楚类中所有数据
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        netSoulStr = null;
        soulDic.Clear();
    }

    /// <summary>
    /// 拆开魂灵包
    /// </summary>
    private void SoulUnPack()
    {
        if (null != netSoulStr)
        {
            Manager<NetPackMgr>.GetIns().UnPack(netSoulStr);
            netSoulStr = null;
        }
    }

    /// <summary>
    /// 客户端向智能指针添加数据
    /// </summary>
    /// <param name="_fv"></param>
    public void AddSoulDic(FollowerVo _fv)
    {
        // Keyed by resId, so a second FollowerVo with the same resId replaces the first.
        soulDic[_fv.resId] = _fv;
    }

    public void DelSoul(int _resId)
    {
        SoulUnPack();
        if (soulDic.ContainsKey(_resId))
        {
            soulDic.Remove(_resId);
        }
    }

    public void UpdateSoul(FollowerVo _soul)
    {
        SoulUnPack();
        if (soulDic.ContainsKey(_soul.resId))
        {
            // Only existing resIds are replaced; unknown ones are logged and not added.
            AddSoulDic(_soul);
        }
        else
        {
            GDebug.Log5("Soul don't contains");
        }
    }

    public int GetSoulCount(int _resId)
    {
        SoulUnPack();
        if (soulDic.ContainsKey(_resId))
        {
            return soulDic[_resId].soulCount;
        }
        return 0;
    }

    /// <summary>
    /// 获取图鉴列表
    /// </summary>
    /// <param name="_isReverse">为true为降序，false为升序</param>
    /// <returns></returns>
    public List<FollowerVo> GetList(bool _isReverse = false)
    {
        SoulUnPack();
        List<FollowerVo> tempList = new List<FollowerVo>(soulDic.Values);
        tempList.Sort(new Comparison<FollowerVo>(new FollowerVo().CompareByCollection));
        if (_isReverse)
        {
            tempList.Reverse();
        }
        return tempList;
    }

    public FollowerVo GetSoul(int _resID)
    {
        SoulUnPack();

        if (soulDic.ContainsKey(_resID))
        {
            return soulDic[_resID];
        }

        return null;
    }

    /// <summary>
    /// 奇遇名将过滤结果
    /// </summary>
    /// <returns></returns>
    public List<FollowerVo> GetAdventureSoulList()
    {
        List<FollowerVo> list = GetList(false);
        for (int i = 0; i < list.Count; ++i)
        {
            FollowerVo fv = list[i];
            // Quality is read from the prop table using resId directly. Entries below 3 are
            // removed, and i steps back so the next entry is not skipped; removal hits the copy
            // from GetList, not soulDic.
            if (int.Parse(BaseData.GetInst().GetPropData(fv.resId)["quality"].ToString()) < 3)
            {
                list.Remove(fv);
                --i;
            }
        }

        return list;
    }


    /// <summary>
    /// 排序（for list）
    /// </summary>
    /// <param name="listSoul"></param>
    /// <returns></returns>
    public List<FollowerVo> DownList(List<FollowerVo> listSoul)
    {
        if (null == listSoul)
        {
            return null;
        }
        listSoul.Sort(new FollowerVo());
        // This second sort sets the final order by CEDuality values compared as text, so "10"
        // comes before "9"; Reverse then gives descending text order.
        listSoul.Sort((FollowerVo a, FollowerVo b) =>
        {
            return BaseData.GetInst().GetMixData(a.resId)["CEDuality"].
                ToString().CompareTo(BaseData.GetInst().GetMixData(b.resId)["CEDuality"].ToString());
        });
        listSoul.Reverse();
        return listSoul;
    }

    /// <summary>
    /// 排序for 图鉴
    /// </summary>
    /// <param name="listSoul"></param>
    /// <returns></returns>
    public List<FollowerVo> UpListCollection(List<FollowerVo> listSoul)
    {
        if (null == listSoul)
        {
            return null;
        }
        // Sorts the passed list in place with CompareByCollection, the same order GetList uses,
        // and returns it; null passes through.
        listSoul.Sort(new FollowerVo().CompareByCollection);
        return listSoul;
    }
}
