// Part of the stand-in for the game's servers (plain, local): the equipment requests. Selling (10160) takes the
// player's unequipped pieces out of the per-run state and pays each one's price in silver; the deleted ids go out
// as 10580 and the new silver as 10500. A piece the player doesn't have, or one a follower wears, is refused.
// Upgrading (10110) raises a piece one level for silver (replies.json "equipUpgrade"), up to the player's level:
// the piece goes out as 10590, the fly-up as 10595 and the silver as 10500. Awakening a skill (10170) eats the
// player's spare skills named (10610) and raises the target to the next level of replies.json "skillAwaken" for
// its silver (10620, 10500); the stand-in doesn't roll the client's success rate: a valid awakening succeeds.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        string DoEquip(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            switch (action)
            {
                case "sellEquips":   // 10160 {instid[]}
                {
                    var ids = ctx.Req["instid"] as List<object>;
                    if (ids == null || ids.Count == 0) return "badEquip";
                    var sold = new List<JObj>();
                    foreach (object id in ids)
                    {
                        JObj e = a.Equips.Find(x => Json.Text(x["instid"]) == Json.Text(id));
                        if (e == null || sold.Contains(e)) return "badEquip";
                        if (Num(e["follower"]) != 0) return "equipInUse";
                        sold.Add(e);
                    }
                    var gone = new List<object>();
                    foreach (JObj e in sold)
                    {
                        a.Equips.Remove(e);
                        a.Player["silver"] = Num(a.Player["silver"]) + Num(e["price"]);
                        gone.Add(e["instid"]);
                    }
                    ctx.Out["instids"] = gone;
                    return null;
                }
                case "upgradeEquip":   // 10110 {instid}
                {
                    JObj e = a.Equips.Find(x => Json.Text(x["instid"]) == Json.Text(ctx.Req["instid"]));
                    if (e == null) return "badEquip";
                    var up = config["equipUpgrade"] as JObj;
                    long lv = Num(e["lv"]), cost = Num(up?["costPerLevel"]) * lv;
                    if (lv >= Num(a.Player["lv"])) return "badEquip";
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    e["lv"] = lv + 1;
                    e["property1"] = Num(e["property1"]) + Num(up?["property1Step"]);
                    ctx.Out["equip"] = RenderItem("equip", e, ctx);
                    return null;
                }
                case "awakenSkill":   // 10170 {srcid[], targetid}
                {
                    JObj target = a.Skills.Find(x => Json.Text(x["instid"]) == Json.Text(ctx.Req["targetid"]));
                    var ids = ctx.Req["srcid"] as List<object>;
                    if (target == null || ids == null || ids.Count == 0) return "badSkill";
                    var step = (config["skillAwaken"] as JObj)?[Json.Text(target["resid"])] as JObj;
                    if (step == null) return "skillMaxLevel";
                    var eaten = new List<JObj>();
                    foreach (object id in ids)
                    {
                        JObj s = a.Skills.Find(x => Json.Text(x["instid"]) == Json.Text(id));
                        if (s == null || s == target || eaten.Contains(s)) return "badSkill";
                        if (Num(s["follower"]) != 0) return "skillInUse";
                        eaten.Add(s);
                    }
                    long cost = Num(step["cost"]);
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    var gone = new List<object>();
                    foreach (JObj s in eaten) { a.Skills.Remove(s); gone.Add(s["instid"]); }
                    target["resid"] = step["next"];
                    target["worth"] = step["worth"];
                    ctx.Out["skills"] = gone;
                    var up = new JObj();   // 10620: the new level's resid comes as exchangeid
                    up["exchangeid"] = target["resid"]; up["resid"] = target["resid"]; up["instid"] = target["instid"];
                    up["followerid"] = target["follower"]; up["pos"] = target["pos"]; up["worth"] = target["worth"];
                    ctx.Out["skill"] = up;
                    return null;
                }
            }
            return null;
        }
    }
}
