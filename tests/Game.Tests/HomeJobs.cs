using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 10: the home page and its top bar, the daily card flip.</summary>
public partial class Jobs
{
    const string Bar = "PlayerInfo(Clone)/";

    [Fact]
    public void Job10_TheTopBarShowsThePlayerAndTheEnergyTimerCounts()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.Equal("888", GameFixture.Label(Bar + "PlayerInfo_Lbl_Gold"));
        Assert.Equal("1", GameFixture.Label(Bar + "playerInfo_vipLevel"));
        Assert.Equal("24%", GameFixture.Label(Bar + "PlayerInfo_Exp_Percent"));
        // Energy 40 of 60, the next point 10 s after the login (countTime): the timer adds it.
        Assert.True(game.StepUntil(() => GameFixture.Label(Bar + "PlayerInfo_Lbl_Energy") == "41", 15));
    }

    [Fact]
    public void Job14_TheDailyCardFlipShowsTheRewardsOfTheReply()
    {
        // The client has no caller that opens the card flip (522); the login reply gave one flip (luckcount 1).
        Assert.Equal(1, PlayerInfo.GetIns().luckcount);
        int gold = PlayerInfo.GetIns().gold;
        WndMgr.Instance().ShowWnd(WndID.WND_ID_LoginReward);
        Assert.True(game.Opened("LoginReward(Clone)"));
        Assert.True(GameFixture.Click("LoginReward(Clone)/LoginReward_Btn_DeActive2"));
        // The turned card is the reply's gold; then the other cards show what they held.
        Assert.True(game.StepUntil(() => GameFixture.Label("LoginReward(Clone)/LoginReward_Lbl_OtherNum2") == "10"));
        Assert.Contains("\"index\":1", game.Sent(10028).Single().Text);
        Assert.True(game.StepUntil(() => GameFixture.Shown("LoginReward(Clone)/LoginReward_DialogCloseBtn")));
        Assert.Equal("1000", GameFixture.Label("LoginReward(Clone)/LoginReward_Lbl_OtherNum1"));
        Assert.Equal("Iron Sword", GameFixture.Label("LoginReward(Clone)/LoginReward_Lbl_OtherNum3"));
        // Only the turned card is won: its gold comes with the 10500 push.
        Assert.Equal((gold + 10).ToString(), GameFixture.Label(Bar + "PlayerInfo_Lbl_Gold"));

        GameFixture.Click("LoginReward(Clone)/LoginReward_DialogCloseBtn");
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LoginReward(Clone)") && GameFixture.Shown("HomePage(Clone)")));
    }
}
