/// <summary>
/// Shop row with a type, name, description, price, status, value and vip level.
/// </summary>
public struct ShopData : IDataInterface
{
    public int id;

    public int type;

    public string name;

    public string des;

    public int price;

    public int status;

    public int value;

    public int vip;
}
