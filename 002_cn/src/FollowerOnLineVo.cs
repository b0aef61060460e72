/*
 * Lineup follower with fixed equip and skill slots. The parameterless and three-argument
 * constructors create 4 equip and 3 skill slots filled with 0, while the five-argument constructor
 * keeps the caller's lists as they are. Update methods write only inside the current slot range,
 * and Get methods return 0 for a null list or an out-of-range slot, the same value an unfilled
 * slot holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowerOnLineVo{

    private int insID;
    private int resID;
    private int pos;

    private readonly int MAXSKILLNUM = 3;
    private readonly int MAXEQUIPNUM = 4;

    private System.Collections.Generic.List<int> lstSkill = new List<int>();
    
    private System.Collections.Generic.List<int> lstEquip = new List<int>();

    public FollowerOnLineVo()
    {
        InitData();
    }

    public FollowerOnLineVo(int _insID, int _resID, int _pos)
    {
        insID = _insID;
        resID = _resID;
        pos = _pos;
        InitData();
    }

    public FollowerOnLineVo(int _insID,int _resID,int _pos,System.Collections.Generic.List<int> _lstSkill,System.Collections.Generic.List<int> _lstEquip)
    {
        insID = _insID;
        resID = _resID;
        pos = _pos;
        // The lists are stored as given, not padded, so their lengths set the valid slot ranges.
        lstSkill = _lstSkill;
        lstEquip = _lstEquip;
    }

    private void InitData()
    {
        InitEquipList();
        InitSkillList();
    }

    private void InitEquipList()
    {
        if (lstEquip==null)
        {
            lstEquip = new List<int>();
        }

        // Appends MAXEQUIPNUM zeros to whatever the list already holds, so it is called only on a
        // new or null list.
        for (int i = 0;i<MAXEQUIPNUM;i++)
        {
            lstEquip.Add(0);
        }
    }

    private void InitSkillList()
    {
        if (lstSkill==null)
        {
            lstSkill = new List<int>();
        }
        for (int i = 0;i<MAXSKILLNUM;i++)
        {
            lstSkill.Add(0);
        }
    }

    #region 属性赋值获取
    public int InsID 
    {
        get { return insID; }
        set { insID = value; }
    }

    public int ResID
    {
        get { return resID; }
        set { resID = value; }
    }
    /// <summary>
    /// 斗鱼阵型索引
    /// </summary>
    public int Position 
    {
        get { return pos; }
        set { pos = value; }
    }
    /// <summary>
    /// 英灵备战技能 
    /// </summary>
    public System.Collections.Generic.List<int> SkillList 
    {
        get { return lstSkill; }
        set { lstSkill = value; }
    }
    /// <summary>
    /// 英灵装备化石
    /// </summary>
    public System.Collections.Generic.List<int> EquipList 
    {
        get { return lstEquip; }
        set { lstEquip = value; }
    }

    #endregion

    /// <summary>
    /// A null list is first rebuilt with 4 zeros; a _pos outside the list, e.g. 4 on that rebuilt
    /// list, is ignored.
    /// </summary>
    public void UpdateEquip(int _insID,int _pos)
    {
        if (lstEquip==null)
        {
            InitEquipList();
        }
        if (_pos<0 || _pos>=lstEquip.Count)
        {
           return;
        }
        lstEquip[_pos] = _insID;
    }

    /// <summary>
    /// Same rule with 3 skill slots, so the valid positions after a rebuild are 0 to 2.
    /// </summary>
    public void UpdateSkill(int _insID, int _pos)
    {
        if (lstSkill==null)
        {
            InitSkillList();
        }
        if (_pos<0 || _pos>=lstSkill.Count)
        {
            return;
        }
        lstSkill[_pos] = _insID;
    }

    public int GetEquip(int _pos)
    {
        if (lstEquip==null)
        {
            return 0;
        }
        if (_pos < 0 || _pos >= lstEquip.Count)
        {
            return 0;
        }

        return lstEquip[_pos];
    }

    public int GetSkill(int _pos)
    {
        if (lstSkill == null)
        {
            return 0;
        }
        if (_pos < 0 || _pos >= lstSkill.Count)
        {
            return 0;
        }
        return lstSkill[_pos];
    }

}
