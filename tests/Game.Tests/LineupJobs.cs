using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lineup, disciples, breakthrough, training, inheritance, leader info.</summary>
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
        Assert.StartsWith("[FFFFFF]Monk", GameFixture.Label(item + "DiscipleFilterItem_Lbl_Name"));
        Assert.True(GameFixture.Click(item + "DiscipleFilterItem_Ckb_Select"));
        GameFixture.Click("Filter(Clone)/Filter_Btn_Ok");
        Assert.True(game.StepUntil(() => SlotName(3) == "[FFFFFF]Monk"));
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

    /// <summary>Chooses the main lineup's slot and taps its Unload (14035): the slot empties.</summary>
    void Unload(int n)
    {
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll" + n));
        Assert.True(GameFixture.Click(View + $"LineUpViewItem_Obj_Foll{n}/LineUpViewItem_Obj_FollBtnPanel{n}/LineUpViewItem_Btn_FollUnLoad{n}"));
        Assert.True(game.StepUntil(() => SlotName(n) == ""));
    }

    [Fact]
    public void Job21_TwoHeroesInTheLineupSwapPlaces()
    {
        OpenLineup();
        Assert.Equal("[FFFFFF]Swordsman", SlotName(1));
        // Choosing the first hero shows the swap button on the other slots.
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll1"));
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2/LineUpViewItem_Obj_FollBtnPanel2/LineUpViewItem_Btn_FollTrans2"));
        Assert.True(game.StepUntil(() => SlotName(2) == "[FFFFFF]Swordsman"));
        Assert.Equal("[FFFFFF]Archer", SlotName(1));
        Assert.Contains("\"srcid\":1,\"targetid\":2,\"type\":0,\"position\":1", game.Sent(10090).Single().Text);
        BackHome();
    }

    [Fact]
    public void Job22_HeroesLeaveTheLineupButTheLastOneNeitherLeavesNorMoves()
    {
        OpenLineup();
        // The Monk (third) and the Archer (first) leave; the Swordsman keeps his gear for the equipment jobs.
        Unload(3);
        Unload(1);
        Assert.Equal("[FFFFFF]Swordsman", SlotName(2));
        Assert.True(game.StepUntil(() => Manager<LineUpMgr>.GetIns().GetLineUpListVo(0).Count() == 1));
        Assert.Equal(new[] { "{\"cmd\":14035,\"instId\":3}", "{\"cmd\":14035,\"instId\":2}" }, game.Sent(14035).Select(r => r.Text));
        // The last hero can't leave: the code refuses before sending (tip 201244).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2"));
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2/LineUpViewItem_Obj_FollBtnPanel2/LineUpViewItem_Btn_FollUnLoad2"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "The lineup needs at least one disciple."));
        game.Step(0.5f);
        Assert.Equal(2, game.Sent(14035).Count);
        Assert.Equal("[FFFFFF]Swordsman", SlotName(2));
        // Nor can he move (the button under the slot's move panel): tip 201088.
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll2/LineUpViewItem_Obj_FollBtnPanel2/LineUpViewItem_Obj_FollMovePanel2/LineUpViewItem_Btn_FollMove2"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "This disciple cannot leave the lineup."));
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
        Assert.True(game.StepUntil(() => GameFixture.Label(souls + "1SoulItem(Clone)/DiscipleItem_Soul_Lbl_Name") == "[FFFFFF]Spearman 碎片"));
        Assert.True(GameFixture.Click(souls + "1SoulItem(Clone)/DiscipleItem_Soul_Btn_Recruit"));
        Assert.True(game.Opened("Recruit(Clone)"));
        Assert.Equal("[FFFFFF]Spearman", GameFixture.Label("Recruit(Clone)/Recruit_Lbl_Name"));
        Assert.Contains("\"resid\":73190", game.Sent(10060).Single().Text);
        // The souls were used (10530): the Spearman keeps 5; the Halberdier is short of souls (the code's own limit).
        Assert.Equal("[FFFFFF]Halberdier 碎片", GameFixture.Label(souls + "0SoulItem(Clone)/DiscipleItem_Soul_Lbl_Name"));
        Assert.False(GameFixture.Shown(souls + "0SoulItem(Clone)/DiscipleItem_Soul_Btn_Recruit"));
        Assert.Equal("加6碎片可召唤", GameFixture.Label(souls + "0SoulItem(Clone)/DiscipleItem_Soul_Lbl_Tips"));
        Assert.Equal("5", GameFixture.Label(souls + "1SoulItem(Clone)/DiscipleItem_Soul_Lbl_Num"));
        game.Step(3);   // the card drops in
        Assert.True(GameFixture.Click("Recruit(Clone)/3_Recruit_Btn_Continue"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Recruit(Clone)")));
        // The new hero is in the hero list (10540).
        Assert.True(GameFixture.Click("Disciple(Clone)/Disciple_Btn_FollNormal"));
        Assert.True(game.StepUntil(() => Enumerable.Range(0, 4).Any(i => GameFixture.Label($"Disciple(Clone)/Disciple_Tbl_FollTable/{i}DiscipleItem(Clone)/DiscipleItem_Foll_Lbl_Name") == "[FFFFFF]Spearman：[FFFFFF]1级")));
        BackHome();
    }

    const string Heroes = "Disciple(Clone)/Disciple_Tbl_FollTable/";

    /// <summary>Opens the disciples' hero list; the item path of the hero of this name.</summary>
    string OpenHeroes(string name)
    {
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn1_Foll"));
        Assert.True(game.Opened("Disciple(Clone)"));
        game.Step(2);
        GameFixture.Click("Disciple(Clone)/Disciple_Btn_FollNormal");   // unless the hero tab is on already
        string item = null;
        Assert.True(game.StepUntil(() => (item = HeroItem(name)) != null));
        return item;
    }

    static string HeroItem(string name)
    {
        for (int i = 0; i < 8; i++)
            if ((GameFixture.Label(Heroes + i + "DiscipleItem(Clone)/DiscipleItem_Foll_Lbl_Name") ?? "").StartsWith("[FFFFFF]" + name + "："))
                return Heroes + i + "DiscipleItem(Clone)/";
        return null;
    }

    [Fact]
    public void Job24_AHeroBreaksThroughWithItsSouls()
    {
        string item = OpenHeroes("Spearman");
        Assert.True(GameFixture.Click(item + "DiscipleItem_Foll_Obj_BtnPanel/DiscipleItem_Foll_Btn_BreakOut"));
        Assert.True(game.Opened("BreakOut(Clone)"));
        game.Step(0.5f);   // the window slides in (input held meanwhile)
        Assert.Equal("0/10", GameFixture.Label("BreakOut(Clone)/BreakOut_Lbl_Lever"));
        Assert.Equal("[00FF00]5/5", GameFixture.Label("BreakOut(Clone)/BreakOuntSoul_Label_NeedNum"));
        Assert.True(GameFixture.Click("BreakOut(Clone)/BreakOut_Btn_BreakOut"));
        // The server takes the 5 souls (10520) and raises the hero a step (10560); the window reads him again.
        Assert.True(game.StepUntil(() => GameFixture.Label("BreakOut(Clone)/BreakOut_Lbl_Lever") == "1/10"));
        Assert.Equal("[FF0000]0/5", GameFixture.Label("BreakOut(Clone)/BreakOuntSoul_Label_NeedNum"));
        Assert.Contains("\"instid\":203", game.Sent(10050).Single().Text);
        Assert.Equal(0, SoulMgr.GetIns().GetSoulCount(73190));
        // No souls left: the code's own check (CanBreak) shows tip 201091 and sends nothing.
        Assert.True(GameFixture.Click("BreakOut(Clone)/BreakOut_Btn_BreakOut"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough souls to break through."));
        game.Step(0.5f);
        Assert.Single(game.Sent(10050));
        Assert.True(GameFixture.Click("BreakOut(Clone)/BreakOut_Btn_Exit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BreakOut(Clone)")));
        BackHome();
    }

    [Fact]
    public void Job26_TrainingRollsStatsThatAreDroppedOrKept()
    {
        string item = OpenHeroes("Spearman");
        Assert.True(GameFixture.Click(item + "DiscipleItem_Foll_Obj_BtnPanel/DiscipleItem_Foll_Btn_Groop"));
        Assert.True(game.Opened("Groop(Clone)"));
        game.Step(0.5f);
        const string G = "Groop(Clone)/";
        Assert.True(game.StepUntil(() => GameFixture.Label(G + "Groop_Lbl_Blood1") == "600"));   // 10075: his stats, no training yet
        Assert.Equal("", GameFixture.Label(G + "Groop_Lbl_BloodAdd1"));
        Assert.Equal("14", GameFixture.Label(G + "Groop_Lbl_Medicine"));
        // A roll (10080, 6 pills for a level-1 hero) shows the new training stats to keep or drop.
        Assert.True(GameFixture.Click(G + "Groop_Btn_Cultivate"));
        Assert.True(game.StepUntil(() => GameFixture.Label(G + "Groop_Lbl_BloodAdd2") == "[00FF00]+40"));
        Assert.Equal("[FF0000]-3", GameFixture.Label(G + "Groop_Lbl_DefenseAdd2"));
        Assert.Equal("[00FF00]20", GameFixture.Label(G + "Groop_Lbl_Potential"));
        // Dropped: back to the training panel, the shown stats unchanged, the pills spent (10650).
        Assert.True(GameFixture.Click(G + "Groop_Btn_ExitAccept"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(G + "Groop_Obj_GroopPanel")));
        Assert.Equal("", GameFixture.Label(G + "Groop_Lbl_BloodAdd1"));
        Assert.Equal("8", GameFixture.Label(G + "Groop_Lbl_Medicine"));
        // Rolled again and kept (10081): the hero's training stats change (10560).
        Assert.True(GameFixture.Click(G + "Groop_Btn_Cultivate"));
        Assert.True(game.StepUntil(() => GameFixture.Label(G + "Groop_Lbl_BloodAdd2") == "[00FF00]+25"));
        Assert.True(GameFixture.Click(G + "Groop_Btn_Accept"));
        Assert.True(game.StepUntil(() => GameFixture.Label(G + "Groop_Lbl_BloodAdd1") == "[00FF00]+25"));
        Assert.Equal("[00FF00]+18", GameFixture.Label(G + "Groop_Lbl_AttackAdd1"));
        Assert.Equal("[FF0000]-2", GameFixture.Label(G + "Groop_Lbl_AgilityAdd1"));
        Assert.Equal("2", GameFixture.Label(G + "Groop_Lbl_Medicine"));
        Assert.Equal(2, game.Sent(10080).Count);
        Assert.Equal("{\"cmd\":10081,\"instid\":203}", game.Sent(10081).Single().Text);
        Assert.Equal(18, Manager<FollowerMgr>.GetIns().GetFoll(73190).trainAttack);
        // 2 pills are left, 6 are needed: the code's own check (CanGrooop) shows tip 201092 and sends nothing.
        Assert.True(GameFixture.Click(G + "Groop_Btn_Cultivate"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough training pills."));
        game.Step(0.5f);
        Assert.Equal(2, game.Sent(10080).Count);
        Assert.True(GameFixture.Click(G + "Groop_Btn_ExitGroop"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Groop(Clone)")));
        BackHome();
    }

    [Fact]
    public void Job28_AHeroInheritsTheExpOfAnotherWithABoughtMedicine()
    {
        const string T = "Transfer(Clone)/";
        int gold = PlayerInfo.GetIns().gold;
        string item = OpenHeroes("Spearman");
        Assert.True(GameFixture.Click(item + "DiscipleItem_Foll_Obj_BtnPanel/DiscipleItem_Foll_Btn_Transfer"));
        Assert.True(game.Opened("Transfer(Clone)"));
        game.Step(0.5f);
        // The one who passes on his exp: the first of the heroes out of the lineup above level 1.
        Assert.True(GameFixture.Click(T + "Transfer_Obj_AddBtn"));
        Assert.True(game.Opened("Filter(Clone)"));
        game.Step(0.5f);
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/DiscipleFilterItem_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Filter(Clone)")));
        Assert.Equal("Archer", GameFixture.Label(T + "Transfer_Lbl_LooseFollName"));
        // No medicine in the bag: the transfer button offers to buy one (10365); the server adds it (10630) and takes the gold (10500).
        Assert.True(GameFixture.Click(T + "Transfer_Btn_Transfer"));
        Assert.True(game.Opened("DialogInput(Clone)"));
        game.Step(0.5f);
        Assert.Equal("30", GameFixture.Label("DialogInput(Clone)/DialogInput_Lbl_Price"));
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(T + "Transfer_Lbl_DanName") == "Great Inheritance Pill"));
        Assert.Equal("{\"cmd\":10365,\"resid\":71903,\"type\":1,\"count\":1}", game.Sent(10365).Last().Text);
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold - 30));
        Assert.Equal("28", GameFixture.Label(T + "Transfer_Lbl_EndLv"));
        // The transfer (10070): the Archer leaves (10550), the Spearman reaches level 28 (10560), the medicine is used (10640).
        Assert.True(GameFixture.Click(T + "Transfer_Btn_Transfer"));
        Assert.True(game.StepUntil(() => GameFixture.Label(T + "Transfer_Lbl_Lv2") == "28"));
        Assert.Equal("1", GameFixture.Label(T + "Transfer_Lbl_Lv1"));
        Assert.Equal("{\"cmd\":10070,\"srcid\":2,\"targetid\":203,\"prop\":71903}", game.Sent(10070).Single().Text);
        Assert.Null(Manager<FollowerMgr>.GetIns().GetFoll(73021));
        Assert.Null(Manager<PackageMgr>.GetIns().GetSingleProps(71903));
        Assert.True(GameFixture.Click(T + "Transfer_Btn_Exit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Transfer(Clone)")));
        BackHome();
    }

    [Fact]
    public void Job29_TheLeaderBuysEnergyUsesAPropBuysGloryAndIsRenamed()
    {
        Assert.True(GameFixture.Click("PlayerInfo(Clone)/PlayerInfo_Btn_GoToInfor"));
        Assert.True(game.Opened("LeaderInfo(Clone)"));
        game.Step(0.5f);
        const string L = "LeaderInfo(Clone)/";
        int gold = PlayerInfo.GetIns().gold, silver = PlayerInfo.GetIns().silver, glory = PlayerInfo.GetIns().glory, energy = PlayerInfo.GetIns().curforce;
        // Energy bought (10370): the first purchase of the day costs 10 gold (the Level table's SpendIngot) and gives 60.
        Assert.True(GameFixture.Click(L + "LeaderInfo_Btn_BuyPhysic"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.Equal("Buy energy for the 1th time today for     10 gold?", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Exit"));   // "购买"
        Assert.True(game.StepUntil(() => GameFixture.Label(L + "LeaderInfo_Lbl_Energy") == (energy + 60) + "/60"));
        Assert.Equal((gold - 10).ToString(), GameFixture.Label(L + "LeaderInfo_Lbl_Gold"));
        Assert.Equal(1, PlayerInfo.GetIns().timesBuyEnergy);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)")));
        // An energy pill used (10491): 20 more, the pill leaves the bag (10640).
        Assert.True(GameFixture.Click(L + "LeaderInfo_Btn_BuyPhysic"));
        Assert.True(game.Opened("Dialog(Clone)"));
        game.Step(0.5f);
        Assert.Equal("1个", GameFixture.Label("Dialog(Clone)/Energy_lbl_2"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));    // "使用"
        Assert.True(game.StepUntil(() => GameFixture.Label(L + "LeaderInfo_Lbl_Energy") == (energy + 80) + "/60"));
        Assert.Equal("{\"cmd\":10491,\"resid\":71920}", game.Sent(10491).Single().Text);
        Assert.Equal(0, Manager<PackageMgr>.GetIns().GetPropCount(71920));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)")));
        // Glory bought with silver (10162): 10 points for 2000 silver each.
        Assert.True(GameFixture.Click(L + "LeaderInfo_Btn_ExchangeHonour"));
        Assert.True(game.Opened("DialogInput(Clone)"));
        game.Step(0.5f);
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(L + "LeaderInfo_Lbl_Honour") == (glory + 10).ToString()));
        Assert.Equal((silver - 20000).ToString(), GameFixture.Label(L + "LeaderInfo_Lbl_Silver"));
        Assert.Equal("{\"cmd\":10162,\"glory\":10}", game.Sent(10162).Single().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DialogInput(Clone)")));
        // Renamed (14060) with a rename card; a name with a space is refused by the code's own check (tip 201270) and not sent.
        OpenRename();
        GameFixture.Type("ReNameDialog(Clone)/ReNameDialog_input_lb", "Bad Name");
        Assert.True(GameFixture.Click("ReNameDialog(Clone)/ReNameDialog_Btn_ReName"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That name is not allowed."));
        Assert.Empty(game.Sent(14060));
        // A name the server refuses (taken by another player) leaves the name and the dialog as they were.
        GameFixture.Type("ReNameDialog(Clone)/ReNameDialog_input_lb", "Friend");
        Assert.True(GameFixture.Click("ReNameDialog(Clone)/ReNameDialog_Btn_ReName"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That name is taken."));
        Assert.Equal("Tester", PlayerInfo.GetIns().name);
        Assert.True(GameFixture.Shown("ReNameDialog(Clone)"));
        GameFixture.Type("ReNameDialog(Clone)/ReNameDialog_input_lb", "Hero");
        Assert.True(GameFixture.Click("ReNameDialog(Clone)/ReNameDialog_Btn_ReName"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Name changed."));
        Assert.Equal("Hero", PlayerInfo.GetIns().name);
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_UserName") == "Hero"));   // the 10500 push
        Assert.True(game.StepUntil(() => game.Sent(12006).Any(r => r.Text.Contains("\"name\":Hero"))));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LeaderInfo(Clone)") && !GameFixture.Shown("ReNameDialog(Clone)")));
        // Back to the preset name with the second card, for the later jobs.
        OpenRename();
        GameFixture.Type("ReNameDialog(Clone)/ReNameDialog_input_lb", "Tester");
        Assert.True(GameFixture.Click("ReNameDialog(Clone)/ReNameDialog_Btn_ReName"));
        Assert.True(game.StepUntil(() => game.Sent(14060).Count == 3 && !GameFixture.Shown("LeaderInfo(Clone)")));
        Assert.Equal(0, Manager<PackageMgr>.GetIns().GetPropCount(71905));
        Assert.True(GameFixture.Shown("HomePage(Clone)"));
        game.Step(1);
    }

    /// <summary>The Swordsman's card (second slot since Job21); its gear and buttons sit in the card's bottom panel.</summary>
    const string Card = "LineUp(Clone)/LineUp_Grid_Infor/2LineUpFollLGItem(Clone)/";
    const string CardBtns = Card + "Stretch_Bottom_LineUpFollLGItem/LineUpFollLGItem_Obj_Panel/LineUpFollLGItem_Obj_Infor/";

    [Fact]
    public void Job29a_ASwordIsPickedThroughTheLineupsPickerAndTheBestGearButtonPutsTheBetterOneBackOn()
    {
        OpenLineup();
        // The weapon's Change button lists the swords (the worn one and the spare); the spare is put on (10101).
        Assert.True(GameFixture.Click(CardBtns + "LineUpFollItem_Obj_Equip1"));
        Assert.True(game.Opened("EquipmentInfo(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("EquipmentInfo(Clone)/3_EquipInfo_btn_changeBt"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        string row = Enumerable.Range(0, 2).Select(i => Picker + i + "EquipItemChoose(Clone)/")
            .Single(r => GameFixture.Label(r + "EquipItemChoose_text_equipNameLb").Contains("Bronze Sword"));
        Assert.True(GameFixture.Click(row + "EquipItemChoose_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Card + "LineUpFollItem_Lbl_EquipName1") == "[FFFFFF]Bronze Sword"));
        Assert.Equal("{\"cmd\":10101,\"followerid\":1,\"equipid\":102,\"pos\":0}", game.Sent(10101).Single().Text);
        Assert.Equal(0, Manager<EquipMgr>.GetIns().GetEquip(101).followerId);
        Assert.Equal(102, Manager<LineUpMgr>.GetIns().GetFollower(1).GetEquip(0));
        // The best-gear button picks the better spare sword of his level (quality 2 over 1) and sends it.
        Assert.True(GameFixture.Click(CardBtns + "LineUpHighEquipBtn"));
        Assert.True(game.StepUntil(() => Manager<EquipMgr>.GetIns().GetEquip(101).followerId == 1));
        Assert.Equal("{\"cmd\":14063,\"followerId\":1,\"equipIds\":[101,0,0,0]}", game.Sent(14063).Single().Text);
        Assert.Equal(0, Manager<EquipMgr>.GetIns().GetEquip(102).followerId);
        Assert.True(game.StepUntil(() => Manager<LineUpMgr>.GetIns().GetFollower(1).GetEquip(0) == 101));
        // Nothing better is left: the code's own check shows tip 201424 and sends nothing.
        Assert.True(GameFixture.Click(CardBtns + "LineUpHighEquipBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "No better equipment to wear."));
        game.Step(0.5f);
        Assert.Single(game.Sent(14063));
        BackHome();
    }

    [Fact]
    public void Job29c_TheHerosCardOpensItsDetailsValueAndAchievements()
    {
        OpenLineup();
        Assert.True(GameFixture.Click(CardBtns + "LineUpFollLGItem_Btn_Details"));
        Assert.True(game.Opened("LineFollDetailsDialog(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("150", GameFixture.Label("LineFollDetailsDialog(Clone)/LineFollDetailsDialog_GongJi"));
        Assert.Equal("600", GameFixture.Label("LineFollDetailsDialog(Clone)/LineFollDetailsDialog_XueLiang"));
        Assert.True(GameFixture.Click("LineFollDetailsDialog(Clone)/LineFollDetailsDialog_mask"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LineFollDetailsDialog(Clone)")));
        Assert.True(GameFixture.Click(CardBtns + "LineUpFollLGItem_Btn_FollValue"));
        Assert.True(game.Opened("FollowerValue(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("[FFFFFF]Swordsman", GameFixture.Label("FollowerValue(Clone)/FollowerValue_Lbl_Name"));
        Assert.Equal("1000", GameFixture.Label("FollowerValue(Clone)/FollowerValue_Lbl_Value"));
        Assert.True(GameFixture.Click("FollowerValue(Clone)/FollowerValue_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FollowerValue(Clone)")));
        Assert.True(GameFixture.Click(CardBtns + "LineUpFollLGItem_Collision_Achieve"));
        Assert.True(game.Opened("FollowerAchieve(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("Swordsman", GameFixture.Label("FollowerAchieve(Clone)/FollowerAchieve_Lbl_Name"));
        Assert.True(GameFixture.Click("FollowerAchieve(Clone)/FollowerAchieve_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("FollowerAchieve(Clone)")));
        BackHome();
    }

    const string Picker = "Filter(Clone)/Filter_Tbl_List/";

    [Fact]
    public void Job29f_TheMonkTransformsInTheLineupAndBackButTheSwordsmanCannot()
    {
        OpenLineup();
        // The Follower table gives the Swordsman no transformation (transid 0): tip 201123, 14062 not sent (below).
        Assert.True(GameFixture.Click(CardBtns + "LineUpBecomeBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "This disciple cannot transform."));
        // The Monk is put on the empty third slot (10100).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll3"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        string row = Enumerable.Range(0, 6).Select(i => Picker + "DiscipleFilterItem(Clone)" + (i == 0 ? "" : "[" + i + "]") + "/")
            .First(r => (GameFixture.Label(r + "DiscipleFilterItem_Lbl_Name") ?? "").StartsWith("[FFFFFF]Monk"));
        Assert.True(GameFixture.Click(row + "DiscipleFilterItem_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => SlotName(3) == "[FFFFFF]Monk"));
        game.Step(1);
        // His card's transform button (the Follower table's transid): after the effect, 14062; the server's 10560 makes him the Iron Monk.
        Transform(73389);
        Assert.Equal("{\"cmd\":14062,\"instid\":3}", game.Sent(14062).Single().Text);
        Assert.Equal("Iron Monk", BaseData.GetInst().GetMixData(Manager<FollowerMgr>.GetIns().GetFollower(3).resId)["name"]);
        // The Iron Monk transforms back; he leaves the lineup again (14035) for the later jobs.
        Transform(73388);
        Assert.Equal(2, game.Sent(14062).Count);
        Unload(3);
        BackHome();
    }

    /// <summary>
    /// No screen gives the player a white (quality 1) hero (the preset has none, so the other pickers list the same
    /// heroes): the test adds one to the server stand-in's player and asks for the heroes as the lineup does at its
    /// first opening, the only way the White lineup's own code is reached.
    /// </summary>
    [Fact]
    public void Job29g_AWhiteHeroIsPlacedInTheWhiteLineup()
    {
        var page = new GameServer.JObj();
        page["instid"] = (long)LineupPlayer.NewInstId(); page["resid"] = 73101L; page["lv"] = 1L; page["position"] = -1L;
        LineupPlayer.Followers.Add(page);
        SessionMgr.Instance().SendObtainFollowerInfo();
        Assert.True(game.StepUntil(() => Manager<FollowerMgr>.GetIns().GetList().Exists(f => f.resId == 73101)));
        OpenLineup();
        // The White tab (type 1): its first slot lists the white heroes out of every lineup; the Page is put there (10100 with the type).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Btn_1White"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(White + "LineUpViewItem_Obj_Foll1")));
        Assert.Equal("{\"cmd\":14028,\"type\":1}", game.Sent(14028).Single().Text);
        Assert.True(GameFixture.Click(White + "LineUpViewItem_Obj_Foll1"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.StartsWith("[FFFFFF]Page", GameFixture.Label(Picker + "DiscipleFilterItem(Clone)/DiscipleFilterItem_Lbl_Name"));
        Assert.False(GameFixture.Shown(Picker + "DiscipleFilterItem(Clone)[1]"));
        Assert.True(GameFixture.Click(Picker + "DiscipleFilterItem(Clone)/DiscipleFilterItem_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(White + "LineUpViewItem_Lbl_FollName1") == "[FFFFFF]Page"));
        Assert.Equal($"{{\"cmd\":10100,\"srcid\":{page["instid"]},\"targetid\":0,\"type\":1,\"position\":0}}", game.Sent(10100).Last().Text);
        // The server keeps him in the White lineup (14030) and out of the main one, which is unchanged.
        Assert.True(game.StepUntil(() => Manager<LineUpMgr>.GetIns().GetList(1).Count == 1));
        Assert.Equal(73101, Manager<LineUpMgr>.GetIns().GetList(1)[0].ResID);
        Assert.Single(Manager<LineUpMgr>.GetIns().GetList(0));
        Assert.Equal(73203, Manager<LineUpMgr>.GetIns().GetList(0)[0].ResID);
        BackHome();
    }

    const string White = "LineUp(Clone)/LineUp_Grid_AuxilliaryInfor/0LineUpViewLG(Clone)/";

    [Fact]
    public void Job29j_TheWhiteHeroMovesToTheMainLineupAndLeavesIt()
    {
        int page = Manager<LineUpMgr>.GetIns().GetList(1).Single().InsID;
        OpenLineup();
        // On the White tab, the Page's Move: the tabs narrow to the main one, where the empty third slot takes him (10090, type 0).
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Btn_1White"));
        Assert.True(game.StepUntil(() => GameFixture.Label(White + "LineUpViewItem_Lbl_FollName1") == "[FFFFFF]Page"));
        Assert.True(GameFixture.Click(White + "LineUpViewItem_Obj_Foll1"));
        Assert.True(GameFixture.Click(White + "LineUpViewItem_Obj_Foll1/LineUpViewItem_Obj_FollBtnPanel1/LineUpViewItem_Obj_FollMovePanel1/LineUpViewItem_Btn_FollMove1"));
        Assert.True(GameFixture.Click(White + "LineUpViewItem_Btn_0Main"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(View + "LineUpViewItem_Obj_Foll3")));
        game.Step(0.5f);
        Assert.True(GameFixture.Click(View + "LineUpViewItem_Obj_Foll3/LineUpViewItem_Obj_FollBtnPanel3/LineUpViewItem_Btn_FollTrans3"));
        Assert.True(game.StepUntil(() => SlotName(3) == "[FFFFFF]Page"));
        Assert.Equal($"{{\"cmd\":10090,\"srcid\":{page},\"targetid\":0,\"type\":0,\"position\":2}}", game.Sent(10090).Last().Text);
        Assert.True(game.StepUntil(() => Manager<LineUpMgr>.GetIns().GetList(1).Count == 0));
        // He leaves the main lineup again (14035) for the later jobs.
        Unload(3);
        BackHome();
    }

    [Fact]
    public void Job39f_ASpareSkillIsPutOnTheHerosThirdSlotThroughTheLineupPicker()
    {
        // The preset player's spare Thunder Palm.
        OpenLineup();
        // The Swordsman's small icon turns to his card; its empty third slot lists the skills, his own Sword Art greyed.
        Assert.True(GameFixture.Click("LineUp(Clone)/LineUp_Grid_Item/2LineUpFollSMItem(Clone)"));
        game.Step(1);
        Assert.True(GameFixture.Click(CardBtns + "LineUpFollItem_Obj_Skill3"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        var rows = Enumerable.Range(0, 4).Select(i => Picker + i + "SkillItemChoose(Clone)/").ToList();
        string palmRow = rows.Single(r => (GameFixture.Label(r + "SkillItemChoose_Lbl_Name") ?? "").Contains("Thunder Palm"));
        var greyed = rows.Where(r => r != palmRow && GameFixture.Shown(r + "SkillItemChoose_Lbl_Name")).ToList();
        Assert.All(greyed, r => Assert.Equal("Adventure_88", Device.Find(r + "SkillItemChoose_Btn_Hight").GetComponent<UISprite>().spriteName));
        // A greyed row's tap only tells why (201095); the Thunder Palm's row starts unchecked, as the prefab has it, and a tap ticks it.
        Assert.True(GameFixture.Click(greyed[0] + "SkillItemChoose_Ckb_Select"));
        Assert.Equal("This hero already has this skill.", GameFixture.Tip());
        Assert.False(Device.Find(palmRow + "SkillItemChoose_Ckb_Select").GetComponent<UICheckbox>().isChecked);
        Assert.True(GameFixture.Click(palmRow + "SkillItemChoose_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        // 10102 puts it on (the second gest slot, pos 2); the server's 10620 shows it on the card.
        Assert.True(game.StepUntil(() => GameFixture.Label(Card + "LineUpFollItem_Lbl_SkillName3") == "[00A6FF]Thunder Palm Manual"));
        Assert.Equal("{\"cmd\":10102,\"followerid\":1,\"skillid\":199,\"pos\":2}", game.Sent(10102).Single().Text);
        BackHome();
    }

    GameServer.Account LineupPlayer { get { return game.Server.Players.ByUserId("player1"); } }

    void Transform(int into)
    {
        Assert.True(GameFixture.Click("LineUp(Clone)/LineUp_Grid_Infor/3LineUpFollLGItem(Clone)/Stretch_Bottom_LineUpFollLGItem/LineUpFollLGItem_Obj_Panel/LineUpFollLGItem_Obj_Infor/LineUpBecomeBtn"));
        Assert.True(game.StepUntil(() => Manager<FollowerMgr>.GetIns().GetFollower(3).resId == into));
        game.Step(0.5f);
    }

    void OpenRename()
    {
        if (!GameFixture.Shown("LeaderInfo(Clone)"))
        {
            Assert.True(GameFixture.Click("PlayerInfo(Clone)/PlayerInfo_Btn_GoToInfor"));
            Assert.True(game.Opened("LeaderInfo(Clone)"));
            game.Step(0.5f);
        }
        Assert.True(GameFixture.Click("LeaderInfo(Clone)/LeaderInfo_Btn_ReName"));
        Assert.True(game.Opened("ReNameDialog(Clone)"));
        game.Step(0.5f);
    }
}
