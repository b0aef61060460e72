/// <summary>
/// Placement step row: grouping, priority and type, two terms, step and dialogue, UI target names,
/// content offsets, a tab flag, a button effect name and effect scale factors.
/// </summary>
public struct NewPlacementData : IDataInterface
{
    public int id;

    public int partitioning;

    public int classify;

    public int priority;

    public int type;

    public int terms1;

    public int terms2;

    public int record;

    public int step;

    public int dialogue;

    public string des;

    public int direction;

    public int effects;

    public string interface1;

    public string hide;

    public string button1;

    public int uitype;

    public string buttonname;

    public string table;

    public int childindex;

    public int contentposx;

    public int contentposy;

    public int istab;

    public string btnfxname;

    /// <summary>
    /// delaytime is held as a string rather than a number.
    /// </summary>
    public string delaytime;

    public float btnfxname_multiple_x;

    public float btnfxname_multiple_y;
}
