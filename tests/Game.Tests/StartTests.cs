using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Xunit;

/// <summary>The start as a user runs it: the Player, its console and its log.</summary>
public class StartTests
{
    /// <summary>
    /// Binding to port 0 makes the OS pick a free loopback port; the port is read and then
    /// released, so nothing is listening on it and a gate URL on it fails when it connects.
    /// </summary>
    static int ClosedPort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void WithNoGateThePlayerLoadsTheConfigRetriesAndOpensTheReconnectionWindow()
    {
        // Every gate request to this closed port fails, which sends the Player down its retry
        // path.
        using (PlayerProcess player = new PlayerProcess("http://127.0.0.1:" + ClosedPort() + "/gate_address?channel="))
        {
            // The code's own retries: three failed requests 1.5 s apart, then its no-connection path opens the window.
            Assert.True(player.WaitFor("\nReconnection(Clone)"));
            // The extra 4 s gives any further request time to reach the log, so the count of three
            // below would also catch a fourth retry.
            Thread.Sleep(4000);
            Assert.Equal(0, player.Quit());
            // Splitting on the failure text gives one more piece than it has matches: three
            // failures give four pieces, and Length - 1 gives 3.
            Assert.Equal(3, player.Log.Split("/gate_address?channel=1104 failed").Length - 1);
            Assert.Contains("BaseData/LoadConfig.assetbundle loaded", player.Log);
        }
    }

    static bool GuideStep(GameServerStandIn server, int id)
    {
        // True once any 11101 request holds the id. The trailing comma ends the number, so looking
        // for 3100 does not match a request carrying "id":310003.
        return server.ReceivedOf(11101).Any(r => r.Text.Contains("\"id\":" + id + ","));
    }

