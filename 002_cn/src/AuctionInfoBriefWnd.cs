/*
 * Shows a panel with the player's glory, silver, level, name, VIP level and experience, read from
 * the PlayerInfo singleton. Initialize caches each widget by name and binds two buttons. Show
 * resets the panel's position, tweens it into place and fills it, and Close tweens it away before
 * a delayed close. The single-value UpdatePlayer methods let callers change one label without a
 * full refresh.
 */
using UnityEngine;

public class AuctionInfoBriefWnd : BaseWnd
{
    private UILabel lblGold;
    private UILabel lblLv;
    private UILabel lblSilver;
    private UILabel lblUserName;
    private UISlider sldExp;
    private UILabel lblExp_Lbl_Curr_Max;
    private UILabel lblVip;

    private GameObject infoPanel;

    public AuctionInfoBriefWnd() { }

    public override void Initialize(string wndName, string pathName)
    {
        // The base call comes first; every lookup below searches within wndObject.
        base.Initialize(wndName, pathName);

        lblGold = GameTools.GetComponent<UILabel>("AuctionInfoBrief_Lbl_Gold", wndObject);
        lblLv = GameTools.GetComponent<UILabel>("AuctionInfoBrief_Lbl_Lv",wndObject);
        lblSilver = GameTools.GetComponent<UILabel>("AuctionInfoBrief_Lbl_Silver",wndObject);
        lblUserName = GameTools.GetComponent<UILabel>("AuctionInfoBrief_Lbl_UserName",wndObject);
        lblExp_Lbl_Curr_Max = GameTools.GetComponent<UILabel>("AuctionInfoBrief_Lbl_Exp",wndObject);
        sldExp = GameTools.GetComponent<UISlider>("AuctionInfoBrief_Slider_Exp",wndObject);
        infoPanel = GameTools.GetGameObject("Auction_brief_info", wndObject);
        lblVip = GameTools.GetComponent<UILabel>("AuctionInfoBrief_vipLevel", wndObject);  

        GameTools.EventClick("AuctionInfoBrief_Btn_GoToInfor", wndObject, "OnBtnClick");
        GameTools.EventClick("AuctionInfoBrief_Btn_Vip", wndObject, "OnVipBtnClick");
    }

    public override void Show()
    {
        base.Show();

        infoPanel.transform.localPosition = new Vector3(0, 120, 0);//设置info显示的位置
        // iTween targets world-space y by default, while the start position above is local.
        iTween.MoveTo(infoPanel, iTween.Hash("y", 1f, "time", 0.5f, "easetype", "easeOutCubic"));

        UpdatePlayerInfor();
    }

    public override void Close() {
        iTween.MoveTo(infoPanel, iTween.Hash("y", 2, "time", 0.5f, "easetype", "easeInCubic"));
        // Called right after starting the 0.5 s tween, instead of base.Close.
        base.delayClose();
    }

    public void UpdatePlayerInfor()
    {
        lblGold.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().glory);
        lblLv.text = PlayerInfo.GetIns().lv.ToString();
        lblSilver.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().silver);
        lblUserName.text = PlayerInfo.GetIns().name;
        sldExp.sliderValue = GameTools.GetSliderValueByStep(PlayerInfo.GetIns().curexp, PlayerInfo.GetIns().maxexp,20);
        // The 1.0f makes the division floating-point; e.g. curexp 45 and maxexp 200 give 0.225,
        // times 100 is 22.5, truncated to "22%".
        lblExp_Lbl_Curr_Max.text = (int)((PlayerInfo.GetIns().curexp *1.0f/ PlayerInfo.GetIns().maxexp)*100) + "%";
        lblVip.text = PlayerInfo.GetIns().viplv.ToString();
    }

    public void UpdatePlayerGold(int glory)
    {
        // Raw number, not passed through FormatDigitText2 as in UpdatePlayerInfor.
        lblGold.text = glory.ToString();
    }

    public void UpdatePlayerLv(int lv)
    {
        lblLv.text = lv.ToString();
    }

    public void UpdatePlayerSilver(int silver)
    {
        lblSilver.text = silver.ToString();
    }

}
