/*
 * Controls the chat window, with its chat and notice tabs and the horn count. Start registers
 * server and prop listeners, requests the horn count and draws any chat already held by ChatMgr;
 * Close removes the listeners. Show marks the window manager busy and, 0.6 s later, slides the
 * chat panel in, clearing the busy flag when the move ends. Speaking needs free chat times or
 * horns; otherwise a dialog offers horns for purchase, with the bought amount kept in PlayerPrefs
 * under propCount for the prop-change handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChattingEvent : BaseEvent
{
    /// <summary>
    /// Result of the last horn check, written by ChattingDialogEvent; 1 allows the message to be
    /// sent.
    /// </summary>
    public static int canSend = 0;
    private ChattingWnd wnd;
    private PropInfoWnd propWnd;
    /// <summary>
    /// Horn count shown on the window; it is set from server replies and raised by the stored
    /// purchase amount when props change.
    /// </summary>
    public int laBaCount = 0;

    // Use this for initialization
    void Start()
    {
        wnd = (ChattingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_CHATTING);
        propWnd = (PropInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_PROPINFO);
        Messenger.AddListener<ChatVo>(EventID.SESSION_REQUEST_HORN, GetRequestHornInfo);
        Messenger.AddListener(EventID.SESSION_MSG_BROADCAST, GetChatBroadcastInfo);
        Messenger.AddListener<int>(404, chatError);
        Messenger.AddListener(EventID.MODPROP, UpdatePropsLaBa);
        Messenger.AddListener(EventID.ADDPROP, AddPropInfo);
        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, SetShowText);
        SessionMgr.Instance().SendREquestHorn();
        if (Manager<ChatMgr>.GetIns().GetList() != null && Manager<ChatMgr>.GetIns().GetList().Count != 0)
        {
            wnd.ShowChattingPanel();
        }
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        // Waits 0.6 s before the entrance animation; WaitOtherWnd then queues BeginMove with no
        // further delay.
        Invoke("WaitOtherWnd", 0.6f);
    }

    private void WaitOtherWnd()
    {
        Invoke("BeginMove", 0.0f);		//面板内容出场特效
    }

    private void BeginMove()
    {
        wnd.chatting_panel.SetActive(true);
        // The panel moves from y = -2 back to its placed position over 0.5 s, which matches the
        // 0.5 s Invoke of MoveEnd that clears the busy flag.
        iTween.MoveFrom(wnd.chatting_panel, iTween.Hash("y", -2.0f, "time", 0.5f, "easetype", "easeOutCubic"));
        Invoke("MoveEnd", 0.5f);
        Music.getInit().PlaySound("FaerieShow");
    }

    private void SetShowText()
    {
        Debug.Log("chatfreetimes = " + PlayerInfo.GetIns().chatFreeTimes);
        // With 3 free times left, the label is filled from tip 201509 with "3"; at zero or below
        // it uses tip 201510 instead.
        if (PlayerInfo.GetIns().chatFreeTimes > 0)
        {
            Debug.Log("aaaaaaaaaa");
            wnd.CTNameDialog_input_lb.text = BaseData.GetInst().GetTips(201509, PlayerInfo.GetIns().chatFreeTimes.ToString());
        }
        else
        {
            wnd.CTNameDialog_input_lb.text = BaseData.GetInst().GetTips(201510);
        }
    }

    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);		//移动动画播放完毕
        wnd.ShowCompleted();
        GameTools.ResetPanelClip(wnd.ChatPanelCut, true);		//重置裁剪区域
        GameTools.ResetPanelClip(wnd.GongGaoPanelCut, true);		//重置裁剪区域 为了后面面板显示使用
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener<ChatVo>(EventID.SESSION_REQUEST_HORN, GetRequestHornInfo);
        Messenger.RemoveListener(EventID.SESSION_MSG_BROADCAST, GetChatBroadcastInfo);
        Messenger.RemoveListener<int>(404, chatError);
        Messenger.RemoveListener(EventID.MODPROP, UpdatePropsLaBa);
        Messenger.RemoveListener(EventID.ADDPROP, AddPropInfo);
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, SetShowText);
    }
    /// <summary>
    /// 显示发送喇叭界面
    /// </summary>
    public void OnSpeakBtnOnclick()
    {
        // The input dialog opens if free chat times remain or any horn is held; only when both are
        // exhausted does the purchase prompt appear, after a 1.5 s wait.
        if (PlayerInfo.GetIns().chatFreeTimes <= 0 && laBaCount == 0)
        {
            StartCoroutine(showHideTips());
        }
        else
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_ChattingDialogWnd);
        }
    }

    #region flyHorn infomation

    // show disable Tips
    private void chatError(int ErrNwes)
    {
        // Only error 201172 hides the horn count label and tints the horn image dark and
        // translucent; other codes pass through unchanged.
        if (ErrNwes == 201172)
        {
            NGUITools.SetActive(wnd.laBaLabel.gameObject, false);
            wnd.laBaImg.color = new Color32(50, 50, 50, 168);
        }
    }



    public void OnSpeakerIconClick()
    {
    }

    public void GetRequestHornInfo(ChatVo chatVo)
    {
        laBaCount = chatVo.count;
        wnd.SetLaBaNum();
    }

    public void GetChatBroadcastInfo()
    {
        wnd.ClearChatPanelList();
        wnd.ShowChattingPanel();
    }

    #endregion

    public void OnChattingBtnOnclick()
    {
        PropInfoWnd myInfownd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
        if (null == myInfownd) { return; }
        // Shows item 71901, the same id that OnInputDialogOkBtnClick buys, along with its buy
        // button.
        myInfownd.SetProp(71901, -1);
        myInfownd.showBuyBtn();
    }
    private void UpdatePropsLaBa()
    {
        if (!ChattingDialogEvent.sendBtnDown)
        {
            // Adds the amount saved at purchase time; for example, laBaCount 2 plus a stored 5
            // gives 7.
            int propCount = PlayerPrefs.GetInt("propCount");
            laBaCount += propCount;
            wnd.SetLaBaNum();
        }

    }
    private void AddPropInfo()
    {
        if (!ChattingDialogEvent.sendBtnDown)
        {
            // Same update as UpdatePropsLaBa, run on the add-prop event instead of the modify-prop
            // event.
            int propCount = PlayerPrefs.GetInt("propCount");
            laBaCount += propCount;
            wnd.SetLaBaNum();
        }
    }

    private void GetGongGaoInfo()
    {
        wnd.ShowGongGaoPanel();
    }

    IEnumerator showHideTips()
    {
        yield return new WaitForSeconds(1.5f);
        //显示2次提示框
        DialogWnd dialogtWnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
        if (null != dialogtWnd)
        {
            dialogtWnd.SetTitle("提醒");
            dialogtWnd.SetTxt(BaseData.GetInst().GetTips(201129));
            dialogtWnd.SetOKBtnClickDelegate(this.gameObject, "OnDialogOkBtnClick");

            NGUITools.SetActive(dialogtWnd.close_Btn,true);		//显示关闭按钮
            NGUITools.SetActive(dialogtWnd.exit_Btn,true);		//显示关闭按钮
            dialogtWnd.lblContent.transform.localPosition = new Vector3(0, 20, -2);
        }
    }
    private void OnDialogOkBtnClick()//被事件调用 实现功能 购买喇叭
    {
        DialogInputWnd dialogWnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
        if (null == dialogWnd) { return; }

        dialogWnd.SetDialogType(1, 0, 9, PropType.Gold, true, false, 0);	//后面四个参数（0是固定的）
        dialogWnd.SetTitle("购买道具");
        dialogWnd.SetDes("您购买通讯器的数量");
        dialogWnd.SetPrice(8, PropType.Gold);
        dialogWnd.HideMaxBtn();
        dialogWnd.SetOkBtnClickDelegate(this.gameObject, "OnInputDialogOkBtnClick");
    }
    public void OnInputDialogOkBtnClick()
    {
        DialogInputWnd dialogWnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        // The quantity is saved under propCount before the shop request, so the prop event that
        // follows can add it to laBaCount.
        int shopnums = int.Parse(dialogWnd.GetInputText());
        PlayerPrefs.SetInt("propCount", shopnums);
        SessionMgr.Instance().SendShopBuy(71901, 1, shopnums);
    }


    /// <summary>
    /// 点击聊天按钮响应
    /// </summary>
    public void OnOpenChatBtnClick()
    {
        Debug.Log(" click chat button");
        // Switches the tab buttons to the chat state and replaces the notice list with the chat
        // list; OnOpenGongGaoBtnClick does the reverse.
        wnd.BtnChatNormal.SetActive(false);
        wnd.BtnChatActive.gameObject.SetActive(true);
        wnd.BtnGongGaoNormal.SetActive(true);
        wnd.BtnGongGaoActive.gameObject.SetActive(false);
        wnd.ClearGongGaoList();
        wnd.setGongGaoPanelHide();
        wnd.ShowChattingPanel();
        wnd.setAdaptLaBa(true);
    }

    /// <summary>
    /// 点击公告按钮响应
    /// </summary>
    public void OnOpenGongGaoBtnClick()
    {
        Debug.Log(" click gonggao button");
        wnd.BtnChatNormal.SetActive(true);
        wnd.BtnChatActive.gameObject.SetActive(false);
        wnd.BtnGongGaoNormal.SetActive(false);
        wnd.BtnGongGaoActive.gameObject.SetActive(true);
        wnd.ClearChatPanelList();
        wnd.setChatPanelHide();
        wnd.ShowGongGaoPanel();
        wnd.setAdaptLaBa(false);
    }
    /// <summary>
    /// 公告当中每一条公告按钮点击响应
    /// </summary>
    public void GongGaoItemBtnClick()
    {
        // The clicked notice item carries its NoticeInfoVo in a UIData component; an item without
        // one does nothing.
        GameObject clickObj = UICamera.currentTouch.current;
        UIData nvData = clickObj.transform.GetComponent<UIData>();
        if (nvData != null)
        {
            Debug.Log("zou ni ");
            NoticeInfoVo nv = (NoticeInfoVo)nvData.Data;
            int id = nv.resid;
            Debug.Log("resID = " + id);
            Debug.Log("nv.type =  " + nv.type);
            // Only type 3 notices open anything. Resource ids 60001 to 70000 open skill info.
            // Other ids are routed by the prop table's cType: 1 opens the follower window, the
            // listed types open the prop window, and the rest do nothing.
            if (nv.type == 3 && id >= 60001 && id <= 70000)
            {
                Debug.Log("wu gong ");
                SkillInfoWnd skillInfoWnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
                if (null == skillInfoWnd) { return; }
                skillInfoWnd.ShowInfo(id, id, -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);
            }
            else if (nv.type == 3)
            {
                int i = int.Parse(BaseData.GetInst().GetPropData(id)["cType"].ToString());//获取类型
                if (i == 1)//从道具表中取出类型，类型为1代表是弟子
                {
                    Debug.Log("di zi");
                    FollowerInfoWnd FollowerInfownd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                    if (null == FollowerInfownd) { return; }
                    FollowerInfownd.ShowInfo(id, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
                }
                else if (i == 4 || i == 11 || i == 12||i == 13||i == 17||i == 18||i == 19||i == 20||i == 3)			//现有道具类型中为4、17、18，19为道具
                {
                    PropInfoWnd myInfownd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                    if (null == myInfownd) { return; }
                    myInfownd.SetProp(id, -1);
                }

            }

        }

    }
}
