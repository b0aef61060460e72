using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The market, hero recruit, the bag, mail.</summary>
public partial class Jobs
{
    const string Mkt = "Market(Clone)/";
    const string Gifts = Mkt + "Market_Tbl_LiBaoTable";
    static string PillRow { get { return RowOf(Mkt + "Market_Tbl_DaoJuTable", "MarketDaoJuItem_Label_DaoJuName", "[00F050]Stamina Pill"); } }

    /// <summary>The path (with a closing slash) of the table's row whose label shows the text, or "none/" (rows are named by their index in the mall list).</summary>
    static string RowOf(string table, string label, string text)
    {
        GameObject t = Device.Find(table);
        if (t != null)
        {
            var seen = new System.Collections.Generic.Dictionary<string, int>();
            foreach (Transform row in t.transform)
            {
                seen.TryGetValue(row.name, out int n);
                seen[row.name] = n + 1;
                string path = table + "/" + row.name + (n == 0 ? "" : "[" + n + "]") + "/";
                if (GameFixture.Label(path + label) == text) return path;
            }
        }
        return "none/";
    }

    static int Gold() { return int.Parse(GameFixture.Label("PlayerInfo(Clone)/PlayerInfo_Lbl_Gold")); }

    /// <summary>Opens the market from the bottom bar; it takes clicks once its panel has slid in.</summary>
    void OpenMarket()
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_Market"));
        Assert.True(game.Opened("Market(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    void CloseMarket()
    {
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Market(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    /// <summary>Steps the quantity dialog the tap opened up with its + button (a user can't type into its count) and confirms it.</summary>
    void EnterNumber(int adds)
    {
        Assert.True(game.Opened("DialogInput(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        for (int i = 0; i < adds; i++) Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Add"));
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DialogInput(Clone)")));
    }

    [Fact]
    public void Job70_ItemsAndGiftPacksAreBoughtForGoldAndTheirIconsShowWhatTheyAre()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        int gold = Gold();
        OpenMarket();
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_DaoJuNomal"));
        Assert.True(game.StepUntil(() => PillRow != "none/"));
        Assert.Equal("20", GameFixture.Label(PillRow + "MarketDaoJuItem_Label_price"));
        Assert.False(GameFixture.Shown(PillRow + "MarketDaoJuItem_Label_CurrentNum"));   // none in the bag yet

        // Three pills for 20 gold each: the 10630 push puts them in the bag, the 10500 push takes the gold.
        Assert.True(GameFixture.Click(PillRow + "MarketDaoJuItem_Btn_Buy"));
        EnterNumber(2);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Bought."));
        Assert.Contains("\"resid\":72001,\"type\":1,\"count\":3", game.Sent(10365).Last().Text);
        Assert.True(game.StepUntil(() => Gold() == gold - 60));
        Assert.True(game.StepUntil(() => GameFixture.Label(PillRow + "MarketDaoJuItem_Label_CurrentNum") == "3"));
        // An item's icon opens its info.
        Assert.True(GameFixture.Click(PillRow + "MarketDaoJuItem_Sprite_HighFrame"));
        Assert.True(game.Opened("PropInfo(Clone)"));
        Assert.Equal("Restores stamina.", GameFixture.Label("PropInfo(Clone)/PropInfo_text_Des"));
        Assert.True(GameFixture.Click("PropInfo(Clone)/PropInfo_obj_closeBt"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("PropInfo(Clone)") && !WndMgr.Instance().GetShowing()));

        // A pack's icon shows what the pack holds (the box preview of its gateWay, 10229).
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_LiBaoNomal"));
        string starter = null;
        Assert.True(game.StepUntil(() => (starter = RowOf(Gifts, "MarketLiBaoItem_Label_LiBaoName", "[00A6FF]Starter Pack")) != "none/"));
        Assert.Equal("50", GameFixture.Label(starter + "MarketLiBaoItem_Label_price"));
        Assert.True(GameFixture.Click(starter + "MarketLiBaoItem_LiBaoHighFrame"));
        Assert.True(game.Opened("PackageDropR(Clone)"));
        const string Got = "PackageDropR(Clone)/PackageDropR_Tbl_Table/DropRewardDialog_Item_Reward(Clone)";
        Assert.True(game.StepUntil(() => GameFixture.Label(Got + "[1]/DropRewardDialog_Label_Name2") == "[00F050]Stamina Pill[-]"));
        Assert.Equal("100", GameFixture.Label(Got + "/DropRewardDialog_Label_Num2"));
        Assert.Contains("\"resid\":1", game.Sent(10229).Single().Text);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("PackageDropR(Clone)/PackageDropR_DialogCloseBtn"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("PackageDropR(Clone)") && !WndMgr.Instance().GetShowing()));

        // The grand pack costs more gold than the player has: the window offers a recharge instead and sends nothing.
        int sent = game.Sent(10365).Count;
        string grand = RowOf(Gifts, "MarketLiBaoItem_Label_LiBaoName", "[FF14F0]Grand Pack");
        Assert.Equal("2000", GameFixture.Label(grand + "MarketLiBaoItem_Label_price"));
        Assert.True(GameFixture.Click(grand + "MarketLiBaoItem_Btn_Buy"));
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.Equal(sent, game.Sent(10365).Count);

        // A gift pack is bought once: it leaves the list.
        Assert.True(GameFixture.Click(starter + "MarketLiBaoItem_Btn_Buy"));
        Assert.True(game.StepUntil(() => Gold() == gold - 110));
        Assert.Contains("\"resid\":72101,\"type\":2,\"count\":1", game.Sent(10365).Last().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown(starter)));
        Assert.Equal(1, Manager<PackageMgr>.GetIns().GetList().Single(p => p.resId == 72101).count);
        CloseMarket();
    }

    const string Rec = "Recruit(Clone)/";

    /// <summary>Taps a tier's draw (n 1-3; "" for one draw, "Ten" for ten) in the market's recruit tab.</summary>
    static bool Draw(int n, string ten = "")
    {
        return GameFixture.Click(Mkt + "Market_Tbl_RecruitTable/Market_Item_RecruitItme" + n + "/Market_Btn_" + ten + "RecruitItme" + n);
    }

    void CloseRecruit()
    {
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));   // the window has come in
        Assert.True(GameFixture.Click(Rec + "3_Recruit_Btn_Continue"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Recruit(Clone)") && !WndMgr.Instance().GetShowing()));
    }

    [Fact]
    public void Job72_RecruitsShowTheHeroesAndSoulsOfTheReplyFreeFirstThenForGold()
    {
        int gold = Gold(), souls = Manager<SoulMgr>.GetIns().GetSoulCount(73190);
        OpenMarket();
        // The first tier's draw is free (5 a day): two Spearman souls.
        Assert.True(Draw(3));
        Assert.True(game.Opened("Recruit(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Rec + "Recruit_Lbl_Name") == "[FFFFFF]Spearman"));
        Assert.Contains("\"type\":0", game.Sent(10061).Single().Text);
        Assert.Contains("碎片", GameFixture.Label(Rec + "Recruit_Label_RewardTips"));
        Assert.True(game.StepUntil(() => Manager<SoulMgr>.GetIns().GetSoulCount(73190) == souls + 2));
        CloseRecruit();

        // The second tier's free draw gives a new hero, pushed as added (10540).
        Assert.True(Draw(2));
        Assert.True(game.StepUntil(() => GameFixture.Label(Rec + "Recruit_Lbl_Name") == "[FFFFFF]Halberdier"));
        Assert.Contains("\"type\":1", game.Sent(10061).Last().Text);
        Assert.NotNull(Manager<FollowerMgr>.GetIns().GetList().Find(f => f.resId == 73400));
        Assert.Equal(gold, Gold());
        CloseRecruit();

        // Its free draw taken, the next costs 100 gold (its price shows), and the hero had already comes as souls.
        int had = Manager<SoulMgr>.GetIns().GetSoulCount(73400);
        Assert.True(game.StepUntil(() => GameFixture.Shown(Mkt + "Market_obj_RecruitItme2Play")));
        Assert.True(Draw(2));
        Assert.True(game.Opened("Recruit(Clone)"));
        Assert.True(game.StepUntil(() => Gold() == gold - 100));
        Assert.Contains("碎片", GameFixture.Label(Rec + "Recruit_Label_RewardTips"));
        Assert.Equal(had + 10, Manager<SoulMgr>.GetIns().GetSoulCount(73400));
        CloseRecruit();

        // Ten draws of the first tier for 90 gold: ten lots of souls.
        Assert.True(Draw(3, "Ten"));
        Assert.True(game.Opened("SeriesRecruit(Clone)"));
        string row = "SeriesRecruit(Clone)/SeriesRecruit_Tbl_Table/SeriesRecruitItem(Clone)";
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "[9]/SeriesRecruit_Label_Name") == "[00A6FF]Spearman"));
        Assert.Equal("[00A6FF]碎片", GameFixture.Label(row + "/SeriesRecruit_Label_FollType"));
        Assert.Equal("2", GameFixture.Label(row + "/SeriesRecruit_Label_Num"));
        Assert.Contains("\"index\":0", game.Sent(14013).Single().Text);
        Assert.True(game.StepUntil(() => Gold() == gold - 190));
        Assert.Equal(souls + 22, Manager<SoulMgr>.GetIns().GetSoulCount(73190));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SeriesRecruit(Clone)/SeriesRecruit_Btn_close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SeriesRecruit(Clone)") && !WndMgr.Instance().GetShowing()));
        CloseMarket();
    }

