/// <summary>
/// Record of an activity id and type, two dates, a term, a number, three reward and number pairs,
/// and start and end time strings.
/// </summary>
public struct ActivityData : IDataInterface
{
    public int id;

    public int type;

    public int date;

    public int term;

    public int number;

    public int reward1;

    public int number1;

    public int reward2;

    public int number2;

    public int reward3;

    public int number3;

    public string OnTime;

    public string EndTime;

    public int date1;
}
