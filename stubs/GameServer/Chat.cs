// Part of the stand-in for the game's servers (plain, local): world chat. 12001 tells the horns (prop 71901) in
// the bag; 12003 checks a message may go out: a free chat time of the day is used first (player.chatFreeTimes,
// pushed with 10500), else a horn is taken from the bag; with neither, send is 0. A message on the chat server
// (12005 {content}) is relayed to every chat connection signed in with 12006, as a chat server relays it: as the
// 12005 answer to its sender, as a 12002 broadcast (the home page's ticker) to the others; an empty one is refused.
// CD keys (replies.json "cdkeys"): 10480 {cdkey} gives the code's prop once per player; an unknown or used code
// is refused. Feedback: 10470 {bug} keeps the text (Feedback); an empty one is refused.
// Recharge (replies.json "recharge"): 14059 lists the tiers; 14000 {resid,index} makes an unpaid order (Orders) of
// the tier's money and gold for the pay SDK; a wrong resid or index is refused. Paid(orderId) is the pay platform's
// notice that an order was paid: its gold is credited once and "recharge".paidPushes go to the player's game
// connections (10500 with the new gold, 14033 with the message shown).
// VIP gifts (replies.json "vip"): 14002 tells the levels claimed; 10490 {index} gives a level's gold once, for a
// level the player has reached (pushed as 10500).
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        const int Horn = 71901;
        readonly List<Conn> chatConns = new List<Conn>();
        readonly List<Conn> gameConns = new List<Conn>();
        readonly HashSet<string> usedCdKeys = new HashSet<string>();
        /// <summary>The feedback texts received, in order.</summary>
        public readonly List<string> Feedback = new List<string>();
        /// <summary>The recharge orders made (14000), unpaid until the pay platform says otherwise.</summary>
        public readonly List<JObj> Orders = new List<JObj>();
        JObj Recharge() { return (JObj)config["recharge"]; }
        readonly HashSet<string> vipGot = new HashSet<string>();

        static long Horns(Account a) { JObj p = a.Props.Find(x => Num(x["resid"]) == Horn); return p == null ? 0 : Num(p["count"]); }

        /// <summary>The pay platform's notice that the order was paid: credits its gold once and pushes it to the player.
        /// False for an unknown or already paid order.</summary>
        public bool Paid(string orderId)
        {
            var messages = new List<object>();
            Account a;
            lock (Players.Sync)
            {
                JObj order = Orders.Find(o => Json.Text(o["orderId"]) == orderId);
                if (order == null || (bool)order["paid"]) return false;
                order["paid"] = true;
                a = Players.ByPlayerId(Num(order["playerId"]));
                a.Player["gold"] = Num(a.Player["gold"]) + Num(order["gold"]);
                var ctx = new Ctx { Account = a };
                ctx.Out["gold"] = order["gold"];
                foreach (object p in (List<object>)Recharge()["paidPushes"]) messages.Add(Fill(p, ctx));
            }
            List<Conn> to;
            lock (gameConns) to = gameConns.FindAll(c => c.Account == a);
            foreach (Conn c in to) foreach (object m in messages) { try { Send(c, m); } catch (System.Exception) { } }
            Write("order " + orderId + " paid");
            return true;
        }

        string DoChat(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            switch (action)
            {
                case "hornCount":   // 12001
                    ctx.Out["count"] = Horns(a);
                    return null;
                case "checkHorn":   // 12003
                    StartProps(ctx);
                    long free = Num(a.Player["chatFreeTimes"]);
                    bool send = free > 0 ? true : TakeProp(a, Horn, 1, ctx);
                    if (free > 0) a.Player["chatFreeTimes"] = free - 1;
                    ctx.Out["send"] = send ? 1 : 0;
                    ctx.Out["count"] = Horns(a);
                    return null;
                case "cdKey":       // 10480 {cdkey}
                {
                    string code = Trimmed(ctx.Req["cdkey"]) ?? string.Empty;
                    JObj gift = (config["cdkeys"] as JObj)?[code] as JObj;
                    if (gift == null || code == "about") return "badCdKey";
                    if (!usedCdKeys.Add(a.PlayerId + "/" + code)) return "cdKeyUsed";
                    StartProps(ctx);
                    GiveProp(a, Num(gift["resid"]), Num(gift["count"]), ctx);
                    return null;
                }
                case "rechargeList":    // 14059: the tiers of replies.json "recharge"
                    ctx.Out["rewardGolds"] = Recharge()["rewardGolds"];
                    ctx.Out["resId"] = Recharge()["resId"];
                    return null;
                case "rechargeOrder":   // 14000 {resid, index, ...}: an order for the tier, paid later through the SDK
                {
                    var tiers = Recharge()["rewardGolds"] as List<object>;
                    long index;
                    if (!Json.TryLong(ctx.Req["index"], out index) || index < 0 || index >= tiers.Count
                        || Json.Text(ctx.Req["resid"]) != Json.Text(Recharge()["resId"])) return "badRecharge";
                    var tier = (JObj)tiers[(int)index];
                    var order = new JObj();
                    order["orderId"] = a.PlayerId + "-" + (Orders.Count + 1);
                    order["money"] = tier["recharge"];
                    order["gold"] = Num(tier["receive"]) + Num(tier["reward"]);
                    order["paid"] = false;
                    order["playerId"] = a.PlayerId;
                    Orders.Add(order);
                    foreach (string k in new[] { "orderId", "money", "gold" }) ctx.Out[k] = order[k];
                    return null;
                }
                case "vipInfo":     // 14002: per VIP level from 1, 1 when its gift was claimed
                {
                    var got = new List<object>();
                    for (int lv = 1; lv <= Num(a.Player["maxVipLevel"]); lv++) got.Add(vipGot.Contains(a.PlayerId + "/" + lv) ? 1 : 0);
                    ctx.Out["vipInfo"] = got;
                    return null;
                }
                case "vipGet":      // 10490 {index}: the level's gift of gold, once, up to the player's VIP level
                {
                    var gifts = (List<object>)((JObj)config["vip"])["gold"];
                    long lv;
                    if (!Json.TryLong(ctx.Req["index"], out lv) || lv < 1 || lv >= gifts.Count || lv > Num(a.Player["viplv"])) return "vipTooLow";
                    if (!vipGot.Add(a.PlayerId + "/" + lv)) return "alreadyClaimed";
                    a.Player["gold"] = Num(a.Player["gold"]) + Num(gifts[(int)lv]);
                    return null;
                }
                case "feedback":    // 10470 {bug}
                {
                    string text = Trimmed(ctx.Req["bug"]);
                    if (string.IsNullOrEmpty(text)) return "emptyChat";
                    Feedback.Add(text);
                    return null;
                }
                case "chat":        // 12005 on chat {content}
                {
                    string content = Json.Text(ctx.Req["content"]);
                    if (content == null || content.Trim().Length == 0) return "emptyChat";
                    var push = new JObj();
                    push["cmd"] = 12005;
                    push["result"] = 1;
                    push["type"] = 1;
                    push["playerId"] = a.PlayerId;
                    push["name"] = a.Name ?? string.Empty;
                    push["vipLevel"] = Num(a.Player["viplv"]);
                    push["content"] = content;
                    List<Conn> to;
                    lock (chatConns) to = chatConns.FindAll(c => c.Account != null);
                    foreach (Conn c in to) { try { push["cmd"] = c == ctx.Conn ? 12005 : 12002; Send(c, push); } catch (System.Exception) { } }
                    return null;
                }
            }
            return null;
        }
    }
}
