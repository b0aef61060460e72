/// <summary>
/// MoPo platform hook with no overrides, so BasePlat defaults apply.
/// </summary>
public class AndroidMoPoPlatform : BasePlat
{	
}
