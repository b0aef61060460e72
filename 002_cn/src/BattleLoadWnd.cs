using UnityEngine;

/// <summary>
/// BattleLoadWnd界面脚本
/// </summary>
public class BattleLoadWnd : BaseWnd
{
	/// <summary>
	/// Adds no state; the window is built entirely by BaseWnd.Initialize.
	/// </summary>
	public BattleLoadWnd () {
	}

	/// <summary>
	/// 初始化页面上外部访问需要得到元素
	/// </summary>
	public override void InitEvent () {
	}
}
