/*
 * Static front for the platform SDK. Each SDK call except RequestIdfa goes through GetPlat. On
 * first use GetPlat creates one AndroidUCPlatform, sets Main's channel and platform flags, and
 * attaches AndroidUCListener; later calls reuse the cached basePlat. Account-switch state lives in
 * two linked static flags.
 */
using System.Runtime.InteropServices;
using UnityEngine;


	public class OutMgr
	{
		//是否切换账号
		private static bool _isSwitchAccount;
		
		public static bool isOpenFirstLogin = true;
		
		/// <summary>
		/// Setting true also clears isOpenFirstLogin, and setting false sets it back to true. The
		/// two flags stay opposite only when written through this setter, since SwitchAccount
		/// writes isOpenFirstLogin directly.
		/// </summary>
		public static bool isSwitchAccount {
			set{
				isOpenFirstLogin = !value;
				_isSwitchAccount = value;
			}
			
			get{
				return _isSwitchAccount;
			}
		}
				
		public static bool isPlatLogOut = false; // 编辑器模式切换账号制造假login成功
		
		public static BasePlat basePlat;
		
		/// <summary>
		/// 获取平台
		/// </summary>
		/// <returns> BasePlat对象</returns>
		public static BasePlat GetPlat ()	
		{
			// Once basePlat is cached, the channel, flags and listener setup below is skipped. It
			// runs again only if basePlat is null.
			if (basePlat != null) {
				return basePlat;
			}
				Main.platformChannel = 1104;
				basePlat = new AndroidUCPlatform();
				
				Main.isInitPlat = true;
				
				Main.isEixtPlat = true;
				// Adds the listener component to the object GameTools.GetMain returns, and only on
				// this first-setup path.
				GameTools.GetMain().AddComponent<AndroidUCListener>();
				return basePlat;
    }
		
		//初始化SDK
		public static void InitSDK ()
		{
			GetPlat().InitSDK();
		}
		
		// 推出SDK
		public static void ExitSDK ()
		{
			GetPlat().ExitSDK();
		}
		
		// 防沉迷
		public static void AntiAddictionQuery()
		{
			GetPlat().AntiAddictionQuery();
		}
		
		/// <summary>
		/// 进入游戏调用SDK
		/// </summary>
		public static void OpenUserLoad()
		{
			UnityEngine.Debug.LogError("OpenUserLoad");
			GetPlat().OpenUserLoad();
		}
		
		/// <summary>
		/// 切换账号
		/// </summary>
		public static void SwitchAccount()
		{
			UnityEngine.Debug.LogError("SwitchAccount");
			// Clears the first-login flag and the stored UID before asking the platform to switch.
			OutMgr.isOpenFirstLogin = false;
			PlatSDKInfo.UID = string.Empty;

				GetPlat().SwitchAccount();
		}	
		
		public static void SendLoginByOtherPlat()
		{
			GetPlat().SendLoginByOtherPlat();
		}
		
		public static void SendGetUserName()
		{
			GetPlat().SendGetUserName();
		}
		
		public static void SendEnterGameByOtherPlat()
		{
			GetPlat().SendEnterGameByOtherPlat();
		}
		
		/// <summary>
		/// 充值
		/// </summary>
		
		public static void SendRecharge(string index)
		{
			Debug.Log("outmgr sendRecharge");
			GetPlat().SendRecharge(index);
		}
		
		public static void OpenPay()
		{
			Debug.Log("outmgr call openpay");
			GetPlat().OpenPay();
		}
		
		/// <summary>
		/// 登录错误码
		/// </summary>
		public static void HandleLoginErrorCode(int code)
		{
			GetPlat().HandleLoginErrorCode(code);
		}

		
		/// <summary>
		/// 打开平台用户中心
		/// </summary>
		public static void OpenPlatUserCenter()
		{
			GetPlat().OpenPlatUserCenter();
		}
		
		//平台退出弹出框
		public static void ShowExitDialog()
		{
			GetPlat().ShowExitDialog();
		}
		
		private delegate void HandleInitSDK();
	
		[DllImport( "__Internal", EntryPoint = "_callObjC" )]
   
    		private static extern void _callObjC();
		
		/// <summary>
		/// 请求Idfa
		/// </summary>
		public static void RequestIdfa()
		{
			// Reads Unity's device unique identifier instead of calling into the platform.
			Utility.idfa = SystemInfo.deviceUniqueIdentifier;
		}
	}
