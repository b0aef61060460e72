/*
 * Keeps the player's skills in a dictionary keyed by instId, filled lazily: a raw network string
 * parked in netSkillStr is handed to NetPackMgr only when a reader needs the data, then dropped.
 * Most read and write methods call SkillUnPack first, so a pending payload is applied before they
 * look at skillDic. List getters return sorted copies. The remaining methods compute upgrade
 * figures from the mix and prop tables, combining per-material scales into a success rate and a
 * required skill count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class SkillMgr : Manager<SkillMgr> {
    private Dictionary<int, SkillVo> skillDic = new Dictionary<int, SkillVo>();

    //网络返回的字符串，作为临时数据
    public string netSkillStr = null;

    /// <summary>
    /// 清楚类中所有数据
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        // Dropping the pending payload too means nothing from before the reset is unpacked
        // afterwards.
        netSkillStr = null;
        skillDic.Clear();
    }

    public int GetAllSkillCount()
    {
        // Unpacks first so the count includes skills still held only in the pending payload.
        SkillUnPack();

        return skillDic.Count;
    }

    /// <summary>
    /// 拆开技能包
    /// </summary>
    private void SkillUnPack()
    {
        if (null != netSkillStr)
        {
            Manager<NetPackMgr>.GetIns().UnPack( netSkillStr );
            // Cleared only after UnPack returns, so each payload is unpacked at most once; if
            // UnPack throws, the string stays pending and the next reader tries again.
            netSkillStr = null;
        }
    }

    /// <summary>
    /// 客户端向智能指针添加数据
    /// </summary>
    /// <param name="_fv"></param>
    public void AddSkillDic(SkillVo _fv)
    {
        // Overwrites any entry with the same instId; no unpacking happens here.
        skillDic[_fv.instId] = _fv;
    }

    /// <summary>
    /// 获取技能列表
    /// </summary>
    /// <param name="_isReverse">为true为降序，false为升序</param>
    /// <returns></returns>
    public List<SkillVo> GetList(bool _isReverse = false)
    {
        SkillUnPack();

        // Copies the values into a new list, so sorting or reversing never touches skillDic; the
        // SkillVo objects themselves are shared.
        List<SkillVo> tempList = new List<SkillVo>(skillDic.Values);
        tempList.Sort(new SkillVo());

        if( _isReverse )
        {
            tempList.Reverse();
        }

        return tempList;
    }

    /// <summary>
    /// 是否可以开放吐纳
    /// </summary>
    /// <returns></returns>
    public bool Canskill()
    {
        if (PlayerInfo.GetIns().lv >= 8)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 删除特定技能，无网络包
    /// </summary>
    /// <param name="_instId"></param>
    public void DelSkill(int _instId)
    {
        // Unpacking first lets a skill that so far exists only in the pending payload be removed
        // too; an unknown instId is ignored.
        SkillUnPack();
        if (skillDic.ContainsKey(_instId))
        {
            skillDic.Remove(_instId);
        }
    }

    /// <summary>
    /// 仅更新数据，无显示作用
    /// </summary>
    /// <param name="_skill"></param>
    public void UpdateSkill(SkillVo _skill)
    {
        SkillUnPack();
        // Only replaces an existing entry; an unknown instId is logged and not added, unlike
        // AddSkillDic.
        if (skillDic.ContainsKey(_skill.instId))
        {
            skillDic[_skill.instId] = _skill;
        }
        else
        {
            GDebug.Log5("skill : " + _skill.instId + " not find");
        }
    }

    /// <summary>
    /// 根据技能id(不是reid，是instId)返回skillVo
    /// </summary>
    /// <param name="_instId"></param>
    /// <returns></returns>
    public SkillVo GetSkill(int _instId)
    {
        // An entry already in skillDic is returned without applying any pending payload.
        if (skillDic.ContainsKey(_instId))
        {
            return skillDic[_instId];
        }
        // Without unpacking everything, a substring search checks whether the pending payload
        // mentions this instId. If the unpacked data still lacks that key, null is returned.
        if (null != netSkillStr && netSkillStr.Contains("\"instid\":" + _instId))
        {
            // Example: for instId 12 the search also hits the text "instid":123, so the whole
            // payload is unpacked even when skill 12 is absent.
            SkillUnPack();
            SkillVo skill;
            return skillDic.TryGetValue(_instId, out skill) ? skill : null;
        }
        return null;
    }

    /// <summary>
    /// 获取未使用技能列表
    /// </summary>
    /// <param name="_isReverse">为true为降序，false为升序</param>
    /// <returns></returns>
    public List<SkillVo> GetUnUsedSkill(bool _isReverse = false)
    {
        SkillUnPack();

        List<SkillVo> tempList = new List<SkillVo>(skillDic.Values);
        tempList.Sort(new SkillVo());
        // Walks from the end and stops at the first skill with followerId 0, so only a trailing
        // run of used skills is dropped. The result is fully unused only when the SkillVo ordering
        // puts used skills last. Example: followerIds [0, 5, 0, 7, 9] lose 9 and 7 and stop,
        // leaving [0, 5, 0].
        for (int i = tempList.Count - 1; i >= 0; --i)
        {
            if ( 0 != tempList[i].followerId )//followerId == 0表示未使用，否则表示已使用
            {
                tempList.Remove(tempList[i]);
            }
            else
            {
                break;
            }
        }

        if( _isReverse )
        {
            tempList.Reverse();
        }

        return tempList;
    }

    /// <summary>
    /// 根据resID判断知道有几个，就用在界面进阶的查找数量
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public int GetSkillNum(int resId)
    {
        int num = 0;
        SkillUnPack();

        // Counts every entry with this resId, since several instIds can share one; 0 when none.
        List<SkillVo> tempList = new List<SkillVo>(skillDic.Values);
        for (int i = 0; i < tempList.Count; ++i)
        {
            if (tempList[i].resId == resId)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// 查找相同技能
    /// </summary>
    /// <returns></returns>
    public SkillVo GetSkillCount(int resId)
    {
        SkillUnPack();
        // Returns the first match in dictionary enumeration order, or null; which of several
        // same-resId skills comes back is not fixed by this code.
        List<SkillVo> tempList = new List<SkillVo>(skillDic.Values);
        for (int i = 0; i < tempList.Count; ++i)
        {
            if (tempList[i].resId == resId)
            {
                return tempList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 进阶效率（即产出效率），技能ID
    /// </summary>
    /// <returns></returns>
    public double UpSkill(int[] srcArray, int skillId)
    {
        // srcArray holds the materials' mix ids and skillId the target. Each material's ratio is
        // desLv^(1/8) × ConsumeSkillScale × (0.1 + UpScale^((desLv − srcLv)/3)) × GetWeakenScale,
        // with desLv the material's LV and srcLv the target's, plus 0.01 when both share an
        // itemid. Each ratio is cut to two decimals before summing, and the sum is clamped to
        // 0.01–0.8, so an empty srcArray returns 0.01.
        double skillRatio = 0;

        int desLv = 0;
        int srcLv = 0;
        double success = 0;

        for (int i = 0; i < srcArray.Length; ++i)
        {
            desLv = int.Parse(BaseData.GetInst().GetMixData(srcArray[i])["LV"].ToString());
            srcLv = int.Parse(BaseData.GetInst().GetMixData(skillId)["LV"].ToString());

            // Example: material and target both at LV 1 and quality 1, with different itemids,
            // give 1 × 0.1 × (0.1 + 10^0) × 1.0 = 0.11.
            skillRatio = System.Math.Pow(desLv, 1 / (double)8) * ConsumeSkillScale(srcArray[i])
                //根据进阶产出概率计算公式1.3（武器吐纳进阶文档）
                * (0.1 + System.Math.Pow(UpScale(srcArray[i], skillId), (desLv - srcLv) / (double)3)) 
                //根据削弱系数计算
                * GetWeakenScale(srcArray[i], skillId);

            int i1 = int.Parse(BaseData.GetInst().GetMixData(srcArray[i])["itemid"].ToString());             //材料的道具ID
            int i2 = int.Parse(BaseData.GetInst().GetMixData(skillId)["itemid"].ToString());                //产出的道具ID

            //增加同名技能影响
            if (i1 == i2)
            {
                skillRatio += 0.01;
            }
            // formateRate truncates rather than rounds, so a ratio of 0.119 adds 0.11.
            success += double.Parse(formateRate(skillRatio.ToString()));
        }
        //概率区间限制
        if (success < 0.01)
        {
            success = 0.01;
        }
        else if (success >= 0.8)
        {
            // Example: three materials at 0.30 each sum to 0.90 and come out as 0.8.
            success = 0.8;
        }

        return success;
    }

    /// <summary>
    /// 消耗材料质量系数（材料的品质）
    /// </summary>
    /// <returns></returns>
    private double ConsumeSkillScale(int skillId)
    {
        // Takes a mix id, maps it to its itemid, then reads that item's quality from the prop
        // table. Qualities 1 to 5 map to 0.1, 0.3, 0.4, 0.5 and 0.5; anything else maps to -1.
        int i = int.Parse(BaseData.GetInst().GetMixData(skillId)["itemid"].ToString());
        int quality = int.Parse(BaseData.GetInst().GetPropData(i)["quality"].ToString());       //根据ItemID读取物品的品质

        switch (quality)
        {
            case 1: return 0.1;
            case 2: return 0.3;
            case 3: return 0.4;
            case 4: return 0.5;
            case 5: return 0.5;
            default:
                break;
        }
        return -1;
    }
    /// <summary>
    /// 根据进阶产出概率计算公式，需要查找表格吐纳进阶文档
    /// </summary>
    /// <returns></returns>
    private double UpScale(int srcId, int desId)
    {
        // Both ids go through the mix table to an itemid and then to prop-table quality: gd1 is
        // the material's quality and gd2 the output's. The value never falls as gd1 rises and
        // never rises as gd2 rises, and pairs outside 1–5 return -1. Example: gd1 3 and gd2 4 give
        // 5, and with the material three levels above the target, UpSkill's term becomes 0.1 + 5^1
        // = 5.1.
        int i1 = int.Parse(BaseData.GetInst().GetMixData(srcId)["itemid"].ToString());             //材料的道具ID
        int i2 = int.Parse(BaseData.GetInst().GetMixData(desId)["itemid"].ToString());//产出的道具ID

        int gd1 = int.Parse(BaseData.GetInst().GetPropData(i1)["quality"].ToString());           //材料的道具ID（转化为数字）
        int gd2 = int.Parse(BaseData.GetInst().GetPropData(i2)["quality"].ToString());            //产出的道具ID（转化为数字）
        if (gd1 == 1)
        {
            switch (gd2)
            {
                case 1: return 10;
                case 2: return 4;
                case 3: return 2;
                case 4: return 2;
                case 5: return 1;
                default:
                    break;
            }
        }
        else if (gd1 == 2)
        {
            switch (gd2)
            {
                case 1: return 12;
                case 2: return 10;
                case 3: return 4;
                case 4: return 3;
                case 5: return 1;
                default:
                    break;
            }
        }
        else if (gd1 == 3)
        {
            switch (gd2)
            {
                case 1: return 14;
                case 2: return 12;
                case 3: return 10;
                case 4: return 5;
                case 5: return 1;
                default:
                    break;
            }
        }
        else if (gd1 == 4)
        {
            switch (gd2)
            {
                case 1: return 16;
                case 2: return 14;
                case 3: return 12;
                case 4: return 6;
                case 5: return 2;
                default:
                    break;
            }
        }
        else if (gd1 == 5)
        {
            switch (gd2)
            {
                case 1: return 30;
                case 2: return 22;
                case 3: return 18;
                case 4: return 15;
                case 5: return 5;
                default:
                    break;
            }
        }

        return -1;
    }
    /// <summary>
    /// 根据削弱系数计算
    /// </summary>
    /// <param name="srcId"></param>
    /// <param name="desId"></param>
    /// <returns></returns>
    public double GetWeakenScale(int srcId, int desId)
    {
        // Same lookup path and -1 fallback as UpScale, but a separate table, used as the final
        // multiplier in UpSkill; equal qualities give 1. Example: material quality 4 and output
        // quality 2 give 2.33.
        int i1 = int.Parse(BaseData.GetInst().GetMixData(srcId)["itemid"].ToString());             //材料的道具ID
        int i2 = int.Parse(BaseData.GetInst().GetMixData(desId)["itemid"].ToString());             //产出的道具ID

        int gd1 = int.Parse(BaseData.GetInst().GetPropData(i1)["quality"].ToString());             //材料的道具ID（转化为数字）
        int gd2 = int.Parse(BaseData.GetInst().GetPropData(i2)["quality"].ToString());             //产出的道具ID（转化为数字）
        if (gd1 == 1)
        {
            switch (gd2)
            {
                case 1: return 1.0;
                case 2: return 0.4;
                case 3: return 0.2;
                case 4: return 0.2;
                case 5: return 0.1;
                default:
                    break;
            }
        }
        else if (gd1 == 2)
        {
            switch (gd2)
            {
                case 1: return 1.2;
                case 2: return 1;
                case 3: return 0.4;
                case 4: return 0.3;
                case 5: return 0.1;
                default:
                    break;
            }
        }
        else if (gd1 == 3)
        {
            switch (gd2)
            {
                case 1: return 1.4;
                case 2: return 1.2;
                case 3: return 1.0;
                case 4: return 0.5;
                case 5: return 0.1;
                default:
                    break;
            }
        }
        else if (gd1 == 4)
        {
            switch (gd2)
            {
                case 1: return 2.67;
                case 2: return 2.33;
                case 3: return 2;
                case 4: return 1;
                case 5: return 0.33;
                default:
                    break;
            }
        }
        else if (gd1 == 5)
        {
            switch (gd2)
            {
                case 1: return 6;
                case 2: return 4.4;
                case 3: return 3.6;
                case 4: return 3.0;
                case 5: return 1;
                default:
                    break;
            }
        }

        return -1;
    }

    ///<summary>
    ///求出技能进阶所需技能数量
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public int GetConst(int skillId)
    {
        // The skill's LV is reused as a mix-table row id, both to fetch cost3 and to pick the
        // multiplier through GetQualityRatio. The product is truncated toward zero. Example: cost3
        // 10 with ratio 1.25 gives 12.
        int lvv = int.Parse(BaseData.GetInst().GetMixData(skillId)["LV"].ToString());
        int cost3 = int.Parse(BaseData.GetInst().GetMixData(lvv)["cost3"].ToString());
        int itemid = int.Parse(BaseData.GetInst().GetMixData(skillId)["itemid"].ToString());
        return (int)((double)cost3 * GetQualityRatio(itemid, lvv));
    }
    /// <summary>
    /// 通过（VoId）计算出技能进阶系数
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public double GetQualityRatio(int resId,int lv)
    {
        // The mix row for lv stores quality as a text tuple. Only parentheses at its ends are
        // trimmed, then it is split on commas and parsed with the invariant culture, so the
        // decimal point must be '.'. The item's quality 1 to 5 picks element 0 to 4, and the tuple
        // needs that many elements or indexing throws; any other quality returns 0. Example:
        // "(1,1.2,1.5,2,3)" with quality 3 gives 1.5.
        string str = BaseData.GetInst().GetMixData(lv)["quality"].ToString();
        str = str.Trim('(');
        str = str.Trim(')');
        string[] arrStr = str.Split(',');
        switch (int.Parse(BaseData.GetInst().GetPropData(resId)["quality"].ToString()))
        {
            case 1: return double.Parse(arrStr[0], CultureInfo.InvariantCulture);
            case 2: return double.Parse(arrStr[1], CultureInfo.InvariantCulture);
            case 3: return double.Parse(arrStr[2], CultureInfo.InvariantCulture);
            case 4: return double.Parse(arrStr[3], CultureInfo.InvariantCulture);
            case 5: return double.Parse(arrStr[4], CultureInfo.InvariantCulture);
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// 条件过滤
    /// </summary>
    /// <param name="Quality"></param>
    /// <returns></returns>
    public List<SkillVo> Qualitylistskill(uint[] Quality)
    {
        List<SkillVo> skillvolist = new List<SkillVo>();
        // Reads skillDic without unpacking, so skills still in a pending payload are left out. The
        // outer loop runs over the requested qualities, so results are grouped in that order. A
        // quality repeated in the array adds its skills twice, and an empty array gives an empty
        // list.
        List<SkillVo> listSkill = new List<SkillVo>(skillDic.Values);
        for (int i = 0; i < Quality.Length; ++i)
       {
        for (int j = 0; j < listSkill.Count; ++j)
            {
                int FollowerTempRes = int.Parse(BaseData.GetInst().GetMixData(listSkill[j].resId)["itemid"].ToString());//取出ResId对应的数据
                if (int.Parse(BaseData.GetInst().GetPropData(FollowerTempRes)["quality"].ToString()) == (long)Quality[i])
                {
                    skillvolist.Add(listSkill[j]);
                }
            }
        }
        
        return skillvolist;
    }

    /// <summary>
    /// 排序for list
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public List<SkillVo> UpList(List<SkillVo> list)
    {
        if (null == list)
        {
            return null;
        }
        list.Sort(new SkillVo());
        return list;
    }

    /// <summary>
    /// 降序排序
    /// </summary>
    /// <param name="listSkill"></param>
    /// <returns></returns>
    public List<SkillVo> DownList(List<SkillVo> listSkill)
    {
        if (null == listSkill)
        {
            return null;
        }
        listSkill.Sort(new SkillVo());
        listSkill.Reverse();
        return listSkill;
    }


    /// <summary>
    /// 概率字符串保留小数点后两位
    /// </summary>
    /// <returns></returns>
    public string formateRate(string rateStr)
    {
        // Keeps the integer part and exactly two characters after the first '.', truncating
        // instead of rounding: "0.5" becomes "0.50" and "0.123" becomes "0.12". A string with no
        // '.' returns "0", so "1" also gives "0".
        if (rateStr.IndexOf(".") != -1)
        {
            int pointIndex = 0;
            pointIndex = rateStr.IndexOf(".");
            string temp = rateStr.Substring(0, pointIndex + 1);
            string endStr = rateStr.Replace(temp, string.Empty);//endStr为.后面的字符串
            if (endStr.Length < 2)
            {
                endStr += "0";//.后面的字符个数小于2在.后面加"0"
            }
            else
            {
                endStr += endStr;//.后面的字符个数大于2在.后面两倍字符串
            }
            return rateStr.Substring(0, pointIndex) + "." + endStr.Substring(0, 2);
        }
        return "0";
    }
}
