// Stands in for the game server's arena and ranking data: the DTOs of the arena commands' replies, with the
// fields, names, types and order of the client's DTO that reads each (named in its comment), and the
// per-account arena state that full_synchronize does not return. A plain stand-in written for this project
// from the client's packet classes, not from any real server. (UserArenaRankingDto: Dtos.Friends.cs; EnemyDto:
// Dtos.Battle.cs.)
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public int iStraightVictoriesInArena;                       // the arena wins in a row
        public Dictionary<int, int> winsInArena = new Dictionary<int, int>(), losesInArena = new Dictionary<int, int>();   // by arena id
        // last week's standing in each ranked arena and its rewards' status (1 to take, 2 taken), set as the week ended
        public List<UserArenaRankingDto> lastWeekRanking = new List<UserArenaRankingDto>();
        public List<RankRewardStatusDto> rankRewardStatus = new List<RankRewardStatusDto>();
    }

    // RankingManager.Ranker
    public class RankerDto
    {
        public long iUserId, iRank;
        public int iInflowType;
        public long hub_uid;
        public string szNickname, szCountry;
        public int iRankPoint;
    }

    // RankingManager.RankReward (szUnworkedRewardList: "<kind><amount>;...", c coins, g gems, p coupons, f friendship points)
    public class RankRewardDto
    {
        public int iRankClassId;
        public string szUnworkedRewardList;
    }

    // RankingManager.RankRewardStatus
    public class RankRewardStatusDto
    {
        public int iRankingTimerId, iArenaId, iStatus;
    }
}
