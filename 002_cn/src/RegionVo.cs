/// <summary>
/// Region record with numeric id and status, name and area number.
/// </summary>
public class RegionVo : Manager<RegionVo>
{
	public int RegionID; 
	
	public string RegionName;
	
	public int RegionStatus;

	public string AreaNum;
}
