// Part of the stand-in for the game's servers (a plain local stand-in on 127.0.0.1 only): the small per-run player
// state that requests change. Accounts come from replies.json ("accounts") and from registration (10020) or a
// first platform sign-in; names (11140), the chosen follower (11150), passwords (10023) and guide steps (11101)
// are kept until the stand-in stops.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed class Account
    {
        public string UserId;
        public string Password;   // null for accounts that sign in only through the platform sid
        public string Sid;        // the platform session id last bound to this account
        public long PlayerId;
        public string Name;       // null until 11140
        public int Area;
        public JObj Player = new JObj();               // lv, gold, silver, ... (replies.json "newPlayer" + overrides)
        public List<JObj> Followers = new List<JObj>(); // instid, resid, lv, position (-1 = not in the lineup)
        public Dictionary<int, List<JObj>> Lineups = new Dictionary<int, List<JObj>>(); // the other lineups by type (1 White, 2 Green, 3 Blue, 4 Purple): instid, position (14028, 14030); replies.json accounts[].lineups by type
        public List<JObj> Equips = new List<JObj>();    // instid, resid, lv, follower
        public List<JObj> Skills = new List<JObj>();    // instid, resid, follower, pos
        public List<JObj> Guides = new List<JObj>();    // id, type: the guide steps 11101 started and not yet reported done
        public List<JObj> Souls = new List<JObj>();     // resid, count: a follower's souls (14018, 10060)
        public List<JObj> Props = new List<JObj>();     // resid, count: the bag (10035)
        public List<JObj> Toggles = new List<JObj>();   // resid, count, star, times: the story stages fought (10034, 10190, 10191)
        public List<JObj> Materials = new List<JObj>(); // resid, count: gems, materials and papers (14027)
        public List<JObj> UniqueSkills = new List<JObj>(); // resid, curexp: the unique skills (10033, 10180)
        public int NextInstId = 1;
        public HashSet<int> SignedDays = new HashSet<int>();     // days of the month signed, 0 = the full-month bonus (14108)
        public int OpenGiftDays;                                 // open-server gift days claimed (14104)
        public DateTime OpenGiftDate;                            // the day of the last gift claimed
        public HashSet<int> RebatesDrawn = new HashSet<int>();   // rebate milestones drawn (10227)
        public List<object> Residues;                             // the residue chapters' manuals: skillresid, haveCompound, ownCount, worth, skill, residues (10037, 10270)
        public int ResidueRefreshes;                              // the residue chapters' refreshes of the holders (10255)
        public List<object> SwordRanks;                           // the Sword Tomb ranking, the player's own row with its stored silver (10039, 10292, 10290)
        public HuntState Hunt = new HuntState();                  // the slave hunt: the wish, its rewards, the prisoners, a master (10040, 14009-14012, 10310-10321)
        public JObj BrokenArray;                                  // the Broken Array tower: remainTimes, brokenStage, level fought, its board (12110, 10038, 12111, 12112, 10200)
        public int LuckCount;                                    // daily card flips left (10028)
        public HashSet<int> GiftsBought = new HashSet<int>();    // market gift packs bought, each once (10042, 10365)
        public long[] RecruitFreeAt = new long[3];               // market recruit tiers: unix ms of the next free draw (10043, 10061)
        public int RecruitFreeUsed, RecruitDraws;                // free draws of the first tier used, draws made (10061, 14013)

        /// <summary>0 until the player has a name and a follower (the client then runs the new-character path).</summary>
        public int IsFirstLogin { get { return Name != null && Followers.Count > 0 ? 1 : 0; } }

        public int NewInstId()
        {
            int max = 0;
            foreach (var l in new[] { Followers, Equips, Skills })
                foreach (var o in l)
                {
                    long n;
                    if (Json.TryLong(o["instid"], out n) && n > max) max = (int)n;
                }
            NextInstId = Math.Max(NextInstId, max + 1);
            return NextInstId++;
        }
    }

    public sealed class PlayerStore
    {
        readonly object gate = new object();
        readonly List<Account> accounts = new List<Account>();
        readonly JObj newPlayer;
        long nextPlayerId = 20001;

        public PlayerStore(JObj newPlayer, List<object> presets)
        {
            this.newPlayer = newPlayer ?? new JObj();
            if (presets != null)
                foreach (object p in presets)
                    if (p is JObj o) accounts.Add(FromPreset(o));
            foreach (var a in accounts) if (a.PlayerId >= nextPlayerId) nextPlayerId = a.PlayerId + 1;
        }

        /// <summary>The lock every state change and every reply built from the state is made under.</summary>
        public object Sync { get { return gate; } }

        public IReadOnlyList<Account> All { get { lock (gate) return accounts.ToArray(); } }

        Account FromPreset(JObj o)
        {
            var a = new Account();
            a.UserId = Json.Text(o["userId"]);
            a.Password = Json.Text(o["password"]);
            long pid;
            a.PlayerId = Json.TryLong(o["playerId"], out pid) ? pid : nextPlayerId++;
            a.Name = Json.Text(o["name"]);
            CopyInto(a.Player, newPlayer);
            if (o["player"] is JObj over) CopyInto(a.Player, over);
            a.Followers = ObjList(o["followers"]);
            a.Equips = ObjList(o["equips"]);
            a.Skills = ObjList(o["skills"]);
            a.Guides = ObjList(o["guides"]);
            a.Souls = ObjList(o["souls"]);
            a.Props = ObjList(o["props"]);
            a.Materials = ObjList(o["materials"]);
            a.UniqueSkills = ObjList(o["uniqueSkills"]);
            a.Hunt.Master = o["huntMaster"] as JObj;
            if (o["lineups"] is JObj ls) foreach (string k in ls.Keys) a.Lineups[int.Parse(k)] = ObjList(ls[k]);
            long luck;
            if (Json.TryLong(o["luckcount"], out luck)) a.LuckCount = (int)luck;
            return a;
        }

        static void CopyInto(JObj to, JObj from)
        {
            foreach (string k in from.Keys) to[k] = from[k];
        }

        static List<JObj> ObjList(object v)
        {
            var r = new List<JObj>();
            if (v is List<object> l) foreach (object x in l) if (x is JObj o) r.Add(o);
            return r;
        }

        public Account Create(string userId, string password)
        {
            var a = new Account { UserId = userId, Password = password, PlayerId = nextPlayerId++ };
            CopyInto(a.Player, newPlayer);
            accounts.Add(a);
            return a;
        }

        public Account ByUserId(string userId)
        {
            if (userId == null) return null;
            return accounts.Find(a => string.Equals(a.UserId, userId, StringComparison.Ordinal));
        }

        public Account ByPlayerId(long playerId) { return accounts.Find(a => a.PlayerId == playerId); }

        public Account BySid(string sid) { return accounts.Find(a => a.Sid != null && a.Sid == sid); }

        public Account ByName(string name) { return accounts.Find(a => a.Name != null && a.Name == name); }
    }
}
