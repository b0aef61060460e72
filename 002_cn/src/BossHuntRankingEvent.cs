/*
 * Closes the boss hunt ranking window when its close button is clicked; Start does nothing.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BossHuntRankingEvent : BaseEvent
{
    void Start()
    {
        
    }
    /// <summary>
    /// 关闭页面按钮
    /// </summary>
    public void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BossHuntRanking);
    }
}
