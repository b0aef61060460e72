using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of issue 11: lineup, disciples, breakthrough, training, inheritance, leader info.</summary>
public partial class Jobs
{
    const string View = "LineUp(Clone)/LineUp_Grid_Infor/0LineUpViewLG(Clone)/";

    [Fact]
    public void Job20_AHeroIsPlacedOnAnEmptyLineupSlotFromTheFilterList()
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_LineUp"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(View + "LineUpViewItem_Obj_Foll3")));
        game.Step(1.5f);
        // The empty third slot lists the one hero out of the lineup (from 14017's raw list).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll3"));
        Assert.True(game.Opened("Filter(Clone)"));
        string item = "Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/";
        Assert.StartsWith("[[FFFFFF]]Monk", GameFixture.Label(item + "DiscipleFilterItem_Lbl_Name"));
        GameFixture.Click("Filter(Clone)/Filter_Btn_Ok");
        Assert.True(game.StepUntil(() => GameFixture.Label(View + "LineUpViewItem_Lbl_FollName3") == "[[FFFFFF]]Monk"));
        Assert.Contains("\"srcid\":3,\"targetid\":0,\"type\":0,\"position\":2", game.Sent(10100).Single().Text);
        Assert.Equal(3, Manager<LineUpMgr>.GetIns().GetLineUpListVo(0).Count());

        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        game.Step(1);
    }
}
