/*
 * Sends a horn (broadcast) chat message in two server round trips. Send first asks for a horn
 * check. Only when that reply reports send == 1 is the captured input text sent as chat content.
 * The content reply rebuilds the chat window's panel and closes this dialog. Listeners are added
 * in Start and removed in Close.
 */
using UnityEngine;

public class ChattingDialogEvent : BaseEvent
{
    /// <summary>
    /// Static so that ChattingEvent can read it. It is set when a send starts and cleared on either
    /// reply, and while it is set, that class's prop-change handlers leave laBaCount unchanged.
    /// </summary>
    public static bool sendBtnDown = false;		//监听发送按钮是否被按下
    private UIInput inputChatContent;		//聊天框当中的输入框的Input
    private ChattingWnd wnd;
    private string chatStr;		//用于返回聊天信息当中的聊天内容
    // Use this for initialization
    void Start()
    {
        inputChatContent = GameTools.GetComponent<UIInput>("ChattingDialog_Input", this.gameObject);
        wnd = (ChattingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_CHATTING);
        Messenger.AddListener<ChatVo>(EventID.SESSION_CHECK_HORN, GetCheckHornInfo);		//监听检查喇叭数量返回
        Messenger.AddListener(EventID.SESSION_CHAT_CONTENT, GetChatContentInfo);		//监听发送聊天内容返回
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener<ChatVo>(EventID.SESSION_CHECK_HORN, GetCheckHornInfo);
        Messenger.RemoveListener(EventID.SESSION_CHAT_CONTENT, GetChatContentInfo);
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    public void OnClickCloseBtn()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChattingDialogWnd);
        SetShowText();
    }
    private void SetShowText()
    {
        if (PlayerInfo.GetIns().chatFreeTimes == 0)
        {
            wnd.CTNameDialog_input_lb.text = BaseData.GetInst().GetTips(201510);
        }
    }

    /// <summary>
    /// 发送按钮点击
    /// </summary>
    public void OnClickSendBtn()
    {
        // Whitespace-only input counts as empty, so no horn check is requested for it.
        if (inputChatContent.text.Trim().Equals(string.Empty))
        {
            GameTools.ShowTips("输入错误，请重新输入。");
        }
        else
        {
            sendBtnDown = true;
            SessionMgr.Instance().SendRcheckHorn();
        }

    }
    /// <summary>
    /// 检查喇叭数量返回响应
    /// </summary>
    /// <param name="chatVo"></param>
    public void GetCheckHornInfo(ChatVo chatVo)
    {
        // Stores the returned horn count on the chat window's ChattingEvent and the send
        // permission in its static canSend, then captures the text at this moment for the send.
        wnd.GetWndGameObject().GetComponent<ChattingEvent>().laBaCount = chatVo.count;
        ChattingEvent.canSend = chatVo.send;
        chatStr = inputChatContent.text;
        if (ChattingEvent.canSend == 1)
        {
            SessionMgr.Instance().SendChatContent(chatStr);
        }
        else
        {
            sendBtnDown = false;
            GameTools.ShowTips("喇叭数量不足！");
        }
    }

    public void GetChatContentInfo()
    {
        sendBtnDown = false;		//发送内容返回后将发送按钮按下标记重置为false
        // The stored chat list is cleared only when it holds exactly 50 entries, before the panel
        // is redrawn from it.
        if (Manager<ChatMgr>.GetIns().GetList().Count == 50)
        {
            Manager<ChatMgr>.GetIns().GetList().Clear();
        }
        wnd.ClearChatPanelList();
        wnd.ShowChattingPanel();
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ChattingDialogWnd);
    }
}
