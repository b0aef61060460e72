/*
 * Button handlers for the Drop2 window that jump to other screens. Each handler hides every window
 * and clears the manager's showing flag before opening its target. Targets that need a sub-panel
 * are set up one second later through Invoke, once they have been shown. Closing the window
 * broadcasts RESIDUE_CLEAR_COMPLETED.
 */
using System.Collections.Generic;
using UnityEngine;

public class Drop2Event : BaseEvent
{
    //初始化按钮不可按状态

    public static bool residueBtnDown = false;  //使残念可以被按

    //获得碎片	
    public void OnSoulListBtnClick()
    {
        //添加一步弱引导
        BeginnerGuideWnd beginnerGuideWnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        // Nothing is reported when the guide window is absent. Otherwise only the first entry with
        // step 300026 is sent, because the loop stops there.
        if (beginnerGuideWnd != null)
        {
            beginnerGuideWnd.isFromGuide = true;
            List<GuideVo> list = Manager<FunctionMgr>.GetIns().GetserverTableList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].StepID == 300026)
                {
                    // 更新服务器 弱引导为完成
                    SessionMgr.Instance().SendGuideUpdate(list[i].StepID, 2, -1, "\"\"");
                    GDebug.Log5(" ################### 设置 300026 步骤弱引导状态为完成 !!! ################### ");
                    break;
                }
            }
        }

        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE);
        Invoke("delaySet1", 1f);
    }

    void delaySet1()
    {
        DiscipleWnd  discipleWnd = (DiscipleWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DISCILE);
            // A null window means the panel is simply not switched.
            if (discipleWnd != null)
            {
                discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Soul);
            }
        
    }

    //晶石锻造增加一个按钮
    public void SoulHight2()
    {
        residueBtnDown = true;
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        // firstItemType is set only after ShowWnd returns a window; a null result skips it.
        TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
        if (trainingWnd == null)
        {
            return;
        }
        trainingWnd.firstItemType = TrainingWnd.ItemType.Residue;

    }

    // 获得道具

    public void openequip()
    {
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
        Invoke("delaySet", 1f);
    }

    /// <summary>
    /// Opens the compose sub-panel by sending OnComposeSilkBtnClick to the equipment window's
    /// object.
    /// </summary>
    void delaySet()
    {
        EquipWnd euipWnd = (EquipWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_EQUIP);
        euipWnd.GetWndGameObject().SendMessage("OnComposeSilkBtnClick");
    }

    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_Drop2);
        Messenger.Broadcast((int)EventID.RESIDUE_CLEAR_COMPLETED);
    }
}
