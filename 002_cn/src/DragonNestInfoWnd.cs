/*
 * Fills a pop-up panel with the details of one DragonHoleVo: reward text, type title, occupant
 * portrait and name, remaining attempts, countdown and an eight-slot lineup table. SetDragonNest
 * is the entry point. It caches widget references through Init on first use and stores the record
 * in holeVo. The private Set* helpers then read holeVo to toggle buttons and rebuild rows, so
 * holeVo must be assigned before any of them runs. GetDragNest hands back whatever record was set
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DragonNestInfoWnd : PopWndBase
{
    private GameObject objQuitBtn; 
    private GameObject objOccupyBtn; 
    private GameObject objTimesEnough; 
    private GameObject objTimesLack; 
    private UILabel sprtTypeTitle;
    private UISprite sprtFirstFollFrame; 
    private UISprite sprtFirstFollImg; 
    private UILabel lblTime; 
    private UILabel lblReward; 
    private UILabel lblOccupant; 
    private UILabel lblTimesRemain; 
    private UILabel lblNeedGold; 
    private UITable tblLineUp; 

    private DragonHoleVo holeVo;
    /// <summary>
    /// Guards Init so the widget lookups happen once per window instance; every widget field above
    /// stays null until the first SetDragonNest call.
    /// </summary>
    private bool isInit = false;

    public DragonNestInfoWnd()
    {
    }

    public override void InitEvent()
    {
        GameTools.EventClick("DragonNestInfo_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("DragonNestInfo_Btn_Occupy", wndObject, "OnOccupyBtnClick");
        GameTools.EventClick("DragonNestInfo_Btn_Quit", wndObject, "OnQuitBtnClick");
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("DragonNestInfo_panel", wndObject), GameTools.GetGameObject("DragonNestInfo_mask", wndObject));
    }

    public override void Close()
    {
        delayClose();
    }

    private void Init()
    {
        if (isInit)
            return;
        objQuitBtn = GameTools.GetGameObject("DragonNestInfo_Btn_Quit", wndObject);
        objOccupyBtn = GameTools.GetGameObject("DragonNestInfo_Btn_Occupy", wndObject);
        objTimesEnough = GameTools.GetGameObject("DragonNestInfo_Obj_TimesEnough", wndObject);
        objTimesLack = GameTools.GetGameObject("DragonNestInfo_Obj_TimesLack", wndObject);
        sprtTypeTitle = GameTools.GetComponent<UILabel>("DragonNestInfo_Label_TypeTitle", wndObject);
        sprtFirstFollFrame = GameTools.GetComponent<UISprite>("DragonNestInfo_Sprt_FirstFollFrame", wndObject);
        sprtFirstFollImg = GameTools.GetComponent<UISprite>("DragonNestInfo_Sprt_FirstFollImg", wndObject);
        lblTime = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_Time", wndObject);
        lblReward = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_Reward", wndObject);
        lblOccupant = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_Occupy", wndObject);
        lblTimesRemain = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_TimesRemain", wndObject);
        lblNeedGold = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_NeedGold", wndObject);
        tblLineUp = GameTools.GetComponent<UITable>("DragonNestInfo_Tbl_LineUp", wndObject);
        isInit = true;
    }

    /// <summary>
    /// Returns the record from the most recent SetDragonNest call, or null before any call or after
    /// a call with null.
    /// </summary>
    public DragonHoleVo GetDragNest()
    {
        return holeVo;
    }

    /// <summary>
    /// A null hv clears holeVo but leaves every label as the previous mine set it. Each call replaces
    /// the old lineup rows with eight new ones.
    /// </summary>
    public void SetDragonNest(DragonHoleVo hv)
    {
        // Init must run first because both branches below write to the cached widgets.
        Init();
        holeVo = hv;
        if(hv != null)
        {
            lblReward.text = hv.GetRewardToString();
            if(hv.IsOccupy())
            {
                // For an occupied mine the frame quality is parsed from the prop table row for
                // hv.ResID.
                IDictionary dic = BaseData.GetInst().GetPropData(hv.ResID);
                int quality = int.Parse(dic["quality"].ToString());
                GameTools.SetQualitySprite(sprtFirstFollFrame, quality);
                GameTools.SetIconSprite(sprtFirstFollImg, hv.ResID);
                lblOccupant.text = hv.Occupant;
                // The occupy/quit buttons are switched here and in the free-mine branch below.
                SetOccupy();
            }
            else
            {
                // A free mine shows a fixed icon id and takes its frame quality straight from
                // hv.Quality instead of the prop table.
                GameTools.SetIconSprite(sprtFirstFollImg, 73431);
                GameTools.SetQualitySprite(sprtFirstFollFrame, hv.Quality);
                lblOccupant.text = "矿脉守卫";
                SetOccupy();
            }
            // These helpers read holeVo rather than hv, which is why the assignment above has to
            // come first.
            SetTimesRemain();
            SetDragonNestType();
            SetLineUp();

            // The countdown text is prefixed with the color for quality 2 when hv.IsSelf is true
            // and quality 1 otherwise.
            if (hv.IsSelf)
                lblTime.text = GameTools.GetColorByQuality(2) + hv.TimeCutDown;
            else
                lblTime.text = GameTools.GetColorByQuality(1) + hv.TimeCutDown;
        }
    }

    private void SetLineUp()
    {
        // With no table found, nothing is cleared or built.
        if(tblLineUp == null)
        {
            return;
        }
        // Children are removed from last to first so the indices stay valid. Each one is detached
        // before Destroy because Unity destroys objects at the end of the frame, and a row that
        // was still attached would be counted by the table's Reposition.
        for (int i = tblLineUp.transform.childCount - 1; i >= 0; --i)
        {
            Transform old = tblLineUp.transform.GetChild(i);
            old.parent = null;
            GameObject.Destroy(old.gameObject);
        }
        // The guard branch repositions its rows before it returns.
        if (!holeVo.IsOccupy())
        {
            // A free mine always gets exactly eight identical guard rows: the frame uses
            // holeVo.Quality while the name color uses the fixed quality 1.
            for(int i = 0; i < 8; i++)
            {
                GameObject child = NGUITools.AddChild(tblLineUp.gameObject, PrefabMgr.Instance().GetPrefab("DragonNestInfoItem"));
                NGUITools.SetActive(child, true);
                UISprite follFrame = GameTools.GetComponent<UISprite>("DragonNestInfoItem_Sprt_FollFrame", child);
                UISprite follImg = GameTools.GetComponent<UISprite>("DragonNestInfoItem_Sprt_FollImg", child);
                UILabel name = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_Name", child);
                int quality = 1;
                GameTools.SetQualitySprite(follFrame, holeVo.Quality);
                GameTools.SetIconSprite(follImg, 73431);
                name.text = GameTools.GetColorByQuality(quality) + "矿脉守卫";
            }
            tblLineUp.Reposition();
            return;
        }
        List<int> follHeadList = holeVo.FollHeadList;
        // With a null head list the method returns right after clearing, so the table is left
        // empty and is not repositioned.
        if (follHeadList == null)
            return;
        for (int i = 0; i < follHeadList.Count; ++i)
        {
            GameObject child = NGUITools.AddChild(tblLineUp.gameObject, PrefabMgr.Instance().GetPrefab("DragonNestInfoItem"));
            NGUITools.SetActive(child, true);
            UISprite follFrame = GameTools.GetComponent<UISprite>("DragonNestInfoItem_Sprt_FollFrame", child);
            UISprite follImg = GameTools.GetComponent<UISprite>("DragonNestInfoItem_Sprt_FollImg", child);
            UILabel name = GameTools.GetComponent<UILabel>("DragonNestInfo_Lbl_Name", child);
            
            // Each head id is looked up in the prop table; a missing row leaves that item with the
            // prefab's default sprites and text.
            IDictionary info = BaseData.GetInst().GetPropData(follHeadList[i]);
            if(info != null)
            {
                int quality = int.Parse(info["quality"].ToString());
                GameTools.SetQualitySprite(follFrame, quality);
                GameTools.SetIconSprite(follImg, follHeadList[i]);
                name.text = GameTools.GetColorByQuality(quality) + info["name"].ToString();
            }
        }

        // Pads the table to eight slots with inactive items. For example, 3 heads give 3 filled
        // rows and 5 hidden ones, and 8 or more heads add no padding.
        for (int i = follHeadList.Count; i < 8; i++)
        {
            GameObject child = NGUITools.AddChild(tblLineUp.gameObject, PrefabMgr.Instance().GetPrefab("DragonNestInfoItem"));
            NGUITools.SetActive(child, false);
        }

        //Reposition
        tblLineUp.Reposition();


    }

    private void SetOccupy()
    {
        // Only one of the occupy and quit buttons is active at a time; quit is shown when
        // holeVo.IsSelf is true.
        if(holeVo.IsSelf)
        {
            NGUITools.SetActive(objOccupyBtn, false);
            NGUITools.SetActive(objQuitBtn, true);
        }
        else
        {
            NGUITools.SetActive(objOccupyBtn, true);
            NGUITools.SetActive(objQuitBtn, false);
        }
    }

    private void SetTimesRemain()
    {
        // When holeVo.IsSelf is true, both attempt panels are hidden and no labels are written.
        if (holeVo.IsSelf)
        {
            NGUITools.SetActive(objTimesEnough, false);
            NGUITools.SetActive(objTimesLack, false);
            return;
        }
        int remain = holeVo.RemainTime;
        // The fixed cost of 10 is only displayed in the lack panel; nothing here charges it.
        int cost = 10;
        // Any count above zero shows the enough panel. Zero or a negative value shows the lack
        // panel and also writes that count to lblTimesRemain.
        if (remain > 0)
        {
            NGUITools.SetActive(objTimesEnough, true);
            NGUITools.SetActive(objTimesLack, false);
            lblTimesRemain.text = remain.ToString();
        }
        else
        {
            NGUITools.SetActive(objTimesEnough, false);
            NGUITools.SetActive(objTimesLack, true);
            lblNeedGold.text = cost.ToString();
            lblTimesRemain.text = remain.ToString();
        }
    }

    private void SetDragonNestType()
    {
        int type = holeVo.Type;
        // Type 1 gets the second title; 0 and every other value, for example 2 or -1, get the same
        // title as 0.
        if(type == 0)
        {
            sprtTypeTitle.text = "普通矿脉";
        }
        else if(type == 1)
        {
            sprtTypeTitle.text = "精英矿脉";
        }
        else
        {
            sprtTypeTitle.text = "普通矿脉";
        }
    }
}
