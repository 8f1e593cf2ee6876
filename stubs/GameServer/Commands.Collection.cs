// Stands in for the game server's hero collection and gacha commands. A plain stand-in written for this project
// from the client's packet classes (each handler names the ReceivePacket it answers), not from any real server:
// it answers from the request, the account and the game's own data tables (the collections and the gacha drop
// rows, copied beside the server from 002_Assets/.../AssetBundle/script), and keeps no other rule.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        const int ILLEGAL_STATE = 10011, LACK_COUPON = 10012, LACK_FP = 10013, NOT_EXIST_COLLECTION = 10220,
            NOT_EXIST_DROP_GACHA = 10234, ITEM_LIMIT_SLOT = 12301, UNIT_LIMIT_SLOT = 12401;
        static readonly Random s_draw = new Random();

        partial void RegisterCollection()
        {
            // ComeInCollectionPacket: collectionUnit_list (the heroes the account has had; bNew once, for those not
            // shown before), collectionStatus_list (each collection of the table: 2 reward taken, 1 complete, 0 not yet)
            m_commands["come_in_collection"] = (req, acc, r) =>
            {
                r["collectionUnit_list"] = Node(Collected(acc));
                foreach (CollectionUnitDto c in acc.collectionUnit_list) c.bNew = false;
                List<CollectionStatusDto> status = new List<CollectionStatusDto>();
                foreach (KeyValuePair<int, string[]> row in Rows("tb_collection_csv_ENG"))
                    status.Add(new CollectionStatusDto { iStaticCollectionId = row.Key, iStatus = acc.collectionTaken.Contains(row.Key) ? 2 : Complete(acc, row.Value) ? 1 : 0 });
                r["collectionStatus_list"] = Node(status);
            };

            // TakeCollectionRewardPacket (reply: iErrorCode only): a complete collection's rewards (its row's
            // "c500;f200;..." list, see Give) go to the account, once
            m_commands["take_collection_reward"] = (req, acc, r) =>
            {
                int id = (int)Long(req.Data, "iStaticCollectionId");
                string[] row;
                if (!Rows("tb_collection_csv_ENG").TryGetValue(id, out row)) { r["iErrorCode"] = NOT_EXIST_COLLECTION; return; }
                Collected(acc);
                if (acc.collectionTaken.Contains(id) || !Complete(acc, row)) { r["iErrorCode"] = ILLEGAL_STATE; return; }
                acc.collectionTaken.Add(id);
                foreach (string reward in row[6].Split(';')) Give(acc, reward);
            };

            // ComeInGachaPacket: notice (what each gacha draws from at the account's level); a full item or hero
            // inventory is answered with its limit error
            m_commands["come_in_gacha"] = (req, acc, r) =>
            {
                if (acc.State.itemInventory.item_list.Count >= acc.State.itemInventory.iItemSlotNumber) { r["iErrorCode"] = ITEM_LIMIT_SLOT; return; }
                if (acc.State.unitInventory.unit_list.FindAll(IsHero).Count >= acc.State.unitInventory.iUnitSlotNumber) { r["iErrorCode"] = UNIT_LIMIT_SLOT; return; }
                List<string> pools = new List<string>();
                string[] gachas = { "Items", "Heroes", "Friendship" };
                for (int gacha = 0; gacha < gachas.Length; gacha++)
                {
                    List<string> names = new List<string>();
                    foreach (string drop in DropRow(acc, gacha) ?? new string[0])
                        names.Add(drop[0] == 'i' ? Rows("tb_item_csv_ENG_1")[int.Parse(drop.Substring(1))][1] : Rows("tb_unit_csv_ENG")[int.Parse(drop.Substring(1))][2]);
                    pools.Add(gachas[gacha] + ": " + string.Join(", ", names));
                }
                r["notice"] = Node(new NoticeDto { szDate = DateTime.Now.ToString("yyyy-MM-dd"), szTitle = "Gacha", szMessage = string.Join("\n", pools) });
            };

            // GachaPacket: reward_list; iHowMuch of what iPayType names (0 friendship points, 1 gems, 2 coupons) is
            // paid, and each draw (ten for iGachaType 2 and 5, the x10 boxes) is one drop of the account level's row of
            // tb_droplist_gacha for that gacha (the row's iGachaType: 0 items for iGachaType 1-3, 1 heroes for 4-6,
            // 2 friendship points for 0), added to the account
            m_commands["gacha"] = (req, acc, r) =>
            {
                int dropType = (int)Long(req.Data, "iGachaType"), pay = (int)Long(req.Data, "iPayType"), howMuch = (int)Long(req.Data, "iHowMuch");
                string[] drops = DropRow(acc, dropType == 0 ? 2 : (dropType - 1) / 3);
                if (drops == null) { r["iErrorCode"] = NOT_EXIST_DROP_GACHA; return; }
                UserDto u = acc.State.user;
                if (pay == 0 && u.iFriendshipPoint < howMuch) { r["iErrorCode"] = LACK_FP; return; }
                if (pay == 1 && u.iUserGem < howMuch) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                if (pay == 2 && u.iCoupon < howMuch) { r["iErrorCode"] = LACK_COUPON; return; }
                if (pay == 0) u.iFriendshipPoint -= howMuch;
                else if (pay == 1) u.iUserGem -= howMuch;
                else u.iCoupon -= howMuch;
                List<RewardDto> rewards = new List<RewardDto>();
                for (int i = dropType == 2 || dropType == 5 ? 10 : 1; i > 0; i--) rewards.Add(Give(acc, drops[s_draw.Next(drops.Length)]));
                r["reward_list"] = Node(rewards);
            };
        }

        // The account's collection, with the heroes it holds now that it had not had before (new).
        static List<CollectionUnitDto> Collected(Account acc)
        {
            foreach (UnitDto unit in acc.State.unitInventory.unit_list)
                if (IsHero(unit) && !acc.collectionUnit_list.Exists(c => c.iStaticUnitId == unit.iStaticUnitId))
                    acc.collectionUnit_list.Add(new CollectionUnitDto { iStaticUnitId = unit.iStaticUnitId, bNew = true });
            return acc.collectionUnit_list;
        }

        // Whether the account has had every hero of the collection row (its "a;b;c" unit column).
        static bool Complete(Account acc, string[] collection)
        {
            foreach (string unit in collection[4].Split(';'))
                if (!acc.collectionUnit_list.Exists(c => c.iStaticUnitId == int.Parse(unit))) return false;
            return true;
        }

        static bool IsHero(UnitDto unit) { return UnitInt(unit.iStaticUnitId, UnitHeroFlag) == 1; }

        // The drops ("i<item>" / "u<unit>") of the gacha's row for the highest level up to the account's; null if none.
        static string[] DropRow(Account acc, int gacha)
        {
            string[] best = null;
            int bestLevel = 0;
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "tables", "tb_droplist_gacha_csv.txt")))
            {
                string[] cells = line.Split(',');
                if (cells.Length < 4 || int.Parse(cells[1]) != gacha) continue;
                int level = int.Parse(cells[0]);
                if (level <= acc.State.user.iUserLevel && level >= bestLevel) { best = cells[3].Split(';'); bestLevel = level; }
            }
            return best;
        }

        // One reward ("c<coin>", "g<gem>", "p<coupon>", "f<friendship points>", "i<item>", "u<unit>") added to the account: an item or a hero is a new
        // one, a unit joins its kind's stack.
        static RewardDto Give(Account acc, string drop)
        {
            int id = int.Parse(drop.Substring(1));
            RewardDto reward = new RewardDto();
            if (drop[0] == 'c') { reward.iRewardType = 1; acc.State.user.iUserCoin += reward.iCoin = id; }
            else if (drop[0] == 'g') { reward.iRewardType = 2; acc.State.user.iUserGem += reward.iGem = id; }
            else if (drop[0] == 'p') { reward.iRewardType = 10; acc.State.user.iCoupon += reward.iCoupon = id; }
            else if (drop[0] == 'f') { reward.iRewardType = 11; acc.State.user.iFriendshipPoint += reward.iFriendshipPoint = id; }
            else if (drop[0] == 'i')
            {
                reward.iRewardType = 20;
                List<ItemDto> items = acc.State.itemInventory.item_list;
                reward.item = new ItemDto { iItemId = 1, iStaticItemId = id, iItemNumber = 1 };
                foreach (ItemDto i in items) reward.item.iItemId = Math.Max(reward.item.iItemId, i.iItemId + 1);
                items.Add(reward.item);
            }
            else if (drop[0] == 'u')
            {
                reward.iRewardType = 21;
                List<UnitDto> units = acc.State.unitInventory.unit_list;
                UnitDto unit = new UnitDto { iUnitId = 1, iStaticUnitId = id, iUnitNumber = 1 };
                UnitDto stack = IsHero(unit) ? null : units.Find(x => x.iStaticUnitId == id);
                if (stack != null) stack.iUnitNumber++;
                else
                {
                    foreach (UnitDto x in units) unit.iUnitId = Math.Max(unit.iUnitId, x.iUnitId + 1);
                    unit.iUnitMastery = IsHero(unit) ? 1 : 0;
                    units.Add(unit);
                }
                reward.unit = stack ?? unit;
            }
            return reward;
        }
    }
}
