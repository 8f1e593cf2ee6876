/*
 * Sends an inventory action (install, uninstall or sell) for one server item and applies the
 * follow-up work on the reply. The send remembers the item ID and action and hands the static item
 * ID and action to the item analysis call. It then queues an ITEMIVEN message and clears both its
 * own flag and ItemsInfoPacket's. On error code 0, a sale made from the item inventory screen
 * removes the item from the inventory and the scroll view and refreshes the item buttons. Every
 * success then requests fresh item info through ItemsInfoPacket and, while quests are running,
 * replaces the quest list from the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
public class ItemInvenFuncPacket : MonoBehaviour {

	/// <summary>
	/// The numeric values are what the server receives: INSTALL 0, UNISTALL 1, SELL 2, NONE 3.
	/// </summary>
	public enum	INSTALL_STATE
	{
		INSTALL = 0,
		UNISTALL,
		SELL,				// 판매
		NONE,
	};
	
	// Static singleton property
	private static ItemInvenFuncPacket s_Instance = null;
	public static ItemInvenFuncPacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (ItemInvenFuncPacket)) as ItemInvenFuncPacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("ItemInvenFuncPacket");
				    s_Instance = obj.AddComponent(typeof (ItemInvenFuncPacket)) as ItemInvenFuncPacket;
				}
			}
			
	        return s_Instance;
	    }
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	
	private void    Awake()
	{
		DontDestroyOnLoad(this);		
		m_bReceiveSuccessFlag = false;
		
	}

	public void		ItemInvenFuncPacketSendMessage( int	iStaticItemId , long lServerItemId, INSTALL_STATE eItemInstallState )
	{
		SendPacket sendPacket = new SendPacket();
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		sendPacket.iItemId = lServerItemId;
		// The enum is sent as its integer, so SELL goes out as 2.
		sendPacket.iItemInventoryFunction = (int)eItemInstallState;
		
		// Saved for ReceiveMessage, which uses them to handle a sale. A second send before the
		// reply overwrites them.
		m_SellItemId = lServerItemId;
		m_ItemInstallState = eItemInstallState;
		KontagentManager.instance.KontagentItemAnalize( iStaticItemId, (int) eItemInstallState);
			
		
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);		
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.ITEMIVEN , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.ITEMIVEN , sendPacket );
		}
		
		// Clearing ItemsInfoPacket's flag here keeps anyone polling it waiting until the item info
		// request sent after this reply succeeds.
		ItemsInfoPacket.instance.SetReceiveSuccessFlag( false );
		
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
			// Sale handling runs only when the game state is VIEW_ITEM_INVENTORY and the last
			// action sent was SELL. Installs and uninstalls go straight to the item info request.
			if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY && m_ItemInstallState == INSTALL_STATE.SELL )	//판매 시
			{
				Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL_CHECK, 0L );	
				
				// Removal uses the server item ID saved at send time. The inventory entry is
				// deleted first, then the scroll grid is redrawn without it, then the buttons for
				// the current tab are reset.
				ItemManager.instance.DeleteItemInven( m_SellItemId );											//아이템 인벤토리에서 삭제
				Ui_Link.instance.m_Item_Scroll_Grid.GetComponent<Item_Scroll_Grid>().ReView(m_SellItemId);		//스크롤 뷰에서	삭제
				Game_Ui_Controller.instance.Set_Item_Button_Setting( (Game_Ui_Controller.ITEM_TAB) Game_Ui_Controller.instance.Get_Item_Tab_Push_Number() );	//판매 후 아이템 버튼 설정
			}
			// Sent on every successful reply, sales included, so ItemManager is refilled from the
			// server.
			ItemsInfoPacket.instance.ItemsInfoPacketSendMessage();	//장착하거나 해제하면 바로 보내는 패킷
			
			// The quest list from this reply replaces all quests. The quest UI is refreshed only
			// in the NORMAL state.
			if( NetProcManager.instance.QuestRunStateValue )//아이템 장착시 퀘스트가 완료가 되면 실시간으로 갱신되게 처리
			{
				List<QuestManager.QuestDto>		QuestList = receivePacket.quest_list;
				QuestManager.instance.Setting_AllQuest( QuestList );
			
				if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL )
				{
					Game_Ui_Controller.instance.RefreshQuest();
				}
			}
        // Called on the success path only.
        SysComManager.instance.HideDelayFrame( null );
		}
		else
		{
			SysComManager.instance.ViewErrorCheck( receivePacket.iErrorCode );
			m_bReceiveSuccessFlag = false;
		}		
	}
	   
	public bool		GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	
	//====================================================================================
	// Private Component 
	// DRATADEX Magnage -> SendPacket -> ReceivePacket
	//====================================================================================		
	class SendPacket
	{
		public long 	iCommandTime;
		public long		iItemId;
		/// <summary>
		/// Always overwritten by the send method, so this default is never what gets sent.
		/// </summary>
		public int		iItemInventoryFunction = (int)INSTALL_STATE.UNISTALL;
	}
		
	// 리시브 패킷 구조
	class ReceivePacket
	{		
		public int  	iErrorCode;
		public string 	szErrorMsg = string.Empty;			
		public ItemManager.ItemDto		item = new ItemManager.ItemDto();
		public List<QuestManager.QuestDto>		quest_list = new List<QuestManager.QuestDto>();
	}
	//====================================================================================
	
	bool m_bReceiveSuccessFlag;
	
	long					m_SellItemId; 		//판매 아이템 ID;
	INSTALL_STATE			m_ItemInstallState;	//장착 상태
	
}
