/*
 * Runs the collection map window. Start caches the window, listens for NetMapData to show the
 * disciple panel, and polls GetDataCircle every 0.1 seconds. The poll lazily adds disciple entries
 * in batches of 24 as the list scrolls. Show marks WndMgr busy, selects the Disciple tab after 0.6
 * seconds, and slides map_panel up. When the slide ends, the busy flag is cleared and map data is
 * requested. Tab buttons slide the old panel out left and the new one in from the right. Item
 * clicks open an info window for the current tab, showing its icon only when the id is in the
 * MapMgr list for that tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapEvent : BaseEvent
{
    private MapWnd wnd;

    private GameObject map_panel;

    /// <summary>
    /// False while a batch is being added, so the poll does not start a second batch.
    /// </summary>
    private bool isLoadMap = true;
    public MapEvent()
    { }

    void Start()
    {
        wnd = (MapWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_MAP);
        Messenger.AddListener(EventID.NetMapData,getMapInfo);
        InvokeRepeating("GetDataCircle", 0, 0.1f);
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        map_panel = GameTools.GetGameObject("map_panel",gameObject);
        Invoke("WaitOtherWnd", 0.6f);
    }

    void GetDataCircle()
    {
        // Needs at least one child in the grid, so the first batch has to come from elsewhere.
        if (isLoadMap == true && wnd.isCanLoadFollInfo == true && wnd.follGrid.gameObject.transform.childCount > 0)
        {
            // Stops lazy loading when the grid holds all keys.
            if (wnd.follGrid.gameObject.transform.childCount >= wnd.discipleListKey.Count)
            {
                wnd.isCanLoadFollInfo = false;
            }
            else
            {
                wnd.isCanLoadFollInfo = true;
                // Allows 200 units per row of 4 items, minus 4 rows. Example: 24 children gives
                // 200*(6-4) = 400, and scrolling past y = 400 loads more. Integer division makes
                // 26 children also give 6 rows.
                if (wnd.discipleList.transform.localPosition.y > 200 * (wnd.follGrid.gameObject.transform.childCount / 4 - 4))
                {
                    isLoadMap = false;
                    Debug.Log(wnd.follGrid.gameObject.transform.childCount + "**************" + wnd.discipleListKey.Count);
                    ContinueAddFollItem();
                }
            }
        }
    }

    public void ContinueAddFollItem()
    {
        // Example: 30 children and 40 keys give 54, capped to 40, so indices 30 to 39 are added.
        int nval = wnd.follGrid.gameObject.transform.childCount + 24;
        if (nval > wnd.discipleListKey.Count)
        {
            nval = wnd.discipleListKey.Count;
        }

        for (int i = wnd.follGrid.gameObject.transform.childCount; i < nval; i++)
        {
            wnd.AddFollItem(i);
        }
        // Re-sorts and repositions the grid after the batch, then re-opens lazy loading.
        wnd.follGrid.sorted = true;
        wnd.follGrid.repositionNow = true;
        isLoadMap = true;
    }
    private void WaitOtherWnd()
    {
        wnd.SetBtnActive(MapWnd.OptType.Disciple);
        Invoke("BeginMove", 0f);
    }

    private void BeginMove()
    {
        map_panel.SetActive(true);
        // MoveFrom starts the panel at y = -2 and animates it back to its position; MoveEnd is
        // timed to the 0.5-second tween.
        iTween.MoveFrom(map_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeOutCubic"));
        Invoke("MoveEnd", 0.5f);

        Music.getInit().PlaySound("FaerieShow");
    }

    private void MoveEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
        // Requested only after the slide-in; the reply reaches getMapInfo through the NetMapData
        // listener.
        SessionMgr.Instance().SendGetMapInfoRQ();
        wnd.ResetPanelClip();
    }

    public override void Close()
    {
        base.Close();
        // Removes the listener added in Start.
        Messenger.RemoveListener(EventID.NetMapData,getMapInfo);
    }

    public void getMapInfo()
    {
        wnd.ShowDisciplePanel();
    }
    private void OnDiscipleOptBtnClick()
    {
        wnd.SetBtnActive(MapWnd.OptType.Disciple);
        ScrollPanel(wnd.GetCurrType(), MapWnd.OptType.Disciple);
    }
    private void OnEquipOptBtnClick()
    {
        wnd.SetBtnActive(MapWnd.OptType.Equip);
        ScrollPanel(wnd.GetCurrType(), MapWnd.OptType.Equip);
    }

    private void OnSkillOptBtnClick()
    {
        wnd.SetBtnActive(MapWnd.OptType.Skill);
        ScrollPanel(wnd.GetCurrType(), MapWnd.OptType.Skill);
    }

    private void OnItemBtnClick()
    {
        GameObject current = UICamera.currentTouch.current;
        // The item's id is stored on the clicked object's parent in UIData.
        int data = (int)current.transform.parent.GetComponent<UIData>().Data;
        MapWnd.OptType tag = wnd.GetCurrType();
        switch (tag)
        {
            case MapWnd.OptType.Disciple:
                FollowerInfoWnd follower = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                // If the info window does not open, nothing more is done.
                if (follower == null)
                {
                    return;
                }

                follower.ShowInfo(data, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);

                // Collects the map list's resid values so data can be tested against them, which
                // chooses ShowDiscipleImg or NotSHowDiscipleImg.
                List<AtlasVo> disciplelist = Manager<MapMgr>.GetIns().GetList();
                ArrayList discipledata = new ArrayList();
                for (int j = 0; j < disciplelist.Count; j++)
                {
                    discipledata.Add(disciplelist[j].resid);
                }
                if (discipledata.Contains(data))
                {
                    follower.ShowDiscipleImg();

                }
                else
                {
                    follower.NotSHowDiscipleImg();
                }
                break;

            case MapWnd.OptType.Equip:
                EquipInfoWnd equip = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (equip == null)
                {
                    return;
                }

                equip.ShowInfo(data, -1, EquipInfoWnd.BtnShowType.CloseOnly);

                List<int> equiplist = Manager<MapMgr>.GetIns().GetequipList();
                if (equiplist.Contains(data))
                {
                    equip.ShowEquipIcon();
                }
                else
                {
                    equip.NoShowEquipIcon();
                }
                break;

            case MapWnd.OptType.Skill:
                SkillInfoWnd skill = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
                if(skill == null)
                {
                    return;
                }
                // Opens the skill window with close only; the -1 and null arguments are passed as
                // given.
                skill.ShowInfo(-1, data, -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);

                List<int> skilllist = Manager<MapMgr>.GetIns().GetskillList();
                if (skilllist.Contains(data))
                {
                    skill.ShowSkillIcon();
                }
                else
                {
                    skill.NoShowSkillIcon();
                }
                break;
        }
    }

    public void ScrollPanel(MapWnd.OptType type1, MapWnd.OptType type2)
    {
        GameObject type1_view = wnd.GetPanelByType(type1);
        GameObject type2_view = wnd.GetPanelByType(type2);
        // With no current panel, the new one is shown at once without animation.
        if (type1_view == null)
        {
            type2_view.SetActive(true);
            return;
        }
        MapWnd.OptType[] data = { type1, type2 };
        // The old panel slides to x = -1.5 in 0.3 seconds. A second tween on this object ends at
        // 0.4 seconds and calls ScrollEnd with both types.
        iTween.MoveTo(type1_view, iTween.Hash("x", -1.5f, "time", 0.3f, "easeType", "easeOutQuad"));
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "time", 0.4f, "oncomplete", "ScrollEnd", "oncompleteparams", data));
    }

    private void ScrollEnd(MapWnd.OptType[] types)
    {
        GameObject type1_view = wnd.GetPanelByType(types[0]);
        GameObject type2_view = wnd.GetPanelByType(types[1]);
        // The old panel is hidden, the new one is reset to x = 0 and slides in from x = 1.5, and
        // then its content is shown.
        type1_view.SetActive(false);
        type2_view.transform.localPosition = new Vector3(0f, type2_view.transform.localPosition.y, type2_view.transform.localPosition.z);
        type2_view.SetActive(true);
        iTween.MoveFrom(type2_view, iTween.Hash("x", 1.5f, "time", 0.3f, "easeType", "easeInQuad"));
        wnd.ShowOpt(types[1]);
    }
}
