using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The home page and its top bar, the daily card flip.</summary>
public partial class Jobs
{
    const string Bar = "PlayerInfo(Clone)/";

    [Fact]
    public void Job10_TheTopBarShowsThePlayerTheBottomBarOpensTheOtherWindowsAndTheBriefBarLeadsToTheLeaderInfo()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.Equal("Tester", GameFixture.Label(Bar + "PlayerInfo_Lbl_UserName"));
        Assert.Equal("1", GameFixture.Label(Bar + "playerInfo_vipLevel"));
        Assert.Equal("24%", GameFixture.Label(Bar + "PlayerInfo_Exp_Percent"));
        // Energy 40 of 60, the next point 10 s after the login (countTime): the timer adds it.
        Assert.True(game.StepUntil(() => GameFixture.Label(Bar + "PlayerInfo_Lbl_Energy") == "41", 15));

        const string Common = "HomeCommon(Clone)/HomeCommon_Btn_";
        var windows = new[] { ("Society", "Society(Clone)"), ("Encounter", "Adventure(Clone)"), ("Training", "Training(Clone)"),
                              ("Market", "Market(Clone)"), ("LineUp", null) };
        foreach (var (button, window) in windows)
        {
            Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
            Assert.True(GameFixture.Click(Common + button));
            // LineUp stays in the scene (hidden, not closed): its window is the home page gone.
            Assert.True(game.StepUntil(() => window != null ? GameFixture.Shown(window) : !GameFixture.Shown("HomePage(Clone)")), button);
            // the adventure's first tab (the jackpot, 14037) comes and slides in
            Assert.True(game.StepUntil(() => window != "Adventure(Clone)" || GameFixture.Shown(window + "/AdventureLGGrid/Adventure_JackPot(Clone)")));
            Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
            game.Step(0.5f);   // a user's taps are apart (the top bar shown again starts first)
            Assert.True(GameFixture.Click(Common + "HomePage"));
            Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()), button);
            game.Step(0.5f);
            Assert.True(window == null || !GameFixture.Shown(window));
            Assert.True(GameFixture.Shown(Bar + "PlayerInfo_Lbl_Gold"));
        }

        // The brief bar (146) has no opener here: the lineup only toggles it back.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_PLAYERINFO_BRIEF);
        Assert.True(game.Opened("PlayerInfoBrief(Clone)"));
        const string B = "PlayerInfoBrief(Clone)/";
        Assert.Equal(PlayerInfo.GetIns().gold.ToString(), GameFixture.Label(B + "PlayerInfoBrief_Lbl_Gold"));
        Assert.Equal(("30", "Tester"), (GameFixture.Label(B + "PlayerInfoBrief_Lbl_Lv"), GameFixture.Label(B + "PlayerInfoBrief_Lbl_UserName")));
        Assert.True(GameFixture.Click(B + "PlayerInfoBrief_Btn_GoToInfor"));
        Assert.True(game.Opened("LeaderInfo(Clone)"));
        game.Step(0.5f);
        Assert.True(GameFixture.Click("LeaderInfo(Clone)/LeaderInfo_Btn_Close"));
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO_BRIEF);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LeaderInfo(Clone)") && !GameFixture.Shown("PlayerInfoBrief(Clone)") && GameFixture.Shown("HomePage(Clone)")));
        game.Step(1);
        Assert.False(GameFixture.Shown("Reconnection(Clone)"));
    }

    [Fact]
    public void Job04_TheDailyCardFlipShowsTheRewardsOfTheReplyAndClosesToTheHomePage()
    {
        // Entering the game (Job03) showed the card flip of the login reply's one flip (luckcount 1).
        Assert.True(game.Opened("LoginReward(Clone)"));
        // The cards take their first clicks once the window has come in (InitEnd, 0.5 s).
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("LoginReward(Clone)/LoginReward_Btn_DeActive2"));
        // The turned card is the reply's gold; then the other cards show what they held.
        Assert.True(game.StepUntil(() => GameFixture.Label("LoginReward(Clone)/LoginReward_Lbl_OtherNum2") == "10"));
        Assert.Contains("\"index\":1", game.Sent(10028).Single().Text);
        Assert.True(game.StepUntil(() => GameFixture.Shown("LoginReward(Clone)/LoginReward_DialogCloseBtn")));
        Assert.Equal("1000", GameFixture.Label("LoginReward(Clone)/LoginReward_Lbl_OtherNum1"));
        Assert.Equal("Iron Sword", GameFixture.Label("LoginReward(Clone)/LoginReward_Lbl_OtherNum3"));

        GameFixture.Click("LoginReward(Clone)/LoginReward_DialogCloseBtn");
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LoginReward(Clone)") && GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        // Only the turned card is won: its gold came with the 10500 push (the reply's 888 and 10).
        Assert.Equal("898", GameFixture.Label(Bar + "PlayerInfo_Lbl_Gold"));
    }
}

/// <summary>The landing awards (sign-in, open-server gift, rebate).</summary>
public partial class Jobs
{
    const string Land = "LandingAward(Clone)/";

    static string Row(string item, int i) { return Land + "LandingAward_Tbl/" + item + "(Clone)" + (i == 0 ? "" : "[" + i + "]") + "/"; }

