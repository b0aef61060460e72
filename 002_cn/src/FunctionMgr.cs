/*
 * Tracks beginner-guide steps on the client and reports their changes to the server. GetList
 * builds the local step table once, from mix-data ids counting up from 300001. OpenConditions
 * walks that table and starts the first eligible step through UpdateStarts, which records it,
 * marks it started, sends it to the server and broadcasts it. UpdateComplete marks a step done,
 * drops it from the server list and reports it. Separate lists keep triggered guide states and
 * button names without duplicates.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class FunctionMgr : Manager<FunctionMgr>
{
    /// <summary>
    /// Local copy of every guide step. A type of 0 means untouched, 1 means started by
    /// UpdateStarts, and 2 means completed by UpdateComplete.
    /// </summary>
    private List<GuideVo> Table = new List<GuideVo>();
    /// <summary>
    /// Steps recorded as in progress. Entries come from AddGuide or UpdateStarts, and
    /// UpdateComplete removes them.
    /// </summary>
    private List<GuideVo> serverTable = new List<GuideVo>();
    private List<int> triggerGuideStateList = new List<int>();
    /// <summary>
    /// Button names added by AddShownBtnList and returned by GetShownBtnList.
    /// </summary>
    private List<String> hideBtnList = new List<String>();

    public FunctionMgr()
    {
    }

    public void AddGuide(GuideVo Guide)
    {
        if (!serverTable.Contains(Guide))
        {
            serverTable.Add(Guide);
        }
    }

    public List<GuideVo> GetserverTableList()
    {
        return serverTable;
    }

    public void AddTriggerGuideStateList(int state)
    {
        if (!triggerGuideStateList.Contains(state))
        {
            triggerGuideStateList.Add(state);
        }
    }

    /// <summary>
    /// Empties the list and returns that same list object.
    /// </summary>
    public List<int> CleanTriggerGuideStateList()
    {
        triggerGuideStateList.Clear();
        return triggerGuideStateList;
    }

    public List<int> GetTriggerGuideStateList()
    {
        return triggerGuideStateList;
    }

    public void AddShownBtnList(string btnName)
    {
        if (!hideBtnList.Contains(btnName))
        {
            hideBtnList.Add(btnName);
        }
    }

    public List<string> GetShownBtnList()
    {
        return hideBtnList;
    }

    public List<string> ClearShownBtnList()
    {
        if (hideBtnList != null)
            hideBtnList.Clear();
        return hideBtnList;
    }



    /// <summary>
    /// 更新引导步骤开始
    /// </summary>
    public void UpdateStarts(int StepID)
    {
        GuideVo Guide = new GuideVo();
        Guide.StepID = StepID;
        Guide.type = 1;
        serverTable.Add(Guide);

        for (int i = 0; i < Table.Count; i++)
        {
            if (Table[i].StepID == StepID)
            {
                Table[i].type = 1;
            }
        }

        SessionMgr.Instance().SendGuideUpdate(StepID, 1, -1, "\"\"");


        BeginnersGuideMessenger.Broadcast<int>(1, StepID);
    }

    /// <summary>
    /// 更新引导步骤完成
    /// </summary>
    public void UpdateComplete(int StepID, int type)
    {
        for (int i = 0; i < Table.Count; i++)
        {
            if (Table[i].StepID == StepID)
            {
                Table[i].type = 2;
            }
        }

        for (int i = 0; i < serverTable.Count; i++)
        {
            if (serverTable[i].StepID == StepID)
            {
                serverTable.Remove(serverTable[i]);
            }
        }
        SessionMgr.Instance().SendGuideUpdate(StepID, 2, -1, "\"\"");
    }

    /// <summary>
    /// 获得引导步骤数组
    /// </summary>
    public List<GuideVo> GetList()
    {
        if (Table.Count == 0)
        {
            Table.Clear();
            // Creates one step per consecutive id, stopping at the first id with no mix data.
            for (int i = 300001; BaseData.GetInst().GetMixData(i) != null; i++) //总ID为300001开始
            {
                GuideVo Guide = new GuideVo();
                Guide.StepID = i;
                Table.Add(Guide);
            }
        }
        return Table;
    }

    /// <summary>
    /// 懂事分类解锁
    /// </summary>
    public void OpenConditions()
    {
        List<GuideVo> ArrayList = Manager<FunctionMgr>.GetIns().GetList();
        for (int i = 0; i < ArrayList.Count; i++)
        {
            if (GetClassify(ArrayList[i].StepID) == 15 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 4 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 16 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 5 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 17 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 6 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 18 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 7 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 19 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 8 && Manager<SkillMgr>.GetIns().GetList(false).Count >= 2 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 20 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 9 && Manager<SoulMgr>.GetIns().GetList(false).Count > 1 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 21 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 10 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 22 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 11 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 23 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 11 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 24 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 11 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            // For classify 27, 30, 31 and 41 the break leaves only the inner item loop. The outer
            // scan goes on, so more than one step can start in one call.
            if (GetClassify(ArrayList[i].StepID) == 27 && ArrayList[i].type == 0)
            {
                List<PackageVo> pList = Manager<PackageMgr>.GetIns().GetList();
                for (int j = 0; j < pList.Count; j++)
                {
                    // Starts the step once the player has at least two followers, is level 4, and
                    // holds package item 71902 or 71903.
                    if (Manager<FollowerMgr>.GetIns().GetList(false).Count >= 2 && PlayerInfo.GetIns().lv == 4 && GetStep(ArrayList[i].StepID) == 1)
                    {
                        if (pList[j].resId == 71902 || pList[j].resId == 71903)
                        {
                            Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                            break;
                        }
                    }
                }
            }
            if (GetClassify(ArrayList[i].StepID) == 29 && ArrayList[i].type == 0 && Manager<PatternMgr>.GetIns().GetList(1, false).Count > 0 && PlayerInfo.GetIns().lv == 4 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 30 && ArrayList[i].type == 0)
            {
                // Starts the step when any equipment has a prop-table quality of 2 or more at
                // player level 4.
                List<EquipVo> eqlist = Manager<EquipMgr>.GetIns().GetList(1, false);
                for (int j = 0; j < eqlist.Count; j++)
                {
                    if (int.Parse(BaseData.GetInst().GetPropData(eqlist[j].resId)["quality"].ToString()) >= 2 && PlayerInfo.GetIns().lv == 4 && GetStep(ArrayList[i].StepID) == 1)
                    {
                        Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                        break;
                    }
                }
            }
            if (GetClassify(ArrayList[i].StepID) == 31 && ArrayList[i].type == 0)
            {
                // Starts the step when any material has a prop-table cType of 7 at player level 4.
                List<MaterialVo> malsit = Manager<MaterialMgr>.GetIns().GetList(1, true);
                for (int j = 0; j < malsit.Count; j++)
                {
                    if (int.Parse(BaseData.GetInst().GetPropData(malsit[j].resId)["cType"].ToString()) == 7 && PlayerInfo.GetIns().lv == 4 && GetStep(ArrayList[i].StepID) == 1)
                    {
                        Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                        break;
                    }
                }
            }
            if (GetClassify(ArrayList[i].StepID) == 37 && ArrayList[i].type == 0 && PlayerInfo.GetIns().lv == 7 && GetStep(ArrayList[i].StepID) == 1)
            {
                Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                break;
            }
            if (GetClassify(ArrayList[i].StepID) == 41 && ArrayList[i].type == 0)
            {
                List<PackageVo> pList = Manager<PackageMgr>.GetIns().GetList();
                for (int j = 0; j < pList.Count; j++)
                {
                    if (pList[j].resId == 71904 && PlayerInfo.GetIns().lv == 4 && GetStep(ArrayList[i].StepID) == 1)
                    {
                        Manager<FunctionMgr>.GetIns().UpdateStarts(ArrayList[i].StepID);
                        break;
                    }
                }
            }
        }
    }


    //获得总ID第几步
    public int GetStep(int StepID)
    {
        return int.Parse(BaseData.GetInst().GetMixData(StepID)["step"].ToString());
    }
    //获得分类
    public int GetClassify(int StepID)
    {
        return int.Parse(BaseData.GetInst().GetMixData(StepID)["classify"].ToString());
    }
}
