/// <summary>
/// Starting-values record: level, fight, physical and its maximum, gold, silver and luck, then
/// three soul strings with counts and eleven PropsN and NumberN pairs.
/// </summary>
public struct InitialData : IDataInterface
{
    public int id;

    public int lv;

    public int fight;

    public int physical;

    public int maxPhysical;

    public int gold;

    public int silver;

    public int luck;

    public string soul1;

    public string soul2;

    public string soul3;

    public int soulCount1;

    public int soulCount2;

    public int sounCount3;

    /// <summary>
    /// Props and Number pair by index, from 1 to 11.
    /// </summary>
    public int Props1;

    public int Number1;

    public int Props2;

    public int Number2;

    public int Props3;

    public int Number3;

    public int Props4;

    public int Number4;

    public int Props5;

    public int Number5;

    public int Props6;

    public int Number6;

    public int Props7;

    public int Number7;

    public int Props8;

    public int Number8;

    public int Props9;

    public int Number9;

    public int Props10;

    public int Number10;

    public int Props11;

    public int Number11;
}
