/*
 * Plays the single-recruit reveal and handles its buttons. The first Show spawns a particle effect
 * and delays the panel slide-in by 1.7 s; later shows slide in at once. The slide moves the main
 * panel from y 1200 to 0 in 0.5 s. MoveEnd then clears the WndMgr showing flag that Show set and
 * may broadcast a beginner-guide event. Close destroys the effect and releases the recruited card
 * asset.
 */
using System;
using UnityEngine;

public class RecruitEvent : BaseEvent
{
    /// <summary>
    /// Set true by OnHighFrameClick and never reset in this class; it is public static, so it stays
    /// readable after the window toggles.
    /// </summary>
    public static bool getSoulHightFrameBtn = false;
    /// <summary>
    /// True only until the first Show, so the particle effect plays once per component instance.
    /// </summary>
    private bool isRecrute = true;
    private GameObject particle;
    private GameObject particle_prefab;
    private GameObject recruit_main_panel;
    public static bool recruitCollisionDown = false;
    private RecruitWnd wnd;

    private void BeginnersGuideBroadcast()
    {
        BeginnerGuideWnd wnd = (BeginnerGuideWnd) WndMgr.Instance().GetWnd(0x218);
        // Only broadcasts while the strong guide is unfinished; a missing guide window skips it.
        if ((wnd != null) && !wnd.isStrongGuideFinished)
        {
            BeginnersGuideMessenger.Broadcast<bool>(2, true);
        }
    }

    private void ClearParticle()
    {
        if (this.particle != null)
        {
            UnityEngine.Object.Destroy(this.particle);
        }
        // Only the spawned instance is destroyed; the prefab reference is just dropped. Unity's
        // null check treats a destroyed object as null, so repeat calls skip Destroy.
        this.particle_prefab = null;
    }

    private void Start()
    {
        this.wnd = (RecruitWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_RECRUIT);
    }

    public override void Close()
    {
        base.Close();
        this.ClearParticle();
        System.Collections.IDictionary mixData = BaseData.GetInst().GetMixData(this.wnd.soulOrFollId);
        // Releases the asset keyed by cardID of the current soulOrFollId entry.
        PrefabMgr.Instance().DelAsset(mixData["cardID"].ToString(), false);
    }

    private void DelayShow()
    {
        this.recruit_main_panel.SetActive(true);
        this.recruit_main_panel.transform.localPosition = new Vector3(0f, 1200f, -30f);
        iTween.MoveTo(this.recruit_main_panel, iTween.Hash(new object[] { "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic }));
        // MoveEnd fires after 0.5 s to match the tween time, and the recruit collider stays
        // disabled until setCollider runs 2.2 s later.
        base.Invoke("MoveEnd", 0.5f);
        this.wnd.recruitCollision.collider.enabled = false;
        base.Invoke("setCollider", 2.2f);
    }

    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        this.wnd.ShowCompleted();
        this.BeginnersGuideBroadcast();
    }

    private void OnContinueBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_RECRUIT);
    }

    private void OnFollListBtnClick()
    {
        // Hides all windows and clears the showing flag before opening the disciple list on its
        // follower panel.
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        DiscipleWnd wnd = (DiscipleWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE);
        if (wnd != null)
        {
            wnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
        }
    }

    private void OnGameSharingBtnClick()
    {
        System.Collections.IDictionary mixData = BaseData.GetInst().GetMixData(this.wnd.soulOrFollId);
        string text = mixData["name"].ToString();
        string content = BaseData.GetInst().GetTips(0x312de, text, GameTools.GetShareUrlText);
        // Share text is tip 0x312de filled with the recruited entry's name and the share URL text.
        GameTools.GetMain().GetComponent<Main>().CallShare(content, "擎天柱 OnLine", "test description", GameTools.GetShareUrl, Convert.ToString((int) 2), GameTools.GetShareUrl, "擎天柱 OnLine", string.Empty, Main.shareTypes, "ScreenShot.png");
    }

    private void OnHighFrameClick()
    {
        getSoulHightFrameBtn = true;
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_RECRUIT);
        GameObject current = UICamera.currentTouch.current;
        if (current != null)
        {
            // The touched object's UIData must hold an int resource ID, or the cast throws.
            int num = (int) current.transform.GetComponent<UIData>().Data;
            FollowerInfoWnd wnd = (FollowerInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd != null)
            {
                wnd.ShowInfo(num, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
        }
    }

    private void OnRecruitCollisionClick()
    {
        recruitCollisionDown = true;
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_RECRUIT);
        GameObject current = UICamera.currentTouch.current;
        // Unlike OnHighFrameClick, this checks Data rather than the touched object for null.
        if (current.transform.GetComponent<UIData>().Data != null)
        {
            int num = (int) current.transform.GetComponent<UIData>().Data;
            FollowerInfoWnd wnd = (FollowerInfoWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd != null)
            {
                wnd.ShowInfo(num, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
        }
    }

    private void OnSoulListBtnClick()
    {
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        DiscipleWnd wnd = (DiscipleWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE);
        if (wnd != null)
        {
            wnd.ShowCertainPanel(DiscipleWnd.ShowType.Soul);
        }
    }

    private void setCollider()
    {
        this.wnd.recruitCollision.collider.enabled = true;
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        this.recruit_main_panel = GameTools.GetGameObject("recruit_main_panel", base.gameObject);
        if (this.isRecrute)
        {
            this.ClearParticle();
            GameObject root = Utility.GetRoot();
            this.particle_prefab = PrefabMgr.Instance().GetPrefab("zhao_mu_di_zi");
            this.particle = GameTools.AddPrimaryChild(root, this.particle_prefab);
            base.Invoke("DelayShow", 1.7f);
        }
        else
        {
            this.DelayShow();
        }
        this.isRecrute = false;
    }
}
