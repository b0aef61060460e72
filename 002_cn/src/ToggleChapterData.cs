/// <summary>
/// Chapter row: name and description, twelve head, position and dialogue triples, a Toggle value,
/// three reward items with counts, and a toggle number.
/// </summary>
public struct ToggleChapterData : IDataInterface
{
    public int id;

    public string name;

    public string des;

    public int head1;

    public int positions1;

    public string dialogue1;

    public int head2;

    public int positions2;

    public string dialogue2;

    public int head3;

    public int positions3;

    public string dialogue3;

    public int head4;

    public int positions4;

    public string dialogue4;

    public int head5;

    public int positions5;

    public string dialogue5;

    public int head6;

    public int positions6;

    public string dialogue6;

    public int head7;

    public int positions7;

    public string dialogue7;

    public int head8;

    public int positions8;

    public string dialogue8;

    public int head9;

    public int positions9;

    public string dialogue9;

    public int head10;

    public int positions10;

    public string dialogue10;

    public int head11;

    public int positions11;

    /// <summary>
    /// dialogue11 and dialogue12 are integers, whereas dialogue1 to dialogue10 are strings.
    /// </summary>
    public int dialogue11;

    public int head12;

    public int positions12;

    public int dialogue12;

    public int Toggle;

    /// <summary>
    /// The rewards pair obtainItemN with itemNNum for N from 1 to 3.
    /// </summary>
    public int obtainItem1;

    public int item1Num;

    public int obtainItem2;

    public int item2Num;

    public int obtainItem3;

    public int item3Num;

    public int togglenumber;
}
