/// <summary>
/// WanDouJia platform holding key constants; nothing overrides BasePlat's defaults.
/// </summary>
public class AndroidWanDouJiaPlatform : BasePlat
{
	private const string appkey_id = "YOUR_APP_KEY_ID";
	private const string secretkey = "YOUR_SECRET_KEY";
}
