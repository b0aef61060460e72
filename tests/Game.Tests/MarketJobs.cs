using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 16: the market, hero recruit, the bag, mail.</summary>
public partial class Jobs
{
    const string Mkt = "Market(Clone)/";
    const string Gifts = Mkt + "Market_Tbl_LiBaoTable";
    static string PillRow { get { return RowOf(Mkt + "Market_Tbl_DaoJuTable", "MarketDaoJuItem_Label_DaoJuName", "[[00F050]]Stamina Pill"); } }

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

    /// <summary>Taps a row's buy button and puts the count into the quantity dialog.</summary>
    void BuyPills(string count)
    {
        Assert.True(GameFixture.Click(PillRow + "MarketDaoJuItem_Btn_Buy"));
        Assert.True(game.Opened("DialogInput(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        GameFixture.Type("DialogInput(Clone)/DialogInput_Input_Num", count);
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DialogInput(Clone)")));
    }

    [Fact]
    public void Job70_ItemsAndGiftPacksAreBoughtForGold()
    {
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)")));
        int gold = Gold();
        OpenMarket();
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_DaoJuNomal"));
        Assert.True(game.StepUntil(() => PillRow != "none/"));
        Assert.Equal("20", GameFixture.Label(PillRow + "MarketDaoJuItem_Label_price"));
        Assert.False(GameFixture.Shown(PillRow + "MarketDaoJuItem_Label_CurrentNum"));   // none in the bag yet

        // Three pills for 20 gold each: the 10630 push puts them in the bag, the 10500 push takes the gold.
        BuyPills("3");
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Bought."));
        Assert.Contains("\"resid\":72001,\"type\":1,\"count\":3", game.Sent(10365).Last().Text);
        Assert.True(game.StepUntil(() => Gold() == gold - 60));
        Assert.True(game.StepUntil(() => GameFixture.Label(PillRow + "MarketDaoJuItem_Label_CurrentNum") == "3"));

        // A gift pack is bought once: it leaves the list.
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_LiBaoNomal"));
        string starter = null;
        Assert.True(game.StepUntil(() => (starter = RowOf(Gifts, "MarketLiBaoItem_Label_LiBaoName", "[[00A6FF]]Starter Pack")) != "none/"));
        Assert.Equal("50", GameFixture.Label(starter + "MarketLiBaoItem_Label_price"));
        Assert.True(GameFixture.Click(starter + "MarketLiBaoItem_Btn_Buy"));
        Assert.True(game.StepUntil(() => Gold() == gold - 110));
        Assert.Contains("\"resid\":72101,\"type\":2,\"count\":1", game.Sent(10365).Last().Text);
        Assert.True(game.StepUntil(() => !GameFixture.Shown(starter)));
        Assert.Equal(1, Manager<PackageMgr>.GetIns().GetList().Single(p => p.resId == 72101).count);
        CloseMarket();
    }

    [Fact]
    public void Job71_PurchasesBeyondTheGoldAreRefusedAndAPackIsSoldOnce()
    {
        int gold = Gold(), sent = game.Sent(10365).Count;
        OpenMarket();
        // The bought pack is gone for good (10042 names it); the grand pack costs more gold than the player has:
        // the window offers a recharge instead and sends nothing.
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_LiBaoNomal"));
        string grand = null;
        Assert.True(game.StepUntil(() => (grand = RowOf(Gifts, "MarketLiBaoItem_Label_LiBaoName", "[[FF14F0]]Grand Pack")) != "none/"));
        Assert.Equal("2000", GameFixture.Label(grand + "MarketLiBaoItem_Label_price"));
        Assert.Equal("none/", RowOf(Gifts, "MarketLiBaoItem_Label_LiBaoName", "[[00A6FF]]Starter Pack"));
        Assert.True(GameFixture.Click(grand + "MarketLiBaoItem_Btn_Buy"));
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)") && !WndMgr.Instance().GetShowing()));

        // The quantity dialog refuses a count above the gold on hand; a count the gold can't pay for
        // passes it and the server refuses it with its tip.
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_DaoJuNomal"));
        Assert.True(game.StepUntil(() => GameFixture.Label(PillRow + "MarketDaoJuItem_Label_CurrentNum") == "3"));
        BuyPills((gold + 1).ToString());
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.Equal(sent, game.Sent(10365).Count);
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)") && !WndMgr.Instance().GetShowing()));
        BuyPills((gold / 20 + 1).ToString());
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough gold."));
        // A pack bought already is refused too.
        SessionMgr.Instance().SendShopBuy(72101, (int)ShopType.ShopType_gift, 1);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That pack was bought already."));
        Assert.Equal(gold, Gold());
        Assert.Equal("3", GameFixture.Label(PillRow + "MarketDaoJuItem_Label_CurrentNum"));
        CloseMarket();
    }

    [Fact]
    public void Job71a_AnItemsIconInTheMarketOpensItsInfo()
    {
        OpenMarket();
        Assert.True(GameFixture.Click(Mkt + "Market_Btn_DaoJuNomal"));
        Assert.True(game.StepUntil(() => PillRow != "none/"));
        Assert.True(GameFixture.Click(PillRow + "MarketDaoJuItem_Sprite_HighFrame"));
        Assert.True(game.Opened("PropInfo(Clone)"));
        Assert.Equal("[[00F050]]Stamina Pill", GameFixture.Label("PropInfo(Clone)/PropInfo_text_Name"));
        Assert.Equal("Restores stamina.", GameFixture.Label("PropInfo(Clone)/PropInfo_text_Des"));
        Assert.True(GameFixture.Click("PropInfo(Clone)/PropInfo_obj_closeBt"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("PropInfo(Clone)") && !WndMgr.Instance().GetShowing()));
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
    public void Job72_SingleAndTenRecruitsShowTheHeroesAndSoulsOfTheReply()
    {
        int gold = Gold(), souls = Manager<SoulMgr>.GetIns().GetSoulCount(73190);
        OpenMarket();
        // The first tier's draw is free (5 a day): two Spearman souls.
        Assert.True(Draw(3));
        Assert.True(game.Opened("Recruit(Clone)"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Rec + "Recruit_Lbl_Name") == "[[FFFFFF]]Spearman"));
        Assert.Contains("\"type\":0", game.Sent(10061).Single().Text);
        Assert.Contains("碎片", GameFixture.Label(Rec + "Recruit_Label_RewardTips"));
        Assert.True(game.StepUntil(() => Manager<SoulMgr>.GetIns().GetSoulCount(73190) == souls + 2));
        CloseRecruit();

        // The second tier's free draw gives a new hero, pushed as added (10540).
        Assert.True(Draw(2));
        Assert.True(game.StepUntil(() => GameFixture.Label(Rec + "Recruit_Lbl_Name") == "[[FFFFFF]]Halberdier"));
        Assert.Contains("\"type\":1", game.Sent(10061).Last().Text);
        Assert.NotNull(Manager<FollowerMgr>.GetIns().GetList().Find(f => f.resId == 73400));
        Assert.Equal(gold, Gold());
        CloseRecruit();

        // Ten draws of the first tier for 90 gold: ten lots of souls.
        Assert.True(Draw(3, "Ten"));
        Assert.True(game.Opened("SeriesRecruit(Clone)"));
        string row = "SeriesRecruit(Clone)/SeriesRecruit_Tbl_Table/SeriesRecruitItem(Clone)";
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "[9]/SeriesRecruit_Label_Name") == "[[00A6FF]]Spearman"));
        Assert.Equal("[[00A6FF]]碎片", GameFixture.Label(row + "/SeriesRecruit_Label_FollType"));
        Assert.Equal("2", GameFixture.Label(row + "/SeriesRecruit_Label_Num"));
        Assert.Contains("\"index\":0", game.Sent(14013).Single().Text);
        Assert.True(game.StepUntil(() => Gold() == gold - 90));
        Assert.Equal(souls + 22, Manager<SoulMgr>.GetIns().GetSoulCount(73190));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("SeriesRecruit(Clone)/SeriesRecruit_Btn_close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("SeriesRecruit(Clone)") && !WndMgr.Instance().GetShowing()));
        CloseMarket();
    }

    [Fact]
    public void Job73_DrawsWhileTheFreeTimeRunsCostGoldAndTenDrawsBeyondTheGoldAreRefused()
    {
        int gold = Gold(), souls = Manager<SoulMgr>.GetIns().GetSoulCount(73400);
        OpenMarket();
        // The second tier's free draw was taken: the next costs 100 gold, and the hero had already comes as souls.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Mkt + "Market_obj_RecruitItme2Play")));   // its gold price shows
        Assert.True(Draw(2));
        Assert.True(game.Opened("Recruit(Clone)"));
        Assert.True(game.StepUntil(() => Gold() == gold - 100));
        Assert.Contains("碎片", GameFixture.Label(Rec + "Recruit_Label_RewardTips"));
        Assert.Equal(souls + 10, Manager<SoulMgr>.GetIns().GetSoulCount(73400));
        CloseRecruit();

        // Ten draws of the top tier cost 1800 gold: the window offers a recharge and sends nothing;
        // the server refuses the same request with its tip.
        int sent = game.Sent(14013).Count;
        Assert.True(Draw(1, "Ten"));
        Assert.True(game.Opened("RechargeDialog(Clone)"));
        Assert.Equal(sent, game.Sent(14013).Count);
        Assert.True(GameFixture.Click("RechargeDialog(Clone)/RechargeDialog_Btn_Close"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("RechargeDialog(Clone)") && !WndMgr.Instance().GetShowing()));
        SessionMgr.Instance().SendFollowerSeriesRecruit((uint)MarketSeriesRecruitType.MarketSeriesRecruitType_one);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough gold."));
        Assert.Equal(gold - 100, Gold());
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
        Assert.True(game.StepUntil(() => (pack = BagRow("[[00A6FF]]Starter Pack")) != "none/"));
        Assert.Equal("打开", GameFixture.Label(pack + "bagItem_Lb_Label"));

        // Opening it (10491): the gold goes to the player, the pills to the bag, the pack is gone; the drop
        // window (type 1) shows one thing that came out.
        Assert.True(GameFixture.Click(pack + "bagItem_Btn_Buy"));
        Assert.True(game.Opened("Drop6(Clone)"));
        Assert.Equal("[[FFA000]]Gold", GameFixture.Label("Drop6(Clone)/Drop6_Lbl_Name"));
        Assert.Equal("100", GameFixture.Label("Drop6(Clone)/Drop6_Lbl_Num"));
        Assert.True(game.StepUntil(() => Gold() == gold + 100));
        Assert.Contains("\"resid\":72101", game.Sent(10491).Last().Text);
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click("Drop6(Clone)/Drop6_Btn_Confirm"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("Drop6(Clone)") && !WndMgr.Instance().GetShowing()));
        Assert.True(game.StepUntil(() => BagRow("[[00A6FF]]Starter Pack") == "none/"));
        Assert.Equal("5", GameFixture.Label(BagRow("[[00F050]]Stamina Pill") + "bagItem_Label_DaoJuNum"));

        Assert.True(GameFixture.Click("HomeCommon(Clone)/HomeCommon_Btn_HomePage"));
        Assert.True(game.StepUntil(() => GameFixture.Shown("HomePage(Clone)") && !GameFixture.Shown("Package(Clone)") && !WndMgr.Instance().GetShowing()));
        game.Step(1);
    }

    [Fact]
    public void Job75_OpeningPacksNotHeldIsRefused()
    {
        int gold = Gold();
        // The opened pack is gone, and there were never ten grand packs: the server refuses both with its tip.
        SessionMgr.Instance().SendUseProp(72101);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You do not have that item."));
        SessionMgr.Instance().SeriesOpenBox(72102);
        Assert.True(game.StepUntil(() => game.Sent(14014).Count == 1 && GameFixture.Tip() == "You do not have that item."));
        game.Step(0.5f);
        Assert.Equal(gold, Gold());
        Assert.Null(WndMgr.Instance().GetWnd(WndID.WND_ID_Drop6));
    }
}

