/// <summary>
/// Tip ids (rows of the mixed table, read through BaseData.GetTips / GameTools.ShowTips) used by
/// the home-page notices, the rename dialog, the chest-key check and the share texts.
/// The notice ids are the ones ChattingWnd uses for the same notice kinds; ids marked "chosen"
/// have no literal anywhere in the code and were picked in the unused range 201901-201999.
/// </summary>
public static class ReflectionData
{
    // Scrolling prompts on the home page: ids 201042-201066, shown in a loop.
    public const int PromptDataStartId = 201042;
    public const int PromptDataEndId = 201066;

    // Server notices of type 3 (item or hero gained); same ids as ChattingWnd.
    public const int Notics_Prop_Type_Hero = 201325;          // 门客
    public const int Notics_Prop_Type_Equip = 201326;         // 装备
    public const int Notics_Prop_Type_Suipian = 201327;       // 材料、碎片
    public const int Notics_Prop_Type_Skill = 201328;         // 技能
    public const int Notics_Prop_Type_Prop = 201329;          // 特殊道具
    public const int Notics_Prop_Type_HeroJiangHun = 201492;  // 门客 (minType 1)
    public const int Notics_Prop_Type_EquipHouFa = 201493;    // 装备 (minType 2)
    public const int Notics_Prop_Type_SuipianHouFa = 201494;  // 材料、碎片 (minType 2)
    public const int Notics_Prop_Type_Skillbook = 201495;     // 技能 (minType 3)

    // Chest opened without its key; the tip names the key (as PackageEvent).
    public const int Notics_KeyNotUse = 201111;

    // Rename dialog.
    public const int Reanme_NameLimit = 201270;               // name too long or has a space (as CreateUserNameEvent)
    public const int Reanme_ItemNum = 201901;                 // chosen: no rename item 71905
    public const int Reanme_SameName = 201902;                // chosen: new name equals the current one
    public const int Reanme_SendSuccess = 201903;             // chosen: rename sent

    // Share texts (filled with a value and the share link); chosen.
    public const int Share_GetSlave = 201904;                 // 金矿
    public const int Share_GetSociety = 201905;               // 扫荡
    public const int Share_GetSuppress = 201906;              // 护国平乱
    public const int Share_GetVIP = 201907;                   // vip
    public const int Share_GetLunJian = 201908;               // 论剑
}
