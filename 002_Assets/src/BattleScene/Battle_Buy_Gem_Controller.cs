/*
 * Fills one gem-product entry in the battle gem popup. ViewCashItem takes a CashProductDto and
 * shows the event badge for its event type, turns on one currency symbol and writes the gem amount
 * and the price into two labels. SetCashProductId separately stores the product id that a later
 * click passes to WinLose_Controller.Open_Gem_Popup, so it must be called before the entry can be
 * clicked usefully. The title and currency methods only switch child GameObjects that are assigned
 * in the Inspector, so each referenced object has to be assigned for these calls to work.
 */
using UnityEngine;

public class Battle_Buy_Gem_Controller : MonoBehaviour
{
    /// <summary>
    /// Product id sent to Open_Gem_Popup on click. It is public so the Inspector can preset it, and
    /// SetCashProductId overwrites it.
    /// </summary>
    public int m_StaticCashProductId;
    public GameObject m_ObjTitle;
    public GameObject m_ObjFreeTitle;
    public GameObject m_ObjBonusTitle;
    public GameObject m_ObjSaleTitle;
    public GameObject m_ObjLimitedTitle;
    public GameObject m_ObjBonus;
    public GameObject m_ObjBonusText;
    public GameObject m_ObjPrice;
    public GameObject m_PriceDollar;
    public GameObject m_PriceLebi;
    public GameObject m_PriceWon;
    public GameObject m_PriceYen;
    public GameObject PriceInfo;
    public GameObject PriceDisplay;

    /// <summary>
    /// NGUI sends OnClick to this object when its collider is clicked; the popup receives only the
    /// stored id, not the DTO shown by ViewCashItem.
    /// </summary>
    void OnClick()
    {
        WinLose_Controller.instance.Open_Gem_Popup(m_StaticCashProductId);
    }

    public void SetCashProductId(int Cash_Item_id)
    {
        m_StaticCashProductId = Cash_Item_id;
    }

    /// <summary>
    /// Does not touch m_StaticCashProductId, so the id used by clicks must be set on its own
    /// through SetCashProductId.
    /// </summary>
    public void ViewCashItem(CashManager.CashProductDto itemInfo)
    {
        ShowItemTitleLable(itemInfo.iEventType, "");
        ShowDisplayCurrency();
        // Gem count and the localized gem word are joined with no space, so iRealGiveGem 120 shows
        // as 120 followed directly by that word.
        PriceInfo.GetComponent<UILabel>().text = itemInfo.iRealGiveGem.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM);
        LocalizeManager.instance.SetLaocalizeFont(PriceInfo.gameObject);