/// <summary>Issue 16: mail (letters of each kind, attachments claimed, friend invites answered).</summary>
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
        // The letters of 10046 in their tabs: a battle report (shown first), an auction, two invites, two system letters.
        Assert.Equal("You fell to rank 3 and lost 300 silver.", GameFixture.Label(Letter("Battle", 0, "Infor_BattleItem_Lbl_Des")));
        Assert.Equal("Bandit King", GameFixture.Label(Letter("Battle", 0, "Infor_BattleItem_Lbl_Name")));

        // A system letter's gold is claimed with its own button, the other's pills with "get all".
        Assert.True(GameFixture.Click(Mail + "Infor_Btn_SystemNormal"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Letter("System", 0, "Infor_GetItem_Lbl_Des")) == "A gift from the sect."));
        Assert.Equal("Gold", GameFixture.Label(Letter("System", 0, "Infor_GetItem_Lbl_Name1")));
        Assert.Equal("Pills for the new season.", GameFixture.Label(Letter("System", 1, "Infor_GetItem_Lbl_Des")));
        Assert.True(GameFixture.Click(Letter("System", 0, "Infor_GetItem_Bnt_Get")));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 50 && GameFixture.Shown(Letter("System", 0, "Infor_GetItem_Sprt_GetAready"))));
        Assert.True(game.StepUntil(() => ShownUp("Gold×50")));
        Assert.Contains("\"idx\":0,\"type\":3", game.Sent(10390).Last().Text);
        Assert.True(GameFixture.Click(Mail + "Infor_Bnt_Get"));
        Assert.True(game.StepUntil(() => Pills() == pills + 2));
        Assert.Contains("\"idx\":1,\"type\":3", game.Sent(10390).Last().Text);
        Assert.False(GameFixture.Shown(Letter("System", 1, "Infor_GetItem_Bnt_Get")));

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

    [Fact]
    public void Job77_ClaimsAndAnswersTheMailRefusesAreTipped()
    {
        int gold = PlayerInfo.GetIns().gold, sent = game.Sent(10390).Count;
        OpenMail();
        // The friend list came with the mail (10044); "get all" with nothing left sends nothing.
        Assert.Contains(Manager<FriendsMgr>.GetIns().GetFriendsList(), f => f.name == "Zhao Tian");
        Assert.True(GameFixture.Click(Mail + "Infor_Btn_SystemNormal"));
        Assert.True(game.StepUntil(() => GameFixture.Shown(Letter("System", 1, "Infor_GetItem_Sprt_GetAready"))));
        Assert.True(GameFixture.Click(Mail + "Infor_Bnt_Get"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Nothing to claim."));
        Assert.Equal(sent, game.Sent(10390).Count);
        // The server refuses a letter claimed already, one that isn't there and an invite answered already.
        SessionMgr.Instance().SendLetterGet(0, 3);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Claimed already."));
        SessionMgr.Instance().SendLetterGet(7, 3);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "No such letter."));
        SessionMgr.Instance().SendLetterRefuseInvite(0);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That invite was answered already."));
        Assert.Equal(gold, PlayerInfo.GetIns().gold);
        BackHome("Infor(Clone)");
    }
}

