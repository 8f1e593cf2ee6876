/*
 * Buy button of the battle gem popup. On click it looks up the cash product for the id stored by
 * Cash_Card_ID and blocks a purchase that would push the user's gems over the cap. Otherwise it
 * closes the popups, sets the in-app switch and resend flags, and sends the purchase-ready packet
 * for that id.
 */
using UnityEngine;

public class Battle_Cash_Buy_Button : MonoBehaviour
{
    /// <summary>
    /// Set through Cash_Card_ID before a click, and 0 until then.
    /// </summary>
    private int m_Cash_Static_ID;

    void OnClick()
    {
        bool ItemCheck = true;

        CashManager.CashProductDto cash_Product_Table_Info = CashManager.instance.GetCashInfoItemID(m_Cash_Static_ID);
        if (null == cash_Product_Table_Info)
        {
            SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_PURCHASE_FAILED, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,
                SysComManager.ALERTERROR_TYPE.INAPPERROR);
            return;
        }

        //아이템을 구매하고자 할때 한번더 검증 하도록 한다.
        UseItemTable battle_Use_Item_Info = TableManager.instance.GetUseItemTableOnStaticId(cash_Product_Table_Info.iStaticItemId);

        switch (cash_Product_Table_Info.iGoodsTap)
        {
            case 2:
                // Only goods tab 2 is checked against the gem cap. For example, 900 gems owned
                // plus 150 given makes 1050, which is blocked if m_iMaxGem is 1000.
                int compareUserGem = UserManager.instance.UserInfoValue.iUserGem + cash_Product_Table_Info.iRealGiveGem;
                if (compareUserGem > SettingManager.instance.m_iMaxGem)
                {
                    SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_MAX_NOTPURCHASE, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,
                        SysComManager.ALERTERROR_TYPE.INAPPERROR);
                    ItemCheck = false;
                }

                break;
        }

        // When CallDRATADEXInAppResendCheck returns true nothing more happens, and a blocked cap
        // check only shows its alert.
        if (false == ModuleManager.instance.CallDRATADEXInAppResendCheck())
        {
            if (true == ItemCheck)
            {
                WinLose_Controller.instance.Close_Gem_Popup();

                //여기서 부터는 스위치를 돌리는 행동...
                ModuleManager.instance.CallC2SInAppSwitchProcess(true);
                ModuleManager.instance.CallC2SInAppResendProcess(true);

                ReadyCashPodPacket.instance.ReadyCashPodPacketSendMessage(m_Cash_Static_ID);
                WinLose_Controller.instance.m_Battle_Cash_Popup_Frame.gameObject.SetActive(false);
            }
        }
    }

    public void Cash_Card_ID(int Cash_ID)
    {
        m_Cash_Static_ID = Cash_ID;
    }
}
