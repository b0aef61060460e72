// Part of the stand-in for the game's servers (plain, local): the training hub's residue chapters. Per-run state in
// the account (Residues: each manual's skillresid, haveCompound, ownCount, worth and the pages held, from replies.json
// "residue"). 10037 tells the manuals; 10256 {resid} the players who hold a page (the "holders", their order turned
// by each refresh); a refresh (10255 {resid}) costs the player's level x 50 silver (as the client checks); a fight (10260 {idx,
// residue}) against the holder at idx of that list is won when he is no higher in level than the player: the page goes to its
// manual (the battle as 11000 from "rivalBattles", the manual as 10710); composing one (10270 {resid}) takes one of each page its recipe names (the
// client's Chip table), adds the skill (pushed as 10600) and tells the manual again (10710). An unknown manual or page, too
// little silver, missing pages and a holder not in the list are refused.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        string DoResidue(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj cfg = config["residue"] as JObj ?? new JObj();
            if (a.Residues == null)
            {
                a.Residues = new List<object>();
                foreach (object m in cfg["manuals"] as List<object> ?? new List<object>())
                {
                    var row = new JObj();
                    foreach (string k in ((JObj)m).Keys) row[k] = ((JObj)m)[k];
                    var pages = new List<object>();
                    foreach (object p in row["residues"] as List<object> ?? new List<object>())
                    { var q = new JObj(); q["resid"] = ((JObj)p)["resid"]; q["count"] = ((JObj)p)["count"]; pages.Add(q); }
                    row["residues"] = pages;
                    a.Residues.Add(row);
                }
            }
            if (action == "residueHolders" || action == "residueRefresh" || action == "residueRush")   // 10256 / 10255 {resid}: who holds the page
            {
                long page = Num(ctx.Req[action == "residueRush" ? "residue" : "resid"]);
                string known = null;
                foreach (string m in (cfg["recipes"] as JObj ?? new JObj()).Keys)
                    if (((JObj)((JObj)cfg["recipes"])[m]).Has(page.ToString())) known = m;
                if (known == null) return "badManual";
                if (action == "residueRefresh")
                {
                    long cost = Num(a.Player["lv"]) * 50;    // as the client checks
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    a.ResidueRefreshes++;
                }
                var holders = cfg["holders"] as List<object> ?? new List<object>();
                var list = new List<object>();
                for (int i = 0; i < holders.Count; i++) list.Add(holders[(i + a.ResidueRefreshes) % holders.Count]);
                ctx.Out["playerlist"] = list;
                if (action == "residueRush")   // 10260 {idx, residue}: the fight against the holder at idx
                {
                    long idx = Num(ctx.Req["idx"]);
                    if (idx < 0 || idx >= list.Count) return "badHolder";
                    var holder = (JObj)list[(int)idx];
                    bool won = Num(holder["lv"]) <= Num(a.Player["lv"]);
                    RivalBattle(ctx, won, holder["heads"] as List<object>, Num(holder["lv"]));
                    var manual = (JObj)a.Residues.Find(m => Num(((JObj)m)["skillresid"]).ToString() == known);
                    var pages = (List<object>)manual["residues"];
                    var held = pages.Find(p => Num(((JObj)p)["resid"]) == page) as JObj;
                    if (won && held != null) held["count"] = Num(held["count"]) + 1;
                    else if (won) { held = new JObj(); held["resid"] = page; held["count"] = 1; pages.Add(held); }
                    ctx.Out["skillid"] = manual["skillresid"];
                    ctx.Out["haveCompound"] = manual["haveCompound"];
                    ctx.Out["ownCount"] = manual["ownCount"];
                    ctx.Out["worth"] = manual["worth"];
                    ctx.Out["residue"] = pages;
                }
            }
            if (action == "residueCompose")   // 10270 {resid}
            {
                long resid = Num(ctx.Req["resid"]);
                var manual = a.Residues.Find(m => Num(((JObj)m)["skillresid"]) == resid) as JObj;
                var recipe = (cfg["recipes"] as JObj ?? new JObj())[resid.ToString()] as JObj;
                if (manual == null || recipe == null) return "badManual";
                var pages = (List<object>)manual["residues"];
                foreach (string page in recipe.Keys)
                {
                    var held = pages.Find(p => Num(((JObj)p)["resid"]).ToString() == page) as JObj;
                    if (held == null || Num(held["count"]) < Num(recipe[page])) return "notEnoughPages";
                }
                foreach (string page in recipe.Keys)
                {
                    var held = (JObj)pages.Find(p => Num(((JObj)p)["resid"]).ToString() == page);
                    held["count"] = Num(held["count"]) - Num(recipe[page]);
                    if (Num(held["count"]) <= 0) pages.Remove(held);
                }
                manual["haveCompound"] = 1;
                manual["ownCount"] = Num(manual["ownCount"]) + 1;
                var skill = new JObj();
                skill["instid"] = a.NewInstId(); skill["resid"] = recipe.Has("skill") ? recipe["skill"] : manual["skill"];
                skill["follower"] = 0; skill["pos"] = 0; skill["worth"] = manual["worth"];
                a.Skills.Add(skill);
                var added = new JObj();
                added["instid"] = skill["instid"]; added["resid"] = skill["resid"]; added["followerId"] = 0; added["worth"] = skill["worth"];
                ctx.Out["skill"] = added;
                ctx.Out["skillid"] = resid;
                ctx.Out["haveCompound"] = 1;
                ctx.Out["ownCount"] = manual["ownCount"];
                ctx.Out["worth"] = manual["worth"];
                ctx.Out["residue"] = pages;
            }
            ctx.Out["skilllist"] = a.Residues;
            return null;
        }
    }
}
