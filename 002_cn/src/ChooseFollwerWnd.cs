/// <summary>
/// Window type that adds nothing to BaseWnd and inherits all behaviour.
/// </summary>
public class ChooseFollwerWnd : BaseWnd
{
	
}
