// Stands in for the game server's title and account commands (the hub bind, Facebook bind, account reset,
// the gacha entry of the first login) and for its CDN (the address check_ver gives as cdnUrl). A plain
// stand-in written for this project from the client's packet classes (each handler names the
// ReceivePacket it answers) and CDNManager, not from any real server.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // The latest app version: a client whose appVer differs must update (null: the client's own version).
        public string LatestVersion;

        // The gems the first bind of a guest to a hub account gives (the client's SettingManager.m_iHubLoginBonus).
        public const int HubLoginBonus = 10;

        // The asset bundles the game loads (AssetManager.GetAssetBundle); each is made from the files under
        // Resources/AssetBundle/<type>/: only "script" (the tables) has files, the art was not shipped.
        static readonly string[] BundleTypes = { "script", "font", "build", "card", "card_unit_(test)", "item", "battlebg" };

        partial void RegisterTitle()
        {
            // CheckBindHub2Packet: bExistCandidateAccount, whether the hub account the guest signs into has game data
            m_commands["check_bind_hub2"] = (req, acc, r) =>
            {
                long candidate = Long(req.Data, "hub_candidateuid");
                r["bExistCandidateAccount"] = candidate != acc.lHubUid && m_byHubUid.ContainsKey(candidate);
            };

            // BindHub2Packet (iErrorCode only): the hub uid keeps the guest's account (bAppointGuestUid, or no
            // account of its own yet) or its own; the account bound first gets the hub-login bonus.
            m_commands["bind_hub2"] = (req, acc, r) =>
            {
                long candidate = Long(req.Data, "hub_candidateuid");
                if (candidate == 0) { r["iErrorCode"] = REQUIRED_PARAM_NOT_EXIST; return; }
                Account bound;
                if (Bool(req.Data, "bAppointGuestUid") || !m_byHubUid.TryGetValue(candidate, out bound))
                {
                    m_byHubUid.Remove(acc.lHubUid);
                    acc.lHubUid = candidate;
                    m_byHubUid[candidate] = bound = acc;
                }
                if (!bound.bHubLoginBonus)
                {
                    bound.bHubLoginBonus = true;
                    bound.State.user.iUserGem += HubLoginBonus;
                }
            };

            // BindFBPacket (iErrorCode only): 1003 when it was bound already (the client takes that as success too)
            m_commands["bind_facebook"] = (req, acc, r) =>
            {
                if (acc.bBindFacebook) r["iErrorCode"] = 1003;
                acc.bBindFacebook = true;
            };

            // ResetAccountPacket: iUserId of the new account the hub uid gets (made as at a first login); the
            // old session ends, and the new one starts at the next login
            m_commands["reset_account"] = (req, acc, r) =>
            {
                m_byHubUid.Remove(acc.lHubUid);
                Account fresh = Login(acc.lHubUid);
                fresh.szLoginKey = acc.szLoginKey = null;
                r["iUserId"] = fresh.iUserId;
            };
        }

        // The CDN: GET /cdn/list_<version>.txt (CDNManager.AssetInfoList: every bundle type) and
        // /cdn/<type>.unity3d (a zip archive of that type's files, which the engine stand-in's AssetBundle reads).
        void ServeCdn(HttpListenerContext ctx)
        {
            string file = WebUtility.UrlDecode(ctx.Request.Url.AbsolutePath.Substring("/cdn/".Length));
            byte[] body = null;
            if (file.StartsWith("list_") && file.EndsWith(".txt"))
            {
                AssetInfoListDto list = new AssetInfoListDto { RSversion = file.Substring(5, file.Length - 9) };
                foreach (string type in BundleTypes) list.assetinfolist.Add(new AssetInfoDto { type = type, name = type + ".unity3d", downstring = type });
                body = Encoding.UTF8.GetBytes(Node(list).ToJsonString(Json));
            }
            else if (file.EndsWith(".unity3d") && Array.IndexOf(BundleTypes, file.Substring(0, file.Length - 8)) >= 0)
                body = Bundle(file.Substring(0, file.Length - 8));
            lock (m_gate) Log.WriteLine("cdn/" + file + " -> " + (body == null ? 404 : 200));
            ctx.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        // A zip archive of the files under every Resources/AssetBundle/<type>/ of the game's two script parts.
        static byte[] Bundle(string type)
        {
            MemoryStream bytes = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(bytes, ZipArchiveMode.Create, true))
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                {
                    if (!File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) continue;
                    foreach (string part in new[] { "002_Assets", "001_Scripts" })
                        foreach (string res in Directory.GetDirectories(Path.Combine(d.FullName, part), "Resources", SearchOption.AllDirectories))
                        {
                            string dir = Path.Combine(res, "AssetBundle", type);
                            if (Directory.Exists(dir))
                                foreach (string f in Directory.GetFiles(dir)) zip.CreateEntryFromFile(f, Path.GetFileName(f));
                        }
                    break;
                }
            return bytes.ToArray();
        }
    }
}
