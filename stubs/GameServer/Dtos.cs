// Stands in for the game server's account data. A plain stand-in written for this project from the
// client's calls: each class below has the fields, names, types and order of the client's DTO that reads
// it (named in its comment), so a reply serialises into exactly what the client's ReceivePacket reads.
using System.Collections.Generic;

namespace GameServer
{
    // One account, made at its first login; keyed by its hub uid (the login request's uid).
    public partial class Account
    {
        public long lHubUid;
        public long iAccountId;
        public long iUserId;
        public string szLoginKey;                                   // new at every login
        public AccountState State;                                  // what full_synchronize returns
        public PushOptionDto pushOption = new PushOptionDto();      // push_option_info / change_option
        public string szLanguage = string.Empty;                    // change_option
        public BattleSocialPointDto battleSocialPoint = new BattleSocialPointDto();   // until taken
        public TestModeDto testMode;                                // the last ts_mod_user_info, as sent
    }

    // FullSyncPacket.ReceivePacket less iErrorCode/szErrorMsg; new_account.json holds one of these.
    public class AccountState
    {
        public UserDto user = new UserDto();
        public ItemInventoryDto itemInventory = new ItemInventoryDto();
        public UnitInventoryDto unitInventory = new UnitInventoryDto();
        public SkillInventoryDto skillInventory = new SkillInventoryDto();
        public List<BuildingDto> building_list = new List<BuildingDto>();
        public List<QuestDto> quest_list = new List<QuestDto>();
        public List<QuestProductDto> questProduct_list = new List<QuestProductDto>();
        public ScenarioDto scenario = new ScenarioDto();
        public int iMailCount;
        public bool bReview;
        public bool bCompleteCollection;
        public bool bNewCollectionUnit;
    }

    // UserManager.UserDto
    public class UserDto
    {
        public int iUserCoin, iUserGem, iUserEnergy, iUserAddMaxEnergy;
        public long lNextToAddEnergyTime;
        public int iUserExpansionCount, iUserLevel, iUserExp, iMaxUnitsNumber, iTotalUnitsNumber, iLastClientBuildingId;
        public int iEquipMagicSlotNumber, iBusinessBuildingCount, iFarmBuildingCount, iManaCrystalBuildingCount, iPopulBuildingCount;
        public int iUserStatus, iUserStatusEndTime;
        public bool bBattleBoostInfinite;
        public int iBattleBoostExpireTime;
        public string szNickname;
        public int iCoupon, iFriendshipPoint, iTrophy, iMaterialSlotNumber;
        public bool isAbleToSetSkill;
    }

    // ItemManager.ItemInventoryDto, ItemManager.ItemDto
    public class ItemInventoryDto
    {
        public int iItemSlotNumber;
        public List<ItemDto> item_list = new List<ItemDto>();
    }

    public class ItemDto
    {
        public int iItemId, iStaticItemId, iItemNumber, iItemMastery;
        public bool bItemEquip;
    }

    // ArmyManager.UnitInventoryDto, UnitDto, EquipUnitSlotDto
    public class UnitInventoryDto
    {
        public int iUnitSlotNumber;
        public List<UnitDto> unit_list = new List<UnitDto>();
        public List<EquipUnitSlotDto> equipUnitSlot_list = new List<EquipUnitSlotDto>();
    }

    public class UnitDto
    {
        public long iUnitId;
        public int iStaticUnitId, iUnitMastery, iUnitNumber, iUnitExp, iUnitAddAtt, iUnitAddSpell, iUnitAddHp, iUnitAddSpd;
    }

    public class EquipUnitSlotDto
    {
        public int iUnitEquipSlotIdx;
        public long iUnitId;            // -1 or less: empty slot
        public int iStaticUnitId;
    }

    // SkillTreeUserManager.SkillInventoryDto, SkillDto, EquipSkillSlotDto
    public class SkillInventoryDto
    {
        public List<SkillDto> skill_list = new List<SkillDto>();
        public List<EquipSkillSlotDto> equipSkillSlot_list = new List<EquipSkillSlotDto>();
    }

    public class SkillDto
    {
        public int iStaticSkillId, iSkillPoint, iAddSkillEffect;
    }

    public class EquipSkillSlotDto
    {
        public int iSkillEquipSlotIdx, iStaticSkillId;
    }

    // BuildingManager.BuildingDto (iBuildingStatus: -1 NOT_EXIST, 0 WAIT, 1 BUILD, 2 UPGRADE, 3 PRODUCTION, 4 BREAK)
    public class BuildingDto
    {
        public long iClientBuildingId;
        public int iStaticBuildingId, iBuildStep;
        public bool bBuildComplete;
        public int iStaticMapId, iPosX, iPosY, iBuildingStatus, iBuildingBeginTime, iBuildingEndTime, iBuildingProductId;
    }

    // QuestManager.QuestDto (iQuestCategory 0 main, 1 sub, 2 level), QuestManager.QuestProductDto
    public class QuestDto
    {
        public int iQuestCategory, iStaticQuestId, iCount, iQuestStep;
        public bool bSpecial;
        public int iRewardCoin, iRewardStaticItemId;
    }

    public class QuestProductDto
    {
        public int iStaticQuestId;
        public bool bSpecial;
        public int iRewardCoin, iRewardStaticItemId;
    }

    // StoryManager.ScenarioDto
    public class ScenarioDto
    {
        public bool bNewNode;
        public int iStaticStageId, iStageStatus;
    }

    // FriendManager.BattleSocialPointDto
    public class BattleSocialPointDto
    {
        public int iFriendBattleCount, iFriendBattleWinCount, iFriendBattleLoseCount, iUsedCount, iFriendshipPoint, iTrophy;
    }

    // OptionInfoSync.PushOption / OptionPacket.PushOption
    public class PushOptionDto
    {
        public bool bAbleToBattleMessage = true, bAbleToEtcMessage = true, bAbleToFriendMessage = true, bAbleToGiftMessage = true;
    }

    // NoticePacket.NoticeDto
    public class NoticeDto
    {
        public string szDate = string.Empty, szTitle = string.Empty, szMessage = string.Empty;
    }

    // TestModePacket.SendPacket less iCommandTime: the test values ts_mod_user_info stores
    public class TestModeDto
    {
        public int iUserLevel, iUserCoin, iUserGem, iUserEnergy, iStaticQuestId, iStaticLevelQuestId;
        public bool bInitPresentRecord;
        public int iStaticStageId;
        public bool bAcceptAllianceFromFriends;
        public int iCoupon, iFriendshipPoint, iTrophy, iMatchPoint;
    }
}
