using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Story stages (Society, SocietyChild), a stage battle played to its result (FightingInformation), a sweep, energy and fights of the day bought, the chapter's reward.</summary>
public partial class Jobs
{
    const string Story = "Society(Clone)/Society_Tbl_SubLevers/";

    void BackHomeFromStory()
    {
        Assert.True(game.StepUntil(() => GameFixture.Tip() == null));
        HomeFrom("Society(Clone)");
    }

    [Fact]
    public void Job40_TheStoryShowsTheChapterAndItsFirstStageAndTheStageWindowItsTiers()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        // 10034 (no stage fought yet): the chapter row of ToggleChapter, its first stage from the Toggle row.
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Name") == "[FFFFFF]Village gate"));
        Assert.NotEmpty(game.Sent(10034));
        Assert.Equal("[FFD200]Chapter 1", GameFixture.Label("Society(Clone)/Society_Grd_Lever/LeversItem(Clone)/LeversItem_Lbl_BtnNormal"));
        Assert.Equal("The sect is attacked.", GameFixture.Label(Story + "a_Infor/SubLeversInfor_Lbl_Infor"));
        Assert.Equal("0/6", GameFixture.Label(Story + "x_Eat/star_allcount"));
        Assert.Equal("今日挑战次数:0/10", GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Num"));
        Assert.False(GameFixture.Shown(Story + "b_140002"));

        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Story + "b_140001/SubLeversItem_Btn_Type"));
        Assert.True(game.Opened("SocietyChild(Clone)"));
        const string C = "SocietyChild(Clone)/";
        Assert.Equal("Village gate", GameFixture.Label(C + "socbg_top_title_text"));
        Assert.Equal("100", GameFixture.Label(C + "soc_fight1_silver"));
        Assert.Equal("130", GameFixture.Label(C + "soc_fight2_silver"));
        // No star yet: only the first tier can be fought; the window refuses the second before sending.
        Assert.True(GameFixture.Click(C + "soc_fight2_btn_fight"));
        Assert.Equal(BaseData.GetInst().GetTips(201100), GameFixture.Tip());
        Assert.Empty(game.Sent(10190));

        Assert.True(GameFixture.Click(C + "soc_child_close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SocietyChild(Clone)")));
        BackHomeFromStory();
    }

    /// <summary>From the home page: the story, then the first stage's window.</summary>
    void OpenFirstStage()
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "b_140001/SubLeversItem_Btn_Type") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Story + "b_140001/SubLeversItem_Btn_Type"));
        Assert.True(game.Opened("SocietyChild(Clone)"));
    }

    [Fact]
    public void Job42_AStageFightPlaysItsBattleToTheEndAndShowsTheRewardsAndTheStar()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        long silver = long.Parse(GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        int energy = PlayerInfo.GetIns().curforce;
        OpenFirstStage();
        int sent = game.Sent(10190).Count;
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fight"));
        // The battle script (11000) plays the lineup's heroes against the stage's monster on the engine loop to its end.
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/monsterCard1/name_card") == "Bandit"));
        foreach (FollowerOnLineVo f in Manager<LineUpMgr>.GetIns().GetList(0))
            Assert.Equal(BaseData.GetInst().GetMixData(f.ResID)["name"].ToString(), GameFixture.Label("BattleContent/Selfs/selfCard" + (f.Position + 1) + "/name_card"));
        Assert.Equal(sent + 1, game.Sent(10190).Count);
        // The Swordsman strikes with his Sword Art at his first turn: the skill's effect plays on FXContent.
        Assert.True(game.StepUntil(() => GameFixture.Shown("FXContent/Sword Art(Clone)")));
        // The monster dies: its death effect is placed where it stood (sized by FXContent's FXPlayer) and goes again.
        const string Death = "BattleContent/Enemies/zhan_dou_si_wang(Clone)";
        Assert.True(game.StepUntil(() => GameFixture.Shown(Death)));
        Assert.True(game.StepUntil(() => !GameFixture.Shown(Death) && GameFixture.Shown("BattleContent")));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)"), 120));
        // The result window shows the 10810 rewards: silver and experience, each disciple's share.
        const string F = "FightingInformation(Clone)/";
        Assert.Equal("100", GameFixture.Label(F + "FI_Lb_Silvernum"));
        Assert.Equal("20", GameFixture.Label(F + "FI_Lb_Honornum"));
        Assert.Equal("[FFFFFF]Swordsman", GameFixture.Label(F + "FI_obj_follInformation/FightingInfoItem(Clone)/FI_Lb_follName"));
        Assert.Equal("20", GameFixture.Label(F + "FI_obj_follInformation/FightingInfoItem(Clone)/FI_Lb_follnum"));
        Assert.True(GameFixture.Click(F + "FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && !GameFixture.Shown("BattleContent")));
        // Back on the stages: the first star, a fight counted, the next stage open; silver up, energy down.
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Num") == "今日挑战次数:1/10"));
        Assert.Equal("Toggle81", Device.Find(Story + "b_140001/SubLeversItem_Obj_Star1").GetComponent<UISprite>().spriteName);
        Assert.True(GameFixture.Shown(Story + "b_140002"));
        Assert.Equal((silver + 100).ToString(), GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        Assert.Equal((energy - 5).ToString(), GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Energy"));
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_child_close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SocietyChild(Clone)")));
        BackHomeFromStory();
    }

    [Fact]
    public void Job43_ASweepOfTheClearedStageRepeatsItAsOftenAsTheEnergyAllows()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        long silver = long.Parse(GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        int energy = PlayerInfo.GetIns().curforce;
        OpenFirstStage();
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        // The sweep button of the starred tier: as many fights as the energy pays for (5 each), fewer than the fights left today.
        int count = System.Math.Min(energy / 5, 9);
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fights"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)")));
        Assert.Contains("\"count\":" + count, game.Sent(10191).Last().Text);
        Assert.Equal((100 * count).ToString(), GameFixture.Label("FightingInformation(Clone)/FI_Lb_Silvernum"));
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)")));
        // The stage window closed for the sweep; the stages show the fights counted.
        Assert.Equal(energy - 5 * count, PlayerInfo.GetIns().curforce);
        Assert.Equal((silver + 100 * count).ToString(), GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Num") == "今日挑战次数:" + (1 + count) + "/10"));
        Assert.False(GameFixture.Shown("SocietyChild(Clone)"));
        BackHomeFromStory();
    }

    /// <summary>From the story: a stage's window, its first tier fought, the result window closed.</summary>
    void FightFirstTier(string stage)
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + stage + "/SubLeversItem_Btn_Type") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Story + stage + "/SubLeversItem_Btn_Type"));
        Assert.True(game.Opened("SocietyChild(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fight"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)"), 120));
    }

    [Fact]
    public void Job45_TheLastStageOfAChapterPassesItAndItsStoryPlays()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        // The chapter's reward box wants every star first: refused before sending.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "x_Eat/SubLeverEatBtnItem_Btn_CanNotEat") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Story + "x_Eat/SubLeverEatBtnItem_Btn_CanNotEat"));
        Assert.Equal(BaseData.GetInst().GetTips(201019), GameFixture.Tip());
        Assert.Empty(game.Sent(10300));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == null));
        // The chapter's second and last stage won: closing the result plays the chapter's story (ToggleStory 520).
        FightFirstTier("b_140002");
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.Opened("ToggleStory(Clone)"));
        Assert.Equal("The bandits flee to their fort.", GameFixture.Label("ToggleStory(Clone)/ToggleStory_Lbl_Dialogue"));
        Assert.True(GameFixture.Click("ToggleStory(Clone)/ToggleStory_Collosion"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ToggleStory(Clone)") && !GameFixture.Shown("BattleContent")));
        // The chapter passed: its story can be replayed, the next chapter opens, two of six stars.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "y_Story")));
        Assert.Equal("2/6", GameFixture.Label(Story + "x_Eat/star_allcount"));
        Assert.True(GameFixture.Click(Story + "y_Story"));
        Assert.True(game.Opened("ToggleStory(Clone)"));
        Assert.True(GameFixture.Click("ToggleStory(Clone)/ToggleStory_Collosion"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ToggleStory(Clone)")));
        BackHomeFromStory();
    }

    [Fact]
    public void Job46_AFightTheLineupIsTooWeakForIsLostAndChangesNothing()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        string silver = GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver");
        string energy = GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Energy");
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        // The story opens on chapter 2 (reached by passing chapter 1): its first stage's chief beats the lineup.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "b_140003") && GameFixture.Label(Story + "a_Infor/SubLeversInfor_Lbl_Infor") == "The bandits hold a fort."));
        FightFirstTier("b_140003");
        const string F = "FightingInformation(Clone)/";
        Assert.True(GameFixture.Shown(F + "FI_Lb_FailureInformation"));
        Assert.False(GameFixture.Shown(F + "FI_obj_follInformation"));
        Assert.Equal("0", GameFixture.Label(F + "FI_Lb_Silvernum"));
        Assert.True(GameFixture.Click(F + "FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && !GameFixture.Shown("BattleContent")));
        // No star, no fight counted, no silver, no energy taken.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "b_140003")));
        Assert.Equal("今日挑战次数:0/10", GameFixture.Label(Story + "b_140003/SubLeversItem_Lbl_Num"));
        Assert.Equal("Toggle82", Device.Find(Story + "b_140003/SubLeversItem_Obj_Star1").GetComponent<UISprite>().spriteName);
        Assert.Equal(silver, GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        Assert.Equal(energy, GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Energy"));
        BackHomeFromStory();
    }

    [Fact]
    public void Job47_AStageWithNoFightsLeftTodayBuysThemBackForGoldAndTheyAreSweptAsFarAsTheEnergyGoes()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        // Back to chapter 1: its second stage swept to its ten fights of the day.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "b_140003") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Society(Clone)/Society_Grd_Lever/LeversItem(Clone)/LeversItem_Obj_BtnNormal"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "b_140002/SubLeversItem_Btn_Type") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Story + "b_140002/SubLeversItem_Btn_Type"));
        Assert.True(game.Opened("SocietyChild(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("战9次", GameFixture.Label("SocietyChild(Clone)/soc_fight1_count"));
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fights"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)")));
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140002/SubLeversItem_Lbl_Num") == "今日挑战次数:10/10"));
        // A fight now offers the day's fights back (the first time 10 gold); OK sends 14051 and the window says so.
        int gold = PlayerInfo.GetIns().gold, fights = game.Sent(10190).Count;
        Assert.True(GameFixture.Click(Story + "b_140002/SubLeversItem_Btn_Type"));
        Assert.True(game.Opened("SocietyChild(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fight"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.Equal("重置次数", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Title"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == BaseData.GetInst().GetTips(201251)));
        Assert.Equal("{\"cmd\":14051,\"toggleId\":140002}", game.Sent(14051).Last().Text);
        Assert.Equal(gold - 10, PlayerInfo.GetIns().gold);
        Assert.Equal(fights, game.Sent(10190).Count);
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140002/SubLeversItem_Lbl_Num") == "今日挑战次数:0/10"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !WndMgr.Instance().GetShowing()));
        // Swept again, the fights are fewer than those bought: as many as the energy pays for, less than a fight's is left.
        int energy = PlayerInfo.GetIns().curforce;
        Assert.True(energy / 5 < 10);
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fights"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)")));
        Assert.Contains("\"count\":" + energy / 5, game.Sent(10191).Last().Text);
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && PlayerInfo.GetIns().curforce == energy % 5));
        BackHomeFromStory();
    }

    /// <summary>From the home page: the story back on chapter 1 (it opens on the chapter reached, chapter 2), then a stage's window.</summary>
    void OpenChapter1Stage(string stage)
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "b_140003") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Society(Clone)/Society_Grd_Lever/LeversItem(Clone)/LeversItem_Obj_BtnNormal"));
        OpenStage(stage);
    }

    void OpenStage(string stage)
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + stage + "/SubLeversItem_Btn_Type") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Story + stage + "/SubLeversItem_Btn_Type"));
        Assert.True(game.Opened("SocietyChild(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    /// <summary>In the stage's window: a tier (1-3) fought to its result window.</summary>
    void FightTier(int tier)
    {
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight" + tier + "_btn_fight"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)"), 120));
    }

    [Fact]
    public void Job48_AFightWithTooLittleEnergyOffersEnergyAndAHarderTierWonDropsAHerosSouls()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        int souls = Manager<SoulMgr>.GetIns().GetSoulCount(73190), energy = PlayerInfo.GetIns().curforce;
        int gold = PlayerInfo.GetIns().gold, bought = PlayerInfo.GetIns().timesBuyEnergy, fights = game.Sent(10190).Count, used = game.Sent(10491).Count;
        OpenChapter1Stage("b_140002");
        // A fight costs 5, more than Job47's sweep left: the window offers energy instead (after loading the bag for the pills).
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight2_btn_fight"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.Equal("0个", GameFixture.Label("Dialog(Clone)/Energy_lbl_2"));
        // "使用" with no pill (Job29 used the player's one): refused before sending.
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.Equal(BaseData.GetInst().GetTips(201427), GameFixture.Tip());
        Assert.Equal(used, game.Sent(10491).Count);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == null && !GameFixture.Shown("Dialog(Clone)")));
        // "购买" (10370): the n-th purchase's gold for 60 energy; the stage window says so and redraws; no fight went out.
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight2_btn_fight"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Exit"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == BaseData.GetInst().GetTips(201250)));
        Assert.Equal(energy + 60, PlayerInfo.GetIns().curforce);
        Assert.Equal(gold - 10 * (bought + 1), PlayerInfo.GetIns().gold);
        Assert.Equal(fights, game.Sent(10190).Count);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !WndMgr.Instance().GetShowing()));
        // The second tier of the second stage (one star) drops two Spearman souls (10190 resid, count): closing the result shows them (Drop2).
        FightTier(2);
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.Opened("Drop2(Clone)"));
        Assert.Equal(GameTools.GetColorByQuality(3) + "Spearman碎片", GameFixture.Label("Drop2(Clone)/Drop2_Lbl_Name"));
        Assert.Equal("2", GameFixture.Label("Drop2(Clone)/Drop2_Lbl_Num"));
        Assert.True(game.StepUntil(() => Manager<SoulMgr>.GetIns().GetSoulCount(73190) == souls + 2));
        Assert.True(GameFixture.Click("Drop2(Clone)/Drop2_DialogCloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Drop2(Clone)") && !GameFixture.Shown("BattleContent")));
        // The third tier (two stars) drops nothing: back on the stages, three stars.
        OpenStage("b_140002");
        FightTier(3);
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && !GameFixture.Shown("BattleContent")));
        Assert.False(GameFixture.Shown("Drop2(Clone)"));
        Assert.True(game.StepUntil(() => Device.Find(Story + "b_140002/SubLeversItem_Obj_Star3")?.GetComponent<UISprite>().spriteName == "Toggle81"));
        BackHomeFromStory();
    }

    [Fact]
    public void Job49_EveryStageOnThreeStarsClaimsTheChaptersRewardOnce()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        OpenChapter1Stage("b_140001");
        if (GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Num") == "今日挑战次数:10/10")
        {
            // The first stage's fights of today went to Job43's sweep: bought back (14051).
            Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight2_btn_fight"));
            Assert.True(game.Opened("Dialog(Clone)"));
            game.Step(0.5f);
            Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
            Assert.True(game.StepUntil(() => GameFixture.Tip() == BaseData.GetInst().GetTips(201251)));
            Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !WndMgr.Instance().GetShowing()));
        }
        FightTier(2);
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && !GameFixture.Shown("BattleContent")));
        OpenStage("b_140001");
        FightTier(3);
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && !GameFixture.Shown("BattleContent")));
        // Six of six stars: the chapter's box (10300) gives its ToggleChapter rewards, shown rising and in the award window.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Story + "x_Eat/SubLeverEatBtnItem_Btn_CanEat") && !WndMgr.Instance().GetShowing()));
        Assert.Equal("6/6", GameFixture.Label(Story + "x_Eat/star_allcount"));
        int gold = PlayerInfo.GetIns().gold, silver = PlayerInfo.GetIns().silver;
        int pills = Manager<PackageMgr>.GetIns().GetPropCount(71920);
        Assert.True(GameFixture.Click(Story + "x_Eat/SubLeverEatBtnItem_Btn_CanEat"));
        Assert.True(game.Opened("ReceiveAward(Clone)"));
        Assert.Equal("{\"cmd\":10300,\"chapter\":150001}", game.Sent(10300).Last().Text);
        Assert.True(game.StepUntil(() => GameFixture.Label("Society(Clone)/4_RewardItem(Clone)/rewardDes_RewardItem") == "Gold × 20"));
        Assert.Equal("Chapter 1", GameFixture.Label("ReceiveAward(Clone)/ReceiveAward_WinTitle"));
        Assert.True(game.StepUntil(() => Manager<PackageMgr>.GetIns().GetPropCount(71920) == pills + 1 && PlayerInfo.GetIns().gold == gold + 20));
        Assert.Equal(silver + 500, PlayerInfo.GetIns().silver);
        Assert.False(GameFixture.Shown(Story + "x_Eat/SubLeverEatBtnItem_Btn_CanEat"));
        Assert.True(GameFixture.Click("ReceiveAward(Clone)/ReceiveAward_AwardCloseButton"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ReceiveAward(Clone)")));
        BackHomeFromStory();
    }

    [Fact]
    public void Job49a_ASweepOfADroppingTierShowsItsRewardsAfterTheResult()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        int souls = Manager<SoulMgr>.GetIns().GetSoulCount(73190);
        OpenChapter1Stage("b_140002");
        // The second tier swept (10191) as often as the energy and the fights left allow: its souls for each (reward), shown after the result (RewardsShow).
        int count = System.Math.Min(PlayerInfo.GetIns().curforce / 5, 10 - Manager<ToggleMgr>.GetIns().GetToggle(140002).count);
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight2_btn_fights"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)")));
        Assert.Contains("\"hardState\":1,\"count\":" + count, game.Sent(10191).Last().Text);
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.Opened("RewardsShow(Clone)"));
        const string Row = "RewardsShow(Clone)/rewardsShow_tbl/0_rewardDropItem(Clone)/";
        Assert.Equal(GameTools.GetColorByQuality(3) + "Spearman 碎片", GameFixture.Label(Row + "rewardDrop_text_NameLb"));
        Assert.Equal("数量:" + 2 * count, GameFixture.Label(Row + "rewardDrop_text_NumLb"));
        Assert.True(game.StepUntil(() => Manager<SoulMgr>.GetIns().GetSoulCount(73190) == souls + 2 * count));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("RewardsShow(Clone)/RewardShow_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RewardsShow(Clone)") && !WndMgr.Instance().GetShowing()));
        BackHomeFromStory();
    }

    [Fact]
    public void Job49b_AFightWithTooLittleEnergyUsesTheChaptersEnergyPill()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        int pills = Manager<PackageMgr>.GetIns().GetPropCount(71920), fights = game.Sent(10190).Count;
        Assert.True(pills > 0);
        // The first stage swept as far as the energy goes (fewer than its fights left); the pill of chapter 1's reward (Job49) is in the bag.
        OpenChapter1Stage("b_140001");
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fights"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)")));
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && PlayerInfo.GetIns().curforce < 5));
        int energy = PlayerInfo.GetIns().curforce;
        OpenStage("b_140001");
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fight"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.Equal(pills + "个", GameFixture.Label("Dialog(Clone)/Energy_lbl_2"));
        // "使用" (10491): the pill's 20 energy; the stage window says so (type 3) and redraws; no fight went out.
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == BaseData.GetInst().GetTips(201250)));
        Assert.Equal("{\"cmd\":10491,\"resid\":71920}", game.Sent(10491).Last().Text);
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().curforce == energy + 20 && Manager<PackageMgr>.GetIns().GetPropCount(71920) == pills - 1));
        Assert.Equal(fights, game.Sent(10190).Count);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)")));
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_child_close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SocietyChild(Clone)")));
        BackHomeFromStory();
    }
}
