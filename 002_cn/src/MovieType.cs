/// <summary>
/// Marks no movie, one before a battle, or one after.
/// </summary>
public enum MovieType
{
    None = 0,
    BeforeBattleMovie,
    AfterBattleMovie,
}
