/*
 * Runs the login screen flow. Show restores the account and password from global data or
 * PlayerPrefs, starts the platform login step, registers seven Messenger listeners, and requests
 * the area list if none is cached; Close removes the same seven. Server events then drive each
 * step: GetGameServer after gate login, GetFollwer when user info loads, GetfollImation for
 * follower info, and GetPlayerImation on join success. Depending on first login and follower
 * state, the flow ends in name creation, follower choice, or the line-up followed by the home
 * screen. Timed steps use Invoke by method name.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


public class FirstLoginEvent : BaseEvent
{
    FirstLoginWnd wnd;
    // 之前选择的服务器的Id
    int chooseServerID;
    string chooseSeverName;
    GameObject waitAniParticle;
    /// <summary>
    /// Read by waitLineup to decide whether to remove the opening guide objects.
    /// GetBeginnerGuideList sets it false for players below the guide level limit.
    /// </summary>
    bool isBeginnerGuideFinished = false;
    /// <summary>
    /// Set by OnLoginGameClick so that the next GetGameServer callback connects to the game instead
    /// of only showing the server choice.
    /// </summary>
    bool isClickBtnLogIn = false;


    public override void Show()
    {
        base.Show();
        GlobalData.isLogin = false;
        // If the TCP client is not connected, ClientServer's GoonStart is called before anything
        // else.
        if (!JFSocket.GetInstance().GetTcpclientConnected())
        {
            Utility.GetRoot().GetComponent<ClientServer>().GoonStart();
        }
        wnd = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);

        string account;
        // An empty global account falls back to the saved one and is written back to GlobalData.
        // The password follows the same fallback and is stored below.
        if (GlobalData.strAccount == string.Empty)
        {
            account = PlayerPrefs.GetString(LocalData.Instance().Account, string.Empty);
            GlobalData.strAccount = account;
        }
        else
        {
            account = GlobalData.strAccount;
        }

        string pwd;
        if (GlobalData.password == string.Empty)
        {
            pwd = PlayerPrefs.GetString(LocalData.Instance().Password, string.Empty);
        }
        else
        {
            pwd = GlobalData.password;
        }


        GlobalData.password = pwd;


        wnd.inputAccount.text = account;

        // Three cases: open user login when flagged; after a platform logout, only clear that
        // flag; otherwise switch account.
        if (OutMgr.isOpenFirstLogin)
        {
            OutMgr.OpenUserLoad();
        }
        else if (OutMgr.isPlatLogOut)//账号登出回到登陆界面
        {
            OutMgr.isPlatLogOut = false;
        }
        else
        {
            OutMgr.SwitchAccount();
        }
        Messenger.AddListener<bool>(EventID.EnterSelectPlayerWnd, GetGameServer);
        Messenger.AddListener(EventID.LoadUserInfo, GetFollwer);
        Messenger.AddListener(EventID.GetGMImation, GetfollImation);
        Messenger.AddListener(EventID.OnJoinGameSucceedEvent, GetPlayerImation);
        Messenger.AddListener(EventID.SESSION_GUIDE, GetBeginnerGuideList);
        Messenger.AddListener(EventID.AddListDisap, Destory1Wait);
        Messenger.AddListener(EventID.SelectRegion, GetAreaListInfo);
        // The area list is requested only when the cached region list is empty. The reply arrives
        // through the SelectRegion listener.
        if (Manager<RegionMgr>.GetIns().GetRegionlist().Count == 0)
        {
            SessionMgr.Instance().SendGetAreaListRQ();
        }
        
        Invoke("FadeIn", 0.5f);
    }

    void FadeIn()
    {
        Utility.GetRoot().SendMessage("fadeIn");
    }

    void OnChangeAccountClick()
    {
        OutMgr.SwitchAccount();
    }

    void OnUpdateSelectedArea()
    {
        wnd.SetFirstLoginActive(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_CHOOSESERVER);
    }

    public override void Close()
    {
        Messenger.RemoveListener<bool>(EventID.EnterSelectPlayerWnd, GetGameServer);
        Messenger.RemoveListener(EventID.LoadUserInfo, GetFollwer);
        Messenger.RemoveListener(EventID.GetGMImation, GetfollImation);
        Messenger.RemoveListener(EventID.OnJoinGameSucceedEvent, GetPlayerImation);
        Messenger.RemoveListener(EventID.SESSION_GUIDE, GetBeginnerGuideList);
        Messenger.RemoveListener(EventID.AddListDisap, Destory1Wait);
        Messenger.RemoveListener(EventID.SelectRegion, GetAreaListInfo);
        base.Close();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // Enter or keypad Enter acts as the login button, but only while that button is
            // active, and closes the download window first.
            if (wnd.loginGameButton.activeSelf)
            {
                WndMgr.Instance().CloseWnd(WndID.WND_ID_LOAD_DOWNLOAD);
                OnLoginGameClick();
            }
        }
    }

    void GetBeginnerGuideList()
    {
        if (PlayerInfo.GetIns().lv < BeginnerGuideWnd.LevelRestrict)
        {
            isBeginnerGuideFinished = false;
        }
    }

    public void GetAreaListInfo()
    {
        int chooseServerId = PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId);
        if (!Manager<RegionMgr>.GetIns().IsContainArea(chooseServerId))
        {
            PlayerPrefs.SetInt(LocalData.Instance().ChooseSeverId, 0);
        }
        firstLoginshowAreaListInfo();
    }

    public void GetfollImation()
    {
        // isFirstLogin 0 marks a new player, who goes to name creation after a 0.75 s fade-out. A
        // player with no followers goes to follower choice instead. Everyone else has player info
        // requested.
        if (PlayerInfo.GetIns().isFirstLogin == 0)
        {
            Invoke("showCreateUserName", 0.75f);
            Utility.GetRoot().SendMessage("fadeOut");
            DesOpeningComic();
        }
        else if (Manager<FollowerMgr>.GetIns().GetList(false) == null || Manager<FollowerMgr>.GetIns().GetList(false).Count == 0)
        {
            Invoke("showChooseFollower", 0.75f);
            Utility.GetRoot().SendMessage("fadeOut");
        }
        else
        {
            SessionMgr.Instance().SendGetPlayerInfoRQ();
        }
    }

    private void DesOpeningComic()
    {
        // The check uses >, so a player exactly at LevelRestrict still has the opening objects
        // removed.
        if (PlayerInfo.GetIns().lv > BeginnerGuideWnd.LevelRestrict)
            return;
        BeginnerGuideWnd beginnGuide = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (beginnGuide != null)
        {
            int childCount = beginnGuide.GetWndGameObject().transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform tempChild = beginnGuide.GetWndGameObject().transform.GetChild(i);
                // Unity's Destroy takes effect at the end of the frame, so childCount and the
                // child indices stay valid during this loop. If the guide window does not exist
                // yet, it is shown 0.1 s later instead.
                if (tempChild != null && tempChild.name.StartsWith("Opening", StringComparison.Ordinal))
                {
                    UnityEngine.Object.Destroy(tempChild.gameObject);
                }

            }
            if (beginnGuide.loadFX != null)
            {
                UnityEngine.Object.Destroy(beginnGuide.loadFX);
            }
        }
        else
        {
            Invoke("ShowBeginnerGuide", 0.1f);
        }
    }

    void showCreateUserName()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_CreateUserName);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FIRSTLOGIN);
    }
    void showChooseFollower()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ChooseFollwer);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FIRSTLOGIN);
    }

    public void GetPlayerImation()
    {
        // During a relogin the line-up and home steps are skipped.
        if (Utility.reLogin)
        {
            return;
        }

        Utility.firstShowLineUp = true;

        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LINEUP);
        // The line-up opens first. waitLineup runs 2 s later and opens home 0.75 s after that, so
        // home appears about 2.75 s after join success.
        Invoke("waitLineup", 2f);
    }

    void waitLineup()
    {
        Invoke("showHome", 0.75f);
        Utility.GetRoot().SendMessage("fadeOut");

        if (!isBeginnerGuideFinished)//没有完成新手引导
        {
            DesOpeningComic();
        }
        else
        {
            GDebug.Log5(" 新手引导已经完成，不加载新手引导的资源，不生成引导的预制件 !!! ");
        }

    }

    void showHome()
    {
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FIRSTLOGIN);
        WndMgr.Instance().SetShowing(false);
        // A day with a card flip left (luckcount) shows it first; its close leads to the home page.
        WndMgr.Instance().ShowWnd(PlayerInfo.GetIns().luckcount != 0 ? WndID.WND_ID_LoginReward : WndID.WND_ID_HOMEPAGE);
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_HOMECOMMON);

        // These loading-stage assets are released with true, and then Resources.UnloadUnusedAssets
        // frees whatever is no longer referenced.
        PrefabMgr.Instance().DelAsset("DownLoad", true);
        PrefabMgr.Instance().DelAsset("LoadDown", true);
        PrefabMgr.Instance().DelAsset("ExcelData", true);
        PrefabMgr.Instance().DelAsset("UIData", true);
        PrefabMgr.Instance().DelAsset("IconBaseData", true);
        PrefabMgr.Instance().DelAsset("LoadConfig", true);
        Resources.UnloadUnusedAssets();
    }

    public void GetFollwer()
    {
        // The login time is reset here and set to the current time in GetGameServer.
        GlobalData.loginGameTime = System.DateTime.MinValue;
        SessionMgr.Instance().SendGetNewerGuide();

        // A new user gets local data reset, the beginner guide and a cartoon battle request. A
        // returning user gets a formation follower request. Both paths then send the same guide
        // update.
        if (PlayerInfo.GetIns().isFirstLogin == 0)
        {
            LocalData.Instance().ResetData_NewUser();
            ShowBeginnerGuide();
            SessionMgr.Instance().SendCartoonBattle();
        }
        else
        {
            SendGetFollowerInfoRQ();
        }
        SessionMgr.Instance().SendGuideUpdate(310001, 1, -1, "\"\"");
    }

    public void SendGetFollowerInfoRQ()
    {
        SessionMgr.Instance().SendObtainFormationFollowerInfo();
    }

    public void GetGameServer(bool isLogin)
    {
        GlobalData.loginGameTime = System.DateTime.Now;

        // A login already flagged by the server, unless ignored, hides the wait animation and
        // shows a tip. It then sets the ignore flag, so the next such callback takes one of the
        // other branches.
        if (isLogin && !GlobalData.isIgnoreLogined)
        {
            Debug.Log("账号被人登陆且为重新修改过密码");
            if (waitAniParticle != null) waitAniParticle.SetActive(false);
            GameTools.GetMain().GetComponent<Main>().ShowTips(201360);
            GlobalData.isIgnoreLogined = true;
        }
        else if (isClickBtnLogIn)
        {
            wnd.inputAccount.text = GlobalData.strAccount;
            isClickBtnLogIn = false;
            Invoke("DelayConnectGame", 0.2f);
            Invoke("WaitAni", 0.5f);
        }
        else
        {
            // Without a button click, only the login panel and the server choice are shown.
            wnd.inputAccount.text = GlobalData.strAccount;
            wnd.SetFirstLoginActive(true);
            firstLoginshowAreaListInfo();
        }

    }

    private void firstLoginshowAreaListInfo()
    {
        //查找缓存中选择的服务器Id 如果为0 则从大区列表中选择第一个
        if (PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId) == 0
            || !Manager<RegionMgr>.GetIns().IsContainArea(PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId)))
        {
            //缓存中的服务器Id不存在于服务器列表中
            List<RegionVo> regionVo = Manager<RegionMgr>.GetIns().GetRegionlist();
            // An empty region list leaves the panel and the saved server id unchanged.
            if (regionVo == null || regionVo.Count == 0)
            {
                return;
            }
            wnd.lastLoginSelectedFuName.text = regionVo[0].RegionName;
            wnd.lastLoginSelectedFuID.text = regionVo[0].AreaNum;
            GameTools.SetImage(wnd.lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_77", 1f);
            // The status picks the area sprite; a status outside 0 to 3 keeps the deng_lu_77
            // sprite set just above.
            if (regionVo[0].RegionStatus == 0)
            {
                GameTools.SetImage(wnd.lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_93", 1f);
            }
            else if (regionVo[0].RegionStatus == 1) // 推荐
            {
                GameTools.SetImage(wnd.lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_77", 1f);
            }
            else if (regionVo[0].RegionStatus == 2) // 流畅
            {
                GameTools.SetImage(wnd.lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_81", 1f);
            }
            else if (regionVo[0].RegionStatus == 3) // 火爆
            {
                GameTools.SetImage(wnd.lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_89", 1f);
            }
            // The first region becomes both the player's area and the saved choice, so the next
            // call takes the cached branch.
            PlayerInfo.GetIns().area = regionVo[0].RegionID;
            PlayerPrefs.SetInt(LocalData.Instance().ChooseSeverId, regionVo[0].RegionID);
        }
        else
        {
            //缓存的服务器中存在于服务器列表中
            PlayerInfo.GetIns().area = PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId);
            wnd.FirstEnterShow();
        }
    }

    void DelayConnectGame()
    {
        wnd.SetLoginActive();
        Utility.GetRoot().GetComponent<ClientServer>().ConnectGame();
    }

    // 登陆一键登陆的账号  
    public void OnLoginGameClick()
    {
        // With no platform UID, user login is reopened instead of logging in.
        if (PlatSDKInfo.UID.Equals(string.Empty) || PlatSDKInfo.UID.Length < 1)
        {
            OutMgr.OpenUserLoad();
            return;
        }
        OutMgr.SendLoginByOtherPlat();
        // The flag is read by the GetGameServer callback that follows the login request.
        isClickBtnLogIn = true;
        Utility.stepStatus = Utility.Status.GateLogining;
    }

    private void LoginGameClick()
    {
        // With the extended connection up, this shows the wait animation, records the chosen
        // server id and sends enter game; otherwise it starts a reconnect.
        if (JFSocket.GetInstance().GetTcpclientExConnected())
        {
            WaitAni();
            chooseServerID = PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId);
            OutMgr.SendEnterGameByOtherPlat();
        }
        else
        {
            //重新开启线程
            Utility.GetRoot().GetComponent<ClientServer>().GameRerConnect();
        }
    }

    private void WaitAni()
    {
        // The wait animation is instantiated once under the particle panel from the prefab 1.wait;
        // later calls only reactivate it.
        if (waitAniParticle == null)
        {
            GameObject wndObj = GameTools.GetGameObject("FirstLogin_Particle_Panel", this.gameObject);
            GameObject waitAni = PrefabMgr.Instance().GetPrefab("1.wait");
            waitAniParticle = NGUITools.AddChild(wndObj, waitAni);
            waitAni = null;
        }
        else
        {
            waitAniParticle.SetActive(true);
        }
    }

    void Destory1Wait()
    {
        // Handler for the AddListDisap event.
        NGUITools.Destroy(waitAniParticle);
    }

    private void ShowBeginnerGuide()
    {
        Utility.GetRoot().SendMessage("fadeOut");

        //不保留碎片同时播放引导开场动画 需要延迟0.5s 否则开场动画会直接被fairyPatch消耗掉
        Invoke("delayShowBeginnerGuide", 0.5f);
    }

    void delayShowBeginnerGuide()
    {
        // The guide window is opened through the async load event rather than WndMgr directly.
        GameTools.GetAsyncLoadEvent().ShowWnd(WndID.WND_ID_BeginnerGuide);
    }
}
