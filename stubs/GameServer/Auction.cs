// Part of the stand-in for the game's servers (plain, local): the glory auction. The lots of replies.json
// "auction" are one auction house for the run (every player sees the same lots, until 'hours' after the first
// look). 10047 lists them (auctionInfo) and pushes the end (10049),
// 10048 the lots the player is the top bidder of (myBids), 10681 the past sales (auctionRecord). A bid (10161
// {instid, worth}) must reach the client's minimum (the worth while nobody has bid, else worth + ceil(auctionPrice
// x 0.3 x count), twice the worth once timed out) and the player's glory: the glory is taken (10500), the top bidder
// before is paid back, and the lot is pushed with its new bidder (10680). A lot that isn't there, one the player
// leads already, a bid too low and one above the glory are refused.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        List<object> lots;
        long auctionEnds;   // unix ms: the end of the run's auction, 'hours' after the first look

        List<object> Lots() { return lots ?? (lots = Json.Parse(Json.Write((config["auction"] as JObj)?["lots"] ?? new List<object>())) as List<object>); }

        string DoAuction(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            switch (action)
            {
                case "auctionInfo":     // 10047 (and 10049: when the auction ends)
                    ctx.Out["auctionlist"] = Lots();
                    if (auctionEnds == 0) auctionEnds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Num((config["auction"] as JObj)?["hours"]) * 3600000;
                    ctx.Out["remainTime"] = auctionEnds;
                    return null;
                case "myBids":          // 10048
                    ctx.Out["selflist"] = Lots().FindAll(l => Json.Text(((JObj)l)["owner"]) == a.Name);
                    return null;
                case "auctionRecord":   // 10681
                    ctx.Out["recordList"] = (config["auction"] as JObj)?["records"] ?? new List<object>();
                    return null;
            }
            // 10161 {instid, worth}
            JObj lot = Lots().Find(l => Json.Text(((JObj)l)["instid"]) == Json.Text(ctx.Req["instid"])) as JObj;
            if (lot == null) return "noLot";
            string owner = Json.Text(lot["owner"]) ?? string.Empty;
            if (owner == a.Name) return "alreadyTop";
            long worth = Num(lot["worth"]), bid = Num(ctx.Req["worth"]);
            long min = Num(lot["timeOut"]) == 1 ? worth * 2 : owner == string.Empty ? worth : worth + (long)Math.Ceiling(Num(lot["auctionPrice"]) * 0.3 * Num(lot["count"]));
            if (bid < min) return "bidTooLow";
            if (Num(a.Player["glory"]) < bid) return "notEnoughGlory";
            a.Player["glory"] = Num(a.Player["glory"]) - bid;
            Account before = owner == string.Empty ? null : Players.ByName(owner);
            if (before != null) before.Player["glory"] = Num(before.Player["glory"]) + worth;
            lot["owner"] = a.Name; lot["worth"] = bid; lot["isFirst"] = 1;
            ctx.Out["lot"] = lot;
            return null;
        }
    }
}
