using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 15: the adventure window (the bottom bar's Encounter): the God of Wealth, the level awards, the meals.</summary>
public partial class Jobs
{
    const string Adv = "Adventure(Clone)/";
    const string God = Adv + "AdventureLGGrid/MoneygodItem(Clone)/";
    const string Awards = Adv + "AdventureLGGrid/ReceiveItem(Clone)/Receive_LqItem_ListTbl/";

    void OpenAdventure()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Encounter"));
        Assert.True(game.Opened("Adventure(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    void CloseAdventure()
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));   // the tab's slide has ended
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Adventure(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    /// <summary>Opens a tab of the window once the last tab has slid in (the window takes no tab clicks while it slides).</summary>
    void Tab(string button)
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Adv + button));
    }

    static string GodLabel(string name) { return GameFixture.Label(God + "MoneygodItem_Lbl_" + name); }

    [Fact]
    public void Job60_FortuneAndLevelAwardsGiveGold()
    {
        OpenAdventure();
        int gold = PlayerInfo.GetIns().gold;
        // The God of Wealth: 11110 tells the price of a blessing and the blessings left; one blessing takes
        // 10 gold and gives 30 (11120, the gold pushed as 10500).
        Tab("Adventure_MDSMItem_btn");
        Assert.True(game.StepUntil(() => GodLabel("SF") == "3次"));
        Assert.Equal("10", GodLabel("Neednum"));
        Assert.Equal(gold.ToString(), GodLabel("Existingnum"));
        Assert.True(GameFixture.Click(God + "Moneygod_Btn_GoodFortune"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "The God of Wealth gives you 30 gold."));
        Assert.True(game.StepUntil(() => GodLabel("SF") == "2次" && PlayerInfo.GetIns().gold == gold + 20));
        Assert.Equal("20", GodLabel("Neednum"));
        Assert.Equal("30", GodLabel("typeNum"));

        // The level awards (11210): the player (level 30) can take the level 10 and 20 awards, not the level 40 one.
        Tab("Adventure_GradeSMItem_btn");
        string first = Awards + "ReceiveLqListItem0001/";
        Assert.True(game.StepUntil(() => GameFixture.Shown(first + "ReceiveItm_btn_Gold")));
        Assert.Equal("50", GameFixture.Label(first + "ReceiveItm_lbl_tip_GoldCount"));
        Assert.True(GameFixture.Shown(Awards + "ReceiveLqListItem0002/ReceiveItm_btn_Gold"));
        Assert.True(GameFixture.Shown(Awards + "ReceiveLqListItem0003/ReceiveItm_btn_GrayGold"));
        // Taking the first (11220 {index:1}) gives 50 gold and marks it taken.
        Assert.True(GameFixture.Click(first + "ReceiveItm_btn_Gold"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(first + "ReceiveItm_img_Already")));
        Assert.Contains("\"index\":1", game.Sent(11220).Last().Text);
        Assert.False(GameFixture.Shown(first + "ReceiveItm_btn_Gold"));
        Assert.Equal("Gold × 50", GameFixture.Label(Adv + "4_RewardItem(Clone)/rewardDes_RewardItem"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Adv + "AdventureLGGrid/ReceiveItem(Clone)/ReceiveItem_PreHaveGold_AccountLabel") == (gold + 70).ToString()));
        CloseAdventure();
    }

    [Fact]
    public void Job61_AdventureClaimsBeyondTheRulesAreRefused()
    {
        OpenAdventure();
        int fortunes = game.Sent(11120).Count, awards = game.Sent(11220).Count;
        // A level award above the player's level: the grey button tells so and sends nothing.
        Tab("Adventure_GradeSMItem_btn");
        string third = Awards + "ReceiveLqListItem0003/ReceiveItm_btn_GrayGold";
        Assert.True(game.StepUntil(() => GameFixture.Shown(third) && GameFixture.Shown(Awards + "ReceiveLqListItem0001/ReceiveItm_img_Already")));
        Assert.True(GameFixture.Click(third));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Your level is too low."));
        Assert.Equal(awards, game.Sent(11220).Count);
        // An award taken already, or above the level, is refused by the server.
        SessionMgr.Instance().SendGetLevelAward(1);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Claimed already."));
        SessionMgr.Instance().SendGetLevelAward(3);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That reward is not reached."));

        // The God of Wealth: the second blessing (20 gold); the third costs 5000, more than the player has:
        // the window offers a recharge and sends nothing, and the server refuses it too.
        Tab("Adventure_MDSMItem_btn");
        Assert.True(game.StepUntil(() => GodLabel("Neednum") == "20"));
        Assert.True(GameFixture.Click(God + "Moneygod_Btn_GoodFortune"));
        Assert.True(game.StepUntil(() => GodLabel("Neednum") == "5000" && GodLabel("SF") == "1次"));
        Assert.True(PlayerInfo.GetIns().gold < 5000);
        Assert.True(GameFixture.Click(God + "Moneygod_Btn_GoodFortune"));
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.Equal(fortunes + 1, game.Sent(11120).Count);
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)") && !WndMgr.Instance().GetShowing()));
        SessionMgr.Instance().SendGetFortune();
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough gold."));
        CloseAdventure();
    }

    [Fact]
    public void Job62_MealsGiveEnergyAtLunchAndDinnerOnly()
    {
        OpenAdventure();
        int energy = PlayerInfo.GetIns().curforce, asked = game.Sent(10302).Count;
        Tab("Adventure_EnergySMItem_Btn");
        Assert.True(game.StepUntil(() => game.Sent(10302).Count > asked && GameFixture.Shown(Adv + "AdventureLGGrid/EnergyRecoveryLG(Clone)")));
        game.Step(0.5f);
        string eat = Adv + "AdventureLGGrid/EnergyRecoveryLG(Clone)/EnergyRecoveryLG_Btn_Eat";
        int hour = DateTime.Now.Hour;
        if (hour >= 12 && hour < 14 || hour >= 18 && hour < 20)
        {
            // At a meal: eating (10301) gives 30 energy once.
            Assert.True(GameFixture.Shown(eat));
            Assert.True(GameFixture.Click(eat));
            Assert.True(game.StepUntil(() => GameFixture.Tip() == "Energy restored."));
            Assert.True(game.StepUntil(() => PlayerInfo.GetIns().curforce == energy + 30 && !GameFixture.Shown(eat)));
            SessionMgr.Instance().SendGetForce();
            Assert.True(game.StepUntil(() => GameFixture.Tip() == "Claimed already."));
        }
        else
        {
            // Between meals the window offers no meal, and the server refuses one.
            Assert.False(GameFixture.Shown(eat));
            Assert.True(GameFixture.Shown(Adv + "AdventureLGGrid/EnergyRecoveryLG(Clone)/EnergyRecoveryLG_Obj_EatDisable"));
            SessionMgr.Instance().SendGetForce();
            Assert.True(game.StepUntil(() => GameFixture.Tip() == "It is not meal time."));
            Assert.Equal(energy, PlayerInfo.GetIns().curforce);
        }
        CloseAdventure();
    }
}
