// Part of the stand-in for the game's servers (plain, local): friends and enemies. Each player's lists start as a
// copy of replies.json "friends" (friendlist {name, lv, word}, enemylist {name, lv}); 10044 sends them
// (societyList). A friend invite agreed to in the mail (Mail.cs, 10410) adds the inviter to the friends.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        readonly Dictionary<long, JObj> societies = new Dictionary<long, JObj>();

        /// <summary>The player's friends and enemies (a copy of replies.json "friends" the first time).</summary>
        JObj Society(Account a)
        {
            if (!societies.TryGetValue(a.PlayerId, out JObj s))
            {
                s = Json.Parse(Json.Write(config["friends"] ?? new JObj())) as JObj;
                foreach (string k in new[] { "friendlist", "enemylist" }) if (!(s[k] is List<object>)) s[k] = new List<object>();
                societies[a.PlayerId] = s;
            }
            return s;
        }

        void AddFriend(Account a, object name, object lv)
        {
            var f = new JObj();
            f["name"] = name; f["lv"] = Num(lv); f["word"] = new List<object>();
            ((List<object>)Society(a)["friendlist"]).Add(f);
        }

        string DoFriends(string action, Ctx ctx)
        {
            JObj s = Society(Need(ctx));
            ctx.Out["friendlist"] = s["friendlist"];
            ctx.Out["enemylist"] = s["enemylist"];
            return null;
        }
    }
}