    /// <summary>A new game needs its own Player: the SDK's user is a new account (isFirstLogin 0).</summary>
    [Fact]
    public void ANewCharacterWatchesTheOpeningGetsANameAndAFirstDiscipleAndIsGuidedToTheNewFunctionOfLevel5()
    {
        using (GameServerStandIn server = new GameServerStandIn { PlatformAccount = null, Log = s => { } })
        {
            server.Start();
            using (PlayerProcess player = new PlayerProcess(server.GateUrl))
            {
                // EnterGame is not used, because it waits for the card flip and the name Tester,
                // and this account is sent to the opening instead.
                Assert.True(player.WaitFor("FirstLogin_Label_Go_LastSelectedFuName  label: \"Local 1\""));
                player.Type("click FirstLogin(Clone)/FirstLogin_Button_Go");
                // The opening: the movie, the scripted battle of 14019 to its end (guide 310003), then the name window.
                Assert.True(player.WaitFor("\nCreateUserName(Clone)"));
                // Assert.Single fails on zero requests as well as on two or more, so the battle
                // must have sent 14019 exactly once.
                Assert.Single(server.ReceivedOf(14019));
                Assert.True(GuideStep(server, 310003));
                player.Type("type CreateUserName(Clone)/BG_input_lb Hero1");
                player.Type("click CreateUserName(Clone)/CreateUserName_Btn_Enter");
                Assert.True(player.WaitFor("\nChooseFollwer(Clone)"));
                // The one name request (11140) must carry the name typed into the input field.
                Assert.Contains("Hero1", server.ReceivedOf(11140).Single().Text);
                player.Type("click ChooseFollwer(Clone)/ChooseFollwer_Btn_SoulHight1");
                player.Type("click ChooseFollwer(Clone)/ChooseFollwer_Btn_Enter");
                Assert.True(player.WaitFor("PlayerInfo_Lbl_UserName  label: \"Hero1\""));
                // The one 11150 request must carry index 0 after the tap on the first choice.
                Assert.Contains("\"index\":0", server.ReceivedOf(11150).Single().Text);
                Assert.True(GuideStep(server, 310004) && GuideStep(server, 310005));
                // The guide (NewPlacement) shows its text by the button it asks for; its tap goes on to the next step:
                // three stages won (each a level), a hero recruited and put in the lineup, the starter weapon put on.
                const string Stage = "Society(Clone)/Society_Tbl_SubLevers/", Fight = "SocietyChild(Clone)/soc_fight1_btn_fight";
                const string Won = "FightingInformation(Clone)/FI_btn_Close", Up = "MFUpgrade(Clone)/MFUpgrade_Btn_Exit";
                // The array holds pairs: each even entry is the start of a guide dialog text, and
                // the entry after it is the path to tap once that text shows.
                string[] guide = {
                    "Welcome, hero!", "HomeCommon(Clone)/HomeCommon_Btn_Society", "Tap the first stage.", Stage + "b_140001/SubLeversItem_Btn_Type",
                    "Fight!", Fight, "You won!", Won, "You grew stronger.", Up,
                    "Visit the market", "HomeCommon(Clone)/HomeCommon_Btn_Market", "Your first draw is free.", "Market(Clone)/Market_Tbl_RecruitTable/Market_Item_RecruitItme2/Market_Btn_RecruitItme2",
                    "A new hero joins you!", "Recruit(Clone)/3_Recruit_Btn_Continue", "Open the lineup.", "HomeCommon(Clone)/HomeCommon_Btn_LineUp",
                    "Tap the empty place", "LineUp(Clone)/LineUp_Grid_Infor/0LineUpViewLG(Clone)/LineUpViewItem_Obj_Foll2",
                    "Choose your new hero.", "Filter(Clone)/Filter_Tbl_List/DiscipleFilterItem(Clone)/DiscipleFilterItem_Ckb_Select", "Tap OK", "Filter(Clone)/Filter_Btn_Ok",
                    "Back to the story.", "HomeCommon(Clone)/HomeCommon_Btn_Society", "Fight the first stage again", Stage + "b_140001/SubLeversItem_Btn_Type",
                    "Fight!", Fight, "You won!", Won, "You grew stronger.", Up, "Open the lineup.", "HomeCommon(Clone)/HomeCommon_Btn_LineUp",
                    "Go back to the home page.", "HomeCommon(Clone)/HomeCommon_Btn_HomePage", "Tap your hero.", "HomePage(Clone)/HomePage_Sprt_FollImg1",
                    "Tap the weapon place", "LineUp(Clone)/LineUp_Grid_Infor/1LineUpFollLGItem(Clone)/Stretch_Bottom_LineUpFollLGItem/LineUpFollLGItem_Obj_Panel/LineUpFollLGItem_Obj_Infor/LineUpFollItem_Obj_Equip1",
                    "Choose a weapon.", "Filter(Clone)/Filter_Tbl_List/0EquipItemChoose(Clone)/EquipItemChoose_Ckb_Select", "Tap OK to wear it.", "Filter(Clone)/Filter_Btn_Ok",
                    "Back to the story.", "HomeCommon(Clone)/HomeCommon_Btn_Society", "Tap the next stage.", Stage + "b_140002/SubLeversItem_Btn_Type",
                    "Fight!", Fight, "You won!", Won, "You grew stronger. The road is yours now!", Up };
                // Steps by two, one pair per step. Each wait starts at the log's current length,
                // so a text that comes back, such as "Fight!" (three times), matches only its new
                // showing.
                for (int i = 0; i < guide.Length; i += 2)
                {
                    // The text is left without a closing quote, so it matches as a prefix of a
                    // longer dialog. The second argument names the failing step in the assertion
                    // message.
                    Assert.True(player.WaitFor("dialogContents  label: \"" + guide[i], player.Log.Length), guide[i]);
                    // StartsWith tests only the path's beginning, so just
                    // "Recruit(Clone)/3_Recruit_Btn_Continue" gets 4 s; the market tap, whose path
                    // starts with "Market", gets 1 s.
                    Thread.Sleep(guide[i + 1].StartsWith("Recruit") ? 4000 : 1000);   // the recruit window takes taps once it has slid in
                    player.Type("click " + guide[i + 1]);
                }
                Assert.True(GuideStep(server, 300002) && GuideStep(server, 300025));
                // Single also proves the lineup (10100) and equip (10101) requests were each sent
                // once during the guide.
                Assert.Contains("\"position\":1", server.ReceivedOf(10100).Single().Text);
                Assert.Contains("\"pos\":0", server.ReceivedOf(10101).Single().Text);
                // Level 4, the chapter passed (its story closed); two more fights reach level 5, whose level-up
                // window the guide marks: its close opens the new function (540) of level 5, the adventures.
                Assert.True(player.WaitFor("\nToggleStory(Clone)/ToggleStory_Collosion", player.Log.Length));
                player.Type("click ToggleStory(Clone)/ToggleStory_Collosion");
                // Two more wins on the first stage. Every wait starts from the log's length at
                // that moment, so the previous round's buttons cannot satisfy the next round.
                for (int i = 0; i < 2; i++)
                {
                    // The leading newline makes the path match only at the start of a dump line.
                    Assert.True(player.WaitFor("\n" + Stage + "b_140001/SubLeversItem_Btn_Type", player.Log.Length));
                    Thread.Sleep(1000);
                    player.Type("click " + Stage + "b_140001/SubLeversItem_Btn_Type");
                    Assert.True(player.WaitFor("\n" + Fight, player.Log.Length));
                    player.Type("click " + Fight);
                    Assert.True(player.WaitFor("\n" + Won, player.Log.Length));
                    Thread.Sleep(1000);
                    player.Type("click " + Won);
                }
                Assert.True(player.WaitFor("dialogContents  label: \"Adventures are open now.", player.Log.Length));
                // Both waits start at the log's length after the second fight, so the level 5
                // label must be a fresh showing.
                Assert.True(player.WaitFor("PlayerInfo_Lbl_Lv  label: \"5\"", player.Log.Length));
                Thread.Sleep(1000);
                player.Type("click " + Up);
                // The label is matched exactly as the Player dumps it.
                Assert.True(player.WaitFor("Label_OpenNewFunction_Text1  label: \"奇遇\"", player.Log.Length));
                Assert.True(GuideStep(server, 300030));
                Assert.Equal(0, player.Quit());
            }
        }
    }

