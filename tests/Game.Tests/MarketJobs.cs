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

    const string Rec = "Recruit(Clone)/";

    /// <summary>Taps a tier's draw (n 1-3; "" for one draw, "Ten" for ten) in the market's recruit tab.</summary>
    static bool Draw(int n, string ten = "")
    {
        return GameFixture.Click(Mkt + "Market_Item_RecruitItme" + n + "/Market_Btn_" + ten + "RecruitItme" + n);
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
