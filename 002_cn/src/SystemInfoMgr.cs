/*
 * Singleton holding a list of system messages. ClearList only empties the list, while Clear also
 * resets Loaded through base.Clear before passing the list to Utility.ClearList.
 */
using System.Collections.Generic;

public class SystemInfoMgr : Manager<SystemInfoMgr> {

    public List<SystemMessageVo> listSystemInfoAward = new List<SystemMessageVo>();
    public SystemInfoMgr()
    {
    }

    public void ClearList()
    {
       listSystemInfoAward.Clear();
    }

    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(listSystemInfoAward);
    }

    /// <summary>
    /// 得到列表
    /// </summary>
    /// <returns></returns>
    public List<SystemMessageVo> GetList()
    {
        return listSystemInfoAward;
    }

    public void Addlist(SystemMessageVo SendMessage)
    {
        listSystemInfoAward.Add(SendMessage);
    }
}
