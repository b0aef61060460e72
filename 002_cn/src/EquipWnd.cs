/*
 * Runs the equipment window, which has five tabbed pages: upgrade, inlay, compose, forge and sell.
 * Each page is a paged, scrollable NGUI table rebuilt from manager data. InitEvent looks up every
 * widget by object name and binds clicks through handler-name strings. Show registers for the
 * network equipment-data event. ShowCertainPanel then either requests that data or goes straight
 * to Init, which calls ShowOpt for the current tab. Each tab keeps a loaded flag and a page
 * number: its ShowXPanel builds the list once, its ClearXList destroys the rows and drops the
 * flag, and the page handlers step the page, clear and rebuild. The ResetX and RemoveX methods
 * change single rows in place, finding them through the UIData value attached to each item row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备界面
/// </summary>

public class EquipWnd : BaseWnd
{
    /// <summary>
    /// The values also serve as row indices into arrTypeBtn: UpGrade is 0 and Sell is 4. None is 5
    /// and fails the bounds check in SetCurTypeBtnActive, so no category button is touched while no
    /// tab is chosen.
    /// </summary>
    public enum OptType
    {
        UpGrade,
        Inlay,
        Compose,
        Forge,
        Sell,
        None
    }

    #region UI

    /// <summary>
    /// Looked up in Show rather than InitEvent. Show hides it and Close tweens it, so Close depends
    /// on Show having run first.
    /// </summary>
    GameObject equipment_panel;
    /// <summary>
    /// Root objects of the five tab pages. InitEvent hides all of them, and each ShowXPanel
    /// activates only its own page.
    /// </summary>
    GameObject objUpGradePanel;
    GameObject objInlayPanel;
    GameObject objComposePanel;
    GameObject objForgePanel;
    GameObject objSellPanel;

    /// <summary>
    /// Clipped scroll panels around each list. ShowCompleted resets their clipping, and
    /// ScrollListToOrigin reads their SpringPanel and UIDraggablePanel components.
    /// </summary>
    UIPanel pnlUpGrade;
    UIPanel pnlInlay;
    UIPanel pnlCompose;
    UIPanel pnlForge;
    UIPanel pnlSell;

    /// <summary>
    /// Tables holding one tab's rows. Every list builder adds children here and ends with
    /// Reposition. Every ClearXList destroys all children, so anything parented here lasts only
    /// until the next rebuild of that tab.
    /// </summary>
    UITable tblUpGrade;
    UITable tblInlay;
    public UITable tblCompose;
    UITable tblForge;
    UITable tblSell;

    /// <summary>
    /// Each tab has a normal and an active button object, and the SetXBtnState methods show exactly
    /// one of each pair. Only the normal button gets a click handler in InitEvent.
    /// </summary>
    GameObject btnUpGradeNormal;
    GameObject btnInlayNormal;
    GameObject btnComposeNormal;
    GameObject btnForgeNormal;
    GameObject btnSellNormal;

    GameObject btnUpGradeActive;
    GameObject btnInlayActive;
    GameObject btnComposeActive;
    GameObject btnForgeActive;
    GameObject btnSellActive;

    /// <summary>
    /// Upgrade-tab category buttons. Their UIImageButton components fill row 0 of arrTypeBtn in
    /// this order, at columns 1 to 4, which are the typeIndex values used for highlighting.
    /// </summary>
    GameObject btnUpGradeArms;
    GameObject btnUpGradeBelt;
    GameObject btnUpGradeClothes;
    GameObject btnUpGradeAccessories;
    /// <summary>
    /// Capacity readout of the upgrade tab, rewritten on every AddUpdateList call before the list
    /// itself is built.
    /// </summary>
    UILabel upCount;

    /// <summary>
    /// Inlay-tab category buttons, stored in row 1 of arrTypeBtn in this order; inlayCount is
    /// rewritten by each AddInlayList call.
    /// </summary>
    GameObject btnInlayArms;
    GameObject btnInlayBelt;
    GameObject btnInlayClothes;
    GameObject btnInlayAccessories;
    UILabel inlayCount;

    /// <summary>
    /// Compose-tab category buttons, placed in row 2 of arrTypeBtn at columns 1 to 4 in this order.
    /// </summary>
    GameObject btnComposeStorn;
    GameObject btnComposeSilk;
    GameObject btnComposeDarkSteel;
    GameObject btnComposePowder;

    /// <summary>
    /// Forge-tab category buttons, placed in row 3 of arrTypeBtn.
    /// </summary>
    GameObject btnForgeArms;
    GameObject btnForgeBelt;
    GameObject btnForgeClothes;
    GameObject btnForgeAccessories;

    /// <summary>
    /// Sell-tab category buttons, placed in row 4 of arrTypeBtn.
    /// </summary>
    GameObject btnSellArms;
    GameObject btnSellBelt;
    GameObject btnSellClothes;
    GameObject btnSellAccessories;

    /// <summary>
    /// Confirm button of the sell tab. It is bound to OnSellOkBtnClick, and sellOkBtn is looked up
    /// again by the same object name at the end of InitEvent.
    /// </summary>
    GameObject btnSell;

    #endregion

    #region 数据

    /// <summary>
    /// Set once a tab's list has been built and cleared only by that tab's ClearXList. While the
    /// flag is set, ShowXPanel just scrolls to the top and repositions. Changed data therefore
    /// needs a clear, or a direct Add call, before it appears.
    /// </summary>
    bool bIsUpGradeLoaded;      //升级列表是否加载完成
    bool bIsInlayLoaded;        //镶嵌列表是否加载完成
    bool bIsComposeLoaded;      //合成列表是否加载完成
    bool bIsForgeLoaded;        //锻造列表是否加载完成
    bool bIsSellLoaded;         //出售列表是否加载完成
    /// <summary>
    /// Zero-based page numbers passed to BaseVoPageMgr.GetPage. They are not range-checked here.
    /// The previous and next buttons are only created when the page is above 0 or below pageCount -
    /// 1, which keeps button-driven paging in range.
    /// </summary>
    int upGradePage;            //升级列表当前页 
    int inlayPage;              //镶嵌列表当前页 
    int composePage;            //合成列表当前页 
    int forgePage;              //锻造列表当前页 
    int sellPage;               //出售列表当前页 
    GameObject sellOkBtn;
    /// <summary>
    /// Tab currently shown. It starts at None, so the first SetCurOptBtnNormal takes its default
    /// branch (the upgrade buttons) and the first SetCurTypeBtnActive returns without changes.
    /// </summary>
    OptType enumCurOpt = OptType.None;
    /// <summary>
    /// Selected category inside the current tab. It is both the filter passed to the managers' list
    /// calls and the column of arrTypeBtn that is highlighted. Columns 1 to 4 hold real buttons,
    /// and ShowOpt puts this back to 1 on every tab switch.
    /// </summary>
    int typeIndex =1;
    #endregion

    #region 初始化
    /// <summary>
    /// Height of the blank drag filler that GameTools.AddEmptyDragItem appends after each list,
    /// always paired with a width of 593.
    /// </summary>
    float EmptyItemHeight = 120f;
    /// <summary>
    /// Rows follow OptType (0 upgrade through 4 sell) and columns follow typeIndex. InitEvent
    /// leaves column 0 of every row null.
    /// </summary>
    private UIImageButton[,] arrTypeBtn = new UIImageButton[5,5];
    public override void InitEvent()
    {
        // Every lookup is by child name beneath wndObject, so these strings must match the window
        // prefab's object names exactly.
        objUpGradePanel = GameTools.GetGameObject("Equipment_obj_upgradePanel", wndObject);
        objInlayPanel = GameTools.GetGameObject("Equipment_obj_inlayPanel", wndObject);
        objComposePanel = GameTools.GetGameObject("Equipment_obj_composePanel", wndObject);
        objForgePanel = GameTools.GetGameObject("Equipment_obj_forgePanel", wndObject);
        objSellPanel = GameTools.GetGameObject("Equipment_obj_sellPanel", wndObject);

        pnlUpGrade = GameTools.GetComponent<UIPanel>("Equipment_obj_upgradeList", wndObject);
        pnlInlay = GameTools.GetComponent<UIPanel>("Equipment_obj_inlayList", wndObject);
        pnlCompose = GameTools.GetComponent<UIPanel>("Equipment_obj_composeList", wndObject);
        pnlForge = GameTools.GetComponent<UIPanel>("Equipment_obj_forgeList", wndObject);
        pnlSell = GameTools.GetComponent<UIPanel>("Equipment_obj_sellList", wndObject);

        tblUpGrade = GameTools.GetComponent<UITable>("upgradePanel_obj_upgradeTabel", wndObject);
        tblInlay = GameTools.GetComponent<UITable>("inlayPanel_obj_inlayTabel", wndObject);
        tblCompose = GameTools.GetComponent<UITable>("Equipment_obj_composeTabel", wndObject);
        tblForge = GameTools.GetComponent<UITable>("Equipment_obj_forgeTabel", wndObject);
        tblSell = GameTools.GetComponent<UITable>("sellPanel_obj_sellTabel", wndObject);

        btnUpGradeNormal = GameTools.GetGameObject("Equipment_obj_upGradeBtn", wndObject);
        btnInlayNormal = GameTools.GetGameObject("Equipment_obj_inlayBtn", wndObject);
        btnComposeNormal = GameTools.GetGameObject("Equipment_obj_composeBtn", wndObject);
        btnForgeNormal = GameTools.GetGameObject("Equipment_obj_forgeBtn", wndObject);
        btnSellNormal = GameTools.GetGameObject("Equipment_obj_sellBtn", wndObject);

        btnUpGradeActive = GameTools.GetGameObject("Equipment_obj_upGradeBtn1", wndObject);
        btnInlayActive = GameTools.GetGameObject("Equipment_obj_inlayBtn1", wndObject);
        btnComposeActive = GameTools.GetGameObject("Equipment_obj_composeBtn1", wndObject);
        btnForgeActive = GameTools.GetGameObject("Equipment_obj_forgeBtn1", wndObject);
        btnSellActive = GameTools.GetGameObject("Equipment_obj_sellBtn1", wndObject);

        //升级分页类型
        btnUpGradeArms = GameTools.GetGameObject("Equipment_obj_UParmsBtn", wndObject);
        btnUpGradeBelt = GameTools.GetGameObject("Equipment_obj_UPbeltBtn", wndObject);
        btnUpGradeClothes = GameTools.GetGameObject("Equipment_obj_UPclothesBtn", wndObject);
        btnUpGradeAccessories = GameTools.GetGameObject("Equipment_obj_UPaccessoriesBtn", wndObject);
        upCount = GameTools.GetComponent<UILabel>("Equipment_obj_UPCount",wndObject);
        //镶嵌分页类型
        btnInlayArms = GameTools.GetGameObject("Equipment_obj_IParmsBtn", wndObject);
        btnInlayBelt = GameTools.GetGameObject("Equipment_obj_IPbeltBtn", wndObject);
        btnInlayClothes = GameTools.GetGameObject("Equipment_obj_IPclothesBtn", wndObject);
        btnInlayAccessories = GameTools.GetGameObject("Equipment_obj_IPaccessoriesBtn", wndObject);
        inlayCount = GameTools.GetComponent<UILabel>("Equipment_obj_IPCount", wndObject);
        //合成分页类型
        btnComposeStorn = GameTools.GetGameObject("Equipment_obj_CPstornBtn", wndObject);
        btnComposeSilk = GameTools.GetGameObject("Equipment_obj_CPsilkBtn", wndObject);
        btnComposeDarkSteel = GameTools.GetGameObject("Equipment_obj_CPdarkSteelBtn", wndObject);
        btnComposePowder = GameTools.GetGameObject("Equipment_obj_CPpowderBtn", wndObject);
        //锻造分页类型
        btnForgeArms = GameTools.GetGameObject("Equipment_obj_FParmsBtn", wndObject);
        btnForgeBelt = GameTools.GetGameObject("Equipment_obj_FPbeltBtn", wndObject);
        btnForgeClothes = GameTools.GetGameObject("Equipment_obj_FPclothesBtn", wndObject);
        btnForgeAccessories = GameTools.GetGameObject("Equipment_obj_FPaccessoriesBtn", wndObject);
        //出售分页类型
        btnSellArms = GameTools.GetGameObject("Equipment_obj_SellarmsBtn", wndObject);
        btnSellBelt = GameTools.GetGameObject("Equipment_obj_SellbeltBtn", wndObject);
        btnSellClothes = GameTools.GetGameObject("Equipment_obj_SellclothesBtn", wndObject);
        btnSellAccessories = GameTools.GetGameObject("Equipment_obj_SellaccessoriesBtn", wndObject);                
        //出售
        btnSell = GameTools.GetGameObject("Equipment_obj_SellOkBtn",wndObject);

        // GetComponent is called on each of the twenty category buttons, so every one of them must
        // have been found above or InitEvent throws here.
        arrTypeBtn[0, 0] = null;
        arrTypeBtn[0, 1] = btnUpGradeArms.GetComponent<UIImageButton>();
        arrTypeBtn[0, 2] = btnUpGradeBelt.GetComponent<UIImageButton>();
        arrTypeBtn[0, 3] = btnUpGradeClothes.GetComponent<UIImageButton>();
        arrTypeBtn[0, 4] = btnUpGradeAccessories.GetComponent<UIImageButton>();

        arrTypeBtn[1, 0] = null;
        arrTypeBtn[1, 1] = btnInlayArms.GetComponent<UIImageButton>();
        arrTypeBtn[1, 2] = btnInlayBelt.GetComponent<UIImageButton>();
        arrTypeBtn[1, 3] = btnInlayClothes.GetComponent<UIImageButton>();
        arrTypeBtn[1, 4] = btnInlayAccessories.GetComponent<UIImageButton>();

        arrTypeBtn[2, 0] = null;
        arrTypeBtn[2, 1] = btnComposeStorn.GetComponent<UIImageButton>();
        arrTypeBtn[2, 2] = btnComposeSilk.GetComponent<UIImageButton>();
        arrTypeBtn[2, 3] = btnComposeDarkSteel.GetComponent<UIImageButton>();
        arrTypeBtn[2, 4] = btnComposePowder.GetComponent<UIImageButton>();

        arrTypeBtn[3, 0] = null;
        arrTypeBtn[3, 1] = btnForgeArms.GetComponent<UIImageButton>();
        arrTypeBtn[3, 2] = btnForgeBelt.GetComponent<UIImageButton>();
        arrTypeBtn[3, 3] = btnForgeClothes.GetComponent<UIImageButton>();
        arrTypeBtn[3, 4] = btnForgeAccessories.GetComponent<UIImageButton>();

        arrTypeBtn[4, 0] = null;
        arrTypeBtn[4, 1] = btnSellArms.GetComponent<UIImageButton>();
        arrTypeBtn[4, 2] = btnSellBelt.GetComponent<UIImageButton>();
        arrTypeBtn[4, 3] = btnSellClothes.GetComponent<UIImageButton>();
        arrTypeBtn[4, 4] = btnSellAccessories.GetComponent<UIImageButton>();
        //初始化事件
        GameTools.EventClick(btnComposeNormal, null, wndObject, "OnComposeOptBtnClick");
        GameTools.EventClick(btnForgeNormal, null, wndObject, "OnForgeOptBtnClick");
        GameTools.EventClick(btnInlayNormal, null, wndObject, "OnInlayOptBtnClick");
        GameTools.EventClick(btnSellNormal, null, wndObject, "OnSellOptBtnClick");
        GameTools.EventClick(btnUpGradeNormal, null, wndObject, "OnUpgradeOptBtnClick");

        GameTools.EventClick(btnUpGradeArms, null, wndObject, "OnUpGradeArmsBtnClick");
        GameTools.EventClick(btnUpGradeBelt, null, wndObject, "OnUpGradeBeltBtnClick");
        GameTools.EventClick(btnUpGradeClothes, null, wndObject, "OnUpGradeClothesBtnClick");
        GameTools.EventClick(btnUpGradeAccessories, null, wndObject, "OnUpGradeAccessoriesBtnClick");

        GameTools.EventClick(btnInlayArms, null, wndObject, "OnInlayArmsBtnClick");
        GameTools.EventClick(btnInlayBelt, null, wndObject, "OnInlayBeltBtnClick");
        GameTools.EventClick(btnInlayClothes, null, wndObject, "OnInlayClothesBtnClick");
        GameTools.EventClick(btnInlayAccessories, null, wndObject, "OnInlayAccessoriesBtnClick");

        GameTools.EventClick(btnComposeStorn, null, wndObject, "OnComposeStornBtnClick");
        GameTools.EventClick(btnComposeSilk, null, wndObject, "OnComposeSilkBtnClick");
        GameTools.EventClick(btnComposeDarkSteel, null, wndObject, "OnComposeDarkSteelBtnClick");
        GameTools.EventClick(btnComposePowder, null, wndObject, "OnComposePowderBtnClick");

        GameTools.EventClick(btnForgeArms, null, wndObject, "OnForgeArmsBtnClick");
        GameTools.EventClick(btnForgeBelt, null, wndObject, "OnForgeBeltBtnClick");
        GameTools.EventClick(btnForgeClothes, null, wndObject, "OnForgeClothesBtnClick");
        GameTools.EventClick(btnForgeAccessories, null, wndObject, "OnForgeAccessoriesBtnClick");

        GameTools.EventClick(btnSellArms, null, wndObject, "OnSellArmsBtnClick");
        GameTools.EventClick(btnSellBelt, null, wndObject, "OnSellBeltBtnClick");
        GameTools.EventClick(btnSellClothes, null, wndObject, "OnSellClothesBtnClick");
        GameTools.EventClick(btnSellAccessories, null, wndObject, "OnSellAccessoriesBtnClick");

        GameTools.EventClick(btnSell, null, wndObject, "OnSellOkBtnClick");

        // All pages start hidden and all tab buttons start in their normal state. A later ShowOpt
        // activates exactly the chosen page.
        NGUITools.SetActive(objUpGradePanel, false);
        NGUITools.SetActive(objInlayPanel, false);
        NGUITools.SetActive(objComposePanel, false);
        NGUITools.SetActive(objForgePanel, false);
        NGUITools.SetActive(objSellPanel, false);

        SetUpGradeBtnState(false);
        SetInlayBtnState(false);
        SetComposeBtnState(false);
        SetForgeBtnState(false);
        SetSellBtnState(false);

        sellOkBtn = GameTools.GetGameObject("Equipment_obj_SellOkBtn", wndObject);
    }

    // 设置分页数

    public void SetUpGradePage(int page)
    {
        // Only stores the page. Nothing is rebuilt until the next Add...List call reads it.
        upGradePage = page;
    }

    public void SetInlayPage(int page)
    {
        inlayPage = page;
    }

    public void SetComposePage(int page)
    {
        composePage = page;
    }

    public void SetSellPage(int page)
    {
        sellPage = page;
    }

    public void SetForgePage(int page)
    {
        forgePage = page;
    }

    #region 列表滑动操作相关函数

    // 让列表回到第一条
    private void ScrollListToOrigin(OptType op)
    {
        // Each branch repeats the same steps on its own panel. A missing panel ends the call
        // without changes, and None matches no branch, so it does nothing.
        if (op == OptType.UpGrade)
        {
            if (pnlUpGrade == null)
            {
                return;
            }

            SpringPanel springPanel = pnlUpGrade.GetComponent<SpringPanel>();
            UIDraggablePanel draggablePanel = pnlUpGrade.GetComponent<UIDraggablePanel>();

            // The spring is switched off first so a running spring animation cannot pull the panel
            // away from the position set below.
            if (springPanel != null)
            {
                springPanel.enabled = false;
            }

            // Moving by the negated local y returns the panel to y = 0. For example, a panel
            // scrolled to y = 240 is moved by -240.
            if (draggablePanel != null)
            {
                draggablePanel
                    .MoveRelative(new Vector3(0f, -draggablePanel.transform.localPosition.y, 0f));
            }
        }
        else if (op == OptType.Inlay)
        {
            if (pnlInlay == null)
            {
                return;
            }

            SpringPanel springPanel = pnlInlay.GetComponent<SpringPanel>();
            UIDraggablePanel draggablePanel = pnlInlay.GetComponent<UIDraggablePanel>();

            if (springPanel != null)
            {
                springPanel.enabled = false;
            }

            if (draggablePanel != null)
            {
                draggablePanel
                    .MoveRelative(new Vector3(0f, -draggablePanel.transform.localPosition.y, 0f));
            }
        }
        else if (op == OptType.Compose)
        {
            if (pnlCompose == null)
            {
                return;
            }

            SpringPanel springPanel = pnlCompose.GetComponent<SpringPanel>();
            UIDraggablePanel draggablePanel = pnlCompose.GetComponent<UIDraggablePanel>();

            if (springPanel != null)
            {
                springPanel.enabled = false;
            }

            if (draggablePanel != null)
            {
                draggablePanel
                    .MoveRelative(new Vector3(0f, -draggablePanel.transform.localPosition.y, 0f));
            }
        }
        else if (op == OptType.Forge)
        {
            if (pnlForge == null)
            {
                return;
            }

            SpringPanel springPanel = pnlForge.GetComponent<SpringPanel>();
            UIDraggablePanel draggablePanel = pnlForge.GetComponent<UIDraggablePanel>();

            if (springPanel != null)
            {
                springPanel.enabled = false;
            }

            if (draggablePanel != null)
            {
                draggablePanel
                    .MoveRelative(new Vector3(0f, -draggablePanel.transform.localPosition.y, 0f));
            }
        }
        else if (op == OptType.Sell)
        {
            if (pnlSell == null)
            {
                return;
            }

            SpringPanel springPanel = pnlSell.GetComponent<SpringPanel>();
            UIDraggablePanel draggablePanel = pnlSell.GetComponent<UIDraggablePanel>();

            if (springPanel != null)
            {
                springPanel.enabled = false;
            }

            if (draggablePanel != null)
            {
                draggablePanel
                    .MoveRelative(new Vector3(0f, -draggablePanel.transform.localPosition.y, 0f));
            }
        }
    }

    public void OnPreUpGradePage()
    {
        // Paging steps the page, destroys every row (which also clears the loaded flag) and
        // rebuilds with a scroll to the top. For example, with three pages and page 1 shown, Next
        // gives page 2, which gets a previous button but no next button.
        --upGradePage;
        ClearUpGradeList();
        AddUpdateList();
    }

    public void OnNextUpGradePage()
    {
        ++upGradePage;
        ClearUpGradeList();
        AddUpdateList();
    }

    public void OnPreInlayPage()
    {
        --inlayPage;
        ClearInlayList();
        AddInlayList();
    }

    public void OnNextInlayPage()
    {
        ++inlayPage;
        ClearInlayList();
        AddInlayList();
    }
    public void OnPreComposePage(List<MaterialVo> list)
    {
        // Same sequence as the other tabs. AddComposeList reads composePage only after it has been
        // changed here.
        --composePage;
        ClearComposeList();
        AddComposeList();
    }

    public void OnNextComposePage(List<MaterialVo> list)
    {
        ++composePage;
        ClearComposeList();
        AddComposeList();
    }

    public void OnPreForgePage()
    {
        --forgePage;
        ClearForgeList();
        AddForgeList();
    }

    public void OnNextForgePage()
    {
        ++forgePage;
        ClearForgeList();
        AddForgeList();
    }

    public void OnPreSellPage()
    {
        --sellPage;
        ClearSellList();
        AddSellList();
    }

    public void OnNextSellPage()
    {
        ++sellPage;
        ClearSellList();
        AddSellList();
    }

    #endregion

    #region 其他UI

    /// <summary>
    /// 按钮状态
    /// </summary>
    public void SetCurTypeBtnActive(Boolean b)
    {
        // Bounds guard for arrTypeBtn: None (5), or a typeIndex outside 0 to 4, returns without
        // touching any button.
        if ((int)enumCurOpt > 4 || (int)enumCurOpt < 0 || typeIndex > 4 || typeIndex < 0)
        {
            return;
        }

        // Example: Inlay (1) with typeIndex 3 selects arrTypeBtn[1, 3], the inlay clothes button
        // set in InitEvent.
        UIImageButton btn = arrTypeBtn[(int)enumCurOpt, typeIndex];
        // Active means normal, hover and pressed all use the pressed sprite, so the button looks
        // held down. Inactive uses the disabled sprite as its normal and hover look and keeps the
        // pressed sprite for presses.
        if (b)
        {            
            GameTools.SetImgBtn(btn, "BXJG_AtlasMainUI", btn.pressedSprite, btn.pressedSprite, btn.pressedSprite, btn.disabledSprite, true);            
        }
        else
        {
            GameTools.SetImgBtn(btn, "BXJG_AtlasMainUI", btn.disabledSprite, btn.disabledSprite, btn.pressedSprite, btn.disabledSprite,true);            
        }
    }

    public void SetTypeIndex(int index)
    {
        // Only stores the value. SetCurTypeBtnActive(false) reads typeIndex to find the button to
        // un-highlight, so it has to run before the index changes if the old button should be
        // reset.
        typeIndex = index;
    }

    public int GetTypeIndex()
    {
        return typeIndex;
    }



    #endregion

    #endregion

    #region 消息处理

    public override void Show()
    {
        // The listener added here is removed in Close. While it is registered, each equipment-data
        // reply calls Init, which rebuilds or reveals the current tab.
        base.Show();
        Messenger.AddListener(EventID.NetEquipData, OnGetEquipInfoDelegate);
        equipment_panel = GameTools.GetGameObject("equipment_panel", wndObject);
        // The panel starts hidden. Close later tweens this same object, so Close relies on this
        // lookup having run.
        equipment_panel.SetActive(false);
    }
    
    public void Init()
    {
        // Reached from ShowCertainPanel and from the network listener. If EquipMgr has not
        // finished loading, no page is shown.
        SetOptBtnToggle();
        if (Manager<EquipMgr>.GetIns().Loaded)
        {
            ShowCurPanel();
        }

    }

    public override void ShowCompleted()
    {
         base.ShowCompleted();
         // Clipping is reset on all five scroll panels once the show has completed, whether or not
         // their lists were built yet.
         GameTools.GetPlayerInfoNotGongGao();
         GameTools.ResetPanelClip(pnlUpGrade, true);
         GameTools.ResetPanelClip(pnlInlay, true);
         GameTools.ResetPanelClip(pnlCompose, true);
         GameTools.ResetPanelClip(pnlForge, true);
         GameTools.ResetPanelClip(pnlSell, true);
    }

    public override void Close()
    {
        // The listener is removed before the delayed close, so a later equipment-data reply no
        // longer calls Init.
        Messenger.RemoveListener(EventID.NetEquipData, OnGetEquipInfoDelegate);
        base.delayClose();
        // Slides equipment_panel to y = -2.5 over 0.5 seconds with a cubic ease-in while the
        // delayed close runs.
        iTween.MoveTo(equipment_panel, iTween.Hash("y", -2.5f, "time", 0.5f, "easetype", "easeInCubic"));
        Music.getInit().PlaySound("FaerieHide");
    }

    /// <summary>
    /// 显示特定子项
    /// </summary>
    public void ShowCertainPanel(OptType pt)
    {        
        // The old tab button is returned to normal before enumCurOpt changes, because
        // SetCurOptBtnNormal acts on whichever tab enumCurOpt names. With None it resets the
        // upgrade pair instead.
        SetCurOptBtnNormal(false);
        enumCurOpt = pt;        
        SetCurOptBtnNormal(true);

        // Without loaded equipment data, a request is sent and the page is built later in
        // OnGetEquipInfoDelegate. That path works only while the listener from Show is registered.
        if (!Manager<EquipMgr>.GetIns().Loaded)
        {
            SessionMgr.Instance().SendGetEquipInfoRQ();
        }
        else
        {
            Init();
        }
    }

    private void OnGetEquipInfoDelegate()
    {
        Init();
    }   

    #endregion

    #region 选项操作

    /*根据开关隐藏选项按钮*/
    private void SetOptBtnToggle()
    {
        bool showUpGrade = true;
        bool showInlay = true;
        bool showCompose = true;
        bool showForge = true;
        bool showSell = true;

        if (!showUpGrade)
        {
            NGUITools.SetActive(btnUpGradeNormal, false);
            NGUITools.SetActive(btnUpGradeActive, false);
        }
        if (!showInlay)
        {
            NGUITools.SetActive(btnInlayNormal, false);
            NGUITools.SetActive(btnInlayActive, false);
        }
        if (!showCompose)
        {
            NGUITools.SetActive(btnComposeNormal, false);
            NGUITools.SetActive(btnComposeActive, false);
        }
        if (!showForge)
        {
            NGUITools.SetActive(btnForgeNormal, false);
            NGUITools.SetActive(btnForgeActive, false);
        }
        if (!showSell)
        {
            NGUITools.SetActive(btnSellNormal, false);
            NGUITools.SetActive(btnSellActive, false);
        }
    }
    
    /*得到当前节点名称*/
    public OptType GetCurType()
    {
        return enumCurOpt;
    }

    /*设置按钮普通状态*/
    public void SetCurOptBtnNormal(Boolean isActive)
    {
        // With isActive true, the tab's active button is shown and its normal button hidden; false
        // does the reverse. None falls through to the upgrade pair.
        switch (enumCurOpt)
        {
            case OptType.UpGrade:
                SetUpGradeBtnState(isActive);
                break;
            case OptType.Inlay:
                SetInlayBtnState(isActive);
                break;
            case OptType.Compose:
                SetComposeBtnState(isActive);
                break;
            case OptType.Forge:
                SetForgeBtnState(isActive);
                break;
            case OptType.Sell:
                SetSellBtnState(isActive);
                break;
            default:
                SetUpGradeBtnState(isActive);
                break;
        }
    }

    public void SetUpGradeBtnState(Boolean isActive)
    {
        NGUITools.SetActive(btnUpGradeNormal, !isActive);
        NGUITools.SetActive(btnUpGradeActive, isActive);
    }

    public void SetInlayBtnState(Boolean isActive)
    {
        NGUITools.SetActive(btnInlayNormal, !isActive);
        NGUITools.SetActive(btnInlayActive, isActive);
    }

    public void SetComposeBtnState(Boolean isActive)
    {
        NGUITools.SetActive(btnComposeNormal, !isActive);
        NGUITools.SetActive(btnComposeActive, isActive);
    }

    public void SetForgeBtnState(Boolean isActive)
    {
        NGUITools.SetActive(btnForgeNormal, !isActive);
        NGUITools.SetActive(btnForgeActive, isActive);
    }

    public void SetSellBtnState(Boolean isActive)
    {
        NGUITools.SetActive(btnSellNormal, !isActive);
        NGUITools.SetActive(btnSellActive, isActive);
    }

    /*设置按钮状态*/
    public void SetOptBtnState(Boolean isActive)
    {
        // Switches the UIButtonMessage component on each of the five normal tab buttons. The
        // active buttons and the category buttons are left unchanged.
        btnUpGradeNormal.GetComponent<UIButtonMessage>().enabled = isActive;
        btnInlayNormal.GetComponent<UIButtonMessage>().enabled = isActive;
        btnComposeNormal.GetComponent<UIButtonMessage>().enabled = isActive;
        btnForgeNormal.GetComponent<UIButtonMessage>().enabled = isActive;
        btnSellNormal.GetComponent<UIButtonMessage>().enabled = isActive;        
    }

    #endregion

    #region 宝石板块操作

    /*合成界面添加一个合成材料*/
    public void AddGem(MaterialVo mVo)
    {
        // The row name starts with the table's child count, read after the new child has been
        // added. For example, in a table already holding a previous-page button, the first gem
        // gets the prefix 2.
        GameObject go = NGUITools.AddChild(tblCompose.gameObject, PrefabMgr.Instance().GetPrefab("ComposeItem"));
        go.name = string.Empty + tblCompose.transform.childCount + go.name;
        // The MaterialVo travels with the row through UIData. GetGemItemByData finds rows by its
        // resId, and ResetGemInGemList swaps it for MaterialMgr's current entry.
        UIData data = go.AddComponent<UIData>();
        data.Data = mVo;
        ResetGemInGemList(go);

        // Clicks are bound to named children of the row, the compose button and the material
        // frame, not to the row object itself.
        GameTools.EventClick("Equipment_Btn_CPCompose", go, wndObject, "OnComposeBtnClick");
        GameTools.EventClick("Equipment_Img_CPMaterialFrame", go, wndObject, "OnComposeFrameClick");
        tblCompose.Reposition();
    }

    /*显示合成界面（接口）*/
    public void ShowComposePanel()
    {
        // Sets the tab without touching typeIndex or the tab buttons. On later calls the existing
        // rows are kept and only scrolled to index 0 and repositioned, until ClearComposeList
        // runs.
        enumCurOpt = OptType.Compose;
        NGUITools.SetActive(objComposePanel, true);
        if (bIsComposeLoaded)
        {
            GameTools.MoveListToIndex(tblCompose.transform.parent.GetComponent<UIDraggablePanel>(), 0, 0);
            tblCompose.Reposition();
            return;
        }

        bIsComposeLoaded = true;
        AddComposeList(true);
        tblCompose.Reposition();
    }

    /*显示合成界面宝石列表（内部操作）*/
    public void AddComposeList(bool isScroll = true)
    {
        // The loaded flag is raised before any early return, so a null material list still counts
        // as loaded for ShowComposePanel.
        bIsComposeLoaded = true;        
        List<MaterialVo> allList = Manager<MaterialMgr>.GetIns().GetList(typeIndex, true);
        if (allList == null)
        {
            return;
        }

        // BaseVoPageMgr splits the full list into pages. Only the page at composePage becomes
        // rows.
        BaseVoPageMgr<MaterialVo> pgMgr = new BaseVoPageMgr<MaterialVo>(allList);
        // 滚动列表到头部
        if (isScroll)
        {
            // Scrolling to the top happens before any rows are added, and it happens even when the
            // page turns out empty.
            ScrollListToOrigin(OptType.Compose);
        }

        if (pgMgr == null)
        {
            return;
        }

        List<MaterialVo> tmplist = pgMgr.GetPage(composePage);
        // A null page shows a single auction shortcut instead of rows. Its text depends on
        // typeIndex: 1 gets the chip wording, any other value the material wording. The table also
        // gets 30 units of horizontal padding, which the normal path sets back to 0.
        if (tmplist == null) //列表为null 显示空提示
        {
            GameObject explainCompose = NGUITools.AddChild(tblCompose.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            // The compose table is also looked up by name under the scene object Equipment(Clone),
            // and that table is repositioned after the hint is added.
            GameObject go2 = UnityEngine.GameObject.Find("Equipment(Clone)");
            GameObject XingKai = PrefabMgr.Instance().GetPrefab("STXingKai");
            UILabel exLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", explainCompose);
            int typeIndex1 = GetTypeIndex();
            if (typeIndex1 == 1)
            {
                exLabel.text = "前往竞拍芯片";
            }
            else
            {
                exLabel.text = "前往竞拍材料";
            }
            
            exLabel.font = XingKai.GetComponent<UIFont>();
            // The label keeps its x and y and moves to z = -8.
            exLabel.transform.localPosition = new Vector3(exLabel.transform.localPosition.x, exLabel.transform.localPosition.y, -8f);
            UITable tblCompose2 = GameTools.GetComponent<UITable>("Equipment_obj_composeTabel", go2);
            tblCompose2.Reposition();
            GameTools.EventClick(explainCompose, null, wndObject, "OnGoToAuctionBtnClick");
            tblCompose.padding.x = 30f;
            return;
        }
        else
        {
            tblCompose.padding.x = 0f;
        }
        // 上一页按钮
        if (composePage > 0)
        {
            GameObject go = NGUITools.AddChild(tblCompose.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = "00";
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "上一页";
            GameTools.EventClick(go, null, wndObject, "OnPreComposePageClick");
        }

        for (int i = 0; i < tmplist.Count; i++)
        {
            MaterialVo mVo = tmplist[i];
            AddGem(mVo);
        }

        // 下一页按钮
        if (composePage < pgMgr.GetPageCount() - 1)
        {
            GameObject go = NGUITools.AddChild(tblCompose.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = tmplist.Count.ToString();
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "下一页";
            GameTools.EventClick(go, null, wndObject, "OnNextComposePageClick");
        }

        // A non-empty page always ends with an auction shortcut whose wording follows the same
        // typeIndex rule, followed by a blank drag filler of 593 by EmptyItemHeight.
        GameObject go_ = NGUITools.AddChild(tblCompose.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        go_.name = tmplist.Count + go_.name;
        UILabel lbl_ = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go_);
        int typeIndex0 = GetTypeIndex();
        if (typeIndex0 == 1)
        {
            lbl_.text = "前往竞拍芯片";
        }
        else
        {
            lbl_.text = "前往竞拍材料";
        }
        GameTools.EventClick(go_, null, wndObject, "OnGoToAuctionBtnClick");
        GameTools.AddEmptyDragItem(tblCompose, 593f, EmptyItemHeight);
        tblCompose.Reposition();
    }

    #endregion

    #region 图纸板块操作

    /// <summary>
    /// 锻造界面（接口）
    /// </summary>
    public void ShowForgePanel()
    {
        // Same show-once pattern as compose. Once the loaded flag is set, only scrolling and
        // repositioning happen until ClearForgeList runs.
        enumCurOpt = OptType.Forge;
        NGUITools.SetActive(objForgePanel, true);

        if (bIsForgeLoaded)
        {
            GameTools.MoveListToIndex(tblForge.transform.parent.GetComponent<UIDraggablePanel>(), 0, 0);
            tblForge.Reposition();
            return;
        }

        bIsForgeLoaded = true;
        

        AddForgeList();
        tblForge.Reposition();
    }

    /*锻造界面添加列表（内部操作）*/
    public void AddForgeList(bool isScroll = true)
    {
        // Patterns come from PatternMgr for the current typeIndex. The loaded flag is raised only
        // after a non-null list returns.
        List<PatternVo> allList = Manager<PatternMgr>.GetIns().GetList(typeIndex, true);
        if (allList == null)
        {
            return;
        }

        bIsForgeLoaded = true;

        BaseVoPageMgr<PatternVo> pgMgr = new BaseVoPageMgr<PatternVo>(allList);
        // 滚动列表到头部
        if (isScroll)
        {
            ScrollListToOrigin(OptType.Forge);
        }

        if (pgMgr == null)
        {
            return;
        }

        List<PatternVo> tmplist = pgMgr.GetPage(forgePage);
        // An empty page shows one blueprint auction shortcut in the STXingKai font, moved to z =
        // -8, and pads the table by 30 units.
        if (tmplist == null)//列表为null 显示空提示
        {
            GameObject explainForge = NGUITools.AddChild(tblForge.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            GameObject XingKai = PrefabMgr.Instance().GetPrefab("STXingKai");
            UILabel exLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", explainForge);
            exLabel.text = "前往竞拍蓝图";
            exLabel.font = XingKai.GetComponent<UIFont>();
            exLabel.transform.localPosition = new Vector3(exLabel.transform.localPosition.x, exLabel.transform.localPosition.y, -8f);
            GameTools.EventClick(explainForge, null, wndObject, "OnGoToAuctionBtnClick");
            tblForge.padding.x = 30f;
            return;
        }
        else
        {
            tblForge.padding.x = 0f;
        }
        if (forgePage > 0)
        {
            GameObject go = NGUITools.AddChild(tblForge.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = "00";
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "上一页";
            GameTools.EventClick(go, null, wndObject, "OnPreForgePageClick");
        }

        for (int i = 0; i < tmplist.Count; i++)
        {
            PatternVo pVo = tmplist[i];
            // Each pattern row takes its index on the page as its name prefix and carries its
            // PatternVo in UIData. ResetDrawing fills it before its forge button and frame are
            // bound.
            GameObject go = NGUITools.AddChild(tblForge.gameObject, PrefabMgr.Instance().GetPrefab("ForgeItem"));
            go.name = string.Empty + i + go.name;
            UIData data = go.AddComponent<UIData>();
            data.Data = pVo;

            ResetDrawing(go);
            GameTools.EventClick("Equipment_btn_forgeBtn", go, wndObject, "OnForgeBtnClick");
            GameTools.EventClick("Equipment_Image_DrawingFrame", go, wndObject, "OnForgeFrameClick");
        }

        // 下一页按钮
        if (forgePage < pgMgr.GetPageCount() - 1)
        {
            GameObject go = NGUITools.AddChild(tblForge.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = tmplist.Count.ToString();
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "下一页";
            GameTools.EventClick(go, null, wndObject, "OnNextForgePageClick");
 
        }

        // The trailing blueprint auction button is added after any next-page button and keeps the
        // prefab's own font, unlike the empty-page hint.
        GameObject go_ = NGUITools.AddChild(tblForge.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        go_.name = tmplist.Count + go_.name;
        UILabel lbl_ = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go_);
        lbl_.text = "前往竞拍蓝图";
        GameTools.EventClick(go_, null, wndObject, "OnGoToAuctionBtnClick");
        GameTools.AddEmptyDragItem(tblForge, 593f, EmptyItemHeight);
        tblForge.Reposition();
    }

    #endregion

    #region 镶嵌板块操作

    /// <summary>
    /// 镶嵌界面（接口）
    /// </summary>
    public void ShowInlayPanel()
    {
        // Same show-once pattern as the other tabs, for the inlay list.
        enumCurOpt = OptType.Inlay;
        NGUITools.SetActive(objInlayPanel, true);

        if (bIsInlayLoaded)
        {
            GameTools.MoveListToIndex(tblInlay.transform.parent.GetComponent<UIDraggablePanel>(), 0, 0);
            tblInlay.Reposition();
            return;
        }

        bIsInlayLoaded = true;


        AddInlayList();
        tblInlay.Reposition();
    }

    /*镶嵌界面添加列表（内部操作）*/
    public void AddInlayList(bool isScroll = true)
    {
        // Capacity readout: green up to 290 items, red above. For example, a count of 291 gives a
        // red 容量:291/300. It is refreshed before the equipment list is even fetched.
        string str = GameTools.EncodeColor(Color.green);
        if (Manager<EquipMgr>.GetIns().count > 290)
        {
            str = GameTools.EncodeColor(Color.red);
        }
        inlayCount.text = str + "容量:" + Manager<EquipMgr>.GetIns().count + "/300";

        List<EquipVo> allList = Manager<EquipMgr>.GetIns().GetList(typeIndex, true);
        if (allList == null)
        {
            return;
        }

        // Only equipment with a non-null, non-empty hole array is kept. Paging runs on this
        // filtered list, so page counts only count items with holes.
        List<EquipVo> allList1 = new List<EquipVo>();
        for (int i = 0; i < allList.Count; ++i)
        {
            EquipVo item = allList[i];
            if (item.hole == null || item.hole.Length <= 0)
            {
                continue;
            }
            allList1.Add(allList[i]);
        }

        BaseVoPageMgr<EquipVo> pgMgr = new BaseVoPageMgr<EquipVo>(allList1);
        //滚动列表到头部
        if (isScroll)
        {
            ScrollListToOrigin(OptType.Inlay);
        }

        if (pgMgr == null)
        {
            return;
        }

        List<EquipVo> tmplist = pgMgr.GetPage(inlayPage);
        // An empty page shows one campaign shortcut bound to OnGoToSocietyBtnClick, in the
        // STXingKai font at z = -8, and pads the table by 30 units.
        if (tmplist == null) //装备为null 显示空提示
        {
            GameObject explainInlay = NGUITools.AddChild(tblInlay.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            GameObject XingKai = PrefabMgr.Instance().GetPrefab("STXingKai");
            UILabel exLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", explainInlay);
            exLabel.text = "前往战役获得装备";
            exLabel.font = XingKai.GetComponent<UIFont>();
            exLabel.transform.localPosition = new Vector3(exLabel.transform.localPosition.x, exLabel.transform.localPosition.y, -8f);
            GameTools.EventClick(explainInlay, null, wndObject, "OnGoToSocietyBtnClick");
            tblInlay.padding.x = 30f;
            return;
        }
        else
        {
            tblInlay.padding.x = 0f;
        }
        // 上一页按钮
        if (inlayPage > 0)
        {
            GameObject go1 = NGUITools.AddChild(tblInlay.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go1.name = "00";
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go1);
            lbl.text = "上一页";
            GameTools.EventClick(go1, null, wndObject, "OnPreInlayPageClick");
        }
        bIsInlayLoaded = true;
        for (int i = 0; i < tmplist.Count; i++)
        {
            EquipVo pVo = tmplist[i];
            // Each inlay row is built from the InlayItem prefab, filled by ResetEquip in inlay
            // mode, and gets its inlay button and equipment frame bound.
            GameObject go = NGUITools.AddChild(tblInlay.gameObject, PrefabMgr.Instance().GetPrefab("InlayItem"));
            go.name = string.Empty + i + go.name;
            UIData data = go.AddComponent<UIData>();
            data.Data = pVo;
            ResetEquip(go, OptType.Inlay);

            GameTools.EventClick("inlayPanel_Btn_Inlay", go, wndObject, "OnInLayBtnClick");
            GameTools.EventClick("EquipItem_Img_equipFrame", go, wndObject, "OnInlayFrameClick");
        }

        // 下一页按钮
        if (inlayPage < pgMgr.GetPageCount() - 1)
        {
            GameObject go1 = NGUITools.AddChild(tblInlay.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go1.name = tmplist.Count.ToString();
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go1);
            lbl.text = "下一页";
            GameTools.EventClick(go1, null, wndObject, "OnNextInlayPageClick");
        }

        
        // A non-empty page ends with the campaign shortcut in the STXingKai font, without the z
        // change used by the empty hint, and then the drag filler.
        GameObject go2 = NGUITools.AddChild(tblInlay.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        GameObject XingKai1 = PrefabMgr.Instance().GetPrefab("STXingKai");
        go2.name = tmplist.Count + go2.name;
        UILabel lbl1 = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go2);
        lbl1.text = "前往战役获得装备";
        lbl1.font = XingKai1.GetComponent<UIFont>();
        GameTools.EventClick(go2, null, wndObject, "OnGoToSocietyBtnClick");
        GameTools.AddEmptyDragItem(tblInlay, 593f, EmptyItemHeight);
        tblInlay.Reposition();
    }

    #endregion

    #region 出售板块操作
    
    /// <summary>
    ///出售界面（接口）
    /// </summary>
    public void ShowSellPanel()
    {
        // Same show-once pattern as the other tabs, for the sell list.
        enumCurOpt = OptType.Sell;
        NGUITools.SetActive(objSellPanel, true);

        if (bIsSellLoaded)
        {
            GameTools.MoveListToIndex(tblSell.transform.parent.GetComponent<UIDraggablePanel>(), 0, 0);
            tblSell.Reposition();
            return;
        }

        bIsSellLoaded = true;


        AddSellList();
        tblSell.Reposition();
    }

    /*出售界面添加列表（内部操作）*/
    public void AddSellList(bool isScroll = true)
    {
        // Only a typeIndex of 1 to 4 loads anything. Any other value leaves allList null, so the
        // table is left as it was.
        List<EquipVo> allList = null;
        //通过类型筛选
        if (typeIndex > 0 && typeIndex < 5)
        {
            allList = Manager<EquipMgr>.GetIns().GetNoUsedList(typeIndex, false);
        }

        if (allList == null)
        {
            return;
        }

        BaseVoPageMgr<EquipVo> pgMgr = new BaseVoPageMgr<EquipVo>(allList);
        if (pgMgr == null)
        {
            return;
        }

        List<EquipVo> tmplist = pgMgr.GetPage(sellPage);
        // An empty page only sets the padding. Unlike the other tabs, no hint button is added.
        if (tmplist == null) //装备为null 显示空提示
        {
            tblSell.padding.x = 30f;
            return;
        }
        else
        {
            tblSell.padding.x = 0f;
        }

        // Whether a next page exists is decided from the page count before any rows are created.
        bool hasNextPage = false;
        if (sellPage < pgMgr.GetPageCount() - 1)
        {
            hasNextPage = true;
        }

        //滚动列表到头部
        if (isScroll)
        {
            ScrollListToOrigin(OptType.Sell);
        }

        // 上一页按钮
        if (sellPage > 0)
        {
            GameObject go = NGUITools.AddChild(tblSell.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = "00";
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "上一页";
            GameTools.EventClick(go, null, wndObject, "OnPreSellPageClick");
        }

        bIsSellLoaded = true;        
        for (int i = 0; i < tmplist.Count; i++)
        {
            // Each entry's cType from its prop data decides whether it is shown. Only Weapon,
            // Belt, Clothes and Decoration get rows, and skipped entries leave gaps in the name
            // prefixes, for example rows 0 and 2 with nothing named 1.
            int typeId = int.Parse(BaseData.GetInst().GetPropData(tmplist[i].resId)["cType"].ToString());
            PropType type = (PropType)typeId;
            if (type == PropType.Weapon
                || type == PropType.Belt
                || type == PropType.Clothes
                || type == PropType.Decoration)
            {
                EquipVo pVo = tmplist[i];
                GameObject go = NGUITools.AddChild(tblSell.gameObject, PrefabMgr.Instance().GetPrefab("SellItem"));
                go.name = string.Empty + i + go.name;
                UIData data = go.AddComponent<UIData>();
                data.Data = pVo;
                // The checkmark mirrors readySells, keyed by instId, so a row's selection is shown
                // again after paging or a rebuild.
                if (readySells.ContainsKey(pVo.instId))
                {
                    GameTools.GetGameObject("SelCheckmark", go).SetActive(true);
                }
                else
                {
                    GameTools.GetGameObject("SelCheckmark", go).SetActive(false);
                }
                ResetEquip(go, OptType.Sell);
                GameTools.EventClick("SellItem_equip_Select", go, wndObject, "OnChooseBtnClick");
                GameTools.EventClick("EquipItem_Img_equipFrame", go, wndObject, "OnSellFrameClick");
            }
        }
        // 下一页按钮
        if (hasNextPage)
        {
            GameObject go = NGUITools.AddChild(tblSell.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            // Named 50, rather than after the row count as on the other tabs. No auction or
            // campaign shortcut follows on this tab.
            go.name = "50";
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "下一页";
            GameTools.EventClick(go, null, wndObject, "OnNextSellPageClick");
        }
        GameTools.AddEmptyDragItem(tblSell, 593f, EmptyItemHeight);
        tblSell.Reposition();
    }

    #endregion

    #region 升级板块操作

    /// <summary>
    /// 升级界面（接口）
    /// </summary>
    public void ShowUpGradePanel()
    {
        // Same show-once pattern as the other tabs, for the upgrade list.
        enumCurOpt = OptType.UpGrade;
        NGUITools.SetActive(objUpGradePanel, true);

        if (bIsUpGradeLoaded)
        {
            GameTools.MoveListToIndex(tblUpGrade.transform.parent.GetComponent<UIDraggablePanel>(), 0, 0);
            tblUpGrade.Reposition();
            return;
        }

        bIsUpGradeLoaded = true;


        AddUpdateList();
        tblUpGrade.Reposition();
    }
    
    /*升级界面添加列表（内部操作）*/
    public void AddUpdateList(bool isScroll = true)
    {
        // Same capacity rule as the inlay tab: red above 290, green otherwise, always shown out of
        // 300.
        string str = GameTools.EncodeColor(Color.green);
        if (Manager<EquipMgr>.GetIns().count > 290)
        {
            str = GameTools.EncodeColor(Color.red);
        }
        upCount.text = str + "容量:" + Manager<EquipMgr>.GetIns().count + "/300";

        // Unlike the inlay tab, every equipment item of the category is listed, with or without
        // holes.
        List<EquipVo> allList = Manager<EquipMgr>.GetIns().GetList(typeIndex, true);

        if (allList == null)
        {
            return;
        }

        BaseVoPageMgr<EquipVo> pgMgr = new BaseVoPageMgr<EquipVo>(allList);
        if (isScroll)
        {
            ScrollListToOrigin(OptType.UpGrade);
        }

        if (pgMgr == null)
        {
            return;
        }

        List<EquipVo> tmplist = pgMgr.GetPage(upGradePage);
        // An empty page shows the campaign shortcut in the STXingKai font at z = -8 and pads the
        // table by 30 units.
        if (tmplist == null) //装备为null 显示空提示
        {
            GameObject explainUpGrade = NGUITools.AddChild(tblUpGrade.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            GameObject XingKai = PrefabMgr.Instance().GetPrefab("STXingKai");
            UILabel exLabel = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", explainUpGrade);
            exLabel.text = "前往战役获得装备";
            exLabel.font = XingKai.GetComponent<UIFont>();
            exLabel.transform.localPosition = new Vector3(exLabel.transform.localPosition.x, exLabel.transform.localPosition.y, -8f);
            GameTools.EventClick(explainUpGrade, null, wndObject, "OnGoToSocietyBtnClick");
            tblUpGrade.padding.x = 30f;
            return;
        }
        else
        {
            tblUpGrade.padding.x = 0f;
        }
        // 上一页按钮
        if (upGradePage > 0)
        {
            GameObject go = NGUITools.AddChild(tblUpGrade.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = "00";
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "上一页";
            GameTools.EventClick(go, null, wndObject, "OnPreUpGradePageClick");
        }
        bIsUpGradeLoaded = true;
        for (int i = 0; i < tmplist.Count; i++)
        {
            EquipVo pVo = tmplist[i];
            GameObject go = NGUITools.AddChild(tblUpGrade.gameObject, PrefabMgr.Instance().GetPrefab("UpgradeItem"));
            go.name = string.Empty + i + go.name;
            UIData data = go.AddComponent<UIData>();
            data.Data = pVo;
            ResetEquip(go, OptType.UpGrade);
            // The upgrade button sprite comes from CanUpGrade. CanNotUpGrade sets Follower88 for
            // all four states, and any other state sets Follower98, both from the
            // BXJG_AtlasFollowerFormation atlas.
            UIImageButton upGradeButton = GameTools.GetComponent<UIImageButton>("upgradePanel_btn_upGradeBtn", go);
            EquipMgr.EquipState es = Manager<EquipMgr>.GetIns().CanUpGrade(pVo);
            if (es == EquipMgr.EquipState.CanNotUpGrade)
            {
                GameTools.SetImgBtn(upGradeButton, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
            }
            else
            {
                GameTools.SetImgBtn(upGradeButton, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
            }
            GameTools.EventClick("upgradePanel_btn_upGradeBtn", go, wndObject, "OnUpgradeBtnClick");
            GameTools.EventClick("EquipItem_Img_equipFrame", go, wndObject, "OnUpgradeFrameClick");
        }

        // 下一页按钮
        if (upGradePage < pgMgr.GetPageCount() - 1)
        {
            GameObject go = NGUITools.AddChild(tblUpGrade.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
            go.name = tmplist.Count.ToString();
            UILabel lbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go);
            lbl.text = "下一页";
            GameTools.EventClick(go, null, wndObject, "OnNextUpGradePageClick");
        }

        // The trailing campaign shortcut keeps the prefab font but is moved to z = -8.
        GameObject go2 = NGUITools.AddChild(tblUpGrade.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));
        go2.name = tmplist.Count + go2.name;
        UILabel lbl2 = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name", go2);
        lbl2.text = "前往战役获得装备";
        lbl2.transform.localPosition = new Vector3(lbl2.transform.localPosition.x, lbl2.transform.localPosition.y, -8f);
        GameTools.EventClick(go2, null, wndObject, "OnGoToSocietyBtnClick");
        GameTools.AddEmptyDragItem(tblUpGrade, 593f,EmptyItemHeight);
        tblUpGrade.Reposition();
    }

    #endregion

    #region 操作界面

    /// <summary>
    /// 根据类型获取面板
    /// </summary>
    public GameObject GetPanelByType(OptType panelType)
    {
        // Maps a tab to its page root. None matches no case and returns null.
        GameObject obj = null;
        switch (panelType)
        {
            case OptType.UpGrade:
                obj = objUpGradePanel;
                break;
            case OptType.Inlay:
                obj = objInlayPanel;
                break;
            case OptType.Compose:
                obj = objComposePanel;
                break;
            case OptType.Forge:
                obj = objForgePanel;
                break;
            case OptType.Sell:
                obj = objSellPanel;
                break;
        }
        return obj;
    }

    /// <summary>
    /// 显示当前分页数据
    /// </summary>
    private void ShowCurPanel()
    {
        // Shows whatever tab enumCurOpt names. ShowCertainPanel sets that tab before Init gets
        // here.
        ShowOpt(enumCurOpt);
    }

    public void SetShowOpt(OptType _opt)
    {
        enumCurOpt = _opt;
    }

    /// <summary>
    /// 按钮跳转
    /// </summary>
    public void ShowOpt(OptType ty)
    {
        // The un-highlight reads enumCurOpt and typeIndex as they are on entry. For example, with
        // enumCurOpt Forge and typeIndex 3, it resets arrTypeBtn[3, 3], shows forge, then
        // highlights arrTypeBtn[3, 1]. With None, the default shows the upgrade page, which sets
        // enumCurOpt to UpGrade, so arrTypeBtn[0, 1] is highlighted.
        SetCurTypeBtnActive(false);
        typeIndex = 1;
        switch (ty)
        {
            case OptType.UpGrade:
                ShowUpGradePanel();
                break;
            case OptType.Inlay:
                ShowInlayPanel();
                break;
            case OptType.Compose:
                ShowComposePanel();
                break;
            case OptType.Forge:
                ShowForgePanel();
                break;
            case OptType.Sell:
                ShowSellPanel();
                break;
            default:
                ShowUpGradePanel();
                break;
        }
        SetCurTypeBtnActive(true);
    }

    /// <summary>
    /// 清除列表
    /// </summary>
    /// <param name="ty"></param>
    public void ClearList(OptType ty)
    {
        // None matches no case, so nothing is cleared.
        switch (ty)
        {
            case OptType.UpGrade:
                ClearUpGradeList();
                break;
            case OptType.Inlay:
                ClearInlayList();
                break;
            case OptType.Compose:
                ClearComposeList();
                break;
            case OptType.Forge:
                ClearForgeList();
                break;
            case OptType.Sell:
                ClearSellList();
                break;
        }
    }

    /*清空升级界面列表*/
    public void ClearUpGradeList()
    {
        // DestroyChildren removes every child, including the paging buttons, shortcuts and drag
        // filler. Dropping the flag makes the next ShowUpGradePanel rebuild the list.
        GameTools.DestroyChildren(tblUpGrade.transform);
        bIsUpGradeLoaded = false;
    }

    /*清空镶嵌界面列表*/
    public void ClearInlayList()
    {
        GameTools.DestroyChildren(tblInlay.transform);
        bIsInlayLoaded = false;
    }

    /*清空合成界面列表*/
    public void ClearComposeList()
    {
        GameTools.DestroyChildren(tblCompose.transform);
        bIsComposeLoaded = false;
    }

    /*清空锻造界面列表*/
    public void ClearForgeList()
    {
        GameTools.DestroyChildren(tblForge.transform);
        bIsForgeLoaded = false;
    }

    /*清空出售界面列表*/
    public void ClearSellList()
    {
        GameTools.DestroyChildren(tblSell.transform);
        bIsSellLoaded = false;
    }

    #endregion

    #region 处理服务端封包

    /*根据数据重置宝石界面*/
    public void ResetGemInGemList(GameObject obj)
    {
        // A null row, such as from a lookup that found nothing, is ignored.
        if (obj == null)
        {
            return;
        }

        UIData data = obj.GetComponent<UIData>();
        // The row's data is replaced with MaterialMgr's current entry for the same resId, so the
        // count shown comes from the manager rather than the object first attached.
        MaterialVo mVo = Manager<MaterialMgr>.GetIns().GetMaterial(((MaterialVo)data.Data).resId);
        data.Data = mVo;
        IDictionary idGem = BaseData.GetInst().GetPropData(mVo.resId);
        UISprite gemSprite = GameTools.GetComponent<UISprite>("Equipment_Img_CPMaterialFrame", obj);
        UISprite gemImg = GameTools.GetComponent<UISprite>("Equipment_Img_CPMaterialImg", obj);
        GameObject gemPropObj = GameTools.GetGameObject("Equipment_Obj_CPpropertyPanel", obj);
        GameObject gemNumObj = GameTools.GetGameObject("Equipment_Obj_CPNumPanel", obj);
        GameObject gemGoldObj = GameTools.GetGameObject("Equipment_Obj_CPGold", obj);
        UILabel gemNameLabel = GameTools.GetComponent<UILabel>("Equipment_text_CPNameLb", obj);
        UILabel gemCountLabel = GameTools.GetComponent<UILabel>("Equipment_text_CPNum", obj);
        ZhanLiPanel gemGoldLabel = GameTools.GetComponent<ZhanLiPanel>("Equipment_text_CPgoldNumLb", obj);
        UILabel gemLeftLabel = GameTools.GetComponent<UILabel>("Equipment_text_CPNumLb", obj);
        GameObject composeBtn = GameTools.GetGameObject("Equipment_Btn_CPCompose", obj);
        int quality = int.Parse(idGem["quality"].ToString());
        int type = int.Parse(idGem["cType"].ToString());
        GameTools.SetQualitySprite(gemSprite, quality);
        GameTools.SetMaterialSMSprite(gemImg, mVo.resId);
        gemNameLabel.text = GameTools.GetColorByQuality(int.Parse(idGem["quality"].ToString())) + idGem["name"];
        gemCountLabel.text = mVo.count.ToString();
        // The gold price panel is shown only for cType 7 or 24 through 28, with the value from
        // GameTools.GetGemPrice. Other types hide it.
        if (type == 7 || (type >= 24 && type <= 28))
        {
            NGUITools.SetActive(gemGoldObj, true);
            gemGoldLabel.text = GameTools.GetGemPrice(mVo.resId).ToString();
        }
        else
        {
            NGUITools.SetActive(gemGoldObj, false);
        }

        // The property panel is hidden when Property1value is 0. Otherwise it shows the Property1
        // icon and the value text.
        if (int.Parse(idGem["Property1value"].ToString()) == 0)
        {
            NGUITools.SetActive(gemPropObj, false);
        }
        else
        {
            NGUITools.SetActive(gemPropObj, true);
            UISprite gemPropImg = GameTools.GetComponent<UISprite>("Equipment_Img_CPpropertyImg", obj);
            UILabel gemPropLabel = GameTools.GetComponent<UILabel>("Equipment_text_CPpropertyLb", obj);
            GameTools.SetEquipProSprite(gemPropImg, int.Parse(idGem["Property1"].ToString()));
            gemPropLabel.text = idGem["Property1value"].ToString();
        }

        // Compose state: uLevel 1 or 11 shows 不可合成 and hides the compose button. Otherwise fewer
        // than 5 shows the shortfall, for example a count of 3 gives 缺少2个. With 5 or more, the
        // button is shown and the count panel hidden.
        if (int.Parse(idGem["uLevel"].ToString()) == 1 || int.Parse(idGem["uLevel"].ToString()) == 11)
        {
            NGUITools.SetActive(gemNumObj, true);
            NGUITools.SetActive(composeBtn, false);
            gemLeftLabel.text = "不可合成";
        }
        else if (mVo.count < 5)
        {
            NGUITools.SetActive(composeBtn, false);
            NGUITools.SetActive(gemNumObj, true);
            gemLeftLabel.text = "缺少" + (5 - mVo.count) + "个";
        }
        else
        {
            NGUITools.SetActive(gemNumObj, false);
            NGUITools.SetActive(composeBtn, true);
        }
    }
    
    /// <summary>
    /// 根据数据重置装备界面
    /// </summary>
    public void ResetEquip(GameObject obj, OptType ot)
    {
        if (obj == null)
        {
            return;
        }
        UIData data = obj.GetComponent<UIData>();
        // The row is refreshed from EquipMgr by instId. If the manager no longer has the item, the
        // row is left exactly as it was.
        EquipVo eVo = (EquipVo)data.Data;
        eVo = Manager<EquipMgr>.GetIns().GetEquip(eVo.instId);
        if (eVo == null)
        {
            return;
        }
        data.Data = eVo;
        IDictionary idEquip = BaseData.GetInst().GetPropData(eVo.resId);
        //设置图片的四个
        UISprite equipSprite = GameTools.GetComponent<UISprite>("EquipItem_Img_equipFrame", obj);
        UISprite equipImg = GameTools.GetComponent<UISprite>("EquipItem_Img_equipImg", obj);
        UISprite equippropertyImg1 = GameTools.GetComponent<UISprite>("EquipItem_Img_equippropertyImg1", obj);
        UISprite equippropertyImg2 = GameTools.GetComponent<UISprite>("EquipItem_Img_equippropertyImg2", obj);
        UILabel equipNameLabel = GameTools.GetComponent<UILabel>("EquipItem_text_equipNameLb", obj);
        UILabel equipproperty1Label = GameTools.GetComponent<UILabel>("EquipItem_text_equipproperty1Lb", obj);
        UILabel equipproperty2Label = GameTools.GetComponent<UILabel>("EquipItem_text_equipproperty2Lb", obj);
        GameObject equipproperty2Panel = GameTools.GetGameObject("EquipItem_Obj_equipproperty2Panel", obj);

        GameObject content = GameTools.GetGameObject("EquipItem_obj_equipPanel", obj);
        String equipPriceStr;
        int quality = int.Parse(idEquip["quality"].ToString());
        int index1 = int.Parse(idEquip["Property1"].ToString());
        int index2 = int.Parse(idEquip["Property2"].ToString());
        // Inlay bonuses for both property slots come from EquipMgr. A nonzero bonus is added to
        // the base value and drawn green, for example base 100 plus bonus 20 shows a green 120.
        // Zero keeps the base value in white.
        int addProper1 = Manager<EquipMgr>.GetIns().GetEquipInlayPropty(eVo, index1);
        int addProper2 = Manager<EquipMgr>.GetIns().GetEquipInlayPropty(eVo, index2);

        // Sell rows treat the gold child as a plain UILabel holding GetMoney. Every other mode
        // treats the same child as a ZhanLiPanel holding eVo.price.
        if (ot == OptType.Sell)
        {
            equipPriceStr = Manager<EquipMgr>.GetIns().GetMoney(eVo).ToString();

            UILabel equipGoldLabel0 = GameTools.GetComponent<UILabel>("EquipItem_text_equipgoldNumLb", obj);
            equipGoldLabel0.text = equipPriceStr;
        }
        else
        {
            equipPriceStr = eVo.price.ToString();

            ZhanLiPanel equipGoldLabel = GameTools.GetComponent<ZhanLiPanel>("EquipItem_text_equipgoldNumLb", obj);
            equipGoldLabel.text = equipPriceStr;
        }

        //设置品质，图标和属性名称
        GameTools.SetQualitySprite(equipSprite, quality);
        GameTools.SetEquipSMSprite(equipImg, eVo.resId);
        GameTools.SetEquipProSprite(equippropertyImg1, index1);
        // The name is coloured by quality, then a colon and the level in white. For example, level
        // 12 ends in :12级.
        equipNameLabel.text = GameTools.GetColorByQuality(int.Parse(idEquip["quality"].ToString())) + idEquip["name"] + ":" + GameTools.EncodeColor(Color.white) + eVo.lv + "级";
        //设置属性
        //数字
        if (addProper1 == 0)
        {
            equipproperty1Label.text = GameTools.EncodeColor(Color.white) + eVo.propertyValue1.ToString();
        }
        else
        {
            equipproperty1Label.text = GameTools.EncodeColor(Color.green) + (eVo.propertyValue1 + addProper1).ToString();
        }

        // A Property2 index of 0 hides the whole second-property panel, so its bonus is not shown.
        if (index2 == 0)
        {
            NGUITools.SetActive(equipproperty2Panel, false);
        }
        else
        {
            NGUITools.SetActive(equipproperty2Panel, true);
            GameTools.SetEquipProSprite(equippropertyImg2, index2);
            if (addProper2 == 0)
            {
                equipproperty2Label.text = GameTools.EncodeColor(Color.white) + eVo.propertyValue2.ToString();	
            }
            else
            {
                equipproperty2Label.text = GameTools.EncodeColor(Color.green) + (eVo.propertyValue2 + addProper2).ToString();
            }
        }

        //气泡
        if (eVo.followerId != 0)
        {
            // A nonzero followerId shows the bubble with 装备于 plus the follower's name from its mix
            // data. Zero hides the bubble.
            FollowerVo followerVo = Manager<FollowerMgr>.GetIns().GetFollower(eVo.followerId);
            NGUITools.SetActive(content, true);
            UILabel equipLevLabel = GameTools.GetComponent<UILabel>("EquipItem_obj_equipNameLb", obj);
            equipLevLabel.text = "装备于" + BaseData.GetInst().GetMixData(followerVo.resId)["name"];
        }
        else
        {
            NGUITools.SetActive(content, false);
        }

        //显示孔洞和宝石
        int index = 0;
        if (eVo.hole != null)
        {
            int[] holes = eVo.hole;
            index = holes.Length;
            for (int i = 0; i < index; i++)
            {
                GameObject objInlay = GameTools.GetGameObject("EquipItem_obj_Gemslot" + (i + 1), obj);
                NGUITools.SetActive(objInlay, true);
                UISprite holeImg = GameTools.GetComponent<UISprite>("EquipItem_obj_GemImg" + (i + 1), obj);
                if (holes[i] != 0)
                {
                    holeImg.gameObject.SetActive(true);
                    GameTools.SetMaterialSMSprite(holeImg, holes[i], 0.3f);
                }
                else
                {
                    holeImg.gameObject.SetActive(false);
                }
            }
        }
        for (int i = index; i < 3; i++)
        {
            GameObject objInlay = GameTools.GetGameObject("EquipItem_obj_Gemslot" + (i + 1), obj);
            NGUITools.SetActive(objInlay, false);
        }
    }

    /*根据数据重置宝石界面*/
    public void ResetGemInGemListByData(int gem)
    {
        // Finds the compose row by material resId. When there is no such row, ResetGemInGemList
        // gets null and returns.
        GameObject obj = GetGemItemByData(gem);
        ResetGemInGemList(obj);
    }

    /// <summary>
    /// 获取合成界面宝石
    /// </summary>
    private GameObject GetGemItemByData(int gem)
    {
        GameObject obj = null;
        // Linear scan of the compose table that returns the first row whose MaterialVo resId
        // matches. Children without UIData, such as the buttons and filler added by the list
        // builder, are skipped, and null comes back when nothing matches.
        for (int i = 0; i < tblCompose.transform.childCount; i++)
        {
            UIData ud = tblCompose.transform.GetChild(i).GetComponent<UIData>();
            if (ud == null)
            {
                continue;
            }
            if (gem.Equals(((MaterialVo)ud.Data).resId))
            {
                obj = tblCompose.transform.GetChild(i).gameObject;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 移除一条宝石
    /// </summary>
    public void RemoveGemItem(int gem)
    {
        GameObject go = GetGemItemByData(gem);
        NGUITools.Destroy(go);
        tblCompose.Reposition();
    }

    /// <summary>
    ///  重置装备 
    /// </summary>
    public void ResetEquipByData(EquipVo equip)
    {
        GameObject go = null;
        // The same item is refreshed in all three equipment tables. The upgrade row also has its
        // button sprite recomputed from the manager's current copy. Missing inlay or sell rows
        // come back null, and ResetEquip returns for them.
        go = GetEquipItemInUpGradeListByData(equip.instId);
        if (go != null)
        {
            ResetEquip(go, OptType.UpGrade);
            UIData ud = go.GetComponent<UIData>();
            EquipVo equ = (EquipVo)ud.Data;
            equ = Manager<EquipMgr>.GetIns().GetEquip(equ.instId);
            GameObject btn = GameTools.GetGameObject("upgradePanel_btn_upGradeBtn", go);
            UIImageButton button = btn.GetComponent<UIImageButton>();            
            EquipMgr.EquipState es = Manager<EquipMgr>.GetIns().CanUpGrade(equ);
            if (es == EquipMgr.EquipState.CanNotUpGrade)
            {
                GameTools.SetImgBtn(button, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
            }
            else
            {
                GameTools.SetImgBtn(button, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
            }
        }
        go = GetEquipItemInInLayListByData(equip.instId);
        ResetEquip(go, OptType.Inlay);
        go = GetEquipItemInSellListByData(equip.instId);
        ResetEquip(go, OptType.Sell);
    }

    /// <summary>
    /// 升级界面获取若干装备中的一个装备（内部操作）
    /// </summary>
    private GameObject GetEquipItemInUpGradeListByData(int instId)
    {
        GameObject obj = null;
        // First upgrade row whose EquipVo has this instId, skipping children without UIData.
        // Returns null when the item is not on the current page.
        for (int i = 0; i < tblUpGrade.transform.childCount; i++)
        {
            UIData ud = tblUpGrade.transform.GetChild(i).GetComponent<UIData>();
            if (ud == null)
            {
                continue;
            }
            if (instId.Equals(((EquipVo)ud.Data).instId))
            {
                obj = tblUpGrade.transform.GetChild(i).gameObject;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 镶嵌界面获取若干装备中的一个装备（内部操作）
    /// </summary>
    private GameObject GetEquipItemInInLayListByData(int instId)
    {
        GameObject obj = null;
        // Same scan over the inlay table, which holds only items that had holes when it was built.
        for (int i = 0; i < tblInlay.transform.childCount; i++)
        {
            UIData ud = tblInlay.transform.GetChild(i).GetComponent<UIData>();
            if (ud == null)
            {
                continue;
            }
            if (instId.Equals(((EquipVo)ud.Data).instId))
            {
                obj = tblInlay.transform.GetChild(i).gameObject;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 出售界面获取若干装备中的一个装备（内部操作）
    /// </summary>
    private GameObject GetEquipItemInSellListByData(int instId)
    {
        GameObject obj = null;
        for (int i = 0; i < tblSell.transform.childCount; i++)
        {
            UIData ud = tblSell.transform.GetChild(i).GetComponent<UIData>();
            if (ud == null)
            {
                continue;
            }
            // Only EquipVo rows are compared here. PatternVo rows in the same table are found by
            // GetDrawingItemInSellListByData.
            if (!ud.Data.GetType().Equals(typeof(EquipVo)))
            {
                continue;
            }
            if (instId.Equals(((EquipVo)ud.Data).instId))
            {
                obj = tblSell.transform.GetChild(i).gameObject;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 出售界面获取若干图纸中的一个图纸（内部操作）
    /// </summary>
    private GameObject GetDrawingItemInSellListByData(int resID)
    {
        GameObject obj = null;
        for (int i = 0; i < tblSell.transform.childCount; i++)
        {
            UIData ud = tblSell.transform.GetChild(i).GetComponent<UIData>();
            if (ud == null)
            {
                continue;
            }
            // Mirror of the equipment lookup: only PatternVo rows are compared, matched by resId
            // rather than instId.
            if (!ud.Data.GetType().Equals(typeof(PatternVo)))
            {
                continue;
            }
            if (resID.Equals(((PatternVo)ud.Data).resId))
            {
                obj = tblSell.transform.GetChild(i).gameObject;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 移除装备
    /// </summary>
    public void RemoveEquipItem(int equip)
    {
        // The same instId is looked up and destroyed in the upgrade, inlay and sell tables, and
        // each table is repositioned.
        GameObject go = null;
        go = GetEquipItemInUpGradeListByData(equip);
        NGUITools.Destroy(go);
        tblUpGrade.Reposition();
        go = GetEquipItemInInLayListByData(equip);
        NGUITools.Destroy(go);
        tblInlay.Reposition();
        go = GetEquipItemInSellListByData(equip);
        NGUITools.Destroy(go);
        tblSell.Reposition();
    }

    /// <summary>
    /// 根据数据重置图纸界面
    /// </summary>
    private void ResetDrawing(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        UIData data = obj.GetComponent<UIData>();
        PatternVo pVo = (PatternVo)data.Data;
        // The row is refreshed from PatternMgr by resId. The gold text comes from the static prop
        // data price rather than from the PatternVo.
        pVo = Manager<PatternMgr>.GetIns().GetPattern(pVo.resId);
        data.Data = pVo;
        IDictionary idPattern = BaseData.GetInst().GetPropData(pVo.resId);
        UISprite pattenSprite = GameTools.GetComponent<UISprite>("Equipment_Image_DrawingFrame", obj);
        UISprite pattenImg = GameTools.GetComponent<UISprite>("Equipment_Image_DrawingImg", obj);
        UILabel pattenNameLabel = GameTools.GetComponent<UILabel>("Equipment_text_DWNameLb", obj);
        UILabel pattenCountLabel = GameTools.GetComponent<UILabel>("Equipment_text_DWNum", obj);
        UILabel pattenGoldLabel = GameTools.GetComponent<UILabel>("Equipment_text_DWgoldNumLb", obj);
        int quality = int.Parse(idPattern["quality"].ToString());
        GameTools.SetQualitySprite(pattenSprite, quality);
        GameTools.SetEquipSMSprite(pattenImg, pVo.resId);

        pattenNameLabel.text = GameTools.GetColorByQuality(int.Parse(idPattern["quality"].ToString())) + idPattern["name"];
        pattenCountLabel.text = pVo.count.ToString();
        pattenGoldLabel.text = idPattern["price"].ToString();
    }

    /// <summary>
    /// 根据数据重置图纸界面（接口）
    /// </summary>
    public void ResetDrawingByData(int resID)
    {
        
        // Refreshes both the forge row and any sell-table row holding the same pattern resId.
        GameObject obj = GetDrawingItemByData(resID);
        ResetDrawing(obj);
        obj = GetDrawingItemInSellListByData(resID);
        ResetDrawing(obj);
    }

    /*锻造界面获取若干图纸中的一个图纸（内部操作）*/
    private GameObject GetDrawingItemByData(int resID)
    {
        GameObject obj = null;
        // Linear scan of the forge table that returns the first row whose PatternVo resId matches,
        // or null.
        for (int i = 0; i < tblForge.transform.childCount; i++)
        {
            UIData ud = tblForge.transform.GetChild(i).GetComponent<UIData>();
            if (ud == null)
            {
                continue;
            }
            if (resID == ((PatternVo)ud.Data).resId)
            {
                obj = tblForge.transform.GetChild(i).gameObject;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 移除一个图纸
    /// </summary>
    public void RemoveDrawingItem(int resID)
    {
        // Destroys the forge row for this resId and repositions the table before the active toggle
        // below.
        GameObject go = GetDrawingItemByData(resID);
        
        NGUITools.Destroy(go);
        tblForge.Reposition();

        //强制刷新才不会残留
        tblForge.gameObject.SetActive(false);
        tblForge.gameObject.SetActive(true);
    }

    /// <summary>
    /// 重置出售表
    /// </summary>
    public void ResetSellTbl()
    {
        // Requests a reposition, toggles the table object off and on, and scrolls the sell panel
        // back to the top. No rows are rebuilt.
        tblSell.repositionNow = true;
        tblSell.gameObject.SetActive(false);
        tblSell.gameObject.SetActive(true);
        ScrollListToOrigin(OptType.Sell);
    }

    public void SetSellOrderBtnText(string txt)
    {
    }

    /// <summary>
    /// Keys are equipment instIds. AddSellList shows a row's checkmark when its instId is a key;
    /// the values are never read here.
    /// </summary>
    public Dictionary<int, GameObject> readySells = new Dictionary<int, GameObject>();
    public void SetSellOkBtnImg()
    {
    }
    #endregion
}