    const string Bag = "Package(Clone)/Package_Tbl_DaoJuTable";

    static string BagRow(string name) { return RowOf(Bag, "bagItem_Label_DaoJuName", name); }

    [Fact]
    public void Job74_TheBagOpensAGiftPackIntoGoldAndItems()
    {
        int gold = Gold();
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn5_Bag"));
        Assert.True(game.Opened("Package(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        string pack = null;
        Assert.True(game.StepUntil(() => (pack = BagRow("[00A6FF]Starter Pack")) != "none/"));
        Assert.Equal("打开", GameFixture.Label(pack + "bagItem_Lb_Label"));

        // Opening it (10491): the gold goes to the player, the pills to the bag, the pack is gone; the drop
        // window (type 1) shows one thing that came out.
        Assert.True(GameFixture.Click(pack + "bagItem_Btn_Buy"));
        Assert.True(game.Opened("Drop6(Clone)"));
        Assert.Equal("[FFA000]Gold", GameFixture.Label("Drop6(Clone)/Drop6_Lbl_Name"));
        Assert.Equal("100", GameFixture.Label("Drop6(Clone)/Drop6_Lbl_Num"));
        Assert.True(game.StepUntil(() => Gold() == gold + 100));
        Assert.Contains("\"resid\":72101", game.Sent(10491).Last().Text);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Drop6(Clone)/Drop6_Btn_Confirm"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Drop6(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(game.StepUntil(() => BagRow("[00A6FF]Starter Pack") == "none/"));
        Assert.Equal("5", GameFixture.Label(BagRow("[00F050]Stamina Pill") + "bagItem_Label_DaoJuNum"));

        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Package(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }
}

/// <summary>Mail (letters of each kind, attachments claimed, friend invites answered).</summary>
public partial class Jobs
{
    const string Mail = "Infor(Clone)/";

    static int Pills() { var p = Manager<PackageMgr>.GetIns().GetList().FirstOrDefault(x => x.resId == 72001); return p == null ? 0 : p.count; }

    static string Letter(string tab, int i, string child) { return Mail + "Infor_Tbl_" + tab + "Panel/" + i + "/" + child; }

    void OpenMail()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn9_Letter"));
        Assert.True(game.Opened("Infor(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
    }

    /// <summary>Goes back to the home page from the bottom bar, once the window (and a reward shown) is done.</summary>
    void BackHome(string window)
    {
        Assert.True(game.StepUntil(() => !GameFixture.Shown("GetUpShow(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown(window) && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    [Fact]
    public void Job76_TheMailShowsLettersOfEachKindAndTheirAttachmentsAreClaimed()
    {
        int gold = PlayerInfo.GetIns().gold, silver = PlayerInfo.GetIns().silver, pills = Pills();
        OpenMail();
        // The letters of 10046 in their tabs: battle reports (shown first), an auction, two invites, two system
        // letters; the friend list comes with them (10044).
        Assert.Contains(Manager<FriendsMgr>.GetIns().GetFriendsList(), f => f.name == "Zhao Tian");
        Assert.Equal("You fell to rank 3 and lost 300 silver.", GameFixture.Label(Letter("Battle", 0, "Infor_BattleItem_Lbl_Des")));
        Assert.Equal("Bandit King", GameFixture.Label(Letter("Battle", 0, "Infor_BattleItem_Lbl_Name")));

        // The second battle report holds a box (TreasureB 76001): claimed (10390), the box is opened: the window
        // asks for its preview (10229) and shows what came out.
        Assert.True(game.StepUntil(() => GameFixture.Label(Letter("Battle", 1, "Infor_GetItem_Lbl_Des")) == "Your reward for the boss fight."));
        Assert.Equal("Boss Reward Box", GameFixture.Label(Letter("Battle", 1, "Infor_GetItem_Lbl_Name1")));
        Assert.True(GameFixture.Click(Letter("Battle", 1, "Infor_GetItem_Bnt_Get")));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 200 && Pills() == pills + 1));
        Assert.True(game.StepUntil(() => ShownUp("Gold×200")));
        Assert.Contains("\"idx\":1,\"type\":0", game.Sent(10390).Last().Text);
        Assert.Contains("\"resid\":76001", game.Sent(10229).Last().Text);
        Assert.True(GameFixture.Shown(Letter("Battle", 1, "Infor_GetItem_Sprt_GetAready")));
        Assert.False(GameFixture.Shown(Letter("Battle", 1, "Infor_GetItem_Bnt_Get")));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("GetUpShow(Clone)")));

        // A system letter's gold is claimed with its own button, the other's pills with "get all"; with nothing
        // left, "get all" sends nothing.
        Assert.True(GameFixture.Click(Mail + "Infor_Btn_SystemNormal"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Letter("System", 0, "Infor_GetItem_Lbl_Des")) == "A gift from the sect."));
        Assert.Equal("Gold", GameFixture.Label(Letter("System", 0, "Infor_GetItem_Lbl_Name1")));
        Assert.Equal("Pills for the new season.", GameFixture.Label(Letter("System", 1, "Infor_GetItem_Lbl_Des")));
        Assert.True(GameFixture.Click(Letter("System", 0, "Infor_GetItem_Bnt_Get")));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 250 && GameFixture.Shown(Letter("System", 0, "Infor_GetItem_Sprt_GetAready"))));
        Assert.True(game.StepUntil(() => ShownUp("Gold×50")));
        Assert.Contains("\"idx\":0,\"type\":3", game.Sent(10390).Last().Text);
        Assert.True(GameFixture.Click(Mail + "Infor_Bnt_Get"));
        Assert.True(game.StepUntil(() => Pills() == pills + 3));
        Assert.Contains("\"idx\":1,\"type\":3", game.Sent(10390).Last().Text);
        Assert.True(game.StepUntil(() => GameFixture.Shown(Letter("System", 1, "Infor_GetItem_Sprt_GetAready"))));
        Assert.False(GameFixture.Shown(Letter("System", 1, "Infor_GetItem_Bnt_Get")));
        int sent = game.Sent(10390).Count;
        Assert.True(GameFixture.Click(Mail + "Infor_Bnt_Get"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Nothing to claim."));
        Assert.Equal(sent, game.Sent(10390).Count);

        // The auction letter pays the sale in silver.
        Assert.True(GameFixture.Click(Mail + "Infor_Btn_AuctionNormal"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Letter("Auction", 0, "Infor_GetItem_Lbl_Des")) == "Your Iron Sword sold for 500 silver."));
        Assert.True(GameFixture.Click(Letter("Auction", 0, "Infor_GetItem_Bnt_Get")));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().silver == silver + 500 && GameFixture.Shown(Letter("Auction", 0, "Infor_GetItem_Sprt_GetAready"))));

        // Friend invites: the first is agreed to (the inviter becomes a friend), the second refused.
        Assert.True(GameFixture.Click(Mail + "Infor_Btn_FriendNormal"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Letter("Friend", 0, "Infor_FriendItem_Lbl_Des")) == "Li Yun wants to be your friend."));
        Assert.True(GameFixture.Click(Letter("Friend", 0, "Infor_FriendItem_Bnt_Agree")));
        Assert.True(game.StepUntil(() => !GameFixture.Shown(Letter("Friend", 0, "Infor_FriendItem_Bnt_Agree"))));
        Assert.True(GameFixture.Click(Letter("Friend", 1, "Infor_FriendItem_Bnt_Refuse")));
        Assert.True(game.StepUntil(() => !GameFixture.Shown(Letter("Friend", 1, "Infor_FriendItem_Bnt_Refuse"))));
        Assert.Equal("Letters7", Device.Find(Letter("Friend", 0, "Infor_FriendItem_Sprt_State")).GetComponent<UISprite>().spriteName);
        Assert.Equal("Letters6", Device.Find(Letter("Friend", 1, "Infor_FriendItem_Sprt_State")).GetComponent<UISprite>().spriteName);
        Assert.Contains("\"idx\":0", game.Sent(10410).Single().Text);
        Assert.Contains("\"idx\":1", game.Sent(10400).Single().Text);
        BackHome("Infor(Clone)");
    }
}

