/// <summary>
/// 背景音乐名称定义
/// </summary>
public class MusicNames_BG
{
    /// <summary>
    /// Each constant is a plain clip name string. BATTLEFAILED holds the same text as
    /// MusicNames_Sound.BATTLEFAILED.
    /// </summary>
    public const string DEFAULT = "Default";
    public const string VICTORY = "Victory";
    public const string BATTLEFAILED = "BattleFailed";
    public const string SOCIETYMUSIC = "SocietyMusic"; //俱乐部
    public const string TRAININGBM = "TrainingBM"; //训练所BM
    public const string BOSSBM = "BossBM";         //BOSS战BM
    public const string BATTLEEASY = "BattleEasy";  //简单难度战斗
    public const string BATTLENORMAL = "BattleNormal"; //普通难度战斗
    public const string BATTLEHARD= "BattleHard";   //困难难度战斗
}
