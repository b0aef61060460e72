/// <summary>
/// Plain holder of the fields for one God of Wealth entry, built on the Manager base like the
/// managers.
/// </summary>
public class GodOfWealthVo : Manager<GodOfWealthVo>
{
    public int conunt;
    public int getmoney;
    public int needmoney;
    public int type;
    public long timetamp;
    public int nextObtain;
    public int gold;
    public int nowmoney;

    public GodOfWealthVo()
    {
    }

    public override void Clear()
    {
        base.Clear();
    }
}