    static bool ShownUp(string text)
    {
        return GameFixture.Label("GetUpShow(Clone)/GetUpShow_tbl/GetUpShow_Item(Clone)/GetUPShow_text_lab") == text;
    }

    /// <summary>Opens the awards from the top bar's button, once the row's get button shows.</summary>
    void OpenLanding(string button, string row)
    {
        Assert.True(GameFixture.Click(Bar + button));
        Assert.True(game.StepUntil(() => GameFixture.Shown(row)));
    }

    void CloseLanding()
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));   // a tip shown holds closing back
        Assert.True(GameFixture.Click(Land + "LandingAward_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LandingAward(Clone)") && !GameFixture.Shown("GetUpShow(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1.2f);   // the closed window keeps its listeners until its Close runs (0.8 s + 1 s after the click)
    }

    [Fact]
    public void Job11_TheLandingAwardsClaimWhatIsDueAndRefuseWhatIsNot()
    {
        int gold = PlayerInfo.GetIns().gold, today = System.DateTime.Now.Day, days = System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month);
        // The sign-in: today's is claimed; a day to come is refused by the window, a past day signed twice by the server.
        string sign = "LandingSign_Obj_BtnPanel/LandingSign_Btn_get";
        OpenLanding("playerinfo_btn_landingAward", Row("LandingSignItem", days) + sign);
        Assert.Single(game.Sent(14107));
        Assert.Empty(game.Sent(14103));
        Assert.True(GameFixture.Click(Row("LandingSignItem", today - 1) + sign));
        Assert.True(game.StepUntil(() => ShownUp("Gold×20")));
        Assert.Contains("\"day\":" + today, game.Sent(14108).Single().Text);
        Assert.True(game.StepUntil(() => GameFixture.Shown(Row("LandingSignItem", today - 1) + "LandingSign_Btn_Have")));
        Assert.Equal((gold + 20).ToString(), GameFixture.Label(Bar + "PlayerInfo_Lbl_Gold"));
        if (today < days)
        {
            Assert.True(GameFixture.Click(Row("LandingSignItem", today) + sign));
            Assert.True(game.StepUntil(() => GameFixture.Tip() == "That day has not come yet."));
            Assert.Single(game.Sent(14108));
        }
        if (today > 1)
        {
            int consume = PlayerInfo.GetIns().totalconsume;
            Assert.True(GameFixture.Click(Row("LandingSignItem", 0) + sign));
            Assert.True(GameFixture.Click(Row("LandingSignItem", 0) + sign));
            Assert.True(game.StepUntil(() => GameFixture.Tip() == "Claimed already."));
            Assert.Equal(3, game.Sent(14108).Count);
            Assert.True(game.StepUntil(() => GameFixture.Shown(Row("LandingSignItem", 0) + "LandingSign_Btn_Have")));
            Assert.Equal(consume + 10, PlayerInfo.GetIns().totalconsume);   // the make-up's gold counts in the rebate
        }
        CloseLanding();

        // The open-server gift: the first day's is claimed, another day's refused by the window.
        gold = PlayerInfo.GetIns().gold;
        string gift = "LandingAward_Obj_BtnPanel/LandingAward_Btn_get";
        OpenLanding("playerInfo_btn_OpenAward", Row("LandingAwardItem", 2) + gift);
        Assert.True(GameFixture.Click(Row("LandingAwardItem", 2) + gift));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That gift is not for today."));
        Assert.True(GameFixture.Click(Row("LandingAwardItem", 0) + gift));
        Assert.True(game.StepUntil(() => ShownUp("Gold×50")));
        Assert.Single(game.Sent(14104));
        Assert.True(GameFixture.Shown(Row("LandingAwardItem", 0) + "LandingAward_Btn_Have"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Bar + "PlayerInfo_Lbl_Gold") == (gold + 50).ToString()));
        CloseLanding();

        // The rebate: the gold spent (150 and the make-up's) reaches the 100 milestone, not the 1000 one.
        gold = PlayerInfo.GetIns().gold;
        string rebate = "LandingAwardGold_Obj_BtnPanel/LandingAwardGold_Btn_get";
        OpenLanding("playerinfo_btn_xiaofei", Row("LandingAwardGoldItem", 1) + rebate);
        Assert.Contains(PlayerInfo.GetIns().totalconsume + "/100", GameFixture.Label(Row("LandingAwardGoldItem", 0) + "LandingAwardGold_day_lab"));
        Assert.True(GameFixture.Click(Row("LandingAwardGoldItem", 1) + rebate));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Spend more to claim this."));
        Assert.True(GameFixture.Click(Row("LandingAwardGoldItem", 0) + rebate));
        Assert.True(game.StepUntil(() => ShownUp("Gold×30")));
        Assert.Contains("\"instid\":1", game.Sent(10227).Single().Text);
        Assert.True(GameFixture.Shown(Row("LandingAwardGoldItem", 0) + "LandingAwardGold_Btn_Have"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Bar + "PlayerInfo_Lbl_Gold") == (gold + 30).ToString()));
        CloseLanding();
    }
}
