/*
 * Static token, uin and name slots plus a flag that starts true.
 */
using UnityEngine;

public class IOSDangLeListener : BaseListener
{
		
	public static string getMgrTokenKey;
	public static string getMgrUin;
	public static string getname;
	public static bool beforeUinDL = true;
		
}
