// Stands in for the game server's battle data: the DTOs of the battle commands' replies (Commands.Battle.cs),
// with the fields, names, types and order of the client's DTO that reads each (named in its comment), and the
// battle an account has begun. A plain stand-in written for this project from the client's packet classes,
// not from any real server.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public BattleState battle;      // from battle_start to battle_result (kept for a continue)
    }

    // The battle battle_start began: its kind (BattleManager.BATTLE_TYPE: 0 ground, 1 arena, 2 stage, 3 friend,
    // 4 stage event), the stage, event or arena, the opponent, and the rewards its waves hold.
    public class BattleState
    {
        public int iBattleType, iStaticId;
        public long iEnemyUserId;
        public int iBirthstoneType;
        public List<List<RewardDto>> rewardListForEachWave = new List<List<RewardDto>>();
    }

    // ArmyManager.EnemyDto
    public class EnemyDto
    {
        public long iEnemyUserId;
        public string szNickname, szCountry;
        public int iUserLevel, iInflowType;
        public long hub_uid;
    }

    // ArmyManager.EnemyUnitDto
    public class EnemyUnitDto
    {
        public int iUnitEquipSlotIdx;
        public UnitDto unit = new UnitDto();
    }

    // BattleManager.WaveDto (EnemyItemDto: Dtos.Friends.cs)
    public class WaveDto
    {
        public List<EnemyUnitDto> enemyUnit_list = new List<EnemyUnitDto>();
        public SkillInventoryDto enemySkillInventory = new SkillInventoryDto();
        public List<EnemyItemDto> enemyItem_list = new List<EnemyItemDto>();
    }

    // BattleStartPacket.rewardListForEachWaveInfo
    public class RewardListForEachWaveDto
    {
        public List<List<RewardDto>> rewardListForEachWave = new List<List<RewardDto>>();
    }

    // BattleStartPacket.resBattleGroundInfo
    public class ResBattleGroundDto
    {
        public int iBirthstoneType, iNormalDropRate, iHeroDropRate;
    }
}
