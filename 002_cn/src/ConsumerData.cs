/// <summary>
/// Record with a type, money, three item id and number pairs, and three string time fields.
/// </summary>
public struct ConsumerData : IDataInterface
{
    public int id;

    public int type;

    public int money;

    public int item1Id;

    public int number1;

    public int item2Id;

    public int number2;

    public int item3Id;

    public int number3;

    public string lasttime;

    public string ontime;

    public string endtime;
}
