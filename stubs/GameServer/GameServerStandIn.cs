// Stand-in for the game's servers: the gate-address HTTP endpoint and the gateway, game, boss and chat TCP
// servers, as one plain local program on 127.0.0.1 only. It speaks the client's framing (Wire.cs), reads requests
// leniently (Json.cs) and answers each request cmd from replies.json beside it: the reply and the pushes that
// follow it, with placeholders filled from the request, from its own addresses and ports, and from the per-run
// player state (Players.cs) that requests change; its HTTP port also serves an offered update's files (Update.cs).
// Tests start it in-process on free ports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>One request as received (for logs and tests).</summary>
    public sealed class ReceivedRequest
    {
        public string Server;   // "http", "gateway", "game", "boss" or "chat"
        public int Cmd;         // -1 if the request had no readable cmd
        public string Text;     // the decoded JSON as the client wrote it
        public JObj Request;    // the leniently parsed request (null if it could not be read)
    }

    public sealed partial class GameServerStandIn : IDisposable
    {
        public const string Host = "127.0.0.1";

        readonly JObj config;
        readonly string key;
        readonly int[] wantedPorts; // http, gateway, game, boss, chat
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly List<ReceivedRequest> received = new List<ReceivedRequest>();
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly object logLock = new object();
        int nextConnId;

        public PlayerStore Players { get; private set; }

        /// <summary>
        /// The userId that platform (sid) sign-ins use. From replies.json "platformAccount"; set it to null to make
        /// each new sid a new account (a first login: name and follower still to choose).
        /// </summary>
        public string PlatformAccount { get; set; }

        /// <summary>Where log lines go; stdout by default.</summary>
        public Action<string> Log { get; set; }

        public int HttpPort { get; private set; }
        public int GatewayPort { get; private set; }
        public int GamePort { get; private set; }
        public int BossPort { get; private set; }
        public int ChatPort { get; private set; }

        /// <summary>What the client's HJ_HTTP needs: it appends the channel number.</summary>
        public string GateUrl { get { return "http://" + Host + ":" + HttpPort + "/gate_address?channel="; } }

        public string Key { get { return key; } }

        /// <summary>Ports 0 (the default) mean free ports chosen by the system. replyFile null: replies.json beside the program.</summary>
        public GameServerStandIn(string replyFile = null, int httpPort = 0, int gatewayPort = 0, int gamePort = 0, int bossPort = 0, int chatPort = 0)
        {
            config = LoadConfig(replyFile);
            key = Json.Text(config["key"]) ?? Wire.DefaultKey;
            wantedPorts = new[] { httpPort, gatewayPort, gamePort, bossPort, chatPort };
            Players = new PlayerStore(config["newPlayer"] as JObj, config["accounts"] as List<object>);
            PlatformAccount = Json.Text(config["platformAccount"]);
            Log = line => Console.WriteLine(line);
        }

        static JObj LoadConfig(string replyFile)
        {
            string text = null;
            if (replyFile != null) text = File.ReadAllText(replyFile);
            else
            {
                string beside = Path.Combine(AppContext.BaseDirectory, "replies.json");
                if (File.Exists(beside)) text = File.ReadAllText(beside);
                else
                {
                    using (Stream s = typeof(GameServerStandIn).Assembly.GetManifestResourceStream("GameServer.replies.json"))
                    {
                        if (s == null) throw new FileNotFoundException("replies.json not found", beside);
                        using (var r = new StreamReader(s, Encoding.UTF8)) text = r.ReadToEnd();
                    }
                }
            }
            var o = Json.Parse(text) as JObj;
            if (o == null) throw new JsonFormatException("replies.json: not an object");
            return o;
        }

        /// <summary>The requests received so far, in order.</summary>
        public IReadOnlyList<ReceivedRequest> Received { get { lock (received) return received.ToArray(); } }

        /// <summary>The requests with this cmd received so far (on any server).</summary>
        public List<ReceivedRequest> ReceivedOf(int cmd)
        {
            var r = new List<ReceivedRequest>();
            lock (received) foreach (var q in received) if (q.Cmd == cmd) r.Add(q);
            return r;
        }

        public void Start()
        {
            string[] kinds = { "http", "gateway", "game", "boss", "chat" };
            var bound = new int[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                var l = new TcpListener(IPAddress.Loopback, wantedPorts[i]);
                l.Start(64);
                listeners.Add(l);
                bound[i] = ((IPEndPoint)l.LocalEndpoint).Port;
            }
            HttpPort = bound[0]; GatewayPort = bound[1]; GamePort = bound[2]; BossPort = bound[3]; ChatPort = bound[4];
            for (int i = 0; i < kinds.Length; i++)
            {
                string kind = kinds[i];
                TcpListener l = listeners[i];
                Task.Run(() => AcceptLoop(l, kind));
            }
            Write("stand-in listening on " + Host + ": http " + HttpPort + ", gateway " + GatewayPort + ", game " + GamePort
                + ", boss " + BossPort + ", chat " + ChatPort + "; gate URL " + GateUrl);
        }

        public void Dispose()
        {
            stop.Cancel();
            foreach (var l in listeners) { try { l.Stop(); } catch (Exception) { } }
            lock (clients)
            {
                foreach (var c in clients) { try { c.Close(); } catch (Exception) { } }
                clients.Clear();
            }
        }

        void Write(string line)
        {
            Action<string> log = Log;
            if (log == null) return;
            lock (logLock) log(line);
        }

        async Task AcceptLoop(TcpListener listener, string kind)
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient c;
                try { c = await listener.AcceptTcpClientAsync(stop.Token); }
                catch (Exception) { return; }
                lock (clients) clients.Add(c);
                int id = Interlocked.Increment(ref nextConnId);
                if (kind == "http") _ = Task.Run(() => ServeHttp(c, id));
                else _ = Task.Run(() => ServeSocket(c, kind, id));
            }
        }

        void Forget(TcpClient c)
        {
            lock (clients) clients.Remove(c);
            try { c.Close(); } catch (Exception) { }
        }

        // ---- HTTP: GET /gate_address?channel=N -------------------------------------------------------------

        async Task ServeHttp(TcpClient c, int id)
        {
            try
            {
                NetworkStream ns = c.GetStream();
                var head = new StringBuilder();
                var buf = new byte[4096];
                while (head.Length < 16384 && head.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal) < 0)
                {
                    int n = await ns.ReadAsync(buf, 0, buf.Length, stop.Token);
                    if (n <= 0) break;
                    head.Append(Encoding.ASCII.GetString(buf, 0, n));
                }
                string first = head.ToString().Split('\n')[0].Trim();
                string[] parts = first.Split(' ');
                string target = parts.Length > 1 ? parts[1] : "/";
                string path = target, query = string.Empty;
                int q = target.IndexOf('?');
                if (q >= 0) { path = target.Substring(0, q); query = target.Substring(q + 1); }
                var req = new JObj();
                foreach (string kv in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = kv.IndexOf('=');
                    string k = Uri.UnescapeDataString(eq >= 0 ? kv.Substring(0, eq) : kv);
                    string v = eq >= 0 ? Uri.UnescapeDataString(kv.Substring(eq + 1)) : string.Empty;
                    req[k] = new Bare(v);
                }
                lock (received) received.Add(new ReceivedRequest { Server = "http", Cmd = -1, Text = first, Request = req });
                Write("[http#" + id + "] <- " + first);

                int status = 200;
                string body;
                var http = config["http"] as JObj;
                var template = http == null ? null : http[path];
                byte[] file = path.StartsWith("/update/", StringComparison.Ordinal) ? UpdateFile(Uri.UnescapeDataString(path.Substring(8))) : null;   // an update's file (Update.cs)
                if (file != null) body = file.Length + " bytes";
                else if (parts.Length < 2 || parts[0] != "GET" || template == null)
                {
                    status = 404;
                    body = "{\"code\":0,\"msg\":\"not found\"}";
                }
                else
                {
                    var ctx = new Ctx { Req = req, Conn = null };
                    body = Json.Write(Fill(template, ctx));
                }
                byte[] bytes = file ?? Encoding.UTF8.GetBytes(body);
                string header = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                    + bytes.Length + "\r\nConnection: close\r\n\r\n";
                byte[] hb = Encoding.ASCII.GetBytes(header);
                await ns.WriteAsync(hb, 0, hb.Length, stop.Token);
                await ns.WriteAsync(bytes, 0, bytes.Length, stop.Token);
                await ns.FlushAsync(stop.Token);
                Write("[http#" + id + "] -> " + status + " " + body);
            }
            catch (Exception e)
            {
                if (!stop.IsCancellationRequested) Write("[http#" + id + "] error: " + e.Message);
            }
            finally { Forget(c); }
        }

        // ---- sockets ------------------------------------------------------------------------------------

        sealed class Conn
        {
            public string Kind;
            public int Id;
            public NetworkStream Stream;
            public Account Account;
            public readonly object WriteLock = new object();
            public string Tag { get { return "[" + Kind + "#" + Id + "]"; } }
        }

        sealed class Ctx
        {
            public Conn Conn;
            public JObj Req;
            public Account Account;
            public JObj Out = new JObj();
            public JObj Item;
        }

        sealed class NeedLogin : Exception { }

        async Task ServeSocket(TcpClient c, string kind, int id)
        {
            var conn = new Conn { Kind = kind, Id = id };
            Write(conn.Tag + " connected");
            if (kind == "chat") lock (chatConns) chatConns.Add(conn);
            if (kind == "game") lock (gameConns) gameConns.Add(conn);
            try
            {
                c.NoDelay = true;
                conn.Stream = c.GetStream();
                var reader = new FrameReader(key);
                var buf = new byte[8192];
                while (!stop.IsCancellationRequested)
                {
                    int n = await conn.Stream.ReadAsync(buf, 0, buf.Length, stop.Token);
                    if (n <= 0) break;
                    int dropped = reader.DroppedChars;
                    foreach (string frame in reader.Feed(buf, n)) Handle(conn, frame);
                    if (reader.DroppedChars != dropped) Write(conn.Tag + " dropped " + (reader.DroppedChars - dropped) + " chars outside a frame");
                }
            }
            catch (Exception e)
            {
                if (!stop.IsCancellationRequested) Write(conn.Tag + " error: " + e.Message);
            }
            finally
            {
                Forget(c);
                lock (chatConns) chatConns.Remove(conn);
                lock (gameConns) gameConns.Remove(conn);
                Write(conn.Tag + " closed");
            }
        }

        /// <summary>Closes the game connections of the player's account from the server's side, as a lost connection
        /// does; returns how many there were.</summary>
        public int DropGame(long playerId)
        {
            List<Conn> drop;
            lock (Players.Sync) { Account a = Players.ByPlayerId(playerId); lock (gameConns) drop = gameConns.FindAll(c => a != null && c.Account == a); }
            foreach (Conn c in drop) { Write(c.Tag + " dropped by the server"); c.Stream.Socket.Shutdown(SocketShutdown.Both); c.Stream.Close(); }
            return drop.Count;
        }

        /// <summary>The account entered the game on another connection (10027): its older game connections get
        /// 11200 (S2C_ANOTHER_LOGIN, the client's forced offline) and are no longer the player's.</summary>
        void AnotherLogin(Conn by, Account a)
        {
            List<Conn> older;
            lock (gameConns) older = gameConns.FindAll(c => c != by && c.Account == a);
            foreach (Conn c in older)
            {
                c.Account = null;
                try { Send(c, Result(11200, 1)); } catch (Exception) { }
            }
        }

        void Send(Conn conn, object message)
        {
            string json = Json.Write(message);
            byte[] bytes = Wire.EncodeFrame(json, key);
            lock (conn.WriteLock)
            {
                conn.Stream.Write(bytes, 0, bytes.Length);
                conn.Stream.Flush();
            }
            Write(conn.Tag + " -> " + json);
        }

        static JObj Result(int cmd, int result)
        {
            var o = new JObj();
            o["cmd"] = cmd;
            o["result"] = result;
            return o;
        }

        void Handle(Conn conn, string text)
        {
            JObj req = null;
            try { req = Json.Parse(text) as JObj; } catch (Exception) { }
            long cmdL = -1;
            if (req == null || !Json.TryLong(req["cmd"], out cmdL)) cmdL = -1;
            int cmd = (int)cmdL;
            lock (received) received.Add(new ReceivedRequest { Server = conn.Kind, Cmd = cmd, Text = text, Request = req });
            Write(conn.Tag + " <- " + text);
            if (cmd < 0)
            {
                Write(conn.Tag + " no cmd: not answered");
                return;
            }

            var servers = config["servers"] as JObj;
            var table = servers == null ? null : servers[conn.Kind] as JObj;
            var entry = table == null ? null : table[cmd.ToString(CultureInfo.InvariantCulture)] as JObj;
            if (entry == null)
            {
                Write(conn.Tag + " cmd " + cmd + " is not in replies.json for " + conn.Kind);
                Send(conn, Result(cmd, 0));
                return;
            }

            var messages = new List<object>();
            lock (Players.Sync)
            {
                var ctx = new Ctx { Conn = conn, Req = req, Account = conn.Account };
                string error = null;
                try
                {
                    if (ctx.Account != null) Energy(ctx.Account);   // the energy come back since (Energy.cs)
                    string action = Json.Text(entry["do"]);
                    if (action != null) error = Do(action, ctx);
                    if (error == null)
                    {
                        if (entry.Has("reply")) messages.Add(Fill(entry["reply"], ctx));
                        if (entry["pushes"] is List<object> pushes)
                            foreach (object p in pushes)
                                if (!(p is JObj c && c.Has("if"))) messages.Add(Fill(p, ctx));
                                else if (ctx.Out.Has(Json.Text(c["if"]))) messages.Add(Fill(c["push"], ctx));   // {"if": out key, "push": ...}: only when the action set it
                    }
                }
                catch (NeedLogin)
                {
                    error = "notLoggedIn";
                }
                if (error != null)
                {
                    messages.Clear();
                    var o = Result(cmd, 2);
                    o["errorcode"] = ErrorCode(error);
                    messages.Add(o);
                    Write(conn.Tag + " refused (" + error + ")");
                }
            }
            foreach (object m in messages) Send(conn, m);
        }

        object ErrorCode(string name)
        {
            var errors = config["errors"] as JObj;
            object v = errors == null ? null : errors[name];
            return v ?? (object)new Bare("0");
        }

        // ---- actions: what requests do to the player state ------------------------------------------------

        string Do(string action, Ctx ctx)
        {
            JObj req = ctx.Req;
            switch (action)
            {
                case "register":
                {
                    string userId = Trimmed(req["userId"]);
                    string pw = Json.Text(req["password"]);
                    if (string.IsNullOrEmpty(userId)) return "unknownUser";
                    if (!PasswordOk(pw)) return "badPassword";
                    if (Players.ByUserId(userId) != null) return "userExists";
                    Bind(ctx, Players.Create(userId, pw));
                    return null;
                }
                case "login":
                {
                    if (req.Has("sid"))
                    {
                        string sid = Trimmed(req["sid"]);
                        if (string.IsNullOrEmpty(sid)) return "badSid";
                        Bind(ctx, ForSid(sid));
                        return null;
                    }
                    Account a = Players.ByUserId(Trimmed(req["userId"]));
                    if (a == null) return "unknownUser";
                    if (a.Password == null || a.Password != Json.Text(req["password"])) return "wrongPassword";
                    Bind(ctx, a);
                    return null;
                }
                case "platformName":
                {
                    string sid = Trimmed(req["sid"]);
                    if (string.IsNullOrEmpty(sid)) return "badSid";
                    Bind(ctx, ForSid(sid));
                    return null;
                }
                case "changePassword":
                {
                    Account a = Players.ByUserId(Trimmed(req["userId"]));
                    if (a == null) return "unknownUser";
                    string oldPw = Json.Text(req["oldPassword"]), newPw = Json.Text(req["newPassword"]), cp = Json.Text(req["confirmPassword"]);
                    if (a.Password == null || a.Password != oldPw) return "wrongPassword";
                    if (!PasswordOk(newPw)) return "badPassword";
                    if (newPw != cp) return "passwordMismatch";
                    if (newPw == oldPw) return "samePassword";
                    a.Password = newPw;
                    return null;
                }
                case "enterGame":
                {
                    long pid;
                    Account a = Json.TryLong(req["playerId"], out pid) ? Players.ByPlayerId(pid) : null;
                    string userId = Trimmed(req["userId"]);
                    if (a == null) a = Players.ByUserId(userId);
                    if (a == null) return "unknownUser";
                    if (!string.IsNullOrEmpty(userId) && userId != a.UserId) return "unknownUser";
                    long area;
                    if (Json.TryLong(req["area"], out area) && area != 0)
                    {
                        JObj found = FindArea(area);
                        if (found == null) return "unknownArea";
                        long status;
                        if (Json.TryLong(found["status"], out status) && status == 0) return "areaMaintenance";
                        a.Area = (int)area;
                    }
                    Bind(ctx, a);
                    AnotherLogin(ctx.Conn, a);
                    return null;
                }
                case "bindPlayer":
                {
                    long pid;
                    Account a = Json.TryLong(req["playerId"], out pid) ? Players.ByPlayerId(pid) : null;
                    if (a == null) return "unknownUser";
                    Bind(ctx, a);
                    return null;
                }
                case "setName":
                {
                    Account a = Need(ctx);
                    string name = Trimmed(req["nickname"]);
                    if (string.IsNullOrEmpty(name) || name.IndexOf(' ') >= 0 || NameWidth(name) > 14) return "badName";
                    Account other = Players.ByName(name);
                    if (other != null && other != a) return "nameTaken";
                    a.Name = name;
                    return null;
                }
                case "chooseFollower":
                {
                    Account a = Need(ctx);
                    var starters = config["starterFollowers"] as List<object>;
                    long index;
                    if (starters == null || !Json.TryLong(req["index"], out index) || index < 0 || index >= starters.Count) return "badFollower";
                    if (a.Followers.Count > 0) return "followerChosen";
                    var f = new JObj();
                    f["instid"] = a.NewInstId();
                    f["resid"] = starters[(int)index];
                    f["lv"] = 1;
                    f["position"] = 0;
                    a.Followers.Add(f);
                    foreach (JObj given in config["starterEquips"] as List<object> ?? new List<object>())   // in the bag, for the guide to arm the hero with
                        AddEquip(a, given);
                    ctx.Out["follower"] = RenderItem("follower", f, ctx);
                    return null;
                }
                case "guideStep":
                {
                    Account a = Need(ctx);
                    long gid, type;
                    if (!Json.TryLong(req["id"], out gid)) return "badGuide";
                    if (!Json.TryLong(req["type"], out type)) type = 1;
                    JObj step = a.Guides.Find(g => { long x; return Json.TryLong(g["id"], out x) && x == gid; });
                    if (type == 2) { a.Guides.Remove(step); return null; }   // done: the list holds the steps started and not done
                    if (step == null) { step = new JObj(); step["id"] = gid; a.Guides.Add(step); }
                    step["type"] = type;
                    return null;
                }
                case "exchange":   // 10090: srcid goes to position in the main lineup, whoever stood there takes its place
                case "replace":    // 10100: targetid 0 puts srcid on the free position, else targetid takes srcid's place and gear
                case "drop":       // 14035: instId leaves the lineup with its gear
                {
                    Account a = Need(ctx);
                    JObj src = Follower(a, req[action == "drop" ? "instId" : "srcid"]);
                    JObj target = Follower(a, req["targetid"]);
                    long pos, type;
                    Json.TryLong(req["position"], out pos);
                    if ((Json.TryLong(req["type"], out type) && type != 0) || (action != "replace" && src != null && Pos(src) < 0)) return DoLineup("extra" + action, ctx); // the other lineups: Lineup.cs
                    if (src == null || pos < 0 || pos > 7) return "badFollower";
                    var changed = new List<JObj> { src };
                    if (action == "drop")
                    {
                        if (Pos(src) < 0) return "badFollower";
                        if (a.Followers.FindAll(f => Pos(f) >= 0).Count <= 1) return "lastInLineup";
                        src["position"] = -1;
                        foreach (var l in new[] { a.Equips, a.Skills }) foreach (var o in l) if (Json.Text(o["follower"]) == Json.Text(src["instid"])) o["follower"] = 0;
                    }
                    else if (action == "exchange")
                    {
                        if (Pos(src) < 0) return "badFollower";
                        JObj there = a.Followers.Find(f => Pos(f) == pos);
                        if (there != null) { there["position"] = Pos(src); changed.Add(there); }
                        src["position"] = pos;
                    }
                    else if (target == null)
                    {
                        if (Pos(src) >= 0 || ExtraType(a, src["instid"]) > 0 || a.Followers.Exists(f => Pos(f) == pos)) return "badFollower";
                        src["position"] = pos;
                    }
                    else
                    {
                        if (Pos(src) < 0 || Pos(target) >= 0 || ExtraType(a, target["instid"]) > 0) return "badFollower";
                        target["position"] = Pos(src);
                        src["position"] = -1;
                        foreach (var l in new[] { a.Equips, a.Skills }) foreach (var o in l) if (Json.Text(o["follower"]) == Json.Text(src["instid"])) o["follower"] = target["instid"];
                        changed.Add(target);
                    }
                    ctx.Out["followers"] = RenderList("follower", changed, ctx);
                    return null;
                }
                case "recruit": case "breakOut": case "trainInfo": case "train": case "trainKeep": case "inherit":
                    return DoDisciple(action, ctx);
                case "changeEquip": case "bestEquip": case "changeSkill": case "extraLineup": case "transform":
                    return DoLineup(action, ctx);
                case "buyEnergy": case "useProp": case "gloryExchange": case "rename":
                    return DoLeader(action, ctx);
                case "landing": case "daySign": case "openGift": case "rebate": case "luckCard":
                    return DoLanding(action, ctx);
                case "shopInfo": case "shopBuy":
                    return DoMarket(action, ctx);
                case "fortuneInfo": case "fortune": case "levelAwardInfo": case "levelAward": case "mealInfo": case "eat": case "luckInfo": case "luckDraw": case "poolInfo": case "poolBet": case "poolTop": case "soulSale": case "mysteryShop": case "mysteryRefresh": case "mysteryExchange": case "advance":
                    return DoAdventure(action, ctx);
                case "recruitInfo": case "recruitOne": case "recruitSeries":
                    return DoRecruit(action, ctx);
                case "bossInfo": case "bossCase": case "bossRush": case "bossRevive": case "bossStrongRevive":
                    return DoBoss(action, ctx);
                case "suppressInfo": case "suppressFight":
                    return DoSuppress(action, ctx);
                case "dragonInfo": case "dragonHole": case "dragonOccupy": case "dragonGiveUp":
                    return DoDragon(action, ctx);
                case "huntInfo": case "huntWish": case "huntRewards": case "huntClaim": case "huntList": case "huntJudge": case "huntCatch": case "huntRelease": case "huntResist":
                    return DoHunt(action, ctx);
                case "arrayPrepare": case "arrayChallenge": case "arrayBrick": case "arrayFight": case "arrayQuit": case "arrayRefresh":
                    return DoBrokenArray(action, ctx);
                case "swordInfo": case "swordLook": case "swordCollect": case "swordRush": case "swordExtra": case "swordLineup":
                    return DoSwordTomb(action, ctx);
                case "residueInfo": case "residueHolders": case "residueRefresh": case "residueRush": case "residueCompose":
                    return DoResidue(action, ctx);
                case "seriesOpen": case "boxPreview":
                    return DoBag(action, ctx);
                case "letters": case "letterGet": case "inviteRefuse": case "inviteAgree":
                    return DoMail(action, ctx);
                case "societyList":
                    return DoFriends(action, ctx);
                case "auctionInfo": case "myBids": case "auctionRecord": case "bid":
                    return DoAuction(action, ctx);
                case "collection":
                    return DoMap(action, ctx);
                case "toggleInfo": case "toggleRush": case "toggleSweep": case "chapterForce": case "toggleRefresh":
                    return DoToggle(action, ctx);
                case "sellEquips": case "upgradeEquip": case "awakenSkill": case "awakenSelfSkill": case "inlayGems": case "removeGem": case "forgeEquip": case "composeMaterial": case "sellPaper":
                    return DoEquip(action, ctx);
                case "uniqueSkills": case "uniqueSkillUp":
                    return DoSkills(action, ctx);
                case "update":
                    return DoUpdate(ctx);
                case "hornCount": case "checkHorn": case "chat": case "cdKey": case "feedback": case "rechargeList": case "rechargeOrder": case "vipInfo": case "vipGet":
                    return DoChat(action, ctx);
                default:
                    Write("replies.json names an unknown action: " + action);
                    return null;
            }
        }

        static JObj Follower(Account a, object instId)
        {
            string id = Json.Text(instId);
            return id == null ? null : a.Followers.Find(f => Json.Text(f["instid"]) == id);
        }

        static long Pos(JObj follower)
        {
            long pos;
            return Json.TryLong(follower["position"], out pos) ? pos : -1;
        }

        static string Trimmed(object v)
        {
            string t = Json.Text(v);
            return t == null ? null : t.Trim();
        }

        static bool PasswordOk(string pw) { return pw != null && pw.Length >= 6 && pw.Length <= 16; }

        static int NameWidth(string s)
        {
            int n = 0;
            foreach (char c in s) n += c > 127 ? 2 : 1;
            return n;
        }

        /// <summary>The "areas" entry with this id; null if the file lists areas and this is not one.</summary>
        JObj FindArea(long id)
        {
            var areas = config["areas"] as List<object>;
            if (areas == null) return new JObj();
            foreach (object o in areas)
            {
                long x;
                if (o is JObj a && Json.TryLong(a["id"], out x) && x == id) return a;
            }
            return null;
        }

        static void Bind(Ctx ctx, Account a)
        {
            ctx.Account = a;
            if (ctx.Conn != null) ctx.Conn.Account = a;
        }

        static Account Need(Ctx ctx)
        {
            if (ctx.Account == null) throw new NeedLogin();
            return ctx.Account;
        }

        Account ForSid(string sid)
        {
            if (PlatformAccount != null)
            {
                Account p = Players.ByUserId(PlatformAccount);
                if (p != null) { p.Sid = sid; return p; }
            }
            Account a = Players.BySid(sid);
            if (a != null) return a;
            a = Players.Create(null, null);
            a.UserId = "u" + a.PlayerId.ToString(CultureInfo.InvariantCulture);
            a.Sid = sid;
            return a;
        }

        // ---- placeholders -----------------------------------------------------------------------------------

        object Fill(object template, Ctx ctx)
        {
            switch (template)
            {
                case JObj o:
                {
                    var r = new JObj();
                    foreach (string k in o.Keys) r[k] = Fill(o[k], ctx);
                    return r;
                }
                case List<object> l:
                {
                    var r = new List<object>(l.Count);
                    foreach (object x in l) r.Add(Fill(x, ctx));
                    return r;
                }
                case string s:
                {
                    if (s.IndexOf("${", StringComparison.Ordinal) < 0) return s;
                    if (s.StartsWith("${", StringComparison.Ordinal) && s.EndsWith("}", StringComparison.Ordinal) && s.IndexOf("${", 2, StringComparison.Ordinal) < 0)
                        return Resolve(s.Substring(2, s.Length - 3), ctx);
                    var sb = new StringBuilder();
                    int i = 0;
                    while (i < s.Length)
                    {
                        int a = s.IndexOf("${", i, StringComparison.Ordinal);
                        int b = a < 0 ? -1 : s.IndexOf('}', a);
                        if (a < 0 || b < 0) { sb.Append(s, i, s.Length - i); break; }
                        sb.Append(s, i, a - i);
                        sb.Append(Json.Text(Resolve(s.Substring(a + 2, b - a - 2), ctx)));
                        i = b + 1;
                    }
                    return sb.ToString();
                }
                default:
                    return template;
            }
        }

        object Resolve(string name, Ctx ctx)
        {
            int dot = name.IndexOf('.');
            string head = dot < 0 ? name : name.Substring(0, dot);
            string rest = dot < 0 ? null : name.Substring(dot + 1);
            switch (head)
            {
                case "host": return Host;
                case "port":
                    switch (rest)
                    {
                        case "http": return HttpPort;
                        case "gateway": return GatewayPort;
                        case "game": return GamePort;
                        case "boss": return BossPort;
                        case "chat": return ChatPort;
                    }
                    break;
                case "nowMs": return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                case "now": return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                case "req": return ctx.Req == null ? null : ctx.Req[rest];
                case "out": return ctx.Out[rest];
                case "it":
                {
                    if (ctx.Item == null) return 0;
                    if (rest == "skillIds") return SlotIds(Need(ctx).Skills, ctx.Item["instid"], false);
                    if (rest == "equipIds") return SlotIds(Need(ctx).Equips, ctx.Item["instid"], true);
                    if (rest == "selfSkillResid") return SelfSkill(ctx.Item);
                    if (rest == "inLineup") { long pos; return Json.TryLong(ctx.Item["position"], out pos) && pos >= 0 || ExtraType(Need(ctx), ctx.Item["instid"]) > 0; }
                    return ctx.Item[rest] ?? (object)0;
                }
                case "account":
                {
                    Account a = Need(ctx);
                    switch (rest)
                    {
                        case "userId": return a.UserId;
                        case "playerId": return a.PlayerId;
                        case "isFirstLogin": return a.IsFirstLogin;
                        case "name": return a.Name ?? string.Empty;
                        case "area": return a.Area;
                        case "sid": return a.Sid;
                        case "luckcount": return a.LuckCount;
                    }
                    break;
                }
                case "player":
                {
                    Account a = Need(ctx);
                    Energy(a);
                    if (rest == null) return Fill(config["playerUpdate"], ctx);
                    if (rest == "name") return a.Name ?? string.Empty;
                    if (rest == "followernum") return a.Followers.Count;
                    return a.Player[rest] ?? (object)0;
                }
                case "areas": return config["areas"] ?? new List<object>();
                case "followerlist": return RenderList("follower", Need(ctx).Followers, ctx);
                case "equiplist": return RenderList("equip", rest == null ? Need(ctx).Equips : Need(ctx).Equips.FindAll(e => Json.Text(e["kind"]) == rest), ctx);
                case "skilllist": return RenderList("skill", Need(ctx).Skills, ctx);
                case "soullist": return RenderList("soul", Need(ctx).Souls, ctx);
                case "proplist": return RenderList("soul", Need(ctx).Props, ctx);
                case "materialist": return RenderList("soul", Need(ctx).Materials, ctx);
                case "equipCount": return Need(ctx).Equips.Count;
                case "guidelist": return RenderList("guide", Need(ctx).Guides, ctx);
                case "atlist":
                {
                    var lineup = new List<JObj>();
                    foreach (var f in Need(ctx).Followers)
                    {
                        long pos;
                        if (Json.TryLong(f["position"], out pos) && pos >= 0) lineup.Add(f);
                    }
                    lineup.Sort((x, y) => { long a, b; Json.TryLong(x["position"], out a); Json.TryLong(y["position"], out b); return a.CompareTo(b); });
                    return RenderList("lineup", lineup, ctx);
                }
            }
            Write("replies.json: unknown placeholder ${" + name + "}");
            return null;
        }

        List<object> RenderList(string itemKind, List<JObj> items, Ctx ctx)
        {
            var r = new List<object>();
            foreach (var o in items) r.Add(RenderItem(itemKind, o, ctx));
            return r;
        }

        object RenderItem(string itemKind, JObj item, Ctx ctx)
        {
            var templates = config["items"] as JObj;
            object t = templates == null ? null : templates[itemKind];
            if (t == null) return item;
            JObj saved = ctx.Item;
            ctx.Item = item;
            try { return Fill(t, ctx); }
            finally { ctx.Item = saved; }
        }
    }
}
