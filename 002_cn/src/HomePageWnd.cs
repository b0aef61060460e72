/*
 * Home page with eight lineup follower cards that rotate as a ring, and a horizontally scrolling
 * row of function buttons. InitEvent binds the buttons by name, caches the eight card transforms
 * and records the first game entry time. Show slides in the bottom bar, reads how many lineup
 * slots are open and fills the cards through UpdateLineUp and UpdateFoll, then resets the button
 * row with MoveBtn(0). PlayAnimLeft and PlayAnimRight shift every card one position and track the
 * front card in centerFollPosition. SetRoot shows only that card's effect, using the arrays
 * SetAllRootShowHide fills. After a drag the button row snaps to a multiple of draggableContentX,
 * and setMoveBtnStatus enables the two arrow buttons according to the resulting x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomePageWnd : BaseWnd
{
    /// <summary>
    /// Object names of the function buttons; InitEvent binds each one to its click handler.
    /// </summary>
    public const string HomePage_Btn_Foll = "HomePage_Btn1_Foll";
    public const string HomePage_Btn_Equip = "HomePage_Btn2_Equip";
    public const string HomePage_Btn_Skill = "HomePage_Btn3_Skill";
    public const string HomePage_Btn_Auction = "HomePage_Btn4_Auction";
    public const string HomePage_Btn_Bag = "HomePage_Btn5_Bag";
    public const string HomePage_Btn_Map = "HomePage_Btn6_Map";
    public const string HomePage_Btn_Talk = "HomePage_Btn7_Talk";
    public const string HomePage_Btn_Grudge = "HomePage_Btn8_Grudge";
    public const string HomePage_Btn_Letter = "HomePage_Btn9_Letter";

    public const string HomePage_Btn_Setting = "HomePage_Btn91_Setting";

    #region 变量定义
    /// <summary>
    /// Effect root object per card slot, filled by SetAllRootShowHide and switched on or off by
    /// SetRoot.
    /// </summary>
    GameObject[] arrRoot = new GameObject[8];
    Animation[] arrAnimations = new Animation[8];       //arrRoot的Animation组件集
    /// <summary>
    /// Card transforms in slot order 0 to 7; the last character of each name is the key used to
    /// find that card's label and image objects.
    /// </summary>
    Transform[] arrAnimaions;
    /// <summary>
    /// Number of open lineup slots, replaced in Show. It indexes the eight-entry arrays, so it is
    /// expected to lie between 0 and 8; slots at or above it show as locked.
    /// </summary>
    int iCardNum = 8;

    /// <summary>
    /// Time.time of the last accepted card rotation; rotations are throttled to one per 0.5 s.
    /// </summary>
    float dragTime;
    int iLeftCount = 0;
    int iRightCount = 0;
    int iStep = 3;
    GameObject homepage_btgroup1;
    GameObject homepage_btgroup2;
    public GameObject homepage_bottom;

    public bool allowGuideClick;        //新手引导状态下，是否允许点击
    /// <summary>
    /// Index 0 to 7 of the front card; it wraps around in both directions.
    /// </summary>
    public int centerFollPosition = 0;   //最上层的随从的位置
    /// <summary>
    /// Set when a drag ends and cleared when the snap spring finishes, so one drag starts only one
    /// snap.
    /// </summary>
    private bool isDragFinished = false;    // 防止OnDragFinished反复触发
    #endregion

    // 按钮面板容器
    private UIDraggablePanel btnDraggablePanel;
    // 左移按钮面板的按钮
    private UIImageButton btnLeftBtn = null;
    // 右移按钮面板的按钮
    private UIImageButton btnRightBtn = null;
    // 内容宽度
    private float draggableContentX = 95;
    //初始开始X
    private float btnDraggablePanelBeginX;
    //初始结束X
    private float btnDraggablePanelEndX = -95 * 4;

    /// <summary>
    /// 初始化返回按钮
    /// </summary>
    public override void InitEvent()
    {
        //左移和右移动画
        GameTools.EventClick("HomePage_Btn_L", wndObject, "OnLeftBtnClick");
        // Arrows that rotate the cards.
        GameTools.EventClick("HomePage_Btn_R", wndObject, "OnRightBtnClick");

        // Function buttons in the scrolling row.
        GameTools.EventClick(HomePage_Btn_Foll, wndObject, "OnDiscipleBtnClick");
        GameTools.EventClick(HomePage_Btn_Equip, wndObject, "OnEquipmentBtnClick");
        GameTools.EventClick(HomePage_Btn_Skill, wndObject, "OnSkillBtnClick");
        GameTools.EventClick(HomePage_Btn_Auction, wndObject, "OnAuctionBtnClick");
        GameTools.EventClick(HomePage_Btn_Bag, wndObject, "OnPackageBtnClick");
        GameTools.EventClick(HomePage_Btn_Map, wndObject, "OnMapBtnClick");
        GameTools.EventClick(HomePage_Btn_Letter, wndObject, "OnInforBtnClick");

        // 顶部按钮面板
        GameTools.EventClick(HomePage_Btn_Grudge, wndObject, "OnGrudgeBtnClick");
        GameTools.EventClick(HomePage_Btn_Talk, wndObject, "OnChattingBtnClick");
        GameTools.EventClick(HomePage_Btn_Setting, wndObject, "OnSettingBtnClick");

        // Arrows of the scrolling button row; their handler names differ from the card arrows
        // above only in the case of the first letter.
        GameTools.EventClick("homepage_operateBtn_leftBtn", wndObject, "onLeftBtnClick");
        GameTools.EventClick("homepage_operateBtn_rightBtn", wndObject, "onRightBtnClick");

        btnDraggablePanel = GameTools.GetComponent<UIDraggablePanel>("homepage_btnDraggablePanel", wndObject);

        btnLeftBtn = GameTools.GetComponent<UIImageButton>("homepage_operateBtn_leftBtn", wndObject);
        btnRightBtn = GameTools.GetComponent<UIImageButton>("homepage_operateBtn_rightBtn", wndObject);
        // Assigning the callback replaces any one set before.
        btnDraggablePanel.onDragFinished = onDragFinished;

        //严格按照父子级关系顺序对GameObject进行查找预加载
        arrAnimaions = new Transform[8];
        // The array index defines the lineup position: entry i shows the follower at position i.
        arrAnimaions[0] = GameTools.GetTransform("HomePage_Obj_Anim1", wndObject);
        arrAnimaions[1] = GameTools.GetTransform("HomePage_Obj_Anim2", wndObject);
        arrAnimaions[2] = GameTools.GetTransform("HomePage_Obj_Anim3", wndObject);
        arrAnimaions[3] = GameTools.GetTransform("HomePage_Obj_Anim4", wndObject);
        arrAnimaions[4] = GameTools.GetTransform("HomePage_Obj_Anim5", wndObject);
        arrAnimaions[5] = GameTools.GetTransform("HomePage_Obj_Anim6", wndObject);
        arrAnimaions[6] = GameTools.GetTransform("HomePage_Obj_Anim7", wndObject);
        arrAnimaions[7] = GameTools.GetTransform("HomePage_Obj_Anim8", wndObject);

        // All eight portraits share one click handler.
        GameTools.EventClick("HomePage_Sprt_FollImg1", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg2", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg3", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg4", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg5", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg6", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg7", wndObject, "OnFirstFollBtnClick");
        GameTools.EventClick("HomePage_Sprt_FollImg8", wndObject, "OnFirstFollBtnClick");

        /* 进入游戏起始时间 */
        if (GlobalData.enterGameTime == System.DateTime.MinValue)
        {
            // MinValue marks an unset time, so only the first initialisation records it and later
            // re-initialisations keep the original entry time.
            GlobalData.enterGameTime = System.DateTime.Now;
        }
    }

    /// <summary>
    /// 刷新首页
    /// </summary>
    public static void RefreashSelf()
    {
        // Turning the object off and then on makes Unity run the disable and enable callbacks of
        // its components. This requires an active object with that clone name.
        GameObject panel = GameObject.Find("HomePage(Clone)");
       panel.SetActive(false);
       panel.SetActive(true);
    }

    /// <summary>
    /// 用户初始化动作，比如入场动作
    /// </summary>
    public override void Show()
    {
        base.Show();
        // These objects are looked up on every Show; Close uses homepage_bottom, so Show must have
        // run before it.
        homepage_btgroup1 = GameTools.GetGameObject("homepage_btgroup1", wndObject);
        homepage_btgroup2 = GameTools.GetGameObject("homepage_btgroup2", wndObject);
        homepage_bottom = GameTools.GetGameObject("homepage_bottom", wndObject);
        // The bottom bar starts 2 units lower and eases into place over 0.75 s.
        iTween.MoveFrom(homepage_bottom, iTween.Hash("y", -2.0f, "time", 0.75f, "easetype", "easeOutCubic"));

        // Has to come before UpdateLineUp, because this count bounds both of its loops.
        iCardNum = Manager<LineUpMgr>.GetIns().GetLineUpNum();
        UpdateLineUp();

        BeginnerGuideWnd beginWnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (beginWnd != null)
        {
            // Only applies while the beginner guide window exists.
            beginWnd.SetOtherBtnFalse();
        }

        // A step of 0 moves nothing in range. With the row at x = 0, MoveBtn clamps the distance
        // to 0, starts no spring and only refreshes the arrow states.
        MoveBtn(0);
    }

    /// <summary>
    /// 播放卡牌从左边向右依次进入的动画
    /// </summary>
    public void PlayAnimation()
    {
        // Cards 0 to 4 come in from x = 1 with delays of 0 to 0.4 s. Cards 6 and 7 come in from x
        // = -1 with delays of 0.1 and 0.2 s. Card 5 is skipped and does not move.
        for (int i = 0; i < arrAnimaions.Length; i++)
        {
            if (i == 5)
            {
                continue;
            }
            if (i == 6 || i == 7)
            {
                iTween.MoveFrom(arrAnimaions[i].gameObject, iTween.Hash("x", -1.0f, "time", 0.5f, "delay", 0.0f + (i - 5) * 0.1f, "easetype", "easeOutBack"));
            }
            else
            {
                iTween.MoveFrom(arrAnimaions[i].gameObject, iTween.Hash("x", 1.0f, "time", 0.5f, "delay", 0.0f + i * 0.1f, "easetype", "easeOutBack"));
            }

        }
    }

    /// <summary>
    /// 播放卡牌从目标地点向右边依次消失的动画
    /// </summary>
    public override void Close()
    {
        // base.delayClose is called before the exit tweens start. The tweens mirror PlayAnimation:
        // cards 6 and 7 leave toward x = -1, the others toward x = 1, and card 5 stays in place.
        base.delayClose();
        for (int i = 0; i < arrAnimaions.Length; i++)
        {
            if (i == 5)
            {
                continue;
            }
            if (i == 6 || i == 7)
            {
                iTween.MoveTo(arrAnimaions[i].gameObject, iTween.Hash("x", -1.0f, "time", 0.5f, "delay", 0.0f + (i - 5) * 0.1f, "easetype", "easeInOutBack"));
            }
            else
            {
                iTween.MoveTo(arrAnimaions[i].gameObject, iTween.Hash("x", 1.0f, "time", 0.5f, "delay", 0.0f + i * 0.1f, "easetype", "easeInOutBack"));
            }
        }

        // Needs homepage_bottom, which Show assigns.
        iTween.MoveTo(homepage_bottom, iTween.Hash("y", -2.0f, "time", 0.5f, "easetype", "easeOutCubic"));
    }

    /// <summary>
    /// 更新阵容信息
    /// </summary>
    public void UpdateLineUp()
    {
        // For an empty position, the card shows the prompt text and a portrait with resource id 0.
        // For a filled position, the follower is stored in the card's UIData, added the first time
        // it is needed, and UpdateFoll draws it.
        for (int i = 0; i < iCardNum; i++)
        {
            FollowerOnLineVo vo = Manager<LineUpMgr>.GetIns().GetFollowerByPos(i);
            if (vo == null) // 无数据时
            {
                // For example, "HomePage_Obj_Anim3" gives the key "3".
                string key = arrAnimaions[i].name.Substring(arrAnimaions[i].name.Length - 1, 1);
                UILabel nameLabel_1 = GameTools.GetComponent<UILabel>("HomePage_Follower_Title_Name" + key, wndObject);
                nameLabel_1.text = "请选择出阵英雄";
                UITexture texture = GameTools.GetComponent<UITexture>("HomePage_Sprt_FollImg" + key, wndObject);
                GameTools.SetFollLGSprite(texture, 0, 1.0f, "Camera_L1+(3D)", false);
            }
            else
            {
                UIData uiData = arrAnimaions[i].GetComponent<UIData>();
                if (uiData == null)
                {
                    uiData = arrAnimaions[i].gameObject.AddComponent<UIData>();
                }
                uiData.Data = vo;
                UpdateFoll(i);
                
            }
        }

        // Locks the slots from iCardNum up to 7. With iCardNum = 5, the keys "6", "7" and "8" get
        // blank portraits and their unlock-level text.
        for (int i = iCardNum; i < 8; i++)
        {
            string key = arrAnimaions[i].name.Substring(arrAnimaions[i].name.Length - 1, 1);
            UITexture texture = GameTools.GetComponent<UITexture>("HomePage_Sprt_FollImg" + key, wndObject);
            GameTools.SetFollLGSprite(texture, 0, 1.0f, "Camera_L1+(3D)", false);
            setLevelNotOpen(key);
        }
    }

    /// <summary>
    /// Counts cards with i and looks up portraits by i + 1, not by name key. For each child of a
    /// portrait it stores that child's Animation and first grandchild, so with several children the
    /// last one wins. Every root except index is hidden; the root at index is left as it is.
    /// </summary>
    public void SetAllRootShowHide(int index)
    {
        int i = 0;
        foreach (Transform child in arrAnimaions)
        {
            GameObject rootObj = GameTools.GetGameObject("HomePage_Sprt_FollImg" + (i + 1), wndObject);
            if (rootObj != null)
            {
                for (int j = 0; j < rootObj.transform.childCount; j++)
                {
                    Transform child1 = rootObj.transform.GetChild(j);

                    if (child1 != null)
                    {
                        Animation animation = child1.gameObject.GetComponent<Animation>();
                        arrAnimations[i] = animation;
                        Transform child2 = child1.transform.GetChild(0);
                        arrRoot[i] = child2.gameObject;


                        if (child2 != null)
                        {
                            if (index != i)
                            {
                                arrRoot[i].SetActive(false);
                            }
                        }
                    }
                }
            }
            // Advances once per card, whatever the number of children.
            i++;
        }
    }

    /// <summary>
    /// 使整体随从特效GameObjects隐藏除index对应外的随从特效并控制index对应的特效buffer播放
    /// </summary>
    /// <param name="index">参数</param>
    public void SetRoot(int index)
    {
        // Only the entry at index is activated and its Animation enabled; null entries are
        // skipped. An index outside 0 to 7 turns every effect off. For example, SetRoot(3)
        // activates arrRoot[3] and hides the other seven.
        for (int i = 0; i < arrRoot.Length; i++)
        {
            if (arrRoot[i] != null)
            {
                if (i != index)
                {
                    arrRoot[i].SetActive(false);
                }
                else
                {
                    arrRoot[i].SetActive(true);
                }
            }
            if (arrAnimations[i] != null)       //替换动画Animation方式
            {
                if (i != index)
                {
                    arrAnimations[i].enabled = false;
                }
                else
                {
                    arrAnimations[i].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 设置未开放位置的解锁等级提示
    /// </summary>
    /// <param name="level"></param>
    private void setLevelNotOpen(string level)
    {
        // Key "1" clears the label; any key not listed leaves the text as it was.
        UILabel nameLabel_1 = GameTools.GetComponent<UILabel>("HomePage_Follower_Title_Name" + level, wndObject);
        switch (level)
        {
            case "1":
                nameLabel_1.text = string.Empty;
                break;
            case "2":
                nameLabel_1.text = "[fcef11]2[-]级解锁";
                break;
            case "3":
                nameLabel_1.text = "[fcef11]4[-]级解锁";
                break;
            case "4":
                nameLabel_1.text = "[fcef11]9[-]级解锁";
                break;
            case "5":
                nameLabel_1.text = "[fcef11]11[-]级解锁";
                break;
            case "6":
                nameLabel_1.text = "[fcef11]16[-]级解锁";
                break;
            case "7":
                nameLabel_1.text = "[fcef11]21[-]级解锁";
                break;
            case "8":
                nameLabel_1.text = "[fcef11]26[-]级解锁";
                break;
        }
    }

    /// <summary>
    /// 更新随从信息
    /// </summary>
    /// <param name="index"></param>
    private void UpdateFoll(int index)
    {
        // Ignores positions outside the open slots.
        if (index < 0 || index >= iCardNum)
        {
            return;
        }
        // UpdateLineUp adds UIData before calling this method; if Data is null, the card is left
        // unchanged.
        UIData uiData = arrAnimaions[index].GetComponent<UIData>();
        string key = arrAnimaions[index].name.Substring(arrAnimaions[index].name.Length - 1, 1);

        UILabel nameLabel = GameTools.GetComponent<UILabel>("HomePage_Follower_Lbl_Name" + key, wndObject);

        if (uiData.Data != null)
        {
            FollowerOnLineVo l_Vo = (FollowerOnLineVo)uiData.Data;
            // Looks up the static data for the follower by ResID. The sexType and CEDuality values
            // go through int.Parse, which throws if they are not integers.
            IDictionary data = BaseData.GetInst().GetMixData(l_Vo.ResID);
            UITexture texture = GameTools.GetComponent<UITexture>("HomePage_Sprt_FollImg" + key, wndObject);
            UILabel nameLabel_1 = GameTools.GetComponent<UILabel>("HomePage_Follower_Title_Name" + key, wndObject);

            // sexType 2 draws the portrait at full scale; every other value draws it at 0.8.
            int sexType = int.Parse(data["sexType"].ToString());
            float _scale = 1;
            if (sexType == 1)
            {
                _scale = 0.8f;

            }
            else if (sexType == 2)
            {
                _scale = 1f;

            }
            else
            {
                _scale = 0.8f;
            }
            GameTools.SetFollLGSprite(texture, l_Vo.ResID, _scale, "Camera_L1+(3D)", false);
            // Prefixes the name with the colour code for its quality.
            nameLabel.text = GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) + data["name"].ToString();

            // Clears the prompt or lock text that the title label may still hold.
            nameLabel_1.text = string.Empty;
        }
    }

    /// <summary>
    /// 播放首页向右拖拽时卡牌移动的动画
    /// </summary>
    public void PlayAnimRight()
    {
        // The 0.5 s gap is longer than the 0.3 s tween, so the positions read below are final and
        // not mid-tween.
        if (Time.time - dragTime < 0.5f)
        {
            return;
        }

        Music.getInit().PlaySound("ChipMove");
        dragTime = Time.time;
        float time = 0.3f;
        GameObject gameObject;
        UITexture texture;
        Vector3 pos = new Vector3();
        Vector3 scale = new Vector3();
        // Saves card 0's position before any tween moves it; the last card takes this spot.
        pos = arrAnimaions[0].localPosition;
        scale = arrAnimaions[0].localScale;
        for (int i = 0; i < arrAnimaions.Length; i++)
        {
            if (i == arrAnimaions.Length - 1)
            {
                TweenPosition.Begin(arrAnimaions[i].gameObject, time, pos);
            }
            else
            {
                // Each card moves to the spot of the next card, all read before any tween has
                // advanced, so the ring shifts by one.
                TweenPosition.Begin(arrAnimaions[i].gameObject, time, arrAnimaions[i + 1].localPosition);
            }
        }

        // The front index decreases and wraps: 3 becomes 2, and 0 becomes 7.
        if (centerFollPosition == 0)
        {
            centerFollPosition = 7;
        }
        else
        {
            centerFollPosition--;
        }
        SetRoot(centerFollPosition);
    }

    /// <summary>
    /// 播放首页向左拖拽时卡牌移动的动画
    /// </summary>
    public void PlayAnimLeft()
    {
        if (Time.time - dragTime < 0.5f)
        {
            return;
        }

        Music.getInit().PlaySound("ChipMove");
        dragTime = Time.time;
        float time = 0.3f;
        GameObject gameObject;
        UITexture texture;

        Vector3 pos = new Vector3();
        Vector3 scale = new Vector3();
        // Saves the last card's position; card 0 takes this spot.
        pos = arrAnimaions[arrAnimaions.Length - 1].localPosition;
        scale = arrAnimaions[arrAnimaions.Length - 1].localScale;
        for (int i = arrAnimaions.Length - 1; i >= 0; i--)
        {
            if (i == 0)
            {
                TweenPosition.Begin(arrAnimaions[i].gameObject, time, pos);
            }
            else
            {
                // Each card moves to the spot of the previous card.
                TweenPosition.Begin(arrAnimaions[i].gameObject, time, arrAnimaions[i - 1].localPosition);
            }
        }
        // The front index increases and wraps: 3 becomes 4, and 7 becomes 0.
        if (centerFollPosition == 7)
        {
            centerFollPosition = 0;
        }
        else
        {
            centerFollPosition++;
        }
        SetRoot(centerFollPosition);
    }

    #region 按钮拖拽
    /// <summary>
    /// Public way to clear the drag flag and refresh the arrow states without waiting for the
    /// spring.
    /// </summary>
    public void SetDragFinishedFalse() { onSpringPanelFinished(); }
    /// <summary>
    /// 拖拽按钮结束
    /// </summary>
    private void onDragFinished()
    {
        // Ignores further drag-end callbacks until the spring finishes.
        if (isDragFinished)
        {
            return;
        }

        isDragFinished = true;
        // Calls any onSetDragFinishedFalse method on the window's components.
        wndObject.SendMessage("onSetDragFinishedFalse");
        float oldX = btnDraggablePanel.transform.localPosition.x;
        float oldY = btnDraggablePanel.transform.localPosition.y;
        float oldZ = btnDraggablePanel.transform.localPosition.z;

        float valueA = oldX % draggableContentX;
        // Snaps to the nearest whole step. Convert.ToInt32 rounds the float, so oldX = -150 gives
        // -150 / 95 = -1.58, then -2, then position -190, and oldX = -140 gives -1.47, then -1,
        // then -95.
        float valueB = System.Convert.ToInt32(System.Convert.ToInt32(oldX) / draggableContentX);
        float position = valueB * draggableContentX;

        // Springs to the snapped x with strength 10; when it arrives, onSpringPanelFinished clears
        // the flag and updates the arrows. The snapped x is not clamped to the row's range here.
        SpringPanel.Begin(btnDraggablePanel.gameObject, new Vector3(position, oldY, oldZ), 10).onFinished += onSpringPanelFinished;

    }

    /// <summary>
    /// 执行Panel移动后更新按钮状态
    /// </summary>
    private void onSpringPanelFinished()
    {
        isDragFinished = false;
        setMoveBtnStatus(btnDraggablePanel.transform.localPosition.x);
    }

    /// <summary>
    /// 移动btnDraggablePanel
    /// </summary>
    /// <param name="moveStep">位移步数</param>
    public void MoveBtn(int moveStep)
    {

        // A positive step moves toward btnDraggablePanelBeginX and a negative one toward
        // btnDraggablePanelEndX, 95 units per step.
        float moveDistance = moveStep * draggableContentX;
        float oldX = btnDraggablePanel.transform.localPosition.x;
        float oldY = btnDraggablePanel.transform.localPosition.y;
        float oldZ = btnDraggablePanel.transform.localPosition.z;

        float afterX = oldX + moveDistance;
        // 防止越界
        if (afterX >= btnDraggablePanelBeginX)
        {
            // Clamps an overshoot. With btnDraggablePanelBeginX at its default 0, oldX = -95 and
            // step 3 give afterX = 190, so the distance becomes 95 and the row stops at 0.
            moveDistance = btnDraggablePanelBeginX - oldX;
        }

        if (afterX <= btnDraggablePanelEndX)
        {
            // With btnDraggablePanelEndX = -380, step -5 from x = 0 gives -475, clamped to a
            // distance of -380.
            moveDistance = btnDraggablePanelEndX - oldX;
        }

        // Starts no spring when the row is already at the target.
        if (moveDistance != 0)
        {
            afterX = oldX + moveDistance;
            SpringPanel.Begin(btnDraggablePanel.gameObject, new Vector3(afterX, oldY, oldZ), 10);
        }

        // Arrow states follow the target x, not the current one, so they are correct before the
        // spring arrives.
        setMoveBtnStatus(afterX);
    }

    /// <summary>
    /// 设置按钮显示移动状态
    /// </summary>
    /// <param name="afterX">btnDraggablePanel.transform.localPosition.x</param>
    private void setMoveBtnStatus(float afterX)
    {
        //设置按钮状态
        if (afterX > (btnDraggablePanelBeginX - (draggableContentX / 2)))
        {
            // The left arrow is turned off once x is within half a step of the start, that is x >
            // -47.5 with the defaults.
            disabledMoveBtn(btnLeftBtn, false);
        }
        else
        {
            disabledMoveBtn(btnLeftBtn, true);
        }

        if (afterX <= (btnDraggablePanelEndX + (draggableContentX / 2)))
        {
            // The right arrow is turned off once x <= btnDraggablePanelEndX + 47.5, that is
            // -332.5.
            disabledMoveBtn(btnRightBtn, false);
        }
        else
        {
            disabledMoveBtn(btnRightBtn, true);
        }
    }

    /// <summary>
    /// 关闭或生效按钮
    /// </summary>
    /// <param name="imgBtn">按钮组件</param>
    /// <param name="isDisabled">true生效</param>
    private void disabledMoveBtn(UIImageButton imgBtn, bool isDisabled)
    {
        // The value goes straight to isEnabled, so passing true enables the button.
        imgBtn.isEnabled = isDisabled;
    }
    #endregion
}
