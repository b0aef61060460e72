/// <summary>
/// Row of dataIdN and quantityIdN pairs for N from 1 to 6, plus a lone quantityId7.
/// </summary>
public struct ChipData : IDataInterface
{
    //编号
    public int id;

    public int dataId1;

    public int quantityId1;

    public int dataId2;

    public int quantityId2;

    public int dataId3;

    public int quantityId3;

    public int dataId4;

    public int quantityId4;

    public int dataId5;

    public int quantityId5;

    public int dataId6;

    public int quantityId6;

    public int quantityId7;
}
