/*
 * Handles the buttons of the new-function notice window: closing it, or jumping to the unlocked
 * feature. Show caches the notice window, whose StepID GoToNewFunction later switches on, so Show
 * must run before the jump button is used. For training-related features, public static flags are
 * set and the first item type is chosen on the training window.
 */
using UnityEngine;

public class OpenNewFunctionEvent : BaseEvent
{
    private OpenNewFunctionWnd openNewFunctionWnd;
    /// <summary>
    /// Set by GoToNewFunction for the training-related steps; curGuidTraining is set along with
    /// whichever specific flag applies, and nothing in this class clears them.
    /// </summary>
    public static bool curGuidTraining = false;

    public static bool residueGuidTraining = false;
    public static bool swordFightGuidTraining = false;
    public static bool slaveGuidTraining = false;
    public static bool bossGuidTraining = false;

    public override void Show()
    {
        base.Show();
        // Places the window at the origin, 0.2 units forward in z.
        transform.localPosition = new Vector3(0, 0, -0.2f);
        openNewFunctionWnd = (OpenNewFunctionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_OpenNewFunction);
    }
    public override void Close()
    {
        base.Close();
    }

    void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_OpenNewFunction);
    }

    /// <summary>
    /// Marks the beginners-guide window, if it exists, as coming from the guide, then hides every
    /// open window before opening the target. Each known StepID leads to one window; an unknown id
    /// leaves all windows hidden and opens nothing. In the training cases the flags stay set even
    /// if the training window fails to open.
    /// </summary>
    void GoToNewFunction()
    {
        BeginnerGuideWnd beginnerGuideWnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (beginnerGuideWnd != null)
        {
            beginnerGuideWnd.isFromGuide = true;
        }

        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().HideAllWnd();

        int functionId = openNewFunctionWnd.StepID;

        switch (functionId)
        {
            case 300031://聚宝
                GDebug.Log5(" 聚宝 ");
                GoToMoneyGod();
                break;
            case 300035://强化
                GDebug.Log5(" 强化 ");
                GoToEquip();
                break;
            case 300039://残章
                GDebug.Log5(" 残章 ");
                curGuidTraining = true;
                residueGuidTraining = true;
                TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
                if (trainingWnd == null)
                {
                    return;
                }
                trainingWnd.firstItemType = TrainingWnd.ItemType.Residue;
                break;
            case 300045://参悟
                GDebug.Log5(" 参悟 ");

                GoToUnderstand();
                break;
            case 300052://口诀
                GDebug.Log5(" 口诀 ");
                GoToFormulas();
                break;
            case 300058://论剑
                GDebug.Log5(" 论剑 ");
                curGuidTraining = true;
                swordFightGuidTraining = true;
                TrainingWnd trainingWnd2 = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
                if (trainingWnd2 == null)
                {
                    return;
                }
                trainingWnd2.firstItemType = TrainingWnd.ItemType.Sword;
                break;
            case 300062://战俘
                GDebug.Log5(" 战俘 ");
                curGuidTraining = true;
                slaveGuidTraining = true;
                TrainingWnd trainingWnd3 = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
                if (trainingWnd3 == null)
                {
                    return;
                }
                trainingWnd3.firstItemType = TrainingWnd.ItemType.Slave;
                break;
            case 300067://boss战
                GDebug.Log5(" Boss 战 ");
                bossGuidTraining = true;
                curGuidTraining = true;
                TrainingWnd trainingWnd4 = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
                if (trainingWnd4 == null)
                {
                    return;
                }
                trainingWnd4.firstItemType = TrainingWnd.ItemType.Boss;
                break;
        }

    }

    /// <summary>
    /// Opens the equip window on its upgrade panel; the other GoTo helpers follow the same pattern
    /// with their own window and panel.
    /// </summary>
    void GoToEquip()
    {
        EquipWnd equipWnd = (EquipWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
        if (equipWnd != null)
        {
            equipWnd.ShowCertainPanel(EquipWnd.OptType.UpGrade);
        }
    }

    void GoToTraining()
    {
        TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
    }

    void GoToFormulas()
    {
        SkillsWnd skillsWnd = (SkillsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLS);
        if (skillsWnd != null)
        {
            skillsWnd.ShowCertainPanel(SkillsWnd.OptType.Formulas);
        }
    }
    void GoToUnderstand()
    {
        SkillsWnd skillsWnd = (SkillsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLS);
        if (skillsWnd != null)
        {
            skillsWnd.ShowCertainPanel(SkillsWnd.OptType.Skill);
        }
    }

    void GoToMoneyGod()
    {
        AdventureWnd adventureWnd = (AdventureWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_Adventure);
        if (adventureWnd != null)
        {
            adventureWnd.firstItemType = AdventureWnd.ItemType.MoneyGold;
        }
    }

}
