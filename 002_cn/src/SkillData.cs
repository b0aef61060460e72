/// <summary>
/// Skill row: name, level and text, attack strings, range, item and next ids, type and class
/// values, three term ids, a float trigger, and string settings for movement, child effects,
/// rotation, position and tweening.
/// </summary>
public struct SkillData : IDataInterface
{
    public int id;

    public string name;

    public int LV;

    public string description;

    public string m_atk1;

    public int distance;

    public int itemid;

    public int nextid;

    public string FontID;

    public int skillType;

    public int skillclass;

    public int skillshow;

    public string term1Id;

    public string term2Id;

    public string term3Id;

    public float Trigger;

    public int skillType2;

    public string m_atk2;

    public int skilltext;

    public int skillAoe;
    // 技能位移
    public string skillMove;
    // 技能持续时间
    public float skilltime;
    // 技能调用名称
    public string skillName;
    // 技能子特效
    public string skillChild;
    // 技能子特效类型
    public string skillChildType_0;
    /// <summary>
    /// The child effect type is spread across three strings, suffixed _0 to _2.
    /// </summary>
    public string skillChildType_1;
    public string skillChildType_2;
    // 技能子特效自转
    public string skillSpeen;
    // 技能整体旋转动画
    public string skillRota;
    public string skillRotaParticle;
    // 技能特效播放两遍
    public string skillPlayTwo;

    public string skillPos;

    public string skillTweenType;
}
