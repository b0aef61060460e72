// Part of the stand-in for the game's servers (plain, local): what the lineup's gear requests change in the per-run
// account state. A piece of equipment is put on a hero of the lineup in the slot of its kind (10101; 14063 for up to
// four slots at once): whatever he wore there comes off (follower 0), the pieces changed go out as 10590 and the
// lineup as 10500 (atlist, each hero's equipIds by slot: weapon, armour, girdle, accessory); 14063 also sends the
// hero (10560), and has no reply handler in the client (answered result 0). A skill is put in one of a hero's three
// gesture slots (10102, pos 1-3): the one there comes off; the skills changed go out as 10620, the lineup as 10500.
// The other lineups (type 1-4: White, Green, Blue, Purple) are kept per account (Account.Lineups, from replies.json's
// accounts[].lineups, else empty) and 14028 answers one of them; 10090/10100 with that type (extraexchange,
// extrareplace) and 14035 of a hero standing there (extradrop) change it like the main lineup, and send it as 14030
// (out.extraType, extraList) and the heroes changed as 10560 (their lineup flag); 10090 of a hero into another type
// than his own moves him across, whoever stood there taking his old place. A hero of the lineup transforms
// (14062) into the hero replies.json "lineup".transforms names for his resid (the client's Follower table transid):
// his resid changes, the lineup goes out as 10500 and the hero as 10560 (no reply handler in the client: answered
// result 0). A hero out of the lineup, a piece or skill the player doesn't have, a slot that doesn't fit or a hero
// without a transformation is refused with an errorcode.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        /// <summary>The lineup slot of an equipment kind (EquipType 1 weapon, 3 armour, 2 girdle, 4 accessory).</summary>
        static int EquipSlot(JObj e)
        {
            switch (Num(e["kind"])) { case 1: return 0; case 3: return 1; case 2: return 2; case 4: return 3; }
            return -1;
        }

        /// <summary>A hero's ids by slot: equipment (4 slots by kind) or skills (3 gesture slots by pos); 0 = empty.</summary>
        static List<object> SlotIds(List<JObj> items, object owner, bool equips)
        {
            var r = new List<object>();
            for (int i = 0; i < (equips ? 4 : 3); i++) r.Add(0);
            foreach (var o in items)
            {
                if (Json.Text(o["follower"]) != Json.Text(owner)) continue;
                int slot = equips ? EquipSlot(o) : (int)Num(o["pos"]);
                if (slot >= 0 && slot < r.Count) r[slot] = o["instid"];
            }
            return r;
        }

        string DoLineup(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj req = ctx.Req;
            switch (action)
            {
                case "changeEquip":   // 10101 {followerid, equipid, pos}
                case "bestEquip":     // 14063 {followerId, equipIds[4]}
                {
                    JObj f = Follower(a, req[action == "changeEquip" ? "followerid" : "followerId"]);
                    if (f == null || Pos(f) < 0) return "badFollower";
                    var wanted = new List<object>();
                    if (action == "changeEquip") { for (int i = 0; i < 4; i++) wanted.Add(i == Num(req["pos"]) ? req["equipid"] : 0); }
                    else if (req["equipIds"] is List<object> l && l.Count == 4) wanted = l;
                    else return "badEquip";
                    var moves = new List<JObj>();
                    for (int i = 0; i < 4; i++)
                    {
                        if (Num(wanted[i]) == 0) continue;
                        JObj e = a.Equips.Find(x => Json.Text(x["instid"]) == Json.Text(wanted[i]));
                        if (e == null || EquipSlot(e) != i) return "badEquip";
                        moves.Add(e);
                    }
                    if (moves.Count == 0) return "badEquip";
                    var changed = new List<JObj>();
                    foreach (JObj e in moves)
                    {
                        JObj old = a.Equips.Find(x => x != e && Json.Text(x["follower"]) == Json.Text(f["instid"]) && EquipSlot(x) == EquipSlot(e));
                        if (old != null) { old["follower"] = 0; changed.Add(old); }
                        e["follower"] = f["instid"];
                        changed.Add(e);
                    }
                    // One 10590 each (out.e0-e7): a piece taken off before the one put on (the client's 10590 listener redraws the chosen slot).
                    for (int i = 0; i < changed.Count; i++) ctx.Out["e" + i] = RenderItem("equip", changed[i], ctx);
                    ctx.Out["followers"] = RenderList("follower", new List<JObj> { f }, ctx);
                    return null;
                }
                case "changeSkill":   // 10102 {followerid, skillid, pos}
                {
                    JObj f = Follower(a, req["followerid"]);
                    if (f == null || Pos(f) < 0) return "badFollower";
                    JObj s = a.Skills.Find(x => Json.Text(x["instid"]) == Json.Text(req["skillid"]));
                    long pos = Num(req["pos"]);
                    if (s == null || pos < 1 || pos > 3) return "badSkill";
                    JObj old = a.Skills.Find(x => x != s && Json.Text(x["follower"]) == Json.Text(f["instid"]) && Num(x["pos"]) == pos - 1);
                    if (old != null) { old["follower"] = 0; old["pos"] = 0; ctx.Out["oldSkill"] = SkillPush(old); }
                    s["follower"] = f["instid"];
                    s["pos"] = pos - 1;
                    ctx.Out["skill"] = SkillPush(s);
                    return null;
                }
                case "transform":     // 14062 {instid}
                {
                    JObj f = Follower(a, req["instid"]);
                    if (f == null || Pos(f) < 0) return "badFollower";
                    object into = ((config["lineup"] as JObj)?["transforms"] as JObj)?[Json.Text(f["resid"]) ?? ""];
                    if (Num(into) == 0) return "noTransform";
                    f["resid"] = into;
                    ctx.Out["followers"] = RenderList("follower", new List<JObj> { f }, ctx);
                    return null;
                }
                case "extraLineup":   // 14028 {type}
                {
                    List<JObj> l = ExtraLineup(a, Num(req["type"]));
                    if (l == null) return "badFollower";
                    ctx.Out["arrayList"] = RenderExtra(a, l, ctx);
                    return null;
                }
                case "extraexchange": // 10090 {srcid, type, position}: the hero moves to position, whoever stood there takes his place
                case "extrareplace":  // 10100 {srcid, targetid, type, position}: targetid 0 puts srcid on the free position, else targetid takes srcid's place and gear
                case "extradrop":     // 14035 {instId}: the hero leaves the other lineup he stands in, with his gear
                {
                    bool drop = action == "extradrop";
                    JObj src = Follower(a, req[drop ? "instId" : "srcid"]), target = Follower(a, req["targetid"]);
                    long type = drop ? ExtraType(a, src?["instid"]) : Num(req["type"]), pos = Num(req["position"]);
                    if (action == "extraexchange" && src != null && pos >= 0 && pos <= 7 && (Pos(src) >= 0 ? 0 : ExtraType(a, src["instid"])) != type)
                        return MoveAcross(a, src, type, pos, ctx);
                    List<JObj> l = ExtraLineup(a, type);
                    if (src == null || l == null || pos < 0 || pos > 7) return "badFollower";
                    JObj entry = l.Find(e => Json.Text(e["instid"]) == Json.Text(src["instid"]));
                    var changed = new List<JObj> { src };
                    if (target == null && action == "extrareplace")
                    {
                        if (Pos(src) >= 0 || ExtraType(a, src["instid"]) > 0 || l.Exists(e => Num(e["position"]) == pos)) return "badFollower";
                        entry = new JObj(); entry["instid"] = src["instid"]; entry["position"] = pos;
                        l.Add(entry);
                    }
                    else if (entry == null) return "badFollower";
                    else if (action == "extraexchange")
                    {
                        JObj there = l.Find(e => Num(e["position"]) == pos);
                        if (there != null) there["position"] = entry["position"];
                        entry["position"] = pos;
                    }
                    else
                    {
                        if (!drop && (Pos(target) >= 0 || ExtraType(a, target["instid"]) > 0)) return "badFollower";
                        if (drop) l.Remove(entry); else { entry["instid"] = target["instid"]; changed.Add(target); }
                        foreach (var g in new[] { a.Equips, a.Skills }) foreach (var o in g) if (Json.Text(o["follower"]) == Json.Text(src["instid"])) o["follower"] = drop ? 0 : target["instid"];
                    }
                    ctx.Out["followers"] = RenderList("follower", changed, ctx);
                    ctx.Out["extraType"] = type;
                    ctx.Out["extraList"] = RenderExtra(a, l, ctx);
                    return null;
                }
            }
            return null;
        }

        /// <summary>10090 of a hero into another lineup than his own (the Move button): he takes the position there, and
        /// whoever stood on it takes his old place; the side lineup goes out as 14030.</summary>
        string MoveAcross(Account a, JObj src, long toType, long pos, Ctx ctx)
        {
            long fromType = Pos(src) >= 0 ? 0 : ExtraType(a, src["instid"]);
            if (fromType != 0 && toType != 0) return "badFollower";
            List<JObj> side = ExtraLineup(a, fromType == 0 ? toType : fromType);
            if (side == null) return "badFollower";
            JObj entry = side.Find(e => Json.Text(e["instid"]) == Json.Text(src["instid"]));
            long fromPos = fromType == 0 ? Pos(src) : Num(entry["position"]);
            JObj occupant = toType == 0 ? a.Followers.Find(f => Pos(f) == pos)
                : Follower(a, side.Find(e => Num(e["position"]) == pos)?["instid"]);
            var changed = new List<JObj> { src };
            side.RemoveAll(e => e == entry || occupant != null && Json.Text(e["instid"]) == Json.Text(occupant["instid"]));
            src["position"] = toType == 0 ? pos : -1;
            if (toType != 0) side.Add(SideEntry(src, pos));
            if (occupant != null)
            {
                occupant["position"] = fromType == 0 ? fromPos : -1;
                if (fromType != 0) side.Add(SideEntry(occupant, fromPos));
                changed.Add(occupant);
            }
            ctx.Out["followers"] = RenderList("follower", changed, ctx);
            ctx.Out["extraType"] = fromType == 0 ? toType : fromType;
            ctx.Out["extraList"] = RenderExtra(a, side, ctx);
            return null;
        }

        static JObj SideEntry(JObj follower, long pos)
        {
            var e = new JObj();
            e["instid"] = follower["instid"]; e["position"] = pos;
            return e;
        }

        /// <summary>The account's lineup of a type other than the main one (1-4); null for another type.</summary>
        static List<JObj> ExtraLineup(Account a, long type)
        {
            if (type < 1 || type > 4) return null;
            List<JObj> l;
            if (!a.Lineups.TryGetValue((int)type, out l)) a.Lineups[(int)type] = l = new List<JObj>();
            return l;
        }

        /// <summary>The type of the other lineup a hero stands in, 0 if none.</summary>
        static long ExtraType(Account a, object instId)
        {
            foreach (var kv in a.Lineups) if (kv.Value.Exists(e => Json.Text(e["instid"]) == Json.Text(instId))) return kv.Key;
            return 0;
        }

        /// <summary>Another lineup as 14028/14030 carry it (arrayList: instid, resid, position, skillIds, equipIds).</summary>
        List<object> RenderExtra(Account a, List<JObj> l, Ctx ctx)
        {
            var rows = new List<JObj>();
            foreach (JObj e in l)
            {
                JObj f = Follower(a, e["instid"]);
                if (f == null) continue;
                var r = new JObj(); r["instid"] = f["instid"]; r["resid"] = f["resid"]; r["position"] = e["position"];
                rows.Add(r);
            }
            rows.Sort((x, y) => Num(x["position"]).CompareTo(Num(y["position"])));
            return RenderList("lineup", rows, ctx);
        }

        /// <summary>A skill as the 10620 push carries it.</summary>
        static JObj SkillPush(JObj s)
        {
            var o = new JObj();
            o["exchangeid"] = 0; o["resid"] = s["resid"]; o["instid"] = s["instid"];
            o["followerid"] = s["follower"]; o["pos"] = s["pos"]; o["worth"] = s["worth"];
            return o;
        }
    }
}
