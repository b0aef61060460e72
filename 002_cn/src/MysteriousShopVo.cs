/// <summary>
/// Shop entry record: resource id, count, drawn flag and remaining time as a long.
/// </summary>
public class MysteriousShopVo : Manager<MysteriousShopVo>
{
	public int resid;
	public int count;
	public int isDrawed;
	public long leftTime;	
}
