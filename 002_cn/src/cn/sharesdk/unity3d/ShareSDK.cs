using UnityEngine;
using System.Collections;

namespace cn.sharesdk.unity3d
{
	/// <summary>
	/// A static wrapper over the SDK. Every call reaches the SDK only on Android and does nothing
	/// on other platforms.
	/// </summary>
	public class ShareSDK:MonoBehaviour
	{
		void _callback (string data)
		{
			// Callback data is forwarded only on Android; elsewhere it is dropped.
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().onActionCallback(data);
			}
		}
		
		/**
	 * 初始化回调对象名称，可选方法，如不调用，则为 @"Main Camera"
	 */
		public static void setCallbackObjectName (string objectName)
		{
			if (objectName == null) {
				objectName = "Main Camera";
			}
			
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().setGameObject(objectName);
			}
		}
		
		/**
     * 初始化SDK
     * <p>
     * 本方法应在setCallbackObjectName之后，并在分享授权之前调用<br>
     * <i>object-c</i> 中以宏方式实现：SSDK_app_key
     * <i>java</i> 中对应于AndroidManifest.xml文件中的meta-data元素中的value属性
     * <i>wp8</i> 中对应于WPAppManifest.xml中引用的ShareSDK.xml文件中的AppId节点
     * 
     * @param appKey (必填)
     */
		public static void open (string appKey)
		{
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().initSDK(appKey);
			}
		}
		
		/**
	 * 关闭SDK
	 */
		public static void close ()
		{
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().stopSDK();
			}
		}
		
		/**
     * 设置各平台的appId和AppSecret，此为可选方法
     * <p>
     * @param type 此参数可在PlatformType类中查找
     * @param configInfo 各平台的AppID和AppSecres，此参数可在附录中《各平台appKey命名规则》查看,
     * <i>object-c</i> 应与宏 SSDK_platform_config_xxx 或 SSDK_platform_getui_xxx 保持一致
     * <i>java</i> 应与res/values/strings.xml中相应平台的配置属性保持一致
     * <i>wp8</i> 应与ShareSDK.xml中的PlatformConfig平台的Settings字典保持一致
     */
		public static void setPlatformConfig (PlatformType type,Hashtable configInfo)
		{
			if (Application.platform == RuntimePlatform.Android) {
				// type is sent as its int value, so PlatformType values must match the numbering
				// the native side expects.
				AndroidUtils.getInstance().setPlatformConfig((int)type, configInfo);
			}
		}
		
		/**
     * 用户授权
     * <p>
     * <i>object-c</i>对应于ShareSDK.h文件中的- (BOOL)authWithType:(enum SSDKPlatformType)type;方法
     * <i>java</i>对应于platform接口中平台的authorize方法
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.authorize方法
     * <p>
     * @param type 此参数可在PlatformType类中查找
     * @param ResultEvent 结果回调委托
     */
		public static void authorize (PlatformType type, AuthResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().authorize((int)type, resultHandler);
			}
		}
		
		/**
     * 取消用户授权<br>
     * 此功能为可选功能，用户可以在直接调用authorize进行授权。如果已经授权了，会自动取消授权，然后再重新授权。<br>
     * <p>
     * <i>object-c</i>对应于 ShareSDK.h文件中的+ (void)cancelAuthWithType:(enum SSDKPlatformType)type;方法
     * <i>java</i>对应于platform接口中平台的removeAccount方法
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.cancelAuthorize方法
     * @param type 此参数可在PlatformType类中查找
     */
		public static void cancelAuthorie (PlatformType type)
		{
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().removeAccount((int)type);
			}
		}
		
		/**
     * 判断用户是否已经授权
     * <p>
     * <i>object-c</i>对应于 ShareSDK.h文件中的+ (SSDKAuthEngine *)currentAuthEngineWithType:(enum SSDKPlatformType)type方法
     * <i>java</i>对应于platform接口中平台的isValid方法
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.isValid属性
     * <p>
     * @param type 此参数可在PlatformType类中查找
     * @return 判断用户是否授权
     */
		public static bool hasAuthorized (PlatformType type)
		{
			if (Application.platform == RuntimePlatform.Android) {
				return AndroidUtils.getInstance().isValid((int)type);
			}
			
			// Off Android this always returns false.
			return false;
		}
		
		/**
     * 获取用户个人信心，包括授权、昵称、头像、性别等
     *
     * @param type 此参数可在PlatformType类中查找
     * @param ResultEvent 结果回调委托
     */
		public static void getUserInfo (PlatformType type, GetUserInfoResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().showUser((int)type, resultHandler);
			}
		}
		
		/**
     * 分享指定平台
     * <p>
     * <i>object-c</i>对应于ShareSDK.h文件中的- (void)shareContent:(NSDictionary *)content type:(enum SSDKPlatformType)type result:(void (^)(SSDKResponseState state, NSDictionary *data,SSDKContentEntity *contentEntity, NSError *error))result;方法
     * 和- (void)showShareActionSheetForType:(enum SSDKPlatformType)type content:(NSDictionary *)content statusBarTips:(BOOL)statusBarTips result:(void (^)(SSDKResponseState state, NSDictionary *data, SSDKContentEntity *contentEntity, NSError *error))result;方法
     * <i>java</i>对应于platform接口中平台的share方法
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.ShareContentAsync方法
     * <p>
     * @param type 此参数可在PlatformType类中查找
     * @param ResultEvent 结果回调委托
     */
		public static void shareContent (PlatformType type, Hashtable content, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().share((int)type, content, resultHandler);
			}
		}
		
		/**
     * 一键分享指定平台列表
     * <p>
     * <i>object-c</i>对应于ShareSDK.h文件中的+ (void)oneKeyShareContent:(NSArray *)types content:(NSDictionary *)content shareParams:(NSDictionary *)shareParams inView:(BOOL)inView oneKeyShareCallback:(SSDKOneKeyShareResultEvent)callback;方法
     * <i>java</i>对应于OneKeyShareSDK接口中的setPlatformConfigList
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.ShareContentAsync方法
     * <p>
     * @param limits 此参数可在PlatformType类中查找
     * @param ResultEvent 结果回调委托
     */
		public static void oneKeyShareContent (PlatformType[] types, Hashtable content, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.Android) {
				// Each platform gets its own share call with the same content and handler. An
				// empty array shares nothing, and a null one throws on Android.
				foreach (PlatformType st in types) {
					AndroidUtils.getInstance().share((int)st, content, resultHandler);
				}
			}
		}
		
		/**
     * 弹出一键分享菜单
     * <p>
     * <i>object-c</i>对应于ShareSDK.h文件中的+ (void)oneKeyShareContent:(NSArray *)types content:(NSDictionary *)content shareParams:(NSDictionary *)shareParams inView:(BOOL)inView oneKeyShareCallback:(SSDKOneKeyShareResultEvent)callback;方法
     * <i>java</i>对应于OneKeyShareSDK接口中的showShareMenu方法
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.ShareContentAsync方法
     * <p>
     * @param limits 此参数可在PlatformType类中查找
     * @param x,y 分享菜单在视图中的位置
     * @param direction 分享菜单箭头方向
     * @param statusBarTips 分享结果提示是否显示在状态栏中
     * @param ResultEvent 结果回调委托
     */
		public static void showShareMenu (PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction,ShareResultEvent resultHandler)
		{
			// On Android, types, x, y and direction are ignored; only content and the handler are
			// passed on.
			if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().onekeyShare(content, resultHandler);
			}
		}
		
		/**
     * 展现分享菜单
     * <p>
     * <i>object-c</i>对应于+ (void)showShareActionSheetForType:(enum SSDKPlatformType)type content:(NSDictionary *)content statusBarTips:(BOOL)statusBarTips result:(void (^)(SSDKResponseState state, NSDictionary *data, SSDKContentEntity *contentEntity, NSError *error))result;方法
     * <i>java</i>对应于OneKeyShareSDK接口中的showShareView方法
     * <i>wp8</i>对应于相应分享模块的ShareSDK.Platform.ShareContentAsync方法
     * <p>
     * @param type 此参数可在PlatformType类中查找
     * @param statusBarTips 分享结果提示是否显示在状态栏中
     * @param ResultEvent 结果回调委托
     */
		public static void showShareView (PlatformType type, Hashtable content, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.Android) {
				// type is not passed on Android, so this opens the same menu as showShareMenu.
				AndroidUtils.getInstance().onekeyShare(content, resultHandler);
			}
		}
	}
}
