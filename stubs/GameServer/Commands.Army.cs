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
        // SysComManager.SYSTEM_ERROR values of this part (the lacks are Building's)
        const int NOT_EXIST_UNIT = 10104, ILLEGAL_MATERIAL_TYPE = 13011, AddSlotGem = 10;

        partial void RegisterArmy()
        {
            // ArmiesInfoPacket: unitInventory
            m_commands["units_info"] = (req, acc, r) => r["unitInventory"] = Node(acc.State.unitInventory);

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
                if (acc.State.user.iUserGem < AddSlotGem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                acc.State.user.iUserGem -= AddSlotGem;
                acc.State.unitInventory.iUnitSlotNumber = (int)Long(req.Data, "iNextUnitSlotNumber");
            };

            RegisterUpgradeCenter();
        }

        void RegisterUpgradeCenter()
        {
            // ComeInStrengthPacket: user, itemInventory, unitInventory
            m_commands["come_in_strengthen_unit"] = (req, acc, r) =>
            {
                r["user"] = Node(acc.State.user);
                r["itemInventory"] = Node(acc.State.itemInventory);
                r["unitInventory"] = Node(acc.State.unitInventory);
            };

            // StrengthUnitPacket: iStrengthenResultType, iAddExp, user, unitInventory, itemInventory, quest_list; the
            // materials' exp (unit and item tables) goes to the hero, who levels up by its hero exp table, each level-up
            // adding its row's gains (iAddATT, iAddSpell, iAddHP, iAddSPD); iCoinCost is paid
            m_commands["strengthen_unit"] = (req, acc, r) =>
            {
                UnitDto hero = FindUnit(acc, Long(req.Data, "iTargetUnitId"));
                int cost = (int)Long(req.Data, "iCoinCost"), addExp = 0;
                if (hero == null) { r["iErrorCode"] = NOT_EXIST_UNIT; return; }
                if (acc.State.user.iUserCoin < cost) { r["iErrorCode"] = SERVER_LACK_COIN; return; }
                List<MaterialDto> materials = From<List<MaterialDto>>(req.Data["material_list"]);
                if (!TakeMaterials(acc, materials, true)) { r["iErrorCode"] = ILLEGAL_MATERIAL_TYPE; return; }
                foreach (MaterialDto m in materials)
                {
                    if (m.iMaterialType == 2) addExp += UnitInt(FindUnit(acc, m.iMaterialObjId).iStaticUnitId, UnitExp) * Math.Max(1, m.iMaterialObjNumber);
                    else addExp += int.Parse(Rows("tb_item_csv_ENG_1")[FindItem(acc, m.iMaterialObjId).iStaticItemId][4]) * Math.Max(1, m.iMaterialObjNumber);
                }
                TakeMaterials(acc, materials, false);
                Dictionary<int, string[]> exp = Rows("tb_heroexp_csv_" + UnitInt(hero.iStaticUnitId, UnitHeroExpType), 1);
                Func<int, int> sum = level => level < 1 ? 0 : int.Parse(exp[level][3]);   // exp from level 1 to level + 1
                int total = sum(hero.iUnitMastery - 1) + hero.iUnitExp + addExp, max = UnitInt(hero.iStaticUnitId, UnitMaxLv);
                for (string[] row; hero.iUnitMastery < max && sum(hero.iUnitMastery) <= total; hero.iUnitMastery++)
                {
                    row = exp[hero.iUnitMastery];       // the row of the level left: the exp, cost and gains of its level-up
                    hero.iUnitAddAtt += int.Parse(row[5]);
                    hero.iUnitAddSpell += int.Parse(row[6]);
                    hero.iUnitAddHp += int.Parse(row[7]);
                    hero.iUnitAddSpd += int.Parse(row[8]);
                }
                hero.iUnitExp = total - sum(hero.iUnitMastery - 1);
                acc.State.user.iUserCoin -= cost;
                r["iStrengthenResultType"] = 0;     // SUCCESS
                r["iAddExp"] = addExp;
                r["user"] = Node(acc.State.user);
                r["unitInventory"] = Node(acc.State.unitInventory);
                r["itemInventory"] = Node(acc.State.itemInventory);
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // ExpMaterialSlotPacket: user; the material slots up to iOpenSlotIdx are open, for iGemCost
            m_commands["expansion_material_slot"] = (req, acc, r) =>
            {
                int gem = (int)Long(req.Data, "iGemCost");
                if (acc.State.user.iUserGem < gem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                acc.State.user.iUserGem -= gem;
                acc.State.user.iMaterialSlotNumber = Math.Max(acc.State.user.iMaterialSlotNumber, (int)Long(req.Data, "iOpenSlotIdx") + 1);
                r["user"] = Node(acc.State.user);
            };

            // EvolveUnitPacket: user, unitInventory, itemInventory, quest_list; the hero becomes its growth row's
            // iGrowthUnitID for the row's coins and the materials sent
            m_commands["evolve_unit"] = (req, acc, r) =>
            {
                UnitDto hero = FindUnit(acc, Long(req.Data, "iTargetUnitId"));
                string[] growth;
                if (hero == null || !Rows("tb_herogrowth_csv").TryGetValue(hero.iStaticUnitId, out growth)) { r["iErrorCode"] = NOT_EXIST_UNIT; return; }
                int cost = int.Parse(growth[5]);
                if (acc.State.user.iUserCoin < cost) { r["iErrorCode"] = SERVER_LACK_COIN; return; }
                List<MaterialDto> materials = From<List<MaterialDto>>(req.Data["material_list"]);
                if (!TakeMaterials(acc, materials, true)) { r["iErrorCode"] = ILLEGAL_MATERIAL_TYPE; return; }
                TakeMaterials(acc, materials, false);
                acc.State.user.iUserCoin -= cost;
                hero.iStaticUnitId = int.Parse(growth[4]);
                foreach (EquipUnitSlotDto slot in acc.State.unitInventory.equipUnitSlot_list)
                    if (slot.iUnitId == hero.iUnitId) slot.iStaticUnitId = hero.iStaticUnitId;
                r["user"] = Node(acc.State.user);
                r["unitInventory"] = Node(acc.State.unitInventory);
                r["itemInventory"] = Node(acc.State.itemInventory);
                r["quest_list"] = Node(acc.State.quest_list);
            };
        }

        static ItemDto FindItem(Account acc, long itemId) { return acc.State.itemInventory.item_list.Find(i => i.iItemId == itemId); }

        // check: whether the account holds every material (a unit, or iMaterialObjNumber of a unit stack or an item);
        // else they are taken: a hero or an emptied stack leaves the account
        static bool TakeMaterials(Account acc, List<MaterialDto> materials, bool check)
        {
            foreach (MaterialDto m in materials)
            {
                int number = Math.Max(1, m.iMaterialObjNumber);
                if (m.iMaterialType == 2)
                {
                    UnitDto unit = FindUnit(acc, m.iMaterialObjId);
                    if (check) { if (unit == null || unit.iUnitNumber < number) return false; continue; }
                    if ((unit.iUnitNumber -= number) <= 0 || UnitInt(unit.iStaticUnitId, UnitHeroFlag) == 1) RemoveUnit(acc, unit);
                }
                else
                {
                    ItemDto item = FindItem(acc, m.iMaterialObjId);
                    if (check) { if (item == null || item.iItemNumber < number) return false; continue; }
                    if ((item.iItemNumber -= number) <= 0) acc.State.itemInventory.item_list.Remove(item);
                }
            }
            return true;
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
        const int UnitMaxLv = 4, UnitHeroExpType = 8, UnitSellCoin = 28, UnitExp = 29, UnitHeroFlag = 30;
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
