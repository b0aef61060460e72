// Part of the stand-in for the game's servers (plain, local): the training hub's dragon nest, its four veins by quality
// 1-4 ("dragon" in replies.json). Per account: the attacks left today and each vein's holes, laid out from "holes"
// (type 1 elite, 0 plain; a holder's name, level and lineup, or none: the vein's guard). 14020 {quality} tells a
// vein's holes (position: the holder's first hero, the ms his hold has left, type, isSelf, name) and the attacks
// left; 14021 {quality, index} tells one hole's holder (his lineup as followers, none for the guard). 14022 {quality,
// index} attacks the hole for one of the day's attacks (gold once they are gone): the battle (11000 from
// "rivalBattles") is won when the holder's level (the guard's: guardLv) is no higher than the player's; the player
// then holds the hole with the vein's lineup and gets the hole type's reward (obtainProp, the silver as 10500); the
// hole is told again (14021), and so is a hole of that vein he held before, which goes back to its guard. 14048
// {quality, index} gives up the player's hole: it goes back to its guard and is told again (14021). Refused: a player
// below the veins' level, a vein or hole that isn't there, an attack on the player's own hole, on a vein whose lineup
// is empty, or with no attacks left and too little gold, giving up a hole that isn't the player's.
// PushPlayer(playerId) sends the player's state (10500) to his game connections, as the server does when he has
// levelled elsewhere (the tests open the veins so).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        sealed class DragonState
        {
            public long Left = -1;
            public readonly Dictionary<long, List<JObj>> Veins = new Dictionary<long, List<JObj>>();
        }

        readonly ConditionalWeakTable<Account, DragonState> dragons = new ConditionalWeakTable<Account, DragonState>();

        /// <summary>Sends the player's state (10500) to the account's game connections; false if it has none.</summary>
        public bool PushPlayer(long playerId)
        {
            object message;
            Account a;
            lock (Players.Sync)
            {
                a = Players.ByPlayerId(playerId);
                if (a == null) return false;
                var o = Result(10500, 1);
                o["player"] = Fill(config["playerUpdate"], new Ctx { Account = a });
                o["letters"] = 0; o["message"] = 0;
                message = o;
            }
            List<Conn> to;
            lock (gameConns) to = gameConns.FindAll(c => c.Account == a);
            foreach (Conn c in to) { try { Send(c, message); } catch (Exception) { } }
            return to.Count > 0;
        }

        static JObj Guard(JObj hole)
        {
            var g = new JObj();
            g["type"] = hole["type"];
            return g;
        }

        string DoDragon(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj cfg = config["dragon"] as JObj ?? new JObj();
            DragonState st = dragons.GetValue(a, _ => new DragonState());
            if (st.Left < 0) st.Left = Num(cfg["times"]);
            if (Num(a.Player["lv"]) < Num(cfg["level"])) return "veinsClosed";
            long quality = Num(ctx.Req["quality"]);
            if (quality < 1 || quality > 4) return "badVein";
            List<JObj> holes;
            if (!st.Veins.TryGetValue(quality, out holes))
            {
                holes = new List<JObj>();
                foreach (object h in cfg["holes"] as List<object> ?? new List<object>())
                {
                    var o = new JObj();
                    foreach (string k in ((JObj)h).Keys) o[k] = ((JObj)h)[k];
                    if (o.Has("name")) o["since"] = DateTime.Now;
                    holes.Add(o);
                }
                st.Veins[quality] = holes;
            }
            long index = Num(ctx.Req["index"]);
            if (action != "dragonInfo" && (index < 0 || index >= holes.Count)) return "badVein";
            switch (action)
            {
                case "dragonOccupy":   // 14022 {quality, index}
                {
                    JObj hole = holes[(int)index];
                    if (hole.Has("self")) return "ownVein";
                    var lineup = new List<object>();
                    foreach (JObj e in ExtraLineup(a, quality))
                    {
                        JObj f = Follower(a, e["instid"]);
                        if (f != null) lineup.Add(f["resid"]);
                    }
                    if (lineup.Count == 0) return "noVeinLineup";
                    if (st.Left > 0) st.Left--;
                    else
                    {
                        long cost = Num(cfg["gold"]);
                        if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                        a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    }
                    bool won = Num(hole.Has("name") ? hole["lv"] : cfg["guardLv"]) <= Num(a.Player["lv"]);
                    RivalBattle(ctx, won, hole["followers"] as List<object>, Num(hole.Has("name") ? hole["lv"] : cfg["guardLv"]), ExtraLineup(a, quality));
                    var got = new List<object>();
                    if (won)
                    {
                        int held = holes.FindIndex(x => x.Has("self"));
                        if (held >= 0) { holes[held] = Guard(holes[held]); ctx.Out["left"] = Hole(cfg, holes, held, quality, st.Left); }
                        var mine = new JObj();
                        mine["type"] = hole["type"]; mine["name"] = a.Name ?? string.Empty; mine["lv"] = a.Player["lv"];
                        mine["followers"] = lineup; mine["since"] = DateTime.Now; mine["self"] = 1;
                        holes[(int)index] = mine;
                        foreach (object r in (cfg["rewards"] as JObj ?? new JObj())[Json.Text(hole["type"])] as List<object> ?? new List<object>())
                            if (r is JObj o) { Give(a, o["resid"], o["count"]); got.Add(o); }
                    }
                    ctx.Out["obtainProp"] = got;
                    break;
                }
                case "dragonGiveUp":   // 14048 {quality, index}
                    if (!holes[(int)index].Has("self")) return "notYourVein";
                    holes[(int)index] = Guard(holes[(int)index]);
                    break;
            }
            var position = new List<object>();
            for (int i = 0; i < holes.Count; i++)
            {
                JObj h = Hole(cfg, holes, i, quality, st.Left), p = new JObj();
                var followers = (List<object>)h["followers"];
                p["resid"] = followers.Count > 0 ? followers[0] : 0;
                p["timeStamp"] = h["timeStamp"]; p["type"] = holes[i]["type"]; p["isSelf"] = h["isSelf"]; p["name"] = h["name"];
                position.Add(p);
            }
            ctx.Out["remainTime"] = st.Left;
            ctx.Out["position"] = position;
            if (action != "dragonInfo") ctx.Out["hole"] = Hole(cfg, holes, (int)index, quality, st.Left);
            return null;
        }

        /// <summary>A hole's holder as 14021 tells him: the ms his hold has left, his name and lineup (none for the guard).</summary>
        static JObj Hole(JObj cfg, List<JObj> holes, int index, long quality, long left)
        {
            JObj h = holes[index];
            var o = Result(14021, 1);
            o["index"] = index; o["quality"] = quality;
            o["timeStamp"] = h.Has("since") ? Math.Max(0, Num(cfg["holdMs"]) - (long)(DateTime.Now - (DateTime)h["since"]).TotalMilliseconds) : 0;
            o["name"] = h["name"] ?? string.Empty;
            o["remainTime"] = left;
            o["isSelf"] = h.Has("self") ? 1 : 0;
            o["followers"] = h["followers"] ?? new List<object>();
            return o;
        }
    }
}
