/*
 * Creates one persistent GameObject that carries the packet handler components. On Awake it marks
 * itself to survive scene loads and then adds each class listed by name. As a result, the packet
 * singletons' FindObjectOfType lookups find their components on this object instead of creating
 * separate ones. Components are added in list order, and on an active object each one's Awake runs
 * as it is added.
 */
using UnityEngine;

public class NetComManager : MonoBehaviour
{
    public NetComManager() { }

    private static NetComManager s_Instance = null;
    /// <summary>
    /// Same lazy lookup as the packet classes; creating the GameObject here triggers Awake, which
    /// adds all the listed handlers.
    /// </summary>
    public static NetComManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(NetComManager)) as NetComManager;
                if (s_Instance == null)
                {
                    var go = new GameObject("NetComManager");
                    s_Instance = go.AddComponent(typeof(NetComManager)) as NetComManager;
                };
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        // Components added afterwards share this GameObject, so they survive scene loads with it,
        // and their own DontDestroyOnLoad calls apply to the same object.
        DontDestroyOnLoad(this);

        // Each string must be the exact name of a MonoBehaviour class, because
        // AddComponent(string) resolves the type by name; a renamed class no longer matches its
        // entry. A new packet handler needs an entry here to be created with the others.
        string[] arrayComName = 
        {
            "Hub2GuestLoginPacket",
            "Hub2LoginPacket",
            "PassHubLoginPacket",
            "EmulatorLoginPacket",
            "PackPacket",
			"AlivePacket",
            "BindFBPacket",
            "BindHub2Packet",
            "CheckBindHub2Packet",
            "NoticePacket",
            "ResetAccountPacket",
            "CheckVerPacket",
            "SyncPacket",
            "FullSyncPacket",
            "TakePointPacket",
            "UserInfoPacket",
            "AddTurnPacket",
            "LevelUpPacket",
            "ExpansionFieldPacket",
            "BuildPacket",
            "NextBuildStepPacket",
            "MoveBuildingPacket",
            "SellBuildingPacket",
            "BeginProducePacket",
            "EndProducePacket",
            "AccelProducePacket",
            "SearchGroundPacket",
            "HiddenEnemyPacket",
            "BattleStartPacket",
            "BattleResultPacket",
            "BattleContinuePacket",
            "BattleRecordPacket",
            "ComeInBattlePacket",
            "ItemsInfoPacket",
            "ItemInvenFuncPacket",
            "ItemExpansionSlotPacket",
            "ArmiesInfoPacket",
            "RemoveArmyPacket",
            "TrainingUnitPacket",
            "EquipUnitPacket",
            "ComeInStrengthPacket",
            "StrengthUnitPacket",
            "EvolveUnitPacket",
            "ExpMaterialSlotPacket",
            "SellUnitPacket",
            "UnitExpansionSlotPacket",
            "SkillInfoPacket",
            "ResetSkillPacket",
            "SetSkillPacket",
            "InvestSkillPacket",
            "QuestsInfoPacket",
            "StartQuest",
            "BuySubQuestPacket",
            "CancelQuestPacket",
            "CompleteQuestPacket",
            "SearchQuestPacket",
            "SearchCashPodPacket",
            "BuyCashPodPacket",
            "ReadyCashPodPacket",
            "SearchHonorPodPacket",
            "BuyTrophyPodPacket",
            "BuyGemPodPacket",
            "RequestFriendPacket",
            "RemoveFriendPacket",
            "FriendListPacket",
            "SearchUserPacket",
            "RecomFriendPacket",
            "ComeInInvitePacket",
            "InvFriendPacket",
            "PresentOptionPacket",
            "SendMailPacket",
            "MailListPacket",
            "MailFucPacket",
            "MailCountPacket",
            "EnterNodePacket",
            "ScenarioInfoPacket",
            "RewardStagePacket",
            "StageEventPacket",
            "ComeInGachaPacket",
            "GachaPacket",
            "InfoPackPacket",
            "TestModePacket",
            "TestUnitPacket",
            "TestItemPacket",
            "ReviewPacket",
            "ServerPushPacket",
            "OptionPacket",
            "OptionInfoSync",
            "HeroDisassemblePacket",
            "RankingPacket",
            "Come_In_Rank_Reward_Packet",
            "Take_Rank_Reward_Packet",
            "ComeInCollectionPacket",
            "TakeCollectionRewardPacket",
        };

        foreach (string strComName in arrayComName)
        {
            // Listing a name twice would attach two components of that type, and FindObjectOfType
            // would then return just one of them.
            this.gameObject.AddComponent(strComName);
        }
    }
}
