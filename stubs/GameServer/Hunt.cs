// Part of the stand-in for the game's servers (plain, local): the training hub's slave hunt ("hunt" in replies.json).
// Per account: the wish (running or not, when it began), the wish value, the reward chest list and four prisoner
// slots. 10040 tells it all; 14010 begins a wish (hopeTime: the wish's length); 14009 draws another reward list for
// refreshGold gold; 14011 gives the rewards once the wish has run out (or the value is full) and ends the wish;
// 10310 lists the players to hunt (type 1: a paid refresh, level x 50 silver); 10311 {slaveIdx: the slot, idx: the
// player} asks what a catch costs (type 1: silver, with the player's name); 10320 catches the player into the slot
// for level x 50 silver (the slot pushed as 10830, the silver as 10500); 14012 {index} releases a prisoner. A player
// held prisoner (Hunt.Master, set by a hunter elsewhere; replies.json accounts[].huntMaster: name, lv) is told his
// master (10040: master, masterName) and resists (10321): the battle (11000 from "rivalBattles") is won when the
// master is no higher in level, and frees him (10830).
// Refused: a second wish, a claim before the wish is done or with no wish, a catch with no wish, into a held slot or
// of no such player, too little gold or silver, releasing an empty slot, resisting while free.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>An account's slave hunt (Account.Hunt).</summary>
    public sealed class HuntState
    {
        public bool Wish;
        public DateTime WishStart;
        public long Grow;
        public int RewardList;
        public JObj[] Slots = new JObj[4];
        public JObj Master;   // name, lv: the hunter who holds the player prisoner (caught elsewhere), null while free
    }

    public sealed partial class GameServerStandIn
    {
        JObj HuntCfg() { return config["hunt"] as JObj ?? new JObj(); }

        long HuntLeftMs(HuntState h)
        {
            long total = Num(HuntCfg()["hopeTime"]);
            if (!h.Wish) return total;
            return Math.Max(0, total - (long)(DateTime.Now - h.WishStart).TotalMilliseconds);
        }

        string DoHunt(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj cfg = HuntCfg();
            HuntState h = a.Hunt;
            var players = cfg["players"] as List<object> ?? new List<object>();
            var rewardLists = cfg["rewards"] as List<object> ?? new List<object>();
            long silverCost = Num(a.Player["lv"]) * 50;
            switch (action)
            {
                case "huntInfo":      // 10040
                    break;
                case "huntWish":      // 14010
                    if (h.Wish) return "wishRunning";
                    h.Wish = true;
                    h.WishStart = DateTime.Now;
                    break;
                case "huntRewards":   // 14009
                {
                    long cost = Num(cfg["refreshGold"]);
                    if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    h.RewardList = (h.RewardList + 1) % Math.Max(1, rewardLists.Count);
                    break;
                }
                case "huntClaim":     // 14011
                {
                    if (!h.Wish || HuntLeftMs(h) > 0 && h.Grow < 533328) return "wishNotDone";
                    var got = rewardLists.Count > 0 ? rewardLists[h.RewardList] as List<object> : new List<object>();
                    foreach (object r in got) if (r is JObj o) Give(a, o["resid"], o["count"]);
                    ctx.Out["got"] = got;
                    h.Wish = false;
                    h.Grow = 0;
                    break;
                }
                case "huntList":      // 10310 {type}
                    if (Num(ctx.Req["type"]) == 1)
                    {
                        if (Num(a.Player["silver"]) < silverCost) return "notEnoughSilver";
                        a.Player["silver"] = Num(a.Player["silver"]) - silverCost;
                    }
                    break;
                case "huntJudge":     // 10311 {slaveIdx, idx}
                case "huntCatch":     // 10320 {slaveIdx, idx}
                {
                    long slot = Num(ctx.Req["slaveIdx"]), who = Num(ctx.Req["idx"]);
                    if (!h.Wish || HuntLeftMs(h) <= 0) return "noWish";
                    if (slot < 0 || slot > 3 || h.Slots[slot] != null || who < 0 || who >= players.Count) return "badSlave";
                    var p = players[(int)who] as JObj;
                    ctx.Out["name"] = p["name"];
                    if (action == "huntJudge") break;
                    if (Num(a.Player["silver"]) < silverCost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - silverCost;
                    var s = new JObj();
                    s["used"] = 1; s["name"] = p["name"]; s["lv"] = p["lv"]; s["gain"] = cfg["gain"]; s["worth"] = p["worth"];
                    h.Slots[slot] = s;
                    RivalBattle(ctx, true, p["heads"] as List<object>, Num(p["lv"]));
                    break;
                }
                case "huntResist":    // 10321: the prisoner fights his master, and is free when the master is no higher in level
                {
                    if (h.Master == null) return "notPrisoner";
                    bool won = Num(h.Master["lv"]) <= Num(a.Player["lv"]);
                    RivalBattle(ctx, won, h.Master["heads"] as List<object>, Num(h.Master["lv"]));
                    if (won) h.Master = null;
                    break;
                }
                case "huntRelease":   // 14012 {index}
                {
                    long i = Num(ctx.Req["index"]);
                    if (i < 0 || i > 3 || h.Slots[i] == null) return "badSlave";
                    h.Slots[i] = null;
                    break;
                }
            }
            ctx.Out["master"] = h.Master == null ? 0 : 1;
            ctx.Out["masterName"] = h.Master == null ? "" : h.Master["name"];
            ctx.Out["wish"] = h.Wish ? 1 : 0;
            ctx.Out["hopeTime"] = HuntLeftMs(h);
            ctx.Out["growvalue"] = h.Grow;
            ctx.Out["prop"] = rewardLists.Count > 0 ? rewardLists[h.RewardList] : new List<object>();
            var slaves = new List<object>();
            foreach (JObj s in h.Slots)
            {
                if (s != null) { slaves.Add(s); continue; }
                var empty = new JObj();
                empty["used"] = 0;
                slaves.Add(empty);
            }
            ctx.Out["slavelist"] = slaves;
            ctx.Out["players"] = players;
            return null;
        }
    }
}
