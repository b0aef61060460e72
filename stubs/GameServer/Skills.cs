// Part of the stand-in for the game's servers (plain, local): the unique skills. The skill list (10033,
// "uniqueSkills") carries the account's unique skills (resid, curexp) as "uniqueskilllist". Training one (10180,
// "uniqueSkillUp") eats the spare followers (srcfollowerlist: instids, none in the lineup) and souls (srcsoullist:
// resid x count) named for replies.json "uniqueSkills" points (a follower's card or one soul, the client's GetPiontFoll /
// GetPiontSoul) and raises the skill through its levels (each level's exp, then its next resid; the last level keeps
// its exp at most): the followers go out as 10550, the souls as 10520/10530, the skill as 10780 (its old resid, the
// exp left and the new resid as exchangeid, 0 when the level stays). A skill, follower or soul count the player
// hasn't is refused.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        string DoSkills(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            var rule = config["uniqueSkills"] as JObj;
            switch (action)
            {
                case "uniqueSkills":   // 10033
                    ctx.Out["uniqueskilllist"] = new List<object>(a.UniqueSkills);
                    return null;
                case "uniqueSkillUp":   // 10180 {srcfollowerlist[], srcsoullist[{resid,count}], targetid}
                {
                    JObj skill = a.UniqueSkills.Find(x => Json.Text(x["resid"]) == Json.Text(ctx.Req["targetid"]));
                    if (skill == null || rule == null) return "badSkill";
                    long points = 0;
                    var eaten = new List<JObj>();
                    foreach (object id in ctx.Req["srcfollowerlist"] as List<object> ?? new List<object>())
                    {
                        JObj f = Follower(a, id);
                        object p = (rule["followerPoints"] as JObj)?[Json.Text(f?["resid"]) ?? ""];
                        if (f == null || p == null || eaten.Contains(f) || Pos(f) >= 0) return "badFollower";
                        eaten.Add(f); points += Num(p);
                    }
                    var souls = new Dictionary<JObj, long>();
                    foreach (object o in ctx.Req["srcsoullist"] as List<object> ?? new List<object>())
                    {
                        var s = o as JObj;
                        JObj soul = s == null ? null : a.Souls.Find(x => Json.Text(x["resid"]) == Json.Text(s["resid"]));
                        object p = (rule["soulPoints"] as JObj)?[Json.Text(soul?["resid"]) ?? ""];
                        long n = s == null ? 0 : Num(s["count"]);
                        if (soul == null || p == null || n <= 0 || souls.ContainsKey(soul) || Num(soul["count"]) < n) return "notEnoughItems";
                        souls[soul] = n; points += Num(p) * n;
                    }
                    if (points == 0) return "notEnoughItems";
                    var levels = (JObj)rule["levels"];
                    object old = skill["resid"];
                    long exp = Num(skill["curexp"]) + points;
                    var lv = levels[Json.Text(skill["resid"])] as JObj;
                    while (lv != null && exp >= Num(lv["exp"]))
                    {
                        if (Num(lv["next"]) == 0) { exp = Num(lv["exp"]); break; }
                        exp -= Num(lv["exp"]);
                        skill["resid"] = lv["next"];
                        lv = levels[Json.Text(lv["next"])] as JObj;
                    }
                    skill["curexp"] = exp;
                    var gone = new List<object>();
                    foreach (JObj f in eaten) { a.Followers.Remove(f); gone.Add(f["instid"]); }
                    var deleted = new List<object>();
                    var updated = new List<JObj>();
                    foreach (var kv in souls)
                    {
                        kv.Key["count"] = Num(kv.Key["count"]) - kv.Value;
                        if (Num(kv.Key["count"]) == 0) { a.Souls.Remove(kv.Key); deleted.Add(kv.Key["resid"]); }
                        else updated.Add(kv.Key);
                    }
                    ctx.Out["deletedFollowers"] = gone;
                    ctx.Out["deletedSouls"] = deleted;
                    ctx.Out["updatedSouls"] = RenderList("soul", updated, ctx);
                    var up = new JObj();
                    up["resid"] = old; up["currexp"] = exp;
                    up["exchangeid"] = Json.Text(old) == Json.Text(skill["resid"]) ? (object)0 : skill["resid"];
                    ctx.Out["skill"] = up;
                    return null;
                }
            }
            return null;
        }
    }
}
