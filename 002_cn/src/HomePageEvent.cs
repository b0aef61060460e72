/*
 * Drives the home page. It turns horizontal swipes inside a band of the screen into left or right
 * scroll animations on HomePageWnd, and turns button presses into switches to other windows. Show
 * registers four Messenger listeners, which Close removes again. Show also raises the window
 * manager's showing flag, and most button handlers refuse to act until SetShowing clears it. Swipe
 * polling starts in Start but does nothing until EnableMoving sets canMoving 1.5 s later, and only
 * while Utility.enablePageMove is true. The auction and mail buttons only send a request; their
 * windows open from the matching Messenger callbacks.
 */
using UnityEngine;
using System.Collections;

public class HomePageEvent : BaseEvent
{
    /// <summary>
    /// Swipe band in screen pixels. Each poll rebuilds it from the current screen ratios, so it
    /// follows resolution changes.
    /// </summary>
    private Rect m_rctSlideArea;
    private bool isGoBag=false;
    bool btnstatrs=false;
    private float m_ftRatioX;
    private float m_ftRatioY;

    private HomePageWnd homePageWnd;
    /// <summary>
    /// True while a swipe inside the band is under way. OnFirstFollBtnClick ignores taps while it
    /// is set, so a swipe that ends over a slot does not also open that slot.
    /// </summary>
    private bool isMoving = false;
    bool canMoving = false;
    GameObject objLetterCount;


    void Start()
    {
        homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        StartCoroutine(EnableMoving());
        // Input is polled every 0.1 s rather than every frame. Each poll that finds the first
        // touch in the Moved phase triggers one animation step.
        InvokeRepeating("GetDataCircle", 0f, 0.1f);
        Invoke("resetPanel", 0.2f);
    }

    void resetPanel()
    {
        UIPanel panel = GameTools.GetComponent<UIPanel>("homepage_btnDraggablePanel", gameObject);
        GameTools.ResetPanelClip_Origin(panel, true);
    }

    IEnumerator EnableMoving()
    {
        yield return new WaitForSeconds(1.5f);
        canMoving = true;
    }

    public override void Show()
    { 
        WndMgr.Instance().ShowWnd(WndID.WND_ID_PLAYERINFO);
        base.Show();
        // While this flag is set, every button handler that checks GetShowing returns early.
        // SetShowing clears it 0.75 s later.
        WndMgr.Instance().SetShowing(true);
        Messenger.AddListener(EventID.remindSendMessage, OnUpdateLetterCount);
        Messenger.AddListener(EventID.INFOR_JUMP, JumpInfo); 
        Messenger.AddListener<int>(EventID.shownMessage,Prompt);
        Messenger.AddListener(EventID.GET_ACUTIONINFO, OnGetAuctionInfoDelegate);

        objLetterCount = GameTools.GetGameObject("HomePage_Obj_LetterIcon", gameObject);
        OnUpdateLetterCount();
        Invoke("SetShowing", 0.75f);

        // Timeline after Show: the page animation starts at 0 s, all roots are shown at 1 s, and
        // SetRoot(0) follows at 1.5 s.
        Invoke("PlayAnimation", 0.00f);
        Invoke("ShowRoot", 1.00f);

        Utility.enablePageMove = true;
    }

    private void PlayAnimation() 
    {
        homePageWnd.PlayAnimation();
    }

 
    private void ShowRoot() 
    {        
        homePageWnd.SetAllRootShowHide(0);
        Invoke("SetRoot", 0.5f);
    }

    private void SetRoot() 
    {
        homePageWnd.SetRoot(0);
    }

    private void SetShowing() 
    {
        WndMgr.Instance().SetShowing(false);
    }

    public override void Close()
    {
        base.Close();
        // Mirrors the four AddListener calls in Show. Each callback registered there needs a
        // removal here so it does not keep firing after the page closes.
        Messenger.RemoveListener(EventID.remindSendMessage, OnUpdateLetterCount);     
        Messenger.RemoveListener(EventID.GET_ACUTIONINFO, OnGetAuctionInfoDelegate);   
        Messenger.RemoveListener(EventID.INFOR_JUMP, JumpInfo); 
        Messenger.RemoveListener<int>(EventID.shownMessage,Prompt);     
    }

    
    private void OnUpdateLetterCount() {
        // The letter icon is visible only when the letter count is nonzero. This check runs on
        // Show and whenever remindSendMessage is raised.
        if (objLetterCount != null) {
            int iLetterCount = Manager<SendMessageMgr>.GetIns().GetLetterCount();
            if (iLetterCount == 0) {
                NGUITools.SetActive(objLetterCount, false);
            } else {
                NGUITools.SetActive(objLetterCount, true);
            }
        }
    }
    
