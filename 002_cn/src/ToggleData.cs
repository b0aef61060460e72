/// <summary>
/// Serializable value type holding one record of plain fields: ids, text, level and cost numbers,
/// eleven numbered item slots of three fields each, three card id strings and reward amounts; it
/// has no behavior of its own.
/// </summary>
[System.Serializable]
public struct ToggleData: IDataInterface
{
    /// <summary>
    /// As a struct, a default ToggleData has zero in every int and null in every string.
    /// </summary>
    public int id;
	public string name;
	public string Des;
	public int MonsterID;
	public int physicaldemands;
	public int frequency;
	public int Level;
	public int parentCrossing;
	public string Background;
	public int order;
	public int isElite;
	public int obtainItem1;
	public int item1Num;
	public int item1Rate;
	public int obtainItem2;
	public int item2Num;
	public int item2Rate;
	public int obtainItem3;
	public int item3Num;
	public int item3Rate;
	/// <summary>
	/// Slots four and five are named obtainItem42 and obtainItem52 beside item4Num and item5Num, so
	/// refer to them by these exact names.
	/// </summary>
	public int obtainItem42;
	public int item4Num;
	public int item4Rate;
	public int obtainItem52;
	public int item5Num;
	public int item5Rate;
	public int obtainItem6;
	public int item6Num;
	public int item6Rate;
	public int obtainItem7;
	public int item7Num;
	public int item7Rate;
	public int obtainItem8;
	public int item8Num;
	public int item8Rate;
	public int obtainItem9;
	public int item9Num;
	public int item9Rate;
	public int obtainItem10;
	public int item10Num;
	public int item10Rate;
	public int obtainItem11;
	public int item11Num;
	public int item11Rate;
	public string cardIds;
	public string cardIds2;
	public string cardIds3;
    public int formation;
	public int obtainMoney;
	public int EXP;
	public int FollowerEXP;
	public string giftItemIds;
	public int fall;
	public int Dropmode ;
}
