/// <summary>
/// Tip ids of the boss fight. BOSS_FIGHT_OVER1 is the "boss fight is over" tip the boss screens
/// show when the boss time ends (201274).
/// </summary>
public enum GameTip
{
    BOSS_FIGHT_OVER1 = 201274,
}
