// Stands in for the game server's friends and mail data. A plain stand-in written for this project from the
// client's calls: each class below has the fields, names, types and order of the client's DTO that reads it
// (named in its comment). other_accounts.json holds the other accounts on the server (OtherAccountSeed).
using System.Collections.Generic;

namespace GameServer
{
    // What an account holds of friends and mail (full_synchronize does not return it).
    public partial class Account
    {
        public string szCountry = string.Empty;
        public long iLastLoginDateTime;                             // when it last logged in (made, for the seeded ones)
        public List<long> friends = new List<long>();               // friends' iUserId, kept on both sides
        public Dictionary<long, long> giftOffExpire = new Dictionary<long, long>();   // friend's iUserId -> next present allowed
        public List<MailDto> mail_list = new List<MailDto>();       // the mailbox
        public List<InviteFriendDto> invitedFriend_list = new List<InviteFriendDto>();   // hub friends invited
        public int iWinCountInArena, iLoseCountInArena, iHighestWinningPointInArena;  // the battle record (arena)
    }

    // One of the other accounts in other_accounts.json, its own heroes and units (its team: equipUnitSlot_list), and
    // what it has done to each new account: "friend" (befriended it and sent it a present), "request" (asked to be
    // its friend) or "" (nothing).
    public class OtherAccountSeed
    {
        public long iUserId, lHubUid;
        public string szNickname, szCountry;
        public int iUserLevel, iTrophy, iWinCountInArena, iLoseCountInArena, iHighestWinningPointInArena;
        public string toNewAccount = string.Empty;
        public UnitInventoryDto unitInventory;
    }

    // FriendManager.FriendDto
    public class FriendDto
    {
        public long iUserId;
        public int iInflowType;
        public long hub_uid;
        public string szNickname, szCountry;
        public int iUserLevel, iLastLoginDateTime;
        public long iUseOffExpireDate, iBattleOffExpireDate, iGiftOffExpireDate;
        public int iTrophy;
        public bool bOwner;
        public UnitDto unit = new UnitDto();
    }

    // ArmyManager.AdventurerDto
    public class AdventurerDto
    {
        public long iUserId;
        public int iInflowType;
        public long hub_uid;
        public string szNickname;
        public UnitDto unit = new UnitDto();
    }

    // FriendManager.SearchUserDto
    public class SearchUserDto
    {
        public long iUserId;
        public int iInflowType;
        public long hub_uid;
        public string szNickname, szCountry;
        public int iUserLevel, iWinCount, iLoseCount;
        public bool bFriend;
    }

    // FriendManager.InviteDto, InviteRewardDto, InviteFriendDto (iInviteType by name: hub, facebook, sms, kakao)
    public class InviteDto
    {
        public int iInviteCount;
    }

    public class InviteRewardDto
    {
        public int iInviteCount;
        public RewardDto reward = new RewardDto();
    }

    public class InviteFriendDto
    {
        public string iInviteType;
        public string szInviteFriendUid;
        public long iInviteOffExpireDate;
    }

    // BattleRecordPacket.ReceivePacket less iErrorCode/szErrorMsg
    public class BattleRecordDto
    {
        public long iUserId;
        public string szNickname;
        public int iUserLevel;
        public string szCountry;
        public int iInflowType;
        public long hub_uid;
        public int iHighestWinningPointInArena, iWinCountInArena, iLoseCountInArena;
        public UnitDto unit = new UnitDto();
        public List<EnemyItemDto> enemyItem_list = new List<EnemyItemDto>();
        public List<UserArenaRankingDto> userRanking_list = new List<UserArenaRankingDto>();
    }

    // BattleManager.EnemyItemDto
    public class EnemyItemDto
    {
        public int iStaticItemId, iItemMastery;
    }

    // RankingManager.UserArenaRanking
    public class UserArenaRankingDto
    {
        public int iArenaId, iWinCount, iLoseCount, iRank, iTotalRanker, iRankPoint;
    }

    // MailManager.MailDto (iMailType: 1 friend request, 2 friend's present, 9 invite reward, ...)
    public class MailDto
    {
        public long iMailId;
        public int iFromType;
        public long iFromUserId, iFromUserHubUid;
        public int iFromUserInflowType;
        public string szNickname;
        public int iUserLevel;
        public string szParam;
        public int iMailType;
        public bool bNew;
        public long iReceiveTime;
        public string szReceiveTime, szFromUserCountry;
        public RewardDto reward = new RewardDto();
    }
}
