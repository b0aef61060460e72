/// <summary>
/// Purchase channel ids as integer constants in the 1500s.
/// </summary>
public struct GamePurchaseChannel
{
    public const int Null_Purchase = 1550;
    public const int Apple_Purchase = 1500;
    public const int ZhiFuBao_Purchase = 1501;
}
