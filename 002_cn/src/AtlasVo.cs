/// <summary>
/// Plain data record of four integer fields, based on Manager&lt;AtlasVo&gt;.
/// </summary>
public class AtlasVo : Manager<AtlasVo>
{
	public int flag;
	public int resid;
	public int equid;
	public int skill;
}
