/// <summary>
/// Tip ids of the market screen. No literal for this tip exists in the code; the id was picked in
/// the unused range 201901-201999.
/// </summary>
public enum Message
{
    DaojuYigoumai = 201915,     //道具已购买
}
