using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>World chat and its ticker, CD keys, feedback, settings, recharge and VIP gifts, music.</summary>
public partial class Jobs
{
    const string Chat = "Chatting(Clone)/";

    /// <summary>Waits for the window to have come in, then a moment as a user does (a top bar shown again starts first).</summary>
    void ChatIdle() { Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing())); game.Step(0.5f); }

    void ChatHome()
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    void Say(string text)
    {
        game.Step(2);   // the dialog closed last goes (and stops listening) 1.8 s after it hides
        Assert.True(GameFixture.Click(Chat + "chatting_NameDialog_input_lb"));
        Assert.True(game.Opened("ChattingDialog(Clone)"));
        GameFixture.Type("ChattingDialog(Clone)/ChattingDialog_Input", text);
        Assert.True(GameFixture.Click("ChattingDialog(Clone)/ChattingDialog_Btn_Exchange"));
    }

    [Fact]
    public void Job80_WorldChatGoesThroughTheChatServerFreeMessagesFirstThenHornsAndRunsInTheHomeTicker()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        Assert.True(game.StepUntil(() => game.Server.ReceivedOf(12006).Any(r => r.Server == "chat")));
        // Another player ("Friend", VIP 2) signs in to the chat server and speaks: the home ticker runs it up
        // and hides it after about 3 s.
        using (var other = new TcpClient(GameServerStandIn.Host, game.Server.ChatPort))
        {
            NetworkStream s = other.GetStream();
            foreach (string json in new[] { "{\"cmd\":12006,\"playerId\":10002,\"areaId\":1,\"name\":\"Friend\",\"vipLevel\":2}",
                                            "{\"cmd\":12005,\"content\":\" Hi from Friend \"}" })
            {
                byte[] b = Wire.EncodeClientFrame(json, game.Server.Key);
                s.Write(b, 0, b.Length);
                game.Step(0.2f);
            }
            Assert.True(game.StepUntil(() => GameFixture.Label("HomeCommon(Clone)/homecommon_chatContent").EndsWith("Hi from Friend")));
            Assert.True(GameFixture.Shown("HomeCommon(Clone)/homecommon_chatobj"));
            Assert.Contains("Friend", GameFixture.Label("HomeCommon(Clone)/homecommon_chatContent"));
            Assert.Contains("VIP2", GameFixture.Label("HomeCommon(Clone)/homecommon_chatContent"));
            Assert.True(game.StepUntil(() => !GameFixture.Shown("HomeCommon(Clone)/homecommon_chatobj"), 5));
        }
        int free = PlayerInfo.GetIns().chatFreeTimes, horns = Horns();
        ChatIdle();
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn7_Talk"));
        Assert.True(game.Opened("Chatting(Clone)"));
        ChatIdle();
        Assert.Equal(("Friend", " Hi from Friend "), (Manager<ChatMgr>.GetIns().GetList().Last().name, Manager<ChatMgr>.GetIns().GetList().Last().content));
        Assert.Equal(free + " free messages left today.", GameFixture.Label(Chat + "CTNameDialog_input_lb"));

        // An empty message is not sent.
        Say("   ");
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "输入错误，请重新输入。"));
        Assert.Empty(game.Sent(12003));
        // Speaking uses a free message of the day (12003); the text goes to the chat server (12005), which
        // relays it to every chat connection, this one too: the row shows and the dialog closes.
        GameFixture.Type("ChattingDialog(Clone)/ChattingDialog_Input", "Hello all");
        Assert.True(GameFixture.Click("ChattingDialog(Clone)/ChattingDialog_Btn_Exchange"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("ChattingDialog(Clone)")));
        Assert.Contains(" \" Hello all \" ", game.Sent(12005).Last().Text);
        Assert.Equal("chat", game.Sent(12005).Last().Server);
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().chatFreeTimes == free - 1));
        Assert.Equal(("Tester", " Hello all "), (Manager<ChatMgr>.GetIns().GetList().Last().name, Manager<ChatMgr>.GetIns().GetList().Last().content));
        Assert.EndsWith("Tester[FFFFFF]]:Hello all", GameFixture.Label(Chat + "Chatting_Tbl_Table/Chatting_Item(Clone)[1]/Chatting_Item_Contents"));
        Assert.Equal((free - 1) + " free messages left today.", GameFixture.Label(Chat + "CTNameDialog_input_lb"));

        // The free messages of the day go first, then each message takes a horn from the bag.
        for (int i = 1; i < free + horns; i++)
        {
            Say("Message " + i);
            Assert.True(game.StepUntil(() => !GameFixture.Shown("ChattingDialog(Clone)")));
            Assert.True(game.StepUntil(() => Manager<ChatMgr>.GetIns().GetList().Last().content == " Message " + i + " "));
        }
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().chatFreeTimes == 0 && Horns() == 0));
        Assert.True(game.StepUntil(() => GameFixture.Label(Chat + "CTNameDialog_input_lb") == "Use a horn to speak."));
        // With neither, speaking offers horns for sale instead of the dialog.
        Assert.True(GameFixture.Click(Chat + "chatting_NameDialog_input_lb"));
        Assert.True(game.Opened("Dialog(Clone)"));
        Assert.False(GameFixture.Shown("ChattingDialog(Clone)"));
        Assert.Equal("You have no horns. Buy some?", GameFixture.Label("Dialog(Clone)/Dialog_Lbl_Content"));
        game.Step(1);
        // One is bought (10365) for 8 gold, then used by the next message.
        int gold = PlayerInfo.GetIns().gold;
        Assert.True(GameFixture.Click("Dialog(Clone)/Dialog_Btn_Ok"));
        Assert.True(game.Opened("DialogInput(Clone)"));
        game.Step(0.5f);
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => Horns() == 1 && PlayerInfo.GetIns().gold == gold - 8));
        Say("Bought");
        Assert.True(game.StepUntil(() => Manager<ChatMgr>.GetIns().GetList().Last().content == " Bought " && Horns() == 0));
        ChatHome();
    }

    void OpenSetting()
    {
        ChatIdle();
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn91_Setting"));
        Assert.True(game.Opened("Setting(Clone)"));
        ChatIdle();
    }

    static int Horns() { return Manager<PackageMgr>.GetIns().GetList().Where(p => p.resId == 71901).Sum(p => p.count); }

    [Fact]
    public void Job81_ACdKeyGivesItsItemsAndAnEmptyOneIsNotSent()
    {
        int horns = Horns();
        OpenSetting();
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_CDK"));
        Assert.True(game.Opened("CDKeyDialog(Clone)"));
        Assert.True(GameFixture.Click("CDKeyDialog(Clone)/CDKeyDialog_Btn_Exchange"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Please enter the text."));
        Assert.Empty(game.Sent(10480));
        GameFixture.Type("CDKeyDialog(Clone)/CDKeyDialog_Input_CDK", "WELCOME2026");
        Assert.True(GameFixture.Click("CDKeyDialog(Clone)/CDKeyDialog_Btn_Exchange"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Redeemed."));
        Assert.Contains("WELCOME2026", game.Sent(10480).Single().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown("CDKeyDialog(Clone)")));
        Assert.True(game.StepUntil(() => Horns() == horns + 2));
        ChatHome();
    }

    [Fact]
    public void Job83_FeedbackTypedInTheSettingsIsSent()
    {
        OpenSetting();
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_Opinion"));
        Assert.True(game.Opened("Feedback(Clone)"));
        // Nothing typed: the window refuses it and sends nothing.
        Assert.True(GameFixture.Click("Feedback(Clone)/Feedback_Btn_Exchange"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Please enter the text."));
        Assert.Empty(game.Sent(10470));
        GameFixture.Type("Feedback(Clone)/Feedback_Input_Content", "The boss hits too hard");
        Assert.True(GameFixture.Click("Feedback(Clone)/Feedback_Btn_Exchange"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Thanks for your feedback."));
        Assert.True(game.StepUntil(() => game.Sent(10470).Any(r => r.Text.Contains("The boss hits too hard"))));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Feedback(Clone)")));
        ChatHome();
    }

    [Fact]
    public void Job84_TheSettingsSwitchTheMusicOffAndOnAndOpenTheHelpActivitiesAndUpdateNotes()
    {
        string key = LocalData.Instance().Status;
        int before = PlayerPrefs.GetInt(key);
        OpenSetting();
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_MusicSwitch"));
        Assert.Equal(1 - before, PlayerPrefs.GetInt(key));
        AudioSource[] sources = ((AudioListener)UnityEngine.Object.FindObjectOfType(typeof(AudioListener))).gameObject.GetComponents<AudioSource>();
        Assert.All(sources, a => Assert.Equal(before == 0, a.mute));
        Assert.Equal(before == 0, GameFixture.Shown("Setting(Clone)/Setting_text_MusicClose"));
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_MusicSwitch"));
        Assert.Equal(before, PlayerPrefs.GetInt(key));
        Assert.All(sources, a => Assert.Equal(before != 0, a.mute));

        // The help lists the Gamehelp table's first kind (rows sharing a name make one button).
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_Gamehelp"));
        Assert.True(game.Opened("GameHelp(Clone)"));
        ChatIdle();
        const string Help = "GameHelp(Clone)/GameHelp_ListBtnPanel_XiaKe_UIGrid/GameHelp_ListButton_Help_Button(Clone)";
        Assert.Equal("Help 1-1", GameFixture.Label(Help + "0/GameHelp_ListButton_Help_Button_InfoLabel"));
        Assert.Equal("Help 1-4", GameFixture.Label(Help + "3/GameHelp_ListButton_Help_Button_InfoLabel"));
        // A topic opens its rows (Topic 1-10, the player's level reaching theirs); the close button closes the help.
        Assert.True(GameFixture.Click(Help + "0"));
        Assert.Equal("Topic 10", GameFixture.Label(Help + "0/contentPanel/GameHelp_ListButton_Help_InfoPanel_Item(Clone)09/GameHelp_ListButton_Help_InfoPanel_Item_TitleLabel"));
        Assert.True(GameFixture.Click("GameHelp(Clone)/GameHelp_DialogCloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("GameHelp(Clone)") && !WndMgr.Instance().GetShowing()));
        // The recent activities show the open ones (status 1) of 400301-400302.
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_Activity"));
        Assert.True(game.Opened("RecentlyActivity(Clone)"));
        ChatIdle();
        const string Act = "RecentlyActivity(Clone)/RecentlyActivity_Tbl_DaoJuTable/RecentlyActivityItem(Clone)";
        Assert.Equal("Double gold this week.", GameFixture.Label(Act + "/RI_text_des"));
        Assert.False(GameFixture.Shown(Act + "[1]"));
        Assert.True(GameFixture.Click("RecentlyActivity(Clone)/RecentlyActivity_btn_colos"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RecentlyActivity(Clone)")));
        ChatIdle();
        // The update notes: the version, then UpdateInfoData's time and notes.
        Assert.True(GameFixture.Click("Setting(Clone)/Setting_btn_UpdateInfo"));
        Assert.True(game.Opened("UpdateInfo(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label("UpdateInfo(Clone)/UpdateInfo_time") == "2026-12-13"));
        Assert.Contains("1. First version.", GameFixture.Label("UpdateInfo(Clone)/UpdateInfo_content"));
        ChatIdle();
        Assert.True(GameFixture.Click("UpdateInfo(Clone)/UpdateInfo_CloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("UpdateInfo(Clone)")));
        ChatHome();
        Assert.False(GameFixture.Shown("GameHelp(Clone)") || GameFixture.Shown("Setting(Clone)"));
    }

    /// <summary>The pay SDK's stand-in answers unpaid; only a test's own PayNextPaid makes it answer paid (billing), the
    /// only way to the server's credit of a paid order (its 10500 push and the paid tip).</summary>
    [Fact]
    public void Job86_AVipGiftIsClaimedAndARechargeGoesToUcPayWhichTheServerCreditsOncePaid()
    {
        int gold = PlayerInfo.GetIns().gold;
        ChatIdle();
        Assert.True(GameFixture.Click("PlayerInfo(Clone)/PlayerInfo_Btn_Vip"));
        Assert.True(game.Opened("VipPrivilege(Clone)"));
        const string Vip = "VipPrivilege(Clone)/VIPDropPanelUIGrid/VIPItem(Clone)0";
        Assert.True(game.StepUntil(() => GameFixture.Shown(Vip + "1/VipItemGetAwardBtn1")));
        Assert.Equal("[FFA000]Gold", GameFixture.Label(Vip + "1/VipItemAwardUITable/1AwardItem(Clone)/AwardItem_Label_Name"));
        Assert.Equal("50", GameFixture.Label(Vip + "1/VipItemAwardUITable/1AwardItem(Clone)/AwardItem_Label_Num"));
        Assert.Equal("VIP1 perks\n", GameFixture.Label(Vip + "1/VipItemAwardLabel"));
        Assert.Equal("Spend more to keep it: [d5090a]" + Math.Max(0, 100 - PlayerInfo.GetIns().totalconsume), GameFixture.Label(Vip + "1/ViplvPromoteOrRetainTip"));
        // The first-recharge gift (the Recharge table's row 400200) shows above the levels; the rows offer the
        // claim up to the highest level ever reached (12).
        Assert.Equal("[00F050]Horn", GameFixture.Label("VipPrivilege(Clone)/VipRechargeAwardUITable/0AwardItem(Clone)/AwardItem_Label_Name"));
        Assert.True(GameFixture.Shown(Vip + "2/VipItemGetAwardBtn2"));
        Assert.True(GameFixture.Click(Vip + "1/VipItemGetAwardBtn1"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Vip + "1/VipItemHaveGotAwardSprite1")));
        Assert.Contains("\"index\":1}", game.Sent(10490).Single().Text);
        Assert.False(GameFixture.Shown(Vip + "1/VipItemGetAwardBtn1"));
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Gold") == (gold + 50).ToString()));
        Assert.True(GameFixture.Click("VipPrivilege(Clone)/VipPrivilege_CloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("VipPrivilege(Clone)")));

        // Ten draws of the top tier cost 1800 gold, checked by the client: without it, a recharge dialog (with the
        // next VIP level's gift) comes instead of drawing, and its recharge button leads to the recharge window.
        gold = PlayerInfo.GetIns().gold;
        Assert.True(gold < 1800);
        ChatIdle();
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Market"));
        Assert.True(game.Opened("Market(Clone)"));
        ChatIdle();
        int sent = game.Sent(14013).Count;
        Assert.True(GameFixture.Click("Market(Clone)/Market_Tbl_RecruitTable/Market_Item_RecruitItme1/Market_Btn_TenRecruitItme1"));
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label("RechargeDialog(Clone)/RechargeDialogAwardUITable/AwardItem1/AwardItem_Label_Name") == "[00F050]Horn"));
        Assert.Equal("VIP2至尊奖励", GameFixture.Label("RechargeDialog(Clone)/RechargeDialogAwardTitleLabel"));
        Assert.Equal(sent, game.Sent(14013).Count);
        game.Step(1);
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Recruit"));
        Assert.True(game.Opened("Recharge(Clone)"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)")));
        // The tiers come from the server (14059), the next VIP level's gift from the Recharge table.
        const string Tier = "Recharge(Clone)/RechargeUITable/RechargeItem(Clone)1/";
        Assert.True(game.StepUntil(() => GameFixture.Label(Tier + "price1_Recharge") == "30"));
        Assert.Equal(("300", "30"), (GameFixture.Label(Tier + "price2_Recharge"), GameFixture.Label(Tier + "price3_Recharge")));
        Assert.Equal("6", GameFixture.Label("Recharge(Clone)/RechargeUITable/RechargeItem(Clone)0/price1_Recharge"));
        Assert.Equal("[00F050]Horn", GameFixture.Label("Recharge(Clone)/AwardUITable/AwardItem1/AwardItem_Label_Name"));

        // Buying asks the server for an order (14000), then the UC SDK's pay takes it and answers unpaid: no gold.
        ChatIdle();
        Assert.True(GameFixture.Click(Tier + "Recharge_RechargeButton1"));
        Assert.True(game.StepUntil(() => Manager<RechargeVo>.GetIns().money == "30"));
        Assert.Contains("\"index\":1,", game.Sent(14000).Single().Text);
        string order = Manager<RechargeVo>.GetIns().orderId;
        game.Step(1);
        Assert.Equal(gold, PlayerInfo.GetIns().gold);
        // Paid: UC's server tells the game server, which credits 300 + 30 gold and pushes it.
        UCGameSdk.PayNextPaid(orderId => game.Server.Paid(orderId));
        Assert.True(GameFixture.Click(Tier + "Recharge_RechargeButton1"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 330));
        Assert.NotEqual(order, Manager<RechargeVo>.GetIns().orderId);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Paid: 330 gold."));
        Assert.True(game.StepUntil(() => GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Gold") == (gold + 330).ToString()));
        Assert.True(GameFixture.Click("Recharge(Clone)/Recharge_CloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Recharge(Clone)")));
        ChatHome();
    }

    static AudioSource Source(bool music)
    {
        AudioSource[] sources = ((AudioListener)UnityEngine.Object.FindObjectOfType(typeof(AudioListener))).gameObject.GetComponents<AudioSource>();
        return sources.Single(a => a.loop == music);
    }

    [Fact]
    public void Job89c_EachWindowChoosesItsMusicAndSounds()
    {
        ChatIdle();
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Society"));
        Assert.True(game.Opened("Society(Clone)"));
        // The home music fades out, then the society's fades in; the window's entry plays its sound.
        Assert.True(game.StepUntil(() => Source(true).clip != null && Source(true).clip.name == "SocietyMusic" && Source(true).isPlaying, 10));
        Assert.Equal("FaerieShow", Source(false).clip.name);
        ChatIdle();
        ChatHome();
        Assert.True(game.StepUntil(() => Source(true).clip.name == "Default" && Source(true).isPlaying, 10));
    }

    /// <summary>The server dropping the game connection (DropGame) stands in for a lost connection: no screen does that,
    /// and it is the only way to the client's reconnection on a socket found closed.</summary>
    [Fact]
    public void Job89e_ADroppedGameConnectionOpensTheReconnectionWindowWhichReconnects()
    {
        ChatIdle();
        // The server drops the game connection while the phone has no network: the next request finds the
        // socket closed and, with no network to reconnect over, the reconnection window opens.
        Assert.Equal(1, game.Server.DropGame(PlayerInfo.GetIns().playerId));
        Assert.True(SpinWait.SpinUntil(() => !JFSocket.GetInstance().GetTcpclientExConnected(), 5000));
        Thread.Sleep(300);   // the read loop's own closing runs off the frame loop; let it finish first
        Application.internetReachability = NetworkReachability.NotReachable;
        int sent = game.Sent(10228).Count;
        try
        {
            Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn1_Foll"));
            Assert.True(game.Opened("Reconnection(Clone)"));
        }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        Assert.Equal(sent, game.Sent(10228).Count);
        // The network is back: Relink connects the game server again and binds the player (10228); the game goes on.
        Assert.True(GameFixture.Click("Reconnection(Clone)/Reconnection_panel/Center/Button/Reconnection_Button_Relink"));
        Assert.True(game.StepUntil(() => game.Sent(10228).Count == sent + 1 && !JFSocket.GetInstance().IFConnect));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Reconnection(Clone)")));
        // The disciples asked for before the drop open once the game goes on.
        Assert.True(game.Opened("Disciple(Clone)"));
        ChatIdle();
        ChatHome();
    }
}
