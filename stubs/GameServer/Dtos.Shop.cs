// Stands in for the game server's shop data (cash shop, gem purchases, honor shop). A plain stand-in
// written for this project from the client's calls: each class has the fields, names, types and order of
// the client's DTO that reads it (named in its comment).
using System.Collections.Generic;

namespace GameServer
{
    // The purchases of an account the store has not paid yet: ready_buy_cash_product's ticket -> its product.
    public partial class Account
    {
        public int iLastTicketId;
        public Dictionary<int, int> readyTickets = new Dictionary<int, int>();
        public HashSet<int> paidTickets = new HashSet<int>();
    }

    // CashManager.CashProductDto (iGoodsTap: CashManager.CASH_TAB; iRealGiveBoost hours of battle boost, 0: infinite)
    public class CashProductDto
    {
        public int iStaticCashProductId, iStaticItemId, iGoodsTap;
        public string szPid = string.Empty;
        public float fPrice;
        public int iBuyGem, iRealBuyGem, iGiveCoin, iGiveGem, iRealGiveCoin, iRealGiveGem, iRealGiveMana, iRealGiveCoupon, iRealGiveBoost;
        public int iBonusPercent, iSalePercent;
        public bool bInstant;
        public int iInstant, iEventType;
    }

    // CashManager.TrophyProductDto (iCategory: Game_Ui_Controller.TROPHY_TAB)
    public class TrophyProductDto
    {
        public int iStaticTrophyProductId, iStaticItemId, iTrophyPrice, iCategory;
    }

    // TimerManager.RankingTimerDto (times on the iServerTime clock)
    public class RankingTimerDto
    {
        public long iRankingTimerId, iBeforeRankingTimerId;
        public int iRankingDateFrom, iSaleDateFrom, iRankingDateTo;
    }
}
