// Part of the stand-in for the game's servers (plain, local): the collection map. 10036 (collection) lists the
// followers met (flag 1: the player has the follower, 0: only its souls), and the equipment and skills the player
// holds, each kind once, from the account's lists.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        static List<object> Distinct(List<JObj> items)
        {
            var ids = new List<object>();
            foreach (var o in items) if (!ids.Contains(Num(o["resid"]))) ids.Add(Num(o["resid"]));
            return ids;
        }

        string DoMap(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            var followers = new List<object>();
            foreach (long id in Distinct(a.Followers)) { var f = new JObj(); f["resid"] = id; f["flag"] = 1; followers.Add(f); }
            foreach (long id in Distinct(a.Souls))
                if (!a.Followers.Exists(x => Num(x["resid"]) == id)) { var f = new JObj(); f["resid"] = id; f["flag"] = 0; followers.Add(f); }
            ctx.Out["followermap"] = followers;
            ctx.Out["equipmap"] = Distinct(a.Equips);
            ctx.Out["skillmap"] = Distinct(a.Skills);
            return null;
        }
    }
}
