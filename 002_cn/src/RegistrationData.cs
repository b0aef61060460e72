/// <summary>
/// Row with a vip level, one item id and its count, and Retroactivename.
/// </summary>
public struct RegistrationData : IDataInterface
{
    public int id;

    public int vip;

    public int item1Id;

    public int number1;

    public int Retroactivename;
}
