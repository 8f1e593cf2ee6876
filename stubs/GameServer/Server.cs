// Stands in for the game's server: its HTTP endpoint and wire format. A plain stand-in written for this
// project from the client's calls (NetProcManager, SecretManager; ../shared/map/protocol.md section 1),
// not from any real server. It listens on http://127.0.0.1:<port>/ (any path but /cdn/, see ServeCdn) and takes
// - GET: ?login_key=&account_id=&command=&command_jsondata=<form-escaped JSON>&command_idx=&hub_uid=
//   [&req_jsondata=]&resend=false[&resend=true]&client_time= (any resend=true makes it a resend);
// - POST: body = ASCII Base64 of the UTF-8 JSON {login_key, account_id, command, command_jsondata{},
//   req_jsondata, command_idx, hub_uid, resend, client_time}, header WZTIME: <ticks> and
//   VKEY: lower-case hex SHA-256 of UTF-8(json + WZTIME); a wrong VKEY is answered with SERVER_HACKING_ERROR.
// Every answer is HTTP 200 application/json {"command", "echo", "iErrorCode", ...the fields of that
// command's ReceivePacket}. A resend of a command_idx already answered (per hub_uid) gets the same
// answer again. One line per request goes to Log: "<command> idx=<n> -> <iErrorCode>". While Down is set,
// nothing is answered (see Down).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    // One request as the client sends it, in either mode.
    public class Request
    {
        public string Command;
        public JsonObject Data = new JsonObject();      // command_jsondata
        public JsonNode ReqData;                        // req_jsondata ({"bQuestList":true} or null)
        public int Idx;
        public long HubUid, AccountId;
        public string LoginKey;
        public bool Resend, Echo;
        public int Error;                               // set when the request itself is refused
    }

    public partial class Server
    {
        // SysComManager.SYSTEM_ERROR values the stand-in answers with
        public const int SUCCESS = 0, UNKNOWN_ERROR = 1, REQUIRED_PARAM_NOT_EXIST = 2, COMMAND_NAME_OR_JSON_DATA_NOT_EXIST = 3,
            NOT_EXIST_COMMAND = 7, SESSION_KEY_UNBOUND = 13, SESSION_KEY_EXPIRE = 14, HACKING_ERROR = 15;
        const int CachedReplies = 32;

        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonSerializerOptions SeedJson = new JsonSerializerOptions(Json)
        { UnmappedMemberHandling = System.Text.Json.Serialization.JsonUnmappedMemberHandling.Disallow };

        readonly object m_gate = new object();
        readonly string m_seed;
        readonly Dictionary<long, Account> m_byHubUid = new Dictionary<long, Account>();
        readonly Dictionary<long, Account> m_byAccountId = new Dictionary<long, Account>();
        readonly Dictionary<long, SortedDictionary<int, KeyValuePair<string, string>>> m_replies =
            new Dictionary<long, SortedDictionary<int, KeyValuePair<string, string>>>();
        HttpListener m_listener;
        Thread m_thread;

        public int Port { get; private set; }
        public TextWriter Log = Console.Out;                                // one line per request
        public Func<long> Now = () => DateTimeOffset.UtcNow.ToUnixTimeSeconds();   // iServerTime
        public NoticeDto Notice;                                            // null: made from the request
        // The game server behind the address is down: each request is read and logged
        // ("<command> idx=<n> [resend] -> no answer") and gets only HTTP 503 Service Unavailable, no reply.
        public volatile bool Down;

        // seedFile: the new account's state (default: new_account.json beside the assembly).
        public Server(string seedFile = null)
        {
            m_seed = File.ReadAllText(seedFile ?? Path.Combine(AppContext.BaseDirectory, "new_account.json"));
            NewState();     // a broken seed fails here, not at the first login
            RegisterCommands();
        }

        // Listens on 127.0.0.1:port (0: a free port, see Port) on a thread of its own.
        public void Start(int port)
        {
            if (m_listener != null) throw new InvalidOperationException("already started");
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            m_listener = new HttpListener();
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            Port = port;
            HttpListener listener = m_listener;
            m_thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "GameServer" };
            m_thread.Start();
        }

        // Stops listening; the accounts stay, so Start again serves the same state.
        public void Stop()
        {
            if (m_listener == null) return;
            m_listener.Close();
            m_thread.Join();
            m_listener = null;
            m_thread = null;
        }

        public IList<Account> Accounts { get { lock (m_gate) return m_byHubUid.Values.ToList(); } }
        public Account FindAccount(long hubUid) { lock (m_gate) { Account a; return m_byHubUid.TryGetValue(hubUid, out a) ? a : null; } }

        internal AccountState NewState() { return JsonSerializer.Deserialize<AccountState>(m_seed, SeedJson); }

        void Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }       // closed by Stop
                try
                {
                    if (ctx.Request.Url.AbsolutePath.StartsWith("/cdn/"))
                    {
                        ServeCdn(ctx);      // the CDN's files (Commands.Title.cs)
                        continue;
                    }
                    string body;
                    using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                    Request req = ctx.Request.HttpMethod == "POST"
                        ? FromPost(body, ctx.Request.Headers["WZTIME"], ctx.Request.Headers["VKEY"])
                        : FromQuery(ctx.Request.RawUrl);
                    if (Down)
                    {
                        lock (m_gate) Log.WriteLine((req.Command ?? "(none)") + " idx=" + req.Idx + (req.Resend ? " resend" : "") + " -> no answer");
                        ctx.Response.StatusCode = 503;
                        ctx.Response.Close();
                        continue;
                    }
                    byte[] answer = Encoding.UTF8.GetBytes(Answer(req));
                    ctx.Response.StatusCode = 200;
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.ContentLength64 = answer.Length;
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("game server: " + e);
                    try { ctx.Response.Abort(); } catch (Exception) { }
                }
            }
        }

        static Request FromQuery(string rawUrl)
        {
            Request req = new Request();
            int q = rawUrl.IndexOf('?');
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (string pair in q < 0 ? new string[0] : rawUrl.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                if (key == "resend") req.Resend |= value == "true";
                else args[key] = value;     // the last value wins
            }
            string s;
            req.Command = args.TryGetValue("command", out s) && s != "" ? s : null;
            req.LoginKey = args.TryGetValue("login_key", out s) ? s : "";
            req.AccountId = args.TryGetValue("account_id", out s) ? ToLong(s) : 0;
            req.HubUid = args.TryGetValue("hub_uid", out s) ? ToLong(s) : 0;
            req.Idx = args.TryGetValue("command_idx", out s) ? (int)ToLong(s) : 0;
            try
            {
                req.Data = args.TryGetValue("command_jsondata", out s) ? JsonNode.Parse(s) as JsonObject : null;
                req.ReqData = args.TryGetValue("req_jsondata", out s) ? JsonNode.Parse(s) : null;
            }
            catch (JsonException) { req.Data = null; }
            Finish(req);
            return req;
        }

        static Request FromPost(string body, string wztime, string vkey)
        {
            Request req = new Request();
            JsonObject o;
            string json;
            try
            {
                json = Encoding.UTF8.GetString(Convert.FromBase64String(body.Trim()));
                o = JsonNode.Parse(json) as JsonObject;
            }
            catch (Exception) { req.Error = COMMAND_NAME_OR_JSON_DATA_NOT_EXIST; return req; }
            if (o == null) { req.Error = COMMAND_NAME_OR_JSON_DATA_NOT_EXIST; return req; }
            req.Command = Str(o, "command");
            req.LoginKey = Str(o, "login_key") ?? "";
            req.AccountId = Long(o, "account_id");
            req.HubUid = Long(o, "hub_uid");
            req.Idx = (int)Long(o, "command_idx");
            req.Resend = Bool(o, "resend");
            req.Data = o["command_jsondata"] as JsonObject;
            req.ReqData = o["req_jsondata"];
            Finish(req);
            string expect = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(json + wztime)));
            if (wztime == null || !string.Equals(vkey, expect, StringComparison.OrdinalIgnoreCase)) req.Error = HACKING_ERROR;
            return req;
        }

        static void Finish(Request req)
        {
            if (req.Command == null || req.Data == null) req.Error = COMMAND_NAME_OR_JSON_DATA_NOT_EXIST;
            if (req.Data == null) req.Data = new JsonObject();
            req.Echo = Bool(req.Data, "echo");
        }

        // The answer to one request, as the JSON text sent back.
        string Answer(Request req)
        {
            lock (m_gate)
            {
                SortedDictionary<int, KeyValuePair<string, string>> cache;
                if (!m_replies.TryGetValue(req.HubUid, out cache))
                    m_replies[req.HubUid] = cache = new SortedDictionary<int, KeyValuePair<string, string>>();
                KeyValuePair<string, string> last;
                if (req.Resend && cache.TryGetValue(req.Idx, out last) && last.Key == req.Command)
                {
                    Log.WriteLine(req.Command + " idx=" + req.Idx + " -> " + (int)JsonNode.Parse(last.Value)["iErrorCode"] + " (resend: same answer)");
                    return last.Value;
                }

                JsonObject reply = new JsonObject { ["command"] = req.Command, ["echo"] = req.Echo, ["iErrorCode"] = SUCCESS };
                Handler handler = null;
                if (req.Error != 0) reply["iErrorCode"] = req.Error;
                else if (!m_commands.TryGetValue(req.Command, out handler))
                {
                    reply["iErrorCode"] = NOT_EXIST_COMMAND;
                    Console.Error.WriteLine("game server: unknown command '" + req.Command + "' " + req.Data.ToJsonString());
                }
                else
                {
                    Account acc = null;
                    if (!m_noSession.Contains(req.Command))
                    {
                        m_byAccountId.TryGetValue(req.AccountId, out acc);
                        if (acc == null) reply["iErrorCode"] = SESSION_KEY_EXPIRE;             // no such account (server restarted?)
                        else if (acc.szLoginKey != req.LoginKey) reply["iErrorCode"] = SESSION_KEY_UNBOUND;   // a later login took over
                    }
                    if (acc != null) EnergyTimer(acc.State.user);      // before and after each command (Commands.Town.cs)
                    if ((int)reply["iErrorCode"] == SUCCESS) AnswerCountingQuests(req, acc, reply, handler);   // Commands.Quests.cs
                    if (acc != null) EnergyTimer(acc.State.user);
                }

                string text = reply.ToJsonString(Json);
                cache[req.Idx] = new KeyValuePair<string, string>(req.Command, text);
                while (cache.Count > CachedReplies) cache.Remove(cache.Keys.First());
                Log.WriteLine((req.Command ?? "(none)") + " idx=" + req.Idx + " -> " + (int)reply["iErrorCode"]);
                return text;
            }
        }

        // The account of this hub uid, made from the seed at its first login (account ids are never reused).
        Account Login(long hubUid)
        {
            Account acc;
            if (!m_byHubUid.TryGetValue(hubUid, out acc))
            {
                long id = m_byAccountId.Count + 1;
                acc = new Account { lHubUid = hubUid, iAccountId = id, iUserId = 10000 + id, State = NewState() };
                m_byHubUid[hubUid] = acc;
                m_byAccountId[acc.iAccountId] = acc;
                NewAccount(acc);
                EnergyTimer(acc.State.user);
            }
            acc.szLoginKey = Guid.NewGuid().ToString("N");
            return acc;
        }

        // What the other accounts on the server have done to a new one (Commands.Friends.cs).
        partial void NewAccount(Account acc);

        internal static JsonNode Node(object dto) { return JsonSerializer.SerializeToNode(dto, dto.GetType(), Json); }
        internal static T From<T>(JsonNode node) where T : new() { return node == null ? new T() : node.Deserialize<T>(Json); }

        // Copies every field of dto into the reply, in declaration order.
        internal static void Merge(JsonObject reply, object dto)
        {
            JsonObject o = (JsonObject)Node(dto);
            foreach (KeyValuePair<string, JsonNode> kv in o.ToList())
            {
                o.Remove(kv.Key);
                reply[kv.Key] = kv.Value;
            }
        }

        internal static string Str(JsonObject o, string key)
        {
            JsonNode n = o == null ? null : o[key];
            if (n == null) return null;
            return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
        }

        internal static long Long(JsonObject o, string key) { return ToLong(Str(o, key)); }
        internal static bool Bool(JsonObject o, string key) { return Str(o, key) == "true"; }
        static long ToLong(string s) { long v; return long.TryParse(s, out v) ? v : 0; }
    }
}