    private void GetDataCircle()
    {
        if(!canMoving||!Utility.enablePageMove)
        return;
        // The band is laid out for a 1440x900 reference screen and scaled. At 2880x1800 both
        // ratios are 2, giving a band at x 80, y 460, 2720 wide and 660 high.
        m_ftRatioX = Screen.width / 1440.0f;
        m_ftRatioY = Screen.height / 900.0f;

        m_rctSlideArea = new Rect(40.0f * m_ftRatioX, 230.0f * m_ftRatioY,
            1360.0f * m_ftRatioX, 330.0f * m_ftRatioY);
        if (Input.touchCount > 0)
        {
            // Only the first touch is examined. A touch outside the band, or no touch at all,
            // clears isMoving.
            if (m_rctSlideArea.Contains(Input.GetTouch(0).position))
            {
                BeginnerGuideWnd guideWnd=(BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
                // While the beginner guide window exists and its strong guide is unfinished,
                // swipes in the band are ignored and the page cannot scroll.
                if(guideWnd!=null && !guideWnd.isStrongGuideFinished){
                    return;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // A negative horizontal delta plays the left animation. Any other Moved delta,
                    // including exactly zero, reaches the second branch and plays the right
                    // animation.
                    if (Input.GetTouch(0).deltaPosition.x < -float.Epsilon)
                    {
                        homePageWnd.PlayAnimLeft();
                        isMoving = true;
                    }
                    else if (Input.GetTouch(0).deltaPosition.x > -float.Epsilon)
                    {
                        homePageWnd.PlayAnimRight();
                        isMoving = true;
                    }
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Canceled
                    || Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    isMoving = false;
                }
                else
                {
                    GDebug.Log5("Other");
                }
            }
            else
            {
                isMoving = false;
            }
        }
        else {
            isMoving = false;
        }
    }

    private void OnFirstFollBtnClick()
    {
        if (isMoving)
            return;

        GameObject tempObj = UICamera.currentTouch.current;
        if (tempObj == null)
        {
            return;
        }
        // The slot number is the last character of the tapped object's name, made zero-based. A
        // name ending in "3" gives direction 2; a non-digit ending ignores the tap.
        string numStr = tempObj.name.Substring(tempObj.name.Length - 1, 1);
        int direction = 0;
        if (int.TryParse(numStr, out direction))
        {
            direction = int.Parse(numStr) - 1;
        }
        else
        {
            return;
        }

        // Only a tap on the currently centred slot that is below the line-up count opens the
        // line-up window; taps on other slots do nothing here.
        if (direction == homePageWnd.centerFollPosition && direction < Manager<LineUpMgr>.GetIns().GetLineUpNum())
        {
            WndMgr.Instance().SetShowing(false);
            WndMgr.Instance().HideAllWnd();
            LineUpWnd lineUpWnd = (LineUpWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
            if (lineUpWnd != null)
            {
                int lineUpNum =homePageWnd.centerFollPosition;
                if (lineUpNum < Manager<LineUpMgr>.GetIns().GetLineUpNum())
                {
                    // Passes the slot as one-based again, so centred slot 2 opens line-up 3.
                    lineUpWnd.ShowCertainLineUpByIndex(lineUpNum + 1);
                }
            }
        }
    }

    public void OnDiscipleBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        // Same pattern as the other page buttons: hide every window, clear the showing flag, then
        // open the target window and pick its starting panel.
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        DiscipleWnd discipleWnd = (DiscipleWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE);
        if (discipleWnd != null)
        {
            discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
        }
    }

    public void OnEquipmentBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        EquipWnd equipWnd = (EquipWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
        if (equipWnd != null)
        {
            equipWnd.ShowCertainPanel(EquipWnd.OptType.UpGrade);
        }
    }

    public void OnSkillBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }

        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        SkillsWnd skillWnd = (SkillsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLS);
        if (skillWnd != null)
        {
            skillWnd.ShowCertainPanel(SkillsWnd.OptType.Skill);
        }
    }

    /// <summary>
    /// The auction window opens only after the server answers. GET_ACUTIONINFO opens it, and a
    /// server error other than 201211 opens it too once this button has been pressed.
    /// </summary>
    public void OnAuctionBtnClick()
    {       

        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        btnstatrs = true;
        SessionMgr.Instance().Auction();
    
    }

   
    private void  OnGetAuctionInfoDelegate()
     {
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().ShowWnd(WndID.WND_ID_AUCTION);
     }

    private void Prompt(int ErrNwes)
     {
         if (btnstatrs && ErrNwes != 201211)
         {
             OnGetAuctionInfoDelegate();
         }else{
         }
     }

    void ShowTips_UnOpen()
    {
        GameTools.ShowTips(201307);
    }

    public void OnChattingBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_CHATTING);
    }

    public void OnGrudgeBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        ShowTips_UnOpen();
    }

    public void OnInforBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }

        // Only requests the letters. The mail window is opened by JumpInfo when INFOR_JUMP is
        // raised.
        SessionMgr.Instance().SendGetLettersInfo();
    }

    private void JumpInfo()
    {
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_INFOR);
    }

    public void OnMapBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_MAP);
    }

    public void OnPackageBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().ShowWnd(WndID.WND_ID_PACKAGE);
    }

    public void OnSettingBtnClick()
    {
        if (WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_SETTING);
    }

    void OnLeftBtnClick()
    {
        homePageWnd.PlayAnimLeft();
    }

    void OnRightBtnClick()
    {
        homePageWnd.PlayAnimRight();
    }

    void onLeftBtnClick() 
    {
        // The lower-case handlers shift the button row through MoveBtn: +1 for left and -1 for
        // right. The capitalised pair instead plays the scroll animations.
        homePageWnd.MoveBtn(1);
    }

    void onRightBtnClick()
    {
        homePageWnd.MoveBtn(-1);
    }

    void onSetDragFinishedFalse()
    {
        // Waits 1 s before HomePageWnd clears its drag-finished state.
        Invoke("setDragFinishedFalse", 1.0f);
    }

    void setDragFinishedFalse()
    {
        homePageWnd.SetDragFinishedFalse();
    }
}
