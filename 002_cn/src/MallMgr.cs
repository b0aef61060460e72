/*
 * Stores mall packages, soul followers and followers in insertion order, together with shop
 * counters that callers set directly. Clear empties all three lists and puts freeCount back to its
 * starting values of 5, 1 and 1.
 */
using System.Collections.Generic;

public class MallMgr : Manager<MallMgr>
{
    private List<PackageVo> Malllist = new List<PackageVo>();
    private List<FollowerVo> soullList = new List<FollowerVo>();
    private List <FollowerVo>  followerList = new List<FollowerVo>();
    public int type;
    public int showFlag;
    public long[] timeTemp = new long[3];
    public int[] freeCount = new int[] { 5, 1, 1 };
    public int[] isFirstTime = new int[3];
    public int soulid;
    public int count;
    public int followerInsid;
    /// <summary>
    /// 侍魂是根据插入的顺序来读取的，为了保证数据的准确性再，读取之前先清空再插入，这样才能保证数据的正确性
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        // A new array replaces freeCount, so any array handed out earlier keeps its old counts.
        freeCount = new int[] { 5, 1, 1 };
        Utility.ClearList(Malllist);
        Utility.ClearList(soullList);
        Utility.ClearList(followerList);
    }
    public void AddMall(PackageVo Package)
    {
        Malllist.Add(Package);
    }
    public void Addsoul(FollowerVo Follower)
    {
        
        soullList.Add(Follower);
        
    }
	public int remainPurpleCount;
    public void AddFollower(FollowerVo Follower)
    {

        followerList.Add(Follower);

    }
    /// <summary>
    /// Removes only the first package with a matching resId. It returns the same list instance,
    /// which the caller reads after the removal.
    /// </summary>
    public List<PackageVo> DeleMall(int resId)
    {        
        for (int i = 0; i < Malllist.Count; i++)
        {
            if (Malllist[i].resId == resId)
            {
                if (Malllist[i] != null)
                    Malllist.Remove(Malllist[i]);
                break;
            }
        }
        return Malllist;
    }
    public List<PackageVo> GetMalllist()
    {
        return Malllist;
    }
    public List<FollowerVo> GetsoullList()
    {
        return soullList;
    }
    public List <FollowerVo> GetFollowerList()
    {
        return followerList;
    }
}
