// Part of the stand-in for the game's servers (plain, local): what the disciple requests change in the per-run
// account state. Recruiting (10060) takes the souls a follower needs (replies.json "disciples".summon, as the
// client's Follower table says) and adds the follower: the soul is updated (10530) or, used up, deleted (10520),
// and the follower pushed as added (10540). A request the state does not allow is refused with an errorcode.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        JObj Disciples(string key) { return (config["disciples"] as JObj)?[key] as JObj; }

        string DoDisciple(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj req = ctx.Req;
            switch (action)
            {
                case "recruit":   // 10060 {resid}
                {
                    string resid = Json.Text(req["resid"]);
                    JObj soul = a.Souls.Find(s => Json.Text(s["resid"]) == resid);
                    long need = Num(Disciples("summon")?[resid ?? ""]);
                    if (soul == null || need <= 0) return "badFollower";
                    if (a.Followers.Exists(f => Json.Text(f["resid"]) == resid)) return "followerOwned";
                    if (Num(soul["count"]) < need) return "notEnoughSouls";
                    soul["count"] = Num(soul["count"]) - need;
                    var deleted = new List<object>();
                    var updated = new List<JObj>();
                    if (Num(soul["count"]) == 0) { a.Souls.Remove(soul); deleted.Add(soul["resid"]); }
                    else updated.Add(soul);
                    var f = new JObj();
                    f["instid"] = a.NewInstId();
                    f["resid"] = soul["resid"];
                    f["lv"] = 1;
                    f["position"] = -1;
                    a.Followers.Add(f);
                    ctx.Out["follower"] = RenderItem("follower", f, ctx);
                    ctx.Out["deletedSouls"] = deleted;
                    ctx.Out["updatedSouls"] = RenderList("soul", updated, ctx);
                    return null;
                }
            }
            return null;
        }
    }
}
