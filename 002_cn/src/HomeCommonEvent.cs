/*
 * Handles the shared home bar: navigation buttons that swap the current window for another, the
 * chat broadcast banner, and the beginner-guide step lookup. Start registers chat listeners, asks
 * to enter the chat service, and adds the guide listener only below level 4; Close removes the
 * same listeners under the same level check. A navigation button does nothing while its target
 * window already exists or WndMgr reports a transition in progress; otherwise it hides all windows
 * and shows the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeCommonEvent : BaseEvent
{
    public HomeCommonEvent()
    {

    }

    private HomeCommonWnd homeCommonWnd;
    private HomePageWnd homePageWnd;

    void Start()
    {
        homeCommonWnd = (HomeCommonWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMECOMMON);
        Messenger.AddListener(EventID.SESSION_SOCKET_CONNECT, GetChatServerInfo);
        Messenger.AddListener(EventID.SESSION_CHAT_SERVER, GetEnterChatServer);
        Messenger.AddListener(EventID.SESSION_MSG_BROADCAST, GetHomeChatBroadcastInfo);

        SessionMgr.Instance().SendEnterChatService();

        if (PlayerInfo.GetIns().lv < 4)
        {
            Messenger.AddListener(EventID.SESSION_GUIDE, GetBeginnerGuideList);
        }
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.SESSION_SOCKET_CONNECT, GetChatServerInfo);
        Messenger.RemoveListener(EventID.SESSION_CHAT_SERVER, GetEnterChatServer);
        Messenger.RemoveListener(EventID.SESSION_MSG_BROADCAST, GetHomeChatBroadcastInfo);


        if (PlayerInfo.GetIns().lv < 4)
        {
            Messenger.RemoveListener(EventID.SESSION_GUIDE, GetBeginnerGuideList);
        }
    }

    public void GetChatServerInfo()
    {
        // A socket connect event triggers a chat reconnect on the root object's ClientServer
        // component.
        Utility.GetRoot().GetComponent<ClientServer>().ChatRerConnect();
    }


    public void GetEnterChatServer()
    {

    }

    void GetHomeChatBroadcastInfo()
    {
        homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (homePageWnd != null)
        {
            NGUITools.SetActive(homeCommonWnd.homeCommonChatObj, true);
            homeCommonWnd.showHomePageChatPanel();
            // The banner slides to local y 280 over 3 s after a 0.1 s delay, and then ChatObjHide
            // runs on this object.
            iTween.MoveTo(homeCommonWnd.homeCommonChatObj, iTween.Hash("y", 280, "islocal", true, "time", 3.0f, "delay", 0.1f, "oncomplete", "ChatObjHide", "oncompletetarget", gameObject, "oncompleteparams", homeCommonWnd.homeCommonChatObj));
        }
    }

    void ChatObjHide()
    {
        NGUITools.SetActive(homeCommonWnd.homeCommonChatObj, false);
        // Reset to local y 106 so each broadcast starts the slide from the same place.
        homeCommonWnd.homeCommonChatObj.transform.localPosition = new Vector3(0, 106, 0);
    }

    public void OnHomePageBtnClick()
    {
        // Prefabs are released and garbage is collected on every click, even when the check below
        // returns early.
        PrefabMgr.Instance().ReleaseAll();
        System.GC.Collect();
        
        if (WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE) != null || WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        // The home page is shown 0.5 s after all windows are hidden, while the background music
        // fades in.
        Invoke ("HomePageBtnDelay",0.5f);
        Music.getInit().FadeInBGMusic("Default", 2.5f, 2.5f, true);
    }

    private void HomePageBtnDelay()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_HOMEPAGE);
    }

    public void OnLineUpBtnClick()
    {
        // y keeps -1440 when no lineup window exists, so the switch is skipped only when the
        // lineup panel sits at local y 0 or a transition is in progress.
        float y = -1440;
        BaseWnd wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        if (wnd != null)
        {
            LineUpWnd lineupWnd = (LineUpWnd)wnd;
            GameObject lineupObj = lineupWnd.GetLineupPanel();
            y = lineupObj.transform.localPosition.y;
        }
        if (y == 0 || WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        LineUpWnd wnd2 = (LineUpWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        if (wnd2 != null)
        {
            wnd2.ShowLinUpView();
        }
    }

    public void OnSocietyBtnClick()
    {
		UnityEngine.Debug.Log("OnSocietyBtnClick");
        if (WndMgr.Instance().GetWnd(WndID.WND_ID_SOCIETY) != null || WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_SOCIETY);
    }

    public void OnEncounterBtnClick()
    {
        if (WndMgr.Instance().GetWnd(WndID.WND_ID_Adventure) != null || WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        AdventureWnd wnd = (AdventureWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_Adventure);
    }

    public void OnTrainingBtnClick()
    {
        if (WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING) != null || WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING);
    }

    public void OnMarketBtnClick()
    {
        if (WndMgr.Instance().GetWnd(WndID.WND_ID_MARKET) != null || WndMgr.Instance().GetShowing())
        {
            return;
        }
        WndMgr.Instance().HideAllWnd();
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_MARKET);
    }

    private void BeginnersGuideBroadcast()
    {
        // The level is checked when this runs, 0.5 s after it was scheduled.
        if (PlayerInfo.GetIns().lv < 4)
        {
            BeginnersGuideMessenger.Broadcast<bool>(2, true);
        }
    }


    void GetBeginnerGuideList()
    {
        BeginnerGuideWnd tempWnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);

        if (tempWnd == null)
        {
            GDebug.Log5(" HomeCommon 里获取新手引导窗口为空 ");
            return;
        }
        // Nothing to do once the strong guide is finished.
        if (tempWnd.isStrongGuideFinished)
        {
            return;
        }

        GDebug.Log5(" 获取新手引导链表请求回调函数执行 !!! ");

        // Picks the highest StepID strictly between 300001 and 300026 from the server list,
        // starting from 300001: steps 300003, 300010 and 300030 give 300010, and a list with none
        // in range keeps 300001.
        List<GuideVo> stepIDList = Manager<FunctionMgr>.GetIns().GetserverTableList();

        int tempRecordData = 300001;

        for (int i = 0; i < stepIDList.Count; ++i)
        {
            if (stepIDList[i].StepID > tempRecordData
                 && stepIDList[i].StepID < 300026)
            {
                tempRecordData = stepIDList[i].StepID;
            }
        }

        if (PlayerInfo.GetIns().lv < 4)
        {
            // The chosen step's record column becomes the window's current step, and the guide
            // broadcast follows 0.5 s later.
            tempWnd.StepID = int.Parse(tempWnd.GetData(tempRecordData, "record"));

            Invoke("BeginnersGuideBroadcast", 0.5f);
        }
    }
}
