// Part of the stand-in for the game's servers (plain, local): world chat. 12001 tells the horns (prop 71901) in
// the bag; 12003 checks a message may go out: a free chat time of the day is used first (player.chatFreeTimes,
// pushed with 10500), else a horn is taken from the bag; with neither, send is 0. A message on the chat server
// (12005 {content}) is relayed as a 12005 push to every chat connection signed in with 12006, as a chat server
// relays it; an empty one is refused.
// CD keys (replies.json "cdkeys"): 10480 {cdkey} gives the code's prop once per player; an unknown or used code
// is refused. Feedback: 10470 {bug} keeps the text (Feedback); an empty one is refused.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        const int Horn = 71901;
        readonly List<Conn> chatConns = new List<Conn>();
        readonly HashSet<string> usedCdKeys = new HashSet<string>();
        /// <summary>The feedback texts received, in order.</summary>
        public readonly List<string> Feedback = new List<string>();

        static long Horns(Account a) { JObj p = a.Props.Find(x => Num(x["resid"]) == Horn); return p == null ? 0 : Num(p["count"]); }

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
                    foreach (Conn c in to) { try { Send(c, push); } catch (System.Exception) { } }
                    return null;
                }
            }
            return null;
        }
    }
}
