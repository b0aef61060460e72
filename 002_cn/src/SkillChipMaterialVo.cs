/// <summary>
/// Skill chip material record whose Compare method orders two items by ascending resId.
/// </summary>
public class SkillChipMaterialVo
{
    public int resId;
    public int count;
	public int Money;

	public int Compare(SkillChipMaterialVo x, SkillChipMaterialVo y)
	{
		if (x.resId > y.resId)
		{
			return 1;
		}
		else if (x.resId < y.resId)
		{
			return -1; 
		}
		return 0;
	}
}
