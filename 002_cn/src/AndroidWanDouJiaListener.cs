/*
 * WanDouJia listener holding static token and nickname strings, both initially empty.
 */
using UnityEngine;

public class AndroidWanDouJiaListener : BaseListener
{
	public static string token = string.Empty;
	public static string nick = string.Empty;
}
