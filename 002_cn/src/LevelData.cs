/// <summary>
/// Per-level row: three costs, quality, position and level strings, experience for the player and
/// five colour grades, item counts, recovery and spend values, and a set of feature status
/// integers.
/// </summary>
public struct LevelData : IDataInterface
{
    public int id;

    public int cost1;

    public int cost2;

    public int cost3;

    public string quality;

    public string position;

    public string LV;

    public int status;


    public int max;


    public int reply;

    public int PlayerExp;

    /// <summary>
    /// The five grade experience values run White, Green, Blue, Purple, Orange.
    /// </summary>
    public int WhiteExp;

    public int GreenExp;

    public int BlueExp;

    public int PurpleExp;

    public int OrangeExp;

    public int item;

    public int Num1;

    public int Num2;


    public int Recuperate;
    public int SpendIngot;

    public int Hurdles;

    public int Playerstatus;
    public int Breakstatus;
    public int Equipstatus;
    public int Strengstatus;
    public int Mosaicstatus;
    public int Skillstatus;

}
