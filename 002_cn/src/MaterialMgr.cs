/*
 * Sorts owned materials into four dictionaries keyed by resId, choosing the dictionary from the
 * prop table's cType: 14 for silk, 15 for darksteel, 16 for power, and anything else for gems.
 * Delete and get always route by that cType, and so does add when no explicit type is given. The
 * list and count methods take a category from 1 to 4 (1 gem, 2 silk, 3 darksteel, 4 power) and
 * copy the chosen dictionary's values. Synthesis helpers read mix-table rows to count how many
 * merges a gem stack allows and which ingredients an advanced material needs.
 */
using System.Collections.Generic;



public class MaterialMgr : Manager<MaterialMgr>
{
    /// <summary> 宝石</summary>
    Dictionary<int, MaterialVo> gemDic = new Dictionary<int, MaterialVo>();
    /// <summary> 玄铁</summary>
    Dictionary<int, MaterialVo> darksteelDic = new Dictionary<int, MaterialVo>();
    /// <summary> 丝绸</summary>
    Dictionary<int, MaterialVo> silkDic = new Dictionary<int, MaterialVo>();
    /// <summary> 能力</summary>
    Dictionary<int, MaterialVo> powerDic = new Dictionary<int, MaterialVo>();

    public MaterialMgr()
    {

    }
    public override void Clear()
    {
        base.Clear();
        gemDic.Clear();
        darksteelDic.Clear();
        silkDic.Clear();
        powerDic.Clear();
    }

    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="_material">道具VO</param>
    /// <param name="_type">道具类型 0 - 替代式,1 宝石 2 丝绸 3 玄铁 4 能力</param>
    public void Addmaterial(MaterialVo _material, int _type = 0)
    {
        // A type of 0 means look it up in the prop table; an explicit type 2 to 4 is mapped to
        // the matching cType value (14 to 16), and type 1 goes to the gem dictionary.
        if (_type == 0)
            _type = int.Parse(BaseData.GetInst().GetPropData(_material.resId)["cType"].ToString());
        else if (_type >= 2 && _type <= 4)
            _type = _type + 12;
        switch (_type)
        {
            case 14:
                // Assigning by index, rather than calling Add, means a second entry with the same
                // resId replaces the first. UpdateMaterial relies on this.
                silkDic[_material.resId] = _material;
                break;
            case 15:
                darksteelDic[_material.resId] = _material;
                break;
            case 16:
                powerDic[_material.resId] = _material;
                break;
            // Any cType other than 14 to 16, and an explicit type of 1, lands in gemDic.
            default:
                gemDic[_material.resId] = _material;
                break;
        }
    }

    /// <summary>
    /// 删除一个材料
    /// </summary>
    /// <param name="_resId"></param>
    public void Delmaterial(int _resId)
    {
        GDebug.Log5("delete **" + _resId);
        // The dictionary is chosen from the prop table's cType, not from any type passed when the
        // entry was added. A resId absent from that dictionary is ignored.
        int _type = int.Parse(BaseData.GetInst().GetPropData(_resId)["cType"].ToString());
        switch (_type)
        {
            case 14:
                if (silkDic.ContainsKey(_resId))
                    silkDic.Remove(_resId);
                break;
            case 15:
                if (darksteelDic.ContainsKey(_resId))
                    darksteelDic.Remove(_resId);
                break;
            case 16:
                if (powerDic.ContainsKey(_resId))
                    powerDic.Remove(_resId);
                break;
            default:
                if (gemDic.ContainsKey(_resId))
                    gemDic.Remove(_resId);
                break;
        }
    }

    /// <summary>
    /// 更新道具数量 注意：如果有一个类型中不存在此资源,则更新无意义,需要重新添加
    /// </summary>
    /// <param name="_material">道具VO</param>
    public void UpdateMaterial(MaterialVo _material, int _type = 0)
    {
        // Works exactly like adding: the stored entry for the resId is replaced by the new object,
        // not merged with it.
        Addmaterial(_material, _type);
    }

    /// <summary>
    /// 获取一种道具
    /// </summary>
    /// <param name="_resId">道具资源ID</param>
    /// <returns>道具vo</returns>
    public MaterialVo GetMaterial(int _resId)
    {
        // Returns null when the resId is missing from the dictionary its cType selects.
        int _type = int.Parse(BaseData.GetInst().GetPropData(_resId)["cType"].ToString());
        switch (_type)
        {
            case 14:
                if (silkDic.ContainsKey(_resId))
                    return silkDic[_resId];
                break;
            case 15:
                if (darksteelDic.ContainsKey(_resId))
                    return darksteelDic[_resId];
                break;
            case 16:
                if (powerDic.ContainsKey(_resId))
                    return powerDic[_resId];
                break;
            default:
                if (gemDic.ContainsKey(_resId))
                    return gemDic[_resId];
                break;
        }
        return null;
    }


