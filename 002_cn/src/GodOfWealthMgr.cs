/*
 * Keeps a list of GodOfWealthVo entries that AddGodOfWealth appends to and Clear empties; the
 * update method makes no change to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GodOfWealthMgr : Manager<GodOfWealthMgr>
{
    List<GodOfWealthVo> GodOfWealthlist = new List<GodOfWealthVo>();

    public GodOfWealthMgr()
    {
    }

    public override void Clear()
    {
        base.Clear();

        Utility.ClearList(GodOfWealthlist);
    }

    public void AddGodOfWealth(GodOfWealthVo GodOfWealth)
    {
        GodOfWealthlist.Add(GodOfWealth);
    }

    public void UpdateGodOfWealth(GodOfWealthVo GodOfWealth)
    {
        for (int i = 0; i < GodOfWealthlist.Count; i++)
        {
        }
    }
}
