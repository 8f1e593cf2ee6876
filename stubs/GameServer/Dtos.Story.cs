// Stands in for the game server's story-map data: the DTOs of the story commands' replies, with the fields,
// names, types and order of the client's DTO that reads each (named in its comment), and the per-account
// story state that full_synchronize does not return. A plain stand-in written for this project from the
// client's packet classes, not from any real server.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public List<StageEventDto> stageEvent_list;                  // stage_event_info: made at the first ask
        // take_reward_stage_mission: the stage missions this account has cleared and not yet taken, by stage id
        // (RewardDto: Dtos.Army.cs; iRewardType 1 coin, 2 gem)
        public Dictionary<int, RewardDto> stageMissionReward_list = new Dictionary<int, RewardDto>
        {
            { 101, new RewardDto { iRewardType = 1, iCoin = 300 } },
            { 201, new RewardDto { iRewardType = 2, iGem = 5 } },
        };
    }

    // StoryManager.StageEventDto (iCategory 1 event, 2 hero trial; iEndTime in server seconds)
    public class StageEventDto
    {
        public int iStaticStageEventId;
        public string szTitle;
        public int iCategory, iEventType, iStartScene, iWinScene;
        public string iEnemyTip;
        public int iWaveNum;
        public string iDroplistID, szStageImage, szBgImage;
        public int iManaCost;
        public long iEndTime;
        public int iStageLevel;
    }
}
