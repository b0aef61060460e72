/*
 * Singleton list of VIP award IDs. Clear also resets Loaded through base.Clear and passes the list
 * to Utility.ClearList.
 */
using System.Collections.Generic;
public class VipPriviligeMgr : Manager<VipPriviligeMgr>
{
    public List<int> listIsGotVipAward = new List<int>();

    public VipPriviligeMgr()
    { 
    }

    public void ClearList()
    {    
        listIsGotVipAward.Clear();
    }

    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(listIsGotVipAward);
    }
}
