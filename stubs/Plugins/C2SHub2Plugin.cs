// Stands in for C2SHub2Plugin.C2SHub, the hub sign-in plug-in (its native device side and the hub
// web service behind it). A plain stand-in written for this project from the game's calls
// (C2SHub2Manager, SysComManager, the hub login packets). It answers as the device side does: by
// GameObject.SendMessage(callback, replyJson) to the object and method the game passes, with the JSON
// fields C2SHub2Manager reads. error_code 0 is success; 2001 is "dialog closed by the user".
// The answer is sent during the call (the game always clears its wait flag before calling).
// State, held per instance (assign a new C2SHub to `plugin` for a fresh device):
// - one device id (did); guest ids made by guest/create and recognised by guest/auth;
// - hub uids made by GuestAcquireUid; GuestBind ties one to this device, after which
//   device/registered answers true and Auth answers with that uid and a new session key;
// - two hub friends who don't play the game (friends/other), for the game's invitations;
// - a hub member (not a guest) has linked Facebook on the hub (user/me names its fbid); what the game
//   shares there (social/share_app_activity) is recorded and logged.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace C2SHub2Plugin
{
    public class C2SHub
    {
        public static C2SHub plugin = new C2SHub();
        public static bool USE_TEST_SERVER = false;

        private const int Ok = 0, NotSignedIn = 1001, UnknownUid = 1002, BadRequest = 1003, DialogClosed = 2001, UnknownPath = 1404;

        private readonly string did = "1000001";
        private readonly HashSet<string> guestUids = new HashSet<string>();
        private readonly HashSet<string> acquiredUids = new HashSet<string>();
        private long nextGuestUid = 5000001, nextHubUid = 7000001, nextSession = 1;
        private string boundUid;        // hub uid tied to this device by GuestBind
        private string signedInUid;     // hub uid or guest uid of the current session
        private string sessionKey;

        // Nothing to set up; requests are answered whether or not this was called.
        public void Initialize() { }

        public void Auth(GameObject target, string callback)
        {
            if (boundUid == null) { Answer(target, callback, Error(NotSignedIn, "no hub account on this device")); return; }
            signedInUid = boundUid;
            sessionKey = "session-" + boundUid + "-" + (nextSession++);
            Answer(target, callback, Reply(("uid", boundUid), ("did", did), ("sessionkey", sessionKey)));
        }

        public void GuestAcquireUid(GameObject target, string callback)
        {
            string uid = (nextHubUid++).ToString();
            acquiredUids.Add(uid);
            Answer(target, callback, Reply(("uid", uid)));
        }

        public void GuestBind(string guestUid, string candidateUid, GameObject target, string callback)
        {
            if (candidateUid == null || !acquiredUids.Contains(candidateUid)) { Answer(target, callback, Error(UnknownUid, "unknown uid")); return; }
            boundUid = signedInUid = candidateUid;
            sessionKey = "session-" + boundUid + "-" + (nextSession++);
            Answer(target, callback, Reply(("uid", boundUid), ("did", did), ("sessionkey", sessionKey)));
        }

        public void Logout(GameObject target, string callback)
        {
            signedInUid = null;
            sessionKey = null;
            Answer(target, callback, Reply());
        }

        // Hub web pages (home, cafe, game, edit/facebook): nothing to show here, so the page opened is recorded
        // (and logged) and the user "closes" it.
        public readonly List<string> pagesShown = new List<string>();

        public void ShowDialog(string page, GameObject target, string callback)
        {
            pagesShown.Add(page);
            System.Console.WriteLine("[Hub] page shown: " + page);
            Answer(target, callback, Error(DialogClosed, "dialog closed"));
        }

        public void AsyncRequest(string path, string body, GameObject target, string callback)
        {
            Answer(target, callback, Request(path ?? string.Empty, body));
        }

        // Facebook through the hub: no Facebook friends here; invitations go to the ids the game names; shares are kept.
        public readonly List<string> shares = new List<string>();

        public void SocialRequest(string provider, string path, string body, GameObject target, string callback)
        {
            JsonObject reply;
            switch (path)
            {
                case "social/request_invitation_list": reply = Reply(("users", new JsonArray())); break;
                case "social/share_app_activity":
                    shares.Add(body);
                    System.Console.WriteLine("[Hub] shared on " + provider + ": " + Field(ParseBody(body), "description"));
                    reply = Reply();
                    break;
                case "social/send_app_invitation":
                    var receivers = new JsonArray();
                    var to = Field(ParseBody(body), "to");
                    if (to != null)
                        foreach (var id in to.Split(','))
                            if (id.Trim().Length > 0) receivers.Add(id.Trim());
                    reply = Reply(("receivers", receivers));
                    break;
                default: reply = Error(UnknownPath, "unknown request", path); break;
            }
            Answer(target, callback, reply);
        }

        private JsonObject Request(string path, string body)
        {
            switch (path)
            {
                case "device/registered":
                    return Reply(("is_registered", boundUid != null));
                case "guest/create":
                    string guest = (nextGuestUid++).ToString();
                    guestUids.Add(guest);
                    signedInUid = guest;
                    return Reply(("guest_uid", guest), ("did", did));
                case "guest/auth":
                    string uid = Field(ParseBody(body), "guest_uid");
                    long parsed;
                    if (uid == null || !long.TryParse(uid, out parsed) || parsed <= 0) return Error(BadRequest, "bad guest_uid", path);
                    guestUids.Add(uid); // the hub keeps guests across runs; this stand-in only per process
                    signedInUid = uid;
                    return Reply(("guest_uid", uid), ("did", did));
                case "user/me":
                    if (signedInUid == null) return Error(NotSignedIn, "not signed in", path);
                    return Reply(("uid", signedInUid), ("id", "user" + signedInUid), ("country", "KR"), ("picture", ""),
                                 ("fbid", guestUids.Contains(signedInUid) ? null : "fb" + signedInUid));
                case "friends/game":
                    return Reply(("friend_list", new JsonArray()));
                case "friends/other":       // the member's hub friends who don't play the game: the ones to invite
                    return Reply(("friend_list", new JsonArray(HubFriend("7100001", "Gale"), HubFriend("7100002", "Hana"))));
                case "friends/receive_list":
                    return Reply(("receive_list", new JsonArray()));
                case "friends/request":
                case "message/write":
                    return signedInUid == null ? Error(NotSignedIn, "not signed in", path) : Reply();
            }
            if (path.StartsWith("user/"))
            {
                string other = path.Substring("user/".Length);
                long id;
                if (long.TryParse(other, out id)) return Reply(("uid", other), ("picture", ""));
            }
            return Error(UnknownPath, "unknown request", path);
        }

        private static JsonObject HubFriend(string uid, string id)
        {
            return new JsonObject { ["uid"] = uid, ["id"] = id, ["picture"] = "", ["country"] = "KR" };
        }

        private static JsonObject Reply(params (string name, object value)[] fields)
        {
            var o = new JsonObject { ["error_code"] = Ok };
            foreach (var f in fields)
                o[f.name] = f.value == null ? null : f.value as JsonNode ?? JsonValue.Create(f.value);
            return o;
        }

        private static JsonObject Error(int code, string message, string type = null)
        {
            var o = new JsonObject { ["error_code"] = code, ["error_msg"] = message };
            if (type != null) o["type"] = type;
            return o;
        }

        private static JsonNode ParseBody(string body)
        {
            if (string.IsNullOrEmpty(body)) return null;
            try { return JsonNode.Parse(body); } catch (JsonException) { return null; }
        }

        // A field's value as text, whether the body gave it as a string or a number.
        private static string Field(JsonNode node, string name)
        {
            var v = (node as JsonObject)?[name] as JsonValue;
            if (v == null) return null;
            string s;
            return v.TryGetValue(out s) ? s : v.ToJsonString();
        }

        private static void Answer(GameObject target, string callback, JsonObject reply)
        {
            if (target != null && !string.IsNullOrEmpty(callback))
                target.SendMessage(callback, reply.ToJsonString());
        }
    }
}
