/*
 * A small pop-up feedback window: close and turn-off buttons both go to TurnOff and the exchange
 * button goes to FeedBack. Show passes its panel and mask objects to the base, and Close defers to
 * delayClose.
 */
using UnityEngine;

public class FeedbackWnd : SmallPopWndBase
{
    public FeedbackWnd()
    {

    }
    public override void InitEvent()
    {
        GameTools.EventClick("Feedback_Btn_Close", wndObject, "TurnOff");
        GameTools.EventClick("Feedback_Btn_TurnOff", wndObject, "TurnOff");
        GameTools.EventClick("Feedback_Btn_Exchange", wndObject, "FeedBack");
    }

    #region Base
    public override void Show()
    {
        Show(GameTools.GetGameObject("Feedback_panel", wndObject), GameTools.GetGameObject("Feedback_mask", wndObject));
    }
    public override void Close()
    {
        delayClose();
    }
    #endregion
}
