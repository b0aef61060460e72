/*
 * Controls the disciple window, which has a follower panel and a soul panel. Show registers
 * Messenger listeners that pass follower and soul changes to DiscipleWnd; Close removes the same
 * six. Opening is chained through timed Invokes: 0.6 s, then 0.5 s, then a 0.5 s slide, then
 * ShowCompleted about 1.6 s after Show. Row buttons read a FollowerVo from a UIData component
 * above the clicked object and open other windows. A transfer request can wait on bag data through
 * isEnterTransfer and selectFoll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiscipleEvent : BaseEvent
{
    DiscipleWnd wnd;
    bool isInit;

    private GameObject disciplePanel;

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        // The window is looked up only on the first Show; later Shows reuse it.
        if (!isInit)
        {
            isInit = true;
            wnd = (DiscipleWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DISCILE);
        }
        
        // Added on every Show and removed in Close. Show and Close must stay paired, or handlers
        // would be registered twice.
        Messenger.AddListener<int>(EventID.UPDATESOUL, OnSoulUpdateDelegate);
        Messenger.AddListener<int>(EventID.DELSOUL, OnDeleteSoulDelegate);
        Messenger.AddListener<int>(EventID.ADDFOLLOWER, OnAddFollDelegate);
        Messenger.AddListener<int>(EventID.UPDATEFOLLOWER, OnUpdateFollDelegate);
        Messenger.AddListener<int>(EventID.DELFOLLOWER, OnDeleteFollDelegate);
        Messenger.AddListener(EventID.NetBagData, OnGetBagInfoDelegate);

        disciplePanel = GameTools.GetGameObject("disciple_panel", gameObject);

        objFollPanel = GameTools.GetGameObject("Disciple_Obj_FollPanel", gameObject);
        objSoulPanel = GameTools.GetGameObject("Disciple_Obj_SoulPanel", gameObject);
        
        // The manager stays in the showing state from here until MoveEnd.
        Invoke("WaitOtherWnd", 0.6f);
    }

    void WaitOtherWnd()
    {
        Invoke("BeginMove", 0.5f);
    }
	
	void BeginMove()
    {
        disciplePanel.SetActive(true);
        // MoveFrom starts the panel 2 units lower on y and eases it back up over 0.5 s. MoveEnd is
        // invoked after the same 0.5 s.
        iTween.MoveFrom(disciplePanel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeOutCubic"));
        
        Music.getInit().PlaySound("FaerieShow");
        
        Invoke("MoveEnd", 0.5f);
    }

    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    public override void Close()
    {
        Messenger.RemoveListener<int>(EventID.UPDATESOUL, OnSoulUpdateDelegate);
        Messenger.RemoveListener<int>(EventID.DELSOUL, OnDeleteSoulDelegate);
        Messenger.RemoveListener<int>(EventID.ADDFOLLOWER, OnAddFollDelegate);
        Messenger.RemoveListener<int>(EventID.UPDATEFOLLOWER, OnUpdateFollDelegate);
        Messenger.RemoveListener<int>(EventID.DELFOLLOWER, OnDeleteFollDelegate);
        Messenger.RemoveListener(EventID.NetBagData, OnGetBagInfoDelegate);

        base.Close();
    }

    /// <summary>
    /// A soul and the follower with the same resource id share one refresh. The follower row is
    /// refreshed by its instance id when one exists.
    /// </summary>
    void OnSoulUpdateDelegate(int resID)
    {
        wnd.OnUpdateSoul(resID);
        FollowerVo vo = Manager<FollowerMgr>.GetIns().GetFoll(resID);
        if (vo != null)
        {
            wnd.OnUpdateFoll(vo.instId);
        }
    }
    void OnDeleteSoulDelegate(int resID)
    {
        wnd.OnDeleteSoul(resID);
        FollowerVo vo = Manager<FollowerMgr>.GetIns().GetFoll(resID);
        if (vo != null)
        {
            wnd.OnUpdateFoll(vo.instId);
        }
    }
    void OnAddFollDelegate(int insID)
    {
        FollowerVo vo = Manager<FollowerMgr>.GetIns().GetFollower(insID, false);
        if (vo != null)
        {
            // This local wnd hides the field, so the follower list refresh below uses this.wnd.
            RecruitWnd wnd = (RecruitWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_RECRUIT);
            if (wnd == null)
            {
                return;
            }

            wnd.ShowWnd(vo, -1);
            wnd.SetGridButton(vo.resId, true);

            //刷新徒弟列表
            this.wnd.OnAddFoll(insID);
        }
    }
    void OnUpdateFollDelegate(int insID)
    {
        wnd.OnUpdateFoll(insID);
        FollowerVo vo = Manager<FollowerMgr>.GetIns().GetFollower(insID, false);
        if (vo != null)
        {
            wnd.OnUpdateSoul(vo.resId);
        }
    }
    /// <summary>
    /// The follower is read from the window's own items, not from FollowerMgr, to find which soul
    /// to refresh.
    /// </summary>
    void OnDeleteFollDelegate(int insID)
    {
        wnd.OnDeleteFoll(insID);
        FollowerVo vo = wnd.GetFollInItem(insID);
        if (vo != null)
        {
            wnd.OnUpdateSoul(vo.resId);
        }
    }

    private bool isEnterTransfer = false;
    private FollowerVo selectFoll;
    /// <summary>
    /// Runs on every bag-data event. The transfer window opens only if a transfer click was waiting
    /// for this data. The flag is cleared in every case.
    /// </summary>
    void OnGetBagInfoDelegate()
    {
        if (this.isEnterTransfer)
        {
            TransferWnd wnd = (TransferWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRANSFER);
            if (wnd != null)
            {
                wnd.SetFoll(this.selectFoll);
            }
        }
        this.isEnterTransfer = false;
    }

    GameObject objFollPanel;
    GameObject objSoulPanel;
    void OnFollOptBtnClick()
    {
        this.wnd.SetFollActive();
        this.wnd.ClearFollList();
        this.wnd.SetFollPage(0);
        // The soul panel slides 1.5 units left over 0.3 s. SoulPanelMoveEnd runs 0.4 s later,
        // after the slide ends.
        iTween.MoveTo(objSoulPanel, iTween.Hash("x", -1.5f, "time", 0.3f, "easeType", "easeOutQuad"));

        Invoke("SoulPanelMoveEnd", 0.4f);
    }
    void SoulPanelMoveEnd()
    {
        // Puts the panel's local x back to 0 so it is in place the next time it is shown, then
        // hides it and slides the follower panel in from x = 1.5.
        objSoulPanel.transform.localPosition = new Vector3(0, objSoulPanel.transform.localPosition.y, objSoulPanel.transform.localPosition.z);
        this.wnd.HideSoulPanel();
        this.wnd.LoadingFollPanel(true);
        iTween.MoveFrom(objFollPanel, iTween.Hash("x", 1.5f, "time", 0.3f, "easeType", "easeInQuad"));
    }
    void OnSoulOptBtnClick()
    {
        this.wnd.SetSoulActive();
        this.wnd.ClearSoulList();
        this.wnd.SetSoulPage(0);

        iTween.MoveTo(objFollPanel, iTween.Hash("x", -1.5f, "time", 0.3f, "easeType", "easeOutQuad"));
        Invoke("FollPanelMoveEnd", 0.4f);
    }

    void FollPanelMoveEnd()
    {
        objFollPanel.transform.localPosition = new Vector3(0, objFollPanel.transform.localPosition.y, objFollPanel.transform.localPosition.z);
        this.wnd.HideFollPanel();
        this.wnd.LoadingSoulPanel(true);
        iTween.MoveFrom(objSoulPanel, iTween.Hash("x", 1.5f, "time", 0.3f, "easeType", "easeInQuad"));
    }

    public void OnBreakOutBtnClick()
    {
        GameObject go = UICamera.currentTouch.current;
        // The row's UIData sits two levels above the clicked button and holds the FollowerVo for
        // that row.
        UIData ud = (UIData)go.transform.parent.parent.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }

        BreakOutWnd wnd = (BreakOutWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_BREAKOUT);
        if (wnd == null)
        {
            return;
        }

        wnd.SetFoll((FollowerVo)ud.Data);
    }
    public void OnTransferBtnClick()
    {
        GameObject go = UICamera.currentTouch.current;
        UIData ud = (UIData)go.transform.parent.parent.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }

        this.selectFoll = (FollowerVo)ud.Data;
        this.isEnterTransfer = true;
        // If there is no bag data yet, a bag request is sent and OnGetBagInfoDelegate opens the
        // transfer window when the data arrives. Otherwise it opens at once.
        if (Manager<PackageMgr>.GetIns().GetList() == null || Manager<PackageMgr>.GetIns().GetList().Count == 0)
        {//如果没有背包信息，则发送背包信息请求
            SessionMgr.Instance().SendGetBagInfoRQ();
        }
        else
        {
            TransferWnd wnd = (TransferWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRANSFER);
            if (wnd == null)
            {
                return;
            }

            wnd.SetFoll(this.selectFoll);
            this.isEnterTransfer = false;
        }
    }
    public void OnGroopBtnClick()
    {
        GameObject go = UICamera.currentTouch.current;
        UIData ud = (UIData)go.transform.parent.parent.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }

        FollowerVo vo = (FollowerVo)ud.Data;
        // A follower whose potential cap is 0 gets tip 201273 instead of the window.
        if (Manager<FollowerMgr>.GetIns().GetPotentialCaps(vo) == 0)
        {
            GameTools.ShowTips(201273);
        }
        else
        {
            GroopWnd wnd = (GroopWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_GROOP);
            if (wnd == null)
            {
                return;
            }

            wnd.SetFoll(vo);
        }
    }
    public void OnDiscipleItenSMFrameClick()
    {
        Transform iconTrans = UICamera.currentTouch.current.transform.parent.parent;
        if (iconTrans != null)
        {
            UIData ud = iconTrans.GetComponent<UIData>();
            if (ud == null)
            {
                return;
            }

            FollowerInfoWnd wnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd == null)
            {
                return;
            }

            FollowerVo vo = (FollowerVo)ud.Data;
            // The second argument is true for a follower and false for a soul (see
            // OnSoulSMFrameClick); both show only a close button.
            wnd.ShowInfo(vo.resId, true, WndID.WND_ID_DISCILE, FollowerInfoWnd.BtnShowType.CloseOnly);
        }
    }
    public void OnSoulSMFrameClick()
    {
        GameObject go = UICamera.currentTouch.current;
        UIData ud = (UIData)go.transform.parent.parent.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }

        FollowerInfoWnd wnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
        if (wnd == null)
        {
            return;
        }

        FollowerVo vo = (FollowerVo)ud.Data;
        wnd.ShowInfo(vo.resId, false, WndID.WND_ID_DISCILE, FollowerInfoWnd.BtnShowType.CloseOnly);
    }
    void OnRecruitBtnClick()
    {
        GameObject go = UICamera.currentTouch.current;
        // Unlike the other row buttons, here the UIData is on the direct parent.
        UIData ud = (UIData)go.transform.parent.GetComponent<UIData>();
        if (ud == null)
        {
            return;
        }

        FollowerVo soulVo = (FollowerVo)ud.Data;
        FollowerVo vo = Manager<FollowerMgr>.GetIns().GetFoll(soulVo.resId);
        // An owned soul opens the break-out window only when CanBreak returns CanBreakOut, and
        // passes the owned follower, not the soul entry. An unowned soul sends a recruit request
        // if CanRecruit allows it.
        if (Manager<FollowerMgr>.GetIns().IsHaveFoll(soulVo))
        {
            if (Manager<FollowerMgr>.GetIns().CanBreak(soulVo) == FollowerMgr.FollowerState.CanBreakOut)
            {
                BreakOutWnd wnd = (BreakOutWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_BREAKOUT);
                if (wnd != null)
                {
                    wnd.SetFoll(vo);
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            if (Manager<FollowerMgr>.GetIns().CanRecruit(soulVo))
            {
                Manager<MallMgr>.GetIns().showFlag = 0;
                SessionMgr.Instance().SendFollowerRecruit((uint)soulVo.resId);
            }
            else
            {
                return;
            }
        }
    }

    void OnPreFollPageClick()
    {
        this.wnd.ClearFollList();
        this.wnd.OnPreFollPage();
    }

    void OnNextFollPageClick()
    {
        this.wnd.ClearFollList();
        this.wnd.OnNextFollPage();
    }

    void OnPreSoulPageClick()
    {
        this.wnd.ClearSoulList();
        this.wnd.OnPreSoulPage();
    }

    void OnNextSoulPageClick()
    {
        this.wnd.ClearSoulList();
        // The page number is read before OnNextSoulPage moves on, so the coroutine frees the icons
        // of the page being left, 0.2 s later.
        StartCoroutine(ShowNextSoul(this.wnd.GetSoulPage()));
        this.wnd.OnNextSoulPage();
    }

    IEnumerator ShowPreSoul(int _page)
    {
        yield return new WaitForSeconds(0.2f);
        DeleteCurSoulPage(_page);
    }

    IEnumerator ShowNextSoul(int _page)
    {
        yield return new WaitForSeconds(0.2f);
        DeleteCurSoulPage(_page);
    }

    void DeleteCurSoulPage(int _page)
    {
        BaseVoPageMgr<FollowerVo> soulMgr = this.wnd.GetSoulMgr();
        if (soulMgr != null)
        {
            List<FollowerVo> list = soulMgr.GetPage(_page);
            DeleteAsset(list);
        }
    }

    //删除资源
    private void DeleteAsset(List<FollowerVo> list)
    {
        if (list == null)
            return;

        // For each follower, finds the icon atlas from its headID and frees the matching asset.
        // Nothing is freed when IsNoConfig is true or the asset name is null.
        for (int i = 0; i < list.Count; i++)
        {
            FollowerVo vo = list[i];
            IDictionary table = BaseData.GetInst().GetMixData(vo.resId);
            string headID = table["headID"].ToString();
            string atlasName = IconBaseData.GetInst().GetAtlasName(headID);

            if (!LoadConfigData.GetInst().IsNoConfig())
            {
                string assetName = LoadConfigData.GetInst().GetAssetName(atlasName);
                if (assetName == null)
                {
                    continue;
                }
                PrefabMgr.Instance().DelAsset(assetName, false);
            }
        }
    }

    void OnGoToMarketBtnClick()
    {
        // Closes this window and the homepage before opening the market.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DISCILE);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_HOMEPAGE);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_MARKET);
    }
}
