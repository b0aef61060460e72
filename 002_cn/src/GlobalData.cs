using UnityEngine;
using System;


/// <summary>
/// Static process-wide login and session state; every field is reset only by code that assigns it,
/// never by this class.
/// </summary>
public class GlobalData
{
	//客户端login password
	public static string password = string.Empty;

	/// <summary>
	/// 服务器时间差
	/// </summary>
	public static TimeSpan deltaSysTime;

	/// <summary>
	/// 是否忽略登陆
	/// </summary>
	public static bool isIgnoreLogined = true;

	/// <summary>
	/// 账号
	/// </summary>
	public static string strAccount = string.Empty;

	/// <summary>
	/// 是否是外平台登录
	/// </summary>
	public static bool isOtherPlatLogIn = false;
    /// <summary>
    /// 是否是首次运行app
    /// </summary>
    public static bool isFirstRunApp = false;

	/// <summary>
	/// 是否完成资源加载<br/>
	/// 在LoginGameRsp设置为true
	/// </summary>
	public static bool isFinishLoadAsset = false;

	/// <summary>
	/// 进入游戏时间<br/>
	/// ->等同于结束loading界面的时间
	/// ->进入MapWnd时有变换
	/// </summary>
	public static DateTime enterGameTime = DateTime.MinValue;

	/// <summary>
	/// 登录游戏(进入loading界面)的时间
	/// </summary>
	public static DateTime loginGameTime = DateTime.MinValue;

	/// <summary>
	/// 是否登录
	/// </summary>
	public static bool isLogin = false;
}
