// Part of the stand-in for the game's servers (plain, local): the training hub's Sword Tomb ranking. Its per-run state
// is kept in the account (SwordRanks: the ranking from replies.json "swordTomb", the player's own row at selfrank with
// the silver it has stored). 10039 tells the ranking, the fights left and the silver a rank earns; looking at a row
// (10292 {idx}) tells that player's silver and worth; collecting (10290) moves the own row's silver to the player
// (pushed as 10500, the ranking again as 11170). A row that isn't there and nothing stored are refused.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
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
            JObj self = a.SwordRanks.Find(r => Num(((JObj)r)["rank"]) == Num(cfg["selfrank"])) as JObj;
            switch (action)
            {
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
            ctx.Out["selfrank"] = cfg["selfrank"];
            ctx.Out["remaincount"] = cfg["remaincount"];
            ctx.Out["perSilver"] = cfg["perSilver"];
            ctx.Out["maxSilver"] = cfg["maxSilver"];
            ctx.Out["ranklist"] = a.SwordRanks;
            return null;
        }
    }
}
