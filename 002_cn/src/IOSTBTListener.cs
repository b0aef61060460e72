/*
 * Static token, uin and name slots plus a first-login flag that starts true.
 */
using UnityEngine;

public class IOSTBTListener : BaseListener
{
		
	public static string getMgrTokenKey;
	public static string getmgrUin;
	public static string getName;
		
	public static bool IsFirstLogin = true;

}
