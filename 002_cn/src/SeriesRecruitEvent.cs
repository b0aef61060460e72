/*
 * Plays the series-recruit reveal and handles its buttons. The first Show hides the info panel,
 * spawns a particle effect and runs DelayShow after 1.7 s; later shows schedule it with no delay.
 * DelayShow clears the showing flag, slides the panel in, fades the mask to 75% black and resets
 * the list panel clip 0.1 s later. Close destroys the effect and releases the head asset of every
 * follower in MallMgr's follower list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeriesRecruitEvent : BaseEvent
{
    /// <summary>
    /// True only until the first Show, so the effect plays once per component instance.
    /// </summary>
    private bool isRecrute = true;
    private GameObject particle;
    private GameObject particle_prefab;
    private SeriesRecruitWnd seriesRecruitWnd;
    private GameObject SeriesRecruit_info_mask;
    private GameObject SeriesRecruit_info_panel;

    private void ClearParticle()
    {
        if (this.particle != null)
        {
            UnityEngine.Object.Destroy(this.particle);
        }
        this.particle_prefab = null;
    }

    public override void Close()
    {
        base.Close();
        this.ClearParticle();
        List<FollowerVo> list = Manager<MallMgr>.GetIns().GetFollowerList();
        // Each follower's headID asset is released; an empty list releases nothing.
        for (int i = 0; i < list.Count; i++)
        {
            System.Collections.IDictionary mixData = BaseData.GetInst().GetMixData(list[i].resId);
            PrefabMgr.Instance().DelAsset(mixData["headID"].ToString(), false);
        }
    }

    private void DelayShow()
    {
        WndMgr.Instance().SetShowing(false);
        this.SeriesRecruit_info_panel.SetActive(true);
        // MoveFrom animates from y 2 back to the panel's current position over 0.5 s.
        iTween.MoveFrom(this.SeriesRecruit_info_panel, iTween.Hash(new object[] { "y", 2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic }));
        // Mask alpha starts at 0 so the tween fades it up to 0.75.
        this.SeriesRecruit_info_mask.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0f);
        TweenColor.Begin(this.SeriesRecruit_info_mask, 0.5f, new Color(0f, 0f, 0f, 0.75f));
        base.Invoke("WaitOtherWnd", 0.1f);
    }

    public void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(0x224);
    }

    public void OnSeriesRecruitBtnClick()
    {
        WndMgr.Instance().CloseWnd(0x224);
        // recruitType picks both the gold floor and the request argument, in reverse order: 0
        // needs 0x708 (1800) and sends 2, 1 needs 900 and sends 1, 2 needs 0x5a (90) and sends 0.
        // For example, type 1 with 899 gold opens the recharge dialog. Any other type sends
        // nothing, and the window is closed first in every case.
        if (MarketEvent.recruitType == 0)
        {
            if (PlayerInfo.GetIns().gold < 0x708)
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
            }
            else
            {
                SessionMgr.Instance().SendFollowerSeriesRecruit(2);
            }
        }
        else if (MarketEvent.recruitType == 1)
        {
            if (PlayerInfo.GetIns().gold < 900)
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
            }
            else
            {
                SessionMgr.Instance().SendFollowerSeriesRecruit(1);
            }
        }
        else if (MarketEvent.recruitType == 2)
        {
            if (PlayerInfo.GetIns().gold < 0x5a)
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
            }
            else
            {
                SessionMgr.Instance().SendFollowerSeriesRecruit(0);
            }
        }
    }

    public void OnSeriesRecruitHighFrame()
    {
        GameObject current = UICamera.currentTouch.current;
        // The UIData sits two levels above the touched object and must hold a FollowerVo.
        UIData component = current.transform.parent.parent.GetComponent<UIData>();
        if (component != null)
        {
            FollowerVo data = (FollowerVo) component.Data;
            FollowerInfoWnd wnd = (FollowerInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd != null)
            {
                wnd.ShowInfo(data.resId, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
        }
    }

    private void Start()
    {
        this.seriesRecruitWnd = (SeriesRecruitWnd) WndMgr.Instance().GetWnd(0x224);
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        this.SeriesRecruit_info_panel = GameTools.GetGameObject("SeriesRecruit_info_panel", base.gameObject);
        this.SeriesRecruit_info_mask = GameTools.GetGameObject("SeriesRecruit_info_mask", base.gameObject);
        if (this.isRecrute)
        {
            this.SeriesRecruit_info_panel.SetActive(false);
            this.ClearParticle();
            GameObject root = Utility.GetRoot();
            this.particle_prefab = PrefabMgr.Instance().GetPrefab("zhao_mu_di_zi");
            this.particle = GameTools.AddPrimaryChild(root, this.particle_prefab);
            base.Invoke("DelayShow", 1.7f);
        }
        else
        {
            // Later shows still go through Invoke rather than calling DelayShow directly.
            base.Invoke("DelayShow", 0f);
        }
        this.isRecrute = false;
    }

    private void WaitOtherWnd()
    {
        GameTools.ResetPanelClip_Origin(this.seriesRecruitWnd.seriesRecruit_info_ListPanel, true);
    }
}
