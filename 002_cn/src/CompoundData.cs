/// <summary>
/// Record with an id, a level, quantityId1, dataIdN and quantityIdN pairs for N from 2 to 7, and a
/// goalId.
/// </summary>
public struct CompoundData : IDataInterface
{
    //编号
    public int id;

    public int lv;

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

    public int dataId7;

    public int quantityId7;

    public int goalId;
}
