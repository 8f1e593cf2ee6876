// Stands in for the game server's friends and mail commands, between the accounts on it. A plain stand-in
// written for this project from the client's packet classes (each handler names the one it answers), not
// from any real server. Beside the accounts made at login, the server holds the other accounts of
// other_accounts.json (OtherAccounts, each with its own heroes and units); each new account gets what they did
// to it (a friendship and a present, or a friend request). A request or a present from one account is mail in
// the other's box.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // SysComManager.SYSTEM_ERROR values of this part
        public const int REQUEST_FRIEND_SAME_USER = 12802, NOT_EXIST_FRIEND = 12803, MAIL_NOT_EXIST = 12900;
        // MailManager.MAIL_TYPE values the server sends
        public const int MAIL_FRIEND_REQUEST = 1, MAIL_PRESENT_FRIEND_POINT = 2, MAIL_PRESENT_FRIEND_INVITE = 9;
        const int FriendGift = 10;              // a friend's present: tb_manage_csv iFriendGift friendship points
        const long GiftCooldown = 24 * 3600;    // seconds before the same friend may get another present
        // the rewards for inviting hub friends, by the number invited (mail to the inviter when reached)
        static readonly InviteRewardDto[] InviteRewards =
        {
            new InviteRewardDto { iInviteCount = 1, reward = new RewardDto { iRewardType = 2, iGem = 10 } },
            new InviteRewardDto { iInviteCount = 3, reward = new RewardDto { iRewardType = 2, iGem = 30 } },
        };

        readonly List<Account> m_others = new List<Account>();
        readonly Dictionary<long, string> m_toNewAccount = new Dictionary<long, string>();
        long m_lastMailId;

        // The other accounts on the server (other_accounts.json beside the assembly), which no device logs in to.
        public IList<Account> OtherAccounts { get { lock (m_gate) return m_others.ToList(); } }

        // Any account by its iUserId, or null.
        public Account FindUser(long userId)
        {
            lock (m_gate) return m_others.Concat(m_byHubUid.Values).FirstOrDefault(a => a.iUserId == userId);
        }

        partial void RegisterFriends()
        {
            string seed = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "other_accounts.json"));
            foreach (OtherAccountSeed o in JsonSerializer.Deserialize<List<OtherAccountSeed>>(seed, SeedJson))
            {
                Account acc = new Account { iUserId = o.iUserId, lHubUid = o.lHubUid, State = NewState(), szCountry = o.szCountry,
                    iLastLoginDateTime = Now(), iWinCountInArena = o.iWinCountInArena, iLoseCountInArena = o.iLoseCountInArena,
                    iHighestWinningPointInArena = o.iHighestWinningPointInArena };
                acc.State.user.szNickname = o.szNickname;
                acc.State.user.iUserLevel = o.iUserLevel;
                acc.State.user.iTrophy = o.iTrophy;
                acc.State.unitInventory = o.unitInventory;
                m_others.Add(acc);
                m_toNewAccount[acc.iUserId] = o.toNewAccount;
            }

            // FriendListPacket: friend_list (the caller first, bOwner), adventurer_list (the others, when asked for)
            m_commands["friend_list"] = (req, acc, r) =>
            {
                List<FriendDto> friends = new List<FriendDto> { Friend(acc, acc) };
                friends.AddRange(acc.friends.Select(id => Friend(acc, FindUser(id))));
                r["friend_list"] = Node(friends);
                r["adventurer_list"] = Node(Bool(req.Data, "bIncludeAdventurer")
                    ? Strangers(acc).Select(a => new AdventurerDto { iUserId = a.iUserId, hub_uid = a.lHubUid, szNickname = a.State.user.szNickname, unit = Leader(a) }).ToList()
                    : new List<AdventurerDto>());
            };

            // ComeInInvitePacket: bBindFacebookReward, invite, inviteReward_list, invitedFriend_list
            m_commands["come_in_invite"] = (req, acc, r) =>
            {
                r["bBindFacebookReward"] = false;
                r["invite"] = Node(new InviteDto { iInviteCount = acc.invitedFriend_list.Count });
                r["inviteReward_list"] = Node(InviteRewards);
                r["invitedFriend_list"] = Node(acc.invitedFriend_list);
            };

            // SearchUserPacket: searchUser, the account whose nickname or hub uid is szNickname (null: none)
            m_commands["search_user"] = (req, acc, r) =>
            {
                string text = Str(req.Data, "szNickname") ?? "";
                Account found = m_others.Concat(m_byHubUid.Values).FirstOrDefault(a => a != acc && (a.State.user.szNickname == text || a.lHubUid.ToString() == text));
                r["searchUser"] = found == null ? null : Node(Search(acc, found));
            };

            // RequestFriendPacket (reply: iErrorCode only): a friend request in the other account's box
            m_commands["request_friend"] = (req, acc, r) =>
            {
                Account other = FindUser(Long(req.Data, "iRequestFriendUserId"));
                if (other == null) r["iErrorCode"] = NOT_EXIST_FRIEND;
                else if (other == acc || acc.friends.Contains(other.iUserId)) r["iErrorCode"] = REQUEST_FRIEND_SAME_USER;
                else Mail(other, acc, MAIL_FRIEND_REQUEST, acc.State.user.szNickname, null);
            };

            // RecomFriendPacket: searchUser_list, the accounts that are not the caller's friends
            m_commands["recommend_search_user"] = (req, acc, r) =>
                r["searchUser_list"] = Node(Strangers(acc).Select(a => Search(acc, a)).ToList());

            // InvFriendPacket: the hub friends invited are kept; invite, inviteReward_list, and reward_list: the
            // rewards the new count reached, each also mailed to the inviter
            m_commands["invite_friend"] = (req, acc, r) =>
            {
                int before = acc.invitedFriend_list.Count;
                foreach (JsonNode n in req.Data["inviteInfo_list"] as JsonArray ?? new JsonArray())
                    acc.invitedFriend_list.Add(new InviteFriendDto { iInviteType = Str(n as JsonObject, "iInviteType"), szInviteFriendUid = Str(n as JsonObject, "szInviteFriendUid") });
                List<RewardDto> rewards = new List<RewardDto>();
                foreach (InviteRewardDto ir in InviteRewards.Where(x => before < x.iInviteCount && x.iInviteCount <= acc.invitedFriend_list.Count))
                {
                    rewards.Add(ir.reward);
                    Mail(acc, null, MAIL_PRESENT_FRIEND_INVITE, ir.iInviteCount + ";g;" + ir.reward.iGem, ir.reward);
                }
                r["invite"] = Node(new InviteDto { iInviteCount = acc.invitedFriend_list.Count });
                r["inviteReward_list"] = Node(InviteRewards);
                r["reward_list"] = Node(rewards);
            };

            // BattleRecordPacket: the account's profile, its leading hero, its equipped items, arena record and rankings (Commands.Arena.cs)
            m_commands["battle_record"] = (req, acc, r) =>
            {
                Account other = FindUser(Long(req.Data, "iRequestUserId"));
                if (other == null) { r["iErrorCode"] = NOT_EXIST_FRIEND; return; }
                UserDto u = other.State.user;
                Merge(r, new BattleRecordDto
                {
                    iUserId = other.iUserId, szNickname = u.szNickname, iUserLevel = u.iUserLevel, szCountry = other.szCountry,
                    hub_uid = other.lHubUid, iHighestWinningPointInArena = other.iHighestWinningPointInArena,
                    iWinCountInArena = other.iWinCountInArena, iLoseCountInArena = other.iLoseCountInArena, unit = Leader(other),
                    enemyItem_list = other.State.itemInventory.item_list.Where(i => i.bItemEquip)
                        .Select(i => new EnemyItemDto { iStaticItemId = i.iStaticItemId, iItemMastery = i.iItemMastery }).ToList(),
                    userRanking_list = RankedArenas.Select(a => Standing(other, a)).ToList(),
                });
            };

            // RemoveFriendPacket (reply: iErrorCode only): no longer friends, on both sides
            m_commands["remove_friend"] = (req, acc, r) =>
            {
                Account other = FindUser(Long(req.Data, "iFriendUserId"));
                if (other == null || !acc.friends.Remove(other.iUserId)) { r["iErrorCode"] = NOT_EXIST_FRIEND; return; }
                other.friends.Remove(acc.iUserId);
            };

            // SendMailPacket: a present (friendship points, the message as its text) in the friend's box;
            // friend: the friend as the sender now sees it, with the time the next present may go
            m_commands["send_mail"] = (req, acc, r) =>
            {
                Account other = FindUser(Long(req.Data, "iToUserId"));
                if (other == null || !acc.friends.Contains(other.iUserId)) { r["iErrorCode"] = NOT_EXIST_FRIEND; return; }
                Present(acc, other, Str(req.Data, "szMessage"));
                r["friend"] = Node(Friend(acc, other));
            };

            // ServerPushPacket (its reply is not read): the push to the listed users' devices; there are none here
            m_commands["send_push"] = (req, acc, r) => { };

            // MailListPacket: mail_list, the caller's box
            m_commands["mail_list"] = (req, acc, r) => r["mail_list"] = Node(acc.mail_list);

            // MailFucPacket: each listed mail is done and leaves the box: READ takes its reward into the user,
            // FRIEND_ACCEPT makes its sender a friend; iMailId_list (the mails done), reward_list
            m_commands["mail_function"] = (req, acc, r) =>
            {
                JsonArray list = req.Data["mailFunction_list"] as JsonArray ?? new JsonArray();
                List<MailDto> mails = list.Select(n => acc.mail_list.Find(m => m.iMailId == Long(n as JsonObject, "iMailId"))).ToList();
                if (mails.Contains(null)) { r["iErrorCode"] = MAIL_NOT_EXIST; return; }
                List<RewardDto> rewards = new List<RewardDto>();
                for (int i = 0; i < mails.Count; i++)
                {
                    long type = Long(list[i] as JsonObject, "iMailFunctionType");
                    if (type == 0 && mails[i].reward.iRewardType != 0) rewards.Add(Take(acc.State.user, mails[i].reward));
                    Account from = FindUser(mails[i].iFromUserId);
                    if (type == 1 && from != null && !acc.friends.Contains(from.iUserId))
                    {
                        acc.friends.Add(from.iUserId);
                        from.friends.Add(acc.iUserId);
                    }
                    acc.mail_list.Remove(mails[i]);
                }
                acc.State.iMailCount = acc.mail_list.Count;
                r["iMailId_list"] = Node(mails.Select(m => m.iMailId).ToList());
                r["reward_list"] = Node(rewards);
            };
        }

        partial void NewAccount(Account acc)
        {
            acc.iLastLoginDateTime = Now();
            foreach (Account other in m_others)
            {
                if (m_toNewAccount[other.iUserId] == "friend")
                {
                    other.friends.Add(acc.iUserId);
                    acc.friends.Add(other.iUserId);
                    Present(other, acc, "");
                }
                if (m_toNewAccount[other.iUserId] == "request") Mail(acc, other, MAIL_FRIEND_REQUEST, other.State.user.szNickname, null);
            }
        }

        // The accounts that are neither this one nor its friends.
        IEnumerable<Account> Strangers(Account acc)
        {
            return m_others.Concat(m_byHubUid.Values).Where(a => a != acc && !acc.friends.Contains(a.iUserId));
        }

        // The account's leading hero: the unit in its first equip slot.
        static UnitDto Leader(Account a)
        {
            EquipUnitSlotDto slot = a.State.unitInventory.equipUnitSlot_list.FirstOrDefault();
            return a.State.unitInventory.unit_list.Find(u => slot != null && u.iUnitId == slot.iUnitId) ?? new UnitDto();
        }

        static FriendDto Friend(Account viewer, Account a)
        {
            long gift;
            viewer.giftOffExpire.TryGetValue(a.iUserId, out gift);
            UserDto u = a.State.user;
            return new FriendDto { iUserId = a.iUserId, hub_uid = a.lHubUid, szNickname = u.szNickname, szCountry = a.szCountry,
                iUserLevel = u.iUserLevel, iLastLoginDateTime = (int)a.iLastLoginDateTime, iGiftOffExpireDate = gift,
                iTrophy = u.iTrophy, bOwner = a == viewer, unit = Leader(a) };
        }

        static SearchUserDto Search(Account viewer, Account a)
        {
            return new SearchUserDto { iUserId = a.iUserId, hub_uid = a.lHubUid, szNickname = a.State.user.szNickname, szCountry = a.szCountry,
                iUserLevel = a.State.user.iUserLevel, iWinCount = a.iWinCountInArena, iLoseCount = a.iLoseCountInArena,
                bFriend = viewer.friends.Contains(a.iUserId) };
        }

        // from's present to its friend to: friendship points in to's box; from may send the next one after GiftCooldown.
        void Present(Account from, Account to, string message)
        {
            from.giftOffExpire[to.iUserId] = Now() + GiftCooldown;
            Mail(to, from, MAIL_PRESENT_FRIEND_POINT, message, new RewardDto { iRewardType = 11, iFriendshipPoint = FriendGift });
        }

        // A mail from an account (null: from the game) in to's box.
        void Mail(Account to, Account from, int type, string param, RewardDto reward)
        {
            to.mail_list.Add(new MailDto
            {
                iMailId = ++m_lastMailId, iFromType = from == null ? 1 : 0, iFromUserId = from == null ? 0 : from.iUserId,
                iFromUserHubUid = from == null ? 0 : from.lHubUid, szNickname = from == null ? "" : from.State.user.szNickname,
                iUserLevel = from == null ? 0 : from.State.user.iUserLevel, szParam = param, iMailType = type, bNew = true,
                iReceiveTime = Now(), szReceiveTime = "", szFromUserCountry = from == null ? "" : from.szCountry, reward = reward ?? new RewardDto(),
            });
            to.State.iMailCount = to.mail_list.Count;
        }

        // The reward's goods go into the user.
        static RewardDto Take(UserDto u, RewardDto reward)
        {
            u.iUserCoin += reward.iCoin;
            u.iUserGem += reward.iGem;
            u.iUserExp += reward.iExp;
            u.iCoupon += reward.iCoupon;
            u.iFriendshipPoint += reward.iFriendshipPoint;
            u.iTrophy += reward.iTrophy;
            return reward;
        }
    }
}
