/*
 * Holds atlas entries plus lists of equipment and skill ids. The getters return the live lists
 * rather than copies, and Clear empties all three.
 */
using System.Collections.Generic;

public class MapMgr : Manager<MapMgr>
{
    List<int> equiplist = new List<int>();
    List<int> skillArray = new List<int>();
    private List<AtlasVo> list = new List<AtlasVo>();
    public MapMgr()
    {

    }
    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(equiplist);
        Utility.ClearList(skillArray);
        Utility.ClearList(list);
    }
    public void AddAtlas(AtlasVo Atlas)
    {
        list.Add(Atlas);
    }
    public List<AtlasVo> GetList()
    {
        return list;
    }
    public List<int> GetequipList()
    {
        return equiplist;
    }
    public List<int> GetskillList()
    {
        return skillArray;
    }
}
