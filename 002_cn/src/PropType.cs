public enum PropType : uint
{
    None = 0,//无 
    Follower,//门客 
    Skill,//技能  
    Fragment,//碎片
    Weapon,//武器  
    GiftBag,//礼包  
    /// <summary>
    /// Jumps from 5 to 7, so 6 has no name; the implicit members below count on from 7, reaching 32
    /// at ChipSilver.
    /// </summary>
    AttackGem = 7,//镶嵌类 攻击宝石  
    Box,//宝箱    
    Key,//钥匙  
    Horn,//喇叭  
    Clothes,// 衣服  
    Belt,//腰带  
    Decoration,//饰品  
    Silk,//蚕丝  
    Darksteel,//玄铁     
    Powder,//金粉  
    WeaponDrawing,//武器图纸  
    ClothesDrawing,//衣服图纸  
    BeltDrawing,//腰带图纸  
    DecorationDrawing,//饰品图纸  
    Silver,//纯银
    Gold,//金条  
    Glory,//荣耀    
    DefenseGem,// 防御
    BloodGem,// 气血
    HitGem,//命中
    CRIGem,//暴击
    EvadeGem,//闪避 
    TransferDan,//转职丹 
    CultivateDan,//培养丹   
    MasterPosts,//天资令    
    ChipSilver,//浮光碎片

    UniqueSkill = 100,//六艺技能 
    Monster = 101,//怪物  
    equip = 102,//装备
    
    /// <summary>
    /// Explicit 33 follows ChipSilver's 32; declared last, it does not shift the implicit values
    /// above.
    /// </summary>
    YuanSoul=33,//元武魂
}