    /// <summary>A fresh Broken Array board is refreshed before any block is tapped: each block shakes by its own type.</summary>
    [Fact]
    public void AFreshBrokenArrayBoardIsRefreshedBeforeAnyBlockIsTapped()
    {
        using (GameServerStandIn server = new GameServerStandIn { Log = s => { } })
        {
            server.Start();
            using (PlayerProcess player = new PlayerProcess(server.GateUrl))
            {
                // A is the Break Array item's path in the training grid; the paths below join a
                // child's name onto it.
                const string A = "Training(Clone)/trainingLGGrid/4_BreakArrayLGItem(Clone)/";
                Assert.True(player.EnterGame());
                player.Type("click HomeCommon(Clone)/HomeCommon_Btn_Training");
                Assert.True(player.WaitFor("/Training_BreakArraySMItem_btn"));
                player.Type("click Training(Clone)/trainingSMGrid/4_Training_BreakArraySMItem(Clone)/Training_BreakArraySMItem_btn");
                Assert.True(player.WaitFor(A + "Btn_GoToBreakArray"));
                player.Type("click " + A + "Btn_GoToBreakArray");
                Assert.True(player.WaitFor(A + "ChooseArrayLevel/ArrayLevel1/Btn_Challenge1"));
                player.Type("click " + A + "ChooseArrayLevel/ArrayLevel1/Btn_Challenge1");
                // The trailing newline ends the path at block 3, so a deeper child such as
                // Blocks/3/... or a block Blocks/30 does not match.
                Assert.True(player.WaitFor(A + "Blocks/3\n"));
                // at is taken before the refresh tap, so block 4 must come from a dump after it.
                int at = player.Log.Length;
                player.Type("click " + A + "Btn_RefreshOpponent");
                Assert.True(player.WaitFor(A + "Blocks/4\n", at));
                // The refresh sent exactly one 10200 request.
                Assert.Single(server.ReceivedOf(10200));
                Assert.Equal(0, player.Quit());
            }
        }
    }

