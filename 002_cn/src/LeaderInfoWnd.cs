/*
 * Popup with the player's profile figures: name, level, VIP level, lineup fill, gold, silver,
 * glory, energy and experience. On Show, all of these are read from PlayerInfo, LineUpMgr and
 * BaseData. While the popup is open, page swiping is turned off if the home page window exists,
 * and Close turns it back on. UpdateEnergy refreshes only the energy label.
 */
using UnityEngine;
using System;

public class LeaderInfoWnd : PopWndBase {

    private UILabel lblSection;
    private UILabel lblLv;
    private UILabel lblSilver;
    private UILabel lblGold;
    private UILabel lblHonour;
    private UILabel lblLinUp;
    private UILabel lblEnergy;
    private UILabel lblExp;
    private UILabel lblVip;
    private GameObject leader_info_panel;
    private GameObject leader_info_mask;

    /// <summary>
    /// Labels and button handlers are looked up once here; ShowInfo and UpdateEnergy depend on
    /// these labels being set.
    /// </summary>
    public override void InitEvent()
    {
        lblSection              = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Sects", wndObject);
        lblLv                   = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Lv", wndObject);
        lblSilver               = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Silver", wndObject);
        lblGold                 = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Gold", wndObject);
        lblHonour               = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Honour", wndObject);
        lblLinUp                = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_LineUp", wndObject);
        lblEnergy               = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Energy", wndObject);
        lblVip = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Vip", wndObject);
        lblExp                  = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_Exp", wndObject);
        GameTools.EventClick("LeaderInfo_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("LeaderInfo_Btn_Recharge", wndObject, "OnRechargeBtnClick");
        GameTools.EventClick("LeaderInfo_Btn_ExchangeHonour", wndObject, "OnExchangeBtnClick");
        GameTools.EventClick("LeaderInfo_Btn_BuyPhysic", wndObject, "OnBuyPhysicBtnClick");
        GameTools.EventClick("LeaderInfo_Btn_Vip", wndObject, "OnVipBtnClick");
		GameTools.EventClick("LeaderInfo_Btn_ReName", wndObject, "OnReNameBtnClick");
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("leader_info_panel", wndObject), GameTools.GetGameObject("leader_info_mask", wndObject));
        HomePageWnd hpw = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (hpw != null)
        {
            // Swiping is disabled only when the home page window exists, which matches the check
            // in Close.
            Utility.enablePageMove = false;
        }
        ShowInfo();
    }

    public override void Close()
    {
        // The close starts first; swiping is restored afterwards under the same home-page check.
        delayClose();

        HomePageWnd hpw = (HomePageWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE);
        if (hpw != null)
        {
            Utility.enablePageMove = true;
        }
    }

    public void ShowInfo()
    {
        string section = PlayerInfo.GetIns().name;
        // A null name is shown as an empty label.
        lblSection.text = section == null ? string.Empty : section;
        lblLv.text = PlayerInfo.GetIns().lv.ToString();
        lblVip.text = PlayerInfo.GetIns().viplv.ToString();
        // Shows entries in lineup list 0 over lineup capacity. For example, 3 entries and a
        // capacity of 5 give "3/5"; a null list counts as 0.
        lblLinUp.text = (Manager<LineUpMgr>.GetIns().GetList(0) == null ? 0 : Manager<LineUpMgr>.GetIns().GetList(0).Count) + "/" + Manager<LineUpMgr>.GetIns().GetLineUpNum().ToString();
        lblGold.text = PlayerInfo.GetIns().gold.ToString();
        lblSilver.text = PlayerInfo.GetIns().silver.ToString();
        lblHonour.text = PlayerInfo.GetIns().glory.ToString();
        lblEnergy.text = PlayerInfo.GetIns().curforce.ToString() + "/" + PlayerInfo.GetIns().maxforce;
        // The experience needed is read from the mixed data keyed by the player's level. For
        // example, level 12 reads GetMixData(12)["PlayerExp"], giving "current/needed".
        lblExp.text = PlayerInfo.GetIns().curexp.ToString() + "/" + BaseData.GetInst().GetMixData(PlayerInfo.GetIns().lv)["PlayerExp"].ToString();
    }

    public void UpdateEnergy()
    {
        // Uses the same format as the energy line in ShowInfo, so the two must change together.
        lblEnergy.text = PlayerInfo.GetIns().curforce.ToString() + "/" + PlayerInfo.GetIns().maxforce;
    }

}
