// Part of the stand-in for the game's servers (plain, local): the landing awards and the daily card flip. What
// they change is kept in the per-run account state: the days of the month signed (14108), the open-server gift
// days claimed (14104), the rebate milestones drawn (10227) and the card flips left (10028). Rewards of gold
// (71907) and silver (71910) go into the player and are pushed as 10500. The amounts come from replies.json
// "landing"; a claim the state does not allow is refused with an errorcode.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        JObj Landing(string key) { return (config["landing"] as JObj)?[key] as JObj; }

        static long Num(object v) { long n; return Json.TryLong(v, out n) ? n : 0; }

        /// <summary>Gives money rewards to the player (gold 71907, silver 71910).</summary>
        static void Give(Account a, object resid, object count)
        {
            string field = Num(resid) == 71907 ? "gold" : Num(resid) == 71910 ? "silver" : null;
            if (field != null) a.Player[field] = Num(a.Player[field]) + Num(count);
        }

        string DoLanding(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj req = ctx.Req;
            DateTime today = DateTime.Now;
            int days = DateTime.DaysInMonth(today.Year, today.Month);
            JObj sign = Landing("sign"), gift = Landing("openGift"), rebate = Landing("rebate");
            var rebateItems = rebate?["items"] as List<object> ?? new List<object>();
            switch (action)
            {
                case "daySign":   // 14108 {day, type}: type 1 today (day 0: the full-month bonus), type 2 a past day for gold
                {
                    long day = Num(req["day"]), type = Num(req["type"]);
                    if (a.SignedDays.Contains((int)day)) return "alreadyClaimed";
                    bool ok = type == 1 && (day == today.Day || (day == 0 && a.SignedDays.Count >= days));
                    if (type == 2 && day >= 1 && day < today.Day)
                    {
                        long cost = Num(sign?["makeUpCost"]);
                        if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                        a.Player["gold"] = Num(a.Player["gold"]) - cost;
                        a.Player["totalconsume"] = Num(a.Player["totalconsume"]) + cost;   // what the rebate (type 2) counts
                        ok = true;
                    }
                    if (!ok) return "badDay";
                    a.SignedDays.Add((int)day);
                    var reward = sign?["reward"] as JObj ?? new JObj();
                    Give(a, reward["resid"], reward["count"]);
                    ctx.Out["resid"] = reward["resid"]; ctx.Out["count"] = reward["count"];
                    break;
                }
                case "openGift":  // 14104: one day's gift a day, for openDays days
                {
                    if (a.OpenGiftDate == today.Date) return "alreadyClaimed";
                    if (a.OpenGiftDays >= Num(gift?["openDays"])) return "badDay";
                    a.OpenGiftDays++;
                    a.OpenGiftDate = today.Date;
                    var reward = gift?["reward"] as JObj ?? new JObj();
                    Give(a, reward["resid"], reward["count"]);
                    break;
                }
                case "rebate":    // 10227 {instid, type}: a milestone reached and not drawn yet
                {
                    JObj item = rebateItems.Find(o => o is JObj j && Num(j["instid"]) == Num(req["instid"])) as JObj;
                    if (item == null || Num(req["type"]) != Num(rebate["type"])) return "badRebate";
                    if (a.RebatesDrawn.Contains((int)Num(item["instid"]))) return "alreadyClaimed";
                    if (Consume(a, rebate) < Num(item["maxGold"])) return "badRebate";
                    a.RebatesDrawn.Add((int)Num(item["instid"]));
                    var ids = item["ids"] as List<object>; var counts = item["counts"] as List<object>;
                    for (int i = 0; ids != null && i < ids.Count; i++) Give(a, ids[i], counts[i]);
                    break;
                }
                case "luckCard":  // 10028 {index}: turns a card while flips are left; the last one shows all
                {
                    long index = Num(req["index"]);
                    var deck = Landing("luck")?["cards"] as List<object> ?? new List<object>();
                    if (a.LuckCount <= 0) return "alreadyClaimed";
                    if (index < 0 || index >= deck.Count) return "badDay";
                    a.LuckCount--;
                    var list = new List<object>(deck);
                    list.RemoveAt(0);
                    list.Insert((int)index, deck[0]);
                    var won = (JObj)deck[0];
                    Give(a, won["resid"], won["count"]);
                    ctx.Out["card"] = new List<object> { index, won["resid"], won["count"] };
                    ctx.Out["lucklist"] = a.LuckCount == 0 ? list : new List<object>();
                    break;
                }
            }
            // What the info replies (14107, 14103, 10225, 10226) and the replies above read.
            var signInfo = new List<object>();
            var needCount = new List<object>();
            for (int d = 1; d <= days; d++) { signInfo.Add(a.SignedDays.Contains(d) ? 1 : 0); needCount.Add(Num(sign?["makeUpCost"])); }
            signInfo.Add(a.SignedDays.Contains(0) ? 1 : 0);
            ctx.Out["signInfo"] = signInfo;
            ctx.Out["needCount"] = needCount;
            ctx.Out["giftGet"] = a.OpenGiftDate == today.Date ? 1 : 0;
            ctx.Out["giftDay"] = a.OpenGiftDays;
            ctx.Out["rebateType"] = Num(rebate?["type"]);
            ctx.Out["rebateEnd"] = DateTimeOffset.UtcNow.AddDays(Num(rebate?["days"])).ToUnixTimeMilliseconds();
            ctx.Out["consume"] = Consume(a, rebate);
            var info = new List<object>();
            bool canDraw = false;
            foreach (object o in rebateItems)
            {
                var j = (JObj)o;
                var r = new JObj();
                foreach (string k in j.Keys) r[k] = j[k];
                bool drawn = a.RebatesDrawn.Contains((int)Num(j["instid"]));
                r["isDrawed"] = drawn ? 1 : 0;
                canDraw |= !drawn && Consume(a, rebate) >= Num(j["maxGold"]);
                info.Add(r);
            }
            ctx.Out["itemInfo"] = info;
            ctx.Out["signDot"] = a.SignedDays.Contains(today.Day) ? 0 : 1;
            ctx.Out["giftDot"] = a.OpenGiftDate == today.Date || a.OpenGiftDays >= Num(gift?["openDays"]) ? 0 : 1;
            ctx.Out["rebateDot"] = canDraw ? 1 : 0;
            ctx.Out["luckcount"] = a.LuckCount;
            return null;
        }

        /// <summary>Type 1 counts what the player charged, type 2 what the player spent.</summary>
        static long Consume(Account a, JObj rebate)
        {
            return Num(a.Player[Num(rebate?["type"]) == 1 ? "totalmoney" : "totalconsume"]);
        }
    }
}
