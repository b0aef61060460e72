// Part of the stand-in for the game's servers (plain, local): what the leader-info requests change in the per-run
// account state ("leader" in replies.json). Energy is bought with gold (10370, the price of the n-th purchase of
// the day), raised by a prop (10491), glory is bought with silver (10162), and a rename (14060) uses a rename card;
// each pushes the player (10500) and the bag's changes. A request the state does not allow is refused with an errorcode.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        JObj Leader() { return config["leader"] as JObj; }

        string DoLeader(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj req = ctx.Req;
            JObj rule = Leader() ?? new JObj();
            StartProps(ctx);
            switch (action)
            {
                case "buyEnergy":      // 10370
                {
                    var costs = rule["energyCosts"] as List<object> ?? new List<object>();
                    long times = Num(a.Player["buyEnergyTimes"]);
                    if (times >= costs.Count) return "noMoreEnergyBuys";
                    long cost = Num(costs[(int)times]);
                    if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    a.Player["buyEnergyTimes"] = times + 1;
                    a.Player["curforce"] = Num(a.Player["curforce"]) + Num(rule["energyBought"]);
                    return null;
                }
                case "useProp":        // 10491 {resid}
                {
                    var use = (rule["props"] as JObj)?[Json.Text(req["resid"]) ?? ""] as JObj;
                    if (use == null && Box(req["resid"]) != null) return OpenBox(a, req["resid"], 1, ctx);   // a box (Market.cs)
                    if (use == null) return "cannotUse";
                    if (!TakeProp(a, req["resid"], 1, ctx)) return "noProp";
                    a.Player["curforce"] = Num(a.Player["curforce"]) + Num(use["curforce"]);
                    ctx.Out["useType"] = Num(use["type"]);
                    ctx.Out["obtained"] = new List<object>();
                    return null;
                }
                case "gloryExchange":  // 10162 {glory}
                {
                    long glory = Num(req["glory"]);
                    long cost = glory * Num(rule["silverPerGlory"]);
                    if (glory < 1) return "badCount";
                    if (Num(a.Player["silver"]) < cost) return "notEnoughSilver";
                    a.Player["silver"] = Num(a.Player["silver"]) - cost;
                    a.Player["glory"] = Num(a.Player["glory"]) + glory;
                    return null;
                }
                case "rename":         // 14060 {name}
                {
                    string name = Trimmed(req["name"]);
                    if (string.IsNullOrEmpty(name) || name.IndexOf(' ') >= 0 || NameWidth(name) > 14) return "badName";
                    if (name == a.Name) return "sameName";
                    Account other = Players.ByName(name);
                    if (other != null && other != a) return "nameTaken";
                    if (!TakeProp(a, rule["renameCard"], 1, ctx)) return "noRenameCard";
                    a.Name = name;
                    return null;
                }
            }
            return null;
        }
    }
}
