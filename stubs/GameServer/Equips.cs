// Part of the stand-in for the game's servers (plain, local): the equipment requests. Selling (10160) takes the
// player's unequipped pieces out of the per-run state and pays each one's price in silver; the deleted ids go out
// as 10580 and the new silver as 10500. A piece the player doesn't have, or one a follower wears, is refused.
// Upgrading (10110) raises a piece one level for silver (replies.json "equipUpgrade"), up to the player's level + 10
// (at most 100, the client's rule; past it the client's tip 201025):
// the piece goes out as 10590, the fly-up as 10595 and the silver as 10500. Awakening a skill (10170) eats the
// player's spare skills named (10610) and raises the target to the next level of replies.json "skillAwaken" for
// its silver (10620, 10500); the stand-in doesn't roll the client's success rate: a valid awakening succeeds.
// Awakening a follower's own skill (10171) does the same to the follower's selfSkillResid/selfSkillWorth (10610,
// 10560, 10500); a follower the player hasn't is refused.
// Inlaying (10120) puts each gem named into its empty hole (up to the piece's "holes") out of the player's materials
// (10593/10592) and sends the piece (10590); removing (10130) takes the gem out of a hole back into the materials
// for replies.json "equipGems" removeCost silver (10593, 10590, 10500). Forging (10150) takes a pattern's materials
// and silver (replies.json "equipForge") and adds its piece (10570, 10593/10592, 10500); short materials are refused.
// A pattern that reforges a piece (usesEquip) also takes the piece named by equipId (10580); one worn or holding a
// gem is refused. An upgrade's levels follow "levelsPerUpgrade" in turn (more than one is a fly-up, 10595).
// Composing (10140) turns "equipCompose" need x count of a material into count of its goal (10593/10592, 10591 for
// a new one); selling patterns (10163) pays "paperSale" silver each (10593/10592, 10500); short counts are refused.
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
                    long cap = System.Math.Min(Num(a.Player["lv"]) + 10, 100);   // the client's EquipMgr.CanUpGrade
                    if (lv >= cap) return "equipMaxLevel";
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    var steps = up?["levelsPerUpgrade"] as List<object>;
                    long n = Num(e["upgrades"]), levels = steps == null || steps.Count == 0 ? 1 : Num(steps[(int)(n % steps.Count)]);
                    levels = System.Math.Min(levels, cap - lv);
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    e["upgrades"] = n + 1;
                    e["lv"] = lv + levels;
                    e["property1"] = Num(e["property1"]) + Num(up?["property1Step"]) * levels;
                    ctx.Out["flyUp"] = levels;
                    ctx.Out["equip"] = RenderItem("equip", e, ctx);
                    return null;
                }
                case "awakenSkill":   // 10170 {srcid[], targetid}
                {
                    JObj target = a.Skills.Find(x => Json.Text(x["instid"]) == Json.Text(ctx.Req["targetid"]));
                    if (target == null) return "badSkill";
                    var step = (config["skillAwaken"] as JObj)?[Json.Text(target["resid"])] as JObj;
                    if (step == null) return "skillMaxLevel";
                    var gone = new List<object>();
                    string refused = EatSkills(a, ctx.Req["srcid"] as List<object>, target, step, gone);
                    if (refused != null) return refused;
                    target["resid"] = step["next"];
                    target["worth"] = step["worth"];
                    ctx.Out["skills"] = gone;
                    var up = new JObj();   // 10620: the new level's resid comes as exchangeid
                    up["exchangeid"] = target["resid"]; up["resid"] = target["resid"]; up["instid"] = target["instid"];
                    up["followerid"] = target["follower"]; up["pos"] = target["pos"]; up["worth"] = target["worth"];
                    ctx.Out["skill"] = up;
                    return null;
                }
                case "awakenSelfSkill":   // 10171 {srcid[], followerId}: the follower's own skill, kept on the follower
                {
                    JObj f = Follower(a, ctx.Req["followerId"]);
                    if (f == null) return "badFollower";
                    var step = (config["skillAwaken"] as JObj)?[Json.Text(SelfSkill(f))] as JObj;
                    if (step == null) return "skillMaxLevel";
                    var gone = new List<object>();
                    string refused = EatSkills(a, ctx.Req["srcid"] as List<object>, null, step, gone);
                    if (refused != null) return refused;
                    f["selfSkillResid"] = step["next"];
                    f["selfSkillWorth"] = step["worth"];
                    ctx.Out["skills"] = gone;
                    ctx.Out["followers"] = RenderList("follower", new List<JObj> { f }, ctx);
                    return null;
                }
                case "inlayGems":   // 10120 {instid, gemid[]}: gemid[i] (0 = none) goes into the empty hole i
                {
                    JObj e = a.Equips.Find(x => Json.Text(x["instid"]) == Json.Text(ctx.Req["instid"]));
                    var gems = ctx.Req["gemid"] as List<object>;
                    if (e == null || gems == null) return "badEquip";
                    var put = new Dictionary<int, JObj>();
                    for (int i = 0; i < gems.Count; i++)
                    {
                        if (Num(gems[i]) == 0) continue;
                        if (i >= Num(e["holes"])) return "badEquip";
                        if (Num(e["hole" + (i + 1)]) != 0) return "holeTaken";
                        JObj m = a.Materials.Find(x => Json.Text(x["resid"]) == Json.Text(gems[i]));
                        int want = 1;
                        foreach (JObj o in put.Values) if (o == m) want++;
                        if (m == null || Num(m["count"]) < want) return "noGem";
                        put[i] = m;
                    }
                    if (put.Count == 0) return "noGem";
                    var changed = new List<JObj>();
                    foreach (var kv in put)
                    {
                        e["hole" + (kv.Key + 1)] = kv.Value["resid"];
                        kv.Value["count"] = Num(kv.Value["count"]) - 1;
                        if (!changed.Contains(kv.Value)) changed.Add(kv.Value);
                    }
                    MaterialsChanged(a, changed, ctx);
                    ctx.Out["equip"] = RenderItem("equip", e, ctx);
                    return null;
                }
                case "removeGem":   // 10130 {instid, hole}: the gem in hole (0-based) goes back to the materials for silver
                {
                    JObj e = a.Equips.Find(x => Json.Text(x["instid"]) == Json.Text(ctx.Req["instid"]));
                    if (e == null) return "badEquip";
                    string hole = "hole" + (Num(ctx.Req["hole"]) + 1);
                    long gem = Num(e[hole]);
                    if (gem == 0) return "badEquip";
                    long cost = Num((config["equipGems"] as JObj)?["removeCost"]);
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    e[hole] = 0;
                    JObj m = a.Materials.Find(x => Num(x["resid"]) == gem);
                    if (m == null) { m = new JObj(); m["resid"] = gem; m["count"] = 0; a.Materials.Add(m); }
                    m["count"] = Num(m["count"]) + 1;
                    MaterialsChanged(a, new List<JObj> { m }, ctx);
                    ctx.Out["equip"] = RenderItem("equip", e, ctx);
                    return null;
                }
                case "forgeEquip":   // 10150 {resid (the pattern), equipId}
                {
                    var rule = (config["equipForge"] as JObj)?[Json.Text(ctx.Req["resid"])] as JObj;
                    if (rule == null) return "noMaterials";
                    var used = new List<JObj>();
                    var need = (JObj)rule["materials"];
                    foreach (string k in need.Keys)
                    {
                        JObj m = a.Materials.Find(x => Json.Text(x["resid"]) == k);
                        if (m == null || Num(m["count"]) < Num(need[k])) return "noMaterials";
                        used.Add(m);
                    }
                    JObj spent = null;   // the piece the pattern reforges (equipId), if it names one
                    if (rule["usesEquip"] != null)
                    {
                        spent = a.Equips.Find(x => Json.Text(x["instid"]) == Json.Text(ctx.Req["equipId"]));
                        if (spent == null || Num(spent["resid"]) != Num(rule["usesEquip"])) return "noMaterials";
                        if (Num(spent["follower"]) != 0) return "equipInUse";
                        for (int h = 1; h <= 3; h++) if (Num(spent["hole" + h]) != 0) return "equipInUse";
                    }
                    long cost = Num(rule["silver"]);
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    foreach (JObj m in used) m["count"] = Num(m["count"]) - Num(need[Json.Text(m["resid"])]);
                    MaterialsChanged(a, used, ctx);
                    if (spent != null) { a.Equips.Remove(spent); ctx.Out["usedEquips"] = new List<object> { spent["instid"] }; }
                    JObj e = AddEquip(a, (JObj)rule["equip"]);
                    ctx.Out["equip"] = RenderItem("equip", e, ctx);
                    ctx.Out["instid"] = e["instid"];
                    return null;
                }
                case "composeMaterial":   // 10140 {resid, count}: count x need of resid make count of its goal
                {
                    var rule = (config["equipCompose"] as JObj)?[Json.Text(ctx.Req["resid"])] as JObj;
                    long count = Num(ctx.Req["count"]);
                    if (rule == null || count <= 0) return "notEnoughItems";
                    JObj m = a.Materials.Find(x => Json.Text(x["resid"]) == Json.Text(ctx.Req["resid"]));
                    if (m == null || Num(m["count"]) < Num(rule["need"]) * count) return "notEnoughItems";
                    m["count"] = Num(m["count"]) - Num(rule["need"]) * count;
                    var changed = new List<JObj> { m };
                    JObj goal = a.Materials.Find(x => Num(x["resid"]) == Num(rule["goal"]));
                    if (goal == null)
                    {
                        goal = new JObj(); goal["resid"] = rule["goal"]; goal["count"] = count; a.Materials.Add(goal);
                        ctx.Out["addedMaterials"] = new List<object> { RenderItem("soul", goal, ctx) };
                    }
                    else { goal["count"] = Num(goal["count"]) + count; changed.Add(goal); }
                    MaterialsChanged(a, changed, ctx);
                    return null;
                }
                case "sellPaper":   // 10163 {resid, count}: patterns sold at replies.json "paperSale" silver each
                {
                    object price = (config["paperSale"] as JObj)?[Json.Text(ctx.Req["resid"])];
                    long count = Num(ctx.Req["count"]);
                    JObj m = a.Materials.Find(x => Json.Text(x["resid"]) == Json.Text(ctx.Req["resid"]));
                    if (price == null || m == null || count <= 0 || Num(m["count"]) < count) return "notEnoughItems";
                    m["count"] = Num(m["count"]) - count;
                    a.Player["silver"] = Num(a.Player["silver"]) + Num(price) * count;
                    MaterialsChanged(a, new List<JObj> { m }, ctx);
                    return null;
                }
            }
            return null;
        }

        /// <summary>Out.updatedMaterials (10593: added or new counts) and out.deletedMaterials (10592: resids used up).</summary>
        /// <summary>A new piece in the bag (worn by nobody), with the fields of made.</summary>
        static JObj AddEquip(Account a, JObj made)
        {
            var e = new JObj();
            foreach (string k in made.Keys) e[k] = made[k];
            e["instid"] = a.NewInstId(); e["follower"] = 0;
            a.Equips.Add(e);
            return e;
        }

        void MaterialsChanged(Account a, List<JObj> changed, Ctx ctx)
        {
            var updated = new List<object>();
            var deleted = new List<object>();
            foreach (JObj m in changed)
            {
                if (Num(m["count"]) > 0) updated.Add(RenderItem("soul", m, ctx));
                else { a.Materials.Remove(m); deleted.Add(m["resid"]); }
            }
            ctx.Out["updatedMaterials"] = updated;
            ctx.Out["deletedMaterials"] = deleted;
        }

        /// <summary>A follower's own skill: its awakened resid, else replies.json "skillAwaken" selfSkill.</summary>
        object SelfSkill(JObj follower)
        {
            return follower["selfSkillResid"] ?? (config["skillAwaken"] as JObj)?["selfSkill"] ?? 0;
        }

        /// <summary>Takes the spare skills named (not the target, none worn) and the step's silver; the ids go into gone.</summary>
        string EatSkills(Account a, List<object> ids, JObj target, JObj step, List<object> gone)
        {
            if (ids == null || ids.Count == 0) return "badSkill";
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
            foreach (JObj s in eaten) { a.Skills.Remove(s); gone.Add(s["instid"]); }
            return null;
        }
    }
}
