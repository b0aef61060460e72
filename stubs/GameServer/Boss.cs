// Part of the stand-in for the game's servers (plain, local): the world boss ("boss" in replies.json). On the game
// server 10220 tells today's bosses (battleList), which one is up (count) and the fight's times (it began a minute
// ago), 10251 the last boss fought (bossid, no finisher yet) and 10221 the boss server's address (this stand-in's
// boss port). On the boss server (10222 binds the connection to the player: bindPlayer) an attack (10230) deals the
// hit to the boss's shared blood, counts the player's hits and damage, gives the hit's silver (10500) and starts
// the rest minute; the fight is pushed as 11000 and the blood and ranking as 10231; the hit that empties the blood
// gives topReward, told as the top ten's reward (10241), and ends the boss (10252). A revive (10250, reviveGold
// gold) or a strong revive (10240, strongReviveGold) ends the rest at once. Refused: an attack while resting, a
// revive while not resting, too little gold. The fight (Battles.cs) fields the main lineup against the boss's
// monster with the blood it had. A dead boss stays dead for the run: 10220 tells the next boss a day after the kill
// (flag 1, its start), 10251 the finisher (dead 1, his damage, the box), and attacks and revives are refused.
// The suppress event ("suppress"): 14042 {type} tells the player's damage so far, the fights left today, the
// cooldown and the ranking of that country; a fight (14044 {type}) takes one of the day's fights, adds its damage
// and silver, starts the cooldown and pushes the battle (11000: the country's lineup against the rebels' monster)
// and its result (14046). Refused: no fights left, a fight in the cooldown, a country other than 1-4.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        sealed class BossState
        {
            public long Hits, Damage, Revives;
            public DateTime RestUntil;
        }

        readonly ConditionalWeakTable<Account, BossState> bossFighters = new ConditionalWeakTable<Account, BossState>();
        long bossBlood = -1, bossNext;   // bossNext: unix ms of the next boss once this one is dead, else 0
        Account bossKiller;

        sealed class SuppressState { public long Left = -1, Hurt; public DateTime CoolUntil; }
        readonly ConditionalWeakTable<Account, SuppressState> suppressors = new ConditionalWeakTable<Account, SuppressState>();

        string DoSuppress(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj cfg = config["suppress"] as JObj ?? new JObj();
            SuppressState st = suppressors.GetValue(a, _ => new SuppressState());
            if (st.Left < 0) st.Left = Num(cfg["times"]);
            long type = Num(ctx.Req["type"]);
            if (type < 1 || type > 4) return "badCountry";
            if (action == "suppressFight")   // 14044 {type}
            {
                if (st.Left < 1) return "noSuppressLeft";
                if (DateTime.Now < st.CoolUntil) return "suppressCooling";
                st.Left--;
                st.Hurt += Num(cfg["hurt"]);
                st.CoolUntil = DateTime.Now.AddMilliseconds(Num(cfg["coolMs"]));
                a.Player["silver"] = Num(a.Player["silver"]) + Num(cfg["silver"]);
                ctx.Out["hurtValue"] = cfg["hurt"];
                ctx.Out["battle"] = Battle(Lineup(a, ExtraLineup(a, type)), Rivals(new List<object> { cfg["monster"] }, 1), true, 1, 1);
                ctx.Out["silver"] = cfg["silver"];
            }
            long cool = (long)Math.Max(0, (st.CoolUntil - DateTime.Now).TotalMilliseconds);
            ctx.Out["hurtRecord"] = st.Hurt;
            ctx.Out["totalTime"] = cfg["times"];
            ctx.Out["usableTime"] = st.Left;
            ctx.Out["delayTime"] = cool;
            var ranks = new List<object>();
            foreach (object r in cfg["rivals"] as List<object> ?? new List<object>()) ranks.Add(r);
            if (st.Hurt > 0)
            {
                var me = new JObj();
                me["areaId"] = a.Area; me["colorCode"] = "FFFFFF"; me["hurtValue"] = st.Hurt; me["playerId"] = a.PlayerId; me["name"] = a.Name ?? string.Empty;
                ranks.Add(me);
            }
            ranks.Sort((x, y) => Num(((JObj)y)["hurtValue"]).CompareTo(Num(((JObj)x)["hurtValue"])));
            for (int i = 0; i < ranks.Count; i++) { var r = new JObj(); foreach (string k in ((JObj)ranks[i]).Keys) r[k] = ((JObj)ranks[i])[k]; r["rank"] = i + 1; ranks[i] = r; }
            ctx.Out["ranklist"] = ranks;
            return null;
        }

        string DoBoss(string action, Ctx ctx)
        {
            JObj cfg = config["boss"] as JObj ?? new JObj();
            long total = Num(cfg["blood"]);
            if (bossBlood < 0) bossBlood = total;
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            ctx.Out["enterTime"] = now;
            ctx.Out["startTime"] = bossNext > 0 ? bossNext : now - 60000;
            ctx.Out["flag"] = bossNext > 0 ? 1 : 0;
            Account a = Need(ctx);
            BossState b = bossFighters.GetValue(a, _ => new BossState());
            bool resting = DateTime.Now < b.RestUntil;
            var killer = new JObj();   // 10251: who finished the boss, once dead
            ctx.Out["bossCase"] = bossKiller == null ? new List<object>() : new List<object> { killer };
            if (bossKiller != null)
            {
                killer["name"] = bossKiller.Name ?? string.Empty; killer["level"] = bossKiller.Player["lv"]; killer["dead"] = 1;
                killer["totalHp"] = bossFighters.GetValue(bossKiller, _ => new BossState()).Damage; killer["boxid"] = cfg["box"];
            }
            if (bossNext > 0 && action != "bossInfo" && action != "bossCase") return "bossOver";
            switch (action)
            {
                case "bossRush":          // 10230
                {
                    if (resting) return "bossResting";
                    long hit = Math.Min(Num(cfg["hit"]), bossBlood);
                    Fighter boss = NewFighter(cfg["monster"], 1, 1);
                    boss.Hp = boss.Total = bossBlood;
                    bossBlood -= hit;
                    ctx.Out["battle"] = Battle(Lineup(a, a.Followers), new List<Fighter> { boss }, bossBlood <= 0, -1, 1, hit);
                    b.Hits++;
                    b.Damage += hit;
                    b.RestUntil = DateTime.Now.AddMinutes(1);
                    var reward = cfg["reward"] as List<object> ?? new List<object>();
                    foreach (object r in reward) if (r is JObj o) Give(a, o["resid"], o["count"]);
                    ctx.Out["reward"] = reward;
                    if (bossBlood > 0) { ctx.Out["alive"] = 1; break; }
                    ctx.Out["killed"] = 1;   // the last hit: the top ten's reward (10241; one fighter here, so rank 1), the boss over (10252)
                    bossNext = now + 86400000;
                    bossKiller = a;
                    foreach (object r in cfg["topReward"] as List<object> ?? new List<object>()) if (r is JObj o) Give(a, o["resid"], o["count"]);
                    ctx.Out["topReward"] = cfg["topReward"];
                    break;
                }
                case "bossRevive":        // 10250
                case "bossStrongRevive":  // 10240
                {
                    if (!resting) return "notResting";
                    long cost = Num(cfg[action == "bossRevive" ? "reviveGold" : "strongReviveGold"]);
                    if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    b.Revives++;
                    b.RestUntil = DateTime.MinValue;
                    break;
                }
            }
            ctx.Out["count"] = b.Hits;
            ctx.Out["hitboss"] = b.Damage;
            ctx.Out["revive"] = b.Revives;
            var me = new JObj();
            me["name"] = a.Name ?? string.Empty; me["count"] = b.Hits; me["beatBlood"] = b.Damage; me["resid"] = 73203;
            var rank = new JObj();
            rank["name"] = a.Name ?? string.Empty; rank["level"] = a.Player["lv"]; rank["totalHeat"] = b.Damage;
            ctx.Out["beatList"] = new List<object> { me };
            ctx.Out["heatRank"] = b.Hits > 0 ? new List<object> { rank } : new List<object>();
            ctx.Out["totalBossBlood"] = total;
            ctx.Out["bossBlood"] = bossBlood;
            return null;
        }
    }
}
