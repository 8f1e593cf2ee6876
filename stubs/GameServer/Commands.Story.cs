// Stands in for the game server's story-map commands (scenario_info, enter_node, stage_event_info,
// take_reward_stage_mission). A plain stand-in written for this project from the client's packet classes
// (each handler names the ReceivePacket it answers), not from any real server; the account's story state
// is its scenario (full_synchronize) and the part in Dtos.Story.cs.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        public const int SCENARIO_STAGE_STATUS_IS_NOT_REWARD = 19000;

        // The stage events the server runs: an account's list is made from these at its first stage_event_info,
        // each ending this many seconds after that (the second has already ended).
        static readonly KeyValuePair<StageEventDto, long>[] StageEvents =
        {
            Event(1, "Weekend Treasure Hunt", 1, "3;3", "200", 2, 3, 7 * 24 * 3600),
            Event(2, "Goblin Raid", 1, "1;2", "201", 1, 1, -3600),
            Event(3, "Trial of the Knight", 2, "2;4", "200", 2, 2, 7 * 24 * 3600),
            Event(4, "Trial of the Mage", 2, "4;6", "201", 25, 3, 7 * 24 * 3600),
        };

        static KeyValuePair<StageEventDto, long> Event(int id, string title, int category, string enemyTip, string image,
                                                        int mana, int level, long endsIn)
        {
            return new KeyValuePair<StageEventDto, long>(new StageEventDto
            {
                iStaticStageEventId = id, szTitle = title, iCategory = category, iEventType = 1, iEnemyTip = enemyTip, iWaveNum = 3,
                iDroplistID = "1", szStageImage = image, szBgImage = "bg_forest", iManaCost = mana, iStageLevel = level,
            }, endsIn);
        }

        partial void RegisterStory()
        {
            // ScenarioInfoPacket: scenario
            m_commands["scenario_info"] = (req, acc, r) => r["scenario"] = Node(acc.State.scenario);

            // EnterNodePacket (iErrorCode only): the account has entered its new node, whose story is told
            m_commands["enter_node"] = (req, acc, r) =>
            {
                if (Long(req.Data, "iNodeIdx") <= 0) r["iErrorCode"] = REQUIRED_PARAM_NOT_EXIST;
                else acc.State.scenario.bNewNode = false;
            };

            // StageEventPacket: stageEvent_list, the account's events (ended ones too, as they are)
            m_commands["stage_event_info"] = (req, acc, r) =>
            {
                if (acc.stageEvent_list == null)
                {
                    acc.stageEvent_list = new List<StageEventDto>();
                    foreach (KeyValuePair<StageEventDto, long> e in StageEvents)
                    {
                        StageEventDto dto = From<StageEventDto>(Node(e.Key));
                        dto.iEndTime = Now() + e.Value;
                        acc.stageEvent_list.Add(dto);
                    }
                }
                r["stageEvent_list"] = Node(acc.stageEvent_list);
            };

            // RewardStagePacket: reward, user, itemInventory, unitInventory; the stage's mission reward, once
            m_commands["take_reward_stage_mission"] = (req, acc, r) =>
            {
                RewardDto reward;
                int stage = (int)Long(req.Data, "iStaticStageId");
                if (!acc.stageMissionReward_list.TryGetValue(stage, out reward)) { r["iErrorCode"] = SCENARIO_STAGE_STATUS_IS_NOT_REWARD; return; }
                acc.stageMissionReward_list.Remove(stage);
                acc.State.user.iUserCoin += reward.iCoin;
                acc.State.user.iUserGem += reward.iGem;
                r["reward"] = Node(reward);
                r["user"] = Node(acc.State.user);
                r["itemInventory"] = Node(acc.State.itemInventory);
                r["unitInventory"] = Node(acc.State.unitInventory);
            };
        }
    }
}
