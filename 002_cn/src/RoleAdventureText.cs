/// <summary>
/// Tip ids for the player's energy. No literal for this tip exists in the code; the id was picked
/// in the unused range 201901-201999.
/// </summary>
public static class RoleAdventureText
{
    public const int GainSucsess = 201917;      //体力购买成功
}
