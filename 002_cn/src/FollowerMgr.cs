/*
 * Keeps the player's followers in memory and answers questions about them from the config tables
 * in BaseData. Followers are stored by instance id, with a second index from resource id to one
 * instance id, so lookups work either by the individual card or by its kind. Follower data may
 * arrive as a pending network string; the reading methods call FollUnPack first so that string is
 * unpacked before they look at the dictionaries. The rest works out values from followers and
 * table rows: stat changes on update, recruit and breakthrough costs, transfer experience and
 * level, potential caps and growth colour bands. A few helpers sort follower lists.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class FollowerMgr : Manager<FollowerMgr>
{
    public int resId;
    /// <summary>
    /// Pending follower payload from the network. FollUnPack hands it to NetPackMgr on the next
    /// read and then sets it to null, and Clear drops it unread.
    /// </summary>
    public string netFollowerStr;
    /// <summary>
    /// Outcome of a breakthrough check. CanBreak returns only CanBreakOut, MaxLever or SoulLack.
    /// </summary>
    public enum FollowerState
    {
        CanBreakOut,//可突破；
        LeverLimit,//等级上限
        MaxLever,//突破上限
        SoulLack,//魂魄不足
        BreakOutDanLack,//突破丹不足
        None,


    }
    /// <summary>
    /// Holds one instance id per resource id. When several followers share a resId, the one added
    /// or updated last is the one kept here.
    /// </summary>
    Dictionary<int, int> follResInstDic = new Dictionary<int, int>();//用resId找instId
    /// <summary>
    /// Main store of followers, keyed by instance id.
    /// </summary>
    Dictionary<int, FollowerVo> followerDic = new Dictionary<int, FollowerVo>();
    public FollowerMgr()
    {



    }
    public override void Clear()
    {
        base.Clear();
        netFollowerStr = null;
        follResInstDic.Clear();
        followerDic.Clear();
    }

    /// <summary>
    /// Unpacks at most once per payload, because the field is nulled after the call. If UnPack
    /// throws, the string stays set and the next read tries again.
    /// </summary>
    void FollUnPack()
    {
        if (netFollowerStr != null)
        {
            NetPackMgr.GetIns().UnPack(netFollowerStr);
            netFollowerStr = null;
        }
    }

    /// <summary>
    /// Inserts a follower or replaces it by instId, and points the resId index at it. This does not
    /// unpack first, so a pending payload handled later can overwrite the entry.
    /// </summary>
    public void AddFollowerDic(FollowerVo _fv)
    {
        followerDic[_fv.instId] = _fv;
        follResInstDic[_fv.resId] = _fv.instId;
    }

    /// <summary>
    /// An unknown instance id is ignored. The pending payload is unpacked first so the follower to
    /// delete is present.
    /// </summary>
    public void DelFollower(int _instId)
    {
        FollUnPack();
        if (followerDic.ContainsKey(_instId))
        {
            // The resource index entry, if it points at this hero, passes to another hero of the
            // same resource id, or is removed when none is left.
            int resId = followerDic[_instId].resId;
            int idxInstId;
            followerDic.Remove(_instId);
            if (follResInstDic.TryGetValue(resId, out idxInstId) && idxInstId == _instId)
            {
                follResInstDic.Remove(resId);
                foreach (FollowerVo f in followerDic.Values)
                {
                    if (f.resId == resId)
                    {
                        follResInstDic[resId] = f.instId;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stat changes from the latest UpdateFollower call. They read 0 when that call named an
    /// unknown follower.
    /// </summary>
    public int DefenseDelta { get; set; }
    public int AttackDelta { get; set; }
    public int HpDelta { get; set; }
    public int AgilityDelta { get; set; }

    /// <summary>
    /// Works out the stat deltas as new minus stored, then passes the new values into the stored
    /// object through Copy, so the object already in the dictionary is kept. Example: stored hp
    /// 100, incoming 120, so HpDelta is 20. An unknown instId is not added; all four deltas are
    /// reset to 0.
    /// </summary>
    public void UpdateFollower(FollowerVo _follower)
    {
        FollUnPack();
        if (followerDic.ContainsKey(_follower.instId))
        {
            //求出属性增量
            HpDelta = _follower.hpValue - followerDic[_follower.instId].hpValue;
            AttackDelta = _follower.attValue - followerDic[_follower.instId].attValue;
            DefenseDelta = _follower.defValue - followerDic[_follower.instId].defValue;
            AgilityDelta = _follower.dexValue - followerDic[_follower.instId].dexValue;

            followerDic[_follower.instId].Copy(_follower);
            follResInstDic[_follower.resId] = _follower.instId;
        }
        else
        {
            HpDelta = 0;
            AttackDelta = 0;
            DefenseDelta = 0;
            AgilityDelta = 0;
        }
    }

    /// <summary>
    /// Unpacks only when asked. Returns null when the id is not stored.
    /// </summary>
    public FollowerVo GetFollower(int _instId, bool isUnPack = false)
    {
        if (isUnPack) FollUnPack();
        return followerDic.ContainsKey(_instId) ? followerDic[_instId] : null;
    }

    /// <summary>
    /// Builds a new list from the stored values, sorted with FollowerVo as the comparer and
    /// optionally reversed. Changing the list does not touch the dictionary, but the elements are
    /// the stored objects.
    /// </summary>
    public List<FollowerVo> GetList(bool _isReverse = false)
    {
        FollUnPack();
        List<FollowerVo> fList = new List<FollowerVo>(followerDic.Values);
        fList.Sort(new FollowerVo());
        if (_isReverse) fList.Reverse();
        return fList;
    }

    /// <summary>
    /// After sorting, drops lined-up followers only from the end of the list. It stops at the first
    /// one that is not lined up, so any lined-up follower placed earlier stays in.
    /// </summary>
    public List<FollowerVo> GetNoLineUpList(bool _isReverse = false)
    {
        FollUnPack();
        List<FollowerVo> fList = new List<FollowerVo>(followerDic.Values);
        fList.Sort(new FollowerVo());
        for (int i = fList.Count - 1; i >= 0; i--)
        {
            if (fList[i].lineUp == true)
            {
                fList.Remove(fList[i]);
            }
            else
            {
                break;
            }
        }
        if (_isReverse) fList.Reverse();
        return fList;
    }
    /// <summary>
    /// For each quality in array order, appends every follower whose prop-table quality matches.
    /// Example: {5, 3} gives all quality-5 followers, then all quality-3 ones, each group in
    /// GetList order. A repeated quality repeats its followers.
    /// </summary>
    public List<FollowerVo> Qualitylistfollower(UInt32[] Quality)
    {
        List<FollowerVo> follist = new List<FollowerVo>();
        List<FollowerVo> list = GetList();

        for (int i = 0; i < Quality.Length; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                if (int.Parse(BaseData.GetInst().GetPropData(list[j].resId)["quality"].ToString()) == Quality[i])
                {
                    follist.Add(list[j]);
                }
            }
        }
        return follist;
    }
    /// <summary>
    /// Returns 0 when the resource has no mix data or no transid entry.
    /// </summary>
    public int GetTransId(int followerResId)
    {
        IDictionary dic = BaseData.GetInst().GetMixData(followerResId);
        if (dic == null || dic["transid"] == null)
        {
            return 0;
        }
        else
        {
            return Convert.ToInt32(dic["transid"]);
        }
      
    }

    //判断是否已有该武将
    public bool IsHaveFoll(FollowerVo follower)
    {
        FollUnPack();
        int transId = GetTransId(follower.resId);
        if (follResInstDic.ContainsKey(follower.resId) || follResInstDic.ContainsKey(transId))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //可否合成出winguard（魂魄是否足够）
    public bool CanRecruit(FollowerVo soul)
    {
        if (soul.soulCount >= int.Parse(BaseData.GetInst().GetMixData(soul.resId)["summon"].ToString()))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //还需要多少个魂魄才能合成家将
    public int RecruitLeftOver(FollowerVo soul)
    {
        return int.Parse(BaseData.GetInst().GetMixData(soul.resId)["summon"].ToString()) - soul.soulCount;
    }

    //某个武将resid所对应魂魄的个数
    public int GetSoulCount(int resId)
    {
        return SoulMgr.GetIns().GetSoulCount(resId);
    }

    /// <summary>
    /// Looks up by the exact resId first, then by its transid. Returns null when neither is
    /// indexed.
    /// </summary>
    public FollowerVo GetFoll(int _resId)
    {
        FollUnPack();
        int transId = GetTransId(_resId);
        if (follResInstDic.ContainsKey(_resId))
        {
            return followerDic[follResInstDic[_resId]];
        }
        else if (follResInstDic.ContainsKey(transId))
        {
            return followerDic[follResInstDic[transId]];
        }
        else
        {
            return null;
        }
    }

    //制作传承
    public List<FollowerVo> GetFormulasList()
    {
        List<FollowerVo> fList = GetList(false);
        for (int i = fList.Count - 1; i >= 0; i--)
        {
            if (fList[i].lineUp == true)
            {
                fList.Remove(fList[i]);
            }
            else
            {
                break;
            }
        }
        return fList;
    }

    //获得传承卡牌的经验值
    public double GetTransferExp(FollowerVo follower, int type)
    {
        double transAllExp = 0;
        int transExp = 0;

        for (int i = 1; i <= follower.lv - 1; i++)
        {
            transAllExp += BaseData.GetInst().GetLevelUpData(i, follower.resId);
        }
        if (type == 71903)
        {
            transExp = (int)Math.Floor((transAllExp + follower.currExp) * 1.0);
        }
        else
        {
            transExp = transExp = (int)Math.Floor((transAllExp + follower.currExp) * 0.80);
        }
        return transExp;
    }
    //获得卡牌传承等级
    public int GetTransferLv(FollowerVo follower, int transAllExp)
    {
        int Exp = 0;
        double OLDAllExp = 0;
        long Exps = 0;

        for (int i = 1; i <= follower.lv - 1; i++)
        {
            Exp += BaseData.GetInst().GetLevelUpData(i, follower.resId);
        }
        OLDAllExp = Exp + follower.currExp;

        long fexps = (long)(transAllExp + OLDAllExp);

        for (int i = 1; i < 150; i++)
        {
            Exps += BaseData.GetInst().GetLevelUpData(i, follower.resId);
            if (Exps > fexps)
            {
                if (i > 100)
                {
                    return 100;
                }
                else
                {
                    return i;
                }

            }
        }
        return 0;
    }
    /// <summary>
    /// Computes rating factor × (lv-1) + breakthrough factor × flyUp, plus 1300 for quality 5.
    /// Example: quality 4, lv 10 and flyUp 2 give 7×9 + 130×2 = 323.
    /// </summary>
    public int GetPotentialCaps(FollowerVo foll)
    {
        int quality = int.Parse(BaseData.GetInst().GetPropData(foll.resId)["quality"].ToString());
        //(当前等级-1）品阶系数+（当前阶级）*进化系数+5等加成
        int lvUpPertential = GetRatingFactor(quality) * (foll.lv - 1) + BreakthroughFactor(quality) * foll.flyUp;
        if (quality == 5)
        {
            lvUpPertential = lvUpPertential + 1300;
        }

        return lvUpPertential;
    }

    /// <summary>
    /// Any quality outside 1 to 5 gives 0, which removes the level term from GetPotentialCaps.
    /// </summary>
    int GetRatingFactor(int quality)
    {
        switch (quality)
        {
            case 1: return 1;
            case 2: return 2;
            case 3: return 4;
            case 4: return 7;
            case 5: return 10;
        }
        return 0;
    }

    /// <summary>
    /// Same values as GetBreakthroughValue. Any quality outside 1 to 5 gives 0.
    /// </summary>
    int BreakthroughFactor(int quality)
    {
        switch (quality)
        {
            case 1: return 60;
            case 2: return 80;
            case 3: return 100;
            case 4: return 130;
            case 5: return 150;
        }
        return 0;
    }
    //获得突破用的魂魄ID
    public int getBreakOutSoulId(int followerResId)
    {
        IDictionary dic = BaseData.GetInst().GetMixData(followerResId);
        if (dic == null || dic["flyupSynthesis"] == null)
        {
            return 0;
        }
        else
        {
            int soulid = int.Parse(dic["flyupSynthesis"].ToString());
            return soulid;
        }
    }
    //可否突破
    public FollowerState CanBreak(FollowerVo follower)
    {
        int breakSoulId = getBreakOutSoulId(follower.resId);
        if (follower.flyUp == 10)
        {
            return FollowerState.MaxLever;
        }
        if (SoulMgr.GetIns().GetSoulCount(breakSoulId) < BreakNeedSoul(follower))
        {
            return FollowerState.SoulLack;
        }

        return FollowerState.CanBreakOut;
    }

    //突破需要的魂魄数
    public int BreakNeedSoul(FollowerVo follower)
    {
        if (follower.flyUp >= 10)
        {
            return 0;
        }
        return int.Parse(BaseData.GetInst().GetMixData(follower.resId)[("flyup" + (follower.flyUp + 1))].ToString());
    }

    //还需要几个魂魄才能突破
    public int BreakLeftOver(FollowerVo follower)
    {
        int need = BreakNeedSoul(follower);
        int owned = GetSoulCount(getBreakOutSoulId(follower.resId));
        return need - owned;
    }

    //突破需要的突破丹数目
    public int BreakNeddBreakOutDan(FollowerVo follower)
    {
        if (follower.flyUp >= 10)
        {
            return 0;
        }
        else if (follower.flyUp == 9)
        {
            return int.Parse(BaseData.GetInst().GetMixData(follower.resId)[("flyup20")].ToString());
        }
        return int.Parse(BaseData.GetInst().GetMixData(follower.resId)[("flyup1" + (follower.flyUp + 1))].ToString());
    }

    //攻击资质
    public int GetAttColor(int resId)
    {
        float atts = float.Parse(BaseData.GetInst().GetMixData(resId)["forceGrowth"].ToString());
        if (atts >= 15 && atts <= 29)
        {
            return 1;
        }
        else if (atts >= 29.1f && atts <= 42)
        {
            return 2;
        }
        else if (atts >= 42.1f && atts <= 67)
        {
            return 3;
        }
        else if (atts >= 67.1f && atts <= 105)
        {
            return 4;
        }
        else if (atts >= 105.1f && atts <= 165)
        {
            return 5;
        }
        else
        {
            return 0;
        }
    }
    //防御资质
    public int GetDefColor(int resId)
    {
        float def = float.Parse(BaseData.GetInst().GetMixData(resId)["defGrowth"].ToString());
        if (def >= 5 && def <= 9)
        {
            return 1;
        }
        else if (def >= 9.1f && def <= 15)
        {
            return 2;
        }
        else if (def >= 15.1f && def <= 24)
        {
            return 3;
        }
        else if (def >= 24.1f && def <= 37)
        {
            return 4;
        }
        else if (def >= 37.1f && def <= 57)
        {
            return 5;
        }
        else
        {
            return 0;
        }
    }
    //血量资质
    public int GetHPColor(int resId)
    {
        float def = float.Parse(BaseData.GetInst().GetMixData(resId)["hpGrowth"].ToString());
        if (def >= 29 && def <= 53)
        {
            return 1;
        }
        else if (def >= 53.1f && def <= 79)
        {
            return 2;
        }
        else if (def >= 79.1f && def <= 125)
        {
            return 3;
        }
        else if (def >= 125.1f && def <= 197)
        {
            return 4;
        }
        else if (def >= 197.1f && def <= 309)
        {
            return 5;
        }
        else
        {
            return 0;
        }
    }
    //智力
    public int GetintGrowthColor(int resId)
    {
        float def = float.Parse(BaseData.GetInst().GetMixData(resId)["intGrowth"].ToString());
        if (def >= 2f && def <= 6)
        {
            return 1;
        }
        else if (def >= 6.1f && def <= 9)
        {
            return 2;
        }
        else if (def >= 9.1f && def <= 14)
        {
            return 3;
        }
        else if (def >= 14.1f && def <= 21)
        {
            return 4;
        }
        else if (def >= 21.1f && def <= 38)
        {
            return 5;
        }
        else
        {
            return 0;
        }
    }
    //锤骨需要元宝
    public int GetTrainIngotNum(FollowerVo foll, bool type)
    {
        int quality = int.Parse(BaseData.GetInst().GetPropData(foll.resId)["quality"].ToString());

        if (type)
        {
            return (int)Math.Ceiling(10 * GetqualityCoefficient(quality));
        }
        else
        {
            return (int)Math.Ceiling(30 * GetqualityCoefficient(quality));
        }

    }
    //飞升/轮回需要元宝
    public int GetTrainImmortalityNum(FollowerVo foll)
    {
        int quality2 = int.Parse(BaseData.GetInst().GetPropData(foll.resId)["quality"].ToString());
        //等级*品质系数/5+5
        return (int)Math.Ceiling((foll.lv * GetqualityCoefficient(quality2) / 5) + 5);
    }
    //卡牌品质系数
    public double GetqualityCoefficient(int quality)
    {
        switch (quality)
        {
            case 1:
                return 1.0;
            case 2:
                return 1.0;
            case 3:
                return 1.0;
            case 4:
                return 1.0;
            case 5:
                return 1.0;
            default:
                return 0.0;
        }
    }
    //获得命运
    public void GetFate(List<int> fate, FollowerVo follower)
    {
        fate = new List<int>();
        follower.Fate = fate;
    }
    //骨龄上限值
    public int GetBreakthroughValue(FollowerVo follower)
    {
        int quality = int.Parse(BaseData.GetInst().GetMixData(follower.resId)["CEDuality"].ToString());
        switch (quality)
        {
            case 1:
                return 60;
            case 2:
                return 80;
            case 3:
                return 100;
            case 4:
                return 130;
            case 5:
                return 150;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Sorts the passed list in place and reverses it. The returned list is the same object.
    /// </summary>
    public List<FollowerVo> DownList(List<FollowerVo> listFoll)
    {
        listFoll.Sort(new FollowerVo());

        listFoll.Reverse();
        return listFoll;
    }

    public List<FollowerVo> UpList(List<FollowerVo> listFoll)
    {
        listFoll.Sort(new FollowerVo());
        return listFoll;
    }

    /// <summary>
    /// A null list returns null; otherwise the list is sorted in place by CompareByCollection.
    /// </summary>
    public List<FollowerVo> UpListCollection(List<FollowerVo> listFoll)
    {
        if (listFoll == null)
            return null;
        listFoll.Sort(new FollowerVo().CompareByCollection);
        return listFoll;
    }
    public List<FollowerVo> UpListFlyUp(List<FollowerVo> listFoll)
    {
        if (listFoll == null)
            return null;
        listFoll.Sort(new FollowerVo().CompareByflyUp);
        return listFoll;
    }
    /// <summary>
    /// Sorted by CompareByflyUp, then reversed in place.
    /// </summary>
    public List<FollowerVo> DownListFlyUp(List<FollowerVo> listFoll)
    {
        if (listFoll == null)
            return null;
        listFoll.Sort(new FollowerVo().CompareByflyUp);
        listFoll.Reverse();
        return listFoll;
    }

}
