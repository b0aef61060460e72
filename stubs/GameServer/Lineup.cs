// Part of the stand-in for the game's servers (plain, local): what the lineup's gear requests change in the per-run
// account state. A piece of equipment is put on a hero of the lineup in the slot of its kind (10101; 14063 for up to
// four slots at once): whatever he wore there comes off (follower 0), the pieces changed go out as 10590 and the
// lineup as 10500 (atlist, each hero's equipIds by slot: weapon, armour, girdle, accessory); 14063 also sends the
// hero (10560), and has no reply handler in the client (answered result 0). A skill is put in one of a hero's three
// gesture slots (10102, pos 1-3): the one there comes off; the skills changed go out as 10620, the lineup as 10500.
// The other lineups (14028, type 1-4) hold no heroes: only the main lineup is kept. A hero of the lineup transforms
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
                    long type = Num(req["type"]);
                    if (type < 1 || type > 4) return "badFollower";
                    ctx.Out["arrayList"] = new List<object>();
                    return null;
                }
            }
            return null;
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
