/*
 * DangLe platform holding merchant, app, key and server sequence constants; nothing overrides
 * BasePlat's defaults.
 */
using UnityEngine;

public class AndroidDangLePlatform : BasePlat
{	
    private const string merchantId = "YOUR_MERCHANT_ID";
    private const string appId = "YOUR_APP_ID";
    private const string serverSeqNum = "2001";
    private const string appKey = "YOUR_APP_KEY";
    private const bool SDKDebug = false;
	public AndroidDangLePlatform ()
	{			
	}
}
