/*
 * Handles clicks in the game help window: switching between title tabs, opening and closing help
 * entries, and jumping from an entry to another game window. Tab and entry buttons carry their
 * target in UIData. A title switch waits for the open entry's close tween before rebuilding the
 * list. A jump hides every window before showing the target. Start resets the clipping of the
 * three list panels 0.3 s after the window starts.
 */
using UnityEngine;
using System.Collections;

public class GameHelpEvent : BaseEvent
{

    public GameHelpEvent()
    {

    }

    /// <summary>
    /// Static flag set to true just before a help jump opens the training window; nothing in this
    /// class sets it back.
    /// </summary>
    public static bool gameHelpDown = false;
    public static bool gameHelpResidueDown;

    private GameHelpWnd gameHelpWnd;

    void Start()
    {
        gameHelpWnd = (GameHelpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GameHelp);
        StartCoroutine(ResetPanelClip());
    }

    /// <summary>
    /// Runs once, 0.3 s after Start, and resets the clip of each of the three list panels to the
    /// origin.
    /// </summary>
    IEnumerator ResetPanelClip()
    {
        yield return new WaitForSeconds(0.3f);
        GameTools.ResetPanelClip_Origin(gameHelpWnd.gameHelp_ListBtnPanel_DaXia, true);
        GameTools.ResetPanelClip_Origin(gameHelpWnd.gameHelp_ListBtnPanel_XiaKe, true);
        GameTools.ResetPanelClip_Origin(gameHelpWnd.gameHelp_ListBtnPanel_HaoXia, true);
    }

    /// <summary>
    /// The sender's UIData holds the tab index as text, and clicking the current tab does nothing.
    /// When an entry is open, its button tween is played and the entry closed first, and the title
    /// is rebuilt 0.5 s later; otherwise the title is rebuilt at once.
    /// </summary>
    void OnGameHelpTitle(GameObject sender)
    {
        UIData uiData = sender.GetComponent<UIData>();
        gameHelpWnd.selectBtn = int.Parse(uiData.Data.ToString());

        if (gameHelpWnd.selectBtn == gameHelpWnd.curSelectBtn)
        {
            return;
        }

        if (gameHelpWnd.curOpenBtn != null)
        {
            PlayTween();
            Invoke("SetGameHelpTitle", 0.5f);
        }
        else
        {
            SetGameHelpTitle();
        }
    }

    void SetGameHelpTitle()
    {
        gameHelpWnd.SetGameHelpTitle();
    }

    void PlayTween()
    {
        gameHelpWnd.curOpenBtn.GetComponent<UIButtonTween>().Play(true);
        gameHelpWnd.CloseGameHelp(gameHelpWnd.curOpenBtn);
    }

    public void OnGameHelpBtn(GameObject sender)
    {
        // Turns off the press-time limit on this button before toggling.
        sender.GetComponent<UIButtonMessage>().limitPressTime = false;
        UILabel gameHelpBtnStateLabel = gameHelpWnd.GetGameHelpBtnStateLabel(sender);

        // The state label text decides the action: when it equals the fixed close-state text the
        // entry is closed, and any other text opens it.
        if(gameHelpBtnStateLabel.text == "点击关闭")
        {
            gameHelpWnd.CloseGameHelp(sender);
        }
        else
        {
            gameHelpWnd.OpenGameHelp(sender);
        }
    }

    /// <summary>
    /// The data is either a window id or "id#option". For example, "260#2" gives index1 = 260 and
    /// index2 = 2, which opens the equip window and calls ShowOpt with option 2. With no "#" the
    /// option stays 0. A lone "#" returns before any window is hidden.
    /// </summary>
    private void OnJumpInterface(GameObject sender)
    {
        UIData uiData = sender.GetComponent<UIData>();
        string str = uiData.Data.ToString();

        int index1 = 0;
        int index2 = 0;
        if (str == "#")
        {
            return;
        }

        // Every window is hidden before the switch, including for ids that match no case.
        WndMgr.Instance().HideAllWnd();

        if (str.Contains("#"))
        {
            string[] tempStrs = str.Split('#');

            index1 = int.Parse(tempStrs[0]);
            index2 = int.Parse(tempStrs[1]);
        }
        else
        {
            index1 = int.Parse(str);
        }

        int tempGoWndId = index1;
        switch (tempGoWndId)
        {
            case WndID.WND_ID_SKILLS:
                SkillsWnd skillsWnd = (SkillsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLS);
                if (skillsWnd != null)
                {
                    skillsWnd.ShowCertainPanel((SkillsWnd.OptType)index2);
                }
                break;
            case WndID.WND_ID_SOCIETY:
                SocietyWnd societyWnd = (SocietyWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SOCIETY);
                break;
            case WndID.WND_ID_MARKET:
                MarketWnd marketWnd = (MarketWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_MARKET);
                if (marketWnd != null)
                {
                    marketWnd.marketOptType = (MarketWnd.OptType)index2;
                }
                break;
            case 230:
                AdventureWnd encounterWnd = (AdventureWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_Adventure);
                if (encounterWnd != null)
                {
                    encounterWnd.firstItemType = (AdventureWnd.ItemType)index2;
                }
                break;
            case WndID.WND_ID_TRAINING:
                gameHelpDown = true;
                TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
                // Unlike the other optional windows, a missing training window ends the method
                // before the item type is set; gameHelpDown is already true by then.
                if (trainingWnd == null)
                {
                    return;
                }
                trainingWnd.firstItemType = (TrainingWnd.ItemType)index2;
                break;
            case WndID.Shop:
                WndMgr.Instance().ShowWnd(WndID.Shop);
                break;
            case 260:
                EquipWnd equipWnd = (EquipWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
                if (equipWnd == null)
                {
                    return;
                }
                equipWnd.ShowOpt((EquipWnd.OptType)index2);
                equipWnd.SetCurOptBtnNormal(true);
                break;
            case 180:
                DiscipleWnd discipleWnd = (DiscipleWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE);
                if (discipleWnd != null)
                {
                    discipleWnd.ShowCertainPanel((DiscipleWnd.ShowType)index2);
                }
                break;
            case 190:
                // y keeps -1440 when no lineup window exists, so the jump is stopped only by a
                // lineup panel at local y 0 or by a window transition in progress.
                float y = -1440;
                BaseWnd lineUpWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
                if (lineUpWnd != null)
                {
                    LineUpWnd lineupWnd = (LineUpWnd)lineUpWnd;
                    GameObject lineupObj = lineupWnd.GetLineupPanel();
                    y = lineupObj.transform.localPosition.y;
                }
                if (y == 0 || WndMgr.Instance().GetShowing())
                {
                    return;
                }
                WndMgr.Instance().HideAllWnd();
                WndMgr.Instance().SetShowing(false);
                LineUpWnd wnd2 = (LineUpWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
                if (wnd2 != null)
                {
                    wnd2.ShowLinUpView();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Selects the Inlay option on the equip window when that window exists.
    /// </summary>
    private void delaySet()
    {
        EquipWnd wnd = (EquipWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_EQUIP);
        if (wnd != null)
        {
            wnd.ShowOpt(EquipWnd.OptType.Inlay);
        }
    }

    private void Quit()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_GameHelp);
    }
}
