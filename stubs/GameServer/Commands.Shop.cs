// Stands in for the game server's shop commands: the cash shop, real-money purchases, gem purchases and
// the honor (trophy) shop. A plain stand-in written for this project from the client's packet classes
// (each handler names the ReceivePacket it answers), not from any real server. The products are the rows
// below (their items are tb_useitem / tb_item rows of the client). A real-money purchase is granted only
// by buy_cash_product with the ticket ready_buy_cash_product gave for that product and the store's receipt,
// which the billing stand-in (C2SInAppPlugin) hands the client only when a test made it answer paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        const int INGAME_ILLEGAL_ARGUMENT = 10010, LACK_TROPHY = 10014, NOT_EXIST_STATIC_CASH_PRODUCT = 10215,
            FAIL_BUY_CASH_ITEM = 12600, ALREADY_BUY_CASH_ITEM = 12601, NOT_EXIST_PRODUCT_ID = 20002, NOT_EXIST_RECEIPT = 20006;
        const int EventTab = 6;

        // The cash products (tabs: 1 hot items, 2 gems, 3 coins, 4 mana, 5 boost, 6 the event bundle popup);
        // a real-money product has a price, a gem product a gem cost.
        public static readonly List<CashProductDto> CashProducts = new List<CashProductDto>
        {
            new CashProductDto { iStaticCashProductId = 1, iStaticItemId = 3100001, iGoodsTap = 2, szPid = "gem_10", fPrice = 0.99f, iGiveGem = 10, iRealGiveGem = 10 },
            new CashProductDto { iStaticCashProductId = 5, iStaticItemId = 3100001, iGoodsTap = 2, szPid = "gem_55", fPrice = 4.99f, iGiveGem = 50, iRealGiveGem = 55, iBonusPercent = 10, iEventType = 2 },
            new CashProductDto { iStaticCashProductId = 2, iStaticItemId = 3100002, iGoodsTap = 3, iBuyGem = 10, iRealBuyGem = 10, iGiveCoin = 1000, iRealGiveCoin = 1000 },
            new CashProductDto { iStaticCashProductId = 6, iStaticItemId = 3100002, iGoodsTap = 3, iBuyGem = 50, iRealBuyGem = 50, iGiveCoin = 5000, iRealGiveCoin = 5500, iBonusPercent = 10 },
            new CashProductDto { iStaticCashProductId = 3, iStaticItemId = 3100003, iGoodsTap = 4, iBuyGem = 5, iRealBuyGem = 5, iRealGiveMana = 10 },
            new CashProductDto { iStaticCashProductId = 7, iStaticItemId = 3100003, iGoodsTap = 4, iBuyGem = 12, iRealBuyGem = 12, iRealGiveMana = 30 },
            new CashProductDto { iStaticCashProductId = 4, iStaticItemId = 3100004, iGoodsTap = 5, iBuyGem = 10, iRealBuyGem = 10, iRealGiveBoost = 1 },
            new CashProductDto { iStaticCashProductId = 8, iStaticItemId = 3100004, iGoodsTap = 5, iBuyGem = 200, iRealBuyGem = 200 },
            new CashProductDto { iStaticCashProductId = 9, iStaticItemId = 3100005, iGoodsTap = 1, szPid = "bundle_starter", fPrice = 2.99f, iGiveGem = 30, iRealGiveGem = 30, iGiveCoin = 3000, iRealGiveCoin = 3000, iRealGiveMana = 10 },
            new CashProductDto { iStaticCashProductId = 10, iStaticItemId = 3100006, iGoodsTap = EventTab, szPid = "bundle_event", fPrice = 4.99f, iGiveGem = 50, iRealGiveGem = 50, iGiveCoin = 5000, iRealGiveCoin = 5000, iRealGiveMana = 20, iRealGiveCoupon = 5, bInstant = true },
        };

        // The honor shop's products (category 61: the shop tab), bought with trophies.
        public static readonly List<TrophyProductDto> TrophyProducts = new List<TrophyProductDto>
        {
            new TrophyProductDto { iStaticTrophyProductId = 1, iStaticItemId = 4000002, iTrophyPrice = 30, iCategory = 61 },
            new TrophyProductDto { iStaticTrophyProductId = 2, iStaticItemId = 4000003, iTrophyPrice = 80, iCategory = 61 },
        };

        partial void RegisterShop()
        {
            // SearchCashPodPacket: cashProduct_list, every product of the shop; with iStaticCashProductId (the
            // event bundle popup) that product alone
            m_commands["search_cash_product"] = (req, acc, r) =>
            {
                int id = (int)Long(req.Data, "iStaticCashProductId");
                r["cashProduct_list"] = Node(CashProducts.Where(p => id != 0 ? p.iStaticCashProductId == id : p.iGoodsTap != EventTab).ToList());
            };

            // ReadyCashPodPacket: iTicketId, cashProduct; the store is asked next (10215: no such real-money product)
            m_commands["ready_buy_cash_product"] = (req, acc, r) =>
            {
                CashProductDto p = CashProduct(req.Data);
                if (p == null || p.fPrice <= 0) { r["iErrorCode"] = NOT_EXIST_STATIC_CASH_PRODUCT; return; }
                acc.readyTickets[++acc.iLastTicketId] = p.iStaticCashProductId;
                r["iTicketId"] = acc.iLastTicketId;
                r["cashProduct"] = Node(p);
            };

            // BuyCashPodPacket: user, iStaticCashProductId; the product is granted for its ready ticket and the
            // store's receipt (12601: the ticket was paid already, 20006: no receipt, 12600: no such ticket)
            m_commands["buy_cash_product"] = (req, acc, r) =>
            {
                int ticket = (int)Long(req.Data, "iTicketId"), product;
                string receipt = Str(req.Data["apple"] as JsonObject, "szReceipt") ?? Str(req.Data["google"] as JsonObject, "szReceipt")
                                 ?? Str(req.Data["tstore"] as JsonObject, "szSigndata");
                if (acc.paidTickets.Contains(ticket)) { r["iErrorCode"] = ALREADY_BUY_CASH_ITEM; return; }
                if (!acc.readyTickets.TryGetValue(ticket, out product) || product != Long(req.Data, "iStaticCashProductId"))
                { r["iErrorCode"] = FAIL_BUY_CASH_ITEM; return; }
                if (string.IsNullOrEmpty(receipt)) { r["iErrorCode"] = NOT_EXIST_RECEIPT; return; }
                acc.readyTickets.Remove(ticket);
                acc.paidTickets.Add(ticket);
                Grant(acc, CashProducts.Find(p => p.iStaticCashProductId == product));
                r["user"] = Node(acc.State.user);
                r["iStaticCashProductId"] = product;
            };

            // BuyGemPodPacket: iStaticCashProductId, user (10010: not the product's gem cost, 10002: too few gems)
            m_commands["buy_gem_product"] = (req, acc, r) =>
            {
                CashProductDto p = CashProduct(req.Data);
                if (p == null || p.iRealBuyGem <= 0) { r["iErrorCode"] = NOT_EXIST_STATIC_CASH_PRODUCT; return; }
                if (Long(req.Data, "iGemCost") != p.iRealBuyGem) { r["iErrorCode"] = INGAME_ILLEGAL_ARGUMENT; return; }
                if (acc.State.user.iUserGem < p.iRealBuyGem) { r["iErrorCode"] = SERVER_LACK_GEM; return; }
                acc.State.user.iUserGem -= p.iRealBuyGem;
                Grant(acc, p);
                r["iStaticCashProductId"] = p.iStaticCashProductId;
                r["user"] = Node(acc.State.user);
            };

            // SearchHonorPodPacket: trophyProduct_list, rankingTimer
            m_commands["search_trophy_product"] = (req, acc, r) =>
            {
                r["trophyProduct_list"] = Node(TrophyProducts);
                r["rankingTimer"] = Node(RankingTimer());
            };

            // BuyTrophyPodPacket: user; the item goes to the inventory (20002: no such product, 10014: too few trophies)
            m_commands["buy_trophy_product"] = (req, acc, r) =>
            {
                TrophyProductDto p = TrophyProducts.Find(x => x.iStaticTrophyProductId == Long(req.Data, "iStaticTrophyProductId"));
                if (p == null) { r["iErrorCode"] = NOT_EXIST_PRODUCT_ID; return; }
                if (acc.State.user.iTrophy < p.iTrophyPrice) { r["iErrorCode"] = LACK_TROPHY; return; }
                acc.State.user.iTrophy -= p.iTrophyPrice;
                List<ItemDto> items = acc.State.itemInventory.item_list;
                items.Add(new ItemDto { iItemId = items.Count == 0 ? 1 : items.Max(i => i.iItemId) + 1, iStaticItemId = p.iStaticItemId, iItemNumber = 1 });
                r["user"] = Node(acc.State.user);
            };
        }

        static CashProductDto CashProduct(JsonObject data)
        {
            return CashProducts.Find(p => p.iStaticCashProductId == Long(data, "iStaticCashProductId"));
        }

        // What a product gives: gems, coins, mana, coupons and, on the boost tab, hours of battle boost (0: for ever).
        void Grant(Account acc, CashProductDto p)
        {
            UserDto u = acc.State.user;
            u.iUserGem += p.iRealGiveGem;
            u.iUserCoin += p.iRealGiveCoin;
            u.iUserEnergy += p.iRealGiveMana;
            u.iCoupon += p.iRealGiveCoupon;
            if (p.iGoodsTap != 5) return;
            if (p.iRealGiveBoost == 0) u.bBattleBoostInfinite = true;
            else u.iBattleBoostExpireTime = (int)(Math.Max(Now(), u.iBattleBoostExpireTime) + p.iRealGiveBoost * 3600L);
        }
    }
}
