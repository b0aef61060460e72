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
        OpenLineup();
        // The empty third slot lists the one hero out of the lineup (from 14017's raw list).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll3"));
        Assert.True(game.Opened("Filter(Clone)"));
        string item = "Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/";
        Assert.StartsWith("[[FFFFFF]]Monk", GameFixture.Label(item + "DiscipleFilterItem_Lbl_Name"));
        GameFixture.Click("Filter(Clone)/Filter_Btn_Ok");
        Assert.True(game.StepUntil(() => SlotName(3) == "[[FFFFFF]]Monk"));
        Assert.Contains("\"srcid\":3,\"targetid\":0,\"type\":0,\"position\":2", game.Sent(10100).Single().Text);
        Assert.Equal(3, Manager<LineUpMgr>.GetIns().GetLineUpListVo(0).Count());

        BackHome();
    }

    void OpenLineup()
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_LineUp"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(View + "LineUpViewItem_Obj_Foll3")));
        game.Step(1.5f);
    }

    void BackHome()
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        game.Step(1);
    }

    static string SlotName(int n) { return GameFixture.Label(View + "LineUpViewItem_Lbl_FollName" + n); }

    [Fact]
    public void Job21_TwoHeroesInTheLineupSwapPlaces()
    {
        OpenLineup();
        Assert.Equal("[[FFFFFF]]Swordsman", SlotName(1));
        // Choosing the first hero shows the swap button on the other slots.
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll1"));
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2/LineUpViewItem_Obj_FollBtnPanel2/LineUpViewItem_Btn_FollTrans2"));
        Assert.True(game.StepUntil(() => SlotName(2) == "[[FFFFFF]]Swordsman"));
        Assert.Equal("[[FFFFFF]]Archer", SlotName(1));
        Assert.Contains("\"srcid\":1,\"targetid\":2,\"type\":0,\"position\":1", game.Sent(10090).Single().Text);
        BackHome();
    }

    [Fact]
    public void Job22_HeroesLeaveTheLineupButTheLastOneStays()
    {
        OpenLineup();
        // The Monk (third) and the Archer (first) leave; the Swordsman keeps his gear for the equipment jobs.
        foreach (int n in new[] { 3, 1 })
        {
            Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll" + n));
            Assert.True(GameFixture.Click(View + $"LineUpViewItem_Obj_Foll{n}/LineUpViewItem_Obj_FollBtnPanel{n}/LineUpViewItem_Btn_FollUnLoad{n}"));
            Assert.True(game.StepUntil(() => SlotName(n) == ""));
        }
        Assert.Equal("[[FFFFFF]]Swordsman", SlotName(2));
        Assert.Equal(1, Manager<LineUpMgr>.GetIns().GetLineUpListVo(0).Count());
        Assert.Equal(new[] { "{\"cmd\":14035,\"instId\":3}", "{\"cmd\":14035,\"instId\":2}" }, game.Sent(14035).Select(r => r.Text));
        // The last hero can't leave: the code refuses before sending (tip 201244).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2"));
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2/LineUpViewItem_Obj_FollBtnPanel2/LineUpViewItem_Btn_FollUnLoad2"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "The lineup needs at least one disciple."));
        game.Step(0.5f);
        Assert.Equal(2, game.Sent(14035).Count);
        Assert.Equal("[[FFFFFF]]Swordsman", SlotName(2));
        BackHome();
    }

    [Fact]
    public void Job23_AHeroIsRecruitedFromSoulsAndTheListsUpdate()
    {
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn1_Foll"));
        Assert.True(game.Opened("Disciple(Clone)"));
        game.Step(2);   // the panel slides in
        Assert.True(GameFixture.Click("Disciple(Clone)/Disciple_Btn_SoulNormal"));
        string souls = "Disciple(Clone)/Disciple_Tbl_SoulTable/";
        Assert.True(game.StepUntil(() => GameFixture.Label(souls + "1SoulItem(Clone)/DiscipleItem_Soul_Lbl_Name") == "[[FFFFFF]]Spearman 碎片"));
        Assert.True(GameFixture.Click(souls + "1SoulItem(Clone)/DiscipleItem_Soul_Btn_Recruit"));
        Assert.True(game.Opened("Recruit(Clone)"));
        Assert.Equal("[[FFFFFF]]Spearman", GameFixture.Label("Recruit(Clone)/Recruit_Lbl_Name"));
        Assert.Contains("\"resid\":73190", game.Sent(10060).Single().Text);
        // The souls were used up (10520): the soul list keeps only the Halberdier, short of souls (the code's own limit).
        Assert.Equal("[[FFFFFF]]Halberdier 碎片", GameFixture.Label(souls + "0SoulItem(Clone)/DiscipleItem_Soul_Lbl_Name"));
        Assert.False(GameFixture.Shown(souls + "0SoulItem(Clone)/DiscipleItem_Soul_Btn_Recruit"));
        Assert.Equal("加6碎片可召唤", GameFixture.Label(souls + "0SoulItem(Clone)/DiscipleItem_Soul_Lbl_Tips"));
        Assert.False(GameFixture.Shown(souls + "1SoulItem(Clone)"));
        game.Step(3);   // the card drops in
        Assert.True(GameFixture.Click("Recruit(Clone)/3_Recruit_Btn_Continue"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Recruit(Clone)")));
        // The new hero is in the hero list (10540).
        Assert.True(GameFixture.Click("Disciple(Clone)/Disciple_Btn_FollNormal"));
        Assert.True(game.StepUntil(() => Enumerable.Range(0, 4).Any(i => GameFixture.Label($"Disciple(Clone)/Disciple_Tbl_FollTable/{i}DiscipleItem(Clone)/DiscipleItem_Foll_Lbl_Name") == "[[FFFFFF]]Spearman：[[FFFFFF]]1级")));
        BackHome();
    }
}
