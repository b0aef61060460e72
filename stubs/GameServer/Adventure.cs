// Part of the stand-in for the game's servers (plain, local): the adventure window. 12100 names the tabs on
// offer; the God of Wealth (11110 info, 11120 a blessing) takes the blessing's price in gold and gives gold back
// while blessings are left today; the level awards (11210 info, 11220 {index}, 1-based) give each award's gold
// once, from the level it names. The amounts come from replies.json "adventure"; the gold goes out as 10500.
// A blessing beyond the gold or the count and an award taken already or above the level are refused.
// Meals (10302 info, 10301 eat) give "meal".energy once at lunch (12-14 h) and once at dinner (18-20 h) of a
// day, by this machine's clock as the client's; eating outside those hours or twice is refused.
// The lottery wheel (12008 info, 12009 {index}, 0-based) gives the prize of the card drawn ("lottery".prizes: gold
// 71907 and silver 71910 as money, 10500, anything else into the bag, 10630/10650), "lottery".draws a day; a card
// taken already or a draw beyond the count is refused. The jackpot ("jackpot") runs on the pool's clock (this machine's,
// unless a test sets PoolClock): 14037 tells the pool, 14039 {index, type}
// takes a bet on a stat (type 1 between times[0] and times[1]) or changes it (type 2-4, each once, in its own
// window after a bet) and pushes the pool (14040); 14038 the last round's top three. A bet outside its window or
// twice in one is refused. The soul sale (14053 {resid,count}) turns souls into soul ("soulPrices", as the client's
// Follower table prices them) and pushes the souls left (10520/10530); the mysterious shop ("shop": 14054 info,
// 14056 refresh for "refreshCost" gold, "refreshes" a day, to the next of "sets"; 14057 {resid}) sells each item of
// the set once for its soul price (10630/10650 the item, 10500 the soul left, 14058 the item taken); too little
// soul or gold, an item taken, or a refresh beyond the count is refused. The hero advance (14016 {instId}, "advance" by
// the hero's resid, as the client's Follower row: the breakthrough level, the product, the materials) takes the
// materials (souls 10520/10530, props 10650/10640, materials 10593/10592), lets the hero go (10550) and adds the
// product (10540); a hero without a row, below the level, in the lineup, or short of a material is refused.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        sealed class AdventureState
        {
            public int Blessings; public HashSet<int> AwardsTaken = new HashSet<int>(); public DateTime Lunch, Dinner;
            public HashSet<int> Cards = new HashSet<int>(); public DateTime DrawDay;            // lottery cards taken on DrawDay
            public int Choice; public int[] Signed = new int[4];                                // jackpot bet and the windows used
            public int ShopSet, Refreshes; public HashSet<int> Exchanged = new HashSet<int>(); // mysterious shop
        }
        TimeSpan? poolClock;
        DateTime poolClockSet;

        /// <summary>The jackpot's clock for a test: the time of day it reads from the moment it is set, running on
        /// from there; null (the default) = this machine's clock.</summary>
        public TimeSpan? PoolClock { get { return poolClock; } set { poolClock = value; poolClockSet = DateTime.Now; } }

        DateTime PoolNow()
        {
            if (poolClock == null) return DateTime.Now;
            return poolClockSet.Date + poolClock.Value + (DateTime.Now - poolClockSet);
        }

        static long UnixMs(DateTime local) { return new DateTimeOffset(local).ToUnixTimeMilliseconds(); }
        readonly ConditionalWeakTable<Account, AdventureState> adventure = new ConditionalWeakTable<Account, AdventureState>();

        string DoAdventure(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            AdventureState s = adventure.GetOrCreateValue(a);
            JObj cfg = config["adventure"] as JObj ?? new JObj(), fortune = cfg["fortune"] as JObj ?? new JObj();
            var costs = fortune["costs"] as List<object> ?? new List<object>();
            var awards = cfg["levelAwards"] as List<object> ?? new List<object>();
            DateTime now = DateTime.Now;
            JObj lot = cfg["lottery"] as JObj ?? new JObj(), jp = cfg["jackpot"] as JObj ?? new JObj(), shop = cfg["shop"] as JObj ?? new JObj();
            var prizes = lot["prizes"] as List<object> ?? new List<object>();
            if (s.DrawDay != now.Date) { s.DrawDay = now.Date; s.Cards.Clear(); }
            DateTime pool = PoolNow();
            var times = new List<long>();
            foreach (object o in jp["times"] as List<object> ?? new List<object>()) times.Add(UnixMs(pool.Date + TimeSpan.Parse(Json.Text(o))));
            var sets = shop["sets"] as List<object> ?? new List<object>();
            var items = sets.Count == 0 ? new List<object>() : sets[s.ShopSet % sets.Count] as List<object>;
            switch (action)
            {
                case "luckDraw":     // 12009 {index}: the prize of that card
                {
                    long i = Num(ctx.Req["index"]);
                    if (i < 0 || i >= prizes.Count || s.Cards.Contains((int)i)) return "alreadyClaimed";
                    if (s.Cards.Count >= Num(lot["draws"])) return "noDrawsLeft";
                    s.Cards.Add((int)i);
                    JObj prize = prizes[(int)i] as JObj;
                    StartProps(ctx);
                    string resid = Json.Text(prize["resid"]);
                    if (resid == "71907") a.Player["gold"] = Num(a.Player["gold"]) + Num(prize["count"]);
                    else if (resid == "71910") a.Player["silver"] = Num(a.Player["silver"]) + Num(prize["count"]);
                    else GiveProp(a, prize["resid"], Num(prize["count"]), ctx);
                    break;
                }
                case "poolBet":      // 14039 {index, type}
                {
                    long stat = Num(ctx.Req["index"]), type = Num(ctx.Req["type"]), t = UnixMs(pool);
                    if (stat < 1 || stat > 4 || type < 1 || type > 4 || times.Count < 5) return "notBetTime";
                    if (t < times[(int)type - 1] || t > times[(int)type] || (type > 1 && s.Signed[0] == 0)) return "notBetTime";
                    if (s.Signed[type - 1] == 1) return "alreadyClaimed";
                    s.Signed[type - 1] = 1;
                    s.Choice = (int)stat;
                    break;
                }
                case "soulSale":     // 14053 {resid, count}
                {
                    string resid = Json.Text(ctx.Req["resid"]);
                    long n = Num(ctx.Req["count"]), price = Num((cfg["soulPrices"] as JObj)?[resid ?? ""]);
                    JObj soul = a.Souls.Find(x => Json.Text(x["resid"]) == resid);
                    if (soul == null || price <= 0) return "badFollower";
                    if (n < 1 || Num(soul["count"]) < n) return "notEnoughSouls";
                    soul["count"] = Num(soul["count"]) - n;
                    var deleted = new List<object>();
                    var updated = new List<JObj>();
                    if (Num(soul["count"]) == 0) { a.Souls.Remove(soul); deleted.Add(soul["resid"]); } else updated.Add(soul);
                    a.Player["goldSoul"] = Num(a.Player["goldSoul"]) + price * n;
                    ctx.Out["soulValue"] = price * n;
                    ctx.Out["deletedSouls"] = deleted;
                    ctx.Out["updatedSouls"] = RenderList("soul", updated, ctx);
                    break;
                }
                case "mysteryRefresh": // 14056: the next set, for gold
                {
                    if (s.Refreshes >= Num(shop["refreshes"])) return "noRefreshes";
                    if (Num(a.Player["gold"]) < Num(shop["refreshCost"])) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - Num(shop["refreshCost"]);
                    s.Refreshes++;
                    s.ShopSet++;
                    s.Exchanged.Clear();
                    items = sets.Count == 0 ? new List<object>() : sets[s.ShopSet % sets.Count] as List<object>;
                    break;
                }
                case "mysteryExchange": // 14057 {resid}
                {
                    int i = items.FindIndex(o => Json.Text((o as JObj)["resid"]) == Json.Text(ctx.Req["resid"]));
                    if (i < 0 || s.Exchanged.Contains(i)) return "alreadyClaimed";
                    JObj it = items[i] as JObj;
                    if (Num(a.Player["goldSoul"]) < Num(it["soul"])) return "notEnoughSoul";
                    a.Player["goldSoul"] = Num(a.Player["goldSoul"]) - Num(it["soul"]);
                    s.Exchanged.Add(i);
                    StartProps(ctx);
                    GiveProp(a, it["resid"], Num(it["count"]), ctx);
                    var got = new JObj();
                    got["resid"] = it["resid"]; got["num"] = it["count"]; got["isDrawed"] = 1;
                    ctx.Out["exchanged"] = new List<object> { got };
                    break;
                }
                case "advance":      // 14016 {instId}: a hero at his "advance" row's breakthrough level, out of the lineup, turns with the materials into the row's product
                {
                    JObj f = Follower(a, ctx.Req["instId"]);
                    if (f == null) return "badFollower";
                    JObj rule = (cfg["advance"] as JObj)?[Json.Text(f["resid"]) ?? ""] as JObj, need = rule?["materials"] as JObj;
                    if (need == null) return "noAdvance";
                    if (Num(f["flyUp"]) < Num(rule["flyUp"])) return "advanceFlyUp";
                    if (Pos(f) >= 0) return "advanceInLineup";
                    if (a.Followers.Exists(x => Num(x["resid"]) == Num(rule["product"]))) return "followerOwned";
                    // the client's ranges: above 73000 a hero's souls, above 71001 a prop of the bag, else a material
                    Func<string, List<JObj>> kind = k => long.Parse(k) > 73000 ? a.Souls : long.Parse(k) > 71001 ? a.Props : a.Materials;
                    foreach (string k in need.Keys)
                        if (Num(kind(k).Find(x => Json.Text(x["resid"]) == k)?["count"]) < Num(need[k])) return "advanceMaterials";
                    StartProps(ctx);
                    var deletedSouls = new List<object>();
                    var updatedSouls = new List<JObj>();
                    var materials = new List<JObj>();
                    foreach (string k in need.Keys)
                    {
                        if (kind(k) == a.Props) { TakeProp(a, k, Num(need[k]), ctx); continue; }
                        JObj m = kind(k).Find(x => Json.Text(x["resid"]) == k);
                        m["count"] = Num(m["count"]) - Num(need[k]);
                        if (kind(k) == a.Materials) materials.Add(m);
                        else if (Num(m["count"]) > 0) updatedSouls.Add(m);
                        else { a.Souls.Remove(m); deletedSouls.Add(m["resid"]); }
                    }
                    MaterialsChanged(a, materials, ctx);
                    a.Followers.Remove(f);
                    foreach (var l in new[] { a.Equips, a.Skills }) foreach (var o in l) if (Json.Text(o["follower"]) == Json.Text(f["instid"])) o["follower"] = 0;
                    var made = new JObj();
                    made["instid"] = a.NewInstId(); made["resid"] = rule["product"]; made["lv"] = f["lv"]; made["position"] = -1;
                    a.Followers.Add(made);
                    ctx.Out["deletedFollowers"] = new List<object> { f["instid"] };
                    ctx.Out["follower"] = RenderItem("follower", made, ctx);
                    ctx.Out["deletedSouls"] = deletedSouls;
                    ctx.Out["updatedSouls"] = RenderList("soul", updatedSouls, ctx);
                    ctx.Out["resId"] = rule["product"];
                    break;
                }
                case "eat":          // 10301: the meal of the hour
                {
                    bool lunch = now.Hour >= 12 && now.Hour < 14;
                    if (!lunch && !(now.Hour >= 18 && now.Hour < 20)) return "notMealTime";
                    if ((lunch ? s.Lunch : s.Dinner) == now.Date) return "alreadyClaimed";
                    if (lunch) s.Lunch = now.Date; else s.Dinner = now.Date;
                    a.Player["curforce"] = Num(a.Player["curforce"]) + Num((cfg["meal"] as JObj)?["energy"]);
                    break;
                }
                case "fortune":      // 11120: one blessing
                {
                    if (s.Blessings >= costs.Count) return "alreadyClaimed";
                    long cost = At(costs, s.Blessings), got = At(fortune["golds"], s.Blessings);
                    if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - cost + got;
                    s.Blessings++;
                    ctx.Out["gold"] = got;
                    break;
                }
                case "levelAward":   // 11220 {index}
                {
                    long i = Num(ctx.Req["index"]) - 1;
                    if (i < 0 || i >= awards.Count) return "badRebate";
                    JObj aw = awards[(int)i] as JObj;
                    if (s.AwardsTaken.Contains((int)i)) return "alreadyClaimed";
                    if (Num(a.Player["lv"]) < Num(aw["lv"])) return "badRebate";
                    s.AwardsTaken.Add((int)i);
                    a.Player["gold"] = Num(a.Player["gold"]) + Num(aw["gold"]);
                    ctx.Out["gold"] = aw["gold"];
                    break;
                }
            }
            // fortuneInfo (11110) and levelAwardInfo (11210) only tell the state
            ctx.Out["count"] = costs.Count - s.Blessings;
            ctx.Out["needmoney"] = s.Blessings < costs.Count ? At(costs, s.Blessings) : 0;
            ctx.Out["getmoney"] = s.Blessings > 0 ? At(fortune["golds"], s.Blessings - 1) : 0;
            var taken = new List<object>();
            for (int i = 0; i < awards.Count; i++) taken.Add(s.AwardsTaken.Contains(i) ? 1 : 0);
            ctx.Out["award"] = taken;
            ctx.Out["lunch"] = s.Lunch == now.Date ? 1 : 0;   // mealInfo (10302)
            ctx.Out["dinner"] = s.Dinner == now.Date ? 1 : 0;
            var cards = new List<object>();                   // luckInfo (12008), luckDraw (12009)
            for (int i = 0; i < prizes.Count; i++)
            {
                var c = new JObj();
                c["resid"] = (prizes[i] as JObj)["resid"]; c["count"] = (prizes[i] as JObj)["count"]; c["get"] = s.Cards.Contains(i) ? 1 : 0;
                cards.Add(c);
            }
            ctx.Out["cards"] = cards;
            ctx.Out["isDraw"] = s.Cards.Count >= Num(lot["draws"]) ? 1 : 0;
            var bets = new List<long>();                      // poolInfo (14037), poolBet (14039, 14040), poolTop (14038)
            foreach (object o in jp["bets"] as List<object> ?? new List<object>()) bets.Add(Num(o));
            while (bets.Count < 4) bets.Add(0);
            if (s.Choice > 0) bets[s.Choice - 1]++;
            long all = Math.Max(1, bets[0] + bets[1] + bets[2] + bets[3]);
            var shares = new List<object>();
            foreach (long b in bets) shares.Add(b * 100 / all);
            bool drawn = times.Count == 5 && UnixMs(pool) > times[4];
            long luck = drawn ? Num(jp["luckType"]) : 0;
            ctx.Out["currentGold"] = jp["gold"];
            ctx.Out["top3"] = jp["top3"];
            ctx.Out["percent"] = all;
            ctx.Out["currentTime"] = UnixMs(pool);
            ctx.Out["choice"] = s.Choice;
            ctx.Out["luckType"] = luck;
            ctx.Out["rank"] = shares;
            ctx.Out["signType"] = new List<object> { s.Signed[0], s.Signed[1], s.Signed[2], s.Signed[3] };
            ctx.Out["timeStamp"] = times.ConvertAll(x => (object)x);
            ctx.Out["reward"] = luck > 0 && luck == s.Choice ? Num(jp["gold"]) / bets[(int)luck - 1] : 0;
            var shown = new List<object>();                   // mysteryShop (14054), mysteryRefresh (14056)
            for (int i = 0; i < items.Count; i++)
            {
                var it = new JObj();
                it["resId"] = (items[i] as JObj)["resid"]; it["count"] = (items[i] as JObj)["count"]; it["isDrawed"] = s.Exchanged.Contains(i) ? 1 : 0;
                shown.Add(it);
            }
            ctx.Out["items"] = shown;
            ctx.Out["refreshCount"] = s.Refreshes;
            ctx.Out["leftTime"] = Num(shop["refreshMs"]);
            return null;
        }
    }
}
