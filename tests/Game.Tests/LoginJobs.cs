using System.Linq;
using UnityEngine;
using Xunit;

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }

/// <summary>
/// The jobs on one started game, in the order of their names (one class in several files, one file a part
/// of the game): first the start, sign-in, the account windows and entering the game.
/// </summary>
[Collection("Game")]
[TestCaseOrderer("ByName", "Game.Tests")]
public partial class Jobs : System.IDisposable
{
    readonly GameFixture game;
    /// <summary>The exception the job expects the engine to log (its text), if any.</summary>
    string expected;
    public Jobs(GameFixture game) { this.game = game; }
    public void Dispose() { game.NoException(expected); }

    [Fact]
    public void Job01_StartLoadsConfigAndTablesChecksForUpdatesAndReachesFirstLogin()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("FirstLogin(Clone)")));

        Assert.Equal("1.0", LoadConfigData.GetInst().GetPath("version"));
        Assert.Equal("Iron Sword", BaseData.GetInst().GetPropData(71001)["name"]);
        Assert.Single(game.Sent(10000));
        Assert.Contains("\"platform\":windows", game.Sent(10000)[0].Text);
        Assert.True(GameFixture.Shown("UpdateInfo(Clone)"));
        Assert.Null(GameObject.Find("LoadDown(Clone)"));
        // The server list (10010) names the first server.
        Assert.True(game.StepUntil(() => GameFixture.Label("FirstLogin(Clone)/FirstLogin_Label_Go_LastSelectedFuName") == "Local 1"));
    }

    [Fact]
    public void Job02_SignInGivesTheSdkSessionAndTheAccountWindowsRegisterChangeAndLogIn()
    {
        Assert.True(game.StepUntil(() => PlatSDKInfo.UID != ""));
        Assert.Equal(UCGameSdk.getSid(), PlatSDKInfo.UID);
        // The login window shows the SDK user's account, as the server names it (14061).
        Assert.True(game.StepUntil(() => GameFixture.Label("FirstLogin(Clone)/FirstLogin_Input_AccountLabel") == "player1"));

        // The UC build has no button that opens the account windows; another channel's build opens UserLogin so.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_UserLoginWnd);
        Assert.True(game.Opened("UserLogin(Clone)"));
        GameFixture.Click("UserLogin(Clone)/UserLogin_btn_Registration");
        Assert.True(game.Opened("UserRegistration(Clone)"));
        string form = "UserRegistration(Clone)/UserRegistration_input_";
        GameFixture.Type(form + "Account", "newbie@mail.com");
        GameFixture.Type(form + "Password", "abc12");
        GameFixture.Type(form + "CP", "abc12");
        GameFixture.Click("UserRegistration(Clone)/UserRegistration_btn_Registration");
        // Too short: the window's own check refuses it and nothing is sent.
        Assert.Equal(BaseData.GetInst().GetTips(201358), GameFixture.Tip());
        GameFixture.Type(form + "Password", "abc123");
        GameFixture.Type(form + "CP", "abc123");
        GameFixture.Click("UserRegistration(Clone)/UserRegistration_btn_Registration");
        Assert.True(game.StepUntil(() => !GameFixture.Shown("UserRegistration(Clone)")));
        Assert.Contains("\"userId\":newbie@mail.com", game.Sent(10020).Single().Text);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == BaseData.GetInst().GetTips(201300)));

        // The device's account is the SDK user's (player1), whose password is another: its error shows.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_UserLoginWnd);
        Assert.True(game.Opened("UserLogin(Clone)"));
        GameFixture.Click("UserLogin(Clone)/UserLogin_btn_ChangePW");
        Assert.True(game.Opened("ChangePassword(Clone)"));
        form = "ChangePassword(Clone)/ChangePassword_input_";
        GameFixture.Type(form + "OldPW", "abc123");
        GameFixture.Type(form + "NewPW", "abc");
        GameFixture.Type(form + "CP", "abc");
        GameFixture.Click("ChangePassword(Clone)/ChangePassword_btn_OK");
        Assert.Equal(BaseData.GetInst().GetTips(201363), GameFixture.Tip());
        GameFixture.Type(form + "NewPW", "abc456");
        GameFixture.Type(form + "CP", "abc456");
        GameFixture.Click("ChangePassword(Clone)/ChangePassword_btn_OK");
        Assert.True(game.StepUntil(() => GameFixture.Tip() == BaseData.GetInst().GetTips(201356)));
        Assert.Single(game.Sent(10023));

        // Back to the login window: the registered account signs in and the game server's address comes back.
        GameFixture.Click("ChangePassword(Clone)/ChangePassword_btn_Return");
        Assert.True(game.Opened("UserLogin(Clone)"));
        GameFixture.Type("UserLogin(Clone)/UserLogin_input_Account", "newbie@mail.com");
        GameFixture.Type("UserLogin(Clone)/UserLogin_input_Password", "abc123");
        GameFixture.Click("UserLogin(Clone)/UserLogin_btn_login");
        Assert.True(game.StepUntil(() => JFSocket.GetInstance().GamePort == game.Server.GamePort));
        Assert.Contains("\"password\":abc123", game.Sent(10021).Single().Text);
        Assert.Equal("newbie@mail.com", PlayerPrefs.GetString(LocalData.Instance().Account));
    }

    [Fact]
    public void Job03_TheServerChoiceIsKeptAndEnteringTheGameShowsTheDailyCardFlip()
    {
        Assert.True(game.Opened("FirstLogin(Clone)"));
        GameFixture.Click("FirstLogin(Clone)/FirstLogin_Label_Go_SelectedArea");
        Assert.True(game.Opened("ChooseServer(Clone)"));
        string list = "ChooseServer(Clone)/ChooseServer_UITable/ChooseServer_Item(Clone)";
        Assert.Equal(new[] { "Local 1", "Local 2", "Local 3" },
            new[] { list, list + "[1]", list + "[2]" }.Select(row => GameFixture.Label(row + "/ChooseServer_Label")));
        GameFixture.Click(list + "[1]/ChooseServer_Button");
        Assert.Equal(2, PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
        Assert.True(game.StepUntil(() => GameFixture.Label("FirstLogin(Clone)/FirstLogin_Label_Go_LastSelectedFuName") == "Local 2"));

        GameFixture.Click("FirstLogin(Clone)/FirstLogin_Button_Go");
        // The login reply gave one card flip (luckcount 1): it shows where the home page would.
        Assert.True(game.StepUntil(() => GameFixture.Shown("LoginReward(Clone)") && GameFixture.Shown("HomeCommon(Clone)")));
        Assert.False(GameFixture.Shown("HomePage(Clone)"));
        Assert.Contains("\"sid\":" + UCGameSdk.getSid(), game.Sent(10021).Last().Text);
        Assert.Contains("\"area\":2", game.Sent(10027).Single().Text);
        Assert.True(GameFixture.Shown("LineUp(Clone)"));
    }
}