    /// <summary>The account entering the game on a second phone logs the first one out (push 11200).</summary>
    [Fact]
    public void EnteringOnASecondPhoneForcesTheFirstOfflineAndBackToTheLogin()
    {
        using (GameServerStandIn server = new GameServerStandIn { Log = s => { } })
        {
            server.Start();
            using (PlayerProcess first = new PlayerProcess(server.GateUrl), second = new PlayerProcess(server.GateUrl))
            {
                // The phones enter one after the other, so the second one's entry into the game is
                // always the later one.
                foreach (PlayerProcess phone in new[] { first, second })
                {
                    Assert.True(phone.WaitFor("FirstLogin_Label_Go_LastSelectedFuName  label: \"Local 1\""));
                    phone.Type("click FirstLogin(Clone)/FirstLogin_Button_Go");
                    Assert.True(phone.WaitFor("\nLoginReward(Clone)"));   // in the game: the day's card flip
                }
                Assert.True(first.WaitFor("\nForceOffLineDialog(Clone)"));
                // The later waits on first start from shown, so only a FirstLogin window dumped
                // after the dialog counts.
                int shown = first.Log.Length;
                first.Type("click ForceOffLineDialog(Clone)/ForceOffLineDialog_Btn_ReLogin");
                Assert.True(first.WaitFor("\nFirstLogin(Clone)", shown));
                // The second phone must never have been shown the dialog.
                Assert.DoesNotContain("ForceOffLineDialog", second.Log);
                Assert.Equal(0, first.Quit());
                Assert.Equal(0, second.Quit());
            }
        }
    }

