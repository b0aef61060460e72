/*
 * Shared bottom frame of the home screens, with six navigation buttons and a one-line chat
 * preview. InitEvent first runs Init, which creates the background prefab only if no
 * "HomeCommonBG(Clone)" object is found and caches the background and bottom bar. It then binds
 * the buttons by object name and looks up the chat widgets. Show depends on those cached objects:
 * it fades in the root, starts the default music and calls Mute, slides the bottom bar up,
 * schedules the beginner-guide broadcast and starts a slow background pulse. showHomePageChatPanel
 * writes the last chat entry into the preview, with its VIP tag from SetHomePageVipInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeCommonWnd : BaseWnd
{
    private GameObject diqiu;
    private GameObject bg;
    private GameObject bottom;
    /// <summary>
    /// Background instance; assigned only when Init has to create it, and searched by Init for the
    /// "homecommon_bg" child.
    /// </summary>
    private GameObject wndObjectBG;

    /*------------首页聊天面板参数-------------*/
    public GameObject homeCommonChatObj;
    private UILabel homeCommonChatName;
    private UILabel homeCommonChatContnet;
    private UISprite homeCommonChatVip;
    /*------------end-------------------------*/
    #region 初始化
    /// <summary>
    /// 初始化按钮
    /// </summary>
    public override void InitEvent()
    {
        // Must run first so that Show finds bg and bottom already cached.
        this.Init();
        GameTools.EventClick("HomeCommon_Btn_HomePage", wndObject, "OnHomePageBtnClick");
        GameTools.EventClick("HomeCommon_Btn_LineUp", wndObject, "OnLineUpBtnClick");
        GameTools.EventClick("HomeCommon_Btn_Society", wndObject, "OnSocietyBtnClick");
        GameTools.EventClick("HomeCommon_Btn_Encounter", wndObject, "OnEncounterBtnClick");
        GameTools.EventClick("HomeCommon_Btn_Training", wndObject, "OnTrainingBtnClick");
        GameTools.EventClick("HomeCommon_Btn_Market", wndObject, "OnMarketBtnClick");

        homeCommonChatObj = GameTools.GetGameObject("homecommon_chatobj", wndObject);
        homeCommonChatName = GameTools.GetComponent<UILabel>("homecommon_chatName", wndObject);
        homeCommonChatContnet = GameTools.GetComponent<UILabel>("homecommon_chatContent", wndObject);
        homeCommonChatVip = GameTools.GetComponent<UISprite>("homecommon_chatVip", wndObject);
    }
    /// <summary>
    /// 用户初始化动作，比如入场动作
    /// </summary>
    public override void Show()
    {
        base.Show();
        // SendMessage calls any method named fadeIn on the components of the root object.
        Utility.GetRoot().SendMessage("fadeIn");
        Music.getInit().FadeInBGMusic("Default", 2.5f, 2.5f, true);
        Music.getInit().Mute();

        // MoveFrom places the bar at y = -1.5 and eases it back to its current position over 0.5
        // s.
        iTween.MoveFrom(this.bottom, iTween.Hash("y", -1.5f, "time", 0.5f, "easetype", "easeOutCubic"));
        // Fires after 0.8 s, so the 0.5 s slide of the bottom bar has already ended.
        LeanTween.delayedCall(wndObject, 0.8f, "BeginnersGuideBroadcast");
        if (bg != null)
        {
            // After a 5 s delay the background grows by a factor of 1.5 over 60 s, then shrinks
            // back, repeating without end.
            iTween.ScaleBy(bg, iTween.Hash("amount", new Vector3(1.5f, 1.5f, 1.5f), "time", 60f, "looptype", "pingPong", "easetype", "linear", "delay", 5f));
        }
        //平台数据录入
        AndroidUCPlatform.UCSubmitExtendData();
    }
    /// <summary>
    /// vip聊天面板，作为循环动画，更新界面
    /// </summary>
    public void showHomePageChatPanel()
    {
        // A null or empty list returns without touching the label, so the previous text stays
        // shown.
        List<ChatVo> chatList = Manager<ChatMgr>.GetIns().GetList();
        if (chatList != null && chatList.Count != 0)
        {
            // Only the last entry of the list is shown.
            string strVipLv = SetHomePageVipInfo(chatList[chatList.Count - 1].vipLevel);
            string strContent = chatList[chatList.Count - 1].content.ToString().Trim();
            // Builds "[name VIPn]:content" with a colour code before each part: name and brackets
            // in pink, VIP tag in orange, content in pale yellow. For example, name "A", level 3
            // and content " hi " give "[AVIP3]:hi", with no space between name and tag because the
            // content is trimmed and nothing is inserted.
            homeCommonChatContnet.text =   GameTools.EncodeColor(new Color32(248, 115, 231, 255))
                                            + "["
                                            + chatList[chatList.Count - 1].name
                                            + GameTools.EncodeColor(new Color32(255, 181, 26, 255))
                                            + strVipLv + GameTools.EncodeColor(new Color32(248, 115, 231, 255))
                                            + "]:"
                                            + GameTools.EncodeColor(new Color32(246, 232, 197, 255))
                                            + strContent;
        }
    }
    /// <summary>
    /// 获得首页聊天窗口的vip信息
    /// </summary>
    /// <param name="vipLv">vip等级</param>
    /// <returns></returns>
    public string SetHomePageVipInfo(int vipLv)
    {
        // Levels 1 to 12 map to "VIP" plus the number. Any other value, including 0 or a negative
        // one, falls through to the empty string, so the tag vanishes.
        if (vipLv == 1)
        {
            return "VIP1";
        }
        else if (vipLv == 2)
        {
            return "VIP2";
        }
        else if (vipLv == 3)
        {
            return "VIP3";
        }
        else if (vipLv == 4)
        {
            return "VIP4";
        }
        else if (vipLv == 5)
        {
            return "VIP5";
        }
        else if (vipLv == 6)
        {
            return "VIP6";
        }
        else if (vipLv == 7)
        {
            return "VIP7";
        }
        else if (vipLv == 8)
        {
            return "VIP8";
        }
        else if (vipLv == 9)
        {
            return "VIP9";
        }
        else if (vipLv == 10)
        {
            return "VIP10";
        }
        else if (vipLv == 11)
        {
            return "VIP11";
        }
        else if (vipLv == 12)
        {
            return "VIP12";
        }
        return string.Empty;
    }
    /// <summary>
    /// 首页的初始化工作，例如背景也初始化
    /// </summary>
    void Init()
    {
        // Looks the background up by its clone name, so reopening the window reuses one background
        // instead of stacking copies.
        if (!GameObject.Find("HomeCommonBG(Clone)"))
        {
            wndObjectBG = Object.Instantiate(PrefabMgr.Instance().GetPrefab("HomeCommonBG")) as GameObject;
        }
        // Searches inside wndObjectBG, which stays unset when the background already existed
        // before this call.
        bg = GameTools.GetGameObject("homecommon_bg", wndObjectBG);
        bottom = GameTools.GetGameObject("homecommon_bottom", wndObject);
    }
    #endregion 初始化
}
