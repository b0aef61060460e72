/*
 * Drives the follower value window: a 0.5 s intro, an expandable list of value rows, and tips
 * shown while a button is held down. During the intro WndMgr is flagged as showing, and
 * ShowCompleted is called when the intro ends. OnDetailInfoShow uses objCurDetail and clickTimes
 * to switch the expanded row, or to flip the label text on repeated clicks of the same row. Each
 * ...BtnPress handler works out the pressed button's offset within FollowerValue_Pnl_Value through
 * GetPos and shows a fixed tip at that height; the matching ...BtnRelease hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowerValueEvent : BaseEvent
{
    private FollowerValueWnd wnd;
    /// <summary>
    /// The row currently expanded; it starts null, so the first click hands null to ShowValuePanel
    /// for collapsing.
    /// </summary>
    private GameObject objCurDetail;
    /// <summary>
    /// Counts repeat clicks on the same row and is reset to 0 when the row changes.
    /// </summary>
    private int clickTimes;
    private UIDraggablePanel pnlValue;

    void Start()
    {
        wnd = (FollowerValueWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FollowerValue);
        pnlValue = GameTools.GetComponent<UIDraggablePanel>("FollowerValue_Pnl_Value", gameObject);
    }

    public override void Show()
    {
        base.Show();
        // Held true for the 0.5 s until MoveEnd clears it.
        WndMgr.Instance().SetShowing(true);
        Invoke("MoveEnd", 0.5f);
    }

    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    private void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FollowerValue);
    }

    private void OnDetailInfoShow()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        // The clicked button's parent is the row; its label and detail object are looked up under
        // that row.
        GameObject objCurParent = objCurClick.transform.parent.gameObject;
        UILabel lblShow = GameTools.GetComponent<UILabel>("ValueItem_Lbl_Show", objCurParent);
        GameObject objCurInfo = GameTools.GetGameObject("ValueItem_Obj_DetailInfo", objCurParent);
        objCurClick.GetComponent<UIButtonMessage>().OpenAction();
        // Any tip still showing is hidden before the rows change.
        wnd.HideTips();

        // A click on a new row collapses the old one and expands the new one.
        if (objCurParent != objCurDetail)
        {
            wnd.ShowValuePanel(objCurDetail, false);
            wnd.ShowValuePanel(objCurParent, true);
            objCurDetail = objCurParent;
            clickTimes = 0;
        }
        else
        {
            clickTimes++;

            // Counting from the reset: the first repeat click gives 1 (odd) and shows the expand
            // text, the second gives 2 (even) and shows the close text.
            if (clickTimes % 2 == 0)
            {
                lblShow.text = "点击关闭";
            }
            else
            {
                lblShow.text = "点击展开";
            }
        }
    }

    private Vector3 GetPos(GameObject objCurClick)
    {
        // Adds up local positions from the clicked object up to and including the panel; a button
        // at y -20 in a row at y -100 in a panel at y 0 gives y -120.
        Vector3 pos = Vector3.zero;
        Transform parent = objCurClick.transform;

        while (parent.name != "FollowerValue_Pnl_Value")
        {
            if (parent != null)
            {
                pos += parent.localPosition;
                parent = parent.transform.parent;
            }
            else
            {
                break;
            }
        }

        if (parent.name == "FollowerValue_Pnl_Value" && parent != null)
        {
            pos += parent.localPosition;
        }

        return pos;
    }

    private void OnFollBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        // x is fixed at 0 and z at -1, and y is the row height plus the tips base offset; each
        // Press handler below differs only in its tip ID.
        wnd.ShowTips(201144, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnEquipBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201032, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnUpGradeBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201033, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnInlayBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201034, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnSkillBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201035, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnBreakOutBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201036, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnVipBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201145, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnDValueBtnPress()
    {
        GameObject objCurClick = UICamera.currentTouch.current;
        Vector3 pos = GetPos(objCurClick);
        wnd.ShowTips(201037, new Vector3(0.0f, pos.y + (int)UIDepth.FOLLOWER_VALUE_TIPS_BASE, -1.0f));
    }

    private void OnFollBtnRelease()
    {
        // Each Release handler simply hides whatever tip its Press showed.
        wnd.HideTips();
    }

    private void OnEquipBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnUpGradeBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnInlayBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnSkillBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnBreakOutBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnVipBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnDValueBtnRelease()
    {
        wnd.HideTips();
    }

    private void OnInfoBtnClick()
    {
        // The des field of prompt 205009 is shown as the rules text.
        IDictionary prompt = BaseData.GetInst().GetPromptData(205009);
        string info = prompt["des"].ToString();
        HelpDialogWnd.Show("规则说明", info);
    }
}
