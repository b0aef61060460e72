/*
 * After the break-array reward is confirmed, closes this window and, 0.5 s later, shows the
 * training window's array level chooser. It also hides two background objects, found by name under
 * trainingBreakArrayLG. Show and Close only call the base.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 打破战阵 奖励
/// </summary>
public class BreakArrayRewardEvent : BaseEvent
{
    public override void Show()
    {
        base.Show();
    }
    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// 确定按钮 回调
    /// </summary>
    void OnConfirmBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BreakArrayReward);//关闭本窗口
        Invoke("delayShowChooseArray",0.5f);//延迟0.5秒显示战阵层数
    }
    void delayShowChooseArray()
    {
        TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        // Each object is looked up by name, so a renamed child in that hierarchy breaks this
        // lookup.
        GameTools.GetGameObject("ChooseArrayLevel",trainingWnd.trainingBreakArrayLG).SetActive(true);//带战阵选项的战阵层数
        GameTools.GetGameObject("BackScene",trainingWnd.trainingBreakArrayLG).SetActive(false);//背景区分隔符
        GameTools.GetGameObject("roundLabel_BackScene",trainingWnd.trainingBreakArrayLG).SetActive(false);//背景区和圆
    }
}
