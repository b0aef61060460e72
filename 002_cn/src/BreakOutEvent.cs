/*
 * Drives the follower breakout window. Start caches the window and binds the FollowerLeap event to
 * the window's BreakOut; Close unbinds it before the base close. Show holds the showing flag for
 * 0.5 s, then calls ShowCompleted. The breakout button asks FollowerMgr whether the follower can
 * break: on success it sends the leap request with the instance id, otherwise it shows a tip. The
 * other handlers open prop, follower or skill info windows for the id stored in the clicked
 * object's UIData.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BreakOutEvent : BaseEvent
{
    private BreakOutWnd wnd;
    void Start()
    {
        wnd = (BreakOutWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BREAKOUT);
        Messenger.AddListener(EventID.FollowerLeap, wnd.BreakOut);
		
    }
    public override void Show()
    {
        base.Show();
        // The showing flag stays true for 0.5 s; MoveEnd clears it and then tells the window the
        // show is complete.
        WndMgr.Instance().SetShowing(true);
        Invoke("MoveEnd", 0.5f);
    }

    void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    public override void Close()
    {
        Messenger.RemoveListener(EventID.FollowerLeap, wnd.BreakOut);
        base.Close();
    }

    /// <summary>
    /// 点击突破
    /// </summary>
    public void OnBreakOutBtnClick()
    {
        // Branches are checked in order. SoulLack comes before the count check on item 71919
        // against the required amount, and MaxLever is reached only when that count is enough.
        // Both the soul and item shortages show tip 201091.
        FollowerMgr.FollowerState result = Manager<FollowerMgr>.GetIns().CanBreak(wnd.GetFollower());
        if (result == FollowerMgr.FollowerState.CanBreakOut)//符合，发协议到服务器
        {
            SessionMgr.Instance().SendFollowerLeap((uint)wnd.GetFollower().instId);
        }
        else if (result == FollowerMgr.FollowerState.SoulLack)
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201091)["des"].ToString());
        }
        else if (Manager<PackageMgr>.GetIns().GetPropCount((71919)) < Manager<FollowerMgr>.GetIns().BreakNeddBreakOutDan(wnd.GetFollower()))
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201091)["des"].ToString());
        }
        else if (result == FollowerMgr.FollowerState.MaxLever)
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201279)["des"].ToString());
        }
    }
    /// <summary>
    /// 出界按钮
    /// </summary>
    public void OnExitBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BREAKOUT);
    }
    /// <summary>
    /// 右侧突破道具高亮框
    /// </summary>
    public void onClickBreakOutDanHighFrame()
    {
        GameObject curClick = UICamera.currentTouch.current;
        // The component is used without a null check, so the clicked object must carry UIData. The
        // cast then requires Data to hold a boxed int.
        if (curClick.GetComponent<UIData>().Data != null)
        {
            int id = (int)curClick.transform.GetComponent<UIData>().Data;
            PropInfoWnd wnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
            if (wnd == null)
            {
                return;
            }
            wnd.SetProp(id, -1);
        }
    }
    /// <summary>
    /// 武将进阶 右侧武将灵魂高亮
    /// </summary>
    public void OnClickBreakOutSoulHighFrame()
    {
        GameObject curClick = UICamera.currentTouch.current;
        if (curClick.GetComponent<UIData>().Data != null)
        {
            int id = (int)curClick.transform.GetComponent<UIData>().Data;
            FollowerInfoWnd wnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
            if (wnd == null)
            {
                return;
            }
            wnd.ShowInfo(id, false, 180, FollowerInfoWnd.BtnShowType.CloseOnly);
        }
    }
    /// <summary>
    /// 武将进阶 右侧技能高亮框
    /// </summary>
    /// <param name="curClick"></param>
    public void OnClickBreakOutSkillHighFrame(GameObject curClick)
    {
        // Unlike the two handlers above, this one takes the object as a parameter. It returns
        // quietly on a null object, a missing UIData or null Data.
        if(curClick == null)
        {
            return;
        }
        UIData uidata = curClick.GetComponent<UIData>();
        if(uidata == null)
        {
            return;
        }
        if (uidata.Data == null)
        {
            return;
        }

        int id = (int)uidata.Data;

        SkillInfoWnd wnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);

        if (wnd == null)
        {
            return;
        }
        wnd.ShowInfo(id, id, -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);
    }
}
