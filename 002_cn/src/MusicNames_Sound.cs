/// <summary>
/// 音栈名称定义
/// </summary>
public class MusicNames_Sound
{
    /// <summary>
    /// Passed to PlaySound, which looks up the clip by this name and logs when it is missing.
    /// </summary>
    public const string BUTTON = "button";
    public const string BATTLESTART = "BattleStart";  //战斗开始
    public const string BATTLEVECTORY = "BattleVectory";  //战斗胜利
    public const string BATTLEFAILED = "BattleFailed";   //战败
    public const string FAERIESHOW = "FaerieShow"; //精灵出现
    public const string FAERIEHIDE = "FaerieHide"; //精灵消失
    public const string CHIPMOVE = "ChipMove";    //芯片移动
}
