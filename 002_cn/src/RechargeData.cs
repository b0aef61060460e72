/// <summary>
/// Recharge row: ingot amount, type, display strings, vip level, five item slots, a function string
/// and a status, then seven tiers.
/// </summary>
public struct RechargeData : IDataInterface
{
    public int id;

    public int Ingot;

    public int type;

    public string icon;

    public string Background;

    public string text;

    public int vip;

    /// <summary>
    /// Item slots 1 to 4 pair a name string with an id and a count; slot 5 declares its name as an
    /// int.
    /// </summary>
    public string item1Name;

    public int item1Id;

    public int item1Num;

    public string item2Name;

    public int item2Id;

    public int item2Num;

    public string item3Name;

    public int item3Id;

    public int item3Num;

    public string item4Name;

    public int item4Id;

    public int item4Num;

    public int item5Name;

    public int item5Id;

    public int item5Num;

    public string function;

    public int status;

    /// <summary>
    /// Tiers 1 to 7 each hold recharge, receive and reward integers, in that order.
    /// </summary>
    public int recharge1;

    public int receive1;

    public int reward1;

    public int recharge2;

    public int receive2;

    public int reward2;

    public int recharge3;

    public int receive3;

    public int reward3;

    public int recharge4;

    public int receive4;

    public int reward4;

    public int recharge5;

    public int receive5;

    public int reward5;

    public int recharge6;

    public int receive6;

    public int reward6;

    public int recharge7;

    public int receive7;

    public int reward7;
}
