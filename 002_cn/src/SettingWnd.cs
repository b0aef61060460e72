/// <summary>
/// Builds the settings window from child objects of wndObject. InitEvent caches widgets and shows
/// or hides the platform user-centre frame and the anti-addiction frame from flags on Main. It
/// wires each button to a handler by method name, picks the music on/off caption from a saved
/// PlayerPrefs value, and fills the info label from two tip entries. Show hides Setting_panel.
/// ShowCompleted resets clipping on the panel that InitEvent cached, so InitEvent must run first.
/// Close slides Setting_panel away, so Show must have run before it.
/// </summary>
public class SettingWnd : BaseWnd
{
    private UnityEngine.GameObject Setting_panel;
    private UIPanel pnlSetting;
    private UnityEngine.GameObject objBackLoginBtn;//!< 返回登陆按钮对象
    private UnityEngine.GameObject otherPlatCenterBtn;//!< 第三方平台用户中心按钮
    private UILabel otherPlatCenterBtnLabel;//!< 第三方平台的用户中心
    private UILabel setting_panel_InfoLabel;

    public SettingWnd() { }
    public override void InitEvent()
    {
        // The field first holds the user-centre frame; it is reused further down, so no reference
        // to this frame survives InitEvent.
        otherPlatCenterBtn = GameTools.GetGameObject("Setting_Frame1", wndObject);
        otherPlatCenterBtnLabel = GameTools.GetComponent<UILabel>("Setting_btn_OtherPlatCenterLabel", wndObject);

        //设置文本显示
        setting_panel_InfoLabel = GameTools.GetComponent<UILabel>("setting_panel_InfoLabel", wndObject);

        if (Main.isExistPlatUserCenter)
        {
            otherPlatCenterBtn.SetActive(true);
            otherPlatCenterBtnLabel.text = Main.CenterName;
        }
        else
        {
            otherPlatCenterBtn.SetActive(false);
        }

        //! 防沉迷查询按钮，没有则不显示
        otherPlatCenterBtn = GameTools.GetGameObject("Setting_Frame10", wndObject);
        if (otherPlatCenterBtn != null)
        {
            if (Main.isAntiAddictionQuery)
            {
                otherPlatCenterBtn.SetActive(true);
            }
            else
            {
                otherPlatCenterBtn.SetActive(false);
            }
        }

        pnlSetting = GameTools.GetComponent<UIPanel>("Setting_Obj_Panel", wndObject);

        //! 暂停/恢复背景音乐
        objBackLoginBtn = GameTools.GetGameObject("Setting_btn_BackLogin", wndObject);
        GameTools.EventClick("Setting_btn_MusicSwitch", wndObject, "MusicSwitch");
        GameTools.GetComponent<UIButtonMessage>("Setting_btn_MusicSwitch", wndObject).limitPressTime = false;


        //读取声音效果
        int Status = UnityEngine.PlayerPrefs.GetInt(LocalData.Instance().Status);
        if (Status == 0)
        {
            UnityEngine.GameObject gameObj = GameTools.GetGameObject("Setting_text_MusicOpen", wndObject);
            gameObj.SetActive(true);

            UnityEngine.GameObject gameObj1 = GameTools.GetGameObject("Setting_text_MusicClose", wndObject);
            gameObj1.SetActive(false);
        }
        else
        {
            UnityEngine.GameObject gameObj = GameTools.GetGameObject("Setting_text_MusicOpen", wndObject);
            gameObj.SetActive(false);

            UnityEngine.GameObject gameObj1 = GameTools.GetGameObject("Setting_text_MusicClose", wndObject);
            gameObj1.SetActive(true);
        }

        GameTools.EventClick("Setting_btn_OtherPlatCenter", wndObject, "OtherPlatCenter");
        GameTools.EventClick("Setting_btn_CDK", wndObject, "CDK");
        GameTools.EventClick("Setting_btn_Gamehelp", wndObject, "Gamehelp");
        GameTools.EventClick("Setting_btn_Opinion", wndObject, "Opinion");
        GameTools.EventClick("Setting_btn_Activity", wndObject, "Activity");
        GameTools.EventClick("Setting_btn_BackLogin", wndObject, "BackLogin");
        GameTools.EventClick("Setting_btn_QuitGame", wndObject, "QuitGame");
        GameTools.EventClick("Setting_btn_UpdateInfo", wndObject, "UpdateInfo");
        GameTools.EventClick("Setting_btn_AntiAddictionQuery", wndObject, "AntiAddictionQuery");

        // Runs after all lookups because it writes to setting_panel_InfoLabel, which is assigned
        // near the top of this method.
        setText();
    }

    public override void Show()
    {
        base.Show();
        Setting_panel = GameTools.GetGameObject("Setting_panel", wndObject);
        Setting_panel.SetActive(false);
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
        GameTools.ResetPanelClip(pnlSetting, true);
    }

    public override void Close()
    {
        // The tween moves the panel to y = -2 over 0.5 seconds, and delayClose is called straight
        // away, so the slide and the close run at the same time.
        iTween.MoveTo(Setting_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeInCubic"));
        delayClose();
        Music.getInit().PlaySound("FaerieHide");
    }
    void setText()
    {
        string baint = BaseData.GetInst().GetTips(201042);
        string baint1 = BaseData.GetInst().GetTips(201043);
        // The two tips are joined with a newline, so the label shows them on two lines.
        setting_panel_InfoLabel.text = baint + "\n" + baint1;
    }
}
