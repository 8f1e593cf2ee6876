// Stands in for the game server's quest commands and quest progress. A plain stand-in written for this project from
// the client's packet classes (each handler names the packet it answers), not from any real server. The account's
// quest_list holds its main (iQuestCategory 0), level (2) and up to three sub quests (1); iQuestStep 0 is offered,
// 1 started, 2 finished (its count reached). A started quest counts the town actions that meet its goal, as the game's
// quest tables name it (szType with its building, crop, unit or stage). The sub-quest board (questProduct_list) offers
// the sub quests not taken, a few at a time; a refresh, paid in gems, offers the next ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // SysComManager.SYSTEM_ERROR values these commands answer with (named as there)
        const int SERVER_NOT_EXIST_QUEST = 10107, SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT = 12502, SERVER_ERROR_UNCOMPLETE_QUEST = 12503,
            SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST = 12506;
        const int QUEST_MAIN = 0, QUEST_SUB = 1, QUEST_LEVEL = 2, STEP_START = 0, STEP_ING = 1, STEP_FINISH = 2;
        const int SubQuestMax = 3, QuestBoardSize = 3;
        const int SubQuestRefreshGem = 5;       // SettingManager.m_iSubQuestRefreshGem, what the client takes off for a refresh

        // The quest tables by category (tb_questmain, tb_questsub, tb_questlevel) and the columns read from each: the next
        // quest, the goal's name (szType), its count, building, crop, unit, stage, the reward, the level (sub) and price (sub)
        static readonly string[] QuestTables = { "tb_questmain_csv_ENG", "tb_questsub_csv", "tb_questlevel_csv_ENG" };
        static readonly int[][] QuestColumns = { new[] { 3, 5, 6, 7, 8, 9, 12, 13 }, new[] { 3, 6, 7, 8, 9, 10, -1, 13, 2, 4 }, new[] { 3, 5, 6, 7, 8, 9, 11, 12 } };
        const int QuestNext = 0, QuestGoal = 1, QuestCount = 2, QuestBuilding = 3, QuestGrain = 4, QuestUnit = 5, QuestStage = 6, QuestReward = 7,
            SubQuestLevel = 8, SubQuestPrice = 9;

        partial void RegisterQuests()
        {
            // StartQuest.SendPacket {iQuestCategory, iStaticQuestId} -> {quest_list}: the offered quest is started
            m_commands["start_quest"] = (req, acc, r) =>
            {
                QuestDto q = FindQuest(acc, IntOf(req.Data, "iQuestCategory"), IntOf(req.Data, "iStaticQuestId"));
                if (q == null) { r["iErrorCode"] = SERVER_NOT_EXIST_QUEST; return; }
                if (q.iQuestStep == STEP_START) q.iQuestStep = STEP_ING;
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // CompleteQuestPacket.SendPacket {iQuestCategory, iStaticQuestId} -> {quest_list, user, unitInventory, itemInventory}:
            // a finished quest's reward (coins, exp, gems, mana, an item or a unit) is the account's, and its next quest is
            // offered in its place (a sub quest, or a quest with none, leaves the list)
            m_commands["complete_quest"] = (req, acc, r) =>
            {
                QuestDto q = FindQuest(acc, IntOf(req.Data, "iQuestCategory"), IntOf(req.Data, "iStaticQuestId"));
                if (q == null) { r["iErrorCode"] = SERVER_NOT_EXIST_QUEST; return; }
                if (q.iQuestStep != STEP_FINISH) { r["iErrorCode"] = SERVER_ERROR_UNCOMPLETE_QUEST; return; }
                UserDto u = acc.State.user;
                foreach (string reward in QuestCell(q, QuestReward).Split(';').Where(s => s.Length > 1))
                {
                    if (reward[0] == 'e') u.iUserExp += int.Parse(reward.Substring(1));
                    else if (reward[0] == 'm') u.iUserEnergy += int.Parse(reward.Substring(1));
                    else Give(acc, reward);
                }
                int next = int.Parse(QuestCell(q, QuestNext));
                if (q.iQuestCategory == QUEST_SUB || next == 0) acc.State.quest_list.Remove(q);
                else
                {
                    q.iStaticQuestId = next;
                    q.iCount = 0;
                    q.iQuestStep = STEP_START;
                }
                r["quest_list"] = Node(acc.State.quest_list);
                r["user"] = Node(u);
                r["unitInventory"] = Node(acc.State.unitInventory);
                r["itemInventory"] = Node(acc.State.itemInventory);
            };

            // SearchQuestPacket.SendPacket {bRefresh} -> {questProduct_list}: the board; an empty one, or a refresh (for its
            // gems), is filled with the sub quests after the last one offered
            m_commands["search_sub_quest_product"] = (req, acc, r) =>
            {
                List<QuestProductDto> board = acc.State.questProduct_list;
                bool refresh = Bool(req.Data, "bRefresh");
                if (refresh && acc.State.user.iUserGem < SubQuestRefreshGem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                if (refresh) acc.State.user.iUserGem -= SubQuestRefreshGem;
                if (refresh || board.Count == 0) FillQuestBoard(acc, board.Count == 0 ? 0 : board[board.Count - 1].iStaticQuestId);
                r["questProduct_list"] = Node(acc.State.questProduct_list);
            };

            // BuySubQuestPacket.SendPacket {iStaticQuestId} -> {quest_list}: a sub quest of the board, for its price, is
            // offered to the account (at most three at once)
            m_commands["buy_sub_quest"] = (req, acc, r) =>
            {
                int id = IntOf(req.Data, "iStaticQuestId");
                QuestProductDto product = acc.State.questProduct_list.Find(p => p.iStaticQuestId == id);
                if (product == null) { r["iErrorCode"] = SERVER_ERROR_NOT_EXIST_IN_QUEST_PRODUCT_LIST; return; }
                if (acc.State.quest_list.Count(x => x.iQuestCategory == QUEST_SUB) >= SubQuestMax) { r["iErrorCode"] = SERVER_ERROR_LIMIT_OVER_SUBQUEST_MAX_COUNT; return; }
                int price = int.Parse(Rows(QuestTables[QUEST_SUB])[id][QuestColumns[QUEST_SUB][SubQuestPrice]]);
                if (acc.State.user.iUserCoin < price) { r["iErrorCode"] = SERVER_LACK_COIN; return; }
                acc.State.user.iUserCoin -= price;
                acc.State.questProduct_list.Remove(product);
                acc.State.quest_list.Add(new QuestDto { iQuestCategory = QUEST_SUB, iStaticQuestId = id, bSpecial = product.bSpecial,
                                                        iRewardCoin = product.iRewardCoin, iRewardStaticItemId = product.iRewardStaticItemId });
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // CancelQuestPacket.SendPacket {iStaticQuestId} -> {quest_list}: the sub quest leaves the account
            m_commands["cancel_sub_quest"] = (req, acc, r) =>
            {
                QuestDto q = FindQuest(acc, QUEST_SUB, IntOf(req.Data, "iStaticQuestId"));
                if (q == null) { r["iErrorCode"] = SERVER_NOT_EXIST_QUEST; return; }
                acc.State.quest_list.Remove(q);
                r["quest_list"] = Node(acc.State.quest_list);
            };
        }

        // One town action a request makes, as a quest goal names it: the goal (szType), what it was done on, how many times.
        class QuestAction
        {
            public string Goal;
            public int Building, Grain, Unit, Stage, Times = 1;
        }

        // Server.Answer's handler call: the handler answers the request, then each of its town actions that succeeded (a
        // pack command's own result, or the reply) counts for the account's started quests whose goal it meets; a quest
        // that reaches its count is finished. A reply that carries quest_list, or was asked for it (req_jsondata
        // {"bQuestList":true}), gets the list as it is now.
        void AnswerCountingQuests(Request req, Account acc, JsonObject reply, Handler handler)
        {
            List<QuestAction> actions = new List<QuestAction>();       // what the actions are on, read before they change it
            if (acc != null && req.Command == "pack")
                foreach (JsonNode entry in req.Data["command_list"] as JsonArray ?? new JsonArray())
                    actions.Add(PackAction(acc, Str(entry as JsonObject, "szCommandName"), entry["param_list"] as JsonObject ?? new JsonObject()));
            if (acc != null && req.Command == "battle_result" && acc.battle != null && acc.battle.iBattleType == BATTLE_STAGE && Bool(req.Data, "bWin"))
                actions.Add(new QuestAction { Goal = "Battle", Stage = acc.battle.iStaticId });
            handler(req, acc, reply);
            if (acc == null || (int)reply["iErrorCode"] != SUCCESS) return;
            JsonArray results = reply["result_list"] as JsonArray;
            for (int i = 0; i < actions.Count; i++)
                if (actions[i] != null && (results == null || (i < results.Count && (int)results[i]["iErrorCode"] == SUCCESS))) CountQuests(acc, actions[i]);
            if (reply["quest_list"] != null || Bool(req.ReqData as JsonObject, "bQuestList")) reply["quest_list"] = Node(acc.State.quest_list);
        }

        // A building built (placed, or its last build step), a harvest (a farm's crop), a shop's or crystal tower's takings
        // (Produce), a barracks' units (Unit).
        static QuestAction PackAction(Account acc, string command, JsonObject p)
        {
            int building = IntOf(p, "iStaticBuildingId");
            if (command == "build" && Cell(TableRow("tb_building_csv_ENG", building), BuildCompleteStep) == 0) return new QuestAction { Goal = "Build", Building = building };
            BuildingDto b = acc.State.building_list.Find(x => x.iClientBuildingId == Long(p, "iClientBuildingId"));
            if (b == null) return null;
            if (command == "next_build_step" && IntOf(p, "iBuildStep") >= 2) return new QuestAction { Goal = "Build", Building = b.iStaticBuildingId };
            if (command != "end_produce") return null;
            string[] row = TableRow("tb_building_csv_ENG", b.iStaticBuildingId);
            int type = Cell(row, BuildType);
            if (type == TYPE_FARM) return new QuestAction { Goal = "Harvest", Building = b.iStaticBuildingId, Grain = b.iBuildingProductId };
            if (type == TYPE_MILITARY) return new QuestAction { Goal = "Unit", Building = b.iStaticBuildingId, Unit = b.iBuildingProductId, Times = UnitBatch(row, b.iBuildingProductId) };
            return new QuestAction { Goal = "Produce", Building = b.iStaticBuildingId };
        }

        // The action counts for each started quest whose goal has its name and whose ids (0: any) are the action's.
        static void CountQuests(Account acc, QuestAction a)
        {
            foreach (QuestDto q in acc.State.quest_list.Where(x => x.iQuestStep == STEP_ING))
            {
                if (QuestCell(q, QuestGoal) != a.Goal || !QuestId(q, QuestBuilding, a.Building) || !QuestId(q, QuestGrain, a.Grain)
                    || !QuestId(q, QuestUnit, a.Unit) || !QuestId(q, QuestStage, a.Stage)) continue;
                q.iCount += a.Times;
                if (q.iCount >= int.Parse(QuestCell(q, QuestCount))) q.iQuestStep = STEP_FINISH;
            }
        }

        static bool QuestId(QuestDto q, int column, int id)
        {
            string cell = QuestCell(q, column);
            return cell == null || cell == "0" || cell == id.ToString();
        }

        // A cell of the quest's row (null: its table has no such column).
        static string QuestCell(QuestDto q, int column)
        {
            int c = QuestColumns[q.iQuestCategory][column];
            return c < 0 ? null : Rows(QuestTables[q.iQuestCategory])[q.iStaticQuestId][c];
        }

        static QuestDto FindQuest(Account acc, int category, int id)
        {
            return acc.State.quest_list.Find(q => q.iQuestCategory == category && q.iStaticQuestId == id);
        }

        // The board: the next sub quests after the given one (in the table's order, round again from the first) that the
        // account's level allows and it has not taken.
        static void FillQuestBoard(Account acc, int after)
        {
            int[] column = QuestColumns[QUEST_SUB];
            List<int> open = Rows(QuestTables[QUEST_SUB]).Values
                .Where(row => int.Parse(row[column[SubQuestLevel]]) <= acc.State.user.iUserLevel)
                .Select(row => int.Parse(row[0])).Where(id => FindQuest(acc, QUEST_SUB, id) == null).OrderBy(id => id).ToList();
            acc.State.questProduct_list = open.Where(id => id > after).Concat(open.Where(id => id <= after)).Take(QuestBoardSize)
                .Select(id => new QuestProductDto { iStaticQuestId = id }).ToList();
        }
    }
}
