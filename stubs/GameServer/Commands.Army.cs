// Stands in for the game server's army commands: the heroes and units of an account (inventory, team,
// dismiss, disassemble, unit slots, upgrade center). A plain stand-in written for this project from the
// client's packet classes (each handler names the ReceivePacket it answers), not from any real server: it
// answers from the request, the account and the game's own data tables (prices, exp and growth rows,
// copied beside the server from 002_Assets/.../AssetBundle/script), and keeps no other rule.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        const int NOT_ENOUGH_GEM = 10010, NOT_ENOUGH_COIN = 10011, NOT_EXIST_UNIT = 11000, NOT_ENOUGH_MATERIAL = 11001, AddSlotGem = 10;

        partial void RegisterArmy()
        {
            // ArmiesInfoPacket: unitInventory
            m_commands["units_info"] = (req, acc, r) => r["unitInventory"] = Node(acc.State.unitInventory);

            // UserInfoPacket: user
            // owned by issue 11
            m_commands["user_info"] = (req, acc, r) => r["user"] = Node(acc.State.user);

            // InfoPackPacket: what infoType_bitSet asks for (1 user, 2 items, 4 units), bCompleteCollection, bNewCollectionUnit
            // owned by issue 11
            m_commands["info_pack"] = (req, acc, r) =>
            {
                long bits = Long(req.Data, "infoType_bitSet");
                r["bCompleteCollection"] = acc.State.bCompleteCollection;
                r["bNewCollectionUnit"] = acc.State.bNewCollectionUnit;
                if ((bits & 1) != 0) r["user"] = Node(acc.State.user);
                if ((bits & 2) != 0) r["itemInventory"] = Node(acc.State.itemInventory);
                if ((bits & 4) != 0) r["unitInventory"] = Node(acc.State.unitInventory);
            };

            // EquipUnitPacket: the team becomes equipUnitSlot_list; quest_list
            m_commands["equip_unit"] = (req, acc, r) =>
            {
                acc.State.unitInventory.equipUnitSlot_list = From<List<EquipUnitSlotDto>>(req.Data["equipUnitSlot_list"]);
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // SellUnitPacket: user, unit; the unit (a hero, or a whole stack) goes for its table's iSellCoin each
            m_commands["sell_unit"] = (req, acc, r) =>
            {
                UnitDto unit = FindUnit(acc, Long(req.Data, "iUnitId"));
                if (unit == null) { r["iErrorCode"] = NOT_EXIST_UNIT; return; }
                acc.State.user.iUserCoin += UnitInt(unit.iStaticUnitId, UnitSellCoin) * unit.iUnitNumber;
                RemoveUnit(acc, unit);
                unit.iUnitNumber = 0;
                r["user"] = Node(acc.State.user);
                r["unit"] = Node(unit);
            };

            // RemoveArmyPacket: unit (iUnitNumber 0: gone), quest_list; the unit is let go for nothing
            m_commands["remove_unit"] = (req, acc, r) =>
            {
                UnitDto unit = FindUnit(acc, Long(req.Data, "iUnitId"));
                if (unit == null) { r["iErrorCode"] = NOT_EXIST_UNIT; return; }
                RemoveUnit(acc, unit);
                unit.iUnitNumber = 0;
                r["unit"] = Node(unit);
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // HeroDisassemblePacket: unit, reward; the hero is gone and its growth row's first material comes out of it
            m_commands["analyze_unit"] = (req, acc, r) =>
            {
                UnitDto unit = FindUnit(acc, Long(req.Data, "iUnitId"));
                if (unit == null) { r["iErrorCode"] = NOT_EXIST_UNIT; return; }
                RemoveUnit(acc, unit);
                RewardDto reward = new RewardDto();
                string[] growth;
                if (Rows("tb_herogrowth_csv").TryGetValue(unit.iStaticUnitId, out growth))
                {
                    reward.iRewardType = 20;    // PRESONE_VALUE_TYPE_ITEM
                    reward.item = AddItem(acc, int.Parse(growth[2].Split(';')[0].Substring(1)), int.Parse(growth[3].Split(';')[0]));
                }
                else
                {
                    reward.iRewardType = 1;     // PRESONE_VALUE_TYPE_COIN
                    reward.iCoin = UnitInt(unit.iStaticUnitId, UnitSellCoin);
                    acc.State.user.iUserCoin += reward.iCoin;
                }
                r["unit"] = Node(unit);
                r["reward"] = Node(reward);
            };

            // UnitExpansionSlotPacket (reply: iErrorCode only): iNextUnitSlotNumber slots, for the client's cost
            // (SettingManager.m_iAddSlotGem); any error shows the gem shortage
            m_commands["expansion_unit_slot"] = (req, acc, r) =>
            {
                if (acc.State.user.iUserGem < AddSlotGem) { r["iErrorCode"] = NOT_ENOUGH_GEM; return; }
                acc.State.user.iUserGem -= AddSlotGem;
                acc.State.unitInventory.iUnitSlotNumber = (int)Long(req.Data, "iNextUnitSlotNumber");
            };
        }

        static UnitDto FindUnit(Account acc, long unitId) { return acc.State.unitInventory.unit_list.Find(u => u.iUnitId == unitId); }

        // The unit leaves the account, and the team.
        static void RemoveUnit(Account acc, UnitDto unit)
        {
            acc.State.unitInventory.unit_list.Remove(unit);
            acc.State.unitInventory.equipUnitSlot_list.RemoveAll(s => s.iUnitId == unit.iUnitId);
        }

        // number more of that item: on its stack, or a new one
        static ItemDto AddItem(Account acc, int staticItemId, int number)
        {
            List<ItemDto> items = acc.State.itemInventory.item_list;
            ItemDto item = items.Find(i => i.iStaticItemId == staticItemId);
            if (item == null)
            {
                int id = 0;
                foreach (ItemDto i in items) id = Math.Max(id, i.iItemId);
                items.Add(item = new ItemDto { iItemId = id + 1, iStaticItemId = staticItemId });
            }
            item.iItemNumber += number;
            return new ItemDto { iItemId = item.iItemId, iStaticItemId = staticItemId, iItemNumber = number, iItemMastery = item.iItemMastery };
        }

        // The game's data tables the replies need (its CSV rules: no header, quoted fields may hold commas), by first column.
        const int UnitMaxLv = 4, UnitHeroExpType = 8, UnitSellCoin = 28, UnitExp = 29;
        static readonly Dictionary<string, Dictionary<int, string[]>> s_tables = new Dictionary<string, Dictionary<int, string[]>>();

        static Dictionary<int, string[]> Rows(string table, int keyColumn = 0)
        {
            string key = table + "#" + keyColumn;
            Dictionary<int, string[]> rows;
            if (s_tables.TryGetValue(key, out rows)) return rows;
            rows = new Dictionary<int, string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tables", table + ".txt")))
            {
                if (line.Trim().Length == 0) continue;
                List<string> cells = new List<string>();
                string cell = "";
                bool quoted = false;
                foreach (char c in line)
                {
                    if (c == '"') quoted = !quoted;
                    else if (c == ',' && !quoted) { cells.Add(cell); cell = ""; }
                    else cell += c;
                }
                cells.Add(cell);
                rows[int.Parse(cells[keyColumn])] = cells.ToArray();
            }
            return s_tables[key] = rows;
        }

        static int UnitInt(int staticUnitId, int column) { return int.Parse(Rows("tb_unit_csv_ENG")[staticUnitId][column]); }
    }
}
