// Stands in for the game server's battle commands (battle_start, battle_result, scenario_battle_continue).
// A plain stand-in written for this project from the client's packet classes (each handler names the
// ReceivePacket it answers), not from any real server. The client computes the battle itself; the server
// hands it the enemy army (a stage's or event's waves below, or the opponent account's team) and what the
// waves hold, and on the result adds to the account what was won: the drop list's rewards, the stage's exp
// (the game's tables beside the server) and the next stage. What a battle brings other accounts waits in their
// battleSocialPoint for take_battle_social_point: an ally's account counts the use of its hero, a friend
// battle's opponent the battle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        public const int FAIL_SEARCH_ENEMY = 16000, NOT_RELEASED_SCENARIO_STAGE_ID = 16010, TIMEOUT_STAGE_EVENT_ID = 16013,
            NOT_EXIST_BATTLE_STEP = 10106;
        const int BATTLE_GROUND = 0, BATTLE_ARENA = 1, BATTLE_STAGE = 2, BATTLE_FRIEND = 3, BATTLE_STAGE_EVENT = 4;
        const int ReviveGem = 5;                // the client's continue cost (SettingManager.m_iReviveGem)
        const int WaveCoin = 10, FriendBattlePoint = 5;
        // what an ally's account gets for its hero's use (tb_manage_csv FriendHirePt, RandomHirePt, iGiveHonorPointAlliance)
        const int FriendHirePoint = 10, AdventurerHirePoint = 5, AllianceHonorPoint = 5;

        // The enemy army of each stage and stage event: one string a wave, "<static unit id>x<number>@<level>" a slot.
        static readonly Dictionary<int, string[]> StageWaves = new Dictionary<int, string[]>
        {
            { 1, new[] { "100x1@1" } },
            { 101, new[] { "100x1@1", "100x2@1" } },
            { 102, new[] { "100x2@1", "103x1@1;100x1@1" } },
            { 103, new[] { "103x2@1", "100x2@1;103x1@1", "200x1@1;103x2@1" } },
            { 201, new[] { "103x2@1;100x1@1", "101x2@1;103x2@1", "201x1@1;103x2@1;100x2@1" } },
            { 202, new[] { "103x3@1;101x2@1", "104x3@1;103x2@1", "202x1@2;103x3@1;101x3@1" } },
        };
        static readonly Dictionary<int, string[]> EventWaves = new Dictionary<int, string[]>
        {
            { 1, new[] { "100x2@1", "103x2@1", "200x1@1;103x2@1" } },
            { 2, new[] { "103x3@1" } },
            { 3, new[] { "100x2@1", "200x1@2;100x2@1" } },
            { 4, new[] { "101x2@1", "103x3@1", "201x1@2;101x2@1" } },
        };

        partial void RegisterBattle()
        {
            // BattleStartPacket: enemy, wave_list, resBattleScenario / resBattleStageEvent (what each wave's enemies
            // drop), resBattleGround; the battle's energy is paid, and the team sent (equipUnitSlot_list) is kept as
            // equip_unit keeps it
            m_commands["battle_start"] = (req, acc, r) =>
            {
                BattleState b = new BattleState { iBattleType = (int)Long(req.Data, "iBattleType") };
                EnemyDto enemy = new EnemyDto { szNickname = "", szCountry = "" };
                List<WaveDto> waves = new List<WaveDto>();
                int energy = 0;
                if (b.iBattleType == BATTLE_STAGE || b.iBattleType == BATTLE_STAGE_EVENT)
                {
                    string[] army;
                    if (b.iBattleType == BATTLE_STAGE)
                    {
                        b.iStaticId = (int)Long(req.Data["battleScenario"] as JsonObject, "iStaticStageId");
                        if (!StageOpen(acc, b.iStaticId) || !StageWaves.TryGetValue(b.iStaticId, out army)) { r["iErrorCode"] = NOT_RELEASED_SCENARIO_STAGE_ID; return; }
                        string[] stage = Rows("tb_stage_csv_ENG")[b.iStaticId];
                        enemy.szNickname = stage[StageVsName];
                        energy = int.Parse(stage[StageManaCost]);
                    }
                    else
                    {
                        b.iStaticId = (int)Long(req.Data["battleStageEvent"] as JsonObject, "iStaticStageEventId");
                        StageEventDto e = acc.stageEvent_list == null ? null : acc.stageEvent_list.Find(x => x.iStaticStageEventId == b.iStaticId);
                        if (e == null || e.iEndTime <= Now() || !EventWaves.TryGetValue(b.iStaticId, out army)) { r["iErrorCode"] = TIMEOUT_STAGE_EVENT_ID; return; }
                        enemy.szNickname = e.szTitle;
                        energy = e.iManaCost;
                    }
                    foreach (string wave in army) waves.Add(Wave(wave));
                    for (int i = 0; i < waves.Count; i++)
                        b.rewardListForEachWave.Add(new List<RewardDto> { new RewardDto { iRewardType = 1, iCoin = WaveCoin * (i + 1) } });
                }
                else
                {
                    JsonObject sub = req.Data[b.iBattleType == BATTLE_GROUND ? "battleGround" : b.iBattleType == BATTLE_ARENA ? "battleArena" : "battleFriend"] as JsonObject;
                    b.iEnemyUserId = Long(sub, b.iBattleType == BATTLE_FRIEND ? "iFriendUserId" : "iEnemyUserId");
                    Account other = FindUser(b.iEnemyUserId);
                    if (other == null || other == acc) { r["iErrorCode"] = FAIL_SEARCH_ENEMY; return; }
                    enemy = new EnemyDto { iEnemyUserId = other.iUserId, szNickname = other.State.user.szNickname, szCountry = other.szCountry,
                                           iUserLevel = other.State.user.iUserLevel, hub_uid = other.lHubUid };
                    waves.Add(Team(other));
                    if (b.iBattleType == BATTLE_ARENA) energy = int.Parse(Rows("tb_arena_csv_ENG")[b.iStaticId = (int)Long(sub, "iArenaId")][ArenaManaCost]);
                    if (b.iBattleType == BATTLE_GROUND) b.iBirthstoneType = (int)(Now() / (30 * 24 * 3600) % 12) + 1;
                }
                acc.State.user.iUserEnergy = Math.Max(0, acc.State.user.iUserEnergy - energy);
                if (req.Data["equipUnitSlot_list"] != null) acc.State.unitInventory.equipUnitSlot_list = From<List<EquipUnitSlotDto>>(req.Data["equipUnitSlot_list"]);
                acc.battle = b;
                foreach (string part in new[] { "battleGround", "battleArena", "battleScenario", "battleFriend", "battleStageEvent" })
                    CountAllies(acc, req.Data[part] as JsonObject);
                r["enemy"] = Node(enemy);
                r["wave_list"] = Node(waves);
                RewardListForEachWaveDto drops = new RewardListForEachWaveDto { rewardListForEachWave = b.rewardListForEachWave };
                r["resBattleScenario"] = Node(b.iBattleType == BATTLE_STAGE ? drops : new RewardListForEachWaveDto());
                r["resBattleGround"] = Node(new ResBattleGroundDto { iBirthstoneType = b.iBirthstoneType });
                r["resBattleStageEvent"] = Node(b.iBattleType == BATTLE_STAGE_EVENT ? drops : new RewardListForEachWaveDto());
            };

            // BattleResultPacket: iRewardRankPoint, iStraightVictoriesInArena (the account's arena wins in a row),
            // iCntOfAddBonusStraightVictories, battleReward_list (the boxes), resultReward_list (coins, exp, points),
            // adventurerUserId_list; what was won is the account's, and an arena battle won or lost is in its arena record
            m_commands["battle_result"] = (req, acc, r) =>
            {
                BattleState b = acc.battle;
                if (b == null) { r["iErrorCode"] = NOT_EXIST_BATTLE_STEP; return; }
                List<RewardDto> boxes = new List<RewardDto>(), result = new List<RewardDto>();
                if (Bool(req.Data, "bWin"))
                {
                    acc.battle = null;      // a lost battle may still be continued
                    if (b.iBattleType == BATTLE_STAGE || b.iBattleType == BATTLE_STAGE_EVENT)
                    {
                        string[] stage = b.iBattleType == BATTLE_STAGE ? Rows("tb_stage_csv_ENG")[b.iStaticId] : null;
                        string dropList = stage != null ? stage[StageDropList] : acc.stageEvent_list.Find(x => x.iStaticStageEventId == b.iStaticId).iDroplistID;
                        string[] row;
                        if (Rows(stage != null ? "tb_droplist_csv" : "tb_droplist_event_csv").TryGetValue(int.Parse(dropList.Split(';')[0]), out row))
                            foreach (string drop in row[2].Split(';')) boxes.Add(Drop(acc, drop));
                        int coin = b.rewardListForEachWave.Sum(wave => wave.Sum(d => d.iCoin)), exp = stage != null ? int.Parse(stage[StageRewardExp]) : 0;
                        result.Add(new RewardDto { iRewardType = 1, iCoin = coin });
                        if (exp > 0) result.Add(new RewardDto { iRewardType = 4, iExp = exp });
                        acc.State.user.iUserCoin += coin;
                        acc.State.user.iUserExp += exp;
                        if (stage != null && acc.State.scenario.iStaticStageId == b.iStaticId) NextStage(acc, stage);
                    }
                    else if (b.iBattleType == BATTLE_FRIEND)
                    {
                        result.Add(new RewardDto { iRewardType = 11, iFriendshipPoint = FriendBattlePoint });
                        acc.State.user.iFriendshipPoint += FriendBattlePoint;
                    }
                    else if (b.iBattleType == BATTLE_ARENA)
                    {
                        int trophy = int.Parse(Rows("tb_arena_csv_ENG")[b.iStaticId][ArenaTrophyWin]);
                        result.Add(new RewardDto { iRewardType = 12, iTrophy = trophy });
                        acc.State.user.iTrophy += trophy;
                    }
                    else result.Add(new RewardDto { iRewardType = 30, iBirthstoneMonth = b.iBirthstoneType, iBirthstoneNumber = 1 });
                }
                if (b.iBattleType == BATTLE_ARENA) ArenaRecord(acc, b.iStaticId, Bool(req.Data, "bWin"));
                if (b.iBattleType == BATTLE_FRIEND)
                {
                    BattleSocialPointDto told = FindUser(b.iEnemyUserId).battleSocialPoint;    // the opponent's side of it
                    told.iFriendBattleCount++;
                    if (Bool(req.Data, "bWin")) told.iFriendBattleLoseCount++;
                    else told.iFriendBattleWinCount++;
                }
                r["iRewardRankPoint"] = 0;
                r["iStraightVictoriesInArena"] = acc.iStraightVictoriesInArena;
                r["iCntOfAddBonusStraightVictories"] = 0;
                r["battleReward_list"] = Node(boxes);
                r["resultReward_list"] = Node(result);
                r["adventurerUserId_list"] = new JsonArray();
            };

            // BattleContinuePacket (iErrorCode only): the lost battle goes on from its last wave, for the revive gems
            m_commands["scenario_battle_continue"] = (req, acc, r) =>
            {
                if (acc.battle == null) { r["iErrorCode"] = NOT_EXIST_BATTLE_STEP; return; }
                if (acc.State.user.iUserGem < ReviveGem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                acc.State.user.iUserGem -= ReviveGem;
            };
        }

        // The heroes of other accounts in the battle's team (the team setting's friend or adventurer slot): each
        // account counts one more use and gets the hire and honor points.
        void CountAllies(Account acc, JsonObject part)
        {
            foreach (KeyValuePair<string, JsonNode> slot in part == null ? new JsonObject() : part["alliesUnit_map"] as JsonObject ?? new JsonObject())
            {
                long friendId = Long(slot.Value as JsonObject, "iFriendUserId");
                Account ally = FindUser(friendId != 0 ? friendId : Long(slot.Value as JsonObject, "iAdventurerUserId"));
                if (ally == null || ally == acc) continue;
                ally.battleSocialPoint.iUsedCount++;
                ally.battleSocialPoint.iFriendshipPoint += friendId != 0 ? FriendHirePoint : AdventurerHirePoint;
                ally.battleSocialPoint.iTrophy += AllianceHonorPoint;
            }
        }

        // Columns of the game's tables the battle reads (tb_stage_csv, tb_arena_csv).
        const int StageNode = 4, StageVsName = 9, StageDropList = 11, StageRewardExp = 15, StageManaCost = 16, StageNextId = 1;
        const int ArenaManaCost = 5, ArenaTrophyWin = 9;

        // A stage is open when the account's stage is reached from it along the stages' next ids.
        static bool StageOpen(Account acc, int stageId)
        {
            Dictionary<int, string[]> stages = Rows("tb_stage_csv_ENG");
            for (int id = stageId, n = 0; id != 0 && n <= stages.Count && stages.ContainsKey(id); id = int.Parse(stages[id][StageNextId]), n++)
                if (id == acc.State.scenario.iStaticStageId) return true;
            return false;
        }

        // The account's stage is cleared: the next one begins (a new node's story is told first).
        static void NextStage(Account acc, string[] stage)
        {
            int next = int.Parse(stage[StageNextId]);
            if (next == 0) { acc.State.scenario.iStageStatus = 3; return; }     // STAGE_STATE.END
            acc.State.scenario.bNewNode = Rows("tb_stage_csv_ENG")[next][StageNode] != stage[StageNode];
            acc.State.scenario.iStaticStageId = next;
            acc.State.scenario.iStageStatus = 1;                                    // STAGE_STATE.BEGIN
        }

        // One wave of a stage's army: its slots in order.
        static WaveDto Wave(string army)
        {
            WaveDto wave = new WaveDto();
            foreach (string slot in army.Split(';'))
            {
                string[] p = slot.Split('x', '@');
                wave.enemyUnit_list.Add(new EnemyUnitDto { iUnitEquipSlotIdx = wave.enemyUnit_list.Count,
                    unit = new UnitDto { iStaticUnitId = int.Parse(p[0]), iUnitNumber = int.Parse(p[1]), iUnitMastery = int.Parse(p[2]) } });
            }
            return wave;
        }

        // An account's team as one wave: its units in their slots, its skills and its equipped items.
        static WaveDto Team(Account a)
        {
            WaveDto wave = new WaveDto { enemySkillInventory = a.State.skillInventory };
            foreach (EquipUnitSlotDto slot in a.State.unitInventory.equipUnitSlot_list.OrderBy(s => s.iUnitEquipSlotIdx))
            {
                UnitDto unit = FindUnit(a, slot.iUnitId);
                if (unit != null) wave.enemyUnit_list.Add(new EnemyUnitDto { iUnitEquipSlotIdx = wave.enemyUnit_list.Count, unit = unit });
            }
            foreach (ItemDto item in a.State.itemInventory.item_list.Where(i => i.bItemEquip))
                wave.enemyItem_list.Add(new EnemyItemDto { iStaticItemId = item.iStaticItemId, iItemMastery = item.iItemMastery });
            return wave;
        }

        // A drop list entry ("i<static item id>" or "u<static unit id>") given to the account, as its reward.
        static RewardDto Drop(Account acc, string drop)
        {
            int id = int.Parse(drop.Substring(1));
            if (drop[0] == 'i') return new RewardDto { iRewardType = 20, item = AddItem(acc, id, 1) };
            bool hero = UnitInt(id, UnitHeroFlag) == 1;    // a hero is a unit of its own (level 1), a unit joins its stack
            UnitDto unit = hero ? null : acc.State.unitInventory.unit_list.Find(u => u.iStaticUnitId == id);
            if (unit == null)
            {
                long unitId = acc.State.unitInventory.unit_list.Select(u => u.iUnitId).DefaultIfEmpty(0).Max() + 1;
                acc.State.unitInventory.unit_list.Add(unit = new UnitDto { iUnitId = unitId, iStaticUnitId = id, iUnitMastery = hero ? 1 : 0 });
            }
            unit.iUnitNumber++;
            acc.State.user.iTotalUnitsNumber++;
            return new RewardDto { iRewardType = 21, unit = new UnitDto { iUnitId = unit.iUnitId, iStaticUnitId = id, iUnitMastery = unit.iUnitMastery, iUnitNumber = 1 } };
        }
    }
}
