/// <summary>
/// Column keys of the table rows BaseData returns (GetMixData / GetPropData). The rest of the code
/// reads the same columns as literals: "name", "des", "goalId".
/// </summary>
public static class GameDataKey
{
    public const string DNAME = "name";         // display name of a mixed-table row (e.g. a society chapter)
    public const string Prop_Name = "name";     // prop table: item name
    public const string Descri = "des";         // tip text, as BaseData.GetTips reads it
    public const string Prop_GoalId = "goalId"; // id of the item a drawing or recipe produces
}
