using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The adventure window (the bottom bar's Encounter): the God of Wealth, the level awards, the meals,
/// the lottery wheel, the jackpot, the soul sale and the mysterious shop.</summary>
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
    public void Job60_FortuneAndLevelAwardsGiveGoldWithinTheirRules()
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
        // The second (20 gold for 50); the third costs 5000, more than the player has: the window offers a recharge and sends nothing.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(God + "Moneygod_Btn_GoodFortune"));
        Assert.True(game.StepUntil(() => GodLabel("Neednum") == "5000" && GodLabel("SF") == "1次" && PlayerInfo.GetIns().gold == gold + 50));
        Assert.True(GameFixture.Click(God + "Moneygod_Btn_GoodFortune"));
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.Equal(2, game.Sent(11120).Count);
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)")));

        // The level awards (11210): the player (level 30) can take the level 10 and 20 awards, not the level 40 one.
        Tab("Adventure_GradeSMItem_btn");
        string first = Awards + "ReceiveLqListItem0001/", third = Awards + "ReceiveLqListItem0003/ReceiveItm_btn_GrayGold";
        Assert.True(game.StepUntil(() => GameFixture.Shown(first + "ReceiveItm_btn_Gold")));
        Assert.Equal("50", GameFixture.Label(first + "ReceiveItm_lbl_tip_GoldCount"));
        Assert.True(GameFixture.Shown(Awards + "ReceiveLqListItem0002/ReceiveItm_btn_Gold"));
        Assert.True(GameFixture.Shown(third));
        // Taking the first (11220 {index:1}) gives 50 gold and marks it taken.
        Assert.True(GameFixture.Click(first + "ReceiveItm_btn_Gold"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(first + "ReceiveItm_img_Already")));
        Assert.Contains("\"index\":1", game.Sent(11220).Single().Text);
        Assert.False(GameFixture.Shown(first + "ReceiveItm_btn_Gold"));
        Assert.Equal("Gold × 50", GameFixture.Label(Adv + "4_RewardItem(Clone)/rewardDes_RewardItem"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Adv + "AdventureLGGrid/ReceiveItem(Clone)/ReceiveItem_PreHaveGold_AccountLabel") == (gold + 100).ToString()));
        // The award above the player's level: the grey button tells so and sends nothing.
        Assert.True(GameFixture.Click(third));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Your level is too low."));
        Assert.Single(game.Sent(11220));
        CloseAdventure();
    }

    const string Lot = Adv + "AdventureLGGrid/Adventure_Lottery(Clone)/";
    const string Pot = Adv + "AdventureLGGrid/Adventure_JackPot(Clone)/";
    const string Soul = Adv + "AdventureLGGrid/AdventureSoul(Clone)/";
    const string Shop = Adv + "AdventureLGGrid/Adventure_MysteriousShop(Clone)/MysteriousShop_ExchangeTabel/";

    [Fact]
    public void Job62_MealsGiveEnergyAtLunchAndDinnerOnlyAndTheLotteryWheelGivesTheDaysCardDrawn()
    {
        OpenAdventure();
        int energy = PlayerInfo.GetIns().curforce, asked = game.Sent(10302).Count, gold = PlayerInfo.GetIns().gold;
        Tab("Adventure_EnergySMItem_Btn");
        Assert.True(game.StepUntil(() => game.Sent(10302).Count > asked && GameFixture.Shown(Adv + "AdventureLGGrid/EnergyRecoveryLG(Clone)")));
        game.Step(0.5f);
        string eat = Adv + "AdventureLGGrid/EnergyRecoveryLG(Clone)/EnergyRecoveryLG_Btn_Eat";
        int hour = DateTime.Now.Hour;
        if (hour >= 12 && hour < 14 || hour >= 18 && hour < 20)
        {
            // At a meal: eating (10301) gives 30 energy once.
            Assert.True(GameFixture.Click(eat));
            Assert.True(game.StepUntil(() => GameFixture.Tip() == "Energy restored."));
            Assert.True(game.StepUntil(() => PlayerInfo.GetIns().curforce == energy + 30 && !GameFixture.Shown(eat)));
        }
        else
        {
            // Between meals the window offers no meal.
            Assert.False(GameFixture.Shown(eat));
            Assert.True(GameFixture.Shown(Adv + "AdventureLGGrid/EnergyRecoveryLG(Clone)/EnergyRecoveryLG_Obj_EatDisable"));
        }

        // 12008: the eight prizes face up.
        Tab("Adventure_LotterySMItem_btn");
        Assert.True(game.StepUntil(() => GameFixture.Label(Lot + "AdventureLottery_Lbl_NameOrNum8") == "Gold"));
        Assert.Equal("100", GameFixture.Label(Lot + "AdventureLottery_Lbl_Num8"));
        Assert.Equal("Stamina Pill", GameFixture.Label(Lot + "AdventureLottery_Lbl_NameOrNum3"));
        // The draw button turns the cards face down; the eighth card drawn (12009 {index:7}) gives 100 gold.
        Assert.True(GameFixture.Click(Lot + "Adventure_Btn_LotteryBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Lot + "AdventureLottery_Btn_DeActive8")));
        game.Step(3);
        Assert.True(GameFixture.Click(Lot + "AdventureLottery_Btn_DeActive8"));
        Assert.True(game.StepUntil(() => game.Sent(12009).Count > 0 && GameFixture.Shown(Lot + "AdventureLottery_Sprt_HaveReceive8")));
        Assert.Equal("{\"cmd\":12009,\"index\":7}", game.Sent(12009).Single().Text);
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 100));
        Assert.False(GameFixture.Shown(Lot + "AdventureLottery_Sprt_HaveReceive1"));
        // The day's draw is taken: the draw button says so and nothing goes out.
        Assert.True(GameFixture.Click(Lot + "Adventure_Btn_LotteryBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "No draws left today."));
        Assert.Single(game.Sent(12009));
        CloseAdventure();
    }

    /// <summary>The pool takes bets only from 08:00 to 10:00 of its clock: the test sets the server stand-in's clock
    /// (PoolClock) there, the only way a test reaches the bet at any hour.</summary>
    [Fact]
    public void Job65_AJackpotBetOnAStatShowsInThePoolAndTheTopThreeAndAChangeWaitsForItsWindow()
    {
        game.Server.PoolClock = new TimeSpan(9, 30, 0);
        OpenAdventure();
        // 14037: the pool's 100000 gold over 99 bets.
        Tab("Adventure_JackPotSMItem_btn");
        Assert.True(game.StepUntil(() => GameFixture.Label(Pot + "AdventureJackPot_Label_GoldPercent") == "1010" && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Pot + "AdventureJackPot_Btn_Bet"));
        Assert.True(game.Opened("ChoosePackPotDialog(Clone)"));
        game.Step(0.6f);
        Assert.True(GameFixture.Click("ChoosePackPotDialog(Clone)/ChoosePackPotDialog_Btn_Attack"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You bet on 攻击."));
        Assert.Equal("{\"cmd\":14039,\"index\":2,\"type\":1}", game.Sent(14039).Single().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ChoosePackPotDialog(Clone)") && Manager<JackPotVo>.GetIns().choice == 2));
        // The bet taken, the pool is asked again (14037): the panel shows the bet.
        Assert.True(game.StepUntil(() => GameFixture.Label(Pot + "AdventureJackPot_Sprite_Selected") == "[00f050]攻击[-]" && !WndMgr.Instance().GetShowing()));
        // The top three (14038): the last round's winners, the bets' shares with this one.
        Assert.True(GameFixture.Click(Pot + "AdventureJackPot_Label_Top3"));
        Assert.True(game.Opened("JackPotTopThree(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label("JackPotTopThree(Clone)/JackPotTopThree_Label_Name1") == "Lan"));
        Assert.Equal("31%", GameFixture.Label("JackPotTopThree(Clone)/JackPotTopThree_Lbl_Attack"));
        Assert.True(GameFixture.Click("JackPotTopThree(Clone)/JackPotTopThree_Collider"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("JackPotTopThree(Clone)") && GameFixture.Shown(Pot + "AdventureJackPot_Btn_Change") && !WndMgr.Instance().GetShowing()));
        // A change before the first change window (10:00): the dialog says so and sends nothing.
        Assert.True(GameFixture.Click(Pot + "AdventureJackPot_Btn_Change"));
        Assert.True(game.Opened("ChoosePackPotDialog(Clone)"));
        game.Step(0.6f);
        Assert.True(GameFixture.Click("ChoosePackPotDialog(Clone)/ChoosePackPotDialog_Btn_Hp"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "未到改签时间"));
        Assert.Single(game.Sent(14039));
        Assert.True(GameFixture.Click("ChoosePackPotDialog(Clone)/ChoosePackPotDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ChoosePackPotDialog(Clone)")));
        CloseAdventure();
    }

    const string Turn = Adv + "AdventureLGGrid/Adventure_TurnSoul(Clone)/";

    [Fact]
    public void Job67_SoulsSoldBuyInTheMysteriousShopAndAHeroAtTheTenthBreakthroughAdvances()
    {
        OpenAdventure();
        int souls = Manager<SoulMgr>.GetIns().GetSoul(73400).soulCount, soul = PlayerInfo.GetIns().soulValue, gold = PlayerInfo.GetIns().gold;
        // The soul sale: a Halberdier's soul sold (14053) gives 28 soul.
        Tab("Adventure_Soul_btn");
        Assert.True(game.StepUntil(() => GameFixture.Shown(Soul + "AdventureSoul_tbl/b10000/condense_soul_btn")));
        string row = Enumerable.Range(10000, 8).Select(n => Soul + "AdventureSoul_tbl/b" + n + "/").First(r => (GameFixture.Label(r + "condense_soul_name") ?? "").EndsWith("Halberdier"));
        Assert.Equal("28", GameFixture.Label(row + "condense_num"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(row + "condense_soul_btn"));
        Assert.True(game.Opened("DialogInput(Clone)"));
        game.Step(0.5f);
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You gain 28 soul."));
        Assert.Equal("{\"cmd\":14053,\"resid\":73400,\"count\":1}", game.Sent(14053).Last().Text);
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "condense_soul_num") == (souls - 1).ToString()));
        Assert.Equal((soul + 28).ToString(), GameFixture.Label(Soul + "AdventureSoul_count"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DialogInput(Clone)") && !WndMgr.Instance().GetShowing()));
        // The shop (14054) from the soul tab: an Energy Pill for 20 soul (14057) comes into the bag (10650), the soul left shows (10500, 14058).
        int pills = Manager<PackageMgr>.GetIns().GetPropCount(71920);
        Assert.True(GameFixture.Click(Soul + "AdventureSoul_btn"));
        Assert.True(game.StepUntil(() => (GameFixture.Label(Shop + "1/MysteriousShop_Lable_ExchangeName") ?? "").EndsWith("Energy Pill") && !WndMgr.Instance().GetShowing()));
        Assert.Equal("20", GameFixture.Label(Shop + "1/MysteriousShop_Lable_ExchangeNeedSoul"));
        Assert.True(GameFixture.Click(Shop + "1/MysteriousShop_Btn_Exchange"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Exchanged."));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Shop + "1/MysteriousShop_Sprite_HaveExchangedIcon") && !GameFixture.Shown(Shop + "1/MysteriousShop_Btn_Exchange")));
        Assert.Equal((soul + 8).ToString(), GameFixture.Label(Adv + "AdventureLGGrid/Adventure_MysteriousShop(Clone)/MysteriousShop_Label_HaveSoulCount"));
        Assert.True(game.StepUntil(() => Manager<PackageMgr>.GetIns().GetPropCount(71920) == pills + 1 && !WndMgr.Instance().GetShowing()));
        // 500 soul for the Training Pill, more than the player has: a dialog offers the soul sale, nothing goes out.
        Assert.True(GameFixture.Click(Shop + "3/MysteriousShop_Btn_Exchange"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.Equal("Not enough soul.", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.Single(game.Sent(14057));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !WndMgr.Instance().GetShowing()));
        // A refresh (14056) takes 20 gold and brings the next set.
        Assert.True(GameFixture.Click(Adv + "AdventureLGGrid/Adventure_MysteriousShop(Clone)/MysteriousShop_Btn_RefreshBtn"));
        Assert.True(game.StepUntil(() => (GameFixture.Label(Shop + "1/MysteriousShop_Lable_ExchangeName") ?? "").EndsWith("Stamina Pill") && PlayerInfo.GetIns().gold == gold - 20));
        Assert.False(GameFixture.Shown(Shop + "3"));

        // The advance tab: the empty hero frame lists the preset Blade Master (quality 4, breakthrough 10, out of the lineup).
        int trainingPills = Manager<PackageMgr>.GetIns().GetPropCount(71904);
        Tab("Adventure_TurnSoulSMItem_btn");
        Assert.True(game.StepUntil(() => GameFixture.Shown(Turn + "TurnSoul_Btn_NeedSoulNullHighFrame") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Turn + "TurnSoul_Btn_NeedSoulNullHighFrame"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(game.StepUntil(() => (GameFixture.Label("Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/DiscipleFilterItem_Lbl_Name") ?? "").Contains("Blade Master") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/DiscipleFilterItem_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Filter(Clone)")));
        // He turns into a Sword Saint with two Halberdier souls, a Training Pill and a Dragon Bone, all at hand.
        Assert.Equal("觉醒层次:10", GameFixture.Label(Turn + "TurnSoul_Label_CengCi"));
        Assert.Equal("[FFA000]Sword Saint", GameFixture.Label(Turn + "TurnSoul_Label_GetSoulName"));
        Assert.Equal(new[] { "[00A6FF]Halberdier 2", "[00F050]Training Pill 1", "[FF14F0]Dragon Bone 1" }, Enumerable.Range(1, 3).Select(n =>
            GameFixture.Label(Turn + "Adventure_Label_NeedMaterialsName" + n) + " " + GameFixture.Label(Turn + "Adventure_Label_NeedMaterialsNum" + n)));
        Assert.False(GameFixture.Shown(Turn + "Adventure_Btn_NoEnoughTurnSoul"));
        // 14016: the materials go (10530, 10650, 10592), the Blade Master leaves (10550), the Sword Saint comes (10540)
        // and his info shows once the window's effect has played.
        Assert.True(GameFixture.Click(Turn + "Adventure_Btn_TurnSoul"));
        Assert.True(game.Opened("FollowerInfo(Clone)"));
        Assert.Equal("{\"cmd\":14016,\"instId\":4}", game.Sent(14016).Single().Text);
        Assert.Equal("[FFA000]Sword Saint", GameFixture.Label("FollowerInfo(Clone)/FollowerInfo_Lbl_Name"));
        Assert.NotNull(Manager<FollowerMgr>.GetIns().GetFoll(73600));
        Assert.Null(Manager<FollowerMgr>.GetIns().GetFoll(73500));
        Assert.Equal(souls - 3, Manager<SoulMgr>.GetIns().GetSoulCount(73400));
        Assert.Equal(trainingPills - 1, Manager<PackageMgr>.GetIns().GetPropCount(71904));
        Assert.Equal(0, Manager<MaterialMgr>.GetIns().GetMaterialCount(70601, 1));
        Assert.True(GameFixture.Click("FollowerInfo(Clone)/1_FollowerInfo_Btn_Exit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FollowerInfo(Clone)")));
        Assert.Equal("[FFA000]Sword Saint", GameFixture.Label(Turn + "TurnSoul_Label_GetSoulName"));
        CloseAdventure();
    }
}
