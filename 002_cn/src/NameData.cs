/// <summary>
/// Name-part record with four strings: before, middle, after and last.
/// </summary>
public struct NameData : IDataInterface
{
    public int id;

    public string before;

    public string middle;

    public string after;

    public string last;
}
