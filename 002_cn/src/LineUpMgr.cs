/*
 * Keeps five lineup lists, one per LineUpType from Main to Purple, so that a type number is also
 * its list index, and answers which follower sits where and with what equipment and skills. Its
 * pricing methods turn a follower into a combat value. Base and level value, equipment, upgrades,
 * gems, skills and breakthrough are each read from mix-table rows keyed by a base id plus quality,
 * then added up by follCurrentPrice. Link checks compare that value against a level-based target
 * minus a VIP bonus, using the VIP row's disciple count and the follower's lineup position.
 * Lookups go through GetLineUpListVo and GetFollower, which return null when a type is past the
 * list or a follower is not found.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class LineUpMgr : Manager<LineUpMgr>
{
    /// <summary>
    /// Number of lineup lists built. Each index 0 to 4 matches a LineUpType value, so Chas and None
    /// (both 5) have no list of their own.
    /// </summary>
    public readonly int MAXLINEUPNUM = 5;
    /// <summary>
    /// 上阵的个数列表,顺序是 侍 白 绿  蓝 紫
    /// </summary>
    List<LineUpListVo> lstLineUp = new List<LineUpListVo>();

    /// <summary>
    /// 按照类型进行上阵  0 代表本体侍,1 代表白 2 代表绿 3 代表 蓝 4 代表紫
    /// </summary>
    public enum LineUpType
    {
        Main = 0,//本体
        White,  //白
        Green,  //绿
        Blue,   //蓝
        Purple,  //紫 

        None,   //空,也可以认为就是没上线
        Chas = 5,   //橙: quality 5 has no side lineup of its own (same value as None)
    }

    /// <summary>
    /// Builds one LineUpListVo per index and passes it the index, so entry i serves type i. The
    /// field initializer has already created the list.
    /// </summary>
    public LineUpMgr()
    {
        if (lstLineUp == null)
        {
            lstLineUp = new List<LineUpListVo>();
        }
        for (int i = 0; i < MAXLINEUPNUM; i++)
        {
            LineUpListVo lv = new LineUpListVo(i);
            lstLineUp.Add(lv);
        }
    }

    /// <summary>
    /// 获取可以上阵的类型按照类型获取当前上阵的列表
    /// </summary>
    /// <returns></returns>
    public List<FollowerOnLineVo> GetList(int type = 0)
    {
        // Returns null for a type with no list, so callers must handle null as well as an empty
        // list.
        LineUpListVo vo = GetLineUpListVo(type);
        if (vo == null)
        {
            return null;
        }
        return vo.GetList();
    }

    /// <summary>
    /// 清空物体信息
    /// </summary>
    /// <param name="type"></param>
    public void ClearList(int type)
    {
        LineUpListVo vo = GetLineUpListVo(type);
        if (vo == null)
        {
            return;
        }
        vo.ClearList();
    }
    /// <summary>
    /// 清除所有的上看信息
    /// </summary>
    public void ClearList()
    {
        if (lstLineUp == null)
        {
            return;
        }
        for (int i = 0; i < lstLineUp.Count; i++)
        {
            ClearList(i);
        }
        // The per-type clear must run first while entries still exist; the list is then refilled
        // with fresh entries so every type lookup keeps working.
        lstLineUp.Clear();
        for (int i = 0; i < MAXLINEUPNUM; i++)
        {
            lstLineUp.Add(new LineUpListVo(i));
        }
    }
    /// <summary>
    /// 是什么类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public LineUpListVo GetLineUpListVo(int type)
    {
        if (lstLineUp == null)
        {
            return null;
        }
        // Only the upper bound is checked, so type 5 or more yields null. The type is expected to
        // be non-negative.
        if (lstLineUp.Count <= type)
        {
            return null;
        }
        return lstLineUp[type];
    }

    public void SetIsLoad(int type, bool b)
    {
        // A type without a list is ignored here, and IsLoad then reports false for it.
        LineUpListVo vo = GetLineUpListVo(type);
        if (vo == null)
        {
            return;
        }
        vo.IsLoad = b;
    }
    /// <summary>
    /// 获取是否开启阵容
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsLoad(int type)
    {
        LineUpListVo vo = GetLineUpListVo(type);
        if (vo == null)
        {
            return false;
        }
        return vo.IsLoad;
    }

    /// <summary>
    /// 添加一个物体到上阵列表
    /// </summary>
    /// <param name="fv"></param>
    public void AddFollower(FollowerOnLineVo fv, int type)
    {
        LineUpListVo vo = GetLineUpListVo(type);
        if (vo == null)
        {
            // A missing list is logged and the follower dropped; nothing is thrown to the caller.
            GDebug.Log5("Fail in add follower to lineup type : " + type + " : the lineupvo is null");
            return;
        }
        vo.AddFollower(fv);
    }
    /// <summary>
    /// 是否包含上阵
    /// </summary>
    /// <returns></returns>
    public bool IsContainLineUp(int type)
    {
        // A type counts as holding a lineup only when it is open and its list is non-null and
        // non-empty.
        if (Open(type))
        {
            LineUpListVo vo = GetLineUpListVo(type);
            if (vo == null)
            {
                return false;
            }
            if (vo.GetList() == null || vo.GetList().Count == 0)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取类型是否开启
    /// </summary>
    /// <param name="type"></param>
    public bool Open(int type)
    {
        // Main is open at every player level. Every other type opens at player level 20, whether
        // or not it has a list.
        if (type == (int)LineUpType.Main)
        {//代表自己永远可以上阵
            return true;
        }
        //20级开启
        if (PlayerInfo.GetIns().lv >= 20)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获取根据item的颜色判断类型品质从1开始
    /// path/102/prog/construct/construct.lua
    /// </summary>
    /// <param name="fv"></param>
    /// <returns></returns>
    int GetLineUpType(FollowerOnLineVo fv)
    {
        //暂时取消
        return 0;
    }
    /// <summary>
    /// 获取玩家当前最大上阵数,暂时写死，如果数据有变化，则读表
    /// path/102/prog/construct/construct.lua
    /// </summary>
    public int GetLineUpNum()
    {
        // Maps player level to a slot count in bands: level 1 gives 1, 2 to 3 give 2, 4 to 8 give
        // 3, 9 to 10 give 4, 11 to 15 give 5, 16 to 20 give 6, 21 to 25 give 7 and 26 to 100 give
        // 8. Level 0 or above 100 falls through to 0.
        if (PlayerInfo.GetIns().lv == 1 && PlayerInfo.GetIns().lv < 2)
        {
            return 1;
        }
        else if (PlayerInfo.GetIns().lv >= 2 && PlayerInfo.GetIns().lv < 4)
        {
            return 2;
        }
        else if (PlayerInfo.GetIns().lv >= 4 && PlayerInfo.GetIns().lv <= 8)
        {
            return 3;
        }
        else if (PlayerInfo.GetIns().lv >= 9 && PlayerInfo.GetIns().lv < 11)
        {
            return 4;
        }
        else if (PlayerInfo.GetIns().lv >= 11 && PlayerInfo.GetIns().lv < 16)
        {
            return 5;
        }
        else if (PlayerInfo.GetIns().lv >= 16 && PlayerInfo.GetIns().lv < 21)
        {
            return 6;
        }
        else if (PlayerInfo.GetIns().lv >= 21 && PlayerInfo.GetIns().lv < 26)
        {
            return 7;
        }
        else if (PlayerInfo.GetIns().lv >= 26 && PlayerInfo.GetIns().lv <= 100)
        {
            return 8;
        }
        return 0;
    }
    /// <summary>
    /// path/102/prog/construct/construct.lua
    /// </summary>
    /// <returns></returns>
    public int GetLineUpNextNum()
    {
        // Uses the same bands as GetLineUpNum except that the last band ends below 100, so the two
        // methods differ only at level 100.
        if (PlayerInfo.GetIns().lv == 1 && PlayerInfo.GetIns().lv < 2)
        {
            return 1;
        }
        else if (PlayerInfo.GetIns().lv >= 2 && PlayerInfo.GetIns().lv < 4)
        {
            return 2;
        }
        else if (PlayerInfo.GetIns().lv >= 4 && PlayerInfo.GetIns().lv <= 8)
        {
            // This band includes level 8; level 100 gives 0 here.
            return 3;
        }
        else if (PlayerInfo.GetIns().lv >= 9 && PlayerInfo.GetIns().lv < 11)
        {
            return 4;
        }
        else if (PlayerInfo.GetIns().lv >= 11 && PlayerInfo.GetIns().lv < 16)
        {
            return 5;
        }
        else if (PlayerInfo.GetIns().lv >= 16 && PlayerInfo.GetIns().lv < 21)
        {
            return 6;
        }
        else if (PlayerInfo.GetIns().lv >= 21 && PlayerInfo.GetIns().lv < 26)
        {
            return 7;
        }
        else if (PlayerInfo.GetIns().lv >= 26 && PlayerInfo.GetIns().lv < 100)
        {
            return 8;
        }
        return 0;
    }
    /// <summary>
    /// 获取侍品质类型
    /// </summary>
    /// <param name="insID"></param>
    /// <returns></returns>
    public LineUpType GetFollowerLineType(int insID)
    {
        FollowerVo follower = Manager<FollowerMgr>.GetIns().GetFollower(insID);
        if (follower == null)
        {
            return LineUpType.None;
        }
        // A follower not flagged lineUp is None even if a list still holds it.
        if (follower.lineUp == false)
        {
            return LineUpType.None;
        }
        // Order matters here: a follower found in the Main list is reported as Main before its
        // quality is read, so the main follower is never classified by quality.
        LineUpListVo vo = GetLineUpListVo((int)LineUpType.Main);
        if(vo != null)
        {
            FollowerOnLineVo fov = vo.GetFollower(insID);
            if(fov !=  null)
            {
                return LineUpType.Main;//本体在这里判断
            }
        }
        IDictionary hash = BaseData.GetInst().GetPropData(follower.resId);
        if (hash == null)
            return LineUpType.None;
        int quality = int.Parse(hash["quality"].ToString());

        // Quality is cast straight to the enum without a range check, e.g. quality 3 gives Blue.
        return (LineUpType)quality;
    }
    public FollowerOnLineVo GetFollower(int insID)
    {  
        // Searches the Main list first, then only the list whose index equals the follower's
        // prop-table quality. A follower placed in any other list is not found, and quality 5 or
        // more has no list, so both give null.
        LineUpListVo vo = GetLineUpListVo((int)LineUpType.Main);
        if (vo != null)
        {
            FollowerOnLineVo fov = vo.GetFollower(insID);
            if (fov != null)
            {
                return fov;//本体在这里判断
            }
        }
        FollowerVo follower = Manager<FollowerMgr>.GetIns().GetFollower(insID);
        if (follower == null)
        {
            return null;
        }
        IDictionary hash = BaseData.GetInst().GetPropData(follower.resId);
        if (hash == null)
        {
            return null;
        }
        int quality = int.Parse(hash["quality"].ToString());
        vo = GetLineUpListVo(quality);
        if (vo != null)
        {
            FollowerOnLineVo fov = vo.GetFollower(insID);
            return fov;
        }

        return null;
    }
    public FollowerOnLineVo GetFollowerByPos(int pos, int ty = 0)
    {
        // The default ty of 0 reads the Main list.
        LineUpListVo vo = GetLineUpListVo(ty);
        if (vo == null)
            return null;
        return vo.GetFollowerByPos(pos);
    }
    
    /// <summary>
    /// 获取武器的信息
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public EquipVo GetWeapon(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        // Equipment slots 0 to 3 hold weapon, armour, girdle and accessory, in that order, across
        // the four equipment getters. Each getter returns null unless GetFollower finds the
        // follower in a lineup.
        return Manager<EquipMgr>.GetIns().GetEquip(vo.GetEquip(0), (int)EquipMgr.EquipType.Weapon);
    }
    /// <summary>
    /// 获取防具信息
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public EquipVo GetArmour(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        return Manager<EquipMgr>.GetIns().GetEquip(vo.GetEquip(1), (int)EquipMgr.EquipType.Armor);
    }
    /// <summary>
    /// 获取腰带信息
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public EquipVo GetGirdle(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        return Manager<EquipMgr>.GetIns().GetEquip(vo.GetEquip(2), (int)EquipMgr.EquipType.Girdle);
    }
    /// <summary>
    /// 获取配饰信息
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public EquipVo GetAccessory(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        return Manager<EquipMgr>.GetIns().GetEquip(vo.GetEquip(3), (int)EquipMgr.EquipType.Accessory);
    }
    /// <summary>
    /// 获取手势1
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public SkillVo GetGest1(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        // Skill slots 0 to 2 back GetGest1 to GetGest3.
        return Manager<SkillMgr>.GetIns().GetSkill(vo.GetSkill(0));
    }
    /// <summary>
    /// 手势2
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public SkillVo GetGest2(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        return Manager<SkillMgr>.GetIns().GetSkill(vo.GetSkill(1));
    }
    /// <summary>
    /// 手势3
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public SkillVo GetGest3(FollowerVo follower)
    {
        if (follower == null)
        {
            return null;
        }
        FollowerOnLineVo vo = GetFollower(follower.instId);
        if (vo == null)
        {
            return null;
        }
        return Manager<SkillMgr>.GetIns().GetSkill(vo.GetSkill(2));
    }

    /// <summary>
    /// 装备单价,和装备品质有关，各个公式为： baselinevalues（基础值）
    /// </summary>
    public float GetEquipBaseValue(int quality)
    {
        // Mix-table rows are keyed by a base id plus quality: 80005 for equipment, 80000 for
        // followers and 80025 for skills. For example, equipment of quality 2 reads row 80007. The
        // baselinevalues text is parsed as an int, and text that does not parse leaves 0.
        int baseID = 80005;  // lua common.lua  mdfGoodsAndMix(prop(test[1]).resId+80005,"baselinevalues")
        IDictionary hash = BaseData.GetInst().GetMixData(baseID + quality);
        if (hash == null)
            return 0;
        int value = 0;
        int.TryParse(hash["baselinevalues"].ToString(), out value);
        return value;
    }
    /// <summary>
    /// 未上线侍单价,基础值，根据品质决定  baselinevalues（基础值）
    /// </summary>
    public int GetFollBaseValue(int quality)
    {
        int baseID = 80000;
        IDictionary hash = BaseData.GetInst().GetMixData(baseID + quality);
        if (hash == null)
            return 0;
        int value = 0;
        int.TryParse(hash["baselinevalues"].ToString(), out value);
        return value;
    }
    /// <summary>
    /// 获取技能单价
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public int GetSkillBaseVaule(int quality)
    {
        int baseID = 80025;
        IDictionary hash = BaseData.GetInst().GetMixData(baseID + quality);
        if (hash == null)
            return 0;
        int value = 0;
        int.TryParse(hash["baselinevalues"].ToString(), out value);
        return value;
    }

    /// <summary>
    /// 获取突破兑换价值
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public int GetBreakOutRatio(int quality)
    {
        // Reads the same 80000 + quality row as GetFollBaseValue, but takes its breakout field
        // instead.
        int baseID = 80000;
        IDictionary hash = BaseData.GetInst().GetMixData(baseID + quality);
        if (hash == null)
            return 0;
        int value = 0;
        int.TryParse(hash["breakout"].ToString(), out value);
        return value;
    }
    /// <summary>
    /// 等级提升比率计算 获取升级系数 请到 BaseID=80006 获取   字段levelup(各部件物品的等级系数)
    /// </summary>
    private int GetLvUpRatio(int baseId, int quality)
    {
        // Shared by the three levelup getters. They pass the same base ids as the base-value
        // getters, so one quality row supplies both baselinevalues and levelup.
        IDictionary hash = BaseData.GetInst().GetMixData(baseId + quality);
        if (hash == null)
            return 0;
        int value = 0;
        int.TryParse(hash["levelup"].ToString(), out value);
        return value;
    }
    /// <summary>
    /// 装备品质列表 levelup
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public int GetEquipLvUpRatio(int quality)
    {
        int baseId = 80005;
        return GetLvUpRatio(baseId, quality);
    }
    /// <summary>
    /// 侍 levelup
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public int GetFollLvUpRatio(int quality)
    {
        int baseId = 80000;
        return GetLvUpRatio(baseId, quality);
    }
    /// <summary>
    /// 技能 levelup
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public int GetSkillLvUpRatio(int quality)
    {
        int baseId = 80025;
        return GetLvUpRatio(baseId, quality);
    }
    /// <summary>
    /// 宝石单价,计算方式:  GoodsId中gemstonePriceid对应的cardListMixIdValue的两个数相乘后相加.
    /// 
    /// </summary>
    /// <returns></returns>
    public int GetGemBaseValue(int resID)
    {
        return GameTools.GetGemPrice(resID);
    }
    /// <summary>
    /// 获取等级比率
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    float GetRatio(int baseId, int lv)
    {
        // The lv field is a delimited list read in steps of ten levels: lv 0 to 9 uses entry 0, lv
        // 35 uses entry 3, and lv 110 or more is clamped to entry 10. Integer division truncates
        // toward zero, so only lv -10 or lower reaches the clamp to 0.
        int pos = lv / 10;
        if (pos < 0)
        {
            pos = 0;
        }
        else if (pos > 10)
        {
            pos = 10;
        }
        IDictionary hash = BaseData.GetInst().GetMixData(baseId);
        if (hash == null)
            return (0);
        string str = hash["lv"].ToString();
        // Drops the field's first and last characters before splitting on commas.
        str = str.Substring(1, str.Length - 2);
        string[] strs = str.Split(',');
        // When the list is shorter than pos + 1 entries, the last entry is used, e.g. 4 entries
        // with lv 70 read entry 3. The invariant culture makes a dot the decimal separator
        // whatever the device locale.
        if (pos >= strs.Length)
        {
            return float.Parse(strs[strs.Length - 1], CultureInfo.InvariantCulture);
        }
        else
        {
            return float.Parse(strs[pos], CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// 装备上之后 属性翻倍的倍率
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public float GetEquipedLvRatio(int lv)
    {
        // Row 80006 holds the lv list that GetRatio reads.
        int baseid = 80006;
        return GetRatio(baseid, lv);
    }
    /// <summary>
    /// 侍的属性
    /// </summary>
    /// <returns></returns>
    public int GetFollowerPrice(FollowerVo follower)
    {
        if (follower == null)
        {
            return 0;
        }
        IDictionary hash = BaseData.GetInst().GetPropData(follower.resId);
        if (hash == null)
        {
            return 0;
        }
        int quality = int.Parse(hash["quality"].ToString());
        int baseValue = GetFollBaseValue(quality);
        int lvupValue = GetFollLvUpRatio(quality);
        // The value grows linearly from level 1. For example, base 100, levelup 10 and lv 5 give
        // 100 + 10 * 4 = 140.
        int value = baseValue + lvupValue * (follower.lv - 1);
        return value;
    }
    /// <summary>
    /// 单装备的属性价值获取
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    float GetSingleEquipPrice(EquipVo equip)
    {
        if (equip == null)
        {
            return 0;
        }
        IDictionary hash = BaseData.GetInst().GetPropData(equip.resId);
        if (hash == null)
        {
            return 0;
        }
        // The multiplier comes from the item's uLevel in the prop table, not from equip.lv, so
        // upgrades leave this part unchanged. Upgrades are priced in GetSingleEquipUpGradePrice.
        float ratio = GetEquipedLvRatio(int.Parse(hash["uLevel"].ToString()));
        float baseValue = GetEquipBaseValue(int.Parse(hash["quality"].ToString()));
        return ratio * baseValue;
    }
    /// <summary>
    /// 装备的属性价值获取
    /// </summary>
    /// <returns></returns>
    public float GetEquipPrice(FollowerVo follower)
    {
        // An empty slot, or a follower outside every lineup, adds 0, so the sum covers only items
        // that are equipped.
        float value = 0;
        EquipVo equip = GetWeapon(follower);
        value += GetSingleEquipPrice(equip);
        equip = GetArmour(follower);
        value += GetSingleEquipPrice(equip);
        equip = GetGirdle(follower);
        value += GetSingleEquipPrice(equip);
        equip = GetAccessory(follower);
        value += GetSingleEquipPrice(equip);
        return value;
    }
    /// <summary>
    /// 单个装备的升级公式
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    float GetSingleEquipUpGradePrice(EquipVo equip)
    {
        if (equip == null)
        {
            return 0;
        }
        IDictionary hash = BaseData.GetInst().GetPropData(equip.resId);
        if (hash == null)
        {
            return 0;
        }
        int ratio = GetEquipLvUpRatio(int.Parse(hash["quality"].ToString()));
        // A level-1 item gives 0. For example, levelup 5, lv 4 and a ratio of 1.5 give 5 * 3 * 1.5
        // = 22.5.
        return ratio * (equip.lv - 1) * GetEquipedLvRatio(int.Parse(hash["uLevel"].ToString()));
    }
    /// <summary>
    /// 强化价值 (前提是装备上线) equip lv 只有等级大于1的时候才计算 策划添加的升级公式
    /// (80005)getTable[row].levelup*lv*（0.04）*（lv+1）/0.5
    /// 单件装备(equip.lv-1)*equip配表[quality]的levelup(装备品质列表levelup)*（0.04）*((equip.lv, -1)+1)
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public float GetStrengtheningPrice(FollowerVo follower)
    {
        float value = 0;
        EquipVo equip = GetWeapon(follower);
        value += GetSingleEquipUpGradePrice(equip);//武器
        equip = GetArmour(follower);
        value += GetSingleEquipUpGradePrice(equip);//盔甲
        equip = GetGirdle(follower);
        value += GetSingleEquipUpGradePrice(equip);//腰带
        equip = GetAccessory(follower);
        value += GetSingleEquipUpGradePrice(equip);
        return value;
    }
    /// <summary>
    /// 单个装备的宝石价值
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    private int GetEquipGemPrice(EquipVo equip)
    {
        int total = 0;
        if (equip == null)
        {
            return total;
        }
        // Adds the gem price of every entry in the hole array. A null item or a null hole array
        // yields 0.
        int[] arr = equip.hole;
        if (arr == null)
        {
            return total;
        }
        for (int i = 0; i < arr.Length; i++)
        {
            total += GameTools.GetGemPrice(arr[i]);
        }
        return total;
    }
    /// <summary>
    /// 宝石镶嵌价值 GoodId中gemstonePriceid对应的cardListMixIdValue的两个数相乘后再相相加
    /// 策划需求  每个镶嵌孔代表装备的品质产出的攻击力，以红蓝绿白顺序有大到小
    /// 获得三消玩法宝石属性值后的价值量计算方式=未上线侍配表读取单价*等级
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public int GetMosaicPrice(FollowerVo follower)
    {
        if (follower == null)
        {
            return 0;
        }
        EquipVo equip = null;
        int total = 0;
        equip = GetWeapon(follower);
        total += GetEquipGemPrice(equip);
        equip = GetArmour(follower);
        total += GetEquipGemPrice(equip);
        equip = GetGirdle(follower);
        total += GetEquipGemPrice(equip);
        equip = GetAccessory(follower);
        total += GetEquipGemPrice(equip);
        return total;
    }
    /// <summary>
    /// 技能计算公式localtable[7].baselinevalues+(localtable[7].levelup*(skilllevel-1))
    /// </summary>
    /// <param name="resID"></param>
    /// <returns></returns>
    int GetSingleSkillPrice(int resID)
    {
        // Uses two tables. The skill's mix row gives its item id and level LV, and the item's prop
        // row gives quality. The price is base plus levelup times (LV - 1), e.g. base 50, levelup
        // 8 and LV 3 give 66.
        IDictionary hash = BaseData.GetInst().GetMixData(resID);
        if (hash == null)
        {
            return 0;
        }
        int baseresId = int.Parse(hash["itemid"].ToString());
        IDictionary hash2 = BaseData.GetInst().GetPropData(baseresId);
        if (hash2 == null)
        {
            return 0;
        }
       int quality = int.Parse(hash2["quality"].ToString());
       int baseValue = GetSkillBaseVaule(quality);
       int lvupraio = GetSkillLvUpRatio(quality);
       int level = int.Parse(hash["LV"].ToString());
       return baseValue + lvupraio * (level - 1);
    }
    /// <summary>
    /// 技能
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public int GetSkillPrice(FollowerVo follower)
    {
        if (follower == null)
        {
            return 0;
        }
        int total = 0;
        // The follower's own skill is always priced. Each gesture skill adds value only when the
        // follower is found in a lineup and the slot is filled.
        total += GetSingleSkillPrice(follower.selfSkillResid);//自己的技能
        SkillVo skill = GetGest1(follower);//三个装备的技能
        if (skill != null)
        {
            total += GetSingleSkillPrice(skill.resId);
        }
        skill = GetGest2(follower);
        if (skill != null)
        {
            total += GetSingleSkillPrice(skill.resId);
        }
        skill = GetGest3(follower);
        if (skill != null)
        {
            total += GetSingleSkillPrice(skill.resId);
        }
        return total;
    }
    /// <summary>
    /// 突破价值,计算公式breakoutValue(突破兑换价值)*breakoutCount(突破等级)
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public int GetBreakthroughPrice(FollowerVo follower)
    {
        if (follower == null)
        {
            return 0;
        }
        IDictionary hash = BaseData.GetInst().GetPropData(follower.resId);
        if (hash == null)
        {
            return 0;
        }
        int value = GetBreakOutRatio(int.Parse(hash["quality"].ToString()));
        // A flyUp of 0 gives 0.
        return value * follower.flyUp;
    }
    /// <summary>
    /// 是否是连线,除了阵位上的侍可以按照全战力走，其他侍都要进行判定
    /// </summary>
    /// <param name="follVo"></param>
    /// <returns></returns>
    public bool IsLinked(FollowerVo follVo)
    {
        if (follVo == null)
        {
            return false;
        }
        int type = (int)GetFollowerLineType(follVo.instId);
        IDictionary  hash = BaseData.GetInst().GetMixData(400001 + PlayerInfo.GetIns().viplv);
        if (hash == null)
        {
            return false;
        }
        // The VIP row 400001 + viplv gives how many lineup positions count as linked. A position
        // below that count links; for example, disciple 2 links positions 0 and 1 but not position
        // 2.
        int diciple = int.Parse(hash["disciple"].ToString());
        FollowerOnLineVo follOnVo = GetFollower(follVo.instId);
        if(follOnVo == null)
        {
            return false;
        }
        int pos = follOnVo.Position;
        if(pos < diciple)
        {
            return true;
        }
        return false;
    }
 
    /// <summary>
    /// VIP增加的战力，
    /// 策划需求优化逻辑，根据位置，位置1=1弟子，位置2=0.6，位置3=0.3，位置4=0，位置5=0，位置6=0，位置7=0，位置8=0;
    /// viplv 那里 只需判断 联线侍数量（策划需求）
    /// </summary>
    /// <param name="follower"></param>
    /// <returns></returns>
    public int GetVipPrice(FollowerVo follower)
    {
        if (IsLinked(follower))
        {
            // Reads the same VIP row as IsLinked and returns its moving value only for linked
            // followers.
            IDictionary hash = BaseData.GetInst().GetMixData(400001 + PlayerInfo.GetIns().viplv);
            if (hash == null)
            {
                return 0;
            }
            else
            {
                return int.Parse(hash["moving"].ToString());
            }
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 当前战力
    /// </summary>
    /// <returns></returns>
    public int follCurrentPrice(FollowerVo follower)
    {
       
        if (follower == null)
        {
            return 0;
        }
        // The six parts are added as a float and truncated. The VIP bonus is left out here;
        // GetTargeValue subtracts it from the target instead.
        float value = GetFollowerPrice(follower)
                 + GetEquipPrice(follower)
                 + GetStrengtheningPrice(follower)
                 + GetMosaicPrice(follower)
                 + GetSkillPrice(follower)
                 + GetBreakthroughPrice(follower);
        return (int)value;
    }

    /// <summary>
    /// 战力指数：上阵集合中所有侍的数据产出的总和
    /// </summary>
    /// <returns></returns>
    public int GetTotalPrice(int type = 0)
    {
        // Uses the list for the given type, Main by default. A type without a list gives 0.
        List<FollowerOnLineVo> lineUpList = GetList(type);
        if (lineUpList == null)
        {
            return 0;
        }
        float total = 0;
        for (int i = 0; i < lineUpList.Count; i++)
        {
            // Each follower's value is already truncated to int before it is added.
            total += follCurrentPrice(Manager<FollowerMgr>.GetIns().GetFollower(lineUpList[i].InsID));
        }
        return (int)total;
    }
    /// <summary>
    /// 根据侍的等级获取侍的战力，用于阵容无法替换时当前侍 以当前侍的等级战力为准 替换侍的战力指数应该低于当前侍
    /// </summary>
    /// <param name="follVo"></param>
    /// <returns></returns>
    public int GetTargeValue(FollowerVo follVo)
    {
        if (follVo == null)
        {
            return 0;
        }
        int lv = follVo.lv;
        if(lv <= 100)
        {
            // The mix row whose id equals the follower's level supplies status. For a linked
            // follower the VIP moving value is subtracted and the result is floored at 0, e.g.
            // status 500 with moving 120 gives 380, and moving 600 gives 0.
            int basePirce = int.Parse(BaseData.GetInst().GetMixData(lv)["status"].ToString());
            int vipValue = 0;
            if (IsLinked(follVo))
            {
                vipValue = int.Parse(BaseData.GetInst().GetMixData(400001 + PlayerInfo.GetIns().viplv)["moving"].ToString());
            }
            else
            {
                vipValue = 0;
            }
            int targetValue = basePirce - vipValue;
            targetValue = targetValue > 0 ? targetValue : 0;
            return targetValue;
        }
        // Levels above 100 give a target of 0.
        return 0;
    }
    /// <summary>
    /// 是否触发连线,注意只针对在线的侍
    /// </summary>
    /// <param name="follVo"></param>
    /// <returns></returns>
    public bool IsTriggerLinked(FollowerVo follVo)
    {
        int tarVaule = GetTargeValue(follVo);
        int follValue = follCurrentPrice(follVo);
        // The link triggers when the current value reaches the target, so a target of 0 is met by
        // any value that is not negative.
        if(follValue >= tarVaule)
        {
            return true;
        }
        return false;
    }
}
