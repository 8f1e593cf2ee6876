// Stands in for the game server's arena and ranking commands, between the accounts on it (the ones made at
// login and the others of other_accounts.json). A plain stand-in written for this project from the client's
// packet classes (each handler names the one it answers), not from any real server. The ranked arenas
// (1 Taren, 2 Lorensia) rank every account by its trophies; the ranking weeks run on one clock (RankingTimer,
// which the honor shop's sale also follows), and as a week ends each account's standing in it is kept, with
// the reward of its rank class (tb_class rows of the client) to take in the next week.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // SysComManager.SYSTEM_ERROR values of this part
        public const int NOT_EXIST_ACCOUNT = 10100, NOT_SAME_RANK_CLASS = 24000, IMPOSSIBLE_TAKE_RANK_REWARD = 24001;
        static readonly int[] RankedArenas = { 1, 2 };
        const int SpyCoinPerLevel = 100;        // hidden_enemy_info: SettingManager.m_iOpenUserCoin coins per level of the caller
        const int ClassRank = 3, ClassRate = 4;  // tb_class: the last rank, and the last percent, of each class

        // The reward of each rank class (tb_class ids, 1 archmage to 4 soldier) for a week in a ranked arena.
        public static readonly List<RankRewardDto> RankRewards = new List<RankRewardDto>
        {
            new RankRewardDto { iRankClassId = 1, szUnworkedRewardList = "g100;c10000" },
            new RankRewardDto { iRankClassId = 2, szUnworkedRewardList = "g50;c5000" },
            new RankRewardDto { iRankClassId = 3, szUnworkedRewardList = "g20;c2000" },
            new RankRewardDto { iRankClassId = 4, szUnworkedRewardList = "c1000;f10" },
        };

        // The ranking weeks: the first begins when the server starts and each lasts RankingWeek seconds; a week's
        // first RankingReadySeconds are its tally, when the honor shop is open but does not sell yet.
        public long RankingStart;
        public int RankingReadySeconds = 60;
        public long RankingWeek = 7 * 24 * 3600;
        long m_talliedWeek;

        partial void RegisterArena()
        {
            RankingStart = Now();

            // ComeInBattlePacket: the caller's arena record, team, coupons and standing in each ranked arena, user,
            // rankingTimer, and whether last week's reward waits
            m_commands["come_in_battle"] = (req, acc, r) =>
            {
                RankingTimerDto timer = RankingTimer();
                int[] team = TeamPower(acc);
                r["iStraightVictoriesInArena"] = acc.iStraightVictoriesInArena;
                r["iAtt"] = team[0];
                r["iHp"] = team[1];
                r["iFreeBattleCoupon"] = acc.State.user.iCoupon;
                r["bExistRankReward"] = acc.rankRewardStatus.Any(s => s.iStatus == 1);
                r["userRanking_list"] = Node(RankedArenas.Select(a => Standing(acc, a)).ToList());
                r["user"] = Node(acc.State.user);
                r["rankingTimer"] = Node(timer);
            };

            // SearchGroundPacket: enemy_list, up to iEnemyNumber other accounts, the nearest in trophies first
            m_commands["search_battle_enemys"] = (req, acc, r) =>
            {
                int trophy = acc.State.user.iTrophy;
                r["enemy_list"] = Node(AllAccounts().Where(a => a != acc).OrderBy(a => Math.Abs(a.State.user.iTrophy - trophy))
                    .Take((int)Long(req.Data, "iEnemyNumber"))
                    .Select(a => new EnemyDto { iEnemyUserId = a.iUserId, szNickname = a.State.user.szNickname, szCountry = a.szCountry,
                        iUserLevel = a.State.user.iUserLevel, hub_uid = a.lHubUid }).ToList());
            };

            // HiddenEnemyPacket: iPower, iHp of the enemy's team, for coins (10000: too few, 10100: no such account)
            m_commands["hidden_enemy_info"] = (req, acc, r) =>
            {
                Account enemy = FindUser(Long(req.Data, "iEnemyUserId"));
                int cost = acc.State.user.iUserLevel * SpyCoinPerLevel;
                if (enemy == null) { r["iErrorCode"] = NOT_EXIST_ACCOUNT; return; }
                if (acc.State.user.iUserCoin < cost) { r["iErrorCode"] = SERVER_LACK_COIN; return; }
                acc.State.user.iUserCoin -= cost;
                int[] team = TeamPower(enemy);
                r["iPower"] = team[0];
                r["iHp"] = team[1];
            };

            // RankingPacket: ranking_list, the arena's rankers (bMyRank: the five above and below the caller), iTotalRanker,
            // bExistRankReward, rankingTimer
            m_commands["ranking"] = (req, acc, r) =>
            {
                RankingTimerDto timer = RankingTimer();
                List<Account> all = Ranked();
                int mine = all.IndexOf(acc);
                r["ranking_list"] = Node(all.Select((a, i) => new RankerDto { iUserId = a.iUserId, iRank = i + 1, hub_uid = a.lHubUid,
                        szNickname = a.State.user.szNickname, szCountry = a.szCountry, iRankPoint = a.State.user.iTrophy })
                    .Where(x => !Bool(req.Data, "bMyRank") || Math.Abs(x.iRank - 1 - mine) <= 5).ToList());
                r["iTotalRanker"] = all.Count;
                r["bExistRankReward"] = acc.rankRewardStatus.Any(s => s.iStatus == 1);
                r["rankingTimer"] = Node(timer);
            };

            // Come_In_Rank_Reward_Packet: rankingTimer, each ranked arena's class rewards for last week (where the caller was
            // ranked) and this week, the caller's standing then and now, and its last week's rewards' status
            m_commands["come_in_rank_reward"] = (req, acc, r) =>
            {
                RankingTimerDto timer = RankingTimer();
                JsonObject last = new JsonObject(), week = new JsonObject();
                foreach (int a in RankedArenas)
                {
                    last[a.ToString()] = Node(acc.lastWeekRanking.Any(x => x.iArenaId == a) ? RankRewards : new List<RankRewardDto>());
                    week[a.ToString()] = Node(RankRewards);
                }
                r["rankingTimer"] = Node(timer);
                r["lastWeekRankReward_list_map"] = last;
                r["weekRankReward_list_map"] = week;
                r["lastWeekUserRanking_list"] = Node(acc.lastWeekRanking);
                r["userRanking_list"] = Node(RankedArenas.Select(a => Standing(acc, a)).ToList());
                r["rankRewardStatus_list"] = Node(acc.rankRewardStatus);
            };

            // Take_Rank_Reward_Packet (reply: iErrorCode only): last week's reward of the caller's class in the arena goes
            // into the user (24001: not to take, or taken; 24000: not the class of its rank)
            m_commands["take_rank_reward"] = (req, acc, r) =>
            {
                RankingTimer();     // a week that ended is tallied first
                int arena = (int)Long(req.Data, "iArenaId");
                RankRewardStatusDto status = acc.rankRewardStatus.Find(s => s.iArenaId == arena && s.iRankingTimerId == Long(req.Data, "iRankingTimerId"));
                if (status == null || status.iStatus != 1) { r["iErrorCode"] = IMPOSSIBLE_TAKE_RANK_REWARD; return; }
                UserArenaRankingDto rank = acc.lastWeekRanking.Find(x => x.iArenaId == arena);
                int rankClass = RankClass(rank.iRank, rank.iTotalRanker);
                if (rankClass != Long(req.Data, "iRankClassId")) { r["iErrorCode"] = NOT_SAME_RANK_CLASS; return; }
                status.iStatus = 2;
                foreach (string part in RankRewards.Find(x => x.iRankClassId == rankClass).szUnworkedRewardList.Split(';'))
                {
                    int n = int.Parse(part.Substring(1));
                    Take(acc.State.user, new RewardDto { iCoin = part[0] == 'c' ? n : 0, iGem = part[0] == 'g' ? n : 0,
                        iCoupon = part[0] == 'p' ? n : 0, iFriendshipPoint = part[0] == 'f' ? n : 0 });
                }
            };
        }

        // This ranking week: [from, to), selling from from + RankingReadySeconds. The weeks that ended since the last
        // call are tallied first.
        RankingTimerDto RankingTimer()
        {
            long week = Math.Max(0, Now() - RankingStart) / RankingWeek, from = RankingStart + week * RankingWeek;
            if (week > m_talliedWeek) Tally(week);
            return new RankingTimerDto
            {
                iRankingTimerId = week + 1, iBeforeRankingTimerId = week,
                iRankingDateFrom = (int)from, iSaleDateFrom = (int)(from + RankingReadySeconds), iRankingDateTo = (int)(from + RankingWeek),
            };
        }

        // The week whose timer id is week has ended: each account's standing in it, and its rewards to take.
        void Tally(long week)
        {
            m_talliedWeek = week;
            foreach (Account a in AllAccounts())
            {
                a.lastWeekRanking = RankedArenas.Select(arena => Standing(a, arena)).ToList();
                a.rankRewardStatus = RankedArenas.Select(arena => new RankRewardStatusDto { iRankingTimerId = (int)week, iArenaId = arena, iStatus = 1 }).ToList();
            }
        }

        IEnumerable<Account> AllAccounts() { return m_others.Concat(m_byHubUid.Values); }

        // Every account by its trophies, the most first.
        List<Account> Ranked() { return AllAccounts().OrderByDescending(a => a.State.user.iTrophy).ThenBy(a => a.iUserId).ToList(); }

        UserArenaRankingDto Standing(Account acc, int arena)
        {
            List<Account> all = Ranked();
            return new UserArenaRankingDto { iArenaId = arena, iWinCount = acc.winsInArena.GetValueOrDefault(arena), iLoseCount = acc.losesInArena.GetValueOrDefault(arena),
                iRank = all.IndexOf(acc) + 1, iTotalRanker = all.Count, iRankPoint = acc.State.user.iTrophy };
        }

        // An arena battle won or lost: the account's record in that arena and in all, its wins in a row and the most of them.
        static void ArenaRecord(Account acc, int arena, bool win)
        {
            Dictionary<int, int> count = win ? acc.winsInArena : acc.losesInArena;
            count[arena] = count.GetValueOrDefault(arena) + 1;
            if (win) acc.iWinCountInArena++;
            else acc.iLoseCountInArena++;
            acc.iStraightVictoriesInArena = win ? acc.iStraightVictoriesInArena + 1 : 0;
            acc.iHighestWinningPointInArena = Math.Max(acc.iHighestWinningPointInArena, acc.iStraightVictoriesInArena);
        }

        // The rank class of a rank among total: the first tb_class row whose last rank or last percent it is within.
        static int RankClass(int rank, int total)
        {
            List<string[]> rows = Rows("tb_class_csv").Values.ToList();
            string[] row = rows.Find(c => rank <= int.Parse(c[ClassRank]) || rank * 100f / total <= float.Parse(c[ClassRate], System.Globalization.CultureInfo.InvariantCulture));
            return int.Parse((row ?? rows.Last())[0]);
        }

        // The account's team (its equipped units): attack and HP, the units' table values and what was added to them.
        static int[] TeamPower(Account a)
        {
            List<UnitDto> units = a.State.unitInventory.equipUnitSlot_list.Select(s => a.State.unitInventory.unit_list.Find(u => u.iUnitId == s.iUnitId)).Where(u => u != null).ToList();
            return new[] { units.Sum(u => UnitInt(u.iStaticUnitId, UnitAttack) + u.iUnitAddAtt), units.Sum(u => UnitInt(u.iStaticUnitId, UnitHp) + u.iUnitAddHp) };
        }

        const int UnitAttack = 14, UnitHp = 21;     // tb_unit columns
    }
}
