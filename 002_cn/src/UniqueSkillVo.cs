/// <summary>
/// Unique skill record: resource id, current experience and exchange id.
/// </summary>
public class UniqueSkillVo
{
	   
	public int resId;
	
	public int currExp;
		
	public int exchangeid;
}
