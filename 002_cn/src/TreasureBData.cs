/// <summary>
/// Serializable value type with an id, description, level and two type numbers.
/// </summary>
[System.Serializable]
public struct TreasureBData : IDataInterface
{
    public int  id;
	public string des;
	public int  typeclass;
	public int  lv;
	public int  type;
}
