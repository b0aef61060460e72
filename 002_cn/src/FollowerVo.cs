/*
 * Follower record with stats, training values and several comparers. DicToClass builds one from a
 * dictionary, Copy overwrites every field from another instance, and the three comparers read
 * collection from BaseData mix data. With a comparer, a positive result places x after y.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//英灵具体属性,升级进化项不改
public class FollowerVo : IComparer<FollowerVo>
{
    public int instId = 0;      //实例ID
    public int resId = 0;       //静态ID
    public int lv = 0;          //等级
    public int price = 0;       //价格
    public int currExp = 0;     //当前经验值
    public int needExp = 0;     //进化所需经验值
    public int flyUp = 0;       //进化等级
    public int potential = 0;     //潜能
    public int giftSkill = 0;   //天赋技能
    public int attValue = 0;    //攻击力
    public int dexValue = 0;    //敏捷
    public int hpValue = 0;     //生命
    public int defValue = 0;    //防御
    public bool lineUp = false; //是否属于玩家阵容
    public int soulCount = 0;   //魂的数量 
    public int exp = 0;         //飞升所需总经验值
    public int ConsumePotential = 0;//消耗的潜能数量
    public int trainHp = 0;       //录入的训练体力数值
    public int trainDefense = 0;  //录入的训练防御数值
    public int trainAttack = 0;   //录入的训练攻击数值
    public int trainIntellect = 0; //录入的训练智力数值
    public int flag = 0;         
    public int selfSkillResid = 0;
    public int selfSkillWorth = 0;    //技能购买价
    public int type = 0;
    public int count = 0;
    /// <summary>
    /// Filled by DicToClass from the fate list; after Copy, both followers share one list rather
    /// than holding copies.
    /// </summary>
    public List<int> Fate = new List<int>();
    public int hitValue = 0;
    public int hit=0;
    public int avoid=0;
    public int riot=0;
    public int ingore=0;

    /// <summary>
    /// A null source leaves every field unchanged.
    /// </summary>
    public void Copy(FollowerVo fv)
    {
        if (fv == null)
        {
            return;
        }

        instId = fv.instId;
        resId = fv.resId;
        lv = fv.lv;
        price = fv.price;
        currExp = fv.currExp;
        needExp = fv.needExp;
        flyUp = fv.flyUp;
        potential = fv.potential;
        giftSkill = fv.giftSkill;
        attValue = fv.attValue;
        dexValue = fv.dexValue;
        hpValue = fv.hpValue;
        defValue = fv.defValue;
        lineUp = fv.lineUp;
        soulCount = fv.soulCount;
        exp = fv.exp;
        ConsumePotential = fv.ConsumePotential;
        trainHp = fv.trainHp;
        trainDefense = fv.trainDefense;
        trainAttack = fv.trainAttack;
        trainIntellect = fv.trainIntellect;
        flag = fv.flag;
        selfSkillResid = fv.selfSkillResid;
        selfSkillWorth = fv.selfSkillWorth;
        type = fv.type;
        count = fv.count;
        // Assigns the reference, so later changes to Fate through either object show in both.
        Fate = fv.Fate;
        hitValue = fv.hitValue;
        hit =fv.hit;
        avoid = fv.avoid;
        riot = fv.riot;
        ingore = fv.ingore;
    }

    /// <summary>
    /// Lineup members sort after non-members; within the same lineup state, higher collection comes
    /// first. If either resId has no mix data, the pair compares equal before any collection is
    /// read.
    /// </summary>
    public int Compare(FollowerVo x, FollowerVo y)
    {
        // e.g. x in the lineup and y not gives 1, so x is placed later.
        if (x.lineUp && !y.lineUp)
        {
            return 1;
        }
        else if (!x.lineUp && y.lineUp)
        {
            return -1;
        }
        // Both lookups use BaseData.GetInst().GetMixData by resId; prop data is not consulted
        // here.
        System.Collections.IDictionary xDict = BaseData.GetInst().GetMixData(x.resId);
        System.Collections.IDictionary yDict = BaseData.GetInst().GetMixData(y.resId);
        if (xDict == null)
        {
            return 0;
        }
        if (yDict == null)
        {
            return 0;
        }
        // e.g. collections 5 and 8 return 1, so the entry with 8 comes first.
        if (int.Parse(BaseData.GetInst().GetMixData(x.resId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetMixData(y.resId)["collection"].ToString()))
        {
            return 1;
        }
        else if (int.Parse(BaseData.GetInst().GetMixData(x.resId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetMixData(y.resId)["collection"].ToString()))
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Orders by collection alone, higher first, without the lineUp key or the null check that
    /// Compare has.
    /// </summary>
    public int CompareByCollection(FollowerVo x, FollowerVo y)
    {

        if (int.Parse(BaseData.GetInst().GetMixData(x.resId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetMixData(y.resId)["collection"].ToString()))
        {
            return 1;
        }
        else if (int.Parse(BaseData.GetInst().GetMixData(x.resId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetMixData(y.resId)["collection"].ToString()))
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 强化进化等级优先
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int CompareByflyUp(FollowerVo x, FollowerVo y)
    {
        // Higher flyUp comes first; on a tie, lineup members go after others, then higher
        // collection comes first.
        if (x.flyUp < y.flyUp)
        {
            return 1;
        }
        else if (x.flyUp > y.flyUp)
        {
            return -1;
        }
        else
        {
            if(x.lineUp && !y.lineUp)
            {
                return 1;
            }
            else if(!x.lineUp && y.lineUp)
            {
                return -1;
            }
            // Example: flyUp 2 against 2, both out of the lineup, collections 3 and 6 give 1,
            // placing the x entry after.
            if (int.Parse(BaseData.GetInst().GetMixData(x.resId)["collection"].ToString()) < int.Parse(BaseData.GetInst().GetMixData(y.resId)["collection"].ToString()))
            {
                return 1;
            }
            else if (int.Parse(BaseData.GetInst().GetMixData(x.resId)["collection"].ToString()) > int.Parse(BaseData.GetInst().GetMixData(y.resId)["collection"].ToString()))
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Returns null when instid is missing; every other key is optional, and a missing one leaves
    /// its field at the default of 0 or false. Some keys differ from the field names: curexp fills
    /// currExp, agi fills dexValue and worth fills price.
    /// </summary>
    public static FollowerVo DicToClass(System.Collections.IDictionary dic)
    {
        FollowerVo fl = new FollowerVo();
        if (!dic.Contains("instid"))
        {
            return null;
        }
        fl.instId = int.Parse(dic["instid"].ToString());
        if (dic.Contains("resid"))
        {
            fl.resId = int.Parse(dic["resid"].ToString());
        }
        if (dic.Contains("lv"))
        {
            fl.lv = int.Parse(dic["lv"].ToString());
        }
        if (dic.Contains("curexp"))
        {
            fl.currExp = int.Parse(dic["curexp"].ToString());
        }
        if (dic.Contains("hp"))
        {
            fl.hpValue = int.Parse(dic["hp"].ToString());
        }
        if (dic.Contains("att"))
        {
            fl.attValue = int.Parse(dic["att"].ToString());
        }
        if (dic.Contains("def"))
        {
            fl.defValue = int.Parse(dic["def"].ToString());
        }
        if (dic.Contains("agi"))
        {
            fl.dexValue = int.Parse(dic["agi"].ToString());
        }
        if (dic.Contains("worth"))
        {
            fl.price = int.Parse(dic["worth"].ToString());
        }
        if (dic.Contains("potential"))
        {
            fl.potential = int.Parse(dic["potential"].ToString());
        }
        if (dic.Contains("flyUp"))
        {
            fl.flyUp = int.Parse(dic["flyUp"].ToString());
        }
        // lineup goes through bool.Parse, so its text must read True or False in any letter case.
        if (dic.Contains("lineup"))
        {
            fl.lineUp = bool.Parse(dic["lineup"].ToString());
        }
        if (dic.Contains("trainHp"))
        {
            fl.trainHp = int.Parse(dic["trainHp"].ToString());
        }
        if (dic.Contains("trainDefense"))
        {
            fl.trainDefense = int.Parse(dic["trainDefense"].ToString());
        }
        if (dic.Contains("trainAttack"))
        {
            fl.trainAttack = int.Parse(dic["trainAttack"].ToString());
        }
        if (dic.Contains("trainIntellect"))
        {
            fl.trainIntellect = int.Parse(dic["trainIntellect"].ToString());
        }
        if (dic.Contains("selfSkillResid"))
        {
            fl.selfSkillResid = int.Parse(dic["selfSkillResid"].ToString());
        }
        if (dic.Contains("selfSkillWorth"))
        {
            fl.selfSkillWorth = int.Parse(dic["selfSkillWorth"].ToString());
        }
        if (dic.Contains("hitValue"))
        {
            fl.hitValue = int.Parse(dic["hitValue"].ToString());
        }
        if (dic.Contains("hit"))
        {
            fl.hit = int.Parse(dic["hit"].ToString());
        }
        if (dic.Contains("avoid"))
        {
            fl.avoid = int.Parse(dic["avoid"].ToString());
        }
        if (dic.Contains("riot"))
        {
            fl.riot = int.Parse(dic["riot"].ToString());
        }
        if (dic.Contains("ingore"))
        {
            fl.ingore = int.Parse(dic["ingore"].ToString());
        }
        // fate must hold an IList; the text of each element is parsed as an int and appended to
        // the Fate list the new object starts with.
        if (dic.Contains("fate"))
        {
            System.Collections.IList pairList = (System.Collections.IList)dic["fate"];
            if (pairList.Count != 0)
            {
                for (int j = 0; j < pairList.Count; j++)
                {
                    fl.Fate.Add(int.Parse(pairList[j].ToString()));
                }
            }
        }

        // needExp, giftSkill, soulCount, exp, ConsumePotential, flag, type and count are never
        // read from the dictionary and stay 0.
        return fl;
    }
}
