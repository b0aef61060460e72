// Part of the stand-in for the game's servers (plain, local): the training hub's Broken Array tower. Its per-run
// state is kept in the account (BrokenArray: remainTimes, brokenStage, level). 12110 tells the challenges left
// today, the round and the three levels' rewards (replies.json "brokenArray"); a challenge (10038 {index} 1-3)
// takes one of the day's challenges and answers the level's line-up, kept as the level's board (index 0 answers the
// level being fought; "levelCells" are a level's own cells); breaking a stone brick (12112 {index}, type 2 on the board)
// costs the round + 4 gold (as the client checks) and empties its cell; a guard (10210 {boxidx}, types 3-5) is fought
// (the battle as 11000 from "rivalBattles") and beaten when none of his followers is above the player's level: his cell
// empties and he gives guardReward; the last brick emptied ends the level and gives its reward (to the player, pushed
// as 10500); quitting (12111) ends the level. No challenge left, a brick with no level being fought, a cell that holds
// no stone (no guard for a fight) and too little gold are refused. A refresh (10200) of the level being fought, while a
// challenge is left (as the client checks), costs refreshCost gold (the client's price) and turns the board one cell on.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        JObj Broken(Account a)
        {
            JObj cfg = config["brokenArray"] as JObj ?? new JObj();
            if (a.BrokenArray == null)
            {
                a.BrokenArray = new JObj();
                a.BrokenArray["remainTimes"] = Num(cfg["times"]);
                a.BrokenArray["brokenStage"] = 1;
                a.BrokenArray["level"] = 0;
            }
            return a.BrokenArray;
        }

        string DoBrokenArray(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj b = Broken(a), cfg = config["brokenArray"] as JObj ?? new JObj();
            var rewards = cfg["rewards"] as List<object> ?? new List<object>();
            long level = Num(b["level"]), index = Num(ctx.Req["index"]);
            switch (action)
            {
                case "arrayChallenge":   // 10038 {index}
                    if (index == 0 && level == 0) return "noFightsLeft";
                    if (index != 0)
                    {
                        if (index < 1 || index > rewards.Count) return "badToggle";
                        if (Num(b["remainTimes"]) <= 0) return "noFightsLeft";
                        b["remainTimes"] = Num(b["remainTimes"]) - 1;
                        b["level"] = level = index;
                        var board = new List<object>();
                        foreach (object c in cfg["lineup"] as List<object> ?? new List<object>())
                        {
                            var cell = new JObj();
                            foreach (string k in ((JObj)c).Keys) cell[k] = ((JObj)c)[k];
                            board.Add(cell);
                        }
                        if ((cfg["levelCells"] as JObj)?[index.ToString()] is JObj cells)   // a level's own cells in place of the lineup's
                            foreach (string k in cells.Keys) board[int.Parse(k)] = cells[k];
                        b["board"] = board;
                    }
                    ctx.Out["boxList"] = b["board"];
                    break;
                case "arrayBrick":       // 12112 {index}
                case "arrayFight":       // 10210 {boxidx}
                {
                    if (level == 0) return "noFightsLeft";
                    bool fight = action == "arrayFight";
                    if (fight) index = Num(ctx.Req["boxidx"]);
                    var board = b["board"] as List<object>;
                    long type = index < 0 || index >= board.Count ? -1 : Num(((JObj)board[(int)index])["type"]);
                    if (fight ? type < 3 : type != 2) return "badToggle";
                    var got = new List<object>();
                    ctx.Out["obtainProp"] = got;
                    if (fight)
                    {
                        var guards = (List<object>)((JObj)board[(int)index])["followers"];
                        bool won = guards.TrueForAll(g => Num(((JObj)g)["lv"]) <= Num(a.Player["lv"]));
                        RivalBattle(ctx, won, guards, Num(((JObj)guards[0])["lv"]));
                        if (!won) break;
                    }
                    else
                    {
                        long cost = Num(b["brokenStage"]) + 4;
                        if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                        a.Player["gold"] = Num(a.Player["gold"]) - cost;
                    }
                    var empty = new JObj();
                    empty["type"] = 0;
                    board[(int)index] = empty;
                    if (board.TrueForAll(c => Num(((JObj)c)["type"]) == 0))
                    {
                        var r = rewards[(int)level - 1] as JObj ?? new JObj();
                        Give(a, r["resid"], r["count"]);
                        got.Add(r);
                        b["level"] = 0;
                    }
                    if (fight)
                    {
                        var r = cfg["guardReward"] as JObj ?? new JObj();
                        Give(a, r["resid"], r["count"]);
                        got.Add(r);
                    }
                    break;
                }
                case "arrayRefresh":     // 10200
                {
                    if (level == 0 || Num(b["remainTimes"]) <= 0) return "noFightsLeft";
                    if (Num(a.Player["gold"]) < Num(cfg["refreshCost"])) return "notEnoughGold";
                    a.Player["gold"] = Num(a.Player["gold"]) - Num(cfg["refreshCost"]);
                    var board = (List<object>)b["board"];
                    board.Insert(0, board[board.Count - 1]);
                    board.RemoveAt(board.Count - 1);
                    ctx.Out["boxList"] = board;
                    break;
                }
                case "arrayQuit":        // 12111
                    b["level"] = 0;
                    break;
            }
            ctx.Out["remainTimes"] = b["remainTimes"];
            ctx.Out["brokenStage"] = b["brokenStage"];
            ctx.Out["rewards"] = rewards;
            return null;
        }
    }
}
