using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 13: story stages (Society, SocietyChild) and the server's rules for a stage fight.</summary>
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
}
