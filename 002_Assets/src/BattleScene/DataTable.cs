// 캐시 상품 테이블 값
public static class DataTable
{
    // CashProductDto.iEventType (상품 이벤트 표시)
    public enum STATIC_CASHPROUCT
    {
        EVENT_DEFULT = 0,
        EVENT_SALEITEM = 1,
        EVENT_BONUSITEM = 2,
        EVENT_LIMITEDITEM = 3,
        EVENT_FREEITEM = 4,
    }
}
