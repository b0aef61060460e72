/// <summary>
/// Single shared instance holding lunch and dinner values, returned by GetIns.
/// </summary>
public class ReceivePhysicalStrengthVo
{
	public int lunch;
	public int dinner;

	private static ReceivePhysicalStrengthVo RPS = new ReceivePhysicalStrengthVo();

	public static ReceivePhysicalStrengthVo GetIns()
	{
		return RPS;
	}
}
