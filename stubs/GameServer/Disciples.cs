// Part of the stand-in for the game's servers (plain, local): what the disciple requests change in the per-run
// account state. Recruiting (10060) takes the souls a follower needs (replies.json "disciples".summon, as the
// client's Follower table says) and adds the follower: the soul is updated (10530) or, used up, deleted (10520),
// and the follower pushed as added (10540). Breaking through (10050) takes the souls of the next step
// ("disciples".flyup) and raises flyUp (10560). Training ("training"): 10075 shows the hero's stats, 10080 pays
// pills or gold and rolls new training stats (the next of "rolls"), 10081 keeps the last roll (10560). Inheritance (10070, "inherit") takes a medicine, moves the exp of a
// hero out of the lineup to another (10560) and lets the first go (10550). A request the state does not allow is refused with an errorcode.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        JObj Disciples(string key) { return (config["disciples"] as JObj)?[key] as JObj; }

        string DoDisciple(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj req = ctx.Req;
            switch (action)
            {
                case "recruit":   // 10060 {resid}
                {
                    string resid = Json.Text(req["resid"]);
                    JObj soul = a.Souls.Find(s => Json.Text(s["resid"]) == resid);
                    long need = Num(Disciples("summon")?[resid ?? ""]);
                    if (soul == null || need <= 0) return "badFollower";
                    if (a.Followers.Exists(f => Json.Text(f["resid"]) == resid)) return "followerOwned";
                    if (Num(soul["count"]) < need) return "notEnoughSouls";
                    soul["count"] = Num(soul["count"]) - need;
                    var deleted = new List<object>();
                    var updated = new List<JObj>();
                    if (Num(soul["count"]) == 0) { a.Souls.Remove(soul); deleted.Add(soul["resid"]); }
                    else updated.Add(soul);
                    var f = new JObj();
                    f["instid"] = a.NewInstId();
                    f["resid"] = soul["resid"];
                    f["lv"] = 1;
                    f["position"] = -1;
                    a.Followers.Add(f);
                    ctx.Out["follower"] = RenderItem("follower", f, ctx);
                    ctx.Out["deletedSouls"] = deleted;
                    ctx.Out["updatedSouls"] = RenderList("soul", updated, ctx);
                    return null;
                }
                case "breakOut":  // 10050 {instid}
                {
                    JObj f = Follower(a, req["instid"]);
                    JObj rule = f == null ? null : (Disciples("flyup")?[Json.Text(f["resid"]) ?? ""] as JObj);
                    if (rule == null) return "badFollower";
                    long step = Num(f["flyUp"]);
                    var needs = rule["need"] as List<object>;
                    if (needs == null || step >= needs.Count) return "maxBreakOut";
                    JObj soul = a.Souls.Find(s => Json.Text(s["resid"]) == Json.Text(rule["soul"]));
                    long need = Num(needs[(int)step]);
                    if (need > 0 && (soul == null || Num(soul["count"]) < need)) return "notEnoughSouls";
                    var deleted = new List<object>();
                    var updated = new List<JObj>();
                    if (need > 0)
                    {
                        soul["count"] = Num(soul["count"]) - need;
                        if (Num(soul["count"]) == 0) { a.Souls.Remove(soul); deleted.Add(soul["resid"]); }
                        else updated.Add(soul);
                    }
                    f["flyUp"] = step + 1;
                    ctx.Out["followers"] = RenderList("follower", new List<JObj> { f }, ctx);
                    ctx.Out["deletedSouls"] = deleted;
                    ctx.Out["updatedSouls"] = RenderList("soul", updated, ctx);
                    return null;
                }
                case "trainInfo": // 10075 {instid}: the hero's stats and the potential he has used
                {
                    JObj f = Follower(a, req["instid"]);
                    if (f == null) return "badFollower";
                    var shown = RenderItem("follower", f, ctx) as JObj;
                    ctx.Out["hp"] = shown?["hp"];
                    ctx.Out["attack"] = shown?["att"];
                    ctx.Out["defense"] = shown?["def"];
                    ctx.Out["intellect"] = shown?["agi"];
                    ctx.Out["potential"] = Num(f["potential"]);
                    return null;
                }
                case "train":     // 10080 {instid,type}: pays in pills (type 0) or gold (1, 2) and rolls new training stats, kept by 10081
                {
                    JObj f = Follower(a, req["instid"]);
                    JObj rule = Training();
                    var rolls = rule?["rolls"] as List<object>;
                    if (f == null || rolls == null || rolls.Count == 0) return "badFollower";
                    long type = Num(req["type"]);
                    StartProps(ctx);
                    if (type == 0)
                    {
                        long pills = (long)Math.Ceiling(Num(f["lv"]) / 5.0 + 5);   // the client's GetTrainImmortalityNum
                        if (!TakeProp(a, rule["pill"], pills, ctx)) return "notEnoughPills";
                    }
                    else
                    {
                        var gold = rule["gold"] as List<object>;
                        if (gold == null || type >= gold.Count) return "badFollower";
                        if (Num(a.Player["gold"]) < Num(gold[(int)type])) return "notEnoughGold";
                        a.Player["gold"] = Num(a.Player["gold"]) - Num(gold[(int)type]);
                    }
                    long n = Num(f["rolls"]);
                    f["rolls"] = n + 1;
                    var roll = rolls[(int)(n % rolls.Count)] as JObj;
                    var pending = new JObj();
                    foreach (string k in new[] { "hp", "attack", "defense", "intellect" }) pending[k] = Num(roll?[k]);
                    pending["potential"] = Num(f["potential"]) + Num(roll?["potential"]);
                    f["pending"] = pending;
                    foreach (string k in pending.Keys) ctx.Out[k] = pending[k];
                    return null;
                }
                case "trainKeep": // 10081 {instid}: the last roll becomes the hero's training stats
                {
                    JObj f = Follower(a, req["instid"]);
                    if (f == null) return "badFollower";
                    var pending = f["pending"] as JObj;
                    if (pending == null) return "nothingToKeep";
                    f["trainHp"] = pending["hp"];
                    f["trainAttack"] = pending["attack"];
                    f["trainDefense"] = pending["defense"];
                    f["trainIntellect"] = pending["intellect"];
                    f["potential"] = pending["potential"];
                    f.Remove("pending");
                    ctx.Out["followers"] = RenderList("follower", new List<JObj> { f }, ctx);
                    return null;
                }
                case "inherit":   // 10070 {srcid,targetid,prop}: srcid leaves and passes his exp (times the medicine's rate) to targetid
                {
                    JObj src = Follower(a, req["srcid"]), target = Follower(a, req["targetid"]);
                    var rule = config["inherit"] as JObj;
                    if (src == null || target == null || src == target || Pos(src) >= 0 || Num(src["lv"]) <= 1 || rule == null) return "badFollower";
                    var rates = rule["rates"] as JObj;
                    string med = Json.Text(req["prop"]) ?? "";
                    if (rates?[med] == null) return "noMedicine";
                    long cap = Num(a.Player["lv"]) + 10;
                    if (Num(target["lv"]) >= cap) return "levelCap";
                    StartProps(ctx);
                    if (!TakeProp(a, med, 1, ctx)) return "noMedicine";
                    long moved = (long)Math.Floor((ExpBelow(src, Num(src["lv"])) + Num(src["curexp"])) * double.Parse(Json.Text(rates[med]), System.Globalization.CultureInfo.InvariantCulture));
                    long total = ExpBelow(target, Num(target["lv"])) + Num(target["curexp"]) + moved;
                    long lv = 1;
                    while (lv < cap && ExpBelow(target, lv + 1) <= total) lv++;
                    target["lv"] = lv;
                    target["curexp"] = Math.Min(total - ExpBelow(target, lv), LevelExp(target, lv));
                    a.Followers.Remove(src);
                    foreach (var l in new[] { a.Equips, a.Skills }) foreach (var o in l) if (Json.Text(o["follower"]) == Json.Text(src["instid"])) o["follower"] = 0;
                    ctx.Out["deletedFollowers"] = new List<object> { src["instid"] };
                    ctx.Out["followers"] = RenderList("follower", new List<JObj> { target }, ctx);
                    return null;
                }
            }
            return null;
        }

        /// <summary>The exp from level lv to lv + 1: the "inherit".levelExp of the hero x lv (the client's Level table for his quality).</summary>
        long LevelExp(JObj follower, long lv)
        {
            return Num(((config["inherit"] as JObj)?["levelExp"] as JObj)?[Json.Text(follower["resid"]) ?? ""]) * lv;
        }

        long ExpBelow(JObj follower, long lv)
        {
            long n = 0;
            for (long i = 1; i < lv; i++) n += LevelExp(follower, i);
            return n;
        }

        JObj Training() { return config["training"] as JObj; }

        /// <summary>Sets the prop lists a reply may push (10630 added, 10650 updated, 10640 deleted), empty until a prop changes.</summary>
        static void StartProps(Ctx ctx)
        {
            ctx.Out["addedProps"] = new List<object>();
            ctx.Out["updatedProps"] = new List<object>();
            ctx.Out["deletedProps"] = new List<object>();
        }

        /// <summary>Takes n of a prop from the bag; false (and nothing taken) if the bag holds fewer.</summary>
        bool TakeProp(Account a, object resid, long n, Ctx ctx)
        {
            JObj p = a.Props.Find(x => Json.Text(x["resid"]) == Json.Text(resid));
            if (p == null || Num(p["count"]) < n) return false;
            p["count"] = Num(p["count"]) - n;
            if (Num(p["count"]) == 0) { a.Props.Remove(p); ((List<object>)ctx.Out["deletedProps"]).Add(p["resid"]); }
            else ((List<object>)ctx.Out["updatedProps"]).Add(RenderItem("soul", p, ctx));
            return true;
        }

        /// <summary>Adds n of a prop to the bag.</summary>
        void GiveProp(Account a, object resid, long n, Ctx ctx)
        {
            JObj p = a.Props.Find(x => Json.Text(x["resid"]) == Json.Text(resid));
            if (p != null) { p["count"] = Num(p["count"]) + n; ((List<object>)ctx.Out["updatedProps"]).Add(RenderItem("soul", p, ctx)); return; }
            p = new JObj();
            p["resid"] = resid;
            p["count"] = n;
            a.Props.Add(p);
            ((List<object>)ctx.Out["addedProps"]).Add(RenderItem("soul", p, ctx));
        }
    }
}