/// <summary>Issue 16: the glory auction and the silver-for-glory exchange.</summary>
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

    /// <summary>Puts the number into the quantity dialog the tap opened and confirms it.</summary>
    void EnterNumber(string count)
    {
        Assert.True(game.Opened("DialogInput(Clone)"));
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        GameFixture.Type("DialogInput(Clone)/DialogInput_Input_Num", count);
        Assert.True(GameFixture.Click("DialogInput(Clone)/DialogInput_Btn_Ok"));
        Assert.True(game.StepUntil(() => !GameFixture.Shown("DialogInput(Clone)") && !WndMgr.Instance().GetShowing()));
    }

    [Fact]
    public void Job78_GloryBoughtWithSilverBidsForALotThatThenShowsTheBidder()
    {
        int glory = PlayerInfo.GetIns().glory, silver = PlayerInfo.GetIns().silver;
        OpenAuction();
        Assert.Equal("[[00F050]]Stamina Pill", GameFixture.Label(Lots + "1/Auction_text_equipNameLb"));
        Assert.Equal("Zhao Tian", GameFixture.Label(Lots + "1/Auction_obj_equipNameLb"));
        Assert.Equal("30", GameFixture.Label(Lots + "1/Auction_text_equipgoldNumLb"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Auc + "Auction_text_Time") == "很长"));   // 8 hours left (10049)

        // 20 glory for 2000 silver each (10162).
        Assert.True(GameFixture.Click(Auc + "Auction_btn_ExchangeBtn"));
        EnterNumber("20");
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().glory == glory + 20));
        Assert.Equal(silver - 40000, PlayerInfo.GetIns().silver);

        // Outbidding Zhao Tian takes at least 30 + ceil(20 x 0.3 x 5) = 60 glory (10161); the lot shows the new bidder (10680).
        Assert.True(GameFixture.Click(Lots + "1/AuctionItem_Obj_BtnPanel/Auction_btn_upGradeBtn"));
        EnterNumber("60");
        Assert.True(game.StepUntil(() => GameFixture.Label(Lots + "1/Auction_obj_equipNameLb") == "Tester"));
        Assert.Contains("\"instid\":2,\"worth\":60", game.Sent(10161).Single().Text);
        Assert.Equal("60", GameFixture.Label(Lots + "1/Auction_text_equipgoldNumLb"));
        Assert.True(GameFixture.Shown(Lots + "1/Auction_text_AlreadyAuction"));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().glory == glory + 20 - 60));

        // The player's own bids (10048) and the past sales (10681).
        Assert.True(GameFixture.Click(Auc + "Auction_obj_inlayBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Auc + "Auctions_obj_Tabel/auctionItem(Clone)/Auction_text_equipNameLb") == "[[00F050]]Stamina Pill"));
        Assert.True(GameFixture.Click(Auc + "Auction_obj_recordBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Label(Auc + "Record_obj_Tabel/0/Auction_text_equipNameLb") == "[[00F050]]Attack Gem"));
        BackHome("Auction(Clone)");
    }

    [Fact]
    public void Job79_BidsBelowTheMinimumOrBeyondTheGloryAreRefused()
    {
        int glory = PlayerInfo.GetIns().glory, sent = game.Sent(10161).Count;
        OpenAuction();
        // The sword's first bid takes its worth, 100 glory, more than the player has: a tip, no dialog, nothing sent.
        Assert.True(glory < 100);
        Assert.Equal("100", GameFixture.Label(Lots + "0/Auction_text_equipgoldNumLb"));
        Assert.True(GameFixture.Click(Lots + "0/AuctionItem_Obj_BtnPanel/Auction_btn_upGradeBtn"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Not enough glory."));
        Assert.False(GameFixture.Shown("DialogInput(Clone)"));
        Assert.Equal(sent, game.Sent(10161).Count);
        // The server refuses a bid below the minimum, one on a lot the player leads and one on a lot that isn't there.
        SessionMgr.Instance().SendAuction(1, 50);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Bid more than that."));
        SessionMgr.Instance().SendAuction(2, 70);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "You lead that lot already."));
        SessionMgr.Instance().SendAuction(99, 5);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "That lot is gone."));
        Assert.Equal(glory, PlayerInfo.GetIns().glory);
        BackHome("Auction(Clone)");
    }
}

