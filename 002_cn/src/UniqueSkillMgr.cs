/*
 * Singleton over the player's unique skills. AddUniqueSkill fills the list, SetList replaces it,
 * and UpdateUniqueSkill changes entries in place. Level checks read PlayerInfo, and the point
 * methods turn a follower's mix and prop data into progress-bar values.
 */
using System.Collections.Generic;

public class UniqueSkillMgr : Manager<UniqueSkillMgr>
{
    public bool sureDis = false;
    int showNum;
    private List<UniqueSkillVo> listUniqueSkill = new List<UniqueSkillVo>();

    public UniqueSkillMgr()
    { 
    }

    public override void Clear()
    {
        base.Clear();
        this.ClearList();        
    } 

    public void ClearList()
    { 
        this.listUniqueSkill.Clear();    
    }

    /// <summary>
    /// Unlock levels are inclusive: CanBlood at 9, Candef at 15, Cangin at 30 and CanATT at 35.
    /// </summary>
    public bool CanBlood(){
      if (PlayerInfo.GetIns().lv>=9)
      {
	        return true;

	   }
      return false;
    }

    public bool CanATT()
    {
        if (PlayerInfo.GetIns().lv >= 35)
        {
            return true;

        }
        return false;
    }
    public bool Candef()
    {
        if (PlayerInfo.GetIns().lv >= 15)
        {
            return true;

        }
        return false;
    }
    public bool Cangin()
    {
        if (PlayerInfo.GetIns().lv >= 30)
        {
            return true;

        }
        return false;
    }
    /// <summary>
    /// 判断古宠是否可以升级
    /// </summary>
    /// <returns></returns>
    public int NeedUpdate(){
        // Returns 9 only when the list is empty and the player is level 9 or more; every other
        // case, including the 10001 to 10100 branch, returns 0.
        if (listUniqueSkill.Count==0)
        {
            if (PlayerInfo.GetIns().lv >= 9)
            {
                return 9;

            }
        }
        else if (listUniqueSkill[0].resId>= 10001 && listUniqueSkill[0].resId<=10100)
        {
            if (PlayerInfo.GetIns().lv >= 15)
            {
            }
        }
        return 0;
    }


    public void AddUniqueSkill(UniqueSkillVo skill)
    {
        this.listUniqueSkill.Add(skill);        
    }

    public void UpdateUniqueSkill(UniqueSkillVo skill)
    {
        for (int i = 0; i < this.listUniqueSkill.Count; i++)
        {
            // Every entry with the old resId is updated, not just the first. A non-zero exchangeid
            // becomes the new resId, and currExp is copied either way.
            if (this.listUniqueSkill[i].resId == skill.resId)
            {
                if (skill.exchangeid != 0) {
                    this.listUniqueSkill[i].resId = skill.exchangeid;
                }
                this.listUniqueSkill[i].currExp = skill.currExp;
            }
        }
    }

    public UniqueSkillVo GetUniqueSkill(int resId)
    {
        for (int i = 0; i < this.listUniqueSkill.Count; i++)
        {
            if (this.listUniqueSkill[i].resId == resId)
            {
                return this.listUniqueSkill[i];
            }
        }
        return null;
    }

    public void SetList(List<UniqueSkillVo> skills)
    {
        // Keeps the caller's list object, so later adds and clears here act on that same list.
        this.listUniqueSkill = skills;
    }

    public List<UniqueSkillVo> GetList()
    {
        return this.listUniqueSkill;
    }

    private int GetPointFromFollower(FollowerVo follower)
    {
        int cost = int.Parse(BaseData.GetInst().GetMixData(follower.resId)["summon"].ToString());
        int duality = int.Parse(BaseData.GetInst().GetMixData(follower.resId)["CEDuality"].ToString());

        // For example, summon 4 and CEDuality 3 give 12.
        return duality * cost;
    }

    #region 古宠升级

    public int GetPiontSoul(FollowerVo follower)
    {
        int quality = int.Parse(BaseData.GetInst().GetPropData(follower.resId)["quality"].ToString());

        // Quality 1 to 5 maps to soul points 1, 2, 3, 5 and 180; any other value gives 0.
        switch (quality)
        {
            case 1://白
                return 1;
            case 2:
                return 2;//绿
            case 3:
                return 3;//蓝
            case 4:
                return 5;//紫
            case 5:
                return 180;
            default:
                return 0;
        }
    }

    public int GetPiontFoll(FollowerVo foll)
    {
        int cost = int.Parse(BaseData.GetInst().GetMixData(foll.resId)["summon"].ToString());

        // Multiplies summon by the soul points; for example, summon 4 at quality 4 gives 20.
        return cost * GetPiontSoul(foll);

    }

    /// <summary>
    ///  判定宠物进度条数值
    /// </summary>
    /// <param name="foll"></param>
    /// <param name="currentExp"></param>
    /// <returns></returns>
    public int ShowProgressFoll(FollowerVo foll, int currentExp)
    {
        // Adds the current exp to the follower's points and also stores the sum in showNum: 20
        // points and 35 exp give 55.
        this.showNum = GetPiontFoll(foll) + currentExp;

        return showNum;
    }

    /// <summary>
    /// 判定神魂进度条数值
    /// </summary>
    /// <param name="soul"></param>
    /// <param name="currentExp"></param>
    /// <returns></returns>
    public int ShowProgressSoul( FollowerVo soul, int currentExp)
    {
        this.showNum = GetPiontSoul(soul) + currentExp;
        return showNum;
    }

    #endregion
}
