/// <summary>
/// Holds a resource id and a count; Compare orders two entries by ascending resId and ignores
/// count.
/// </summary>
public class AdvancedMaterialVo
{
    public int resId;
    public int count;

    public int Compare(AdvancedMaterialVo x, AdvancedMaterialVo y)
    {
        if (x.resId > y.resId)
            return 1;
        else if (x.resId < y.resId)
            return -1;
        else
            return 0;
    }
}
