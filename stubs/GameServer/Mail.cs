// Part of the stand-in for the game's servers (plain, local): mail. Each player's mailbox starts as a copy of
// replies.json "mail" (four lists, newest first as the client keeps them: warinfo battle reports 0, auctioninfo
// auction letters 1, societyinfo friend invites 2, sysinfo system letters 3). 10046 lists them (letters).
// 10390 {idx, type} claims a letter's attachment (letterGet): a system letter gives its prop x value, an auction
// letter of type 0 its value in silver (71910), else its prop x value, a reward report (type 2) its itemId (a box of
// replies.json "boxes": what the box holds, as the client shows its preview, 10229); gold
// and silver go to the player (10500), the rest to the bag (10630/10650); the letter is pushed as claimed (10760).
// 10400/10410 {idx} refuse or agree to a friend invite (inviteRefuse, inviteAgree): its statu becomes 2 or 1
// (10760); agreeing adds the inviter to the friends (Friends.cs). No such letter, a letter claimed or answered
// already and a letter with nothing to claim are refused.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        static readonly string[] LetterKinds = { "warinfo", "auctioninfo", "societyinfo", "sysinfo" };
        readonly Dictionary<long, JObj> mailboxes = new Dictionary<long, JObj>();

        /// <summary>The player's mailbox (a copy of replies.json "mail" the first time).</summary>
        JObj Mailbox(Account a)
        {
            if (!mailboxes.TryGetValue(a.PlayerId, out JObj box))
            {
                box = Json.Parse(Json.Write(config["mail"] ?? new JObj())) as JObj;
                long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), age = 0;
                foreach (string k in LetterKinds)
                {
                    if (!(box[k] is List<object>)) box[k] = new List<object>();
                    foreach (JObj l in (List<object>)box[k]) l["timestamp"] = now - (age += 3600000);   // an hour apart
                }
                mailboxes[a.PlayerId] = box;
            }
            return box;
        }

        string DoMail(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj box = Mailbox(a);
            long type = action == "letterGet" ? Num(ctx.Req["type"]) : 2, idx = Num(ctx.Req["idx"]);
            if (action == "letters")   // 10046
            {
                foreach (string k in LetterKinds) ctx.Out[k] = box[k];
                return null;
            }
            var list = type >= 0 && type < 4 ? (List<object>)box[LetterKinds[type]] : null;
            JObj l = list != null && idx >= 0 && idx < list.Count ? list[(int)idx] as JObj : null;
            if (l == null) return "noLetter";
            ctx.Out["type"] = type; ctx.Out["idx"] = idx; ctx.Out["messageId"] = l["messageId"];
            if (action == "inviteRefuse" || action == "inviteAgree")   // 10400, 10410 {idx}
            {
                if (Num(l["statu"]) != 0) return "letterAnswered";
                l["statu"] = action == "inviteAgree" ? 1 : 2;
                if (action == "inviteAgree") AddFriend(a, l["name"], l["lv"]);
                ctx.Out["statu"] = l["statu"];
                return null;
            }
            // 10390 {idx, type}
            string got = type == 0 ? "isGet" : "get";
            if (type == 2) return "noLetter";
            if (Num(l[got]) == 1) return "alreadyClaimed";
            long resid = type == 3 ? Num(l["prop"]) : type == 1 ? (Num(l["type"]) == 0 ? 71910 : Num(l["prop"])) : Num(l["itemId"]);
            long count = type == 0 ? 1 : Num(l["value"]);
            if (resid == 0 || count < 1 || (type == 0 && Num(l["type"]) != 2)) return "noLetter";
            StartProps(ctx);
            var items = new List<object>();
            if (type == 0 && Box(resid) is JObj b) items = b["items"] as List<object> ?? items;   // a report's box: what it holds
            else { var one = new JObj(); one["resid"] = resid; one["count"] = count; items.Add(one); }
            foreach (JObj it in items)
            {
                long id = Num(it["resid"]), n = Num(it["count"]);
                if (id == 71907 || id == 71910) Give(a, id, n);
                else GiveProp(a, id, n, ctx);
            }
            l[got] = 1;
            ctx.Out["get"] = 1; ctx.Out["fightback"] = l["fightback"] ?? (object)0;
            return null;
        }
    }
}