        // Prefers the price string from ModuleManager, calling GetPriceInfo once to test for null
        // and again to read it. When it returns null, the table price fPrice is shown through
        // float.ToString, so 1.99 shows as 1.99 in the current culture's number format.
        if (ModuleManager.instance.GetPriceInfo(itemInfo.szPid) != null)
        {
            PriceDisplay.GetComponent<UILabel>().text = ModuleManager.instance.GetPriceInfo(itemInfo.szPid);
        }
        else
        {
            PriceDisplay.GetComponent<UILabel>().text = itemInfo.fPrice.ToString();
        }
    }

    /// <summary>
    /// Every branch turns on one of the four currency symbol objects and hides the other three, so
    /// only one symbol is shown after any call.
    /// </summary>
    public void ShowDisplayCurrency()
    {
        if (ModuleManager.instance.GetMarketCurrency().Equals("USD"))
        {
            // The USD market picks its symbol through GetSpecialCurrency: 0 shows the won symbol,
            // 1 the yen symbol and any other value the dollar symbol.
            if (ModuleManager.instance.GetSpecialCurrency() == 0)
            {
                m_PriceDollar.SetActive(false);
                m_PriceLebi.SetActive(false);
                m_PriceWon.SetActive(true);
                m_PriceYen.SetActive(false);
            }
            else if (ModuleManager.instance.GetSpecialCurrency() == 1)
            {
                m_PriceDollar.SetActive(false);
                m_PriceLebi.SetActive(false);
                m_PriceWon.SetActive(false);
                m_PriceYen.SetActive(true);
            }
            else
            {
                m_PriceDollar.SetActive(true);
                m_PriceLebi.SetActive(false);
                m_PriceWon.SetActive(false);
                m_PriceYen.SetActive(false);
            }
        }
        else if (ModuleManager.instance.GetMarketCurrency().Equals("LEB"))
        {
            // The LEB and KRW markets set their symbol directly and do not read
            // GetSpecialCurrency.
            m_PriceDollar.SetActive(false);
            m_PriceLebi.SetActive(true);
            m_PriceWon.SetActive(false);
            m_PriceYen.SetActive(false);
        }
        else if (ModuleManager.instance.GetMarketCurrency().Equals("KRW"))
        {
            m_PriceDollar.SetActive(false);
            m_PriceLebi.SetActive(false);
            m_PriceWon.SetActive(true);
            m_PriceYen.SetActive(false);
        }
        else
        {
            // Any market currency not matched above follows the same GetSpecialCurrency rule as
            // USD. For example, a special value of 2 shows the dollar symbol.
            if (ModuleManager.instance.GetSpecialCurrency() == 0)
            {
                m_PriceDollar.SetActive(false);
                m_PriceLebi.SetActive(false);
                m_PriceWon.SetActive(true);
                m_PriceYen.SetActive(false);
            }
            else if (ModuleManager.instance.GetSpecialCurrency() == 1)
            {
                m_PriceDollar.SetActive(false);
                m_PriceLebi.SetActive(false);
                m_PriceWon.SetActive(false);
                m_PriceYen.SetActive(true);
            }
            else
            {
                m_PriceDollar.SetActive(true);
                m_PriceLebi.SetActive(false);
                m_PriceWon.SetActive(false);
                m_PriceYen.SetActive(false);
            }
        }
    }


    /// <summary>
    /// For each of the four event types, the shared title frame and its matching badge are shown
    /// and the other three badges are hidden. m_ObjBonus is hidden in every case.
    /// </summary>
    public void ShowItemTitleLable(int eventType, string text = "")
    {
        switch (eventType)
        {
            case (int)DataTable.STATIC_CASHPROUCT.EVENT_BONUSITEM:
                m_ObjTitle.SetActive(true);
                m_ObjFreeTitle.SetActive(false);
                m_ObjSaleTitle.SetActive(false);
                m_ObjLimitedTitle.SetActive(false);

                m_ObjBonusTitle.SetActive(true);
                m_ObjBonus.SetActive(false);
                break;

            case (int)DataTable.STATIC_CASHPROUCT.EVENT_FREEITEM:
                m_ObjTitle.SetActive(true);
                m_ObjBonusTitle.SetActive(false);
                m_ObjSaleTitle.SetActive(false);
                m_ObjLimitedTitle.SetActive(false);

                m_ObjFreeTitle.SetActive(true);
                m_ObjBonus.SetActive(false);
                break;

            case (int)DataTable.STATIC_CASHPROUCT.EVENT_LIMITEDITEM:
                m_ObjTitle.SetActive(true);
                m_ObjFreeTitle.SetActive(false);
                m_ObjBonusTitle.SetActive(false);
                m_ObjSaleTitle.SetActive(false);

                m_ObjLimitedTitle.SetActive(true);
                m_ObjBonus.SetActive(false);
                break;

            case (int)DataTable.STATIC_CASHPROUCT.EVENT_SALEITEM:
                m_ObjTitle.SetActive(true);
                m_ObjFreeTitle.SetActive(false);
                m_ObjBonusTitle.SetActive(false);
                m_ObjLimitedTitle.SetActive(false);

                m_ObjSaleTitle.SetActive(true);
                m_ObjBonus.SetActive(false);
                break;

            // EVENT_DEFULT and any unknown value hide the title frame and the bonus object, and
            // leave the individual badge objects in whatever state they had.
            case (int)DataTable.STATIC_CASHPROUCT.EVENT_DEFULT:
                m_ObjTitle.SetActive(false);
                m_ObjBonus.SetActive(false);                
                break;

            default:
                m_ObjTitle.SetActive(false);
                m_ObjBonus.SetActive(false);
                break;
        }
    }
}
