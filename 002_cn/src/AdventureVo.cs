/// <summary>
/// Plain data holder with three integer fields, built on Manager&lt;AdventureVo&gt;.
/// </summary>
public class AdventureVo : Manager<AdventureVo>
{
	public AdventureVo()
	{
	}

	public int funture;
	public int levelReward;
	public int luckReward;
}
