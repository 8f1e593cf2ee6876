// Stands in for the game server's item and skill commands: the item inventory (equip, unequip, sell, slots)
// and the skill tree (invest and equip, bonus effects, reset). A plain stand-in written for this project
// from the client's packet classes (each handler names the ReceivePacket it answers), not from any real
// server: it answers from the request, the account and the game's own data tables (item kinds and prices,
// skill costs and bonus rolls, copied beside the server from 002_Assets/.../AssetBundle/script), and keeps
// no other rule.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // what the client shows as the price (SettingManager.m_iAddSlotGem, m_iSkillPointResetCost)
        public const int ItemSlotGem = 10, SkillResetGem = 30;
        // the skill bonus rolls, the same from one run to the next (as the engine stand-in's Random)
        readonly Random m_bonusRolls = new Random(1);

        partial void RegisterItems()
        {
            // SysComManager.SYSTEM_ERROR values these replies use
            const int NOT_EXIST_ITEM = 10103, NOT_EXIST_STATIC_SKILL = 10231,
                RESET_SKILL_EMPTY_SKILL_INVENTORY = 18000, ALREADY_MAX_ADD_SKILL_EFFECT = 18005;

            // ItemsInfoPacket: itemInventory
            m_commands["items_info"] = (req, acc, r) => r["itemInventory"] = Node(acc.State.itemInventory);

            // ItemInvenFuncPacket: item, quest_list. iItemInventoryFunction 0 equips the item (the one of its
            // kind worn before comes off), 1 takes it off, 2 sells it for its table's iSellCoin (a use item: each)
            m_commands["item_inventory_function"] = (req, acc, r) =>
            {
                List<ItemDto> items = acc.State.itemInventory.item_list;
                ItemDto item = items.Find(x => x.iItemId == Long(req.Data, "iItemId"));
                long function = Long(req.Data, "iItemInventoryFunction");
                if (item == null || (function != 2 && item.iStaticItemId < FirstDropItem)) { r["iErrorCode"] = NOT_EXIST_ITEM; return; }
                switch (function)
                {
                    case 0:
                        string kind = ItemRow(item.iStaticItemId)[ItemCategory];
                        foreach (ItemDto other in items)
                            if (other.iStaticItemId >= FirstDropItem && ItemRow(other.iStaticItemId)[ItemCategory] == kind) other.bItemEquip = false;
                        item.bItemEquip = true;
                        break;
                    case 1:
                        item.bItemEquip = false;
                        break;
                    default:
                        acc.State.user.iUserCoin += item.iStaticItemId >= FirstDropItem
                            ? int.Parse(ItemRow(item.iStaticItemId)[ItemSellCoin])
                            : int.Parse(ItemsTableRow("tb_useitem_csv_ENG", item.iStaticItemId)[UseItemSellCoin]) * item.iItemNumber;
                        items.Remove(item);
                        break;
                }
                r["item"] = Node(item);
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // ItemExpansionSlotPacket (reply: iErrorCode only): the inventory grows to iNextItemSlotNumber for ItemSlotGem gems
            m_commands["expansion_item_slot"] = (req, acc, r) =>
            {
                if (acc.State.user.iUserGem < ItemSlotGem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                acc.State.user.iUserGem -= ItemSlotGem;
                acc.State.itemInventory.iItemSlotNumber = (int)Long(req.Data, "iNextItemSlotNumber");
            };

            // SetSkillPacket: skillInventory, quest_list. Each id of investStaticSkillId_list gets one more skill
            // point (a new skill is learnt); the equipped skills become equipSkillSlot_list (-1: an empty slot)
            m_commands["set_skill"] = (req, acc, r) =>
            {
                SkillInventoryDto skills = acc.State.skillInventory;
                foreach (int id in From<List<int>>(req.Data["investStaticSkillId_list"]))
                {
                    SkillDto skill = skills.skill_list.Find(x => x.iStaticSkillId == id);
                    if (skill == null) skills.skill_list.Add(skill = new SkillDto { iStaticSkillId = id });
                    skill.iSkillPoint++;
                }
                skills.equipSkillSlot_list = From<List<EquipSkillSlotDto>>(req.Data["equipSkillSlot_list"]);
                r["skillInventory"] = Node(skills);
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // InvestSkillPacket: iAddSkillEffect, user. The skill's bonus is rolled on its tb_userskilladd rows
            // (iAddType) for its iCostFP friend points (iPayType 0) or iCostGem gems (1); the skill keeps the
            // better of its bonus and the roll, and the reply carries the roll
            m_commands["invest_add_skill_effect"] = (req, acc, r) =>
            {
                int id = (int)Long(req.Data, "iStaticSkillId");
                SkillDto skill = acc.State.skillInventory.skill_list.Find(x => x.iStaticSkillId == id);
                string[] row = ItemsTableRow("tb_userskill_csv_ENG", id);
                if (skill == null || row == null) { r["iErrorCode"] = NOT_EXIST_STATIC_SKILL; return; }
                if (skill.iAddSkillEffect >= int.Parse(row[SkillAddMax])) { r["iErrorCode"] = ALREADY_MAX_ADD_SKILL_EFFECT; return; }
                UserDto u = acc.State.user;
                bool gem = Long(req.Data, "iPayType") == 1;
                int cost = int.Parse(row[gem ? SkillCostGem : SkillCostFP]);
                if ((gem ? u.iUserGem : u.iFriendshipPoint) < cost) { r["iErrorCode"] = gem ? SERVER_LACK_GEM : LACK_FP; return; }
                if (gem) u.iUserGem -= cost; else u.iFriendshipPoint -= cost;
                int roll = m_bonusRolls.Next(100), result = 0;
                foreach (string[] add in ItemsTable("tb_userskilladd_csv"))
                    if (add[0] == row[SkillAddType] && int.Parse(add[1]) <= roll && roll < int.Parse(add[2])) result = int.Parse(add[3]);
                skill.iAddSkillEffect = Math.Max(skill.iAddSkillEffect, result);
                r["iAddSkillEffect"] = result;
                r["user"] = Node(u);
            };

            // ResetSkillPacket: skillInventory, user. Every skill point comes back (the skills and their slots
            // are emptied) for SkillResetGem gems
            m_commands["reset_skill_point"] = (req, acc, r) =>
            {
                SkillInventoryDto skills = acc.State.skillInventory;
                if (skills.skill_list.Count == 0) { r["iErrorCode"] = RESET_SKILL_EMPTY_SKILL_INVENTORY; return; }
                if (acc.State.user.iUserGem < SkillResetGem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                acc.State.user.iUserGem -= SkillResetGem;
                skills.skill_list.Clear();
                skills.equipSkillSlot_list.Clear();
                r["skillInventory"] = Node(skills);
                r["user"] = Node(acc.State.user);
            };
        }

        // SettingManager.m_ItemCutNumber: ids from here on are equipment (tb_item), below it use items (tb_useitem)
        const int FirstDropItem = 4000000;
        // columns: tb_item iCategory, iSellCoin; tb_useitem iSellCoin; tb_userskill iAddType, iCostFP, iCostGem, iAddMax
        const int ItemCategory = 5, ItemSellCoin = 12, UseItemSellCoin = 11, SkillAddType = 13, SkillCostFP = 14, SkillCostGem = 15, SkillAddMax = 17;

        // an equipment's row: tb_item_csv_ENG_<page>, a page per 10000 ids as ItemManager reads them
        static string[] ItemRow(int id) { return ItemsTableRow("tb_item_csv_ENG_" + ((id - FirstDropItem) / 10000 + 1), id); }

        static string[] ItemsTableRow(string table, int id)
        {
            return ItemsTable(table).Find(c => c[0] == id.ToString());
        }

        // the rows of a game table (tables/<name>.txt beside the server), split on the commas outside quotes
        static List<string[]> ItemsTable(string table)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tables", table + ".txt")))
            {
                List<string> cells = new List<string>();
                bool quoted = false;
                int start = 0;
                for (int i = 0; i <= line.Length; i++)
                {
                    if (i < line.Length && line[i] == '"') quoted = !quoted;
                    else if (i == line.Length || (line[i] == ',' && !quoted)) { cells.Add(line.Substring(start, i - start).Trim('"')); start = i + 1; }
                }
                rows.Add(cells.ToArray());
            }
            return rows;
        }
    }
}