    /// <summary>An update a replies file offers is downloaded (DownLoad window) and the game starts on it.</summary>
    [Fact]
    public void AnOfferedUpdateIsDownloadedAndTheGameStartsOnIt()
    {
        JObj config = (JObj)Json.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")));
        ((JObj)config["update"])["version"] = "1.1";
        ((JObj)config["update"])["folder"] = Path.Combine(Path.GetDirectoryName(UnityEngine.Application.dataPath), "stubs", "GameServer", "update");
        // A fresh name for each run, so parallel runs do not share the file.
        string replies = Path.Combine(Path.GetTempPath(), "replies-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(replies, Json.Write(config));
        using (GameServerStandIn server = new GameServerStandIn(replies) { Log = s => { } })
        {
            server.Start();
            using (PlayerProcess player = new PlayerProcess(server.GateUrl))
            {
                // The update notes and version are the ones the update brought into the persistent folder.
                Assert.True(player.WaitFor("UpdateInfo_content  label: \"[FFFFFF]当前版本V1.1\\n\\n1. Version 1.1, downloaded from the stand-in."));
                Assert.Contains("\nDownLoad(Clone)", player.Log);
                // Last is used because more than one 10000 request may arrive; the final one must
                // carry the updated version.
                Assert.Equal("{\"cmd\":10000,\"version\":\"1.1\",\"platform\":windows}", server.ReceivedOf(10000).Last().Text);
                Assert.Equal(0, player.Quit());
                // Stricter than Quit's own check: the word may not appear anywhere in the log, not
                // only in the error stream.
                Assert.DoesNotContain("Exception", player.Log);
            }
        }
    }

    /// <summary>The point of energy the top bar counts back after the login's countdown (10 s) stays when
    /// the server tells the player again (energy bought: 10500).</summary>
    [Fact]
    public void EnergyCountedBackStaysWhenTheServerTellsThePlayerAgain()
    {
        using (GameServerStandIn server = new GameServerStandIn { Log = s => { } })
        {
            server.Start();
            using (PlayerProcess player = new PlayerProcess(server.GateUrl))
            {
                Assert.True(player.EnterGame());
                Assert.True(player.WaitFor("PlayerInfo_Lbl_Energy  label: \"41\""));
                player.Type("click PlayerInfo(Clone)/PlayerInfo_Btn_GoToInfor");
                // The leader window must show the same 41 as the top bar.
                Assert.True(player.WaitFor("LeaderInfo_Lbl_Energy  label: \"41/60\""));
                player.Type("click LeaderInfo(Clone)/LeaderInfo_Btn_BuyPhysic");
                Assert.True(player.WaitFor("Dialog_Lbl_Content  label: \"Buy energy"));
                player.Type("click Dialog(Clone)/Dialog_Btn_Exit");
                // The whole text 101/60 is matched, so a count one lower fails.
                Assert.True(player.WaitFor("LeaderInfo_Lbl_Energy  label: \"101/60\""));
                Assert.Equal(0, player.Quit());
            }
        }
    }

    /// <summary>The first rename tap after login waits for the bag it asks for (10035), then renames.</summary>
    [Fact]
    public void TheFirstRenameTapAfterLoginRenames()
    {
        using (GameServerStandIn server = new GameServerStandIn { Log = s => { } })
        {
            server.Start();
            using (PlayerProcess player = new PlayerProcess(server.GateUrl))
            {
                Assert.True(player.EnterGame());
                player.Type("click PlayerInfo(Clone)/PlayerInfo_Btn_GoToInfor");
                // The leading newline matches the rename button's path only at the start of a dump
                // line.
                Assert.True(player.WaitFor("\nLeaderInfo(Clone)/LeaderInfo_Btn_ReName"));
                player.Type("click LeaderInfo(Clone)/LeaderInfo_Btn_ReName");
                Assert.True(player.WaitFor("\nReNameDialog(Clone)/ReNameDialog_Btn_ReName"));
                player.Type("type ReNameDialog(Clone)/ReNameDialog_input_lb Hero");
                player.Type("click ReNameDialog(Clone)/ReNameDialog_Btn_ReName");
                Assert.True(player.WaitFor("Tips_Lbl_Txt  label: \"Name changed.\""));
                // The bag (10035) was asked for once, and the rename request (14060) carries the
                // new name.
                Assert.Single(server.ReceivedOf(10035));
                Assert.Contains("Hero", server.ReceivedOf(14060).Single().Text);
                Assert.Equal(0, player.Quit());
            }
        }
    }

    /// <summary>The settings lead back to the login (asked in PublicDialog 555) and quit the game.</summary>
    [Fact]
    public void TheSettingsGoBackToTheLoginAndQuitTheGame()
    {
        using (GameServerStandIn server = new GameServerStandIn { Log = s => { } })
        {
            server.Start();
            using (PlayerProcess player = new PlayerProcess(server.GateUrl))
            {
                Assert.True(player.EnterGame());
                // at stays from before the settings tap for the dialog wait too, so both must show
                // after it.
                int at = player.Log.Length;
                player.Type("click HomePage(Clone)/HomePage_Btn91_Setting");
                Assert.True(player.WaitFor("\nSetting(Clone)/Setting_btn_BackLogin", at));
                Thread.Sleep(1500);   // and the settings once they have slid in (1.1 s)
                player.Type("click Setting(Clone)/Setting_btn_BackLogin");
                Assert.True(player.WaitFor("PublicDialog_Lbl_Content  label: \"Go back to the login?\"", at));
                at = player.Log.Length;
                player.Type("click PublicDialog(Clone)/PublicDialog_Btn_Right");
                Assert.True(player.WaitFor("\nFirstLogin(Clone)", at));
                // Looks only at the log after the last login window's dump: no settings window may
                // be dumped there.
                Assert.DoesNotContain("\nSetting(Clone)", player.Log.Substring(player.Log.LastIndexOf("\nFirstLogin(Clone)")));
                // Entering again: the first tap signs in to the SDK again, the second enters the game.
                at = player.Log.Length;
                player.Type("click FirstLogin(Clone)/FirstLogin_Button_Go");
                // Both waits start from before the first tap; OpenUserLoad must show before the
                // second tap is typed.
                Assert.True(player.WaitFor("OpenUserLoad", at));
                player.Type("click FirstLogin(Clone)/FirstLogin_Button_Go");
                Assert.True(player.WaitFor("\nHomePage(Clone)", at));
                // Quit asks in the same dialog; its left button quits the game (and the UC SDK).
                player.Type("click HomePage(Clone)/HomePage_Btn91_Setting");
                // at is still the log's length from before re-entering, so this dump comes from
                // the second run of the settings.
                Assert.True(player.WaitFor("\nSetting(Clone)/Setting_btn_QuitGame", at));
                at = player.Log.Length;
                player.Type("click Setting(Clone)/Setting_btn_QuitGame");
                Assert.True(player.WaitFor("PublicDialog_Lbl_Content  label: \"Quit the game?\"", at));
                player.Type("click PublicDialog(Clone)/PublicDialog_Btn_Left");
                // ExitCode is used, not Quit, because the Player ends by itself; after 10 s it
                // gives null, which is not 0 and fails the check.
                Assert.Equal(0, player.ExitCode(10000));
                // The SDK's exit must be logged after the quit tap.
                Assert.Contains("exitSDK", player.Log.Substring(at));
            }
        }
    }
}
