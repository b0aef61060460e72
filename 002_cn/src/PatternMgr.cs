/*
 * Stores pattern items in four dictionaries keyed by resId, and derives forging materials and
 * pattern prices from static tables in BaseData. An item's cType in prop data decides which
 * dictionary it belongs to: 17, 18, 19 and 20 each select one dictionary, and add, delete, lookup
 * and count ignore any other cType. Forge, GetPatternMoney and their helpers read the mix table,
 * where the same lookup method is keyed by a drawing resId, an item level or a cType depending on
 * the caller. Table values are read as strings and parsed, so a missing field throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class PatternMgr : Manager<PatternMgr>
{
    public int price;
    // 兵刃
    Dictionary<int, PatternVo> armsDic = new Dictionary<int, PatternVo>();
    // 腰带
    Dictionary<int, PatternVo> beltDic = new Dictionary<int, PatternVo>();
    // 衣服
    Dictionary<int, PatternVo> clothesDic = new Dictionary<int, PatternVo>();
    // 首饰
    Dictionary<int, PatternVo> jewelryDic = new Dictionary<int, PatternVo>();

    /// <summary>
    /// 初始化列表
    /// </summary>
    public override void Clear()
    {
        // Empties all four dictionaries after the base reset.
        base.Clear();
        armsDic.Clear();
        beltDic.Clear();
        clothesDic.Clear();
        jewelryDic.Clear();
    }

    // 添加纹样数据
    public void AddPattern(PatternVo _pattern, int _type = 0)
    {
        // A type of 0 means "not given" and triggers a cType lookup in prop data; a caller can
        // pass the cType directly to skip that lookup. Indexer assignment overwrites an entry with
        // the same resId instead of throwing.
        if (_type == 0)
        {
            _type = int.Parse(BaseData.GetInst().GetPropData(_pattern.resId)["cType"].ToString());
        }
        switch (_type)
        {
            // 兵刃
            case 17:
                armsDic[_pattern.resId] = _pattern;
                break;
            // 腰带
            case 19:
                beltDic[_pattern.resId] = _pattern;
                break;
            // 衣服
            case 18:
                clothesDic[_pattern.resId] = _pattern;
                break;
            // 首饰
            case 20:
                jewelryDic[_pattern.resId] = _pattern;
                break;
        }
    }

    // 删除纹样数据
    public void DelPattern(int _resId)
    {
        // cType is always read from prop data here, so the resId must exist in that table.
        // Removing a key that is not stored does nothing.
        int _type = int.Parse(BaseData.GetInst().GetPropData(_resId)["cType"].ToString());
        switch (_type)
        {
            // 兵刃
            case 17:
                armsDic.Remove(_resId);
                break;
            // 腰带
            case 19:
                beltDic.Remove(_resId);
                break;
            // 衣服
            case 18:
                clothesDic.Remove(_resId);
                break;
            // 首饰
            case 20:
                jewelryDic.Remove(_resId);
                break;
        }
    }

    // 更新纹样数据
    public void UpPattern(PatternVo _pattern, int _type = 0)
    {
        // An update is the same overwrite that AddPattern performs.
        AddPattern(_pattern, _type);
    }

    // 获得单条纹样数据
    public PatternVo GetPattern(int _resId)
    {
        // Returns null when the resId is not stored or when its cType is not one of the four
        // handled values.
        int _type = int.Parse(BaseData.GetInst().GetPropData(_resId)["cType"].ToString());
        switch (_type)
        {
            case 17:
                if(armsDic.ContainsKey(_resId))
                     return armsDic[_resId];
                break;
            case 19:
                if (beltDic.ContainsKey(_resId))
                    return beltDic[_resId];
                break;
            case 18:
                if (clothesDic.ContainsKey(_resId))
                    return clothesDic[_resId];
                break;
            case 20:
                if (jewelryDic.ContainsKey(_resId))
                    return jewelryDic[_resId];
                break;
        }
        return null;
    }

    /// <summary>
    /// 获得纹样列表sword
    /// </summary>
    /// <returns></returns>
    public List<PatternVo> GetList(int _type = 1, bool _isReverse = false)
    {
        List<PatternVo> _list = null;
        // The list type numbers differ from the cType values: 1 selects the cType 17 dictionary, 2
        // the 19 one, 3 the 18 one and 4 the 20 one.
        switch (_type)
         {
            case 1:
                _list = new List<PatternVo>(armsDic.Values);
                break;
            case 2:
                _list = new List<PatternVo>(beltDic.Values);
                break;
            case 3:
                _list = new List<PatternVo>(clothesDic.Values);
                break;
            case 4:
                _list = new List<PatternVo>(jewelryDic.Values);
                break;
        }
        // The list is a fresh copy of the dictionary values, so sorting it leaves the stored data
        // untouched. The order is PatternVo's comparer order, reversed when _isReverse is true.
        _list.Sort(new PatternVo());
        if (_isReverse)
        {
            _list.Reverse();
        }
        return _list;
    }

    /// <summary>
    /// 获取全部纹样数据
    /// </summary>
    /// <param name="_isReverse">是否为降序</param>
    /// <returns></returns> 
    public List<PatternVo> GetAllList(bool _isReverse = false)
    {
        // All four dictionaries are joined before a single sort, so items of different types
        // interleave by the comparer instead of staying grouped.
        List<PatternVo> _allList = new List<PatternVo>();
        _allList.AddRange(new List<PatternVo>(armsDic.Values));
        _allList.AddRange(new List<PatternVo>(beltDic.Values));
        _allList.AddRange(new List<PatternVo>(clothesDic.Values));
        _allList.AddRange(new List<PatternVo>(jewelryDic.Values));
        _allList.Sort(new PatternVo());
        if (_isReverse)
        {
            _allList.Reverse();
        }
        return _allList;
    }
    /// <summary>
    /// 获取武器模型ID
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public int GetEquipResID(int resId)
    {
      // Returns the goalId of the mix entry for this resId, the same field GetPatternMoney uses to
      // find the target item.
      return  int.Parse(BaseData.GetInst().GetMixData(resId)["goalId"].ToString());
    }
    /// <summary>
    /// 锻打道具
    /// </summary>
    /// <param name="resId">图纸ResId</param>
    public List<MaterialVo> Forge(int resId)
    {
        // Builds the material list from the mix entry for resId. Slot 1 comes from "id" and
        // "quantityId1" and is always added. Slots 2 to 7 use "dataIdN" and "quantityIdN" and are
        // added only when dataIdN is nonzero. For example, an entry with nonzero dataId2 and
        // dataId5 and zeros elsewhere yields three materials, in slot order 1, 2, 5.
        List<MaterialVo> _materialList = new List<MaterialVo>();
        MaterialVo _material = new MaterialVo();
        _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["id"].ToString());
        _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId1"].ToString());
        _materialList.Add(_material);
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId2"].ToString()) !=0)
        {
            _material = new MaterialVo();
            _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId2"].ToString());
            _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId2"].ToString());
            _materialList.Add(_material);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId3"].ToString()) != 0)
        {
            _material = new MaterialVo();
            _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId3"].ToString());
            _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId3"].ToString());
            _materialList.Add(_material);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId4"].ToString()) != 0)
        {
            _material = new MaterialVo();
            _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId4"].ToString());
            _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId4"].ToString());
            _materialList.Add(_material);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId5"].ToString()) != 0)
        {
            _material = new MaterialVo();
            _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId5"].ToString());
            _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId5"].ToString());
            _materialList.Add(_material);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId6"].ToString()) != 0)
        {
            _material = new MaterialVo();
            _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId6"].ToString());
            _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId6"].ToString());
            _materialList.Add(_material);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId7"].ToString()) != 0)
        {
            _material = new MaterialVo();
            _material.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId7"].ToString());
            _material.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId7"].ToString());
            _materialList.Add(_material);
        }
        return _materialList;

    }
    /// <summary>
    /// 判断需要的材料
    /// </summary>
    /// <param name="_material"></param>
    /// <returns></returns>
    public int GetNeedMaterial(MaterialVo _material)
    {
        // Returns the stored count for the material's resId from the dictionary its cType selects.
        // A result of 0 covers both a material that is not held and a cType outside 17 to 20.
        int _type = int.Parse(BaseData.GetInst().GetPropData(_material.resId)["cType"].ToString());
        switch (_type)
        {
            case 17:
                if (armsDic.ContainsKey(_material.resId))
                {
                    return armsDic[_material.resId].count;
                }
             
                break;
            case 19:
                if (beltDic.ContainsKey(_material.resId))
                {
                      
                    return beltDic[_material.resId].count;
                }
                break;
            case 18:
                if (clothesDic.ContainsKey(_material.resId))
                {
                    return clothesDic[_material.resId].count;

                }
           
                break;
            case 20:
                if (jewelryDic.ContainsKey(_material.resId))
                {
              
                    return jewelryDic[_material.resId].count;
                }
                break;
        }
        
      return 0;
    }
   
    /// <summary>
    /// 获取图纸的价格
    /// </summary>
    /// <param name="DrawingID"></param>
    /// <returns></returns>
    public int GetPatternMoney(int DrawingID)
    {
        // The price is built in a chain. The drawing's goalId gives the target item, whose uLevel
        // keys the mix entry holding cost2. That base is scaled by a quality ratio and a type
        // ratio and rounded up. With cost2 of 100, a quality ratio of 1.5 and a type ratio of
        // 1.25, the product is 187.5 and the price is 188.
        int PatternId = int.Parse(BaseData.GetInst().GetMixData(DrawingID)["goalId"].ToString());

        int zbLevel = int.Parse(BaseData.GetInst().GetPropData(PatternId)["uLevel"].ToString());

        double cost2 = int.Parse(BaseData.GetInst().GetMixData(zbLevel)["cost2"].ToString());

        double quality = GetPatternQualityRatio(zbLevel, PatternId);

        double QualityType = GetPatternTypeRatio(PatternId);

        // Ceiling rounds any fraction up before the cast. If either ratio lookup falls through to
        // 0, the price is 0.
        int total = (int)System.Math.Ceiling(cost2 * quality * QualityType);

        return total;
    }
    /// <summary>
    /// 获取化神玄铁的数量
    /// </summary>
    /// <param name="pattern"></param>
    /// <returns></returns>
    public int GetEquipMaterial(int pattern)
    {
        // Returns the quantityId7 field of the mix entry, the count Forge pairs with the dataId7
        // material.
        return int.Parse(BaseData.GetInst().GetMixData(pattern)["quantityId7"].ToString());

    }


    private double GetPatternQualityRatio(int lv, int resId)
    {
        // The quality field holds a bracketed, comma-separated list. Trim strips parentheses only
        // at the ends, then the item's quality 1 to 5 picks element 0 to 4. For "(1,1.2,1.5,2,3)"
        // and quality 3, the ratio is 1.5.
        string patternRatioStr = BaseData.GetInst().GetMixData(lv)["quality"].ToString();
        patternRatioStr = patternRatioStr.Trim(new char[] { '(' });
        patternRatioStr = patternRatioStr.Trim(new char[] { ')' });
        string[] patternRatioArr = patternRatioStr.Split(',');
        switch (int.Parse(BaseData.GetInst().GetPropData(resId)["quality"].ToString()))
        {
            case 1:

                // InvariantCulture keeps '.' as the decimal separator whatever the device locale
                // is.
                return double.Parse(patternRatioArr[0], CultureInfo.InvariantCulture);
            case 2:
                return double.Parse(patternRatioArr[1], CultureInfo.InvariantCulture);
            case 3:
                return double.Parse(patternRatioArr[2], CultureInfo.InvariantCulture);
            case 4:
                return double.Parse(patternRatioArr[3], CultureInfo.InvariantCulture);
            case 5:
                return double.Parse(patternRatioArr[4], CultureInfo.InvariantCulture);
        }
        // A quality outside 1 to 5 gives a ratio of 0.
        return 0;
    }
    private double GetPatternTypeRatio(int resId)
    {
        // The item's cType both keys the mix entry holding the "position" list and picks the
        // element from it. cType 4 takes element 0, 11 takes element 1, 12 takes element 2 and 13
        // takes element 3; any other cType gives 0.
        int cType= int.Parse(BaseData.GetInst().GetPropData(resId)["cType"].ToString());
        string patternTypeStr = BaseData.GetInst().GetMixData(cType)["position"].ToString();
        patternTypeStr = patternTypeStr.Trim(new char[] { '(' });
        patternTypeStr = patternTypeStr.Trim(new char[] { ')' });
        string[] patternTypeArr = patternTypeStr.Split(',');
        switch (int.Parse(BaseData.GetInst().GetPropData(resId)["cType"].ToString()))
        {
            case 4:

                return double.Parse(patternTypeArr[0], CultureInfo.InvariantCulture);
            case 11:
                return double.Parse(patternTypeArr[1], CultureInfo.InvariantCulture);
            case 12:
                return double.Parse(patternTypeArr[2], CultureInfo.InvariantCulture);
            case 13:
                return double.Parse(patternTypeArr[3], CultureInfo.InvariantCulture);
        }
        return 0;
    }
    /// <summary>
    /// list 进行降序排列
    /// </summary>
    /// <param name="listFoll"></param>
    /// <returns></returns>
    public List<PatternVo> DownList(List<PatternVo> listFoll)
    {
        // Sorts and reverses the passed list in place and returns the same instance. A null list
        // is returned unchanged.
        if (listFoll == null)
        {
            return null;
        }
        listFoll.Sort(new PatternVo());
        listFoll.Reverse();
        return listFoll;
    }
}
