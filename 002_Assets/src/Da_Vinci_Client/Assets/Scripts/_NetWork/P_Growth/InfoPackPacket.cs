/*
 * Requests selected parts of the player's data from the server and refreshes local state and the
 * inventory screens. The caller passes a bit set built from InfoPack_Type. ReceiveMessage replaces
 * the user info and the item and unit inventories only when the reply holds them, and always
 * updates the collection flags. It then switches between the army and item inventory views when
 * one of them is open. Errors go to the generic error view.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class InfoPackPacket : MonoBehaviour 
{
	/// <summary>
	/// Values act as bits: 1 user, 2 item, 4 unit, 8 collection. Combined values are their sums,
	/// e.g. USER_UNIT_INFO_5 = 1 + 4 and COLLECTION_ALL_INFO_8 = 1 + 2 + 4 + 8 = 15.
	/// </summary>
	public enum InfoPack_Type
	{
		USER_INFO_1 = 1,
		ITEM_INFO_2 = 2,
		UNIT_INFO_4 = 4,
		USER_ITEM_INFO_3 = 3,
		USER_UNIT_INFO_5 = 5,
		ITEM_UNIT_INFO_6 = 6,
		ALL_INFO_7 = 7,
		COLLECTION_INFO_8 = 8,
		COLLECTION_ALL_INFO_8 = (USER_INFO_1 + ITEM_INFO_2 + UNIT_INFO_4 + COLLECTION_INFO_8)
		
	}
	private bool m_bReceiveSuccessFlag = false;

	private static InfoPackPacket	s_Instance	=	null;
	
	class SendPacket
	{
		public long 			iCommandTime 				= 0;
		/// <summary>
		/// Bit set of requested parts, taken as a plain int from InfoPackPacketSendMessage, so
		/// callers cast the enum.
		/// </summary>
		public int				infoType_bitSet				= 0;
	}
	
	class ReceivePacket
	{
		public int 				iErrorCode						= 0;
		/// <summary>
		/// Both collection flags are passed to UserManager on every successful reply, whatever bits
		/// were requested.
		/// </summary>
		public bool			    bCompleteCollection				= false;
		public bool				bNewCollectionUnit				= false;
		public string			szErrorMsg						= string.Empty;
		public UserManager.UserDto user							= new UserManager.UserDto();
		public ArmyManager.UnitInventoryDto unitInventory		= new ArmyManager.UnitInventoryDto();
		public ItemManager.ItemInventoryDto itemInventory		= new ItemManager.ItemInventoryDto();
		
	}
	
	public static InfoPackPacket instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (InfoPackPacket)) as InfoPackPacket;
				if (s_Instance == null)
				{	
					GameObject container;
					container = new GameObject("InfoPackPacket");
					s_Instance = container.AddComponent(typeof(InfoPackPacket)) as InfoPackPacket;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	// Use this for initialization
	void Awake() 
	{
		DontDestroyOnLoad(this);
		
		m_bReceiveSuccessFlag		= false;
	}

	public void InfoPackPacketSendMessage(int Type)
	{
		SendPacket reqPacket 		= new SendPacket();
		reqPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		reqPacket.infoType_bitSet	= Type;
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string json = JsonWriter.Serialize (reqPacket);	
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.INFO_PACK, json );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.INFO_PACK, reqPacket );
		}
		
		m_bReceiveSuccessFlag   	= false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket	= JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag	= true;
			
			// A user level of 0 or less counts as no user in the reply, and the local user info is
			// kept.
			if( receivePacket.user.iUserLevel > 0 )
			{
				UserManager.instance.UserInfoValue = receivePacket.user;
			}
			
			// Empty lists leave the stored inventory untouched. The equip slot list is only
			// applied together with a non-empty unit list.
			if( receivePacket.itemInventory.item_list.Count > 0 )
			{
				ItemManager.instance.SetItemInfoReceiveOnServer(receivePacket.itemInventory);
			}
			
			if( receivePacket.unitInventory.unit_list.Count > 0 )
			{
				ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(receivePacket.unitInventory.unit_list);
				ArmyManager.instance.SetUnitInfoReceiveOnServer(receivePacket.unitInventory.equipUnitSlot_list);
			}
			
			UserManager.instance.SetCollectionComplete( receivePacket.bCompleteCollection,  receivePacket.bNewCollectionUnit);

			GameStateManager.GAME_STATE iCurrGameState	= GameStateManager.instance.GetGameState();
			// Only the two inventory views react; in any other state the data is updated without
			// UI changes.
			switch( iCurrGameState )
			{
			case GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY:	//사용자 유닛리스트에서 넘어오면 
				Total_Scroll_Manager.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Unit_Setting_EquipImage();
				Game_Ui_Controller.instance.m_N_In_Solider_Bar.gameObject.SetActive( false );
				Game_Ui_Controller.instance.m_N_In_Item_Bar.gameObject.SetActive( true );
				Game_Ui_Controller.instance.m_N_In_Bottom_Unit_Menu.gameObject.SetActive( false );
				Game_Ui_Controller.instance.m_N_In_Bottom_Item_Menu.gameObject.SetActive( true );
				Game_Ui_Controller.instance.Reset_Item_Scroll();

				// A result of 0 or less shows the localized no-card text; anything above hides it.
				int bool_item = Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame(0);
				if( bool_item <= 0 )
				{
					Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey( Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject, String_Define.T_String.TB_NO_CARD );
				}
				else
				{
					Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
				}

				Game_Ui_Controller.instance.Set_Item_Tab_Push_Number(0);
				Game_Ui_Controller.instance.Set_Item_Button_Setting( Game_Ui_Controller.ITEM_TAB.ITEM_TAB_ALL );
				// The state changes to the item inventory before the current equip list is sent
				// back to the server through EquipUnitPacket.
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY );
				List<ArmyManager.EquipUnitSlotDto> listEquipUnitSlotDto = ArmyManager.instance.GetEquipList();
				EquipUnitPacket.instance.EquipUnitPacketSendMessage(listEquipUnitSlotDto);
				break;
			// Coming from the item inventory, the screen switches back to the army view on the
			// sixth hero tab, with the no-card text hidden.
			case GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY:
				Total_Scroll_Manager.instance.Destroy_Card();
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY );
				// Set before the equip list and the hero scroll are built.
				ArmiesInfoPacket.instance.SetMakeSoldierModeFlag(true, 6);
				Total_Scroll_Manager.instance.Setting_Unit_EquipList( ArmyManager.instance.GetUnitInfoEquipList() );
				Total_Scroll_Manager.instance.Create_Inven_Unit_Setting_Equip_Frame(4 );
				Total_Scroll_Manager.instance.Create_Hero_Scroll_Frame(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB );
				Game_Ui_Controller.instance.m_N_In_Solider_Bar.gameObject.SetActive( true );
				Game_Ui_Controller.instance.m_N_In_Item_Bar.gameObject.SetActive( false );
				Game_Ui_Controller.instance.m_N_In_Bottom_Unit_Menu.gameObject.SetActive( true );
				Game_Ui_Controller.instance.m_N_In_Bottom_Item_Menu.gameObject.SetActive( false );
				Game_Ui_Controller.instance.Reset_Hero_Scroll();
				Game_Ui_Controller.instance.Set_Unit_Hero_Tab( Game_Ui_Controller.UNIT_TAB.HERO_6_TAB );
				Game_Ui_Controller.instance.Set_Unit_Button_Setting( Game_Ui_Controller.UNIT_TAB.HERO_6_TAB );
				Game_Ui_Controller.instance.m_N_No_Have_Text.gameObject.SetActive(false);
				break;
			}
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
			
			m_bReceiveSuccessFlag	= false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
