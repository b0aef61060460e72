/// <summary>
/// Serializable value type with id, level, icon, name, one property pair, exp and nextid.
/// </summary>
[System.Serializable]
public struct UniqueSkillData : IDataInterface
{
    public int id;
    public int lv;
    public string SmallIconId;
    public string name;
    public int Property1;
    public int Property1value;
    public int exp;
    public int nextid;
}
