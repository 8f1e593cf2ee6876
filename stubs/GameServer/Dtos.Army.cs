// Stands in for the game server's army data: the replies' parts of the army commands (Commands.Army.cs)
// that Dtos.cs does not hold. A plain stand-in written for this project from the client's calls: each class
// has the fields, names, types and order of the client's DTO that reads it (named in its comment).
namespace GameServer
{
    // TreasureManager.RewardDto (analyze_unit's reward)
    public class RewardDto
    {
        public int iRewardType, iCoin, iGem, iMana, iExp, iCoupon, iFriendshipPoint, iTrophy, iBirthstoneMonth, iBirthstoneNumber;
        public ItemDto item = new ItemDto();
        public UnitDto unit = new UnitDto();
    }

    // UnitUpgradeManager.MaterialDto (iMaterialType 2 unit, 4 item)
    public class MaterialDto
    {
        public int iMaterialType;
        public long iMaterialObjId;
        public int iMaterialObjNumber;
    }
}
