/*
 * Runs the weekend last-hit boss window. Show caches the boss and reward windows, listens for boss
 * info and other-lineup replies, resets the hunt panel clip after 0.1 s, and hides the training
 * window's player object. Viewing a lineup sets a static flag and sends a view request, and the
 * reply opens the OtherSideLineUp window. Either box click stores a box id under the PlayerPrefs
 * key "LastBossFightBoxId", then opens the reward window and fills it 0.55 s later.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 周末最后一击
/// </summary>
public class LastBossFightingEvent : BaseEvent
{
    private LastBossFightingWnd lastBossWnd;

    private LastBossFightRewardWnd lastBossRewardWnd;

    private OtherSideLineUpWnd otherSideLineUpWnd;

    /// <summary>
    /// 对最后一击 boss武将 图片资源是否是第一次加载
    /// </summary>
    public static bool LastBossFightLineUpDown = false;

    public override void Show()
    {
        base.Show();
        lastBossWnd = (LastBossFightingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LastBOSS_FIGHTING);
        lastBossRewardWnd = (LastBossFightRewardWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LastBossFightReward);
        Messenger.AddListener(EventID.BOSSINFO_UPDATE, GetBossCaseInfo);
        Messenger.AddListener(EventID.COMBAT_VIEW_OTHER_INFO, getBossTenLineUp);
        // The clip reset is delayed 0.1 s rather than done during Show.
        Invoke("WaitOtherWnd", 0.1f);

        TrainingWnd trainWnd= (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        if (trainWnd != null)
        {
            // Only runs when the training window is open.
            trainWnd.setPlayerObject(false);
        }
    }

    private void WaitOtherWnd()
    {
        GameTools.ResetPanelClip_Origin(lastBossWnd.HuntInfoPanel, true);
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.BOSSINFO_UPDATE, GetBossCaseInfo);
        Messenger.RemoveListener(EventID.COMBAT_VIEW_OTHER_INFO, getBossTenLineUp);
    }

    // 首次发送协议后 回调的界面刷新操作
    public void GetBossCaseInfo()
    {
        lastBossWnd.ShowLastBossFightPanel();
    }

    /// <summary>
    /// 关闭周末boss战 Ui界面
    /// </summary>
    public void OnClickClose()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LastBOSS_FIGHTING);//关闭本地窗口
    }

    /// <summary>
    /// 打开 对方队伍阵容 事件
    /// </summary>
    public void getBossTenLineUp()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_OtherSideLineUp);
    }

    /// <summary>
    /// 点击查看对方阵容
    /// </summary>
    public void OnClickZhenrong()
    {
        LastBossFightLineUpDown = true;
        GameObject obj = UICamera.currentTouch.current;
        // The boss data sits on the button's parent and is turned into a lineup index by the
        // window before the request is sent.
        UIData data = obj.transform.parent.GetComponent<UIData>();
        CombatBossVo _LastBossFight = (CombatBossVo)data.Data;
        int _indexID = lastBossWnd.GetOtherSideLineUpIndexByData(_LastBossFight);
        SessionMgr.Instance().SendBeatBossView(_indexID);//向后台 请求boss武将ID 并接受阵容信息
    }

    /// <summary>
    /// 点击打开最后一击 胜利宝箱王宫
    /// </summary>
    public void OnClickEndHitBossBox()
    {
        // Here the UIData is two levels up and holds the box id as an int; the id is stored before
        // the reward window opens.
        GameObject obj = UICamera.currentTouch.current;
        UIData data = obj.transform.parent.parent.GetComponent<UIData>();
        if (data == null)
        {
            return;
        }
        int _lastBossID = (int)data.Data;
        PlayerPrefs.SetInt("LastBossFightBoxId", _lastBossID);
        LastBossFightRewardWnd lastBossRewardWnd = (LastBossFightRewardWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LastBossFightReward);//打开本地窗口
        if (lastBossRewardWnd != null)
        {
            StartCoroutine(ShowSignAward(lastBossRewardWnd));
        }
    }

    IEnumerator ShowSignAward(LastBossFightRewardWnd bossReward)
    {
        yield return new WaitForSeconds(0.55f);
        bossReward.showLastBossFightRewardPanel();
    }

    /// <summary>
    /// 点击打开最后一击 前三王宫
    /// </summary>
    public void OnClickHitBossBox()
    {
        // Here the parent's UIData holds a CombatBossVo, and its boxId goes under the same
        // PlayerPrefs key; a missing UIData does nothing.
        GameObject obj = UICamera.currentTouch.current;
        UIData data = obj.transform.parent.GetComponent<UIData>();
        if (null != data)
        {
            CombatBossVo _data = (CombatBossVo)data.Data;
            PlayerPrefs.SetInt("LastBossFightBoxId",_data.boxId);
            LastBossFightRewardWnd lastBossRewardWnd = (LastBossFightRewardWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LastBossFightReward);//打开本地窗口
            if (lastBossRewardWnd != null)
            {
                StartCoroutine(ShowSignAward(lastBossRewardWnd));
            }
        }
    }
}
