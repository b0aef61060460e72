/*
 * A paged selection list inside a pop-up. Callers fill the table returned by FilterTable, add page
 * rows with AddPreBtn and AddNextBtn, and register a refill callback with InitPage. PrePage and
 * NextPage change Page, destroy the rows, scroll back to the top and send the callback message so
 * the caller can refill the table. SetTitle and SetTitle2 set the heading and a tip text for the
 * selection type, and GetSelectItemList returns the rows whose checkbox is ticked.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FilterWnd : ListPopWndBase
{
    /// <summary>
    /// Selection kinds for the title setters; ChooseTurnSoul is handled only by SetTitle2, and None
    /// by neither, which gives an empty title.
    /// </summary>
    public enum TitleType
    {
        ChooseEquip,
        ChooseSkill,
        ChooseLineUpFoll,
        ChooseStorn,
        ChooseFoll,
        chooseJueXingFoll,
        ChooseUnderstandSkill,
        ChooseTurnSoul,
        None
    }

    private UIPanel pnlFilter = null;
    private UITable tblList = null;
    private UILabel lblTitle = null;

    /// <summary>
    /// Zero-based page index; AddNextBtn treats totalPage - 1 as the last page.
    /// </summary>
    private int page = 0;

    public int Page
    {
        get { return page; }
        set { page = value; }
    }

    private GameObject pageTarget = null;
    private string pageFunc = null;
    /// <summary>
    /// Optional argument for the page callback; when it is null the message is sent without one.
    /// </summary>
    private UnityEngine.Object param;

    private UILabel filterTopPanelLabel = null;
    public UIPanel Fitler_Pnl_List = null;
    public FilterWnd()
    {

    }

    public override void InitEvent()
    {
        pnlFilter = GameTools.GetComponent<UIPanel>("Fitler_Pnl_List", wndObject);
        tblList = GameTools.GetComponent<UITable>("Filter_Tbl_List", wndObject);
        lblTitle = GameTools.GetComponent<UILabel>("Filter_titleText", wndObject);
        filterTopPanelLabel = GameTools.GetComponent<UILabel>("FilterTopPanelLabel", wndObject);
        // Looks up the same child as pnlFilter, so both fields point to one UIPanel.
        Fitler_Pnl_List = GameTools.GetComponent<UIPanel>("Fitler_Pnl_List",wndObject);
    }

    #region Base
    public override void Show()
    {
        base.Show(GameTools.GetGameObject("filter_panel", wndObject));
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();

    }
    public override void Hide()
    {
        base.Hide();
        // Rows are destroyed whenever the window is hidden or toggled, so callers must refill the
        // table before showing it again.
        ClearFilterList();
    }
    public override void Toggle()
    {
        base.Toggle();
        ClearFilterList();
    }
    public override void Close()
    {
        delayClose("oncomplete", "BeginnersGuideBroadcast", "oncompletetarget", wndObject);
    }
    #endregion

    /// <summary>
    /// Disables any running SpringPanel so it cannot pull the panel away, then moves the panel by
    /// minus its local y. Example: a panel at y = 120 moves by -120 and ends at 0.
    /// </summary>
    private void ScrollListToOrigin()
    {
        if (pnlFilter == null)
            return;

        SpringPanel sp = pnlFilter.GetComponent<SpringPanel>();
        if (sp != null)
            sp.enabled = false;

        pnlFilter.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, -pnlFilter.transform.localPosition.y));
    }
    public void PrePage()
    {
        // No lower bound is checked here; AddPreBtn adds the previous-page row only when Page > 0.
        Page--;
        ClearFilterList();
        ScrollListToOrigin();
        // The callback runs only when InitPage supplied both a target and a non-empty function
        // name.
        if (pageTarget != null && pageFunc != null && pageFunc != string.Empty)
        {
            if (param != null)
            {
                pageTarget.SendMessage(pageFunc, param);
            }
            else
            {
                pageTarget.SendMessage(pageFunc);
            }
        }
    }
    public void NextPage()
    {
        // No upper bound is checked here; the new page is requested the same way as in PrePage.
        Page++;
        ClearFilterList();
        ScrollListToOrigin();
        if (pageTarget != null && pageFunc != null && pageFunc != string.Empty)
        {
            if (param != null)
            {
                pageTarget.SendMessage(pageFunc, param);
            }
            else
            {
                pageTarget.SendMessage(pageFunc);
            }
        }
    }
    /// <summary>
    /// All three values are replaced on every call, so any omitted argument clears the earlier
    /// setting.
    /// </summary>
    public void InitPage(GameObject target = null, string func = null, UnityEngine.Object obj = null)
    {
        param = obj;
        pageTarget = target;
        pageFunc = func;
    }
    public void AddPreBtn()
    {
        if (Page > 0)
        {
            GameObject prePageItem = NGUITools.AddChild(tblList.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            // The names 00 and 99999 decide where these rows sit when the table orders its
            // children by name.
            prePageItem.name = "00";
            UILabel nameLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", prePageItem);
            nameLabel.text = "上一页";
            GameTools.EventClick(prePageItem, null, wndObject, "OnPrePageClick");
        }
    }
    public void AddNextBtn(int totalPage)
    {
        // Example: with totalPage 3, pages 0 and 1 get a next-page row and page 2 does not.
        if (Page < totalPage - 1)
        {
            GameObject nextPageItem = NGUITools.AddChild(tblList.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            nextPageItem.name = "99999";
            UILabel nameLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", nextPageItem);
            nameLabel.text = "下一页";
            GameTools.EventClick(nextPageItem, null, wndObject, "OnNextPageClick");
        }
    }

    public void SetOKBtnClickDelegate(GameObject target, string funcName)
    {
        GameTools.EventClick("Filter_Btn_Ok", wndObject, target, funcName);
    }

    public UITable FilterTable()
    {
        return tblList;
    }

    /// <summary>
    /// Checks only direct children of the table, using the first UICheckbox found on or under each
    /// one; rows without a checkbox are skipped.
    /// </summary>
    public List<Transform> GetSelectItemList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < tblList.transform.childCount; i++)
        {
            UICheckbox checkbox = tblList.transform.GetChild(i).GetComponentInChildren<UICheckbox>();
            if (checkbox != null && checkbox.isChecked)
            {
                
                list.Add(tblList.transform.GetChild(i));
            }
        }
        return list;
    }
    public void ClearFilterList()
    {
        GameTools.DestroyChildren(tblList.transform);
    }
    public void SetDes(string des)
    {
    }

    public void SetOrder(bool isAsending)
    {
    }

    /// <summary>
    /// ChooseFoll and chooseJueXingFoll share one tip ID. Unlisted types get an empty title and
    /// leave the tip label unchanged.
    /// </summary>
    public void SetTitle(TitleType titleType)
    {
        string title = string.Empty;
        switch (titleType)
        {
            case TitleType.ChooseUnderstandSkill:
                title = "选择技能卡";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201420);
                break;
            case TitleType.ChooseStorn:
                title = "选择芯片";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201419);
                break;
            case TitleType.ChooseEquip:
                title = "更换英雄装备";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201249);
                break;
            case TitleType.ChooseFoll:
                title = "选择英雄";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201418);
                break;
            case TitleType.ChooseLineUpFoll:
                title = "更换出阵英雄";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201247);
                break;
            case TitleType.ChooseSkill:
                title = "更换英雄技能";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201248);
                break;
            case TitleType.chooseJueXingFoll:
                title = "选择进阶英雄";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201418);
                break;
            default:
                title = string.Empty;
                break;
        }
        lblTitle.text = title;
    }


    /// <summary>
    /// Only ChooseTurnSoul is recognised here; every other type blanks the title and keeps the tip
    /// text.
    /// </summary>
    public void SetTitle2(TitleType titleType)
    {
        string title = string.Empty;
        switch (titleType)
        {
            case TitleType.ChooseTurnSoul:
                title = "选择进阶英雄";
                filterTopPanelLabel.text = BaseData.GetInst().GetTips(201421);
                break;
            default:
                title = string.Empty;
                break;
        }
        lblTitle.text = title;
    }

}
