/*
 * Model of one hole in a nest: who holds it, its timer, follower heads and a lazily built reward
 * list. Rewards come from the first mix data row matching the current dragon level and this hole's
 * quality and type, and stay cached in lstReward until ClearRewarList empties it. DragonNestVo
 * stamps Quality onto each hole it stores; if Quality changes after rewards are built, the cached
 * list stays as it was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DragonHoleVo {
    private int resID = 0;
    private int type;
    private bool isSelf;
    /// <summary>
    /// The timer defaults to 8 hours; the full constructor and SetTimeStamp replace it.
    /// </summary>
    private System.TimeSpan timeCutDown = new System.TimeSpan(8, 0, 0);
    private int remainTime;
    private int pos;

    private bool isLoad = false;

    private System.Collections.Generic.List<RewardVO> lstReward = new List<RewardVO>();
    private System.Collections.Generic.List<int> lstFollHead = new List<int>();

    /// <summary>
    /// Defaults to 1 until the owning nest overwrites it.
    /// </summary>
    private int quality=1;

    private string occupant=string.Empty;


    public DragonHoleVo()
    {

    }
    public DragonHoleVo(int _resID,int _type,long _timeStamp,int _isSelf,int _pos,string _name)
    {
        resID = _resID;
        type = _type;
        isSelf = _isSelf == 1 ? true : false;
        // _timeStamp is in milliseconds and is cut to whole seconds, e.g. 90500 becomes 90
        // seconds.
        timeCutDown = new System.TimeSpan(0, 0, (int)(_timeStamp / 1000));
        pos = _pos;
        occupant = _name;
    }


    public int ResID
    {
        set {
            resID = value;
        }
        get {
            if (resID==0 && !isSelf)
            {
              return 0;
            }
            return resID;
        }
    }

    public bool IsLoad
    {
        get
        {
            return isLoad;
        }
        set
        {
            isLoad = value;
        }
    }

    public int Type
    {
        get { return type; }
        set
        {
            type = value;
        }
    }

    public int RemainTime 
    {
        get { return remainTime; }
        set { remainTime = value; }
    }

    public bool IsSelf
    {
        get
        {
            return isSelf;
        }
        set
        {
            isSelf = value;
        }
    }

    public string Occupant 
    {
        get { return occupant; }
        set { occupant = value; }
    }

    public int Position
    {
        get { return pos; }
        set { pos = value; }
    }

    public int Quality 
    {
        set { quality = value; }
        get { return quality; }
    }

    public System.TimeSpan TimeCutDown 
    {
        set { timeCutDown = value; }
        get { return timeCutDown; }
    }

    public System.Collections.Generic.List<RewardVO> RewardList()
    {
        InitRewardList();
        return lstReward;
    }

    private void InitRewardList()
    {
        // A non-empty list means the rows were already scanned; an empty one triggers a rescan on
        // every call, so a hole with no matching row repeats the lookup.
        if (lstReward != null && lstReward.Count > 0)
        {
            return;
        }
        // Scans the 24 mix ids 400500 to 400523 and uses the first whose lv, quality and type all
        // match.
        for (int i = 400500;i<=400523;i++)
        {
            System.Collections.IDictionary dict = BaseData.GetInst().GetMixData(i);
            
            if (dict==null)
            {
                continue;
            }

            int lv = int.Parse(dict["lv"].ToString());
            if (lv != DragonVeinMgr.GetIns().GetDragonLv())
            {
                continue;
            }

            int qu = int.Parse(dict["quality"].ToString());
            if (qu !=quality)
            {
               continue;
            }
            int tp = int.Parse(dict["type"].ToString());
            if (tp!=type)
            {
                continue;
            }

            // Each row has six item/number pairs; a pair with a zero id or a zero count is
            // skipped.
            for (int j = 1;j<=6;j++)
            {
                int rwdID = int.Parse(dict["obtainItem"+j].ToString());
                int rwdCount = int.Parse(dict["number"+j].ToString());
                if (rwdID ==0 || rwdCount==0)
                {
                   continue;
                }
                AddReward(rwdID, rwdCount);
            }

            break;
        }
    }

    public System.Collections.Generic.List<int> FollHeadList
    {
        set
        {
            lstFollHead = value;
        }
        get
        {
            return lstFollHead;
        }
    }

    /// <summary>
    /// Same millisecond-to-second conversion as the constructor.
    /// </summary>
    public void SetTimeStamp(long millionSec)
    {
        timeCutDown = new System.TimeSpan(0, 0, (int)(millionSec / 1000));
    }

    /// <summary>
    /// A hole counts as taken when it is the player's own or has a non-zero resID.
    /// </summary>
    public bool IsOccupy()
    {
        if (isSelf==true)
        {
            return true;        
        }

        if (resID!=0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recreates the list if a setter left it null before appending.
    /// </summary>
    public void AddFollowerHead(int _resID)
    {
        if (lstFollHead==null)
        {
            lstFollHead = new List<int>();
        }
        lstFollHead.Add(_resID);
    }

    public void AddReward(int _resID,int _count)
    {
        RewardVO rv = new RewardVO(_resID, _count);
        AddReward(rv);
    }

    public void AddReward(RewardVO rv)
    {
        if (lstReward==null)
        {
            lstReward = new List<RewardVO>();
        }
        lstReward.Add(rv);
    }


    public void ClearFollowerHeadList()
    {
        lstFollHead.Clear();
    }

    public void ClearRewarList()
    {
        lstReward.Clear();
    }

    /// <summary>
    /// Builds a colored header followed by count-and-name pairs joined with commas and closed with
    /// a full-width period, e.g. rewards (5, A) and (2, B) give 5A,2B。 after the header; rewards
    /// with no prop data are skipped.
    /// </summary>
    public string GetRewardToString()
    {
        InitRewardList();
        string str = GameTools.GetColorByQuality(3) + "矿脉奖励：";
        
        if (lstReward==null)
        {
            return str;
        }
        str += GameTools.GetColorByQuality(1);
        for (int i = 0; i < lstReward.Count;i++)
        {
            System.Collections.IDictionary dict = BaseData.GetInst().GetPropData(lstReward[i].id);
            if (dict ==null)
            {
                continue;
            }
            str += lstReward[i].num.ToString();
            str += dict["name"].ToString();
            if (i<lstReward.Count-1)
            {
                str += ",";
            }
            else
            {
                str += "。";            
            }
        }
        return str;
    }
}
