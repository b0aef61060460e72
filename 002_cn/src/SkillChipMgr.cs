/*
 * Caches skill-chip data on the client: a list of held chips, matched by skillresid, and a
 * separate list of other players' info for viewing. Chips are added, replaced or removed one at a
 * time by matching skillresid, or the whole list can be swapped through SetList. Material builds a
 * crafting recipe from the mix table, and GetNeedMaterials looks up the count held for a material.
 * The level gates and sort helpers serve the UI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 感悟技能Mgr
/// </summary>
public class SkillChipMgr : Manager<SkillChipMgr> {
    /// <summary>
    /// SetList replaces this list wholesale, after which Add, Update and Delete act on the list
    /// object the caller passed in.
    /// </summary>
    private List<SkillChipVo> listSkillChipMgr = new List<SkillChipVo>();
    //查看其他玩家
    private List<PlayerInfo> SkillChipPlayerslist = new List<PlayerInfo>();
    /// <summary>
    /// 清空缓存
    /// </summary>
    public void ClearList()
    {
        // Empties only the chip list; the viewed-players list is left as is, unlike Clear.
        listSkillChipMgr.Clear();
    }

    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(listSkillChipMgr);
        Utility.ClearList(SkillChipPlayerslist);
    }
    
    //查看其他玩家列表

    public void AddSkillChipPlayers(PlayerInfo Players)
    {
        SkillChipPlayerslist.Add(Players);
    }

    public List<PlayerInfo> GetSkillChipPlayerslist()
    {
        return SkillChipPlayerslist;
    }

    public List<PlayerInfo> DeleSkillChipPlayerslist()
    {
        // Clears and returns the same list object, so a caller keeping the reference sees it
        // empty.
        SkillChipPlayerslist.Clear();
        return SkillChipPlayerslist;
    }

    public void AddSkillChip(SkillChipVo skillChipVo)
    {
        listSkillChipMgr.Add(skillChipVo);
    }

    /// <summary>
    /// 更新技能
    /// </summary>
    /// <param name="skillChipVo"></param>
    public void UpdateSkill(SkillChipVo skillChipVo)
    {
        // Replaces the first entry whose skillresid matches; if none matches, nothing is added.
        for (int i = 0; i < listSkillChipMgr.Count; ++i)
        {
            if (listSkillChipMgr[i].skillresid == skillChipVo.skillresid)
            {
                listSkillChipMgr[i] = skillChipVo;
                break;
            }
        }
    }

    /// <summary>
    /// 删除技能
    /// </summary>
    /// <param name="skillChipVo"></param>
    public void DeleSkill(SkillChipVo skillChipVo)
    {
        // Stops after removing the first match, so a second entry with the same skillresid stays.
        for (int i = 0; i < listSkillChipMgr.Count; ++i)
        {
            if (listSkillChipMgr[i].skillresid == skillChipVo.skillresid)
            {
                listSkillChipMgr.Remove(listSkillChipMgr[i]);
                break;
            }
        }
    }

    /// <summary>
    /// 得到一个技能
    /// </summary>
    /// <param name="skillresid"></param>
    /// <returns></returns>
    public SkillChipVo GetOneSkillChip(int skillresid)
    {
        // Linear search returning the first match, or null when no chip carries that skillresid.
        for (int i = 0; i < listSkillChipMgr.Count; ++i)
        {
            if (listSkillChipMgr[i].skillresid == skillresid)
            {
                return listSkillChipMgr[i];
            }
        }
        return null;
    }


    public void SetList(List<SkillChipVo> skillChip)
    {
        listSkillChipMgr = skillChip;
    }

    public List<SkillChipVo> GetList()
    {
        return listSkillChipMgr;
    }
    //用于合成
    /// <summary>
    /// 合成所需物品
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    public List<SkillChipMaterialVo> Material( int resId)
    {
        // The mix-table row for resId carries six slots, dataId1..dataId6 with
        // quantityId1..quantityId6. Each slot whose dataId parses to 0 is skipped, and the rest
        // become one entry each, in slot order. Example: dataId1 = 40 and quantityId1 = 3, with
        // every other dataId 0, gives a one-entry list {resId 40, count 3}. A non-numeric cell
        // makes int.Parse throw.
        List<SkillChipMaterialVo> skillchipmaterialVolist = new List<SkillChipMaterialVo>();
        SkillChipMaterialVo skillChipMaterialVo = new SkillChipMaterialVo();
        //材料
        if (int.Parse(BaseData.GetInst().GetMixData( resId )["dataId1"].ToString()) != 0)
        {
            skillChipMaterialVo = new SkillChipMaterialVo();
            skillChipMaterialVo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId1"].ToString());
            skillChipMaterialVo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId1"].ToString());
            skillchipmaterialVolist.Add(skillChipMaterialVo);
        }
        // Slots are checked independently, so a zero slot between filled ones does not end the
        // scan.
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId2"].ToString()) != 0)
        {
            skillChipMaterialVo = new SkillChipMaterialVo();
            skillChipMaterialVo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId2"].ToString());
            skillChipMaterialVo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId2"].ToString());
            skillchipmaterialVolist.Add(skillChipMaterialVo);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId3"].ToString()) != 0)
        {
            skillChipMaterialVo = new SkillChipMaterialVo();
            skillChipMaterialVo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId3"].ToString());
            skillChipMaterialVo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId3"].ToString());
            skillchipmaterialVolist.Add(skillChipMaterialVo);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId4"].ToString()) != 0)
        {
            skillChipMaterialVo = new SkillChipMaterialVo();
            skillChipMaterialVo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId4"].ToString());
            skillChipMaterialVo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId4"].ToString());
            skillchipmaterialVolist.Add(skillChipMaterialVo);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId5"].ToString()) != 0)
        {
            skillChipMaterialVo = new SkillChipMaterialVo();
            skillChipMaterialVo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId5"].ToString());
            skillChipMaterialVo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId5"].ToString());
            skillchipmaterialVolist.Add(skillChipMaterialVo);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["dataId6"].ToString()) != 0)
        {
            skillChipMaterialVo = new SkillChipMaterialVo();
            skillChipMaterialVo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["dataId6"].ToString());
            skillChipMaterialVo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["quantityId6"].ToString());
            skillchipmaterialVolist.Add(skillChipMaterialVo);
        }
        return skillchipmaterialVolist;
    }

    /// <summary>
    /// 得到需求材料的数量
    /// </summary>
    /// <param name="skillChipMaterial"></param>
    /// <returns></returns>
    public int GetNeedMaterials(SkillChipMaterialVo skillChipMaterial)
    {
        // Reads through the shared instance from Manager<SkillChipMgr>.GetIns() rather than this
        // object. It returns the count of the first held chip whose resId equals the material's
        // resId, or 0 when none matches. Example: holding a chip with resId 40 and count 2 gives 2
        // for a material with resId 40, whatever count the material itself asks for.
        for (int i = 0; i < Manager<SkillChipMgr>.GetIns().GetList().Count; ++i)
        {
            if (skillChipMaterial.resId == Manager<SkillChipMgr>.GetIns().GetList()[i].resId)
            {
                return Manager<SkillChipMgr>.GetIns().GetList()[i].count;
            }
        }
        return 0;
    }

    /// <summary>
    /// 等级条件是否满足
    /// </summary>
    /// <returns></returns>
    public bool Canskillchip()
    {
        // Opens at player level 7 or above; CanOpenResidue uses the same threshold.
        if (PlayerInfo.GetIns().lv >= 7)
            return true;
        else
            return false;
    }
    
    //排序for list
    public List<SkillChipVo> UpList(List<SkillChipVo> list)
    {
        if (null == list)
        {
            return null;
        }
        // Sorts the passed list in place with SkillChipVo as comparer and returns that same list;
        // null passes through as null.
        list.Sort(new SkillChipVo());
        return list;
    }

    /// <summary>
    /// 降序排序
    /// </summary>
    /// <param name="listSkill"></param>
    /// <returns></returns>
    public List<SkillChipVo> DownList(List<SkillChipVo> listSkill)
    {
        if (null == listSkill)
        {
            return null;
        }
        // Reverses after the ascending sort, so entries that compare equal also come out in
        // reversed order.
        listSkill.Sort(new SkillChipVo());
        listSkill.Reverse();
        return listSkill;
    }

    /// <summary>
    /// 残页扩充
    /// </summary>
    public bool CanOpenResidue()
    {
        if (PlayerInfo.GetIns().lv >= 7)
            return true;
        else
            return false;
    }
}