    /// <summary>
    /// 物品列表
    /// </summary>
    /// <param name="_type">道具类型 1 宝石 2 丝绸 3 玄铁 4 能力</param>
    /// <param name="_isReverse">是否按照倒叙排序</param>
    /// <returns></returns>
    public List<MaterialVo> GetList(int _type = (int)ShopType.Gem, bool _isReverse = false)
    {
        List<MaterialVo> list = null;
        // _type must be 1 to 4. The result is a new list, so sorting or reversing it leaves the
        // dictionaries untouched. MaterialVo also serves as the comparer.
        switch (_type)
        {
            case 1:
                list = new List<MaterialVo>(gemDic.Values);
                break;
            case 2:
                list = new List<MaterialVo>(silkDic.Values);
                break;
            case 3:
                list = new List<MaterialVo>(darksteelDic.Values);
                break;
            case 4:
                list = new List<MaterialVo>(powerDic.Values);
                break;
        }
        list.Sort(new MaterialVo());
        if (_isReverse)
        { list.Reverse(); }
        return list;
    }

    /// <summary>
    /// 获取某个材料的数量
    /// </summary>
    /// <param name="resId">资源道具resid</param>
    /// <param name="_type">道具类型 0 代替式,1 宝石 2 丝绸 3 玄铁 4 能力</param>
    /// <returns></returns>
    public int GetMaterialCount(int resId, int _type = 1)
    {
        int count = 0;
        List<MaterialVo> list = null;
        if (_type == 0)
        {
            int cType = int.Parse(BaseData.GetInst().GetPropData(resId)["cType"].ToString());
            // Converts cType to the 1-to-4 category. For example, cType 15 gives 3 (darksteel),
            // and any unlisted cType gives 1 (gems).
            _type = cType == 14 ? 2 : cType == 15 ? 3 : cType == 16 ? 4 : 1;
        }
        switch (_type)
        {
            case 1:
                list = new List<MaterialVo>(gemDic.Values);
                break;
            case 2:
                list = new List<MaterialVo>(silkDic.Values);
                break;
            case 3:
                list = new List<MaterialVo>(darksteelDic.Values);
                break;
            case 4:
                list = new List<MaterialVo>(powerDic.Values);
                break;
        }
        // Each dictionary holds at most one entry per resId, so this adds that entry's stored count.
        for (int i = 0; i < list.Count; i++) 
        {
            GDebug.Log5(list[i].resId.ToString());
            if (list[i].resId == resId)
            {
                count += list[i].count;
            }
        }
        return count;
    }
    /// <summary>
    /// 宝石能不能合成
    /// </summary>
    /// <param name="gem"></param>
    /// <returns></returns>
    public int GemSynthetize(MaterialVo gem)
    {
        int num = 0;
        // Subtracts the quantityId1 cost from the stack count repeatedly. For example, count 10
        // with cost 3 gives 3 merges and leaves 1.
        int counter = gem.count;
        //能兑换几次的算法
        while ((counter - int.Parse(BaseData.GetInst().GetMixData(gem.resId)["quantityId1"].ToString())) >= 0)
        {
            counter = counter - int.Parse(BaseData.GetInst().GetMixData(gem.resId)["quantityId1"].ToString());
            num++;
        }
        return num;
        
    }
    public List<MaterialVo> UpList(List<MaterialVo> list)
    {
        if (list == null)
        {
            return null;
        }
        // Sorts the passed list in place and returns the same instance. DownList sorts the same
        // way and then reverses, giving the opposite order.
        list.Sort(new MaterialVo());
        return list;
    }
    public List<MaterialVo> DownList(List<MaterialVo> listSkill)
    {
        if (listSkill == null)
        {
            return null;
        }
        listSkill.Sort(new MaterialVo()); 
        listSkill.Reverse();
        return listSkill;
    }
    /// <summary>
    /// 获得高级材料合成所需的材料
    /// </summary>
    /// <param name="resId">高级材料resId</param>
    /// <returns></returns>
    public List<AdvancedMaterialVo> GetAdvancedMaterial(int resId)
    {
        List<AdvancedMaterialVo> materialList = new List<AdvancedMaterialVo>();
        AdvancedMaterialVo vo = new AdvancedMaterialVo();
        // Checks up to three ingredient slots, where a Synthesis value of 0 marks an empty slot.
        // Each filled slot pairs its resId with the matching Number count, e.g. Synthesis2 with
        // Number2.
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["Synthesis1"].ToString()) != 0)
        {
            vo = new AdvancedMaterialVo();
            vo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["Synthesis1"].ToString());
            vo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["Number1"].ToString());
            materialList.Add(vo);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["Synthesis2"].ToString()) != 0)
        {
            vo = new AdvancedMaterialVo();
            vo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["Synthesis2"].ToString());
            vo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["Number2"].ToString());
            materialList.Add(vo);
        }
        if (int.Parse(BaseData.GetInst().GetMixData(resId)["Synthesis3"].ToString()) != 0)
        {
            vo = new AdvancedMaterialVo();
            vo.resId = int.Parse(BaseData.GetInst().GetMixData(resId)["Synthesis3"].ToString());
            vo.count = int.Parse(BaseData.GetInst().GetMixData(resId)["Number3"].ToString());
            materialList.Add(vo);
        }
        return materialList;
    }
    
}
