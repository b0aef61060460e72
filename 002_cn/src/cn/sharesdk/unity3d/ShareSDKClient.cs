namespace cn.sharesdk.unity3d
{
	/// <summary>
	/// 平台认证结果的委托
	/// </summary>
	/// <param name="state">操作状态</param>
	/// <param name="type">平台类型</param>
	/// <param name="error">额外描述，失败时存在(当前值为{"res":int,"desc":string},ShareSDK的错误代码在文档里可查)</param>
	public delegate void AuthResultEvent(ResponseState state, PlatformType type, System.Collections.Hashtable error);

	/// <summary>
	/// 获取用户信息结果的委托
	/// </summary>
	/// <param name="state">操作状态</param>
	/// <param name="type">平台类型(华为微博请参考腾讯微博)</param>
	/// <param name="result">请求的结果，成功时存在(返回值为与社交平台(除人人网)交互得到的原始返回内容)</param>
	/// <param name="error">返回成功但是数据解析异常时，存在(返回值为{"res":int,"desc":string},ShareSDK的错误代码在文档里可查)</param>
	public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type, System.Collections.Hashtable userInfo, System.Collections.Hashtable error);

	/// <summary>
	/// 分享结果的委托
	/// </summary>
	/// <param name="state">操作状态</param>
	/// <param name="type">平台类型（新浪微博分享结果回调中会有两次分享成功（分享到新浪微博和腾讯微博），平台类型分别为 PlatformType.SinaWeibo 和 PlatformType.TencentWeibo）</param>
	/// <param name="shareInfo">当前分享的信息，返回的信息与分享时提交的参数相关（返回为提交时用到的参数列表，还有额外的一个UtCallBackData字段）</param>
	/// <param name="error">额外描述，失败时存在(当前值为{"res":int,"desc":string},ShareSDK的错误代码在文档里可查)</param>
	/// <param name="end">是否分享已经完全结束（不论成功如何），这个值可以忽略，当前所有平台均不存在这个值为false的情况</param>
	public delegate void ShareResultEvent(ResponseState state, PlatformType type, System.Collections.Hashtable shareInfo, System.Collections.Hashtable error, bool end);

	/// <summary>
	/// 菜单箭头方向
	/// </summary>
	public enum MenuArrowDirection
	{
		/// <summary>
		/// Direction values are single bits, so several can be combined with OR.
		/// </summary>
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8,
		/// <summary>
		/// Any is 15, which is all four direction bits: 1 + 2 + 4 + 8.
		/// </summary>
		Any = 15,
		/// <summary>
		/// Unknown is int.MaxValue, which sets every bit a direction flag can use, so a bit test
		/// against it matches any direction.
		/// </summary>
		Unknown = 2147483647
	}

	/// <summary>
	/// 操作状态
	/// </summary>
	public enum ResponseState
	{
		/// <summary>
		/// 开始
		/// </summary>
		Begin = 0,

		/// <summary>
		/// 成功
		/// </summary>
		Success = 1,

		/// <summary>
		/// 失败
		/// </summary>
		Fail = 2,

		/// <summary>
		/// 取消
		/// </summary>
		Cancel = 3
	}
}