/// <summary>Issue 16: the collection map.</summary>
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
        Assert.True(game.StepUntil(() => GameFixture.Label(row + "[4]/Map_Disciple_Item_Name") == "[[FFFFFF]]Halberdier"));
        Assert.Single(game.Sent(10036));
        Assert.Equal("No.001", GameFixture.Label(row + "/Map_Disciple_Item_LabelNum"));
        Assert.Equal("[[FFFFFF]]Swordsman", GameFixture.Label(row + "/Map_Disciple_Item_Name"));
        var had = Manager<FollowerMgr>.GetIns().GetList();
        foreach (var (n, resid) in new[] { ("", 73203), ("[3]", 73190), ("[4]", 73400) })
        {
            Color c = Device.Find(row + n + "/Map_Disciple_Item_FollImg").GetComponent<UISprite>().color;
            Assert.Equal(had.Exists(f => f.resId == resid) ? 255 : 168, (int)Math.Round(c.r * 255));
        }

        // The equipment tab: a piece shows its icon once the player holds one (the Steel Sword is forged in issue 12).
        Assert.True(game.StepUntil(() => !WndMgr.Instance().GetShowing()));
        Assert.True(GameFixture.Click(Map + "Map_equipBtn_Normal"));
        string sword = Map + "Map_equipGrid/Map_Equip_Item(Clone)001/";
        Assert.True(game.StepUntil(() => GameFixture.Label(sword + "Map_Equip_Item_Name") == "[[00A6FF]]Steel Sword"));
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

