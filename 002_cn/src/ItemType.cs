/// <summary>
/// Item kinds backed by uint; Brick starts at 1 and the rest count up to Chest at 5.
/// </summary>
public enum ItemType : uint
{
    Brick = 1,
    NormalGuard,
    EliteGuard,
    BombGuard,
    Chest
}
