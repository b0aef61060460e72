// Part of the stand-in for the game's servers (plain, local): the training hub's Sword Tomb ranking. Its per-run state
// is kept in the account (SwordRanks: the ranking from replies.json "swordTomb", the player's own row at selfrank with
// the silver it has stored). 10039 tells the ranking, the fights left and the silver a rank earns; looking at a row
// (10292 {idx}) tells that player's silver and worth; collecting (10290) moves the own row's silver to the player
// (pushed as 10500, the ranking again as 11170). A fight (10280 {idx}) against a higher row takes one of the day's
// fights, or once they are gone one of extraCount bought fights for extraGold gold each (10293 tells how many and the
// price); the player wins against a rival at most winLevels levels above him: the two rows trade ranks and he gets
// winSilver silver (the battle as 11000 from "rivalBattles", its end 10810, the ranking 11170, the player 10500). A rival's lineup (10291
// {idx}) comes from "lineups" by name. A row that isn't there or isn't above the player, no fight left and nothing
// stored are refused.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        sealed class SwordState { public long SelfRank, Fights, Bought; }

        readonly ConditionalWeakTable<Account, SwordState> swords = new ConditionalWeakTable<Account, SwordState>();

        string DoSwordTomb(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj cfg = config["swordTomb"] as JObj ?? new JObj();
            if (a.SwordRanks == null)
            {
                a.SwordRanks = new List<object>();
                foreach (object r in cfg["ranklist"] as List<object> ?? new List<object>())
                {
                    var row = new JObj();
                    foreach (string k in ((JObj)r).Keys) row[k] = ((JObj)r)[k];
                    if (Num(row["rank"]) == Num(cfg["selfrank"])) { row["name"] = a.Name; row["lv"] = a.Player["lv"]; }
                    a.SwordRanks.Add(row);
                }
            }
            SwordState st = swords.GetValue(a, _ => new SwordState { SelfRank = Num(cfg["selfrank"]), Fights = Num(cfg["remaincount"]) });
            JObj self = a.SwordRanks.Find(r => Num(((JObj)r)["rank"]) == st.SelfRank) as JObj;
            switch (action)
            {
                case "swordRush":        // 10280 {idx}
                {
                    long idx = Num(ctx.Req["idx"]);
                    if (idx < 0 || idx >= a.SwordRanks.Count) return "badRank";
                    var rival = (JObj)a.SwordRanks[(int)idx];
                    if (rival == self || Num(rival["rank"]) > st.SelfRank) return "badRank";
                    if (st.Fights > 0) st.Fights--;
                    else
                    {
                        if (st.Bought >= Num(cfg["extraCount"])) return "noSwordFights";
                        if (Num(a.Player["gold"]) < Num(cfg["extraGold"])) return "notEnoughGold";
                        a.Player["gold"] = Num(a.Player["gold"]) - Num(cfg["extraGold"]);
                        st.Bought++;
                    }
                    bool won = Num(rival["lv"]) <= Num(a.Player["lv"]) + Num(cfg["winLevels"]);
                    long silver = won ? Num(cfg["winSilver"]) : 0;
                    RivalBattle(ctx, won, (cfg["lineups"] as JObj ?? new JObj())[Json.Text(rival["name"])] as List<object>, Num(rival["lv"]));
                    ctx.Out["obtainSilver"] = silver;
                    ctx.Out["rivalName"] = rival["name"];
                    if (won)
                    {
                        long rivalRank = Num(rival["rank"]);
                        rival["rank"] = st.SelfRank;
                        self["rank"] = rivalRank;
                        st.SelfRank = rivalRank;
                        a.SwordRanks.Sort((x, y) => Num(((JObj)x)["rank"]).CompareTo(Num(((JObj)y)["rank"])));
                        a.Player["silver"] = Num(a.Player["silver"]) + silver;
                    }
                    break;
                }
                case "swordExtra":       // 10293: the fights left to buy and their price
                    ctx.Out["extraCount"] = Num(cfg["extraCount"]) - st.Bought;
                    ctx.Out["extraGold"] = cfg["extraGold"];
                    break;
                case "swordLineup":      // 10291 {idx}: the row's lineup
                {
                    long idx = Num(ctx.Req["idx"]);
                    if (idx < 0 || idx >= a.SwordRanks.Count) return "badRank";
                    var lineup = (cfg["lineups"] as JObj ?? new JObj())[Json.Text(((JObj)a.SwordRanks[(int)idx])["name"])];
                    if (lineup == null) return "badRank";
                    ctx.Out["atlist"] = lineup;
                    break;
                }
                case "swordLook":        // 10292 {idx}: the row of the window's list
                {
                    long idx = Num(ctx.Req["idx"]);
                    if (idx < 0 || idx >= a.SwordRanks.Count) return "badRank";
                    var row = (JObj)a.SwordRanks[(int)idx];
                    ctx.Out["lookName"] = row["name"];
                    ctx.Out["lookSilver"] = row["silver"];
                    ctx.Out["worth"] = Num(row["lv"]) * 100;
                    break;
                }
                case "swordCollect":     // 10290
                {
                    long silver = self == null ? 0 : Num(self["silver"]);
                    if (silver <= 0) return "nothingToClaim";
                    self["silver"] = 0;
                    a.Player["silver"] = Num(a.Player["silver"]) + silver;
                    ctx.Out["obtainGold"] = silver;
                    break;
                }
            }
            ctx.Out["selfrank"] = st.SelfRank;
            ctx.Out["remaincount"] = st.Fights;
            ctx.Out["perSilver"] = cfg["perSilver"];
            ctx.Out["maxSilver"] = cfg["maxSilver"];
            ctx.Out["ranklist"] = a.SwordRanks;
            return null;
        }
    }
}