/// <summary>Issue 16: a battle report's reward box, claimed in the mail.</summary>
public partial class Jobs
{
    [Fact]
    public void Job79c_ABattleReportsRewardBoxIsClaimedAndItsContentsShow()
    {
        int gold = PlayerInfo.GetIns().gold, pills = Pills();
        OpenMail();
        // The second battle report holds a box (TreasureB 76001): its name shows with the letter.
        Assert.True(game.StepUntil(() => GameFixture.Label(Letter("Battle", 1, "Infor_GetItem_Lbl_Des")) == "Your reward for the boss fight."));
        Assert.Equal("Boss Reward Box", GameFixture.Label(Letter("Battle", 1, "Infor_GetItem_Lbl_Name1")));
        // Claimed (10390), the box is opened: the window asks for its preview (10229) and shows what came out.
        Assert.True(GameFixture.Click(Letter("Battle", 1, "Infor_GetItem_Bnt_Get")));
        Assert.True(game.StepUntil(() => PlayerInfo.GetIns().gold == gold + 200 && Pills() == pills + 1));
        Assert.True(game.StepUntil(() => ShownUp("Gold×200")));
        Assert.Contains("\"idx\":1,\"type\":0", game.Sent(10390).Last().Text);
        Assert.Contains("\"resid\":76001", game.Sent(10229).Last().Text);
        Assert.True(GameFixture.Shown(Letter("Battle", 1, "Infor_GetItem_Sprt_GetAready")));
        Assert.False(GameFixture.Shown(Letter("Battle", 1, "Infor_GetItem_Bnt_Get")));
        BackHome("Infor(Clone)");
    }

    [Fact]
    public void Job79d_ABattleReportClaimedAlreadyOrWithoutRewardIsRefused()
    {
        int gold = PlayerInfo.GetIns().gold, sent = game.Sent(10390).Count;
        OpenMail();
        // "Get all" on the battle reports with the box taken sends nothing.
        Assert.True(game.StepUntil(() => GameFixture.Shown(Letter("Battle", 1, "Infor_GetItem_Sprt_GetAready"))));
        Assert.True(GameFixture.Click(Mail + "Infor_Bnt_Get"));
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Nothing to claim."));
        Assert.Equal(sent, game.Sent(10390).Count);
        // The server refuses the box claimed again and the report that holds no reward.
        SessionMgr.Instance().SendLetterGet(1, 0);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "Claimed already."));
        SessionMgr.Instance().SendLetterGet(0, 0);
        Assert.True(game.StepUntil(() => GameFixture.Tip() == "No such letter."));
        Assert.Equal(gold, PlayerInfo.GetIns().gold);
        BackHome("Infor(Clone)");
    }
}
