using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 13: story stages (Society, SocietyChild), a stage battle played to its result (FightingInformation), a sweep, and the server's rules for a stage fight.</summary>
public partial class Jobs
{
    const string Story = "Society(Clone)/Society_Tbl_SubLevers/";

    void BackHomeFromStory()
    {
        Assert.True(game.StepUntil(() => GameFixture.Tip() == null));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Society(Clone)")));
        game.Step(1);
    }

    [Fact]
    public void Job40_TheStoryShowsTheChapterAndItsFirstStageAndTheStageWindowItsTiers()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        // 10034 (no stage fought yet): the chapter row of ToggleChapter, its first stage from the Toggle row.
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Name") == "[[FFFFFF]]Village gate"));
        Assert.NotEmpty(game.Sent(10034));
        Assert.Equal("[[FFD200]]]]Chapter 1", GameFixture.Label("Society(Clone)/Society_Grd_Lever/LeversItem(Clone)/LeversItem_Lbl_BtnNormal"));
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

    [Fact]
    public void Job41_TheServerRefusesAStageNotReachedAndASweepOfAnUnclearedStage()
    {
        // The second stage before the first is cleared, and a sweep with no star: refused with the server's tip.
        object energy = game.Server.Players.ByUserId("player1").Player["curforce"];
        SessionMgr.Instance().SendToggleRush(140002, 0);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "No such stage."));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == null));
        SessionMgr.Instance().SendRepeatedToggleRush(140001, 0, 3);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "No such stage."));
        Assert.Single(game.Sent(10191));
        // Nothing was taken: the energy stays.
        Assert.Equal(energy, game.Server.Players.ByUserId("player1").Player["curforce"]);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == null));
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
        long energy = long.Parse(GameServer.Json.Text(game.Server.Players.ByUserId("player1").Player["curforce"]));
        OpenFirstStage();
        int sent = game.Sent(10190).Count;
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fight"));
        // The battle script (11000) plays against the stage's monster on the engine loop to its end.
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/monsterCard1/name_card") == "Bandit"));
        Assert.Equal(sent + 1, game.Sent(10190).Count);
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)"), 120));
        // The result window shows the 10810 rewards: silver and experience, each disciple's share.
        const string F = "FightingInformation(Clone)/";
        Assert.Equal("100", GameFixture.Label(F + "FI_Lb_Silvernum"));
        Assert.Equal("20", GameFixture.Label(F + "FI_Lb_Honornum"));
        Assert.Equal("[[FFFFFF]]Swordsman", GameFixture.Label(F + "FI_obj_follInformation/FightingInfoItem(Clone)/FI_Lb_follName"));
        Assert.Equal("20", GameFixture.Label(F + "FI_obj_follInformation/FightingInfoItem(Clone)/FI_Lb_follnum"));
        Assert.True(GameFixture.Click(F + "FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)") && !GameFixture.Shown("BattleContent")));
        // Back on the stages: the first star, a fight counted, the next stage open; silver up, energy down.
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Num") == "今日挑战次数:1/10"));
        Assert.Equal("Toggle81", Device.Find(Story + "b_140001/SubLeversItem_Obj_Star1").GetComponent<UISprite>().spriteName);
        Assert.True(GameFixture.Shown(Story + "b_140002"));
        Assert.Equal((silver + 100).ToString(), GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        Assert.Equal(energy - 5, long.Parse(GameServer.Json.Text(game.Server.Players.ByUserId("player1").Player["curforce"])));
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
        long energy = long.Parse(GameServer.Json.Text(game.Server.Players.ByUserId("player1").Player["curforce"]));
        OpenFirstStage();
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        // The sweep button of the starred tier: as many fights as the energy pays for (5 each), fewer than the fights left today.
        long count = System.Math.Min(energy / 5, 9);
        Assert.True(GameFixture.Click("SocietyChild(Clone)/soc_fight1_btn_fights"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("FightingInformation(Clone)")));
        Assert.Contains("\"count\":" + count, game.Sent(10191).Last().Text);
        Assert.Equal((100 * count).ToString(), GameFixture.Label("FightingInformation(Clone)/FI_Lb_Silvernum"));
        Assert.True(GameFixture.Click("FightingInformation(Clone)/FI_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FightingInformation(Clone)")));
        // The stage window closed for the sweep; the stages show the fights counted.
        Assert.Equal(energy - 5 * count, long.Parse(GameServer.Json.Text(game.Server.Players.ByUserId("player1").Player["curforce"])));
        Assert.Equal((silver + 100 * count).ToString(), GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Story + "b_140001/SubLeversItem_Lbl_Num") == "今日挑战次数:" + (1 + count) + "/10"));
        Assert.False(GameFixture.Shown("SocietyChild(Clone)"));
        BackHomeFromStory();
    }
}
