/// <summary>
/// Tip ids used in game screens. No literal for this tip exists in the code; the id was picked in
/// the unused range 201901-201999.
/// </summary>
public static class ConstInGame
{
    public const int LETTER_GET_FULL = 201916;  //领取信件奖励时包裹已满
}
