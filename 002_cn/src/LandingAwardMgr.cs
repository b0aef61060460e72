using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds sign-in and reward state as public fields, plus two lists of sign-in info and needed
/// counts. Each list is filled by its Add method and emptied only by its own Clear method.
/// </summary>
public class LandingAwardMgr : Manager<LandingAwardMgr>
{
    public long timeStamp;
    public int resid;
    public int count;
    public int consume;
    public int type;
    public IList infos;
    public long endTime;
    public int   openServerRewardType;
    public int DaySignRewardType;
       public int chargeType;
    private List<int> signInfoList=new List<int>();
    private List<int> needCountList=new List<int>();

    public LandingAwardMgr() { }

    public List<int> GetSignInfoList()
    {
        return signInfoList;
    }
    public void AddSignInfo(int _sign)
    {
        signInfoList.Add(_sign);
    }
    public void ClearSignInfoList()
    {
        signInfoList .Clear ();
    }
    public List<int> GetNeedCountList()
    {
        return needCountList;
    }
    /// <summary>
    /// Appends the value as given; duplicates are kept in order.
    /// </summary>
    public void AddNeedCount(int _goldNum)
    {
        needCountList.Add(_goldNum);
    }
    public void ClearNeedCountList()
    {
        needCountList .Clear ();
    }
}
