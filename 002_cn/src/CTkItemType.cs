/// <summary>
/// Kinds of the Prop table's cType column; the numbers are the ones the windows compare cType with
/// (1 follower, 2 skill, 4 and 11-13 the four equipment slots, as PropType numbers them).
/// </summary>
public enum CTkItemType
{
    Follower = 1,
    Skill = 2,
    EquipWuqi = 4,
    EquipPaizhao = 11,
    EquipFakebao = 12,
    EquipShipin = 13,
    UniqueSkill = 100
}
