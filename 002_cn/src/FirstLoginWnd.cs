/*
 * First-login screen. InitEvent binds the go, change-account and server-select clicks, then InitUI
 * caches the labels, sprites and mask used later. Show hides the mask, sets a camera depth, draws
 * a background portrait and marks assets as loaded. Only when RegionMgr already holds regions does
 * Show reveal the login controls and fill in the last-used server. SetFirstLoginActive,
 * SetLoginActive and showLoginTitle let other code toggle the same controls afterwards.
 */
using UnityEngine;

//首次登陆注册界面
public class FirstLoginWnd : BaseWnd
{
    public UILabel lastLoginSelectedFuName;//上次登录的服名
    public UILabel lastLoginSelectedFuID;//上次登录的服号
 
    public GameObject loginGameButton;
    public GameObject loginGameLabel;
    private GameObject loginInputAccountObj;

    public UISprite lastLoginSelectdAreaSprite;//上次登录服务器状态
    private UILabel lastLoginUpdateArea; //选服按钮
    public UILabel inputAccount;

    private UITexture firstLoginBkPlayer;//主公背景图片
    private UISprite loginTitle;

    private GameObject FirstLogin_MaskPanel = null;

    public FirstLoginWnd()
    {
    }
    public override  void InitEvent()
    {
        GameTools.EventClick("FirstLogin_Button_Go", wndObject, "OnLoginGameClick");
        GameTools.EventClick("FirstLogin_InputLabel_ChangeAccount", wndObject, "OnChangeAccountClick");
        GameTools.EventClick("FirstLogin_Label_Go_SelectedArea", wndObject, "OnUpdateSelectedArea");
        // InitUI must run before Show, because Show uses the cached background texture and mask
        // panel.
        InitUI();
    }



    /// <summary>
    /// 初始化
    /// </summary>
    public void InitUI()
    {
        inputAccount = GameTools.GetComponent<UILabel>("FirstLogin_Input_AccountLabel",wndObject);//账号输入gameobject
        lastLoginSelectedFuName = GameTools.GetComponent<UILabel>("FirstLogin_Label_Go_LastSelectedFuName", wndObject);
        lastLoginSelectedFuID = GameTools.GetComponent<UILabel>("FirstLogin_Label_Go_LastSelectedFuID", wndObject);

        loginGameButton = GameTools.GetGameObject("FirstLogin_Button_obj", wndObject);
        loginGameLabel = GameTools.GetGameObject("FirstLogin_Label_Go", wndObject);
        loginInputAccountObj = GameTools.GetGameObject("FirstLogin_Input_Account", wndObject);

        lastLoginSelectdAreaSprite = GameTools.GetComponent<UISprite>("FirstLogin_Label_Go_Sprite_LastSelectedFu", wndObject);
        lastLoginUpdateArea = GameTools.GetComponent<UILabel>("FirstLogin_Label_Go_SelectedArea", wndObject); 
        firstLoginBkPlayer = GameTools.GetComponent<UITexture>("FirstLogin_Sprite_BkPlayer", wndObject);
        FirstLogin_MaskPanel = GameTools.GetGameObject("FirstLogin_MaskPanel", wndObject);
        loginTitle = GameTools.GetComponent<UISprite>("FirstLogin_Sprite_title", wndObject);
    }
    public override void Show()
    {
        base.Show();
        SetMaskActive(false);//不需要蒙版

        // Fixed resource ID that SetFollLGSprite uses for the background portrait.
        int FollowerResID = 73059;//主公的立绘图片
        // Sets depth 0 on the camera named UICamera_L1+(3D) before the portrait is drawn for
        // Camera_L1+(3D).
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", 0);

        //设置背景立绘
        GameTools.SetFollLGSprite(firstLoginBkPlayer, FollowerResID, .8f, "Camera_L1+(3D)", false);
        // Set on every Show, before the region check below.
        GlobalData.isFinishLoadAsset = true;
        // With a null or empty region list, neither the login controls nor the server info are set
        // here; FirstEnterShow is public and can be called later.
        if (Manager<RegionMgr>.GetIns().GetRegionlist() != null && Manager<RegionMgr>.GetIns().GetRegionlist().Count > 0)
        {
            FirstEnterShow();
        }
    }

    public void FirstEnterShow()
    {
        SetLoginActive();
        SetLastLoginSelectedArea();  
    }
   
    /// <summary>
    ///设置上次登录的状态
    /// </summary>
    public void SetLastLoginSelectedArea()
    {
        NGUITools.SetActive(lastLoginSelectdAreaSprite.gameObject, true);
        // PlayerPrefs.GetInt returns 0 when the saved key is missing. If no region matches the
        // stored ID, the last entry of the region list is used, so the list must not be empty.
        RegionVo RegionVo = Manager<RegionMgr>.GetIns().GetRegionVoByRegionID(PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
        if (RegionVo == null)
        {
            RegionVo = Manager<RegionMgr>.GetIns().GetRegionlist()[Manager<RegionMgr>.GetIns().GetRegionlist().Count - 1];
        }
        lastLoginSelectedFuName.text = RegionVo.RegionName;
        lastLoginSelectedFuID.text = RegionVo.AreaNum;
        int state = RegionVo.RegionStatus;

        // Each status from 0 to 3 picks its own sprite from the same atlas; any other value leaves
        // the previous sprite in place.
        if (state == 0)//区服的状态，0服务器维护（红色） ,1-新服(绿色)，2离线(灰色),3-正常(无所谓颜色)
        {
            GameTools.SetImage(lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_93", 1);
        }
        else if (state == 1)//新服
        {
            GameTools.SetImage(lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_77", 1);
        }
        else if (state == 2)//关服-灰色
        {
            GameTools.SetImage(lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_81", 1);
        }
        else if (state == 3)
        {
            GameTools.SetImage(lastLoginSelectdAreaSprite, "BXJG_AtlasLanded1", "deng_lu_89", 1);
        }
    }

    /// <summary>
    /// 设置按钮和标签味非激活
    /// </summary>
    /// <param name="IsActive"></param>
    public void SetFirstLoginActive(bool IsActive = false)
    {
        // Toggles the same four objects as SetLoginActive; with the default argument it hides them
        // all.
        NGUITools.SetActive(loginGameButton, IsActive);
        NGUITools.SetActive(loginGameLabel, IsActive);
        NGUITools.SetActive(loginInputAccountObj, IsActive);
        NGUITools.SetActive(lastLoginSelectdAreaSprite.gameObject,IsActive);
    }

    /// <summary>
    /// 按钮和标签激活状态
    /// </summary>
    public void SetLoginActive()
    {
        NGUITools.SetActive(loginGameButton, true);
        NGUITools.SetActive(loginGameLabel, true);
        NGUITools.SetActive(loginInputAccountObj, true);
        NGUITools.SetActive(lastLoginSelectdAreaSprite.gameObject, true);
    }

    public void showLoginTitle(bool ifShowTitle)
    {
        // Returns without change when the title sprite was not found during InitUI.
        if (loginTitle == null)
            return;
        
        if (ifShowTitle)
        {
            NGUITools.SetActive(loginTitle.gameObject, true);
        }
        else {
            NGUITools.SetActive(loginTitle.gameObject, false);
        }
    }

    /// <summary>
    /// 设置机器人的状态
    /// </summary>
    public void SetJiQiRenActive(bool isActive)
    {

    }

    public void SetMaskActive(bool isActive)
    { 
        // Show calls this with false, so the mask starts hidden.
        FirstLogin_MaskPanel.SetActive(isActive);
    }
}
