/*
 * Finds the input box when shown. On submit it sends the text only if it is non-empty and differs
 * from the placeholder, then shows a tip and closes; otherwise it only shows a tip.
 */
using UnityEngine;

public class FeedbackEvent : BaseEvent
{
    UIInput input;
    public override void Show()
    {
        base.Show();
        input = GameTools.GetComponent<UIInput>("Feedback_Input_Content", this.gameObject);
    }

    void TurnOff()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FEEDBACK);
    }

    void FeedBack()
    {
        if (input.text != null && input.text != string.Empty && input.text != input.defaultText)
        {
            // Backslashes are doubled before quotes are escaped, so the added escape backslashes
            // are not doubled again; for example a"b is sent as "a\"b".
            SessionMgr.Instance().SendBugSubmit("\"" + input.text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            GameTools.ShowTips(201116);

            WndMgr.Instance().CloseWnd(WndID.WND_ID_FEEDBACK);
        }
        else
            GameTools.ShowTips(201281);
    }
}
