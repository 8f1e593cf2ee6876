// Stands in for the game server's commands. A plain stand-in written for this project from the client's
// packet classes (each handler names the ReceivePacket it answers), not from any real server. A handler
// gets the request, the caller's account (null for the commands that need no login) and the reply,
// which already holds command, echo and iErrorCode 0; it adds the fields that ReceivePacket reads,
// taken from the request and the account. No game rules beyond what a reply must hold.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public delegate void Handler(Request req, Account acc, JsonObject reply);

    public partial class Server
    {
        readonly Dictionary<string, Handler> m_commands = new Dictionary<string, Handler>();
        readonly HashSet<string> m_noSession = new HashSet<string>();
        // commands that travel inside "pack": param_list in, one result_list entry out
        readonly Dictionary<string, Func<Account, JsonObject, JsonObject>> m_packCommands = new Dictionary<string, Func<Account, JsonObject, JsonObject>>();

        void RegisterCommands()
        {
            // before any login
            m_noSession.UnionWith(new[] { "check_ver", "notice", "emulator_login", "pass_hub_login", "hub2_guest_login", "hub2_login", "alive" });

            // CheckVerPacket: a client whose appVer is not LatestVersion (default: the client's own) must update;
            // cdnUrl is this server's CDN folder (Commands.Title.cs)
            m_commands["check_ver"] = (req, acc, r) =>
            {
                string ver = Str(req.Data, "appVer") ?? "";
                string latest = LatestVersion ?? ver;
                r["bForceAppUpdate"] = latest != ver;
                r["market"] = Str(req.Data, "market") ?? "";
                r["latestVer"] = latest;
                r["cdnUrl"] = "http://127.0.0.1:" + Port + "/cdn/";
                r["latestResVer"] = latest;
            };

            // NoticePacket.notice {szDate, szTitle, szMessage}
            m_commands["notice"] = (req, acc, r) =>
            {
                r["notice"] = Node(Notice ?? new NoticeDto
                {
                    szDate = DateTime.Now.ToString("yyyy-MM-dd"),
                    szTitle = "Notice",
                    szMessage = "Game server stand-in on 127.0.0.1:" + Port + ". App " + Str(req.Data, "appVer") +
                                ", language " + Str(req.Data, "language") + ", market " + Str(req.Data, "market") + ".",
                });
            };

            // Emulator/PassHub/Hub2Guest/Hub2LoginPacket: {szLoginKey, iServerTime, echo, iUserId, iAccountId};
            // echo true (the CHECK_* sends) is copied back and the client reads it in CheckReceiveMessage.
            m_commands["emulator_login"] = (req, acc, r) =>
            {
                long udid;  // hub_uid is -long(udid) when the hub is off; the query's hub_uid when no udid is sent
                LoginReply(long.TryParse(Str(req.Data, "emulator_udid"), out udid) ? -udid : req.HubUid, r);
            };
            m_commands["pass_hub_login"] = (req, acc, r) => LoginReply(Long(req.Data, "hub_uid"), r);
            m_commands["hub2_guest_login"] = (req, acc, r) => LoginReply(Long(req.Data, "hub_guestuid"), r);
            m_commands["hub2_login"] = (req, acc, r) => LoginReply(Long(req.Data, "hub_uid"), r);

            // TestModePacket (reply: iErrorCode only): the test values go into the account; 0 leaves a level,
            // stage or quest id as it is
            m_commands["ts_mod_user_info"] = (req, acc, r) =>
            {
                TestModeDto t = From<TestModeDto>(req.Data);
                UserDto u = acc.State.user;
                acc.testMode = t;
                if (t.iUserLevel > 0) u.iUserLevel = t.iUserLevel;
                u.iUserCoin = t.iUserCoin;
                u.iUserGem = t.iUserGem;
                u.iUserEnergy = t.iUserEnergy;
                u.iCoupon = t.iCoupon;
                u.iFriendshipPoint = t.iFriendshipPoint;
                u.iTrophy = t.iTrophy;
                if (t.iStaticStageId > 0) acc.State.scenario.iStaticStageId = t.iStaticStageId;
                if (t.iStaticQuestId > 0) SetQuest(acc, 0, t.iStaticQuestId);
                if (t.iStaticLevelQuestId > 0) SetQuest(acc, 2, t.iStaticLevelQuestId);
            };

            // FullSyncPacket: the whole account state (bFirst true after login, false back from battle/collection)
            m_commands["full_synchronize"] = (req, acc, r) => Merge(r, acc.State);

            // SyncPacket: user, iMailCount, mailCount_list
            m_commands["simple_synchronize"] = (req, acc, r) =>
            {
                r["user"] = Node(acc.State.user);
                r["iMailCount"] = acc.State.iMailCount;
                r["mailCount_list"] = new JsonArray();
            };

            // OptionInfoSync: pushOption (required by the client); OptionPacket (iErrorCode only) stores it
            m_commands["push_option_info"] = (req, acc, r) => r["pushOption"] = Node(acc.pushOption);
            m_commands["change_option"] = (req, acc, r) =>
            {
                if (req.Data["pushOption"] != null) acc.pushOption = From<PushOptionDto>(req.Data["pushOption"]);
                acc.szLanguage = Str(req.Data, "language") ?? acc.szLanguage;
            };

            // TakePointPacket: user, battleSocialPoint (what other accounts' battles brought since the last take,
            // Commands.Battle.cs; its points are the user's from now on)
            m_commands["take_battle_social_point"] = (req, acc, r) =>
            {
                BattleSocialPointDto p = acc.battleSocialPoint;
                acc.State.user.iFriendshipPoint += p.iFriendshipPoint;
                acc.State.user.iTrophy += p.iTrophy;
                acc.battleSocialPoint = new BattleSocialPointDto();
                r["user"] = Node(acc.State.user);
                r["battleSocialPoint"] = Node(p);
            };

            // AlivePacket: never read by the client
            m_commands["alive"] = (req, acc, r) => { };

            // PackPacket: result_list [{iErrorCode, ...}] one per packed command, quest_list
            m_commands["pack"] = (req, acc, r) =>
            {
                JsonArray results = new JsonArray();
                foreach (JsonNode entry in req.Data["command_list"] as JsonArray ?? new JsonArray())
                {
                    string name = Str(entry as JsonObject, "szCommandName");
                    Func<Account, JsonObject, JsonObject> run;
                    if (name != null && m_packCommands.TryGetValue(name, out run)) results.Add(run(acc, entry["param_list"] as JsonObject ?? new JsonObject()));
                    else Console.Error.WriteLine("game server: pack command '" + name + "' not answered yet");
                }
                r["result_list"] = results;
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // the commands of each area of the game, one file each (Commands.<Area>.cs)
            RegisterTitle();
            RegisterTown();
            RegisterBuilding();
            RegisterArmy();
            RegisterItems();
            RegisterQuests();
            RegisterShop();
            RegisterFriends();
            RegisterStory();
            RegisterBattle();
            RegisterArena();
            RegisterCollection();
            RegisterSystem();
        }

        partial void RegisterTitle();
        partial void RegisterTown();
        partial void RegisterBuilding();
        partial void RegisterArmy();
        partial void RegisterItems();
        partial void RegisterQuests();
        partial void RegisterShop();
        partial void RegisterFriends();
        partial void RegisterStory();
        partial void RegisterBattle();
        partial void RegisterArena();
        partial void RegisterCollection();
        partial void RegisterSystem();

        void LoginReply(long hubUid, JsonObject r)
        {
            if (hubUid == 0) { r["iErrorCode"] = REQUIRED_PARAM_NOT_EXIST; return; }
            Account acc = Login(hubUid);
            r["szLoginKey"] = acc.szLoginKey;
            r["iServerTime"] = Now();
            r["iUserId"] = acc.iUserId;
            r["iAccountId"] = acc.iAccountId;
        }

        // The account's quest of a fixed-slot category (0 main, 2 level) becomes this quest, at its start.
        static void SetQuest(Account acc, int category, int questId)
        {
            QuestDto q = acc.State.quest_list.Find(x => x.iQuestCategory == category);
            if (q == null) acc.State.quest_list.Add(q = new QuestDto { iQuestCategory = category });
            q.iStaticQuestId = questId;
            q.iCount = 0;
            q.iQuestStep = 0;
        }
    }
}
