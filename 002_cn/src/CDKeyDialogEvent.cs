/*
 * Runs the CD-key exchange dialog. The exchange button sends the typed key to the session layer
 * only when the key is non-empty. The session's exchange reply then shows a tip and closes the
 * window. The reply listener exists only between Show and Close, so a reply that arrives while the
 * dialog is closed has no effect here.
 */
using UnityEngine;

/// <summary>
/// CDKey界面的相关事件
/// </summary>
public class CDKeyDialogEvent : BaseEvent
{
    /// <summary>
    /// 激活码输入框
    /// </summary>
    private UIInput inputCDK;
    void Start()
    {
        // Looked up once in Start; the click handlers read its text later, so they depend on Start
        // having run first.
        this.inputCDK = GameTools.GetComponent<UIInput>("CDKeyDialog_Input_CDK", this.gameObject);
    }

    public override void Show()
    {
        base.Show();
        Messenger.AddListener(EventID.SESSION_CDKEY_EXCHANGE, this.OnExchange);
    }
    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.SESSION_CDKEY_EXCHANGE, this.OnExchange);
    }
    /// <summary>
    /// 激活码兑换返回
    /// </summary>
    private void OnExchange()
    {
        GameTools.GetMain().GetComponent<Main>().ShowTips(201114);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_CDKeyDialogWnd);
    }
    /// <summary>
    /// 兑换按钮点击
    /// </summary>
    private void OnExchangeBtnClick()
    {
        if (inputCDK.text == null || inputCDK.text == string.Empty)
        {
            GameTools.GetMain().GetComponent<Main>().ShowTips(201281);		//请输入激活码
        }
        else
        {
            SessionMgr.Instance().SendCDKeyExchange(inputCDK.text);
        }
    }
    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    private void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_CDKeyDialogWnd);
    }
}
