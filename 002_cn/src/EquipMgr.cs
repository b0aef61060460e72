/*
 * Keeps the player's equipment in four dictionaries keyed by instance id, one per type index (1
 * arms, 2 belt, 3 clothes, 4 jewelry). Each dictionary has a packed network string that
 * EquipUnPack hands to NetPackMgr once and then drops. Most reads and writes unpack their category
 * first, while AddEquipDic stores entries directly and GetListByResId reads only what is already
 * loaded. Upgrade and sale prices come from BaseData tables: a per-level base cost multiplied by
 * quality, slot-type and tier ratios, each parsed from a parenthesised comma list. UpdateEquip
 * leaves level and property differences in shared fields for callers to read afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System;

/// <summary>
/// 装备管理类
/// </summary>
public class EquipMgr : Manager<EquipMgr>
{
	#region 数据
	/// <summary>
	/// Packed data still waiting to be unpacked, one string per category; null means nothing is
	/// pending. EquipUnPack sets each back to null after handing it on, so a value assigned here is
	/// passed on at most once.
	/// </summary>
	public string netArmsStr;
	public string netBeltStr;
	public string netClothesStr;
	public string netJewelryStr;

	/// <summary>
	/// Loaded equipment per category, keyed by instId. GetTypeIndexByInstId searches them in the
	/// order arms, belt, clothes, jewelry, so an id present in two of them resolves to the earlier
	/// one.
	/// </summary>
	Dictionary<int, EquipVo> armsDic = new Dictionary<int, EquipVo>();
	Dictionary<int, EquipVo> beltDic = new Dictionary<int, EquipVo>();
	Dictionary<int, EquipVo> clothesDic = new Dictionary<int, EquipVo>();
	Dictionary<int, EquipVo> jewelryDic = new Dictionary<int, EquipVo>();
	#endregion

	#region 变量
	/// <summary>
	/// Set by UpdateEquip to new lv minus stored lv, or 0 when the category had no such entry.
	/// </summary>
	public int flyUp = 0;
	public int count = 0;
	/// <summary>
	/// Last base price read by GetMoney; every call overwrites it and Clear does not reset it.
	/// </summary>
	private int price = 0;
	#endregion

	public EquipMgr() : base () {}

	/// <summary>
	/// Empties both the pending strings and the loaded dictionaries; flyUp, count, price and the
	/// property deltas keep their values.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		netArmsStr = null;
		armsDic.Clear();

		netBeltStr = null;
		beltDic.Clear();

		netClothesStr = null;
		clothesDic.Clear();

		netJewelryStr = null;
		jewelryDic.Clear();
	}

    /// <summary>
    /// Change in propertyValue1 (and, below, propertyValue2) from the stored entry to the one
    /// passed to UpdateEquip, e.g. 120 stored and 150 new gives 30.
    /// </summary>
    public int ProptyDelta1 { get; set; }

    public int ProptyDelta2 { get; set; }

    #region 公共接口
    /// <summary>
    /// 解压缩
    /// </summary>
    /// <param name="_typeIndex"></param>
    private void EquipUnPack(int _typeIndex)
    {
        // Only indexes 1 to 4 do anything; any other value, including the 0 that
        // GetTypeIndexByInstId returns for unknown ids, leaves every string untouched.
        switch (_typeIndex)
        {
            case 1:
                // The string is cleared only after UnPack returns, which keeps later requests from
                // unpacking the same data again.
                if (netArmsStr != null)
                {
                    Manager<NetPackMgr>.GetIns().UnPack(netArmsStr);
                    netArmsStr = null;
                }
                break;
            case 2:
                if (netBeltStr != null)
                {
                    Manager<NetPackMgr>.GetIns().UnPack(netBeltStr);
                    netBeltStr = null;
                }
                break;
            case 3:
                if (netClothesStr != null)
                {
                    Manager<NetPackMgr>.GetIns().UnPack(netClothesStr);
                    netClothesStr = null;
                }
                break;
            case 4:
                if (netJewelryStr != null)
                {
                    Manager<NetPackMgr>.GetIns().UnPack(netJewelryStr);
                    netJewelryStr = null;
                }
                break;
		}
	}

    /// <summary>
    /// 获取没领取装备的列表
    /// </summary>
    /// <param name="_equipType"></param>
    /// <returns></returns>
    public List<EquipVo> GetNoUsedList(int _equipType, bool _isReverse = false)
    {
        // GetList unpacks as well, but by then the string is already null, so the category is
        // handed on only once.
        EquipUnPack(_equipType);
        List<EquipVo> list = GetList(_equipType, false);
        // Walks from the end of the sorted list and drops entries assigned to a follower
        // (followerId not 0) only until the first unassigned one; e.g. followerIds 0,5,0,7,3
        // become 0,5,0, so assigned entries earlier in the order stay.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].followerId != 0)
            {
                list.Remove(list[i]);
            }
            else
            {
                break;
            }
		}
        // Reversal happens after trimming, so trimming always starts from the comparer's last
        // entries.
        if (_isReverse)
        {
            list.Reverse();
        }
        return list;
    }

    /// <summary>
    /// 添加一次性装备
    /// </summary>
    /// <param name="_vo"></param>
    /// <param name="_typeIndex"></param>
    public void AddEquipDic(EquipVo _vo, int _typeIndex)
    {
        // Inserts or replaces by instId without unpacking first; an index outside 1 to 4 is
        // ignored.
        switch (_typeIndex)
        {
            case 1:
                armsDic[_vo.instId] = _vo;
                break;
            case 2:
                beltDic[_vo.instId] = _vo;
                break;
            case 3:
                clothesDic[_vo.instId] = _vo;
                break;
            case 4:
                jewelryDic[_vo.instId] = _vo;
                break;
        }
    }

    /// <summary>
    /// 获取装备所属类型
    /// </summary>
    /// <param name="_instId"></param>
    /// <returns></returns>
    private int GetTypeIndexByInstId(int _instId)
    {
        // Only loaded dictionaries are searched, not the pending strings, so an id that is still
        // packed yields 0, the value every type-index switch here ignores.
        if (armsDic.ContainsKey(_instId))
        {
            return 1;
        }

        if (beltDic.ContainsKey(_instId))
        {
            return 2;
        }

        if (clothesDic.ContainsKey(_instId))
        {
            return 3;
        }

        if (jewelryDic.ContainsKey(_instId))
        {
            return 4;
        }

        return 0;
    }

    /// <summary>
    /// 删除装备
    /// </summary>
    /// <param name="_instId"></param>
    public void DelEquip(int _instId, int _typeIndex = 0)
    {
        // When the id is still packed, 0 resolves to 0 and nothing is removed; passing the type
        // index explicitly has that category unpacked before the removal.
        if (_typeIndex == 0)
        {
            _typeIndex = GetTypeIndexByInstId(_instId);
        }

        EquipUnPack(_typeIndex);
        switch (_typeIndex)
        {
            case 1:
                if (armsDic.ContainsKey(_instId))
                {
                    armsDic.Remove(_instId);
                }
                break;
            case 2:
                if (beltDic.ContainsKey(_instId))
                {
                    beltDic.Remove(_instId);
                }
                break;
            case 3:
                if (clothesDic.ContainsKey(_instId))
                {
                    clothesDic.Remove(_instId);
                }
                break;
            case 4:
                if (jewelryDic.ContainsKey(_instId))
                {
                    jewelryDic.Remove(_instId);
                }
                break;
        }
    }

    /// <summary>
    /// 更新装备
    /// </summary>
    /// <param name="equip"></param>
    public void UpdateEquip(EquipVo equip, int _typeIndex = 0)
    {
        // If the index resolves to 0, nothing is stored and flyUp and both deltas keep the values
        // from the previous call.
        if (_typeIndex == 0)
        {
            _typeIndex = GetTypeIndexByInstId(equip.instId);
        }

        EquipUnPack(_typeIndex);
        switch (_typeIndex)
        {
            case 1:
                if (armsDic.ContainsKey(equip.instId))
                {
                    // Differences are taken against the stored entry before it is replaced;
                    // swapping these steps would make every delta 0. E.g. stored lv 5 and new lv 8
                    // give flyUp 3.
                    flyUp = equip.lv - armsDic[equip.instId].lv;
                    ProptyDelta1 = equip.propertyValue1 - armsDic[equip.instId].propertyValue1;
                    ProptyDelta2 = equip.propertyValue2 - armsDic[equip.instId].propertyValue2;
                    armsDic[equip.instId] = equip;
                }
                else
                {
                    // An unknown id is not added; the deltas are zeroed so callers do not read the
                    // results of an earlier update.
                    ProptyDelta1 = 0;
                    ProptyDelta2 = 0;
                    flyUp = 0;
                }
                break;
            case 2:
                if (beltDic.ContainsKey(equip.instId))
                {
                    flyUp = equip.lv - beltDic[equip.instId].lv;
                    ProptyDelta1 = equip.propertyValue1 - beltDic[equip.instId].propertyValue1;
                    ProptyDelta2 = equip.propertyValue2 - beltDic[equip.instId].propertyValue2;
                    beltDic[equip.instId] = equip;
                }
                else
                {
                    ProptyDelta1 = 0;
                    ProptyDelta2 = 0;
                    flyUp = 0;
                }
                break;
            case 3:
                if (clothesDic.ContainsKey(equip.instId))
                {
                    flyUp = equip.lv - clothesDic[equip.instId].lv;
                    ProptyDelta1 = equip.propertyValue1 - clothesDic[equip.instId].propertyValue1;
                    ProptyDelta2 = equip.propertyValue2 - clothesDic[equip.instId].propertyValue2;
                    clothesDic[equip.instId] = equip;
                }
                else
                {
                    ProptyDelta1 = 0;
                    ProptyDelta2 = 0;
                    flyUp = 0;
                }
                break;
            case 4:
                if (jewelryDic.ContainsKey(equip.instId))
                {
                    flyUp = equip.lv - jewelryDic[equip.instId].lv;
                    ProptyDelta1 = equip.propertyValue1 - jewelryDic[equip.instId].propertyValue1;
                    ProptyDelta2 = equip.propertyValue2 - jewelryDic[equip.instId].propertyValue2;
                    jewelryDic[equip.instId] = equip;
                }
                else
                {
                    ProptyDelta1 = 0;
                    ProptyDelta2 = 0;
                    flyUp = 0;
                }
                break;
        }
	}

    /// <summary>
    /// 获取装备
    /// </summary>
    /// <param name="_instId"></param>
    /// <returns></returns>
    public EquipVo GetEquip(int _instId, int _typeIndex = 0)
    {
        // With 0, only loaded dictionaries are searched, so an id that exists only in pending data
        // returns null.
        if (_typeIndex == 0)
        {
            _typeIndex = GetTypeIndexByInstId(_instId);
        }

        switch (_typeIndex)
        {
            case 1:
                if (armsDic.ContainsKey(_instId))
                {
                    return armsDic[_instId];
                }
                else if (netArmsStr != null && netArmsStr.Contains("\"instid\":" + _instId))
                {
                    // The pending string is unpacked only when it contains the text "instid":
                    // followed by the id. This is a substring test, so id 12 also matches 123; the
                    // dictionary is checked again afterwards and null is returned if the id is
                    // still missing.
                    EquipUnPack(_typeIndex);
                    return armsDic.ContainsKey(_instId) ? armsDic[_instId] : null;
                }
                break;
            case 2:
                if (beltDic.ContainsKey(_instId))
                {
                    return beltDic[_instId];
                }
                else if (netBeltStr != null && netBeltStr.Contains("\"instid\":" + _instId))
                {
                    EquipUnPack(_typeIndex);
                    return beltDic.ContainsKey(_instId) ? beltDic[_instId] : null;
                }
                break;
            case 3:
                if (clothesDic.ContainsKey(_instId))
                {
                    return clothesDic[_instId];
                }
                else if (netClothesStr != null && netClothesStr.Contains("\"instid\":" + _instId))
                {
                    EquipUnPack(_typeIndex);
                    return clothesDic.ContainsKey(_instId) ? clothesDic[_instId] : null;
                }
                break;
            case 4:
                if (jewelryDic.ContainsKey(_instId))
                {
                    return jewelryDic[_instId];
                }
                else if (netJewelryStr != null && netJewelryStr.Contains("\"instid\":" + _instId))
                {
                    EquipUnPack(_typeIndex);
                    return jewelryDic.ContainsKey(_instId) ? jewelryDic[_instId] : null;
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// 根据资源列表获得装备列表
    /// </summary>
    /// <param name="_resId"></param>
    /// <returns></returns>
    public List<EquipVo> GetListByResId(int _resId, bool _lineUp = false)
    {
        // cType selects the dictionary: 4 arms, 11 clothes, 12 belt, 13 jewelry; any other value
        // gives an empty list. Pending strings are not unpacked here, so only loaded entries are
        // matched.
        int cType = int.Parse(BaseData.GetInst().GetPropData(_resId)["cType"].ToString());
        List<EquipVo> equipList = new List<EquipVo>();
        switch (cType)
        {
            case 4:
                List<EquipVo> armsList = new List<EquipVo>(armsDic.Values);
                foreach (EquipVo info in armsList)
                {
                    if (info.resId == _resId)
                    {
                        // _lineUp applies to arms only: without it, arms assigned to a follower
                        // are skipped, while the other categories include every match.
                        if (_lineUp || info.followerId == 0)
                        {
                            equipList.Add(info);
                        }
                    }
                }
                break;
            case 11:
                List<EquipVo> clothesList = new List<EquipVo>(clothesDic.Values);
                foreach (EquipVo info in clothesList)
                {
                    if (info.resId == _resId)
                    {
                        equipList.Add(info);
                    }
                }
                break;
            case 12:
                List<EquipVo> beltList = new List<EquipVo>(beltDic.Values);
                foreach (EquipVo info in beltList)
                {
                    if (info.resId == _resId)
                    {
                        equipList.Add(info);
                    }
                }
                break;
            case 13:
                List<EquipVo> jewelryList = new List<EquipVo>(jewelryDic.Values);
                foreach (EquipVo info in jewelryList)
                {
                    if (info.resId == _resId)
                    {
                        equipList.Add(info);
                    }
                }
                break;
        }

        return equipList;
    }

    /// <summary>
    /// 获取武器列表
    /// </summary>
    /// <param name="_typeIndex">1武器  2腰带   3衣服    4首饰</param>
    /// <returns></returns>
    public List<EquipVo> GetList(int _typeIndex = 1, bool _isReverse = false)
    {
        // Unpacks only for indexes 1 to 4; the default branch returns arms without unpacking
        // netArmsStr.
        EquipUnPack(_typeIndex);
        List<EquipVo> equipList;
        switch (_typeIndex)
        {
            case 1:
                equipList = new List<EquipVo>(armsDic.Values);
                break;
            case 2:
                equipList = new List<EquipVo>(beltDic.Values);
                break;
            case 3:
                equipList = new List<EquipVo>(clothesDic.Values);
                break;
            case 4:
                equipList = new List<EquipVo>(jewelryDic.Values);
                break;
            default:
                equipList = new List<EquipVo>(armsDic.Values);
                break;
        }

        if (equipList != null)
        {
            // A new EquipVo serves as the comparer; the in-place sort acts on a copy of the
            // dictionary values, so the dictionaries are unaffected.
            equipList.Sort(new EquipVo());
            if (_isReverse)
            {
                equipList.Reverse();
            }
        }

        return equipList;
    }

    /// <summary>
    /// 计算升级所需费用
    /// </summary>
    /// <param name="equip"></param>
    /// <returns>double</returns>
    public double UpEquipCost(EquipVo equip)
    {
        // Cost comes from the table row for the next level, lv + 1, times the three ratios; e.g.
        // cost 100 with ratios 1.5, 1.2 and 2 gives 360. A ratio of 0 from an unmatched quality,
        // type or tier makes the whole cost 0.
        return int.Parse(BaseData.GetInst().GetMixData(equip.lv + 1)["cost"].ToString())
               * GetQualityRatio(equip)
               * GetTypeRatio(equip)
               * GetLvRatio(equip);
    }

    /// <summary>
    /// 获取品质系数
    /// </summary>
    /// <param name="equip">query quality</param>
    /// <returns>quality</returns>
    public double GetQualityRatio(EquipVo equip)
    {
        //查询对应等级数据
        string properInfoStr = BaseData.GetInst().GetMixData(equip.lv)["quality"].ToString();
        //修改格式去括号
        properInfoStr = properInfoStr.Trim(new char[] { '(' });
        properInfoStr = properInfoStr.Trim(new char[] { ')' });
        //修改格式转换
        string[] properInfoList = properInfoStr.Split(new char[] { ',' });
        //查看装备quality
        int equipQuality = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["quality"].ToString());
        // Trim strips only the parentheses at the ends, so "(1,1.2,1.5,2,3)" becomes five items
        // and quality 3 picks index 2, giving 1.5. Parsing uses the invariant culture so '.' is
        // the decimal mark whatever the device locale; qualities outside 1 to 5 give 0.
        switch (equipQuality)
        {
            case 1:
                return double.Parse(properInfoList[0], CultureInfo.InvariantCulture);
            case 2:
                return double.Parse(properInfoList[1], CultureInfo.InvariantCulture);
            case 3:
                return double.Parse(properInfoList[2], CultureInfo.InvariantCulture);
            case 4:
                return double.Parse(properInfoList[3], CultureInfo.InvariantCulture);
            case 5:
                return double.Parse(properInfoList[4], CultureInfo.InvariantCulture);
        }
        return 0;
    }

    /// <summary>
    /// 获取装备类型加成
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public double GetTypeRatio(EquipVo equip)
    {
        //装备的类型
        int cType = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["cType"].ToString());
        //查询对应装备部位类型
        string typeStr = BaseData.GetInst().GetMixData(cType)["position"].ToString();
        typeStr = typeStr.Trim(new char[] { '(' });
        typeStr = typeStr.Trim(new char[] { ')' });
        string[] typeList = typeStr.Split(new char[] { ',' });
        int equipType = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["cType"].ToString());
        // The position row is keyed by cType, and the same cType picks the column: 4 takes the
        // first, 11 the second, 12 the third, 13 the fourth; any other type gives 0.
        switch (equipType)
        {
            case 4:
                return double.Parse(typeList[0], CultureInfo.InvariantCulture);
            case 11:
                return double.Parse(typeList[1], CultureInfo.InvariantCulture);
            case 12:
                return double.Parse(typeList[2], CultureInfo.InvariantCulture);
            case 13:
                return double.Parse(typeList[3], CultureInfo.InvariantCulture);
        }
        return 0;
    }

    /// <summary>
    /// 获取等级系数
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public double GetLvRatio(EquipVo equip)
    {
        //装备的等阶
        int uLevel = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["uLevel"].ToString());
        //查询对应装备等阶
        string lvStr = BaseData.GetInst().GetMixData(uLevel)["LV"].ToString();
        lvStr = lvStr.Trim(new char[] { '(' });
        lvStr = lvStr.Trim(new char[] { ')' });
        string[] lvList = lvStr.Split(new char[] { ',' });
        // Tiers map to columns by tens, index uLevel / 10, so 35 reads lvList[3] and 99 reads
        // lvList[9]; exactly 100 reads lvList[10], and a negative or larger tier returns 0.
        if (uLevel >= 0 && uLevel < 10)
        {
            return double.Parse(lvList[0], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 10 && uLevel < 20)
        {
            return double.Parse(lvList[1], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 20 && uLevel < 30)
        {
            return double.Parse(lvList[2], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 30 && uLevel < 40)
        {
            return double.Parse(lvList[3], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 40 && uLevel < 50)
        {
            return double.Parse(lvList[4], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 50 && uLevel < 60)
        {
            return double.Parse(lvList[5], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 60 && uLevel < 70)
        {
            return double.Parse(lvList[6], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 70 && uLevel < 80)
        {
            return double.Parse(lvList[7], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 80 && uLevel < 90)
        {
            return double.Parse(lvList[8], CultureInfo.InvariantCulture);
        }
        if (uLevel >= 90 && uLevel < 100)
        {
            return double.Parse(lvList[9], CultureInfo.InvariantCulture);
        }
        if (uLevel == 100)
        {
            return double.Parse(lvList[10], CultureInfo.InvariantCulture);
        }
        return 0;
    }

    /// <summary>
    /// 出售获得银币数量
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public int GetMoney(EquipVo equip)
    {
        // Level 1 and below sell for the base price alone; above that a level-scaled bonus is
        // added.
        if (equip.lv > 1)
        {
            //调用公式
            //查找基础价格
            price = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["price"].ToString());
            double cost = int.Parse(BaseData.GetInst().GetMixData(equip.lv)["cost1"].ToString());
            double qualityRatio = GetQualityRatio(equip);
            double typeRatio = GetTypeRatio(equip);
            double lvRatio = GetLvRatio(equip);
            // The bonus is cost1 of the current level times the three ratios times lv / 18,
            // floored; e.g. price 50, cost1 90, ratios 1, 1 and 2, lv 3 gives 50 + 30 = 80.
            int p = price + (int)Math.Floor(cost * qualityRatio * typeRatio * lvRatio * equip.lv / 18);
            return p;
        }
        else
        {
            // Also stores the base price in the price field, as the other branch does.
            return price = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["price"].ToString());
        }
    }

    /// <summary>
    /// 获取预计的数量
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public int GetPreviewMoney(EquipVo equip)
    {
        //调用公式
        double cost = int.Parse(BaseData.GetInst().GetMixData(equip.lv)["cost1"].ToString());
        double qualityRatio = GetQualityRatio(equip);
        double typeRatio = GetTypeRatio(equip);
        double lvRatio = GetLvRatio(equip);

        // Uses cost1 at the current level, not the cost at lv + 1 that UpEquipCost uses, and
        // rounds up; e.g. 90 with ratios 1, 1 and 1.25 gives 112.5, so 113. CanUpGrade compares
        // this value with the player's silver.
        int p = (int)Math.Ceiling(cost * qualityRatio * typeRatio * lvRatio);
        return p;
    }

    /// <summary>
    /// 是否能拍卖
    /// </summary>
    /// <returns></returns>
    public bool CanAuction()
    {
        // CanAuction and CanSell apply the same rule: player level 6 or higher.
        if (PlayerInfo.GetIns().lv >= 6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否能出售
    /// </summary>
    /// <returns></returns>
    public bool CanSell()
    {
        if (PlayerInfo.GetIns().lv >= 6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 锻造装备列表
    /// </summary>
    /// <param name="equipId"></param>
    /// <returns></returns>
    public List<EquipVo> Forgingequiolist(int equipId, bool _isReverse = false, bool _lineUp = false)
    {
        // _lineUp defaults to false, so arms held by followers are left out unless requested.
        List<EquipVo> forgingList = GetListByResId(equipId, _lineUp);
        // Order comes from CompareDinosByLength on the EquipVo singleton, not from the EquipVo
        // comparer that GetList uses.
        forgingList.Sort(new Comparison<EquipVo>(EquipVo.GetIns().CompareDinosByLength));
        if (_isReverse)
        {
            forgingList.Reverse();
        }
        return forgingList;
    }

    /// <summary>
    /// 随机获得锻造装备
    /// </summary>
    /// <param name="equipId"></param>
    /// <returns></returns>
    public EquipVo GetForgingequip(int equipId)
    {
        List<EquipVo> forgingList = Forgingequiolist(equipId);
        if (forgingList == null || forgingList.Count <= 0)
        {
            return null;
        }
        // Takes the first entry of the list in that comparison's order, so the comparison decides
        // the pick, not chance; arms held by followers are never picked.
        return forgingList[0];
    }

    /// <summary>
    /// 计算分解时所需要银币数
    /// </summary>
    /// <param name="ev"></param>
    /// <param name="gemRes"></param>
    /// <returns></returns>
    public int GetSplitStornMoney(EquipVo ev, int gemRes)
    {
        int money = 0;
        if (ev != null && gemRes != 0)
        {
            // Ceiling of (0.5 + log10 gem tier) × log10 equip tier × (log10 quality factor + 1) ×
            // 15 + 10, in float. E.g. gem tier 10, equip tier 100, quality 4 (factor 2): 1.5 × 2 ×
            // 1.301 × 15 + 10 ≈ 68.5, so 69. An equip tier of 1 makes its log 0, leaving 10.
            money = (int)Math.Ceiling((double)((0.5f + Mathf.Log10(int.Parse(BaseData.GetInst().GetPropData(gemRes)["uLevel"].ToString()))) * Mathf.Log10(int.Parse(BaseData.GetInst().GetPropData(ev.resId)["uLevel"].ToString())) * (Mathf.Log10(GetSplitQualityRatio(int.Parse(BaseData.GetInst().GetPropData(ev.resId)["quality"].ToString()))) + 1f) * 15f + 10f));
        }
        return money;
    }

    /// <summary>
    /// Quality factor for the split price: 4 gives 2, 5 gives 4, anything else 1, whose log10 of 0
    /// adds nothing beyond the + 1.
    /// </summary>
    private int GetSplitQualityRatio(int quality)
    {
        switch (quality)
        {
            case 1:
                return 1;
            case 2:
                return 1;
            case 3:
                return 1;
            case 4:
                return 2;
            case 5:
                return 4;
        }
        return 1;
    }

	/// <summary>
	/// 降序
	/// </summary>
	/// <returns>The list.</returns>
	/// <param name="listFoll">List foll.</param>
	public List<EquipVo> DownList(List<EquipVo> listFoll)
	{
		// Sorts the caller's list in place and returns the same instance; descending order is the
		// ascending comparer's order reversed.
		listFoll.Sort(new EquipVo());
		listFoll.Reverse();
        return listFoll;
	}
	/// <summary>
	/// 升序
	/// </summary>
	/// <returns>The list.</returns>
	/// <param name="listFoll">List foll.</param>
	public List<EquipVo> UpList(List<EquipVo> listFoll)
	{
        listFoll.Sort(new EquipVo());
        return listFoll;
	}

    /// <summary>
    /// Works like DownList for BaseVo, with a new BaseVo as the comparer; the passed list itself is
    /// reordered.
    /// </summary>
    public List<BaseVo> DownSellList(List<BaseVo> listFoll)
    {
        listFoll.Sort(new BaseVo());
        listFoll.Reverse();
        return listFoll;
    }
    /// <summary>
    /// 升序
    /// </summary>
    /// <returns>The list.</returns>
    /// <param name="listFoll">List foll.</param>
    public List<BaseVo> UpSellList(List<BaseVo> listFoll)
    {
        listFoll.Sort(new BaseVo());
        return listFoll;
    }

    /// <summary>
    /// 判断当前装备状态
    /// </summary>
    /// <param name="ev">装备vo</param>
    /// <returns>装备状态枚举值</returns>
    public EquipState CanUpGrade(EquipVo ev)
    {
        // The checks run in this order and the first match wins, so a level-100 item reports
        // CanNotUpGrade even when silver is short.
        if (ev == null)
        {
            return EquipState.None;
        }
        if (ev.lv == 100)
        {
            return EquipState.CanNotUpGrade;
        }
        else if (ev.lv >= PlayerInfo.GetIns().lv + 10)
        {
            // Reached when the equipment level is 10 or more above the player's; a player at 20
            // with equipment at 30 gets this.
            return EquipState.MaxLever;
        }
        else if (GetPreviewMoney(ev) > PlayerInfo.GetIns().silver)
        {
            // Silver is compared with GetPreviewMoney, not UpEquipCost.
            return EquipState.SilverLack;
        }
        else
        {
            return EquipState.CanUpGrade;
        }
    }

    public int GetHoleNum(int resID)
    {
        int num = 0;
        int quality = int.Parse(BaseData.GetInst().GetPropData(resID)["quality"].ToString());

        // Quality 1–2 gives one socket, 3 gives two, 4–5 give three; any other quality gives none.
        switch (quality)
        {
            case 1:
            case 2:
                num = 1;
                break;
            case 3:
                num = 2;
                break;
            case 4:
                num = 3;
                break;
            case 5:
                num = 3;
                break;
        }

        return num;
    }

    public int GetEquipInlayPropty(EquipVo ev, int type)
    {
        int res = 0;
        if (ev == null)
        {
            return res;
        }
        if (ev.hole == null)
        {
            return res;
        }

        // Empty sockets hold 0 and are skipped. The first gem whose Property1 equals type decides
        // the result; a second matching gem is not added, and no match gives 0.
        for (int i = 0; i < ev.hole.Length; i++)
        {
            if (ev.hole[i] != 0)
            {
                IDictionary gem = BaseData.GetInst().GetPropData(ev.hole[i]);
                int propertyType = int.Parse(gem["Property1"].ToString());
                if (propertyType == type)
                {
                    return int.Parse(gem["Property1value"].ToString());
                }
            }
        }

        return res;
    }

    public bool IsInlayGem(EquipVo ev)
    {
        if (ev == null)
        {
            return false;
        }

        if (ev.hole == null)
        {
            return false;
        }

        // True as soon as any socket holds a non-zero gem id; null equipment or a null socket
        // array counts as no gem.
        for (int i = 0; i < ev.hole.Length; i++)
        {
            if (ev.hole[i] != 0)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region 类型别名
    /// <summary>
    /// 装备升级状态
    /// </summary>
    public enum EquipState
    { 
        /// <summary>
        /// 可以升级
        /// </summary>
        CanUpGrade,
        /// <summary>
        /// 银币不够
        /// </summary>
        SilverLack,
        /// <summary>
        /// 等级不够
        /// </summary>
        MaxLever,
        /// <summary>
        /// 已满级，不能升级
        /// </summary>
        CanNotUpGrade,
        /// <summary>
        /// 装备为空
        /// </summary>
        None
    }

    /// <summary>
    /// 装备类型: the type index of GetList and GetNoUsedList (1 arms, 2 belt, 3 clothes, 4 jewelry).
    /// </summary>
    public enum EquipType
    {
        Weapon = 1,     //武器
        Girdle = 2,     //腰带
        Armor = 3,      //衣服
        Accessory = 4   //饰品
    }
    #endregion
}