/// <summary>The glory auction and the silver-for-glory exchange.</summary>
public partial class Jobs
{
    const string Auc = "Auction(Clone)/";
    const string Lots = Auc + "Auction_obj_Table/";

    void OpenAuction()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn4_Auction"));
        Assert.True(game.Opened("Auction(Clone)"));
        // Until the home page has closed, a server error after its auction tap opens the auction again.
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing() && !GameObject.all.Any(g => g.name == "HomePage(Clone)")));
    }

    [Fact]
    public void Job78_GloryBoughtWithSilverBidsForALotThatThenShowsTheBidder()
    {
        int glory = PlayerInfo.GetIns().glory, silver = PlayerInfo.GetIns().silver;
        OpenAuction();
        Assert.Equal("[00F050]Stamina Pill", GameFixture.Label(Lots + "1/Auction_text_equipNameLb"));
        Assert.Equal("Zhao Tian", GameFixture.Label(Lots + "1/Auction_obj_equipNameLb"));
        Assert.Equal("30", GameFixture.Label(Lots + "1/Auction_text_equipgoldNumLb"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Auc + "Auction_text_Time") == "很长"));   // 8 hours left (10049)

        // 20 glory for 2000 silver each (10162): the dialog starts at 10, its + adds 10.
        Assert.True(GameFixture.Click(Auc + "Auction_btn_ExchangeBtn"));
        EnterNumber(1);
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().glory == glory + 20));
        Assert.Equal(silver - 40000, PlayerInfo.GetIns().silver);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));

        // Outbidding Zhao Tian's first bid takes at least 30 + ceil(20 x 0.3 x 5) = 60 glory, where the dialog starts
        // (10161); the lot shows the new bidder (10680).
        Assert.True(GameFixture.Click(Lots + "1/AuctionItem_Obj_BtnPanel/Auction_btn_upGradeBtn"));
        EnterNumber(0);
        Assert.True(game.StepUntil(() => GameFixture.Label(Lots + "1/Auction_obj_equipNameLb") == "Tester"));
        Assert.Contains("\"instid\":2,\"worth\":60", game.Sent(10161).Single().Text);
        Assert.Equal("60", GameFixture.Label(Lots + "1/Auction_text_equipgoldNumLb"));
        Assert.True(GameFixture.Shown(Lots + "1/Auction_text_AlreadyAuction"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().glory == glory + 20 - 60));

        // The sword's first bid takes its worth, 100 glory, more than the player has: a tip, no dialog, nothing sent.
        Assert.Equal("100", GameFixture.Label(Lots + "0/Auction_text_equipgoldNumLb"));
        Assert.True(GameFixture.Click(Lots + "0/AuctionItem_Obj_BtnPanel/Auction_btn_upGradeBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough glory."));
        Assert.False(GameFixture.Shown("DialogInput(Clone)"));
        Assert.Single(game.Sent(10161));

        // The player's own bids (10048) and the past sales (10681).
        Assert.True(GameFixture.Click(Auc + "Auction_obj_inlayBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Auc + "Auctions_obj_Tabel/auctionItem(Clone)/Auction_text_equipNameLb") == "[00F050]Stamina Pill"));
        Assert.True(GameFixture.Click(Auc + "Auction_obj_recordBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Auc + "Record_obj_Tabel/0/Auction_text_equipNameLb") == "[00F050]Attack Gem"));
        BackHome("Auction(Clone)");
    }
}

/// <summary>The collection map.</summary>
public partial class Jobs
{
    const string Map = "Map(Clone)/";

    [Fact]
    public void Job79a_TheCollectionMapShowsTheFollowersAndEquipmentMet()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn6_Map"));
        Assert.True(game.Opened("Map(Clone)"));
        // After the window has come in it asks for the map (10036): every follower of the book (all numbered 1 here),
        // in full colour when the player has it, grey when only its souls were met.
        string row = Map + "discipleGrid/Map_Disciple_Item(Clone)001";
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "[4]/Map_Disciple_Item_Name") == "[FFFFFF]Halberdier"));
        Assert.Single(game.Sent(10036));
        Assert.Equal("No.001", GameFixture.Label(row + "/Map_Disciple_Item_LabelNum"));
        Assert.Equal("[FFFFFF]Swordsman", GameFixture.Label(row + "/Map_Disciple_Item_Name"));
        var had = Manager<FollowerMgr>.GetIns().GetList();
        foreach (var (n, resid) in new[] { ("", 73203), ("[3]", 73190), ("[4]", 73400) })
        {
            Color c = Device.Find(row + n + "/Map_Disciple_Item_FollImg").GetComponent<UISprite>().color;
            Assert.Equal(had.Exists(f => f.resId == resid) ? 255 : 168, (int)Math.Round(c.r * 255));
        }

        // The equipment tab: a piece shows its icon once the player holds one (the Steel Sword is forged in EquipJobs).
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Map + "Map_equipBtn_Normal"));
        string sword = Map + "Map_equipGrid/Map_Equip_Item(Clone)001/";
        Assert.True(game.StepUntil(() => GameFixture.Label(sword + "Map_Equip_Item_Name") == "[00A6FF]Steel Sword"));
        bool forged = Manager<EquipMgr>.GetIns().GetListByResId(71003).Count > 0;
        Assert.Equal(forged ? "71003" : "", Device.Find(sword + "Map_Equip_Item_FollImg").GetComponent<UISprite>().spriteName);
        BackHome("Map(Clone)");
    }

    [Fact]
    public void Job79b_TheEnemyListIsNotOpenYet()
    {
        // The home page's grudge button (friends, enemies, messages) only tips that it isn't open; its windows
        // hold fixed texts and no request of 10420-10451.
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("HomePage(Clone)/HomePage_Btn8_Grudge"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not open yet."));
        Assert.False(GameFixture.Shown("Grudge(Clone)"));
        game.Step(1);
    }
}
