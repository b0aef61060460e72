using System.Collections.Generic;

/// <summary>
/// Holds a gold value and a list of award flags, where any 0 entry means an award is still
/// unclaimed.
/// </summary>
public class GradeMgr : Manager<GradeMgr>
{
    public int gold;
   
        public List<int> award = new List<int>();     

    public GradeMgr()
    {
    }

    public void ClearAward()
    {
        if (award != null) award.Clear();
    }

    public override void Clear()
    {
        base.Clear();             
        Utility.ClearList(award);
    }
    /// <summary>
    /// False for a null list or any 0 entry; an empty list counts as all claimed.
    /// </summary>
    public bool IsAllGet()
    {
        if (award == null) return false;
        for (int i = 0; i < award.Count; i++)
        {
            if (award[i] == 0) return false;
        }
        return true;
    }
}
