/*
 * Builds popups by cloning prefab templates held by Ui_Link into the shared popup frame. The
 * popups are an event bundle offer, its purchase confirmation, the game exit dialog, options,
 * reset, credits and the rank shop timer. Each builder follows the same order: play the open
 * sound, instantiate and parent the clone, copy the template's local position and scale, register
 * the clone with Ui_Link.Set_Popup_Card, then walk its child transforms by name to fill labels and
 * wire buttons. The chosen Popup_Mode_Style and POPUPBACKSTYLE are kept on this controller through
 * the setters at the end, so other code can ask which popup is showing.
 */
using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour {

    /// <summary>
    /// Shows the event bundle offer described by CashInfo, with its reward counts, localized price,
    /// currency icon and buy button, then starts the market check for that product. CashInfo is
    /// read before the null check further down, so a caller must always pass a product.
    /// </summary>
    public void Set_EventPopup_ComplexBox(Popup_Mode_Style Popup_Mode, CashManager.CashProductDto CashInfo = null)
		{
		  	Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
		    GameObject Withdraw_Frame = Ui_Link.instance.m_Popup_Frame;
		    GameObject Withdraw_Popup = Ui_Link.instance.m_Popup_EventComplexBox;
		        
		    // The clone is created at a fixed world point, then reparented with transform.parent,
		    // which keeps world position; the local position and scale are then copied from the
		    // template so the clone sits inside the frame the same way the template does.
		    GameObject Withdraw_Popup_Bg = (GameObject)Instantiate(Withdraw_Popup, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
		    Withdraw_Popup_Bg.transform.parent = Withdraw_Frame.transform;
		    Withdraw_Popup_Bg.transform.localPosition = Withdraw_Popup.gameObject.transform.localPosition;
		    Withdraw_Popup_Bg.transform.localScale = Withdraw_Popup.gameObject.transform.localScale;
		        
		    // A second clone, the quest back frame, goes under the same popup frame next to the
		    // offer, and both are registered as popup cards.
		    GameObject Withdraw_Popup4 = Ui_Link.instance.m_Popup_Quest_Back_Frame;
		    GameObject Withdraw_Popup_Bg4 = (GameObject)Instantiate(Withdraw_Popup4, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
		    Withdraw_Popup_Bg4.transform.parent = Withdraw_Frame.transform;
		    Withdraw_Popup_Bg4.transform.localPosition = Withdraw_Popup4.gameObject.transform.localPosition;
		    Withdraw_Popup_Bg4.transform.localScale = Withdraw_Popup4.gameObject.transform.localScale;
		        
		    Ui_Link.instance.Set_Popup_Card(Withdraw_Popup_Bg); 
		    Ui_Link.instance.Set_Popup_Card(Withdraw_Popup_Bg4); 
		        
		    // The mode is recorded before any labels are filled, so code that reads GetModeStyle
		    // during setup already sees this popup's mode.
		    SetModeStyle(Popup_Mode); 
		        
		    // Counts how many of the four reward kinds have a positive amount, giving a value from
		    // 0 to 4; it decides which pack layout is shown below.
		    int iGiveCouponCount = 0; 
		    if(CashInfo.iRealGiveCoin > 0) 
		        iGiveCouponCount++; 
		    if(CashInfo.iRealGiveCoupon > 0) 
		        iGiveCouponCount++; 
		    if(CashInfo.iRealGiveGem > 0) 
		        iGiveCouponCount++; 
		    if(CashInfo.iRealGiveMana > 0) 
		        iGiveCouponCount++; 
		        
		       
		    // Activates the whole clone first, because GetComponentsInChildren with no argument
		    // skips inactive children, and a child still hidden in the prefab would otherwise
		    // never be found or filled by the loop.
		    Withdraw_Popup_Bg.SetActiveRecursively(true); 

		    // One pass over every descendant does all the setup; each check matches a child by its
		    // exact name, so renaming a child in the prefab silently leaves it unset.
		    Transform[] popup_back = Withdraw_Popup_Bg.GetComponentsInChildren<Transform>(); 
		    foreach (Transform t in popup_back) 
		    { 
		        if( t.name == "_Title") 
		        { 
		                    LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_COMPLEXBOXEVENT_NAME); 
		        } 
		        if( t.name == "_Contents") 
		        { 
		                    LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_COMPLEXBOXEVNET_COMMENT); 
		        } 
		        // pack_B hides only when all four rewards are given and pack_A hides whenever
		        // fewer than four are, so exactly one layout stays visible; for example coin 100,
		        // coupon 1, gem 5, mana 0 gives a count of 3, which hides pack_A and keeps pack_B.
		        if( t.name == "pack_B") 
		        { 
		                    if(iGiveCouponCount > 3) 
		                        t.gameObject.SetActive(false); 
		            } 
		            if( t.name == "pack_A") 
		            { 
		                    if(iGiveCouponCount < 4) 
		                        t.gameObject.SetActive(false); 
		            } 
		            if( t.name == "_Select_Mark2") 
		            { 
		                    t.gameObject.SetActive(false); 
		            } 
		                        
		            if(CashInfo != null) 
		            { 
		                
		            // The item row is looked up again for every descendant, but its name is only
		            // used when the _Contents_title child is reached.
		            UseItemTable t_UseItem = (UseItemTable)TableManager.instance.GetUseItemTableOnStaticId(CashInfo.iStaticItemId); 
		                    
		            if( t.name == "_Contents_title") 
		            { 
		                t.GetComponent<UILabel>().text = t_UseItem.szName; 
		                LocalizeManager.instance.SetLaocalizeFont(t.gameObject); 
		            } 
		            if( t.name == "_gem") 
		            { 
		                    t.GetComponent<UILabel>().text = CashInfo.iRealGiveGem.ToString(); 
		            } 
		            if( t.name == "_coin") 
		            { 
		                    t.GetComponent<UILabel>().text = CashInfo.iRealGiveCoin.ToString(); 
		            } 
		            if( t.name == "_mana") 
		            { 
		                    t.GetComponent<UILabel>().text = CashInfo.iRealGiveMana.ToString(); 
		            } 
		            if( t.name == "_coupon") 
		            { 
		                    t.GetComponent<UILabel>().text = CashInfo.iRealGiveCoupon.ToString(); 
		            } 
		            // A store price string from ModuleManager takes priority; only when it returns
		            // null does the label fall back to the product's own fPrice, printed with
		            // float ToString, so 4.99 shows as 4.99.
		            if( t.name == "_price") 
		            { 
		                    if(ModuleManager.instance.GetPriceInfo(CashInfo.szPid) != null) 
		                    { 
		                        t.GetComponent<UILabel>().text = ModuleManager.instance.GetPriceInfo(CashInfo.szPid); 
		                    } 
		                    else 
		                    { 
		                        t.GetComponent<UILabel>().text = CashInfo.fPrice.ToString(); 
		                    } 
		            } 

		                
		                
		            // The OK button receives the full product record, so what happens on click
		            // depends on that component, not on this method.
		            if( t.name == "bt_ok") 
		            { 
		                    t.GetComponent<EventComplexBox_Click>().Set_EventComplexBox_Info(CashInfo); 
		            } 
		                    
		            // Exactly one of the four currency icons is switched on for each case. For
		            // USD, special currency 0 shows the won icon, 1 shows the yen icon and any
		            // other value the dollar icon. LEB shows the lebi icon, KRW shows the won
		            // icon, and any other market code repeats the USD rules.
		            if(ModuleManager.instance.GetMarketCurrency().Equals("USD")) 
		            { 
		                if( ModuleManager.instance.GetSpecialCurrency() == 0 ) 
		                {
		                    if( t.name == "Icon_dollar") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_lebi") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_won") 
		                    { 
		                        t.gameObject.SetActive(true); 
		                    } 
		                    if( t.name == "Icon_yen") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                } 
		                else if( ModuleManager.instance.GetSpecialCurrency() == 1 ) 
		                { 
		                    if( t.name == "Icon_dollar") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_lebi") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_won") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_yen") 
		                    { 
		                        t.gameObject.SetActive(true); 
		                    } 
		                } 
		                else 
		                { 
		                    if( t.name == "Icon_dollar") 
		                    { 
		                        t.gameObject.SetActive(true); 
		                    } 
		                    if( t.name == "Icon_lebi") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_won") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_yen") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                } 
		            } 
		            else if(ModuleManager.instance.GetMarketCurrency().Equals("LEB")) 
		            { 
		                if( t.name == "Icon_dollar") 
		                { 
		                    t.gameObject.SetActive(false); 
		                } 
		                if( t.name == "Icon_lebi") 
		                { 
		                    t.gameObject.SetActive(true); 
		                } 
		                if( t.name == "Icon_won") 
		                { 
		                    t.gameObject.SetActive(false); 
		                } 
		                if( t.name == "Icon_yen") 
		                { 
		                    t.gameObject.SetActive(false); 
		                } 
		            }
		            else if(ModuleManager.instance.GetMarketCurrency().Equals("KRW")) 
		            { 
		                if( t.name == "Icon_dollar") 
		                { 
		                    t.gameObject.SetActive(false); 
		                } 
		                if( t.name == "Icon_lebi") 
		                { 
		                    t.gameObject.SetActive(false); 
		                } 
		                if( t.name == "Icon_won") 
		                { 
		                    t.gameObject.SetActive(true); 
		                } 
		                if( t.name == "Icon_yen") 
		                { 
		                    t.gameObject.SetActive(false); 
		                } 
		            } 
		            else 
		            { 
		                // Same three-way choice on the special currency value as in the USD case,
		                // used for every market code not matched above.
		                if( ModuleManager.instance.GetSpecialCurrency() == 0 ) 
		                { 
		                    if( t.name == "Icon_dollar") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_lebi") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_won") 
		                    { 
		                        t.gameObject.SetActive(true); 
		                    } 
		                    if( t.name == "Icon_yen") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                } 
		                else if( ModuleManager.instance.GetSpecialCurrency() == 1 ) 
		                { 
		                    if( t.name == "Icon_dollar") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_lebi") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_won") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_yen") 
		                    { 
		                        t.gameObject.SetActive(true); 
		                    } 
		                } 
		                else 
		                { 
		                    if( t.name == "Icon_dollar") 
		                    { 
		                        t.gameObject.SetActive(true); 
		                    } 
		                    if( t.name == "Icon_lebi") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_won") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                    if( t.name == "Icon_yen") 
		                    { 
		                        t.gameObject.SetActive(false); 
		                    } 
		                } 
		            } 
		        } 
		            
		        // _Contents was already given the event comment key near the top of this same
		        // pass; this later call runs after it on the same object, so the purchase text key
		        // is the one applied last.
		        if( t.name == "_Contents") 
		        { 
		                    LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_COMPLEXBOX_PURCHASETEXT); 
		            } 
		            if( t.name == "_Contents2") 
		            { 
		                    LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_COMPLEXBOXEVNET_COMMENT); 
		        } 
		    }

            // Runs once the whole popup is built, passing the event hot item tab, the in-game
            // event call index and the product's cash id.
            ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.EVENT_HOT_ITEM_PACK, ModuleManager.LEBICALLINDEX.INGAMEEVENT, CashInfo.iStaticCashProductId);
        } 

    /// <summary>
    /// Shows the buy confirmation for an event bundle: a main back frame with the in-app purchase
    /// panel loaded from Resources, a formatted price message and OK and cancel buttons that carry
    /// the product id.
    /// </summary>
    public void Set_EventPopup_ComplexBox_Purchase(CashManager.CashProductDto CashInfo) 
		{
		    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		        
		    GameObject Withdraw_Frame = Ui_Link.instance.m_Popup_Frame; 
		    GameObject Withdraw_Popup = Ui_Link.instance.m_Popup_Main_Back_Frame; 
		    GameObject Withdraw_Popup_Bg = (GameObject)Instantiate(Withdraw_Popup, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)); 
		    Withdraw_Popup_Bg.transform.parent = Withdraw_Frame.transform; 
		    Withdraw_Popup_Bg.transform.localPosition = Withdraw_Popup.gameObject.transform.localPosition; 
		    Withdraw_Popup_Bg.transform.localScale = Withdraw_Popup.gameObject.transform.localScale; 
		        
		    // Unlike the other clones, this panel is loaded by path from Resources and parented
		    // under the back frame clone rather than the popup frame, so it moves with that
		    // background.
		    GameObject Withdraw_Popup2 = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/01_InApp_Purchase") as GameObject; 
		    GameObject Withdraw_Popup_Bg2 = (GameObject)Instantiate(Withdraw_Popup2, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)); 
		    Withdraw_Popup_Bg2.transform.parent = Withdraw_Popup_Bg.transform; 
		    Withdraw_Popup_Bg2.transform.localPosition = Withdraw_Popup2.gameObject.transform.localPosition; 
		    Withdraw_Popup_Bg2.transform.localScale = Withdraw_Popup2.gameObject.transform.localScale; 
		        
		    SetModeStyle(Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE); 
		    
		    // The inner panel is registered before its background, the reverse of the order used
		    // for the offer popup.
		    Ui_Link.instance.Set_Popup_Card(Withdraw_Popup_Bg2); 
		    Ui_Link.instance.Set_Popup_Card(Withdraw_Popup_Bg); 
		    
		    SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
		    SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		    
		    UseItemTable t_UseItem = (UseItemTable)TableManager.instance.GetUseItemTableOnStaticId(CashInfo.iStaticItemId);
		        
		    // A store price string is converted with Convert.ToInt32 and then held as a float, so
		    // a string such as "1200" becomes 1200. Without a store price, the product's fPrice is
		    // used as is.
		    float iPrice = 0.0f;
		    if (ModuleManager.instance.GetPriceInfo(CashInfo.szPid) != null) {
		        iPrice = System.Convert.ToInt32(ModuleManager.instance.GetPriceInfo(CashInfo.szPid));
		    } else {
		        iPrice = CashInfo.fPrice;
		    }
		    string strCashType = t_UseItem.szName;
		        
		    // The market's display prefix is joined directly to the number; with a prefix "$" and
		    // a price of 1200 the result is "$1200", which fills slot {0} of the localized
		    // message, and the item name fills slot {1}.
		    string sPriceType = ModuleManager.instance.GetMarketCurrencyDisplay() + iPrice;
		    string strMsg = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_CASH_BUY_CASH_CONTENTS), sPriceType, strCashType);
		    // This walks the whole popup frame, not just the new clones, so any child of the frame
		    // with a matching name is changed as well.
		    Transform[] popup_back = Withdraw_Frame.GetComponentsInChildren<Transform>(); 
		    foreach (Transform t in popup_back) { 
		        if( t.name == "_text") { 
		                // Destroy takes effect at the end of the frame, so removing these children
		                // while looping over the array already collected does not disturb the
		                // loop.
		                Destroy(t.gameObject); 
		            } 
		            if( t.name == "_text_(info)") { 
		                    t.GetComponent<UILabel>().text = strMsg; 
		                    LocalizeManager.instance.SetLaocalizeFont(t.gameObject); 
		            } 
		            if( t.name == "_text_(info2)") { 
		                    Destroy(t.gameObject); 
		            } 
		            // Both OK button checks match the same object: the first gives it the cash
		            // product id to buy, the second turns on its push setting.
		            if( t.name == "Popup_OK_Button") { 
		                t.gameObject.GetComponent<PopupOK>().Set_EventBuyItem (CashInfo.iStaticCashProductId); 
		            } 
		            if( t.name == "Popup_OK_Button") { 
		                t.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
		            } 
		    } 
		}
		
    /// <summary>
    /// Opens the exit dialog: a main back frame with the exit panel from PopOtherInfo inside it,
    /// two buttons with push settings on, and localized exit and more-games labels.
    /// </summary>
    public void GameExitPopup()
        {
		// The back button index is reset before anything is built, so back presses start from this
		// dialog's state.
		AndroidBackBtnManager.instance.SetBtnIdxInit();	// back버튼 Index 초기화

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        
        GameObject obj_Frame = Ui_Link.instance.m_Popup_Frame; // 팝업 Frame
        GameObject obj_bg = Ui_Link.instance.m_Popup_Main_Back_Frame; // 팝업 배경 
        
        GameObject Withdraw_Popup4 = (GameObject)Instantiate(obj_bg, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
        Withdraw_Popup4.transform.parent = obj_Frame.transform;
        Withdraw_Popup4.transform.localPosition = obj_bg.gameObject.transform.localPosition;
        Withdraw_Popup4.transform.localScale = obj_bg.gameObject.transform.localScale;
        // 팝업 배경 
        
        GameObject obj = Ui_Link.instance.m_Popup_Other_Frame.GetComponent<PopOtherInfo>().GetPopOtherGameObject(PopOtherInfo.PopOtherInfoIndex.OPTIONEXIT);
        // Returns when PopOtherInfo has no exit panel; the background clone made above stays under
        // the frame without being registered as a popup card.
        if (obj == null) return;

        GameObject obj_Back = (GameObject)Instantiate(obj, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
        obj_Back.transform.parent = Withdraw_Popup4.transform;
        obj_Back.transform.localPosition = obj.gameObject.transform.localPosition;
        obj_Back.transform.localScale = obj.gameObject.transform.localScale;

        SetModeStyle(Popup_Mode_Style.GAME_EXIT_MOREGAMES);
        SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);

		Ui_Link.instance.Set_Popup_Card(obj_Back);
        Ui_Link.instance.Set_Popup_Card(Withdraw_Popup4);

		// The button mode is set after both cards are registered, and the following loop searches
		// the whole popup frame for the OK and NO buttons.
		SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);

         Transform[] popup_back = obj_Frame.GetComponentsInChildren<Transform>();
         foreach (Transform t in popup_back) {
		if( t.name == "Popup_OK_Button")
		{
			t.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
		}
		if( t.name == "Popup_NO_Button")
		{
			t.gameObject.GetComponent<PopupCancel>().SetPushSetting(true);
		}
		}

        // The label pass is limited to the exit panel; all six more-games labels get the same text
        // key.
        popup_back = obj_Back.GetComponentsInChildren<Transform>();
        foreach (Transform t in popup_back) {
            if( t.name == "_EXIT"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_EXITGAME_TEXT);           
            }
            if( t.name == "_More"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
            }
            if( t.name == "_More2"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
            }
            if( t.name == "_More3"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
            }
            if( t.name == "_More4"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
            }
            if( t.name == "_More5"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
            }
            if( t.name == "_More6"){
                LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_MOREGAME_TEXT);
            }
        }
    }// 게임 종료

    /// <summary>
    /// Opens the options panel, passing the four flags on to OptionManager.ViewOptionFrame, and
    /// gives the credit, reset and push buttons a reference to the new clone.
    /// </summary>
    public void OptionPopup(bool Gift, bool Battle, bool Friend, bool Etc)
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject obj_Frame = Ui_Link.instance.m_Popup_Frame; // 팝업 Frame
		GameObject obj = Ui_Link.instance.m_Popup_Option; // 옵션 Frame
		// The template itself is activated before it is cloned, so the clone also starts active.
		obj.SetActive(true);
		if (obj == null) return;
		GameObject obj_Back = (GameObject)Instantiate(obj, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
		obj_Back.transform.parent = obj_Frame.transform;
		obj_Back.transform.localPosition = obj.gameObject.transform.localPosition;
		obj_Back.transform.localScale = obj.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(obj_Back);
		// The Android back button is tied to the options clone, so a back press acts on this
		// panel.
		AndroidBackBtnManager.instance.SetParentObj (obj_Back);

		// Each button is handed the clone, not the template, so the popups these buttons open
		// later can find and close this panel.
		obj_Back.GetComponent<OptionManager> ().ViewOptionFrame (Gift, Battle, Friend, Etc);

		// 크래딧 
		obj_Back.GetComponent<OptionManager> ().m_objCreditBtn.GetComponent<Credit_Button> ().SetObjOptionFrame (obj_Back);
        // 초기화
        obj_Back.GetComponent<OptionManager>().m_objResetBtn.GetComponent<Reset_Button>().SetOptionFrame(obj_Back);

        // 전체 푸쉬 on/off
        obj_Back.GetComponent<OptionManager>().m_ObjSwitchPush.GetComponent<AllPushOnOff_Button>().SetObjOptionFrame(obj_Back);
    }// 옵션

	// 초기화
	public void ResetPopup(ResetInfo.RESETTYPE index,GameObject obj = null)
	{
		// Only the first reset, when the options panel is passed in, leaves the panel through its
		// back button's ResetOptionOut; every other case removes the current popup card through
		// Ui_Link.
		if (index == ResetInfo.RESETTYPE.FIRSTRESET && obj != null) {
			obj.GetComponent<OptionManager>().m_ObjBackBtn.GetComponent<Option_Out_Button>().ResetOptionOut();
		}
		else {
			Ui_Link.instance.Destroy_Popup_Card ();
		}

		// The game state changes before the reset popup is built, so the early returns below still
		// leave the game in the reset popup state.
		GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.RESET_POPUP);

		GameObject obj_Frame = Ui_Link.instance.m_Popup_Frame; // 팝업 Frame
		GameObject obj_Reset_Popup = Ui_Link.instance.m_Popup_Reset; // 초기화 팝업
		if (obj_Reset_Popup == null) return;
		// ResetInfo gives back a different image object for each reset type; with none for this
		// type, nothing is shown.
		GameObject obj_Reset_Popup_Img = obj_Reset_Popup.GetComponent<ResetInfo>().GetResetPopupImg(index);
		if (obj_Reset_Popup_Img == null) return;

		GameObject obj_Back = (GameObject)Instantiate(obj_Reset_Popup_Img, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
		// The clone is activated because the image object it copies may be inactive under its
		// container.
		obj_Back.SetActive (true);
		obj_Back.transform.parent = obj_Frame.transform;
		// Position and scale come from the reset popup container rather than from the chosen
		// image, so every reset type appears in the same place.
		obj_Back.transform.localPosition = obj_Reset_Popup.gameObject.transform.localPosition;
		obj_Back.transform.localScale = obj_Reset_Popup.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(obj_Back);
	}

	/// <summary>
	/// Shows the credits panel over the options panel obj, and routes its back button and the
	/// Android back key to leave the credits and return to obj.
	/// </summary>
	public void CreditPopup(GameObject obj)
	{

		GameObject obj_Frame = Ui_Link.instance.m_Popup_Frame; // 팝업 Frame
		GameObject obj_Credit = Ui_Link.instance.m_Popup_Credit; // 크래딧
		obj_Credit.SetActive (true);
		// The options panel is set on the template's CreditInfo before it is cloned.
		obj_Credit.GetComponent<CreditInfo>().SetOptionFrame(obj);
		if (obj_Credit == null) return;
		GameObject obj_Back = (GameObject)Instantiate(obj_Credit, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
		obj_Back.transform.parent = obj_Frame.transform;
		obj_Back.transform.localPosition = obj_Credit.gameObject.transform.localPosition;
		obj_Back.transform.localScale = obj_Credit.gameObject.transform.localScale;
		Ui_Link.instance.Set_Popup_Card(obj_Back);
		// The back button gets both the credits clone and the options panel, so it knows what to
		// close and what to return to.
		obj_Back.GetComponent<CreditInfo>().objBackBtn.GetComponent<Credit_Out_Button>().SetObjCredit (obj_Back, obj);
		// The back key state is set to CREDIT, and its target object is the back button rather
		// than the panel.
		AndroidBackBtnManager.instance.SetAndroidBackState (AndroidBackBtnManager.ANDROIDBACKINDEX.CREDIT);
		AndroidBackBtnManager.instance.SetParentObj (obj_Back.GetComponent<CreditInfo>().objBackBtn);
	}

 	// 랭크샵 시간 체크
 	public void RankShopTimeInfo(Popup_Mode_Style Popup_Mode)
 	{
 		GameObject obj_Frame = Ui_Link.instance.m_Popup_Frame; // 팝업 Frame
 		GameObject obj_Time_Info = Ui_Link.instance.m_Popup_Info_Time_Frame; // 시간 Frame
 		if (obj_Time_Info == null) return;
 		GameObject obj_Back = (GameObject)Instantiate(obj_Time_Info, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f));
 		obj_Back.SetActive (true);
 		obj_Back.transform.parent = obj_Frame.transform;
 		obj_Back.transform.localPosition = obj_Time_Info.gameObject.transform.localPosition;
 		obj_Back.transform.localScale = obj_Time_Info.gameObject.transform.localScale;
 		
 		Transform[] popup_back = obj_Back.GetComponentsInChildren<Transform>();
 		foreach (Transform t in popup_back) 
 		{
            if (t.name == "_info") {
 				LocalizeManager.instance.SetLocalTextKey(t.gameObject, String_Define.T_String.TB_RANKSHOP_TIMER_INFO);
            } else if (t.name == "_time") {
                // The label is filled with the current text at once, so it is not empty until the
                // timer's next update, and is then passed to TimerManager as the popup's display
                // object.
                t.gameObject.GetComponent<UILabel>().text = TimerManager.instance.GetDisPlayTime();
                TimerManager.instance.SetPopupTimerDisplayObj(t.gameObject);
 			}
 		}
 		
 		// The mode and one-button back style are set after the labels are filled but before the
 		// card is registered.
 		SetModeStyle(Popup_Mode);
 		SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);

 		Ui_Link.instance.Set_Popup_Card(obj_Back);
 	}

	/// <summary>
	/// Returns the mode last stored by SetModeStyle, which the builders above set for their popups.
	/// </summary>
	public Popup_Mode_Style GetModeStyle()
	{
		return m_Mode_Style;
	}
	
	public void SetModeStyle(Popup_Mode_Style mode)
	{
		m_Mode_Style = mode;
	}
	
	/// <summary>
	/// Returns the back style last stored by SetPopupBackStyle, one button or two, for code that
	/// reacts to the open popup.
	/// </summary>
	public POPUPBACKSTYLE GetPopupBackType()
	{
		return m_PopupBack_Style;
	}
	
	public void SetPopupBackStyle(POPUPBACKSTYLE style)
	{
		m_PopupBack_Style = style;
	}
}
