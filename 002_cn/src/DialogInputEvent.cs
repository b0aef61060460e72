/*
 * Runs the number-entry dialog: four buttons step a count up or down, and holding a button repeats
 * the step. Start finds the buttons and starts GetDataCircle every 0.1 s, which uses touch input
 * on iOS and Android and the mouse elsewhere. Each tick moves the four button states from none to
 * pressed to long-pressed, and each long-press step calls Add or Reduce, which parse the window's
 * text, clamp the value and write it back. OnOkBtnClick checks the total price against the
 * player's currency and either sends the window's callback or calls ShowBuyPopBox, then closes the
 * dialog.
 */
using UnityEngine;

public class DialogInputEvent : BaseEvent
{
    /// <summary>
    /// Set true in Start; while false, GetDataCircle does no polling.
    /// </summary>
    bool bCanLongPress;

    /// <summary>
    /// A press must be held at least this many seconds before it becomes a long press.
    /// </summary>
    float duration = 0.2f; //on click 到 on longclick 的最短时间
    /// <summary>
    /// Seconds between repeated steps during a long press. GetDataCircle only runs every 0.1 s, so
    /// each threshold is met on the first tick at or after it.
    /// </summary>
    float changeTime = 0.5f; //每次on longClick 加减的时间间隔
    /// <summary>
    /// One timestamp shared by all four buttons. At most one button is active, so one value is
    /// enough, and it is reset on every press, state change and repeated step.
    /// </summary>
    float startTime;

    GameObject objAddBtn;
    GameObject objReduceBtn;
    GameObject objMultiAddBtn;
    GameObject objMultiReduceBtn;

    /// <summary>
    /// Per-button state for the long-press machine. OnRelease is never assigned here; a release
    /// sets NONE.
    /// </summary>
    enum ButtonState
    {
        OnPress,
        OnRelease,
        OnLongPress,
        NONE,
    }

    /// <summary>
    /// At most one of these four is ever not NONE: a press only starts when all are NONE, and
    /// holding one button resets the other three.
    /// </summary>
    ButtonState stateAddBtn = ButtonState.NONE;
    ButtonState stateReduceBtn = ButtonState.NONE;
    ButtonState stateMultiAddBtn = ButtonState.NONE;
    ButtonState stateMultiReduceBtn = ButtonState.NONE;

    DialogInputWnd wnd;

    /// <summary>
    /// Last value written by Add or Reduce.
    /// </summary>
    int preNum = 1;

    bool canPress = true; //防止重复点击

    void Start()
    {
        // Fetched once here; every later handler reads and writes the count through this window.
        wnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);

        objAddBtn = GameTools.GetGameObject("DialogInput_Btn_Add", gameObject);
        // Turned off on each of the four buttons before polling starts.
        objAddBtn.GetComponent<UIButtonMessage>().limitPressTime = false;

        objReduceBtn = GameTools.GetGameObject("DialogInput_Btn_Reduce", gameObject);
        objReduceBtn.GetComponent<UIButtonMessage>().limitPressTime = false;

        objMultiAddBtn = GameTools.GetGameObject("DialogInput_Btn_MultiAdd", gameObject);
        objMultiAddBtn.GetComponent<UIButtonMessage>().limitPressTime = false;

        objMultiReduceBtn = GameTools.GetGameObject("DialogInput_Btn_MultiReduce", gameObject);
        objMultiReduceBtn.GetComponent<UIButtonMessage>().limitPressTime = false;

