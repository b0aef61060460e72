// Part of the stand-in for the game's servers (plain, local): the adventure window. 12100 names the tabs on
// offer; the God of Wealth (11110 info, 11120 a blessing) takes the blessing's price in gold and gives gold back
// while blessings are left today; the level awards (11210 info, 11220 {index}, 1-based) give each award's gold
// once, from the level it names. The amounts come from replies.json "adventure"; the gold goes out as 10500.
// A blessing beyond the gold or the count and an award taken already or above the level are refused.
// Meals (10302 info, 10301 eat) give "meal".energy once at lunch (12-14 h) and once at dinner (18-20 h) of a
// day, by this machine's clock as the client's; eating outside those hours or twice is refused.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        sealed class AdventureState { public int Blessings; public HashSet<int> AwardsTaken = new HashSet<int>(); public DateTime Lunch, Dinner; }
        readonly ConditionalWeakTable<Account, AdventureState> adventure = new ConditionalWeakTable<Account, AdventureState>();

        string DoAdventure(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            AdventureState s = adventure.GetOrCreateValue(a);
            JObj cfg = config["adventure"] as JObj ?? new JObj(), fortune = cfg["fortune"] as JObj ?? new JObj();
            var costs = fortune["costs"] as List<object> ?? new List<object>();
            var awards = cfg["levelAwards"] as List<object> ?? new List<object>();
            DateTime now = DateTime.Now;
            switch (action)
            {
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
            return null;
        }
    }
}
