/// <summary>
/// Row with a level, an ingot amount, a vip level and a Demand value.
/// </summary>
public struct RewardData : IDataInterface
{
    public int id;

    public int lv;

    public int Ingot;
    public int vip;

    public int Demand;
}
