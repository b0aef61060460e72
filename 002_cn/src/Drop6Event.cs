/*
 * Handles the Drop6 popup. Show keeps the window manager's showing flag set for 0.5 s and then
 * calls ShowCompleted. The confirm and close buttons both close Drop6 together with Drop2, and
 * tapping the image opens an info window chosen by the item ID.
 */
using UnityEngine;
public class Drop6Event : BaseEvent
{
    Drop6Wnd wnd;
    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        // wnd is fetched here, so ScaleEnd and OnIamgeBtnClick rely on Show having run first.
        wnd = (Drop6Wnd)WndMgr.Instance().GetWnd(WndID.WND_ID_Drop6);
        Invoke("ScaleEnd", 0.5f);
    }
    void ScaleEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }
    public void OnConfirmBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_Drop6);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_Drop2);
    }
    public void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_Drop6);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_Drop2);
    }
    /// <summary>
    /// IDs below 70001 are read from the mix data and shown in the skill window. Higher IDs,
    /// starting at 70001, are read as props, and their cType picks the window: equipment info,
    /// follower info for Follower, or generic prop info for anything else. Each branch stops
    /// quietly if ShowWnd returns null.
    /// </summary>
    void OnIamgeBtnClick()
    {
        //显示信息
        if (wnd.ID < 70001)
        {
            //技能
            int type = int.Parse(BaseData.GetInst().GetMixData(wnd.ID)["itemid"].ToString());
            SkillInfoWnd SkillInfownd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (SkillInfownd == null)
            {
                return;
            }
            SkillInfownd.ShowInfo(wnd.ID, wnd.ID, -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);
        }
        else
        {
            int type = int.Parse(BaseData.GetInst().GetPropData(wnd.ID)["cType"].ToString());
            // The four equipment slot cTypes (4, 11, 12, 13) share the equipment info window.
            if (type == (int)PropType.Weapon || type == (int)PropType.Clothes || type == (int)PropType.Belt || type == (int)PropType.Decoration)
            {
                //装备
                EquipInfoWnd EquipInfownd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (EquipInfownd == null)
                {
                    return;
                }
                EquipInfownd.ShowInfo(wnd.ID, -1, EquipInfoWnd.BtnShowType.CloseOnly);
            }
            else if (type == (int)PropType.Follower)
            {
                //武将
                FollowerInfoWnd FollowerInfownd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (FollowerInfownd == null)
                {
                    return;
                }
                FollowerInfownd.ShowInfo(wnd.ID, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
            }
            else
            {
                PropInfoWnd propInfoWnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (propInfoWnd == null)
                {
                    return;
                }
                propInfoWnd.SetProp(wnd.ID, -1);
            }
        }
    }
}
