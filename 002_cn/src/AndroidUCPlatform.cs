/*
 * Drives the UC game SDK from Unity: each static wrapper packs its arguments into an object array,
 * and callSdkApi invokes the same-named static method on the Java SDK class through
 * AndroidJavaClass. The BasePlat overrides map the game's platform hooks onto these wrappers:
 * InitSDK configures and starts the SDK, OpenUserLoad opens the UC login, and login and name
 * requests to the game server carry the SDK's current session id plus the platform channel.
 * Payment and role data are read from the shared RechargeVo and PlayerInfo singletons. Only getSid
 * reads a return value from Java; other results arrive through SDK callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class AndroidUCPlatform : BasePlat
{
	public const string GameName = "擎天柱 OnLine";
	private const string SDK_JAVA_CLASS = "com.tornerel.transformers.uc.UCGameSdk";
	
	public static int cpid = 0;
	public static int gameid = 0;
	/// <summary>
	/// Used as the initSDK server id, the pay server id and the submitted zoneId, so all three
	/// always agree.
	/// </summary>
	public static int serverid = 3173;
	public static bool debugMode = true;
	public static int logLevel = 2;
	public static int orientation = 1;//0 为横屏， 1 为竖屏
	public static int loginUISwitch = 1;//0 显示 UC 登录界面（默认值），1 不显示
	/// <summary>
	/// Passed to initSDK as its debug flag in place of the static debugMode field.
	/// </summary>
	private bool isdebug = false;
	public static bool enablePayHistory;
	public static bool enableLogout;
	public static bool inited;  //是否已经初始化成功
	public static int initRetryTimes;
	public static bool logined;
	
	/// <summary>
	/// Passes literal zeros rather than the orientation and loginUISwitch fields, so by those
	/// fields' comments the game runs landscape with UC's own login screen shown; both settings are
	/// sent before initSDK, which gets log level 0, the game name as server name, and pay history
	/// and logout enabled.
	/// </summary>
	public override void InitSDK()
	{
		setOrientation(0);
		setLoginUISwitch(0);
		initSDK(isdebug, 0, cpid, gameid, serverid, GameName, true, true);
	}
	
	public override void OpenUserLoad()
	{
		// Requests the UC login without the game-account option, so the title argument is empty.
		login(false, string.Empty);
	}
	
	public override void SwitchAccount()
	{
		// UC's logout is the SDK's switch-user call, so switching accounts maps onto it.
		logout();
	}
	
	/// <summary>
	/// Asks Java for the sid on every call, so the server always receives the session of the latest
	/// UC login.
	/// </summary>
	public override void SendLoginByOtherPlat()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("sid", getSid());
		dic.Add("channel", Main.platformChannel.ToString());
		SessionMgr.Instance().SendPlatformLogin(dic);
	}
	
	public override void SendGetUserName()
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("sid", getSid());
		dic.Add("channel", Main.platformChannel.ToString());
		SessionMgr.Instance().SendGetUserName(dic);
	}

	/// <summary>
	/// Parses the stored playerId as a long, defaulting to "0"; a non-numeric stored value makes
	/// long.Parse throw. The chosen server id is read as an int and cast to uint, so a stored -1
	/// would become 4294967295.
	/// </summary>
	public override void SendEnterGameByOtherPlat()
	{
		SessionMgr.Instance().SendLoginRQ(long.Parse(PlayerPrefs.GetString("playerId", "0")), PlayerInfo.GetIns().userid, 1,
		                                  Main.platformChannel, (uint)PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
	}
	
	/// <summary>
	/// The guid field carries the user id here.
	/// </summary>
	public override void SendRecharge(string index)
	{
		Dictionary<string, string> dic = getSendRechargeDic(Manager<RechargeVo>.GetIns().resID.ToString(),
		                                                                index, Main.platformChannel.ToString()
		                                                                , PlayerInfo.GetIns().userid.ToString(), "android");
		SessionMgr.Instance().SendRechargeByOtherPlatform(dic);
	}
	
	/// <summary>
	/// The RechargeVo money string is parsed as a float, e.g. "30" becomes 30f, and a non-numeric
	/// value throws before the SDK is called. The order id rides in customInfo, which the pay doc
	/// says UC returns to the game server after success; the player's level is sent as the grade.
	/// </summary>
	public override void OpenPay()
	{
		pay(false,float.Parse(Manager<RechargeVo>.GetIns().money),serverid,PlayerInfo.GetIns().userid,
		    PlayerInfo.GetIns().name,PlayerInfo.GetIns().lv.ToString(), Manager<RechargeVo>.GetIns().orderId.ToString(),string.Empty);
	}

	public override void ExitSDK()
	{
		exitSDK();
	}
	
	
	//5.1.1	设置日志打印级别
	public static void setLogLevel(int logLevel){
		object[] args = {logLevel};
		callSdkApi("setLogLevel", args);
	}
	
	//5.1.2	游戏方向设置接口
	public static void setOrientation(int orientation){
		object[] args = {orientation};
		callSdkApi("setOrientation", args);		
	}
	
	//5.1.3	启动界面设置接口
	public static void setLoginUISwitch(int loginUISwitch){
		object[] args = {loginUISwitch};
		callSdkApi("setLoginUISwitch", args);		
	}
	
	//5.2.2	初始化SDK
	public static void initSDK(bool debugMode, int loglevel, int cpId, int gameId, int serverId, string serverName, bool enablePayHistory, bool enableLogout){
		object[] args = {debugMode, loglevel, cpId, gameId, serverId, serverName, enablePayHistory, enableLogout};
		callSdkApi("initSDK", args);		
	}
	
	//5.2.3	用户登录
	public static void login(bool enableGameAccount, string gameAccountTitle){
		object[] args = {enableGameAccount, gameAccountTitle};
		callSdkApi("login", args);		
	}
	
	/**
	 * 同步登录结果到 UC SDK，告知登陆成功或者失败（CP必须调用！）
	 * 出于防刷机验证和配合UC系统统计（登录流失率等方面）的目的，登录成后必须调用。
	 * 未调用将导致您的游戏在UC开发者后台看不到新加的用户，更无法给用户推荐有趣游戏，影响产品收益。
	 * @param loginResultCode 0失败/1成功
	 * @param sid 成功后的临时会话令牌（失败则无此值）
	 */
	public static void setGameUserLoginResult(int loginResultCode, string sid){
		object[] args = {loginResultCode, sid};
		callSdkApi("setGameUserLoginResult", args);		
	}
	
	/**
	 * 获取本次登录的sid
	 * @return
	 */
	public static string getSid(){
		// Creates a fresh Java class handle for each call, disposed by the using block after the
		// static getSid result is read.
		log("Unity3D getSid calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			string sid = jc.CallStatic<string>("getSid");
			return sid;
		}
	}
	
	//5.2.6	切换用户
	public static void logout(){
		// An empty array is passed straight through as callSdkApi's params array, so Java receives
		// no arguments.
		object[] args = {};
		callSdkApi("logout", args);		
	}
	
	//5.2.9 创建浮动按钮
	public static void createFloatButton(){
		object[] args = {};
		callSdkApi("createFloatButton", args);
	}
	
	//5.2.10	显示/隐藏浮动按钮
	public static void showFloatButton(float x, float y, bool visible){
		object[] args = {x, y, visible};
		callSdkApi("showFloatButton", args);
	}
	
	//销毁浮动按钮
	public static void destroyFloatButton(){
		object[] args = {};
		callSdkApi("destroyFloatButton", args);
	}
	
	//5.2.11	通告用户切换当前游戏服务器
	public static void notifyZone(string zoneName, string roleId, string roleName){
		object[] args = {zoneName, roleId, roleName};
		callSdkApi("notifyZone", args);
	}
	
	//5.2.15	充值
	/**
	 * 应用充值
	 * @param allowContinuousPay	允许连续充值
	 * @param amount	充值金额（单位：元，必须为正整数，且为5元的倍数）
	 * @param serverId	支付完成后服务器 ID（如：一区为 1；二区为 2）
	 * @param roleId	充值角色 ID
	 * @param roleName	充值角色名
	 * @param grade		角色级别
	 * @param customInfo		身份信息（自定义字段，支付成功后 UC 服务器会将此信息返回给您服务器）
	 * @param notifyUrl 异步通知URL（官方未启用该方案）
	 */
	public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, 
	                       string grade, string customInfo, string notifyUrl){
		Debug.LogError("serverId = "+serverId+"   roleId = "+roleId+"   roleName = "+roleName+"   grade = "+grade+"   customInfo = "+customInfo);
		object[] args = {allowContinuousPay, amount, serverId, roleId, roleName, grade, customInfo, notifyUrl};
		callSdkApi("pay", args);
	}
	
	//5.2.17	UC币充值
	public static void uPointCharge(){
		object[] args = {};
		callSdkApi("uPointCharge", args);
	}
	
	//5.2.18	打开个人帐号中心
	public static void enterUserCenter(){
		object[] args = {};
		callSdkApi("enterUserCenter", args);
	}
	
	//5.2.19	打开业务
	//calendar 日历	notice 通知摘要	subscribes 我的预约
	public static void enterUI(string business){
		object[] args = {business};
		callSdkApi("enterUI", args);
	}
	
	//5.2.21	提交游戏数据
	public static void submitExtendData(string dataType, string dataStr){
		object[] args = {dataType, dataStr};
		callSdkApi("submitExtendData", args);
	}
	
	/// <summary>
	/// Builds a JSON role record (id, name, level, zone id and the region name for the player's
	/// area) and submits it under the "loginGameRole" type. Any exception while building or
	/// sending, including from the region lookup, is caught and dropped, so nothing is submitted
	/// and no error surfaces. Nothing happens when PlayerInfo.GetIns() returns null.
	/// </summary>
	public static void UCSubmitExtendData(){
		if (PlayerInfo.GetIns() != null) {
			try
			{
				JsonData jd = new JsonData();
				jd["roleId"] = PlayerInfo.GetIns().userid;
				jd["roleName"] = PlayerInfo.GetIns().name;
				jd["roleLevel"] = PlayerInfo.GetIns().lv;
				jd["zoneId"] = serverid;
				jd["zoneName"] = Manager<RegionMgr>.GetIns().GetRegionVoByRegionID(PlayerInfo.GetIns().area).RegionName;
				string dataStr = jd.ToJson();
				submitExtendData("loginGameRole", dataStr);
			}catch(Exception e){
			}
		}
	}
	
	//5.2.22	查询用户是否为 UC 会员
	//返回结果：调用 UCGameSdkCallback回调接口 onIsUCVip 方法
	public static void isUCVip(){
		object[] args = {};
		callSdkApi("isUCVip", args);
	}
	
	//5.2.23	获取用户UC会员信息
	//返回结果：调用 UCGameSdkCallback回调接口 onGetUCVipInfo 方法
	public static void getUCVipInfo(){
		object[] args = {};
		callSdkApi("getUCVipInfo", args);
	}
	
	//5.2.29	退出游戏
	public static void exitSDK(){
		object[] args = {};
		callSdkApi("exitSDK", args);
	}
	
	// ----------------------------内部方法----------------------------
	/**
	 * 调用SDK API
	 * @param apiName
	 * @param args
	 */
	private static void callSdkApi(string apiName, params object[] args){
		// Every wrapper funnels through here: it logs the API name, opens the Java class, and
		// calls the static method whose name matches apiName. The args are passed in array order,
		// so each wrapper's order must match the Java signature; the using block disposes the
		// class handle after each call.
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			jc.CallStatic(apiName, args);
		}
	}
	
	/**
	 * unity3d 输出log
	 * @param msg
	 */
	private static void log(string msg){
		// All SDK trace messages go out at warning level.
		Debug.LogWarning(msg);
	}	
	
}
