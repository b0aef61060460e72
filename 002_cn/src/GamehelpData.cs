/// <summary>
/// Help entry row with a level, type, classification, two names, an array value, content text and
/// two interface ids.
/// </summary>
public struct GamehelpData : IDataInterface
{
    public int id;

    public int lv;

    public int type;

    public int classify;

    public string name1;
    public int array;
    public string name2;

    public string content2;

    public int interface1;

    public int interface2;
}
