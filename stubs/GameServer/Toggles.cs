// Part of the stand-in for the game's servers (plain, local): the story stages. The player's progress (each stage
// fought: resid, count, star, times) is kept in the per-run account. 10034 answers a chapter's stages and the
// chapters' stars. A fight (10190) at a tier up to the next star takes the stage's energy, pays its silver and
// experience (30% more a tier, as the client shows), records the star and pushes the battle script (11000), its
// end (10810), the changed stage (10800) and the player (10500), with a level reached (12007: levels.maxexp); a
// lineup whose levels add up to less than the stage's power loses instead (battle result 3, a battle script the lineup dies in): nothing is taken, paid or
// recorded. A tier's drop (stages.<id>.drops.<tier>: a hero's souls) comes with each fight won (10190 resid, count;
// 10191 reward), with the souls' push (10510 new, 10530 more). A sweep (10191) repeats a cleared tier count times for count x the energy. Too little energy, too many
// fights today or a stage not reached is refused. 10300 {chapter} gives a chapter's rewards once, when every stage
// of it has three stars; 14051 {toggleId} buys a stage's fights of the day back for gold (the n-th time's price).
// Actions: toggleInfo, toggleRush, toggleSweep, chapterForce, toggleRefresh.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        JObj Stage(object id) { return ((config["toggles"] as JObj)?["stages"] as JObj)?[Json.Text(id) ?? ""] as JObj; }

        static JObj Fought(Account a, object id) { return a.Toggles.Find(t => Json.Text(t["resid"]) == Json.Text(id)); }

        /// <summary>A chapter's stars: the fewest any of its stages has, once all are cleared.</summary>
        long ChapterStars(Account a, string chapter)
        {
            var stages = ((config["toggles"] as JObj)?["chapters"] as JObj)?[chapter] as List<object>;
            long stars = 3;
            foreach (object s in stages ?? new List<object>()) { JObj t = Fought(a, s); stars = Math.Min(stars, t == null ? 0 : Num(t["star"])); }
            return stars;
        }

        void ToggleOut(Account a, Ctx ctx, string chapter)
        {
            var chapters = (config["toggles"] as JObj)?["chapters"] as JObj;
            var ids = new List<object>(); var stars = new List<object>();
            foreach (string c in (IReadOnlyList<string>)chapters?.Keys ?? new List<string>()) { ids.Add(long.Parse(c)); stars.Add(ChapterStars(a, c)); }
            ctx.Out["perfectId"] = ids; ctx.Out["chapterStars"] = stars;
            ctx.Out["togglelist"] = RenderList("toggle", a.Toggles.FindAll(t => Json.Text(Stage(t["resid"])?["chapter"]) == chapter), ctx);
        }

        /// <summary>The player's experience: each maxexp reached is a level (levels.maxexp of the new level, past the list its
        /// last), with the level's gifts and what it opens (12007: the client's GetLineUpNum; heroes and equipment up to level + 10).</summary>
        void GainExp(Account a, long exp, Ctx ctx)
        {
            JObj levels = config["levels"] as JObj;
            var table = levels?["maxexp"] as List<object>;
            a.Player["curexp"] = Num(a.Player["curexp"]) + exp;
            while (table != null && Num(a.Player["curexp"]) >= Num(a.Player["maxexp"]))
            {
                long lv = Num(a.Player["lv"]) + 1;
                a.Player["curexp"] = Num(a.Player["curexp"]) - Num(a.Player["maxexp"]);
                a.Player["lv"] = lv;
                a.Player["maxexp"] = Num(table[(int)Math.Min(lv, table.Count) - 1]);
                a.Player["gold"] = Num(a.Player["gold"]) + Num(ctx.Out["levelGold"] = levels["gold"]);
                a.Player["silver"] = Num(a.Player["silver"]) + Num(ctx.Out["levelSilver"] = levels["silver"]);
                a.Player["curforce"] = Num(a.Player["curforce"]) + Num(ctx.Out["addForce"] = levels["addForce"]);
                ctx.Out["levelUp"] = 1;
                ctx.Out["lineupNum"] = 1 + new List<long> { 2, 4, 9, 11, 16, 21, 26 }.FindAll(l => l <= lv).Count;
                ctx.Out["maxLevel"] = lv + 10;
            }
        }

        string DoToggle(string action, Ctx ctx)
        {
            Account a = Need(ctx);
            JObj req = ctx.Req;
            if (action == "toggleInfo")   // 10034 {chapterId}: 0 = the latest chapter reached (the first, or the one after a chapter whose stages were all won)
            {
                string chapter = Json.Text(req["chapterId"]);
                if (chapter == null || chapter == "0")
                {
                    chapter = null;
                    var all = (config["toggles"] as JObj)?["chapters"] as JObj;
                    foreach (string c in ((IReadOnlyList<string>)all?.Keys ?? new List<string>()))
                        if (chapter == null || (all[chapter] as List<object>).TrueForAll(st => Fought(a, st) != null)) chapter = c;
                }
                if (chapter == null) return "badToggle";
                ToggleOut(a, ctx, chapter);
                ctx.Out["chapterId"] = long.Parse(chapter);
                ctx.Out["isEat"] = a.Player.Has("eaten" + chapter) ? 1 : 0;
                return null;
            }
            if (action == "chapterForce")   // 10300 {chapter}
            {
                string chapter = Json.Text(req["chapter"]) ?? "";
                var rewards = (((config["toggles"] as JObj)?["rewards"] as JObj)?[chapter]) as List<object>;
                if (rewards == null) return "badToggle";
                if (ChapterStars(a, chapter) < 3) return "notAllStars";
                if (a.Player.Has("eaten" + chapter)) return "alreadyClaimed";
                a.Player["eaten" + chapter] = 1;
                StartProps(ctx);
                foreach (JObj r in rewards)
                    if (Num(r["resid"]) == 71907 || Num(r["resid"]) == 71910) Give(a, r["resid"], r["count"]); else GiveProp(a, r["resid"], Num(r["count"]), ctx);
                return null;
            }
            if (action == "toggleRefresh")   // 14051 {toggleId}: today's fights back, for gold
            {
                JObj st = Stage(req["toggleId"]), t = Fought(a, req["toggleId"]);
                var costs = (config["toggles"] as JObj)?["refreshCosts"] as List<object> ?? new List<object>();
                if (st == null || t == null || Num(t["count"]) < Num(st["frequency"])) return "badToggle";
                if (Num(t["times"]) >= costs.Count) return "noMoreRefreshes";
                long cost = Num(costs[(int)Num(t["times"])]);
                if (Num(a.Player["gold"]) < cost) return "notEnoughGold";
                a.Player["gold"] = Num(a.Player["gold"]) - cost;
                t["count"] = 0; t["times"] = Num(t["times"]) + 1;
                ToggleOut(a, ctx, Json.Text(st["chapter"]));
                var changed = new JObj();
                foreach (string k in t.Keys) changed[k] = t[k];
                changed["perfectId"] = ctx.Out["perfectId"]; changed["chapterStars"] = ctx.Out["chapterStars"];
                ctx.Out["toggle"] = changed;
                return null;
            }
            // 10190 {toggleid, hardState}; 10191 {toggleid, hardState, count}
            JObj stage = Stage(req["toggleid"]);
            if (stage == null) return "badToggle";
            JObj t0 = Fought(a, req["toggleid"]);
            long tier = Num(req["hardState"]), count = action == "toggleSweep" ? Num(req["count"]) : 1, star = t0 == null ? 0 : Num(t0["star"]);
            JObj before = Stage(Num(req["toggleid"]) - 1);
            bool reached = before == null || Json.Text(before["chapter"]) != Json.Text(stage["chapter"]) || Fought(a, Num(req["toggleid"]) - 1) != null;
            if (!reached || tier < 0 || tier > 2 || tier > star || count < 1 || (action == "toggleSweep" && tier >= star)) return "badToggle";
            if ((t0 == null ? 0 : Num(t0["count"])) + count > Num(stage["frequency"])) return "noFightsLeft";
            long energy = Num(stage["energy"]) * count;
            if (Num(a.Player["curforce"]) < energy) return "notEnoughEnergy";
            long power = 0;
            foreach (var f in a.Followers) if (Pos(f) >= 0) power += Num(f["lv"]);
            JObj monster = (BattleCfg()["monsters"] as JObj)?[Json.Text(req["toggleid"])] as JObj;   // the stage's monster (its battle: Battles.cs)
            if (action == "toggleRush") RivalBattle(ctx, power >= Num(stage["power"]), new List<object> { monster }, Num(monster?["lv"]));
            if (action == "toggleRush" && power < Num(stage["power"]))   // lost: nothing changes
            {
                ctx.Out["lost"] = 1; ctx.Out["battleResult"] = 3; ctx.Out["silver"] = 0; ctx.Out["exp"] = 0; ctx.Out["star"] = star; ctx.Out["resid"] = 0; ctx.Out["count"] = 0;
                ctx.Out["totalCount"] = t0 == null ? 0 : t0["count"];
                var none = new List<object>();
                foreach (var f in a.Followers) if (Pos(f) >= 0) { var fe = new JObj(); fe["resid"] = f["resid"]; fe["lv"] = f["lv"]; fe["exp"] = 0; none.Add(fe); }
                ctx.Out["followers"] = none;
                return null;
            }
            ctx.Out["won"] = 1; ctx.Out["battleResult"] = 1;
            if (t0 == null) { t0 = new JObj(); t0["resid"] = Num(req["toggleid"]); t0["count"] = 0; t0["star"] = 0; t0["times"] = 0; a.Toggles.Add(t0); }
            long silver = (long)Math.Round(Num(stage["silver"]) * (1 + 0.3 * tier)) * count, exp = Num(stage["exp"]) * count;
            a.Player["curforce"] = Num(a.Player["curforce"]) - energy;
            a.Player["silver"] = Num(a.Player["silver"]) + silver;
            GainExp(a, exp, ctx);
            t0["count"] = Num(t0["count"]) + count;
            t0["star"] = Math.Max(star, tier + 1);
            ctx.Out["silver"] = silver; ctx.Out["exp"] = exp; ctx.Out["star"] = t0["star"]; ctx.Out["totalCount"] = t0["count"];
            JObj drop = (stage["drops"] as JObj)?[tier.ToString()] as JObj;   // the tier's drop, each fight: a hero's souls
            var reward = new List<object>(); var updatedSouls = new List<JObj>();
            ctx.Out["resid"] = drop == null ? 0 : Num(drop["resid"]); ctx.Out["count"] = drop == null ? 0 : Num(drop["count"]) * count;
            ctx.Out["reward"] = reward;
            if (drop != null)
            {
                var got = new JObj(); got["resid"] = ctx.Out["resid"]; got["count"] = ctx.Out["count"]; reward.Add(got);
                JObj soul = a.Souls.Find(x => Num(x["resid"]) == Num(drop["resid"]));
                if (soul == null) { soul = new JObj(); soul["resid"] = Num(drop["resid"]); soul["count"] = 0L; a.Souls.Add(soul); ctx.Out["newSoul"] = soul; }
                else updatedSouls.Add(soul);
                soul["count"] = Num(soul["count"]) + Num(got["count"]);
            }
            ctx.Out["updatedSouls"] = RenderList("soul", updatedSouls, ctx);
            var lineup = new List<object>();
            foreach (var f in a.Followers) if (Pos(f) >= 0) { var fe = new JObj(); fe["resid"] = f["resid"]; fe["lv"] = f["lv"]; fe["exp"] = exp; lineup.Add(fe); }
            ctx.Out["followers"] = lineup;
            ToggleOut(a, ctx, Json.Text(stage["chapter"]));
            var up = new JObj();
            foreach (string k in t0.Keys) up[k] = t0[k];
            up["perfectId"] = ctx.Out["perfectId"]; up["chapterStars"] = ctx.Out["chapterStars"];
            ctx.Out["toggle"] = up;
            return null;
        }
    }
}
