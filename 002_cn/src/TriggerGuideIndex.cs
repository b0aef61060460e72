using UnityEngine;

//触发引导枚举
public enum TriggerGuideIndex
{
    /// <summary> 添加技能引导 </summary>
    AddSkill = 1,

    /// <summary> 装备嵌入引导 </summary>
    EquipInlay,

    /// <summary> 装备锻造引导 </summary>
    EquipForge,

    /// <summary> 装备合成引导 </summary>
    EquipCompose,

    /// <summary> 弟子过继引导 </summary>
    DiscipleTransfer,

    /// <summary> 激活弟子引导 </summary>
    DiscipleCultivate,

    /// <summary> 突破弟子 </summary>
    DiscipleBreak
}
