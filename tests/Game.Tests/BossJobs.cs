using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The training hub's slave hunt, world boss, suppress and dragon nest.</summary>
public partial class Jobs
{
    const string Hub = "Training(Clone)/";
    const string Hunt = Hub + "trainingLGGrid/2_Training_CatchSlaveLGItem(Clone)/";

    void OpenHub()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Training"));
        Assert.True(game.Opened("Training(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    void CloseHub()
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Training(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    void OpenHunt()
    {
        OpenHub();
        Assert.True(GameFixture.Click(Hub + "trainingSMGrid/2_Training_SlaveSMItem(Clone)/Training_SlaveSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Hunt + "CatchSlaveLG_Lbl_Name") == "Tester"));
    }

    [Fact]
    public void Job55_AWishThenAHuntCatchesAPrisonerWhoIsReleasedAgain()
    {
        OpenHunt();
        int gold = PlayerInfo.GetIns().gold, silver = PlayerInfo.GetIns().silver;
        // 10040: no wish yet, the reward chests of the reply.
        Assert.Equal("30", GameFixture.Label(Hunt + "CatchSlaveLG_Obj_RewardFrame1/item/CatchSlaveLG_Obj_Num/CatchSlaveLG_Lbl_Num"));
        Assert.Equal("2000", GameFixture.Label(Hunt + "CatchSlaveLG_Obj_RewardFrame2/item/CatchSlaveLG_Obj_Num/CatchSlaveLG_Lbl_Num"));
        Assert.True(GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_NoWish"));
        // Another reward list (14009) for 5 gold.
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Btn_Refresh"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Hunt + "CatchSlaveLG_Obj_RewardFrame1/item/CatchSlaveLG_Obj_Num/CatchSlaveLG_Lbl_Num") == "50"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold - 5));
        // No prisoner is hunted before a wish: the slot tells so and nothing is sent.
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Obj_Slave_Btn1"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Begin a wish before you hunt prisoners."));
        Assert.Empty(game.Sent(10310));
        Assert.False(GameFixture.Shown("CatchSlave(Clone)"));
        // The wish begins (14010): its countdown runs.
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Btn_Start"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_Wish") && !GameFixture.Shown(Hunt + "CatchSlaveLG_Btn_Start")));
        Assert.False(GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_Get"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Hunt + "CatchSlaveLG_Lbl_HopeValue").StartsWith("03:59:")));
        // An hour on, three hours are left and the rewards wait.
        Manager<SlaveMgr>.GetIns().recordTime = Manager<SlaveMgr>.GetIns().recordTime.AddHours(-1);
        Assert.True(game.StepUntil(() => GameFixture.Label(Hunt + "CatchSlaveLG_Lbl_HopeValue").StartsWith("02:59:")));
        Assert.False(GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_Get"));
        Manager<SlaveMgr>.GetIns().recordTime = Manager<SlaveMgr>.GetIns().recordTime.AddHours(1);

        // The first slot: the players to hunt (10310), one chosen (10311), the fight confirmed (10320).
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Obj_Slave_Btn1"));
        Assert.True(game.Opened("CatchSlave(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label("CatchSlave(Clone)/CatchSlave_Lbl_PlayerName1")?.EndsWith("Bandit Chief:28级") == true));
        Assert.EndsWith("Highwayman:25级", GameFixture.Label("CatchSlave(Clone)/CatchSlave_Lbl_PlayerName2"));
        Assert.Equal("1500", GameFixture.Label("CatchSlave(Clone)/CatchSlave_Lbl_CostSilver"));
        Assert.True(GameFixture.Click("CatchSlave(Clone)/CatchSlave_Btn_Catch1"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.Contains("\"slaveIdx\":0,\"idx\":0", game.Sent(10311).Last().Text);
        Assert.Equal("Fight Bandit Chief for silver?", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        // The fight plays (11000) and is won: the prisoner holds the first slot (10830), the silver is paid (10500).
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You caught a prisoner.", 60));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent")));
        Assert.Equal("Bandit Chief\n[EEBA4A]愿望：+60/分钟", GameFixture.Label(Hunt + "CatchSlaveLG_Lbl_SlaveInfor1"));
        Assert.Equal(silver - 1500, PlayerInfo.GetIns().silver);
        Assert.False(GameFixture.Shown("CatchSlave(Clone)"));

        // The prisoner's panel tells who he is; releasing him (14012) frees the slot.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Obj_SlaveInfor1/CatchSlaveLG_Obj_Slave1_Panel"));
        Assert.True(game.Opened("SlaveInfoDialog(Clone)"));
        Assert.StartsWith("Bandit Chief(", GameFixture.Label("SlaveInfoDialog(Clone)/SlaveInfoDialog_Lbl_Name"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SlaveInfoDialog(Clone)/SlaveInfoDialog_Btn_Release"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_SlaveInfor1") && GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_Slave_Btn1")));
        Assert.Contains("\"index\":0", game.Sent(14012).Single().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SlaveInfoDialog(Clone)")));
        CloseHub();
    }

    GameServer.Account Player1 { get { return game.Server.Players.ByUserId("player1"); } }

    /// <summary>
    /// No screen makes the player a prisoner (a hunter catches him elsewhere) or lets a wish's four hours pass: the test sets the
    /// server stand-in's hunt (Account.Hunt: his master, the wish's start), the only way the hunt's resist and claim are reached.
    /// </summary>
    [Fact]
    public void Job56a_APrisonerThrowsOffHisMasterAndAWishRunOutGivesItsRewards()
    {
        // A hunter caught the player elsewhere: the hunt tells his master (10040) and offers the resist button.
        Player1.Hunt.Master = new GameServer.JObj();
        Player1.Hunt.Master["name"] = "Bandit Chief"; Player1.Hunt.Master["lv"] = 28L;
        OpenHub();
        Assert.True(GameFixture.Click(Hub + "trainingSMGrid/2_Training_SlaveSMItem(Clone)/Training_SlaveSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Hunt + "CatchSlaveLG_Lbl_Name")?.EndsWith("Bandit Chief") == true && !WndMgr.Instance().GetShowing()));
        // Resisting (10321): the fight against the level 28 master is won and frees the player (10830).
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Btn_Resist"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.Single(game.Sent(10321));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You threw off your master.", 60));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent") && GameFixture.Label(Hunt + "CatchSlaveLG_Lbl_Name") == "Tester"));
        Assert.False(GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_Resist"));
        CloseHub();
        // The wish of Job55 has run its four hours: the hunt offers its rewards; taking them (14011) gives the chest's 50 gold.
        Player1.Hunt.WishStart = DateTime.Now.AddHours(-4);
        int gold = PlayerInfo.GetIns().gold, claims = game.Sent(14011).Count;
        OpenHunt();
        Assert.True(game.StepUntil(() => GameFixture.Shown(Hunt + "CatchSlaveLG_Obj_Get") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Hunt + "CatchSlaveLG_Btn_Get"));
        Assert.True(game.Opened("ReceiveAward(Clone)"));
        Assert.Equal(claims + 1, game.Sent(14011).Count);
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 50));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("ReceiveAward(Clone)/ReceiveAward_AwardCloseButton"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ReceiveAward(Clone)") && GameFixture.Shown(Hunt + "CatchSlaveLG_Btn_Start")));
        CloseHub();
    }

    const string BossLg = Hub + "trainingLGGrid/1_Training_BossLGItem(Clone)/";

    [Fact]
    public void Job57_TheWorldBossIsShownFoughtOnTheBossServerAndLeft()
    {
        OpenHub();
        // 10220: today's bosses, the first one up.
        Assert.True(GameFixture.Click(Hub + "trainingSMGrid/1_Training_BossSMItem(Clone)/Training_BossSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(BossLg + "Training_Label_UserName") == "Demon King"));
        Assert.Equal("Demon King walks the land.", GameFixture.Label(BossLg + "Training_Label_PlayerNameTips"));
        // The last fight (10251): the boss, no finisher yet.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(BossLg + "Training_Btn_LastFight"));
        Assert.True(game.Opened("LastBossFighting(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label("LastBossFighting(Clone)/LastBossFight_Label_Success") == "30级[FF00FF]Demon King[FFFFFF]挑战失败,前十奖励需在[FF00FF]虫洞中领取。"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("LastBossFighting(Clone)/LastBossFightingCloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("LastBossFighting(Clone)") && !WndMgr.Instance().GetShowing()));

        // Into the fight: the boss server's address (10221), the boss socket and its entry (10222).
        Assert.True(GameFixture.Click(BossLg + "Training_Btn_Through"));
        Assert.True(game.Opened("BossFighting(Clone)"));
        Assert.True(game.StepUntil(() => game.Server.Received.Any(r => r.Server == "boss" && r.Cmd == 10222)));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        // An attack (10230 on the boss server): the fight plays, the boss's blood and the hit's reward show.
        Assert.True(GameFixture.Click("BossFighting(Clone)/BossFighting_Btn_Start"));
        int silver = PlayerInfo.GetIns().silver;
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/monsterCard1/name_card") != null));
        Assert.True(game.Opened("BossFightReward(Clone)"));
        Assert.Equal("您已攻击对手1次，造成总伤害2500", GameFixture.Label("BossFighting(Clone)/BossFighting_lbl_HuntNum"));
        Assert.Equal("1  Tester", GameFixture.Label("BossFighting(Clone)/BossFighting_Player1Name"));
        Assert.Equal("总伤害  2500", GameFixture.Label("BossFighting(Clone)/BossFighting_Player1HuntBloodNum"));
        Assert.Equal(silver + 1000, PlayerInfo.GetIns().silver);
        // The bar shows the blood left, 7500 of 10000: no chest opens yet.
        Assert.Equal(0.75f, Device.Find("BossFighting(Clone)/BossFighting_Bar_HuntBossBlood").GetComponent<UISlider>().sliderValue, 3);
        Assert.True(GameFixture.Shown("BossFighting(Clone)/BossFighting_Btn_MunBox") && !GameFixture.Shown("BossFighting(Clone)/BossFighting_Btn_MunBoxOpen"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("BossFightReward(Clone)/BossFightReward_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BossFightReward(Clone)") && !WndMgr.Instance().GetShowing()));
        // The rest minute counts down; leaving closes the boss socket.
        Assert.True(GameFixture.Shown("BossFighting(Clone)/BossFighting_lbl_ReviveNum"));
        Assert.True(GameFixture.Click("BossFighting(Clone)/BossFighting_Btn_Quit"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BossFighting(Clone)") && !WndMgr.Instance().GetShowing()));
        CloseHub();
        Assert.False(GameFixture.Shown("Reconnection(Clone)"));
    }

    [Fact]
    public void Job58_ARevivePaysForTheNextAttackAsAStrongOneDoesAndTheHitThatKillsTheBossEndsTheFight()
    {
        OpenHub();
        Assert.True(GameFixture.Click(Hub + "trainingSMGrid/1_Training_BossSMItem(Clone)/Training_BossSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(BossLg + "Training_Label_UserName") == "Demon King" && !WndMgr.Instance().GetShowing()));
        int entries = game.Server.Received.Count(r => r.Server == "boss" && r.Cmd == 10222);
        Assert.True(GameFixture.Click(BossLg + "Training_Btn_Through"));
        Assert.True(game.Opened("BossFighting(Clone)"));
        // The boss socket entered anew (10222) in Job57's rest minute: a revive (10250) costs 2 gold and the next attack follows at once.
        Assert.True(game.StepUntil(() => game.Server.Received.Count(r => r.Server == "boss" && r.Cmd == 10222) > entries && !WndMgr.Instance().GetShowing()));
        int gold = PlayerInfo.GetIns().gold;
        Assert.True(GameFixture.Click("BossFighting(Clone)/BossFighting_Btn_Revive"));
        Assert.True(game.Opened("BossFightReward(Clone)"));
        Assert.Single(game.Sent(10250));
        Assert.True(game.StepUntil(() => GameFixture.Label("BossFighting(Clone)/BossFighting_lbl_HuntNum") == "您已攻击对手2次，造成总伤害5000"));
        Assert.Equal(gold - 2, PlayerInfo.GetIns().gold);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("BossFightReward(Clone)/BossFightReward_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BossFightReward(Clone)") && !WndMgr.Instance().GetShowing()));
        // Resting again: the strong revive (10240) costs 10 gold and attacks at once too.
        Assert.True(GameFixture.Click("BossFighting(Clone)/BossFighting_btn_Chongsheng"));
        Assert.True(game.Opened("BossFightReward(Clone)"));
        Assert.Single(game.Sent(10240));
        Assert.True(game.StepUntil(() => GameFixture.Label("BossFighting(Clone)/BossFighting_lbl_HuntNum") == "您已攻击对手3次，造成总伤害7500"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold - 12));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("BossFightReward(Clone)/BossFightReward_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BossFightReward(Clone)") && !WndMgr.Instance().GetShowing()));
        // Three hits of the boss's 10000 are dealt: a revive's attack is the fourth and kills it (10241, 10252).
        Assert.True(GameFixture.Click("BossFighting(Clone)/BossFighting_Btn_Revive"));
        Assert.True(game.Opened("BossFightRewardTen(Clone)"));
        const string Row = "BossFightRewardTen(Clone)/BossFightRewardTen_Tbl_Reward/BossFightRewardTen_Item_Reward(Clone)/";
        Assert.Equal("Gold", GameFixture.Label(Row + "BossFightRewardTen_Item_RewardName"));
        Assert.Equal("50", GameFixture.Label(Row + "BossFightRewardTen_Item_RewardNum"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold - 14 + 50));
        Assert.True(Manager<CombatBossMgr>.GetIns().IsBossDie);
        // Taking it ends the fight: the boss list again (10220), the boss socket closed.
        int asked = game.Sent(10220).Count;
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("BossFightRewardTen(Clone)/BossFightRewardTen_Image Button_close"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "The boss fight is over."));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BossFightRewardTen(Clone)") && game.Sent(10220).Count > asked));
        // Dead for the run: the tab counts down to the next boss, a day on, with no way into the fight.
        Assert.True(game.StepUntil(() => GameFixture.Label(BossLg + "Training_lbl_BossLeftTime")?.StartsWith("23:") == true && !GameFixture.Shown(BossLg + "Training_Btn_Through")));
        CloseHub();
    }

    const string Suppress = Hub + "trainingLGGrid/Suppress(Clone)/";

    [Fact]
    public void Job59_TheSuppressEventShowsACountrysRankingAndRefusesAFightWithoutItsLineup()
    {
        OpenHub();
        // The hub opens on the suppress event (14047: begun); the first country (14042 {type:4}) tells its
        // ranking and the fights left.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Suppress + "1_BattleVSBtn_SL") && !WndMgr.Instance().GetShowing()));
        Assert.True(game.StepUntil(() => GameFixture.Label(Suppress + "countingDownLabel") == "结束倒计时"));
        Assert.True(GameFixture.Click(Suppress + "1_BattleVSBtn_SL"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Suppress + "DamageList/1.Iron Fist/content_RankItem") == "[FFFFFF]1.Iron Fist(1200)[-]"));
        Assert.Contains("\"type\":4", game.Sent(14042).Single().Text);
        Assert.Equal("3/3", GameFixture.Label(Suppress + "remainTimesLabel"));
        Assert.Equal("0", GameFixture.Label(Suppress + "highestDamageValue"));
        // The purple lineup (14028 {type:4}) is empty: the fight is refused before it is sent.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Suppress + "FightBtn_DefendCountry"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.Equal("Set up your 紫 lineup first.", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.Empty(game.Sent(14044));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Dialog(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Suppress + "BackBtn_DefendCountry"));
        CloseHub();
    }

    [Fact]
    public void Job59b_TheSuppressFightIsWonWithTheLineupItsDialogSetsUp()
    {
        OpenHub();
        // The second country (14042 {type:3}) asks for the Blue lineup, empty: the dialog's formation button opens it.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Suppress + "2_BattleVSBtn_WD") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Suppress + "2_BattleVSBtn_WD"));
        Assert.True(game.StepUntil(() => game.Sent(14042).Any(r => r.Text.Contains("\"type\":3")) && !WndMgr.Instance().GetShowing()));
        game.Step(1);
        Assert.True(GameFixture.Click(Suppress + "FightBtn_DefendCountry"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.Equal("Set up your 蓝 lineup first.", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Formation"));
        // The Blue lineup's first slot lists the blue heroes out of every lineup; the first is put there (10100 with type 3).
        Assert.True(game.StepUntil(() => GameFixture.Shown(White + "LineUpViewItem_Obj_Foll1") && !WndMgr.Instance().GetShowing()));
        game.Step(1.5f);
        Assert.True(GameFixture.Click(White + "LineUpViewItem_Obj_Foll1"));
        Assert.True(game.Opened("Filter(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        string hero = GameFixture.Label("Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/DiscipleFilterItem_Lbl_Name");
        hero = hero.Substring(hero.IndexOf(']') + 1, hero.IndexOf(':') - hero.IndexOf(']') - 1);
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/DiscipleFilterItem_Ckb_Select"));
        Assert.True(GameFixture.Click("Filter(Clone)/Filter_Btn_Ok"));
        Assert.True(game.StepUntil(() => Manager<LineUpMgr>.GetIns().GetList(3).Count == 1));
        Assert.Contains("\"type\":3", game.Sent(10100).Last().Text);
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        // Back on the country, the fight (14044 {type:3}) plays and is won: the result window tells the damage, the silver and the hero.
        OpenHub();
        int silver = PlayerInfo.GetIns().silver;
        Assert.True(game.StepUntil(() => GameFixture.Shown(Suppress + "2_BattleVSBtn_WD") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Suppress + "2_BattleVSBtn_WD"));
        Assert.True(game.StepUntil(() => game.Sent(14042).Count(r => r.Text.Contains("\"type\":3")) == 2 && !WndMgr.Instance().GetShowing()));
        game.Step(1);
        Assert.True(GameFixture.Click(Suppress + "FightBtn_DefendCountry"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/monsterCard1/name_card") != null));
        Assert.Equal("{\"cmd\":14044,\"type\":3}", game.Sent(14044).Last().Text);
        Assert.True(game.StepUntil(() => GameFixture.Shown("SuppressBattleResult(Clone)"), 60));
        Assert.Equal("400", GameFixture.Label("SuppressBattleResult(Clone)/SBR_Lb_HurtValue"));
        Assert.Equal("800", GameFixture.Label("SuppressBattleResult(Clone)/SBR_Lb_Silvernum"));
        Assert.EndsWith(hero, GameFixture.Label("SuppressBattleResult(Clone)/SBR_obj_follInformation/SuppressBattleResultItem(Clone)/SBR_Lb_follName"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().silver == silver + 800));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SuppressBattleResult(Clone)/SBR_btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SuppressBattleResult(Clone)") && !GameFixture.Shown("BattleContent")));
        // The cooldown has begun: the country told again (14042) has it, and the window refuses the next fight before sending.
        Assert.True(GameFixture.Click(Suppress + "BackBtn_DefendCountry"));
        game.Step(1);
        Assert.True(GameFixture.Click(Suppress + "2_BattleVSBtn_WD"));
        Assert.True(game.StepUntil(() => game.Sent(14042).Count(r => r.Text.Contains("\"type\":3")) == 3 && !WndMgr.Instance().GetShowing()));
        game.Step(1);
        Assert.True(GameFixture.Click(Suppress + "FightBtn_DefendCountry"));
        Assert.Equal(BaseData.GetInst().GetTips(201071), GameFixture.Tip());
        Assert.Single(game.Sent(14044));
        Assert.True(GameFixture.Click(Suppress + "BackBtn_DefendCountry"));
        CloseHub();
    }

    const string Vein = Hub + "trainingLGGrid/5_Training_DragVeinLGItem(Clone)/";

    [Fact]
    public void Job59a_TheDragonVeinsTellTheirLevelAndAVeinAsksForItsLineup()
    {
        OpenHub();
        // The veins open at level 35 (the player is 30): the tab tells so.
        Assert.True(GameFixture.Click(Hub + "trainingSMGrid/6_Training_DragVeinSMItem(Clone)/Training_DragVeinSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Vein + "DragVeinLGItem_Lbl_Txt") == "The dragon veins open at level 35."));
        Assert.True(GameFixture.Shown(Vein + "DragVeinLGItem_Obj_TipsPanel"));
        // The green vein asks for the green lineup (14028 {type:2}); it is empty, so the vein is not sought (no 14020).
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Vein + "DragVeinLG_Btn_Drag2"));
        Assert.True(game.Opened("DragVeinDialog(Clone)"));
        Assert.Equal("Set up your 绿 lineup to hold a vein.", GameFixture.Label("DragVeinDialog(Clone)/DragVeinDialog_Lbl_Content"));
        Assert.Contains(game.Sent(14028), r => r.Text.Contains("\"type\":2"));
        Assert.Empty(game.Sent(14020));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("DragVeinDialog(Clone)/DragVeinDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DragVeinDialog(Clone)") && !WndMgr.Instance().GetShowing()));
        CloseHub();
    }

    const string Nest = Hub + "trainingLGGrid/5_Training_DragNestLGItem(Clone)/";
    const string NestInfo = "DragonNestInfo(Clone)/";
    static string Hole(int i) { return Nest + "DragNestLGItem_Pnl_List/" + i + "/"; }

    /// <summary>A hole of the blue vein tapped: its holder (14021) in the nest info window.</summary>
    void OpenHole(int i)
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing() && !GameFixture.Shown("DragonNestInfo(Clone)")));
        Assert.True(GameFixture.Click(Hole(i) + "DragNestItem_Sprt_Frame"));
        Assert.True(game.Opened("DragonNestInfo(Clone)"));
        Assert.Equal("{\"cmd\":14021,\"quality\":3,\"index\":" + i + "}", game.Sent(14021).Last().Text);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    /// <summary>
    /// No screen raises the player's level (the stand-in gives the player no levels): the test pushes level 35 (PushPlayer, as the
    /// server tells a level reached elsewhere), the only way the nest's own code is reached, and level 30 again at its end, when an
    /// attack from the open window is refused: the only refusal that window's error listener can meet.
    /// </summary>
    [Fact]
    public void Job59c_ABlueVeinsHoleIsTakenFromItsHolderLostToAStrongerOneAndGivenUp()
    {
        // The player has reached level 35 elsewhere (the server's 10500): the veins open.
        GameServer.Account me = Player1;
        me.Player["lv"] = 35L;
        Assert.True(game.Server.PushPlayer(me.PlayerId));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().lv == 35));
        OpenHub();
        Assert.True(GameFixture.Click(Hub + "trainingSMGrid/6_Training_DragVeinSMItem(Clone)/Training_DragVeinSMItem_btn"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Vein + "DragVeinLG_Kuangmailin") && !GameFixture.Shown(Vein + "DragVeinLGItem_Obj_TipsPanel")));
        // The blue lineup was set up in Job59b: the blue vein's holes come (14020): Guan Yu's elite one, Zhang Fei's, the guard's.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Vein + "DragVeinLG_Btn_Drag3"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Hole(2) + "DragNestItem_Lbl_Name") == "矿脉守卫"));
        Assert.Equal("{\"cmd\":14020,\"quality\":3}", game.Sent(14020).Single().Text);
        Assert.Equal("Guan Yu", GameFixture.Label(Hole(0) + "DragNestItem_Lbl_Name"));
        Assert.Equal("Zhang Fei", GameFixture.Label(Hole(1) + "DragNestItem_Lbl_Name"));
        Assert.Equal("5次", GameFixture.Label(Nest + "DragNestLGItem_Lbl_Times"));
        // Guan Yu's hole: elite, his Archer, five attacks left.
        OpenHole(0);
        Assert.Equal("精英矿脉", GameFixture.Label(NestInfo + "DragonNestInfo_Label_TypeTitle"));
        Assert.Equal("Guan Yu", GameFixture.Label(NestInfo + "DragonNestInfo_Lbl_Occupy"));
        Assert.Equal("[00A6FF]Archer", GameFixture.Label(NestInfo + "DragonNestInfo_Tbl_LineUp/DragonNestInfoItem(Clone)/DragonNestInfo_Lbl_Name"));
        Assert.Equal("5", GameFixture.Label(NestInfo + "DragonNestInfo_Lbl_TimesRemain"));
        // Attacked (14022): the window closes for the battle, which is won (he is level 32): the hole is the player's, its silver paid.
        int silver = PlayerInfo.GetIns().silver;
        Assert.True(GameFixture.Click(NestInfo + "DragonNestInfo_Btn_Occupy"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.Equal("{\"cmd\":14022,\"quality\":3,\"index\":0}", game.Sent(14022).Single().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DragonNestInfo(Clone)")));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You hold the vein: Silver1000.", 60));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent") && PlayerInfo.GetIns().silver == silver + 1000));
        Assert.Equal("Tester", GameFixture.Label(Hole(0) + "DragNestItem_Lbl_Name"));
        Assert.Equal("4次", GameFixture.Label(Nest + "DragNestLGItem_Lbl_Times"));
        // Zhang Fei's hole: the dialog asks first (one hole of the vein is held), and the battle is lost (he is level 40).
        OpenHole(1);
        Assert.True(GameFixture.Click(NestInfo + "DragonNestInfo_Btn_Occupy"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.Equal("You hold a hole of this vein already: leave it for this one?", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => GameFixture.Label("BattleContent/Enemies/enemyCard1/name_card") != null));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You lost the fight for the vein.", 60));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleContent")));
        Assert.Equal("Tester", GameFixture.Label(Hole(0) + "DragNestItem_Lbl_Name"));
        Assert.Equal("Zhang Fei", GameFixture.Label(Hole(1) + "DragNestItem_Lbl_Name"));
        Assert.Equal("3次", GameFixture.Label(Nest + "DragNestLGItem_Lbl_Times"));
        // The own hole offers only to give it up (14048 after the dialog's OK): it goes back to its guard.
        OpenHole(0);
        Assert.False(GameFixture.Shown(NestInfo + "DragonNestInfo_Btn_Occupy"));
        Assert.True(GameFixture.Click(NestInfo + "DragonNestInfo_Btn_Quit"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.Equal("Give up your hole?", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DragonNestInfo(Clone)") && !GameFixture.Shown("Dialog(Clone)")));
        Assert.True(game.StepUntil(() => GameFixture.Label(Hole(0) + "DragNestItem_Lbl_Name") == "矿脉守卫"));
        Assert.Equal("{\"cmd\":14048,\"quality\":3,\"index\":0}", game.Sent(14048).Single().Text);
        // Back at level 30 (10500) the veins are closed to the server too: an attack from the open window is refused,
        // and the battle's loading window closes.
        OpenHole(1);
        me.Player["lv"] = 30L;
        Assert.True(game.Server.PushPlayer(me.PlayerId));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().lv == 30));
        Assert.True(GameFixture.Click(NestInfo + "DragonNestInfo_Btn_Occupy"));
        Assert.True(GameFixture.Shown("BattleLoad(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "The dragon veins open at level 35."));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("BattleLoad(Clone)"), 5));   // by the window's error listener, not its 30 s timer
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(NestInfo + "DragonNestInfo_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DragonNestInfo(Clone)")));
        CloseHub();
    }
}
