/// <summary>
/// Item record with icons, a name, quality, type and level, text fields, two prices, and three
/// property triples.
/// </summary>
public struct PropData : IDataInterface
{
    //编号
    public int id;

    public string SmallIconId;

    public string largeIconsId;

    public string name;

    public int quality;

    public int cType;

    public int uLevel;

    public string isBind;

    public string des;

    public string gateWay;

    public int price;

    public int auctionPrice;

    public int collection;

    /// <summary>
    /// Each property comes as an id, a value and a using field, numbered 1 to 3; itemid and appear
    /// sit between the second and third.
    /// </summary>
    public int Property1;

    public int Property1value;

    public int Property1using;

    public int Property2;

    public int Property2value;

    public int Property2using;

    public int itemid;

    public int appear;

    public int Property3;

    public int Property3value;

    public int Property3using;

    public int Concisely;
}
