// Part of the stand-in for the game's servers (plain, local): the market. 10042 lists the gift packs the player
// has bought (each can be bought once). Buying (10365 {resid,type,count}) takes the price of replies.json "shop"
// (the client's Shop table: value if above 0, else price) times the count in gold and puts the goods into the bag:
// a new prop goes out as 10630, a larger count as 10650, the gold as 10500. Goods the shop doesn't sell under that
// type, a gift pack bought already and a price above the player's gold are refused.
// Recruiting (replies.json "recruit", by tier 0-2): 10043 tells each tier's time to its next free draw and the free
// draws of the first tier left today; a draw (10061 {type}) is free when its tier's time has come, else it costs
// cost[type] gold; ten draws (14013 {index}) cost seriesCost[index]. Each draw takes the tier's next entry of
// "draws": a follower the player doesn't have yet (10540), else souls (10510 new, 10530 more).
// Boxes (replies.json "boxes", by the box prop's resid: its preview id, the Prop table's gateWay, and its items):
// using one (10491) or ten (14014) takes them from the bag and gives their items (gold and silver to the player,
// the rest to the bag: 10630/10650/10640, 10500); 10229 previews a box's items by its preview id.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        string DoMarket(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            var bought = new List<object>();
            switch (action)
            {
                case "shopInfo":   // 10042
                    foreach (int id in a.GiftsBought) bought.Add(id);
                    ctx.Out["giftsBought"] = bought;
                    return null;
                case "shopBuy":    // 10365 {resid, type, count}
                {
                    JObj goods = (config["shop"] as JObj)?[Json.Text(ctx.Req["resid"]) ?? ""] as JObj;
                    long type = Num(ctx.Req["type"]), count = Num(ctx.Req["count"]);
                    if (goods == null || Num(goods["type"]) != type || count < 1) return "badGoods";
                    if (type == 2 && (count != 1 || a.GiftsBought.Contains((int)Num(ctx.Req["resid"])))) return "giftBought";
                    long cost = Num(goods["price"]) * count;
                    if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    a.Player["totalconsume"] = Num(a.Player["totalconsume"]) + cost;
                    if (type == 2) a.GiftsBought.Add((int)Num(ctx.Req["resid"]));
                    StartProps(ctx);
                    GiveProp(a, Num(ctx.Req["resid"]), count, ctx);
                    return null;
                }
            }
            return null;
        }
    
        JObj Recruit() { return config["recruit"] as JObj ?? new JObj(); }

        static long At(object list, long i) { return list is List<object> l && i >= 0 && i < l.Count ? Num(l[(int)i]) : 0; }

        /// <summary>Makes one draw of the tier; gives its follower or souls and returns what the client lists (resid, type 1 follower / 2 souls, count).</summary>
        JObj Draw(Account a, long tier, Ctx ctx, List<JObj> updatedSouls)
        {
            var draws = (Recruit()["draws"] as List<object>)?[(int)tier] as List<object>;
            JObj d = draws == null || draws.Count == 0 ? new JObj() : draws[a.RecruitDraws++ % draws.Count] as JObj;
            var got = new JObj();
            got["resid"] = Num(d["resid"]);
            if (Num(d["follower"]) == 1 && !a.Followers.Exists(f => Num(f["resid"]) == Num(d["resid"])) && !ctx.Out.Has("follower"))
            {
                var f = new JObj();
                f["instid"] = a.NewInstId(); f["resid"] = Num(d["resid"]); f["lv"] = 1; f["position"] = -1;
                a.Followers.Add(f);
                ctx.Out["follower"] = RenderItem("follower", f, ctx);
                ctx.Out["followerInstid"] = f["instid"];
                got["type"] = 1; got["count"] = 1;
                return got;
            }
            JObj soul = a.Souls.Find(x => Num(x["resid"]) == Num(d["resid"]));
            if (soul == null)
            {
                soul = new JObj(); soul["resid"] = Num(d["resid"]); soul["count"] = Num(d["count"]);
                a.Souls.Add(soul);
                if (!ctx.Out.Has("newSoul")) ctx.Out["newSoul"] = soul; else updatedSouls.Add(soul);
            }
            else
            {
                soul["count"] = Num(soul["count"]) + Num(d["count"]);
                if (!updatedSouls.Contains(soul) && ctx.Out["newSoul"] != soul) updatedSouls.Add(soul);
            }
            got["type"] = 2; got["count"] = Num(d["count"]);
            return got;
        }

        string DoRecruit(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj r = Recruit();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), daily = Num(r["freeDaily"]);
            var updated = new List<JObj>();
            switch (action)
            {
                case "recruitInfo":   // 10043
                {
                    var left = new List<object>();
                    for (int t = 0; t < 3; t++) left.Add(Math.Max(0, a.RecruitFreeAt[t] - now));
                    ctx.Out["timeTemp"] = left;
                    ctx.Out["freeCount"] = new List<object> { Math.Max(0, daily - a.RecruitFreeUsed), 0, 0 };
                    return null;
                }
                case "recruitOne":    // 10061 {type}
                {
                    long t = Num(ctx.Req["type"]);
                    if (t < 0 || t > 2) return "badGoods";
                    bool free = now >= a.RecruitFreeAt[t] && (t != 0 || a.RecruitFreeUsed < daily);
                    long cost = At(r["cost"], t);
                    if (!free && Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    if (free) { a.RecruitFreeAt[t] = now + At(r["freeWaitMs"], t); if (t == 0) a.RecruitFreeUsed++; }
                    else a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    JObj got = Draw(a, t, ctx, updated);
                    var shown = new JObj(); shown["resid"] = got["resid"]; shown["flag"] = 1;
                    ctx.Out["soulList"] = new List<object> { shown };
                    ctx.Out["type"] = got["type"]; ctx.Out["soulid"] = got["resid"]; ctx.Out["count"] = got["count"];
                    if (!ctx.Out.Has("followerInstid")) ctx.Out["followerInstid"] = 0;
                    break;
                }
                case "recruitSeries": // 14013 {index}
                {
                    long t = Num(ctx.Req["index"]);
                    if (t < 0 || t > 2) return "badGoods";
                    long cost = At(r["seriesCost"], t);
                    if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    var list = new List<object>();
                    for (int i = 0; i < 10; i++) list.Add(Draw(a, t, ctx, updated));
                    ctx.Out["followerList"] = list;
                    break;
                }
            }
            ctx.Out["updatedSouls"] = RenderList("soul", updated, ctx);
            if (ctx.Out["newSoul"] is JObj ns) ctx.Out["newSoul"] = RenderItem("soul", ns, ctx);
            return null;
        }
    
        JObj Box(object resid) { return (config["boxes"] as JObj)?[Json.Text(resid) ?? ""] as JObj; }

        /// <summary>Opens n of the box: takes them from the bag and gives their items; out.obtained lists what came out.</summary>
        string OpenBox(Account a, object resid, long n, Ctx ctx)
        {
            JObj box = Box(resid);
            if (box == null) return "cannotUse";
            StartProps(ctx);
            if (!TakeProp(a, resid, n, ctx)) return "noProp";
            var got = new List<object>();
            foreach (object o in box["items"] as List<object> ?? new List<object>())
            {
                JObj it = o as JObj;
                long id = Num(it?["resid"]), count = Num(it?["count"]) * n;
                string money = id == 71907 ? "gold" : id == 71910 ? "silver" : null;
                if (money != null) a.Player[money] = Num(a.Player[money]) + count;
                else GiveProp(a, id, count, ctx);
                var g = new JObj(); g["resid"] = id; g["count"] = count; got.Add(g);
            }
            ctx.Out["useType"] = 1;   // the client lists what came out (Drop6)
            ctx.Out["obtained"] = got;
            return null;
        }

        string DoBag(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            switch (action)
            {
                case "seriesOpen":   // 14014 {resid}: ten at once
                    return OpenBox(a, ctx.Req["resid"], 10, ctx);
                case "boxPreview":   // 10229 {resid}: the box's preview id
                {
                    var items = new List<object>();
                    JObj boxes = config["boxes"] as JObj ?? new JObj();
                    foreach (string k in boxes.Keys)
                        if (boxes[k] is JObj b && Num(b["id"]) == Num(ctx.Req["resid"]))
                            foreach (object o in b["items"] as List<object> ?? new List<object>())
                            { var i = new JObj(); i["itemId"] = Num((o as JObj)?["resid"]); i["itemCount"] = Num((o as JObj)?["count"]); items.Add(i); }
                    if (items.Count == 0) return "cannotUse";
                    ctx.Out["itemList"] = items;
                    return null;
                }
            }
            return null;
        }
    }
}
