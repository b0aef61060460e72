// Part of the stand-in for the game's servers (plain, local): the battle script a fight pushes (11000), built from
// its two sides ("rivalBattles" in replies.json). The player's side is one of his lineups (the main one, a vein's or a
// country's): each hero at his slot (selfArray), with hpPerLevel x his level of hp and the skills put on him. The
// rival's side is the rival's own heroes (another player's lineup, a stage's monster, the boss), else "heroes". Each
// round every living hero of the player strikes the rival's first living hero, then every living rival hero strikes
// back; the winner's strikes kill, the loser's wound (a quarter of the hero's hp, never his last point), until one
// side is down. A hero whose first skill is one of "fx" (a skill whose battle effect the client's data holds) strikes
// with it at his first turn. The boss's fight deals the attack's hit in all: the boss kills a hero a round while it lives.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        sealed class Fighter { public long Resid, Hp, Total, Pos, Skill; public List<object> Skills = new List<object>(); }

        JObj BattleCfg() { return config["rivalBattles"] as JObj ?? new JObj(); }

        Fighter NewFighter(object resid, long lv, long pos)
        {
            long hp = Math.Max(1, Num(BattleCfg()["hpPerLevel"]) * lv);
            return new Fighter { Resid = Num(resid), Hp = hp, Total = hp, Pos = pos };
        }

        /// <summary>The player's side: a lineup's entries (instid, position) as their heroes, with the skills put on each.</summary>
        List<Fighter> Lineup(Account a, IEnumerable<JObj> lineup)
        {
            var side = new List<Fighter>();
            var fx = BattleCfg()["fx"] as List<object> ?? new List<object>();
            foreach (JObj e in lineup ?? new List<JObj>())
            {
                JObj f = Follower(a, e["instid"]);
                if (f == null || Pos(e) < 0) continue;
                Fighter h = NewFighter(f["resid"], Num(f["lv"]), Pos(e) + 1);
                var skills = a.Skills.FindAll(s => Json.Text(s["follower"]) == Json.Text(f["instid"]));
                skills.Sort((x, y) => Num(x["pos"]).CompareTo(Num(y["pos"])));
                foreach (JObj s in skills) h.Skills.Add(Num(s["resid"]));
                if (h.Skills.Count > 0 && fx.Exists(x => Num(x) == Num(h.Skills[0]))) h.Skill = Num(h.Skills[0]);
                side.Add(h);
            }
            side.Sort((x, y) => x.Pos.CompareTo(y.Pos));
            return side;
        }

        /// <summary>A rival's side: his heroes (resids, or objects with resid, resId or follower and maybe lv) at his level; none: "heroes".</summary>
        List<Fighter> Rivals(IEnumerable<object> heroes, long lv)
        {
            var side = new List<Fighter>();
            foreach (object h in heroes ?? new List<object>())
            {
                JObj o = h as JObj;
                object resid = o == null ? h : o["resid"] ?? o["resId"] ?? o["follower"];
                if (Num(resid) != 0) side.Add(NewFighter(resid, o != null && o.Has("lv") ? Num(o["lv"]) : lv, side.Count + 1));
            }
            if (side.Count == 0) foreach (object h in BattleCfg()["heroes"] as List<object> ?? new List<object>()) side.Add(NewFighter(h, lv, side.Count + 1));
            return side;
        }

        /// <summary>A fight of the main lineup against a rival's heroes: out.won or out.lost, and its battle (11000).</summary>
        void RivalBattle(Ctx ctx, bool won, IEnumerable<object> rival, long rivalLv, List<JObj> lineup = null)
        {
            Account a = Need(ctx);
            ctx.Out[won ? "won" : "lost"] = 1;
            ctx.Out["battle"] = Battle(Lineup(a, lineup ?? a.Followers), Rivals(rival, rivalLv), won, won ? 1 : 3, rivalLv);
        }

        /// <summary>The battle script (11000) of the two sides; type: the client's result (1 won, 3 lost, -1 the boss's);
        /// selfTotal above 0: what the player's side deals in all (the boss's hit).</summary>
        JObj Battle(List<Fighter> self, List<Fighter> rival, bool won, int type, long rivalLv, long selfTotal = 0)
        {
            long hits = selfTotal <= 0 ? 0 : won ? self.Count : self.Count * (self.Count + 1) / 2, rest = hits == 0 ? 0 : selfTotal % hits;
            var turns = new List<object>();
            for (int round = 1; self.Exists(f => f.Hp > 0) && rival.Exists(f => f.Hp > 0); round++)
            {
                var cells = new List<object>();
                foreach (List<Fighter> side in new[] { self, rival })
                    foreach (Fighter f in side)
                    {
                        Fighter t = (side == self ? rival : self).Find(x => x.Hp > 0);
                        if (f.Hp <= 0 || t == null) continue;
                        long hit = side == self && hits > 0 ? selfTotal / hits + (rest-- > 0 ? 1 : 0) : (side == self) == won ? t.Hp : Math.Min(t.Hp - 1, (t.Total + 3) / 4);
                        long dealt = Math.Min(hit, t.Hp);
                        t.Hp -= dealt;
                        var cell = new JObj();
                        cell["cell"] = new List<object> { side == self ? 0 : 1, f.Pos, t.Pos, f.Skill, 1, 0, dealt, t.Hp > 0 ? 0 : 1, 0 };
                        cell["groupHp"] = new List<object>(); cell["groupDead"] = new List<object>(); cell["overCome"] = new List<object>(); cell["rateshoot"] = new JObj();
                        cells.Add(cell);
                        f.Skill = 0;
                    }
                var r = new JObj();
                r["type"] = 0; r["curRoundNum"] = round; r["isLevelUp"] = -1; r["enemyhp"] = new List<object>(); r["selfhp"] = new List<object>(); r["turn"] = cells;
                turns.Add(r);
            }
            var o = Result(11000, 1);
            o["type"] = type; o["selfArray"] = Slots(self); o["enemyArray"] = Slots(rival); o["enemyLevel"] = rivalLv;
            o["self"] = Sides(self); o["enemy"] = Sides(rival); o["selfAgile"] = 70; o["enemyAgile"] = 50; o["turns"] = turns;
            return o;
        }

        static string Slots(List<Fighter> side)
        {
            var r = new long[8];
            foreach (Fighter f in side) if (f.Pos >= 1 && f.Pos <= 8) r[f.Pos - 1] = f.Resid;
            return "[" + string.Join(",", r) + "]";
        }

        static List<object> Sides(List<Fighter> side)
        {
            var r = new List<object>();
            foreach (Fighter f in side) { var o = new JObj(); o["resid"] = f.Resid; o["totalHp"] = f.Total; o["skill"] = f.Skills; r.Add(o); }
            return r;
        }
    }
}