        bCanLongPress = true;
        // Polling starts at once and runs every 0.1 s for the component's lifetime. This period
        // sets how finely duration and changeTime are resolved.
        InvokeRepeating("GetDataCircle", 0.0f, 0.1f);
    }

    public override void Show()
    {
        base.Show();
        // The manager is marked as showing now and cleared 0.5 s later in ScaleEnd, which also
        // tells the window it finished showing.
        WndMgr.Instance().SetShowing(true);
        Invoke("ScaleEnd", 0.5f);
    }

    void ScaleEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    void OnOkBtnClick()
    {
        // canPress is cleared before any other work, so a second OK click before the dialog closes
        // returns here. Nothing in this class sets it back to true.
        if (!canPress)
            return;

        canPress = false;
		int num = wnd.GetTotalPrice();
		PropType type = wnd.GetPropType ();
		int existGoldNum = 0;
		// Gold, Silver and Glory are compared with the player's matching balance. Example: total
		// price 300 with 250 gold fails the check and goes to ShowBuyPopBox.
		if (type == PropType.Gold) {
			existGoldNum = PlayerInfo.GetIns().gold;
		} else if (type == PropType.Silver) {
			existGoldNum = PlayerInfo.GetIns().silver;
		} else if (type == PropType.Glory) {
			existGoldNum = PlayerInfo.GetIns().glory;
		} else {
            //其他道具不做判断
            existGoldNum = num + 1;
        }

		if (num <= existGoldNum) {
            //回调
            GameObject target = wnd.Target();
            string callback = wnd.CallBack();

            if (target != null)
            {
                // The callback is a method name sent with SendMessage to the target object. A null
                // target sends nothing.
                target.SendMessage(callback);
            }
        }
        else
        {
            ShowBuyPopBox();
        }

        //增加弹出购买窗口

        WndMgr.Instance().SetShowing(false);
        // Reached on both the afford and the can't-afford path, so the dialog always closes after
        // OK.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }
	
	/// <summary>
	/// Only reached when the player can't afford a Gold, Silver or Glory price. Gold opens the
	/// recharge window; Silver and Glory close this dialog.
	/// </summary>
	void ShowBuyPopBox()
	{	
		PropType type = wnd.GetPropType();
		if (type == PropType.Gold)
		{
			WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
		}
		else if (type == PropType.Silver)
		{
			WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
		}
		else if (type == PropType.Glory)
		{
			WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
		}
	}

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }

    /// <summary>
    /// Reads the current count from the window's text, adds delta and writes the result back.
    /// int.Parse throws if the text isn't a whole number. Max 0 means no upper bound. Example: text
    /// "8", delta 5, max 10 gives 13, clamped to 10. There is no lower clamp here.
    /// </summary>
    void Add(int delta, int max)
    {
        int num = int.Parse(wnd.GetInputText());
        if (max == 0) //不限制最大值
        {
            preNum = num + delta;
            wnd.SetNum(preNum);
        }
        else
        {
            preNum = num + delta;
            preNum = preNum > max ? max : preNum;
            wnd.SetNum(preNum);
        }
    }

    /// <summary>
    /// Subtracts delta and clamps at min. Example: text "3", delta 5, min 1 gives -2, which becomes
    /// 1. There is no upper clamp here.
    /// </summary>
    void Reduce(int delta, int min)
    {
        int num = int.Parse(wnd.GetInputText());
        preNum = num - delta;
        preNum = preNum < min ? min : preNum;
        wnd.SetNum(preNum);
    }

    public void OnAddBtnClick()
    {
        // Single clicks use the Delta_* values. Long presses call Add and Reduce with the
        // LongDelta_* values instead.
        Add(wnd.Delta_SingleAdd, wnd.Max_Add);
    }

    public void OnMultiAddBtnClick()
    {
        Add(wnd.Delta_MultiAdd, wnd.Max_Add);
    }

    public void OnReduceBtnClick()
    {
        Reduce(wnd.Delta_SingleReduce, wnd.Min_SingleReduce);
    }

    public void OnMultiReducBtnClick()
    {
        // Both reduce buttons share Min_SingleReduce as their floor, and both add buttons share
        // Max_Add as their ceiling.
        Reduce(wnd.Delta_MultiReduce, wnd.Min_SingleReduce);
    }

    bool IsButtonHover(GameObject btn)
    {
        // True only when NGUI's hovered object is this button. No hovered object gives false.
        if (UICamera.hoveredObject != null && UICamera.hoveredObject.Equals(btn))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses only the first touch. There are three cases: a new press when the touch is down and no
    /// button is active, a release on Ended or Canceled, and otherwise a hold that advances the
    /// hovered button's state.
    /// </summary>
    void OnTouch()
    {
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);

            // Requiring all four states to be NONE means an ongoing hold does not restart the
            // timer on every tick.
            if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && stateAddBtn == ButtonState.NONE && stateReduceBtn == ButtonState.NONE
                && stateMultiAddBtn == ButtonState.NONE && stateMultiReduceBtn == ButtonState.NONE)
            {
                //按下
                if (IsButtonHover(objAddBtn))
                {
                    stateAddBtn = ButtonState.OnPress;
                    startTime = Time.time;
                }
                else if (IsButtonHover(objReduceBtn))
                {
                    stateReduceBtn = ButtonState.OnPress;
                    startTime = Time.time;
                }
                else if (IsButtonHover(objMultiAddBtn))
                {
                    stateMultiAddBtn = ButtonState.OnPress;
                    startTime = Time.time;
                }
                else if (IsButtonHover(objMultiReduceBtn))
                {
                    stateMultiReduceBtn = ButtonState.OnPress;
                    startTime = Time.time;
                }
                else
                {
                    //do nothing...
                }
            }
            else if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
            {
                //松开
                stateAddBtn = ButtonState.NONE;
                stateReduceBtn = ButtonState.NONE;
                stateMultiAddBtn = ButtonState.NONE;
                stateMultiReduceBtn = ButtonState.NONE;
                //do nothing...
            }
            else
            {
                // Hold case: at least one button is active. If the finger slides from the pressed
                // button onto another one, the old state is cleared, and the new one is still
                // NONE, so nothing changes this tick. On the next tick all are NONE and a new
                // press starts on the hovered button.
                if (IsButtonHover(objAddBtn))
                {
                    stateReduceBtn = ButtonState.NONE;
                    stateMultiAddBtn = ButtonState.NONE;
                    stateMultiReduceBtn = ButtonState.NONE;

                    if (stateAddBtn == ButtonState.OnPress)
                    {
                        float delta = Time.time - startTime;

                        // Example: pressed at t=0; the tick at t=0.2 switches to long press and
                        // restarts the timer. Steps then follow at t=0.7, 1.2 and so on.
                        if (delta >= duration)
                        {
                            //长按
                            stateAddBtn = ButtonState.OnLongPress;
                            startTime = Time.time;
                        }
                    }
                    else if (stateAddBtn == ButtonState.OnLongPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= changeTime)
                        {
                            // Resetting startTime after each step keeps steps changeTime apart,
                            // not firing every tick.
                            Add(wnd.LongDelta_SingleAdd, wnd.Max_Add);
                            startTime = Time.time;
                        }
                    }
                }
                else if (IsButtonHover(objReduceBtn))
                {
                    stateAddBtn = ButtonState.NONE;
                    stateMultiAddBtn = ButtonState.NONE;
                    stateMultiReduceBtn = ButtonState.NONE;

                    if (stateReduceBtn == ButtonState.OnPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= duration)
                        {
                            //长按
                            stateReduceBtn = ButtonState.OnLongPress;
                            startTime = Time.time;
                        }
                    }
                    else if (stateReduceBtn == ButtonState.OnLongPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= changeTime)
                        {
                            Reduce(wnd.LongDelta_SingleReduce, wnd.Min_SingleReduce);
                            startTime = Time.time;
                        }
                    }
                }
                else if (IsButtonHover(objMultiAddBtn))
                {
                    stateAddBtn = ButtonState.NONE;
                    stateReduceBtn = ButtonState.NONE;
                    stateMultiReduceBtn = ButtonState.NONE;

                    if (stateMultiAddBtn == ButtonState.OnPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= duration)
                        {
                            //长按
                            stateMultiAddBtn = ButtonState.OnLongPress;
                            startTime = Time.time;
                        }
                    }
                    else if (stateMultiAddBtn == ButtonState.OnLongPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= changeTime)
                        {
                            Add(wnd.LongDelta_MultiAdd, wnd.Max_Add);
                            startTime = Time.time;
                        }
                    }
                }
                else if (IsButtonHover(objMultiReduceBtn))
                {
                    stateAddBtn = ButtonState.NONE;
                    stateReduceBtn = ButtonState.NONE;
                    stateMultiAddBtn = ButtonState.NONE;

                    if (stateMultiReduceBtn == ButtonState.OnPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= duration)
                        {
                            //长按
                            stateMultiReduceBtn = ButtonState.OnLongPress;
                            startTime = Time.time;
                        }
                    }
                    else if (stateMultiReduceBtn == ButtonState.OnLongPress)
                    {
                        float delta = Time.time - startTime;

                        if (delta >= changeTime)
                        {
                            Reduce(wnd.LongDelta_MultiReduce, wnd.Min_SingleReduce);
                            startTime = Time.time;
                        }
                    }
                }
                else
                {
                    //空白区域
                    stateAddBtn = ButtonState.NONE;
                    stateReduceBtn = ButtonState.NONE;
                    stateMultiAddBtn = ButtonState.NONE;
                    stateMultiReduceBtn = ButtonState.NONE;
                }
            }
        }
        else
        {
            //松开
            stateAddBtn = ButtonState.NONE;
            stateReduceBtn = ButtonState.NONE;
            stateMultiAddBtn = ButtonState.NONE;
            stateMultiReduceBtn = ButtonState.NONE;
        }
    }

    /// <summary>
    /// Same state machine as OnTouch, driven by the left mouse button. Held with no active button
    /// starts a press; not held releases; held with an active button is the hold case.
    /// </summary>
    void OnMouse()
    {
        if (Input.GetMouseButton(0) && stateAddBtn == ButtonState.NONE && stateReduceBtn == ButtonState.NONE
            && stateMultiAddBtn == ButtonState.NONE && stateMultiReduceBtn == ButtonState.NONE)
        {
            //按下
            if (IsButtonHover(objAddBtn))
            {
                stateAddBtn = ButtonState.OnPress;
                startTime = Time.time;
            }
            else if (IsButtonHover(objReduceBtn))
            {
                stateReduceBtn = ButtonState.OnPress;
                startTime = Time.time;
            }
            else if (IsButtonHover(objMultiAddBtn))
            {
                stateMultiAddBtn = ButtonState.OnPress;
                startTime = Time.time;
            }
            else if (IsButtonHover(objMultiReduceBtn))
            {
                stateMultiReduceBtn = ButtonState.OnPress;
                startTime = Time.time;
            }
            else
            {
                //do nothing...
            }
        }
        else if (!Input.GetMouseButton(0))
        {
            //松开
            stateAddBtn = ButtonState.NONE;
            stateReduceBtn = ButtonState.NONE;
            stateMultiAddBtn = ButtonState.NONE;
            stateMultiReduceBtn = ButtonState.NONE;

            //do nothing...
        }
        else
        {
            if (IsButtonHover(objAddBtn))
            {
                stateReduceBtn = ButtonState.NONE;
                stateMultiAddBtn = ButtonState.NONE;
                stateMultiReduceBtn = ButtonState.NONE;

                if (stateAddBtn == ButtonState.OnPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= duration)
                    {
                        //长按
                        stateAddBtn = ButtonState.OnLongPress;
                        startTime = Time.time;
                    }
                }
                else if (stateAddBtn == ButtonState.OnLongPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= changeTime)
                    {
                        Add(wnd.LongDelta_SingleAdd, wnd.Max_Add);
                        startTime = Time.time;
                    }
                }
            }
            else if (IsButtonHover(objReduceBtn))
            {
                stateAddBtn = ButtonState.NONE;
                stateMultiAddBtn = ButtonState.NONE;
                stateMultiReduceBtn = ButtonState.NONE;

                if (stateReduceBtn == ButtonState.OnPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= duration)
                    {
                        //长按
                        stateReduceBtn = ButtonState.OnLongPress;
                        startTime = Time.time;
                    }
                }
                else if (stateReduceBtn == ButtonState.OnLongPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= changeTime)
                    {
                        Reduce(wnd.LongDelta_SingleReduce, wnd.Min_SingleReduce);
                        startTime = Time.time;
                    }
                }
            }
            else if (IsButtonHover(objMultiAddBtn))
            {
                stateAddBtn = ButtonState.NONE;
                stateReduceBtn = ButtonState.NONE;
                stateMultiReduceBtn = ButtonState.NONE;

                if (stateMultiAddBtn == ButtonState.OnPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= duration)
                    {
                        //长按
                        stateMultiAddBtn = ButtonState.OnLongPress;
                        startTime = Time.time;
                    }
                }
                else if (stateMultiAddBtn == ButtonState.OnLongPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= changeTime)
                    {
                        Add(wnd.LongDelta_MultiAdd, wnd.Max_Add);
                        startTime = Time.time;
                    }
                }
            }
            else if (IsButtonHover(objMultiReduceBtn))
            {
                stateAddBtn = ButtonState.NONE;
                stateReduceBtn = ButtonState.NONE;
                stateMultiAddBtn = ButtonState.NONE;

                if (stateMultiReduceBtn == ButtonState.OnPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= duration)
                    {
                        //长按
                        stateMultiReduceBtn = ButtonState.OnLongPress;
                        startTime = Time.time;
                    }
                }
                else if (stateMultiReduceBtn == ButtonState.OnLongPress)
                {
                    float delta = Time.time - startTime;

                    if (delta >= changeTime)
                    {
                        Reduce(wnd.LongDelta_MultiReduce, wnd.Min_SingleReduce);
                        startTime = Time.time;
                    }
                }
            }
            else
            {
                //空白区域
                stateAddBtn = ButtonState.NONE;
                stateReduceBtn = ButtonState.NONE;
                stateMultiAddBtn = ButtonState.NONE;
                stateMultiReduceBtn = ButtonState.NONE;
            }
        }
    }

    void GetDataCircle()
    {
        if (bCanLongPress)
        {
            // iOS and Android read touches; every other platform reads the mouse.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                OnTouch();
            }
            else
            {
                OnMouse();
            }
        }
    }
}
