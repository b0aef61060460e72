using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The training hub's Broken Array tower, residue chapters and Sword Tomb ranking.</summary>
public partial class Jobs
{
    const string Trn = "Training(Clone)/";
    const string Arr = Trn + "trainingLGGrid/4_BreakArrayLGItem(Clone)/";

    void OpenTraining()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Training"));
        Assert.True(game.Opened("Training(Clone)"));
        // The tabs slide in (0.5 s after 0.6 s) before the window takes clicks.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing() && GameFixture.Shown(Trn + "trainingSMGrid/4_Training_BreakArraySMItem(Clone)")));
        game.Step(0.5f);
    }

    void CloseTraining()
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Training(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    /// <summary>Challenges a level (10038) from the chooser and waits for its board to settle.</summary>
    void ChallengeLevel(int level)
    {
        Assert.True(GameFixture.Click(Arr + "Btn_GoToBreakArray"));
        Assert.True(GameFixture.Click(Arr + "ChooseArrayLevel/ArrayLevel" + level + "/Btn_Challenge" + level));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Arr + "Blocks/3")));
        game.Step(1.5f);
    }

    [Fact]
    public void Job50_BrokenArrayLevelsAreClearedByAStoneOrAGuardRefreshedAndGivenUpUntilNoneAreLeft()
    {
        OpenTraining();
        Assert.True(GameFixture.Click(Trn + "trainingSMGrid/4_Training_BreakArraySMItem(Clone)/Training_BreakArraySMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Arr + "Btn_GoToBreakArray")));
        game.Step(0.5f);
        int gold = PlayerInfo.GetIns().gold, silver = PlayerInfo.GetIns().silver;
        // 12110: four challenges today, round 1, the three levels' rewards.
        Assert.Equal("4", GameFixture.Label(Arr + "remainTimes_label"));
        Assert.Equal("Silver", GameFixture.Label(Arr + "desLabel1"));
        Assert.Equal("500", GameFixture.Label(Arr + "numLabel1"));
        Assert.Equal("Iron Sword", GameFixture.Label(Arr + "desLabel3"));
        // 10038 {index:1}: the level's board, one stone on the bottom row.
        ChallengeLevel(1);
        Assert.Contains("\"index\":1", game.Sent(10038).Last().Text);
        Assert.True(GameFixture.Click(Arr + "Blocks/3"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("4_BreakArrayLineUpItem(Clone)/Btn_DestroyBlock")));
        Assert.Equal("[fcef11]5[-]", GameFixture.Label("4_BreakArrayLineUpItem(Clone)/needGoldNum"));
        // Breaking it (12112, the server's cell 22) takes 5 gold; the board is clear: the level's silver.
        Assert.True(GameFixture.Click("4_BreakArrayLineUpItem(Clone)/Btn_DestroyBlock"));
        Assert.True(game.Opened("BreakArrayReward(Clone)"));
        Assert.Contains("\"index\":22", game.Sent(12112).Last().Text);
        Assert.Equal("500", GameFixture.Label("BreakArrayReward(Clone)/rewardNum"));
        Assert.EndsWith("Silver", GameFixture.Label("BreakArrayReward(Clone)/rewardName"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold - 5 && PlayerInfo.GetIns().silver == silver + 500));
        Assert.True(GameFixture.Click("BreakArrayReward(Clone)/ConfirmBtn_breakArrayReward"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BreakArrayReward(Clone)") && GameFixture.Shown(Arr + "ChooseArrayLevel")));
        Assert.Equal("3", GameFixture.Label(Arr + "remainTimes_label"));
        game.Step(0.5f);

        // Level 1 again: the stone is looked at and left (Btn_Close); no free refresh: the refresh shows its price.
        ChallengeLevel(1);
        Assert.True(GameFixture.Click(Arr + "Blocks/3"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("4_BreakArrayLineUpItem(Clone)/Btn_Close")));
        Assert.True(GameFixture.Click("4_BreakArrayLineUpItem(Clone)/Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("4_BreakArrayLineUpItem(Clone)/Btn_Close")));
        Assert.True(GameFixture.Shown(Arr + "Pay"));
        // A refresh (10200) takes 10 gold; the new board has the stone one cell on.
        Assert.True(GameFixture.Click(Arr + "Btn_RefreshOpponent"));
        Assert.True(game.StepUntil(() => game.Sent(10200).Count == 1 && GameFixture.Shown(Arr + "Blocks/4") && !GameFixture.Shown(Arr + "Blocks/3")));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold - 15));
        game.Step(1.5f);
        // The level is given up (12111, after the dialog's OK) to leave.
        Assert.True(GameFixture.Click(Arr + "Btn_GiveUp"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !GameFixture.Shown(Arr + "BackScene")));
        game.Step(0.5f);

        // Level 3's board holds a guard (Zhao Yun's level 28 follower) where the others hold a stone.
        ChallengeLevel(3);
        Assert.True(GameFixture.Click(Arr + "Blocks/3"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("4_BreakArrayLineUpItem(Clone)/Btn_Fight")));
        Assert.Equal("Silver", GameFixture.Label("4_BreakArrayLineUpItem(Clone)/rewardDes_LineUpItem"));
        // The fight (10210 {boxidx:22}) is won: the guard's silver, then the board is clear: the level's Iron Sword.
        Assert.True(GameFixture.Click("4_BreakArrayLineUpItem(Clone)/Btn_Fight"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.Equal("{\"cmd\":10210,\"boxidx\":22}", game.Sent(10210).Last().Text);
        Assert.True(game.StepUntil(() => GameFixture.Shown("BreakArrayReward(Clone)"), 60));
        Assert.EndsWith("Iron Sword", GameFixture.Label("BreakArrayReward(Clone)/rewardName"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().silver == silver + 600 && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("BreakArrayReward(Clone)/ConfirmBtn_breakArrayReward"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BreakArrayReward(Clone)") && GameFixture.Shown(Arr + "ChooseArrayLevel")));
        game.Step(0.5f);

        // The last challenge of the day: level 2, given up.
        ChallengeLevel(2);
        Assert.True(GameFixture.Click(Arr + "Btn_GiveUp"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => game.Sent(12111).Count == 2 && GameFixture.Label(Arr + "remainTimes_label") == "0"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !GameFixture.Shown(Arr + "BackScene")));
        // None left: the window says so and sends nothing.
        int asked = game.Sent(10038).Count;
        Assert.True(GameFixture.Click(Arr + "Btn_GoToBreakArray"));
        Assert.Equal(" 今日奇袭次数用尽 ", GameFixture.Tip());
        Assert.Equal(asked, game.Sent(10038).Count);
        CloseTraining();
    }

    const string Sword = Trn + "trainingLGGrid/3_Training_LunJianLGItem(Clone)/";
    const string Ranks = Sword + "Training_LunJianLGItem_ListTbl/";

    [Fact]
    public void Job52_SwordTombShowsTheRankingARivalAndCollectsItsSilverAndAFightIsWonLostAndBought()
    {
        OpenTraining();
        Assert.True(GameFixture.Click(Trn + "trainingSMGrid/3_Training_LunJianSMItem(Clone)/Training_LunJianSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Ranks + "2Tester/Training_LunJianLGItem_lingquBtn")));
        game.Step(0.5f);
        int silver = PlayerInfo.GetIns().silver;
        // 10039: two fights left, 20 silver a rank; the player is third with 300 stored.
        Assert.Equal("2", GameFixture.Label(Sword + "Traing_lbl_LunJianLeftFightNum"));
        Assert.Equal("NO.1", GameFixture.Label(Ranks + "0Liu Bei/Training_LunJianLGItem_PlayerRank"));
        Assert.EndsWith("Zhao Yun:35级", GameFixture.Label(Ranks + "1Zhao Yun/Training_LunJianLGItem_PlayerName"));
        Assert.Equal("300", GameFixture.Label(Ranks + "2Tester/Training_LunJianLGItem_PlayerMoney"));
        // A look at the second (10292 {idx:1}): his stored silver.
        Assert.True(GameFixture.Click(Ranks + "1Zhao Yun/Training_LunJianLGItem_lookBtn"));
        Assert.True(game.Opened("LunJiangLookDialog(Clone)"));
        Assert.Contains("\"idx\":1", game.Sent(10292).Last().Text);
        Assert.Equal("Zhao Yun", GameFixture.Label("LunJiangLookDialog(Clone)/LunJiangLookDialog_lbl_PlayerName"));
        Assert.EndsWith("600", GameFixture.Label("LunJiangLookDialog(Clone)/LunJiangLookDialog_lbl_MaxMoney"));
        Assert.True(GameFixture.Click("LunJiangLookDialog(Clone)/LunJiangLookDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LunJiangLookDialog(Clone)") && !WndMgr.Instance().GetShowing()));
        // Collecting (10290): the 300 go to the player; the ranking comes again (11170) with none stored.
        Assert.True(GameFixture.Click(Ranks + "2Tester/Training_LunJianLGItem_lingquBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You collect 300 silver."));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().silver == silver + 300 && GameFixture.Label(Ranks + "2Tester/Training_LunJianLGItem_PlayerMoney") == "0"));
        // Nothing stored: the window says so and sends nothing.
        Assert.True(GameFixture.Click(Ranks + "2Tester/Training_LunJianLGItem_lingquBtn"));
        Assert.Equal("Nothing stored to collect.", GameFixture.Tip());
        Assert.Single(game.Sent(10290));

        // The second (Zhao Yun, level 35) is fought (10280 {idx:1}): the battle plays and is won.
        Assert.True(GameFixture.Click(Ranks + "1Zhao Yun/Training_LunJianLGItem_qiangBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.Contains("\"idx\":1", game.Sent(10280).Single().Text);
        // The award window tells the new rank and the win's silver (10500).
        Assert.True(game.StepUntil(() => GameFixture.Shown("ReceiveAward(Clone)"), 60));
        Assert.True(game.Opened("ReceiveAward(Clone)"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent")));
        Assert.Equal(silver + 500, PlayerInfo.GetIns().silver);
        Assert.Equal(2, Manager<SwordfightMgr>.GetIns().selfrank);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("ReceiveAward(Clone)/ReceiveAward_AwardCloseButton"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ReceiveAward(Clone)") && !WndMgr.Instance().GetShowing()));
        // The ranking again (11170): the player second, Zhao Yun third, one fight left.
        Assert.True(GameFixture.Shown(Ranks + "1Tester/Training_LunJianLGItem_lingquBtn"));
        Assert.Equal("NO.3", GameFixture.Label(Ranks + "2Zhao Yun/Training_LunJianLGItem_PlayerRank"));
        Assert.Equal("1", GameFixture.Label(Sword + "Traing_lbl_LunJianLeftFightNum"));

        // The first (Liu Bei, level 40) is too strong: the fight is lost, the rank stays, a fight is used.
        Assert.True(GameFixture.Click(Ranks + "0Liu Bei/Training_LunJianLGItem_qiangBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.Contains("\"idx\":0", game.Sent(10280).Last().Text);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "英雄报仇十年不晚，磨练一番再来吧！", 60));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent") && GameFixture.Label(Sword + "Traing_lbl_LunJianLeftFightNum") == "0"));
        Assert.False(GameFixture.Shown("ReceiveAward(Clone)"));
        Assert.True(GameFixture.Shown(Ranks + "1Tester/Training_LunJianLGItem_lingquBtn"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));

        // A ranking row's lineup button asks for the rival's lineup (10291 with the row): Liu Bei's one card, its level and blood.
        Assert.True(GameFixture.Click(Ranks + "0Liu Bei/Training_LunJianLGItem_zhenRongBtn"));
        Assert.True(game.Opened("OtherSideLineUp(Clone)"));
        Assert.Equal("{\"cmd\":10291,\"idx\":0}", game.Sent(10291).Single().Text);
        const string Card = "OtherSideLineUp(Clone)/OtherSideLineUp_Grid_Infor/OtherSideLineUpFollLGItem(Clone)/";
        Assert.Equal("[FFFFFF]Monk", GameFixture.Label(Card + "OtherSideLineUpFollItem_Lbl_Name"));
        Assert.Equal("40", GameFixture.Label(Card + "OtherSideLineUpFollItem_Lbl_Lv"));
        Assert.Equal("1200", GameFixture.Label(Card + "OtherSideLineUpFollItem_Lbl_Blood"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("OtherSideLineUp(Clone)/OtherSideLineUp_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("OtherSideLineUp(Clone)") && !WndMgr.Instance().GetShowing()));
        // The day's fights are gone: the fight button asks the price of a bought one (10293) and OK buys it (10280 for 10 gold).
        int gold = PlayerInfo.GetIns().gold;
        Assert.True(GameFixture.Click(Ranks + "0Liu Bei/Training_LunJianLGItem_qiangBtn"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.Equal(1, game.Sent(10293).Count);
        Assert.EndsWith("10[-] gold? [FF0000]2[-] left to buy today.", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.Equal(3, game.Sent(10280).Count);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent") && PlayerInfo.GetIns().gold == gold - 10, 60));
        CloseTraining();
    }

    const string Residue = Trn + "trainingLGGrid/6_Training_ResidueLGItem(Clone)/Training_ResidueLGItem_ListTbl/";
    static string Manual(int row) { return Residue + row + "Training_ResidueLGItem_ListTblItem(Clone)/"; }

    [Fact]
    public void Job54_ResidueManualsAreComposedWithAllTheirPagesAndAMissingPageIsFoughtFor()
    {
        OpenTraining();
        Assert.True(GameFixture.Click(Trn + "trainingSMGrid/7_Training_ResidueSMItem(Clone)/Training_ResidueSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Manual(1) + "ResidueTblItem_Btn_Compose")));
        game.Step(0.5f);
        // 10037: the Thunder Palm manual with both its pages, the Sword Art manual with only the first.
        const string Page2 = "Training_ResidueLGItem_InforTbl/Training_ResidueLGItem_InforTbl_Item(Clone)[1]/";
        Assert.EndsWith("Thunder Palm", GameFixture.Label(Manual(0) + "ResidueTblItem_Label_SkillName"));
        Assert.Equal("1", GameFixture.Label(Manual(0) + "Training_ResidueLGItem_InforTbl/Training_ResidueLGItem_InforTbl_Item(Clone)/Training_ResidueLGItem_InforTbl_residueNum"));
        Assert.EndsWith("Sword Art", GameFixture.Label(Manual(1) + "ResidueTblItem_Label_SkillName"));
        Assert.False(GameFixture.Shown(Manual(1) + Page2 + "Training_ResidueLGItem_InforTbl_residueNum"));
        // The Sword Art manual lacks its second page: the window says so and sends nothing.
        Assert.True(GameFixture.Click(Manual(1) + "ResidueTblItem_Btn_Compose"));
        Assert.Equal("通告首领，所需碎片不足，无法合成成功", GameFixture.Tip());
        Assert.Empty(game.Sent(10270));
        int skills = Manager<SkillMgr>.GetIns().GetList().Count;
        // Composing (10270 {resid:61001}) takes the pages and adds the skill (10600), shown in the skill window.
        Assert.True(GameFixture.Click(Manual(0) + "ResidueTblItem_Btn_Compose"));
        Assert.True(game.Opened("SkillInfo(Clone)"));
        Assert.Contains("\"resid\":61001", game.Sent(10270).Single().Text);
        Assert.Equal(skills + 1, Manager<SkillMgr>.GetIns().GetList().Count);
        Assert.EndsWith("Strikes like thunder.\n", GameFixture.Label("SkillInfo(Clone)/SkillInfo_Lbl_NextLvDes"));
        Assert.True(GameFixture.Click("SkillInfo(Clone)/1_SkillInfo_Btn_Exit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SkillInfo(Clone)") && !WndMgr.Instance().GetShowing()));
        // The manual (10710) is composed now, one owned, its pages gone.
        Assert.True(GameFixture.Shown(Manual(0) + "ResidueTblItem_Sprite_HaveCompose"));
        Assert.False(GameFixture.Shown(Manual(0) + "ResidueTblItem_Btn_Compose"));
        Assert.Equal("1", GameFixture.Label(Manual(0) + "ResidueTblItem_Label_skillNum"));
        Assert.Equal("", GameFixture.Label(Manual(0) + "Training_ResidueLGItem_InforTbl/Training_ResidueLGItem_InforTbl_Item(Clone)/Training_ResidueLGItem_InforTbl_residueNum"));

        int silver = PlayerInfo.GetIns().silver;
        // The Sword Art manual's missing page: 10256 {resid:61104} tells who holds it.
        Assert.True(GameFixture.Click(Manual(1) + Page2 + "Training_ResidueLGItem_InforTbl_residueFrame"));
        Assert.True(game.Opened("ResidueFight(Clone)"));
        const string Fight = "ResidueFight(Clone)/";
        const string Rows = Fight + "ResidueFight_GameObject_Tbl/ResidueFight_Item_TblItem(Clone)";
        Assert.True(game.StepUntil(() => GameFixture.Label(Rows + "/ResidueFight_Item_PlayerName") == "Cao Cao"));
        Assert.Contains("\"resid\":61104", game.Sent(10256).Single().Text);
        Assert.Equal("Sun Quan", GameFixture.Label(Rows + "[1]/ResidueFight_Item_PlayerName"));
        Assert.Equal("碎片名称:Sword Art Page 2", GameFixture.Label(Fight + "ResidueFight_Label_residueName"));
        Assert.Equal("1500", GameFixture.Label(Fight + "ResidueFight_Label_RefreshCostGold"));
        // A refresh (10255) takes level x 50 silver and tells the holders again: Sun Quan (level 28), then Cao Cao
        // (32), above the player (30).
        Assert.True(GameFixture.Click(Fight + "ResidueFight_Btn_Refresh"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Rows + "/ResidueFight_Item_PlayerName") == "Sun Quan" && PlayerInfo.GetIns().silver == silver - 1500));
        Assert.Contains("\"resid\":61104", game.Sent(10255).Single().Text);
        Assert.Equal("Cao Cao", GameFixture.Label(Rows + "[1]/ResidueFight_Item_PlayerName"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        // Cao Cao's fight (10260 {idx:1, residue:61104}) is lost: the page stays missing.
        Assert.True(GameFixture.Click(Rows + "[1]/ResidueFight_Btn_Qiang"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You lost the fight for the page.", 60));
        Assert.Equal("{\"cmd\":10260,\"idx\":1,\"residue\":61104}", game.Sent(10260).Single().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent") && !WndMgr.Instance().GetShowing()));
        Assert.False(GameFixture.Shown(Manual(1) + Page2 + "Training_ResidueLGItem_InforTbl_residueNum"));
        // Sun Quan's is won: the page comes to the manual (10710) and is shown.
        Assert.True(GameFixture.Click(Manual(1) + Page2 + "Training_ResidueLGItem_InforTbl_residueFrame"));
        Assert.True(game.Opened("ResidueFight(Clone)"));
        Assert.True(GameFixture.Click(Rows + "/ResidueFight_Btn_Qiang"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You won the page.", 60));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent") && GameFixture.Label(Manual(1) + Page2 + "Training_ResidueLGItem_InforTbl_residueNum") == "1"));
        CloseTraining();
    }
}
