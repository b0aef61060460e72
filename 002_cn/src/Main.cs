/*
 * Root component of the client. On Start it opens ShareSDK, initializes the platform SDK,
 * registers Messenger listeners and connects to the gate server; while Utility.reLogin is set,
 * those listeners carry a reconnect through LoginRet, ConnectGame and EnterGameRet to End. Two
 * loader chains pass control from callback to callback by method name to load config, asset
 * bundles and UI data. The class also hosts shared UI helpers: tips, error dialogs, flying
 * property and reward labels, the Android back-key quit dialog, the return to login, and ShareSDK
 * sharing. Invoke, iTween and the loader all name their callbacks by string, so renaming one
 * breaks its caller without a compile error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using cn.sharesdk.unity3d;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Taken from the main object in Start; ReadConfigBasicData and ReadConfigUpdate dereference
    /// it, so they must not run before Start.
    /// </summary>
    private Loader loader;

    /// <summary>
    /// Set in Start only for an exact 768x976 screen; ShowPadBorder does nothing otherwise.
    /// </summary>
    public bool isPad = false;

    private GameObject borderForPad;

    /// <summary>
    /// Logo instance shown while CallShare takes its screenshot; removed 0.5 s later by
    /// AutoDestroy, or by DestroyShareLogo.
    /// </summary>
    GameObject shareLogo;
    public static bool isBattleGo;

    public static bool isAddShare = true;

    public static int platformChannel;
    public static int purchaseChannel;
    public static PlatformType[] shareTypes;
    /// <summary>
    /// isInitPlat decides whether Start calls OutMgr.InitSDK after OutMgr.GetPlat; isEixtPlat
    /// decides whether quitting calls OutMgr.ExitSDK; isShowSDKEixtDialog makes the Android back
    /// key open the SDK exit dialog instead of the in-game one.
    /// </summary>
    public static bool isInitPlat = false;
    public static bool isEixtPlat = false;
    public static bool isShowSDKEixtDialog = false;
    public static bool isAntiAddictionQuery = false;
    public static bool isExistPlatUserCenter = false;
    public static string CenterName;

    void Awake()
    {
        // -1 is SleepTimeout.NeverSleep, so the screen never dims; the frame rate is capped at 30
        // and timeScale is reset to normal speed.
        Screen.sleepTimeout=-1;  
        Application.targetFrameRate = 30;
        Time.timeScale=1;    
    }

    private void Start()
    {
        GameTools.GetMain().AddComponent(typeof(Music));
        // ShareSDK sends its native callbacks to the GameObject with this name, so the object
        // holding this component must be called Main.
        ShareSDK.setCallbackObjectName("Main");

        ShareSDK.open("YOUR_SHARESDK_APP_KEY");
        OutMgr.GetPlat();
        if (isInitPlat)
        {
            OutMgr.InitSDK();
        }

        // On Windows the window is forced to a 450x800 portrait size, not full screen.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Screen.SetResolution(450, 800, false);
        }

        if (Screen.width == 768 && Screen.height == 976)
            isPad = true;
        ClearNotify();

        // Listeners are registered before ConnectGate so the first login reply and error events are
        // not lost.
        Messenger.AddListener<int>((int)EventID.shownMessage, OnError);
        Messenger.AddListener((int)EventID.ID_OFFLINE, OnEnForceOffLineDelegate);
        Messenger.AddListener<Boolean>((int)EventID.EnterSelectPlayerWnd, LoginRet);
        Messenger.AddListener((int)EventID.LoadUserInfo, EnterGameRet);
        Messenger.AddListener((int)EventID.SESSION_CHAT_SERVER, ConnectChatServerRet);
        Messenger.AddListener((int)EventID.SESSION_ENTERBOSSGAME, EnterBossGameRet);
        Messenger.AddListener((int)EventID.CheckingReSourceUpdate, DownLoadUpdate);
        // OnApplicationQuit removes this same set of listeners, including the ClientServer and
        // BattleStart ones; a listener added here needs a matching removal there.
        Utility.GetRoot().GetComponent<ClientServer>().AddStartListener();
        Utility.GetRoot().GetComponent<BattleStart>().AddBattleStartListener();

        loader = GameTools.GetMain().GetComponent<Loader>();
        // The answer comes back through IdfaCallback, which stores it in Utility.idfa.
        RequestIdfa();

        Utility.GetRoot().GetComponent<ClientServer>().ConnectGate();
    }

    private void OnApplicationQuit()
    {
        Messenger.RemoveListener<int>((int)EventID.shownMessage, OnError);
        Messenger.RemoveListener((int)EventID.ID_OFFLINE, OnEnForceOffLineDelegate);
        Messenger.RemoveListener<Boolean>((int)EventID.EnterSelectPlayerWnd, LoginRet);
        Messenger.RemoveListener((int)EventID.LoadUserInfo, EnterGameRet);
        Messenger.RemoveListener((int)EventID.SESSION_CHAT_SERVER, ConnectChatServerRet);
        Messenger.RemoveListener((int)EventID.SESSION_ENTERBOSSGAME, EnterBossGameRet);
        Messenger.RemoveListener((int)EventID.CheckingReSourceUpdate, DownLoadUpdate);
        Utility.GetRoot().GetComponent<ClientServer>().CloseListener();
        Utility.GetRoot().GetComponent<BattleStart>().BattleCloseListener();

        // Full boss blood (1) and closed boxes (0) are written on quit, so the next launch reads
        // these values.
        PlayerPrefs.SetFloat("bossBloodPercent", 1f);

        //boss清空
        PlayerPrefs.SetInt("YinBoxOpen", 0);
        PlayerPrefs.SetInt("MunBoxOpen", 0);
        Session session = base.gameObject.GetComponent<Session>();
        UnityEngine.Object.Destroy(session);
    }

    void OnApplicationPause(bool pause)
    {
        // Runs only on resume. A reconnect starts unless the reconnection window already exists,
        // so no second reconnect begins while that window is up.
        if (!pause)
        {
            ClearNotify();
            ReconnectionWnd reWnd = (ReconnectionWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_Reconnection);
            if (reWnd == null)
            {
                Utility.GetRoot().GetComponent<ClientServer>().GameRerConnect();
            }
        }
    }


    public void ShowPadBorder()
    {
        if (isPad)
        {
            if (borderForPad == null)
            {
                // Created once and kept; later calls find it set and do nothing.
                borderForPad = GameObject.Instantiate(PrefabMgr.Instance().GetPrefab("BorderForPad")) as GameObject;
            }
        }
    }

    public void ReLogin()
    {
        GDebug.Log2("ReLogin");

        Utility.GetRoot().GetComponent<ClientServer>().InvokeUntilGateConnected();
    }

    /// <summary>
    /// Reply to the gate login. The login time is recorded on every reply, but the rest runs only
    /// during a reconnect. If the step status had reached ConnectGameFinished, the game server is
    /// reconnected as well; otherwise End finishes the reconnect at once.
    /// </summary>
    private void LoginRet(Boolean isLogin)
    {
        GlobalData.loginGameTime = DateTime.Now;

        if (Utility.reLogin == false)
        {
            return;
        }

        GDebug.Log2("Re LoginRet:" + Utility.stepStatus);

        if (Utility.stepStatus >= Utility.Status.ConnectGameFinished)
        {
            Utility.GetRoot().GetComponent<ClientServer>().ConnectGame();
        }
        else
        {
            End();
        }
    }

    /// <summary>
    /// During a reconnect, loading user info is taken as the game server being back: the chat
    /// connection is restarted and End finishes the reconnect.
    /// </summary>
    private void EnterGameRet()
    {
        if (Utility.reLogin == false)
        {
            return;
        }
        GDebug.Log2("Re EnterGame");

        Utility.GetRoot().GetComponent<ClientServer>().ChatRerConnect();

        End();
    }

    /// <summary>
    /// Only logs; finishing the reconnect is left to EnterGameRet and EnterBossGameRet.
    /// </summary>
    private void ConnectChatServerRet()
    {
        if (Utility.reLogin == false)
        {
            return;
        }
        GDebug.Log2("Re ConnectChat");
    }

    private void EnterBossGameRet()
    {
        if (Utility.reLogin == false)
        {
            return;
        }
        End();
    }

    /// <summary>
    /// Finishes a reconnect. It re-enables page moves, closes the reconnection window and clears
    /// any battle. If the home page exists, it requests player info and returns there. When the
    /// beginner guide window is open, the player is below level 4 and the strong guide is
    /// unfinished, the guide is hidden and restarted later through BeginnersGuideBroadcast.
    /// </summary>
    private void End()
    {
        GDebug.Log2("Relogin End!");
        Utility.enablePageMove = true;

        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_Reconnection);
        GameObject objBattleContent = GameObject.Find("BattleContent");
        if (objBattleContent != null)
        {
            objBattleContent.GetComponent<InitBattle>().ClearBattleObjects();
        }

        GameObject objHome = GameObject.Find("HomeCommon(Clone)");
        if (objHome != null)
        {
            SessionMgr.Instance().SendGetPlayerInfoRQ();
            objHome.GetComponent<HomeCommonEvent>().OnHomePageBtnClick();
            BattleMgr.GetIns().CanSkip = false;

            BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
            if (wnd == null)
            {
                // Without a guide window there is nothing more to restore.
                return;
            }

            wnd.isFromReconnect = true;
            wnd.StepID = wnd.GetReconnectStepID();
            if (PlayerInfo.GetIns().lv < 4 && !wnd.isStrongGuideFinished)
            {
                if (wnd.btnFrameFX != null)
                {
                    Destroy(wnd.btnFrameFX);
                }
                wnd.SetBeginnerGuideVisible(false, 0.5f);
                // A zero-amount, zero-time shake serves only as a timer: 1.5 s later iTween calls
                // BeginnersGuideBroadcast on this object by name. The same trick schedules the
                // fade and destroy steps of the flying labels below.
                iTween.ShakePosition(base.gameObject, iTween.Hash("z", 0, "time", 0, "delay", 1.5, "oncomplete", "BeginnersGuideBroadcast", "oncompletetarget", base.gameObject));
            }
        }
    }

    private void BeginnersGuideBroadcast()
    {
        BeginnersGuideMessenger.Broadcast<bool>(BeginnersGuideMessenger.BEGINNERS_STATECHANGE, false);
    }

    /// <summary>
    /// Start of the first load chain: basic config, then LoadConfig_Callback, then three asset
    /// bundles in LoadDownLoadRes, then the HTTP connection.
    /// </summary>
    public void ReadConfigBasicData()
    {
        StartCoroutine(loader.LoadConfigBasicData(gameObject, "LoadConfig_Callback"));
    }

    public void LoadConfig_Callback()
    {
        GDebug.Log5("LoadConfig_Callback读取主配置之后加载必要资源!!!!");
        StartCoroutine(LoadDownLoadRes());
    }

    /// <summary>
    /// Start of the second chain: update config, LoadUpdateConfig_Callback, UI base data, icon
    /// data, and then the load-download window.
    /// </summary>
    public void ReadConfigUpdate()
    {
        StartCoroutine(loader.LoadConfigUpdateData(gameObject, "LoadUpdateConfig_Callback"));
    }

    /// <summary>
    /// Handler for CheckingReSourceUpdate. With an update pending, the download window opens after
    /// 1.5 s and the UI data chain is not started here; otherwise the chain starts at once. In both
    /// cases LogoScene is removed 1.7 s later, which is 0.2 s after the download window would
    /// appear.
    /// </summary>
    public void DownLoadUpdate()
    {
        if (Manager<UpdateVo>.GetIns ().isupdate)
        {
            Invoke ("delayShowDownLoad", 1.5f);
        }
        else
        {
            LoadUpdateConfig_Callback ();
        }
        //这里计时开始
        StartLogoSceneDestroy(1.7f);
    }

    public void LoadUpdateConfig_Callback()
    {
        StartCoroutine(loader.LoadUIBaseData(gameObject, "LoadUIBaseData_CallBack"));
    }

    public void LoadUIBaseData_CallBack()
    {
        StartCoroutine(loader.LoadIconBaseData(gameObject, "LoadIconBaseData_CallBack"));
    }

    public void LoadIconBaseData_CallBack()
    {
        // Invoke with zero delay runs the method on a later frame instead of opening the window
        // inside the loader callback.
        Invoke ("delayShowLoadDown", 0f);
    }

    private void delayShowLoadDown()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LOAD_DOWNLOAD);
    }

    public void StartLogoSceneDestroy(float t_time)
    {
        Invoke("logoSceneDestroy", t_time);
    }

    private void logoSceneDestroy()
    {
        // Found by name; when the object is already gone, a further call does nothing.
        GameObject obj = GameObject.Find("LogoScene");
        if (obj != null)
        {
            NGUITools.Destroy(obj);
        }

    }

    /// <summary>
    /// Each bundle is awaited before the next starts, so the font, DownLoad and LoadDown bundles
    /// are all in PrefabMgr before the HTTP connection begins.
    /// </summary>
    private IEnumerator LoadDownLoadRes()
    {

        yield return StartCoroutine(LoadAsset("FontMiNiJianLingXin"));
        yield return StartCoroutine(LoadAsset("DownLoad"));
        yield return StartCoroutine(LoadAsset("LoadDown"));
        GDebug.Log5("LoadDownLoadRes加载游戏!!!");
        HJ_HTTP.Instance.StartHTTPConnect(Main.platformChannel);
    }

    private void delayShowDownLoad()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_DOWNLOAD);
    }

    IEnumerator LoadAsset(string resName)
    {
        // The path is whatever LoadConfigData gives for resName plus .assetbundle, and the loaded
        // bundle is stored in PrefabMgr under that same resName.
        string filepath = LoadConfigData.GetInst().GetPath(resName) + ".assetbundle";
        WWW loader = new WWW(filepath);
        yield return loader;
        PrefabMgr.Instance().AddAsset(resName, loader.assetBundle);
    }

    /// <summary>
    /// The server forced this client offline: the app is marked as about to quit, the quit camera
    /// is turned on and the force-offline dialog is shown.
    /// </summary>
    private void OnEnForceOffLineDelegate()
    {
        Utility.soonQuit = true;
        SetQuitCameraActive(true);
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ForceOffLineDialog);
    }

    /// <summary>
    /// Every ShowTips overload follows one pattern: clear the window manager's showing flag, open
    /// the tips window, and run its coroutine on this component. When the window cannot be shown,
    /// the tip is dropped.
    /// </summary>
    public void ShowTips(int tipId)
    {
        WndMgr.Instance().SetShowing(false);
        TipsWnd wnd = (TipsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TIPS);
        if (wnd == null)
        {
            return;
        }
        StartCoroutine(wnd.ShowTips(tipId));
    }

    public void ShowTips(int tipId, string param1)
    {
        WndMgr.Instance().SetShowing(false);
        TipsWnd wnd = (TipsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TIPS);
        if (wnd == null)
        {
            return;
        }
        StartCoroutine(wnd.ShowTips(tipId, param1));
    }

    public void ShowTips(int tipId, string param1, string param2)
    {
        WndMgr.Instance().SetShowing(false);
        TipsWnd wnd = (TipsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TIPS);
        if (wnd == null)
        {
            return;
        }
        StartCoroutine(wnd.ShowTips(tipId, param1, param2));
    }

    public void ShowTips(int tipId, string param1, string param2, string param3)
    {
        WndMgr.Instance().SetShowing(false);
        TipsWnd wnd = (TipsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TIPS);
        if (wnd == null)
        {
            return;
        }
        StartCoroutine(wnd.ShowTips(tipId, param1, param2, param3));
    }

    public void ShowTips(string txt)
    {
        WndMgr.Instance().SetShowing(false);
        TipsWnd wnd = (TipsWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_TIPS);
        if (wnd == null)
        {
            return;
        }
        StartCoroutine(wnd.ShowTips(txt));

    }

    /// <summary>
    /// Most errors become plain tips. Inventory and sale-props errors open a dialog with a sale or
    /// skill button instead of OK. A create-id error reopens the platform login. Dirty word and
    /// dust errors are never shown here.
    /// </summary>
    private void OnError(int error)
    {
        if (error != DisplayId.DIRTY_WORD_ERROR && error != DisplayId.AUTO_ASSIGN_DICTIONARY_FULL_NOT_ENOUGH_DUST && error != DisplayId.NOT_ENOUGH_INVENTORY && error != DisplayId.CANNOT_BUY_SALE_PROPS && error != DisplayId.AUTO_ASSIGN_DICTIONARY_FULL_NOT_ENOUGH && error != DisplayId.CREATE_ID_ERROR)
        {
            ShowTips(error);
        }
        else if (error == DisplayId.NOT_ENOUGH_INVENTORY)
        {
            DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (wnd == null)
            {
                return;
            }
            // The title label is hidden, retitled and shown again, and the sale button takes the
            // OK button's place.
            NGUITools.SetActive(wnd.lblTitle.gameObject, false);
            NGUITools.SetActive(wnd.saleBtn.gameObject, true);
            NGUITools.SetActive(wnd.okBtn.gameObject, false);
            wnd.SetTitle("提醒");
            wnd.lblTitle.gameObject.SetActive(true);
            wnd.SetTxt(BaseData.GetInst().GetTips(DisplayId.NOT_ENOUGH_INVENTORY));

        }
        else if (error == DisplayId.CANNOT_BUY_SALE_PROPS)
        {
            DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (wnd == null)
            {
                return;
            }
            NGUITools.SetActive(wnd.lblTitle.gameObject, false);
            // Same layout as the inventory dialog, with the skill button in place of OK.
            NGUITools.SetActive(wnd.skillBtn.gameObject, true);
            NGUITools.SetActive(wnd.okBtn.gameObject, false);
            wnd.SetTitle("提醒");
            wnd.lblTitle.gameObject.SetActive(true);
            wnd.SetTxt(BaseData.GetInst().GetTips(DisplayId.CANNOT_BUY_SALE_PROPS));

        }
        else if (error == DisplayId.AUTO_ASSIGN_DICTIONARY_FULL_NOT_ENOUGH)
        {
            // Shown through GameTools.ShowTips, not through this class's ShowTips overloads.
            GameTools.ShowTips(DisplayId.AUTO_ASSIGN_DICTIONARY_FULL_NOT_ENOUGH);
        }
        else if (error == DisplayId.CREATE_ID_ERROR)
        {
            OutMgr.OpenUserLoad();
        }
    }

    public void RequestIdfa()
    {
        OutMgr.RequestIdfa();
    }

    /// <summary>
    /// Receives the result of RequestIdfa; nothing in this class calls it directly.
    /// </summary>
    private void IdfaCallback(string idfa)
    {
        Utility.idfa = idfa;
    }

    /// <summary>
    /// Empties PrefabMgr's cache, then asks Unity to unload assets that are no longer referenced;
    /// the string argument is ignored.
    /// </summary>
    private void ReceiveMemoryWarning(string lv)
    {
        PrefabMgr.Instance().ReleaseAll();
        Resources.UnloadUnusedAssets();
    }
    void ClearNotify()
    {
    }

    private IEnumerator WaitClearNotify()
    {
        yield return new WaitForSeconds(0);
    }
    void CancelClearNotifications()
    {

    }

    public void RegisterLocalNotify()
    {

    }

    /// <summary>
    /// Shows a floating label for a property change under parent. Example: propty HP with delta 5
    /// gives the colour string for quality 2, then HP  + 5; delta -5 gives the red colour string,
    /// then HP   - 5. A delta of 0 takes the red branch and reads - 0.
    /// </summary>
    public void PlayEffect_ProptyFly(string propty, int delta, GameObject parent, Vector3 initPosition, float flyDis, float delay = 0, string layerName = null)
    {

        StartCoroutine(IEnuPlayEffect_ProptyFly(propty, delta, parent, initPosition, flyDis, delay, layerName));


    }
    private IEnumerator IEnuPlayEffect_ProptyFly(string propty, int delta, GameObject parent, Vector3 initPosition, float flyDis, float delay = 0, string layerName = null)
    {
        string wzStr = string.Empty;
        if (delta > 0)
        {
           wzStr += GameTools.GetColorByQuality(2);
            wzStr += propty == null ? string.Empty : propty;
            wzStr += "  ";
            wzStr += "+ ";
            wzStr += delta.ToString();

        }
        else
        {
            wzStr += GameTools.EncodeColor(Color.red);
            wzStr += propty == null ? string.Empty : propty;
            wzStr += "   ";
            wzStr += "- ";
            wzStr += (0 - delta).ToString();
        }
        // Waits a frame before building the label.
        yield return new WaitForSeconds(0);
        GameObject rewardItem = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("ProptyFlyItem"));
        if (layerName != null)
        {
            NGUITools.SetLayer(rewardItem, LayerMask.NameToLayer(layerName));
        }
        rewardItem.transform.localPosition = initPosition;
        UILabel rewardDes = GameTools.GetComponent<UILabel>("ProptyFlyItem_Lbl_Des", rewardItem);
        // The label starts fully transparent; OnFadeInFly makes it opaque when the move begins
        // after delay.
        rewardDes.color = new Color(rewardDes.color.r, rewardDes.color.g, rewardDes.color.b, 0);
        rewardDes.text = wzStr;

        // Timeline with delay d: the label rises by flyDis over 1.5 s from d. At d + 1.2 s (4/5 of
        // 1.5), FadeProptyFly fades it out over 0.3 s (1/5 of 1.5). At d + 1.5 s, both MoveTo's
        // oncomplete and the fade timer call DestroyProptyFly.
        float tweenTime = 1.5f;
        object[] param = new object[]{
		rewardItem,
		tweenTime*1.0f/5f
	};
        iTween.MoveTo(rewardItem, iTween.Hash("y", initPosition.y + flyDis, "islocal", true, "time", tweenTime, "delay", delay, "easetype", iTween.EaseType.linear, "onstart", "OnFadeInFly", "onstarttarget", gameObject, "onstartparams", rewardDes, "oncomplete", "DestroyProptyFly", "oncompletetarget", gameObject, "oncompleteparams", rewardItem));
        iTween.PunchScale(rewardItem, iTween.Hash("z", 0, "time", 0, "delay", tweenTime * 4f / 5f + delay, "onstart", "FadeProptyFly", "onstarttarget", gameObject, "onstartparams", param));

    }

    void OnFadeInFly(UILabel rewardDes)
    {
        rewardDes.color = new Color(rewardDes.color.r, rewardDes.color.g, rewardDes.color.b, 1);
    }

    /// <summary>
    /// param holds the item and then the fade time, in the order the caller packed them.
    /// </summary>
    void FadeProptyFly(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        float fadeTime = (float)param[1];
        TweenAlpha.Begin(obj, fadeTime, 0f);
        iTween.ShakePosition(obj, iTween.Hash("z", 0, "time", 0, "delay", fadeTime, "oncomplete", "DestroyProptyFly", "oncompletetarget", gameObject, "oncompleteparams", obj));
    }

    /// <summary>
    /// Can be reached twice for one item, from the move's completion and from the fade timer, so it
    /// checks for null first.
    /// </summary>
    void DestroyProptyFly(GameObject obj)
    {
        if (obj != null)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Shows a floating reward label with an icon and a quality frame. It uses the same timeline as
    /// the property label, but its text is visible from the start, with no fade-in.
    /// </summary>
    public void ShowRewardItem(GameObject parent, int propID, int rewardNum, Vector3 initPosition, float flyDis, float delay = 0, string layerName = null)
    {
        string rewardContent = string.Empty;
        GameObject rewardItem = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("InfoRewardItem"));
        if (layerName != null)
        {
            // Only the root's layer is set and children keep their own, unlike the recursive
            // NGUITools.SetLayer used for the property label.
            rewardItem.layer = LayerMask.NameToLayer(layerName);
        }
        rewardItem.transform.localPosition = initPosition;
        UILabel rewardDes = GameTools.GetComponent<UILabel>("InfoRewardItem_Lbl_Des", rewardItem);
        UISprite rewardIcon = GameTools.GetComponent<UISprite>("InfoRewardItem_Sprt_Img", rewardItem);
        UISprite rewardFrame = GameTools.GetComponent<UISprite>("InfoRewardItem_Sprt_Frame", rewardItem);
        int quality = 0;
        PropType propType = BaseData.GetInst().GetPropType(propID);
        // Quality depends on the prop type. A skill is mapped through its mix data to an item id,
        // and that item's quality, name and icon are used. Followers and plain props use their own
        // quality. Monsters and boxes keep quality 0.
        switch (propType)
        {
            case PropType.Monster:
                break;
            case PropType.Skill:
                int itemId = int.Parse(BaseData.GetInst().GetMixData(propID)["itemid"].ToString());
                quality = int.Parse(BaseData.GetInst().GetPropData(itemId)["quality"].ToString());
                propID = itemId;
                break;
            case PropType.Follower:
                quality = int.Parse(BaseData.GetInst().GetPropData(propID)["quality"].ToString());
                break;
            case PropType.Box:
                break;
            case PropType.None:
                quality = int.Parse(BaseData.GetInst().GetPropData(propID)["quality"].ToString());
                break;
        }
        IDictionary propDic = BaseData.GetInst().GetPropData(propID);
        rewardContent = propDic["name"].ToString();
        // Example: a prop named Gold with rewardNum 100 reads Gold * 100.
        rewardDes.text = rewardContent + " * " + rewardNum.ToString();
        GameTools.SetIconSprite(rewardIcon, propID);
        GameTools.SetQualitySprite(rewardFrame, quality);

        float tweenTime = 1.5f;
        object[] param = new object[]{
		rewardItem,
		tweenTime*1.0f/5f
	};
        iTween.MoveTo(rewardItem, iTween.Hash("y", initPosition.y + flyDis, "islocal", true, "time", tweenTime, "delay", delay, "easetype", iTween.EaseType.linear, "oncomplete", "DestroyRewardItem", "oncompletetarget", gameObject, "oncompleteparams", rewardItem));
        iTween.PunchScale(rewardItem, iTween.Hash("z", 0, "time", 0, "delay", tweenTime * 4f / 5f + delay, "onstart", "FadeRewardItem", "onstarttarget", gameObject, "onstartparams", param));
    }

    void FadeRewardItem(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        float fadeTime = (float)param[1];
        TweenAlpha.Begin(obj, fadeTime, 0f);
        iTween.ShakePosition(obj, iTween.Hash("z", 0, "time", 0, "delay", fadeTime, "oncomplete", "DestroyRewardItem", "oncompletetarget", gameObject, "oncompleteparams", obj));
    }

    /// <summary>
    /// Like DestroyProptyFly, this can run twice for one item.
    /// </summary>
    void DestroyRewardItem(GameObject obj)
    {
        if (obj != null)
        {
            Destroy(obj);
        }
    }


    void Update()
    {
        // Android only, and only after GlobalData.isFinishLoadAsset; KeyCode.Escape is the Android
        // back key. Each release of the key opens either the SDK exit dialog or the in-game quit
        // dialog.
        if (Application.platform == RuntimePlatform.Android)
        {
            //判断：只有数据加载 以及更新出来之后才能调用退出事件
            if (GlobalData.isFinishLoadAsset == true && Input.GetKeyUp(KeyCode.Escape))
            {
                if (isShowSDKEixtDialog)
                {
                    OutMgr.ShowExitDialog();
                }
                else
                {
                    PublicDialogWnd dialogWnd = (PublicDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PublicDialogWnd);
                    if (dialogWnd != null)
                    {
                        SetQuitCameraActive(true);
                        NGUITools.SetLayer(dialogWnd.GetWndGameObject(), LayerMask.NameToLayer("Camera_L1+++"));
                        dialogWnd.SetDialogType(1);
                        dialogWnd.SetLeftBtnTitle("退出游戏");
                        dialogWnd.SetRightBtnTitle("返回游戏");
                        string reqStr = BaseData.GetInst().GetMixData(DisplayId.EXIT_GAME)["des"].ToString();
                        dialogWnd.SetDialogContent(reqStr);
                        dialogWnd.SetDialogTitle("退出游戏");
                        // The left button quits the app; the right button only closes the dialog.
                        dialogWnd.SetLeftDelegate(OnQuitGameDialogQuitGame);
                        dialogWnd.SetRightDelegate(OnQuitGameDialogGetInForum);
                    }
                }

            }
        }
    }

    void OnQuitGameDialogQuitGame(GameObject sender)
    {
        // The platform SDK is shut down before quitting only when isEixtPlat is set.
        if (isEixtPlat)
        {
            OutMgr.ExitSDK();
        }
        Application.Quit();
    }

    void OnQuitGameDialogGetInForum(GameObject sender)
    {
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PublicDialogWnd);
    }

    public void SetQuitCameraActive(bool isActive)
    {
        // Needs a child named UICamera_L1+++ under this object; when it is missing, the
        // .gameObject access throws.
        GameObject quitCamera = transform.FindChild("UICamera_L1+++").gameObject;
        quitCamera.SetActive(isActive);
    }

    /// <summary>
    /// Returns to the login screen. It marks an account switch, hides every window, closes the
    /// lineup, ends or removes any battle, stops audio and clears data, then shows the first login
    /// window 0.6 s later. InitBattle.enforceOffLine is used when the battle object has that
    /// component; otherwise the object is destroyed.
    /// </summary>
    public void BackLoginDialogBack()
    {
        OutMgr.isSwitchAccount = true;
        WndMgr.Instance().HideAllWnd();
        LineUpWnd LWnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        if (LWnd != null)
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_LINEUP);
        }

        GameObject battleObj = GameObject.Find("BattleContent");
        if (battleObj != null)
        {
            InitBattle battle = GameObject.Find("BattleContent").GetComponent<InitBattle>();
            if (battle != null)
            {
                battle.enforceOffLine();
            }
            else
            {
                GameObject.Destroy(battleObj);
            }

        }
        Music.getInit().StopAudio();
        Utility.ClearData();
        GameTools.GetMain().GetComponent<BattleStart>().IsBeginnerGUi = true;

        Invoke("delayShowLogin", 0.6f);
    }

    /// <summary>
    /// Releases cached prefabs, opens the first login window if it is not already open, and clears
    /// the game socket.
    /// </summary>
    void delayShowLogin()
    {
        PrefabMgr.Instance().ReleaseAll();
        FirstLoginWnd wnd2 = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);
        if (wnd2 == null)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_FIRSTLOGIN);
        }
        Utility.GetRoot().GetComponent<ClientServer>().ClearGameSocket();
    }

    /// <summary>
    /// Takes the same path as BackLoginDialogBack, with isPlatLogOut set first.
    /// </summary>
    public void PlatLogOut()
    {
        OutMgr.isPlatLogOut = true;
        BackLoginDialogBack();
    }
    public void CallShare(string shareContent, string title,
                    string description, string url,
                    string type, string siteUrl,
        string site, string musicUrl, PlatformType[] types,string imagename)
    {
        GameTools.ShowTips(201307);
        // StartCoroutine runs AddDynamicLogo up to its first yield before returning, and
        // Instantiate is synchronous, so shareLogo is already set for the lines below.
        StartCoroutine(AddDynamicLogo());
        string fileName = imagename;
        string filePath = GameTools.GetDefaultScreenShotFilePath();
        string fullPathName = filePath + fileName;
        // Application.CaptureScreenshot writes the file at the end of the frame, with the logo
        // created above already in the scene; the logo is removed 0.5 s later.
        Application.CaptureScreenshot(fileName);
        if (shareLogo != null)
        {
            shareLogo.AddComponent<AutoDestroy>().SetDestroyTime(0.5f);
        }
        FileInfo t = new FileInfo(fullPathName);
    }
    void DestroyShareLogo()
    {
        if (shareLogo != null)
        {
            GameObject.Destroy(shareLogo);
        }
    }

    IEnumerator AddDynamicLogo()
    {
        GameObject dynamicLogo = PrefabMgr.Instance().GetPrefab("DynamicLogo");
        shareLogo = (GameObject)Instantiate(dynamicLogo);
        // Instantiate finishes synchronously, so this loop normally never waits.
        while (shareLogo == null)
        {
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void CallShareSDK(string shareContent, string imagePath, string title,
                    string description, string url,
                    string type, string siteUrl,
        string site, string musicUrl, PlatformType[] types)
    {
        Hashtable content = new Hashtable();
        content["content"] = shareContent;
        content["image"] = imagePath;

        content["title"] = title;
        content["description"] = description;
        content["url"] = url;
        content["type"] = type;
        content["siteUrl"] = siteUrl;
        content["site"] = site;
        content["musicUrl"] = musicUrl;

        // The siteUrl passed in is replaced with the local image path.
        string filePath = GameTools.GetDefaultScreenShotFilePath() + "AndroidImage.png";
        content["siteUrl"] = filePath;
        // StreamingAssets/512.png is fetched and saved as AndroidImage.png only when that file
        // does not exist yet.
        if (!File.Exists(filePath))
        {
            StartCoroutine(GetImage(Application.streamingAssetsPath + "/512.png", GameTools.GetDefaultScreenShotFilePath(), types, content));
        }


        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        // Every outcome, cancel included, arrives in ShareResultHandler.
        ShareSDK.showShareMenu(types, content, 100, 100, MenuArrowDirection.Up, e);

    }

    IEnumerator GetImage(string url, string filePath, PlatformType[] types, Hashtable content)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D newTexture = www.texture;
        // The downloaded texture is re-encoded as PNG and written through NGUITools.Save under the
        // fixed name AndroidImage.png.
        byte[] pngData = newTexture.EncodeToPNG();
        NGUITools.Save("AndroidImage.png", pngData);

    }

    public void CallAuthorize(PlatformType type)
    {
        AuthResultEvent e = new AuthResultEvent(AuthResultHandler);
        ShareSDK.authorize(type, e);
    }

    public void ShareSDKGetUserName(PlatformType type)
    {
        GetUserInfoResultEvent e = new GetUserInfoResultEvent(GetUserInfoResultHandler);
        ShareSDK.getUserInfo(type, e);
    }

    void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("get user result :");
            print(ShareMiniJSON.jsonEncode(user));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
    }

    void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
    }

    void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(ShareMiniJSON.jsonEncode(shareInfo));
            GameTools.ShowTips(201339);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
            // error_code is compared as text; code -22003 gets its own tip, while other failures
            // only print.
            if(error["error_code"].ToString() == "-22003")
            {
                GameTools.ShowTips(201103);
            }
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    public void SetCameraDepth(string cameName, int nDepth)
    {
        // An object named cameName must exist; the log branch covers an object that is found but
        // has no Camera component.
        Camera camera = GameObject.Find(cameName).GetComponent<Camera>();
        if (camera != null)
        {
            camera.depth = nDepth;
        }
        else
        {
            Debug.Log("No Camera " + cameName);
        }
    }
}
