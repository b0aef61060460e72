using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Equipment, forge, inlay, upgrade, skills.</summary>
public partial class Jobs
{
    /// <summary>Back to the home page from the bottom bar, once the window has gone.</summary>
    void HomeFrom(string window)
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown(window)));
        game.Step(1);
    }

    const string Equip = "Equipment(Clone)/";

    /// <summary>Opens the equipment window from the home page; it takes clicks once its opening move is over.</summary>
    void OpenEquipment()
    {
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn2_Equip"));
        Assert.True(game.Opened("Equipment(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    /// <summary>The upgrade tab's first row (the worn Iron Sword) and the upgrade window.</summary>
    const string UpgradeRow = Equip + "upgradePanel_obj_upgradeTabel/0UpgradeItem(Clone)/", Up = "Upgrade(Clone)/";

    /// <summary>Opens the upgrade window of the upgrade tab's first row.</summary>
    void OpenUpgrade()
    {
        OpenEquipment();
        Assert.True(GameFixture.Click(UpgradeRow + "upgradePanel_btn_upGradeBtn"));
        Assert.True(game.Opened("Upgrade(Clone)"));
    }

    /// <summary>The forge tab's first pattern row.</summary>
    const string ForgeRow = Equip + "Equipment_obj_forgeTabel/0ForgeItem(Clone)";

    /// <summary>Opens the equipment window's forge tab, which lists the player's patterns (14027).</summary>
    void OpenForgeTab()
    {
        OpenEquipment();
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_forgeBtn"));
        game.Step(0.5f);
    }

    /// <summary>Taps the pattern row's forge button: the forge window opens and takes clicks.</summary>
    void OpenForge(string row = ForgeRow)
    {
        Assert.True(GameFixture.Click(row + "/Equipment_btn_forgeBtn"));
        Assert.True(game.Opened("Forge(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    [Fact]
    public void Job30_TheEquipmentListShowsAndSellingASparePieceGivesSilver()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        int silver = PlayerInfo.GetIns().silver;
        OpenEquipment();
        string row = Equip + "upgradePanel_obj_upgradeTabel/0UpgradeItem(Clone)/";
        Assert.Equal("[00F050]Iron Sword:[FFFFFF]5级", GameFixture.Label(row + "EquipItem_text_equipNameLb"));

        // The sell tab lists only what no follower wears, at the Prop table's price.
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_sellBtn"));
        row = Equip + "sellPanel_obj_sellTabel/0SellItem(Clone)/";
        Assert.True(game.StepUntil(() => GameFixture.Shown(row + "EquipItem_text_equipNameLb")));
        // Nothing chosen: the window's own check shows its tip and sends nothing.
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_SellOkBtn"));
        Assert.Equal("Choose the equipment to sell.", GameFixture.Tip());
        Assert.Empty(game.Sent(10160));
        Assert.Equal("[FFFFFF]Bronze Sword:[FFFFFF]1级", GameFixture.Label(row + "EquipItem_text_equipNameLb"));
        Assert.Equal("100", GameFixture.Label(row + "EquipItem_text_equipgoldNumLb"));
        Assert.False(GameFixture.Shown(Equip + "sellPanel_obj_sellTabel/1SellItem(Clone)"));
        Assert.True(GameFixture.Click(row + "SellItem_equip_Select"));
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_SellOkBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Sold for 100 silver."));
        Assert.Contains("\"instid\":[102]", game.Sent(10160).Single().Text);
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver + 100).ToString()));
        Assert.True(game.StepUntil(() => !GameFixture.Shown(row + "EquipItem_text_equipNameLb")));
        Assert.Null(Manager<EquipMgr>.GetIns().GetEquip(102));

        HomeFrom("Equipment(Clone)");
    }

    [Fact]
    public void Job32_UpgradingTheWornSwordRaisesItsLevelForTheSilverItPreviewsAndTheAutomaticOneGoesToItsCap()
    {
        int silver = PlayerInfo.GetIns().silver;
        OpenUpgrade();
        Assert.Equal("5", GameFixture.Label(Up + "UpGrade_PreView_Lbl_StartLv"));
        Assert.Equal("120", GameFixture.Label(Up + "UpGrade_PreView_Lbl_Silver"));
        Assert.True(GameFixture.Click(Up + "UpGrade_Btn_UpGrade"));
        // The 10590 push of the changed sword shows the result; the 10500 push takes the silver the preview named.
        Assert.True(game.StepUntil(() => GameFixture.Label(Up + "UpGrade_Result_Lbl_EndLv") == "6"));
        Assert.Contains("\"instid\":101", game.Sent(10110).Single().Text);
        Assert.Equal("132", GameFixture.Label(Up + "UpGrade_Lbl_Property1"));
        Assert.Equal("144", GameFixture.Label(Up + "UpGrade_RePreView_Lbl_Silver"));
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver - 120).ToString()));
        Assert.Equal(1, Manager<EquipMgr>.GetIns().flyUp);
        Assert.Equal("[00F050]Iron Sword:[FFFFFF]6级", GameFixture.Label(UpgradeRow + "EquipItem_text_equipNameLb"));

        // One click: each 10590 result sends the next upgrade (fly-ups among them) until the player's level + 10,
        // where the window's own check stops it with tip 201025.
        Assert.True(GameFixture.Click(Up + "UpGrade_Btn_AutomaticUpGrade"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "This equipment cannot be upgraded further.", 120));
        Assert.Equal("40", GameFixture.Label(Up + "UpGrade_Result_Lbl_EndLv"));
        int sent = game.Sent(10110).Count;
        game.Step(3);
        Assert.Equal(sent, game.Sent(10110).Count);

        Assert.True(GameFixture.Click(Up + "UpGrade_Btn_Exit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Upgrade(Clone)")));
        HomeFrom("Equipment(Clone)");
    }

    [Fact]
    public void Job33_AwakeningASkillWithASpareOneRaisesItsLevel()
    {
        int silver = PlayerInfo.GetIns().silver;
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn3_Skill"));
        Assert.True(game.Opened("Skills(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        // The list (10033): the worn skill and a spare one.
        string list = "Skills(Clone)/Skill_Tbl_Skill/";
        Assert.Equal("[00F050]Sword Art:[FFFFFF]1级", GameFixture.Label(list + "0SkillItem(Clone)/SkillItem_Lbl_Name"));
        Assert.Equal("装备于Swordsman", GameFixture.Label(list + "0SkillItem(Clone)/SkillItem_Lbl_Foll"));
        Assert.Equal("", GameFixture.Label(list + "1SkillItem(Clone)/SkillItem_Lbl_Foll"));

        Assert.True(GameFixture.Click(list + "0SkillItem(Clone)/SkillItem_Btn_Understand"));
        Assert.True(game.Opened("Understand(Clone)"));
        const string U = "Understand(Clone)/";
        // Nothing fed in yet: the window's own check refuses.
        Assert.True(GameFixture.Click(U + "Understand_btn_understandBtn"));
        Assert.Equal("Choose the skills to feed in first.", GameFixture.Tip());
        Assert.True(GameFixture.Click(U + "Understand__Btn_SkillHight1"));
        Assert.True(game.Opened("Filter(Clone)"));
        string row = "Filter(Clone)/Filter_Tbl_List/0SkillItemChoose(Clone)/";
        Assert.Equal("", GameFixture.Label(row + "SkillItemChoose_Lbl_Foll"));   // only the three spare skills are offered
        Assert.Equal("", GameFixture.Label("Filter(Clone)/Filter_Tbl_List/2SkillItemChoose(Clone)/SkillItemChoose_Lbl_Foll"));
        Assert.False(GameFixture.Shown("Filter(Clone)/Filter_Tbl_List/3SkillItemChoose(Clone)"));
        Assert.True(GameFixture.Click(row + "SkillItemChoose_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(U + "Understand_Lbl_Silver") == "12"));
        Assert.True(GameFixture.Click(U + "Understand_btn_understandBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(U + "Understand_text_lvNumLb") == "2级"));
        Assert.Contains("\"srcid\":[202],\"targetid\":201", game.Sent(10170).Single().Text);
        Assert.Equal("1级", GameFixture.Label(U + "Understand_text_Lv1"));
        Assert.Equal("+ 15", GameFixture.Label(U + "Understand_text_Pro2"));
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver - 12).ToString()));
        Assert.Null(Manager<SkillMgr>.GetIns().GetSkill(202));
        // Level 2 is the last: the window refuses another awakening before sending.
        Assert.True(GameFixture.Click(U + "Understand_btn_understandBtn"));
        Assert.Equal("This skill is at its highest level.", GameFixture.Tip());
        Assert.Single(game.Sent(10170));

        Assert.True(GameFixture.Click(U + "Understand_btn_exitBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Understand(Clone)")));
        Assert.True(game.StepUntil(() => GameFixture.Label(list + "0SkillItem(Clone)/SkillItem_Lbl_Name") == "[00F050]Sword Art:[FFFFFF]2级"));
        Assert.False(GameFixture.Shown(list + "3SkillItem(Clone)"));
        HomeFrom("Skills(Clone)");
    }

    [Fact]
    public void Job34_InlayingAGemFillsTheSwordsSocketAndRemovingItGivesItBack()
    {
        OpenEquipment();
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_inlayBtn"));
        game.Step(0.5f);
        Assert.EndsWith("容量:2/300", GameFixture.Label(Equip + "Equipment_obj_IPCount"));   // 14031 at login: the two pieces then
        Assert.True(GameFixture.Click(Equip + "inlayPanel_obj_inlayTabel/0InlayItem(Clone)/inlayPanel_Btn_Inlay"));
        Assert.True(game.Opened("Inlay(Clone)"));
        const string In = "Inlay(Clone)/";
        // Nothing chosen: the window's own check refuses before sending.
        Assert.True(GameFixture.Click(In + "Inlay_button_ok"));
        Assert.Equal("Choose a gem first.", GameFixture.Tip());
        Assert.Empty(game.Sent(10120));
        // The socket opens the picker with the player's gems (14027).
        Assert.True(GameFixture.Click(In + "Inlay_Obj_StoreSM1/Inlay_Sprt_StoreFrame1"));
        Assert.True(game.Opened("Filter(Clone)"));
        string row = "Filter(Clone)/Filter_Tbl_List/0StornItemChoose(Clone)/";
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "StornFilterItem_Lbl_Num") == "2" && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(row + "StornFilterItem_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Filter(Clone)")));
        Assert.Equal("Attack Gem", GameFixture.Label(In + "Inlay_LablegemName1"));
        Assert.True(GameFixture.Click(In + "Inlay_button_ok"));
        Assert.True(game.StepUntil(() => Manager<EquipMgr>.GetIns().GetEquip(101).hole[0] == 71501));
        Assert.Contains("\"instid\":101,\"gemid\":[71501,0,0]", game.Sent(10120).Single().Text);
        Assert.Equal(1, Manager<MaterialMgr>.GetIns().GetMaterial(71501).count);

        // The filled socket offers the removal for its silver; the gem goes back to the materials.
        int silver = int.Parse(GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver"));
        Assert.True(GameFixture.Click(In + "Inlay_Obj_StoreSM1/Inlay_Sprt_StoreFrame1"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("10", GameFixture.Label("Dialog(Clone)/lbl_ConsumeGoldNum"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(In + "Inlay_Lable_AddGem1") && !GameFixture.Shown(In + "Inlay_Obj_funllPanel1")));
        Assert.Contains("\"instid\":101,\"hole\":0", game.Sent(10130).Single().Text);
        Assert.Equal(0, Manager<EquipMgr>.GetIns().GetEquip(101).hole[0]);
        Assert.Equal(2, Manager<MaterialMgr>.GetIns().GetMaterial(71501).count);
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver - 10).ToString()));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)")));

        Assert.True(GameFixture.Click(In + "Inlay_button_Quit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Inlay(Clone)")));
        HomeFrom("Equipment(Clone)");
    }

    [Fact]
    public void Job35_ForgingAPatternWithItsOreMakesTheSteelSwordWhichTheFinePatternUsesUp()
    {
        int silver = PlayerInfo.GetIns().silver;
        // The forge tab lists the player's patterns (14027); the pattern's forge button opens the forge window.
        OpenForgeTab();
        OpenForge();
        const string F = "Forge(Clone)/";
        Assert.Equal("[00A6FF]Steel Sword", GameFixture.Label(F + "Forge_Lbl_EquipName"));
        Assert.Equal("[00FF00]5/3", GameFixture.Label(F + "Forge_Lable_MaterialNum2"));
        Assert.Equal("[00FF00]150", GameFixture.Label(F + "Forge_Lable_MaterialNum3"));
        Assert.True(GameFixture.Click(F + "Forge_btn_forgeBtn"));
        // The reply's instid (10150) shows the new piece once the 10570 push has added it; the forge window closes.
        Assert.True(game.Opened("EquipmentInfo(Clone)"));
        Assert.Equal("[00A6FF]Steel Sword", GameFixture.Label("EquipmentInfo(Clone)/EquipInfo_text_Name"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Forge(Clone)")));
        Assert.Contains("\"resid\":71701", game.Sent(10150).Single().Text);
        Assert.Equal(2, Manager<MaterialMgr>.GetIns().GetMaterial(71601).count);   // 10593: 3 of the 5 ore used
        Assert.Null(Manager<PatternMgr>.GetIns().GetPattern(71701));                // 10592: the pattern used up
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver - 150).ToString()));
        Assert.True(GameFixture.Click("EquipmentInfo(Clone)/1_EquipInfo_btn_closeBt"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("EquipmentInfo(Clone)")));

        // The fine pattern, the row left, reforges the steel sword.
        int steel = Manager<EquipMgr>.GetIns().GetForgingequip(71003).instId;
        string fine = Equip + "Equipment_obj_forgeTabel/1ForgeItem(Clone)";
        OpenForge(fine);
        Assert.Equal("[00A6FF]Fine Steel Sword", GameFixture.Label(F + "Forge_Lbl_EquipName"));
        Assert.Equal("[00FF00]2/1", GameFixture.Label(F + "Forge_Lable_MaterialNum1"));
        Assert.Equal("[00FF00]1/1", GameFixture.Label(F + "Forge_Lable_MaterialNum2"));   // the steel sword it reforges
        Assert.True(GameFixture.Click(F + "Forge_btn_forgeBtn"));
        // 10150 names the sword; the server takes it (10580), one pattern (10593) and the silver, and adds the new piece.
        Assert.True(game.Opened("EquipmentInfo(Clone)"));
        Assert.Equal("[00A6FF]Fine Steel Sword", GameFixture.Label("EquipmentInfo(Clone)/EquipInfo_text_Name"));
        Assert.Contains($"\"resid\":71702,\"equipId\":{steel}", game.Sent(10150).Last().Text);
        Assert.True(game.StepUntil(() => Manager<EquipMgr>.GetIns().GetEquip(steel) == null));
        Assert.True(game.StepUntil(() => GameFixture.Label(fine + "/Equipment_text_DWNum") == "1"));   // the forge tab's count (10596)
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver - 300).ToString()));
        Assert.True(GameFixture.Click("EquipmentInfo(Clone)/1_EquipInfo_btn_closeBt"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("EquipmentInfo(Clone)") && !GameFixture.Shown("Forge(Clone)")));

        // No steel sword left: the forge window refuses the pattern's second forge before sending.
        OpenForge(fine);
        Assert.Equal("[FF0000]0/1", GameFixture.Label(F + "Forge_Lable_MaterialNum2"));
        Assert.True(GameFixture.Click(F + "Forge_btn_forgeBtn"));
        Assert.Equal("Not enough materials to forge.", GameFixture.Tip());
        Assert.Equal(2, game.Sent(10150).Count);
        Assert.Equal(1, Manager<PatternMgr>.GetIns().GetPattern(71702).count);
        Assert.True(GameFixture.Click(F + "Forge_btn_quitBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Forge(Clone)")));

        HomeFrom("Equipment(Clone)");
    }

    [Fact]
    public void Job36_ComposingFiveSilkMakesAFineSilk()
    {
        OpenEquipment();
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_composeBtn"));
        game.Step(0.6f);
        Assert.True(GameFixture.Click(Equip + "Equipment_obj_CPsilkBtn"));
        string silk = Equip + "Equipment_obj_composeTabel/1ComposeItem(Clone)/";
        Assert.True(game.StepUntil(() => GameFixture.Label(silk + "Equipment_text_CPNum") == "11"));
        // Iron ore (2 of the 5 a compose takes): the window shows the shortfall instead of the compose button.
        string ore = Equip + "Equipment_obj_composeTabel/2ComposeItem(Clone)/";
        Assert.Equal("缺少3个", GameFixture.Label(ore + "Equipment_text_CPNumLb"));
        Assert.False(GameFixture.Shown(ore + "Equipment_Btn_CPCompose"));

        // 11 silk make 2 fine silk at most; the dialog's + steps the count (its field takes no taps) and 10140 sends it.
        Assert.True(GameFixture.Click(silk + "Equipment_Btn_CPCompose"));
        Assert.True(game.Opened("DialogInput(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("共可合成2个Fine Silk", GameFixture.Label("DialogInput(Clone)/DialogInput_Des"));
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Add"));
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => Manager<MaterialMgr>.GetIns().GetMaterial(71603)?.count == 2));
        Assert.Contains("\"resid\":71602,\"count\":2", game.Sent(10140).Single().Text);
        Assert.Equal(1, Manager<MaterialMgr>.GetIns().GetMaterial(71602).count);   // 10593: 10 of the 11 used
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DialogInput(Clone)")));
        // The list is rebuilt (10591 added the fine silk): the silk left is short of another compose.
        Assert.True(game.StepUntil(() => Enumerable.Range(1, 3).Any(i =>
            GameFixture.Label(Equip + $"Equipment_obj_composeTabel/{i}ComposeItem(Clone)/Equipment_text_CPNameLb") == "[00F050]Silk"
            && GameFixture.Label(Equip + $"Equipment_obj_composeTabel/{i}ComposeItem(Clone)/Equipment_text_CPNumLb") == "缺少4个")));

        HomeFrom("Equipment(Clone)");
    }

    /// <summary>
    /// Selling patterns (10163): EquipEvent.OnInputSellDialogOkBtnClick sends it, but no button in the code opens the
    /// count dialog that calls it, so the test sends what that handler sends while the forge tab is shown.
    /// </summary>
    [Fact]
    public void Job39_SellingTheLastPatternGivesItsSilverAndTakesItsRow()
    {
        int silver = PlayerInfo.GetIns().silver;
        OpenForgeTab();
        Assert.True(GameFixture.Shown(ForgeRow));
        SessionMgr.Instance().SendPaperSale(71702, 1);
        // 10592 takes the pattern (the row goes), 10500 brings the Prop price in silver.
        Assert.True(game.StepUntil(() => !GameFixture.Shown(ForgeRow)));
        Assert.Null(Manager<PatternMgr>.GetIns().GetPattern(71702));
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver + 40).ToString()));

        HomeFrom("Equipment(Clone)");
    }

    /// <summary>Opens the Skills window's unique-skill tab (Formulas) from the home page.</summary>
    void OpenUniqueSkills()
    {
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn3_Skill"));
        Assert.True(game.Opened("Skills(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Skills(Clone)/Skill_Btn_FormulasNormal"));
        game.Step(0.5f);
    }

    void CloseSkills()
    {
        HomeFrom("Skills(Clone)");
    }

    [Fact]
    public void Job39a_TrainingTheUniqueSkillWithTheMonkRaisesItsLevel()
    {
        OpenUniqueSkills();
        // The unique-skill list (10033's uniqueskilllist) at the UniqueSkill table's level and exp.
        string row = "Skills(Clone)/Skill_Tbl_Formulas/0FormulasItem(Clone)/";
        Assert.Equal("[00F050]Blood Art:[FFFFFF]1级", GameFixture.Label(row + "FormulasItem_Lbl_Name"));
        Assert.Equal("0/20", GameFixture.Label(row + "FormulasItem_Lbl_SoulNum"));
        Assert.True(GameFixture.Click(row + "FormulasItem_Btn_UpGrade"));
        Assert.True(game.Opened("Formulas(Clone)"));
        const string F = "Formulas(Clone)/";
        // Nothing chosen: the window's OK only closes it.
        Assert.True(GameFixture.Click(F + "Formulas_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Formulas(Clone)")));
        Assert.True(GameFixture.Click(row + "FormulasItem_Btn_UpGrade"));
        Assert.True(game.Opened("Formulas(Clone)"));
        // The spare Monk's card (level 20: the window asks first) gives 30 points: level 2 with 10 of its 40.
        string monk = Enumerable.Range(100, 5).Select(i => F + $"Formulas_Tbl_Foll/{i}FollSMItem(Clone)/")
            .First(p => GameFixture.Label(p + "FollSMItem_Lbl_Name") == "Monk");
        Assert.True(GameFixture.Click(monk + "FollSMItem_Btn_FollHight"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(F + "Formulas_Lbl_Lv") == "2级"));
        Assert.Equal("10", GameFixture.Label(F + "Formulas_Lbl_PreViewLv"));
        Assert.Equal("40", GameFixture.Label(F + "Formulas_Lbl_Exp"));
        Assert.True(GameFixture.Click(F + "Formulas_Btn_Ok"));
        // 10550 takes the Monk, 10780 the skill's new level and exp; the 10180 answer closes the window.
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Formulas(Clone)")));
        Assert.Equal("{\"cmd\":10180,\"srcfollowerlist\":[3],\"srcsoullist\":[],\"targetid\":10001}", game.Sent(10180).Single().Text);
        Assert.Null(Manager<FollowerMgr>.GetIns().GetFollower(3, false));
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "FormulasItem_Lbl_Name") == "[00F050]Blood Art:[FFFFFF]2级"));
        Assert.Equal("10/40", GameFixture.Label(row + "FormulasItem_Lbl_SoulNum"));
        CloseSkills();
    }

    [Fact]
    public void Job39d_ASkillsFrameInTheListOpensItsInfo()
    {
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn3_Skill"));
        Assert.True(game.Opened("Skills(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        // The frame lies over the row's image: its handler reads the row's skill two levels up.
        Assert.True(GameFixture.Click("Skills(Clone)/Skill_Tbl_Skill/0SkillItem(Clone)/SkillItem_Sprt_Img/SkillItem_Sprt_Frame"));
        Assert.True(game.Opened("SkillInfo(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.Equal("[00F050]Sword Art", GameFixture.Label("SkillInfo(Clone)/SkillInfo_Lbl_Name"));
        Assert.Equal("2", GameFixture.Label("SkillInfo(Clone)/SkillInfo_Lbl_Lv"));
        Assert.True(GameFixture.Click("SkillInfo(Clone)/1_SkillInfo_Btn_Exit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SkillInfo(Clone)")));
        CloseSkills();
    }

    [Fact]
    public void Job39e_AwakeningTheSwordsmansOwnSkillFromTheLineupRaisesItsLevel()
    {
        int silver = PlayerInfo.GetIns().silver;
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_LineUp"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("LineUp(Clone)/LineUp_Grid_Infor/2LineUpFollLGItem(Clone)")));
        game.Step(1.5f);
        // His card's first skill icon is his own skill: SkillInfo, then its Understand button opens the window for him.
        Assert.True(GameFixture.Click("LineUp(Clone)/LineUp_Grid_Infor/2LineUpFollLGItem(Clone)/Stretch_Bottom_LineUpFollLGItem/LineUpFollLGItem_Obj_Panel/LineUpFollLGItem_Obj_Infor/LineUpFollItem_Obj_Skill1"));
        Assert.True(game.Opened("SkillInfo(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SkillInfo(Clone)/2_SkillInfo_Btn_Understand"));
        Assert.True(game.Opened("Understand(Clone)"));
        const string U = "Understand(Clone)/";
        Assert.Equal("1级", GameFixture.Label(U + "Understand_text_lvNumLb"));
        Assert.True(GameFixture.Click(U + "Understand__Btn_SkillHight1"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Tbl_List/0SkillItemChoose(Clone)/SkillItemChoose_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label(U + "Understand_Lbl_Silver") == "12"));
        Assert.True(GameFixture.Click(U + "Understand_btn_understandBtn"));
        // 10171 names him; 10560 brings his new own skill, 10610 takes the spare one, 10500 the silver.
        Assert.True(game.StepUntil(() => GameFixture.Label(U + "Understand_text_lvNumLb") == "2级"));
        Assert.Equal("{\"cmd\":10171,\"srcid\":[200],\"followerId\":1}", game.Sent(10171).Single().Text);
        Assert.Equal(20002, Manager<FollowerMgr>.GetIns().GetFollower(1, false).selfSkillResid);
        Assert.Null(Manager<SkillMgr>.GetIns().GetSkill(200));
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Silver") == (silver - 12).ToString()));

        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));   // a close is ignored while a window opens
        Assert.True(GameFixture.Click(U + "Understand_btn_exitBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Understand(Clone)")));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        game.Step(1);
    }
}
