/*
 * Android DangLe listener holding static username, nickname and token strings, all empty
 * initially.
 */
using UnityEngine;

public class AndroidDangLeListener : BaseListener
{

    public static string username = string.Empty;
	public static string nickname = string.Empty;
    public static string token = string.Empty;
        
}
