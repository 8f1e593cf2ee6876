/*
 * Requests an item slot expansion and applies the result locally. The send step takes
 * SettingManager's current maximum plus the add count, remembers the sum in NextSlotNumber and
 * queues an EXPANSION_ITEM_SLOT message. On error code 0 the stored maximum becomes that number,
 * the slot gem cost is deducted in the UI, a success notice opens and a gem spend event is
 * reported. Any other code shows the gem shortage popup.
 */
using UnityEngine;
using JsonFx.Json;
public class ItemExpansionSlotPacket : MonoBehaviour {
	
	// Static singleton property
	private static ItemExpansionSlotPacket s_Instance = null;
	public static ItemExpansionSlotPacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (ItemExpansionSlotPacket)) as ItemExpansionSlotPacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("ItemExpansionSlotPacket");
				    s_Instance = obj.AddComponent(typeof (ItemExpansionSlotPacket)) as ItemExpansionSlotPacket;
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

	public void		ItemExpansionSlotPacketSendMessage()
	{
		SendPacket sendPacket = new SendPacket();
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		
		// Example: a current maximum of 20 with an add count of 5 gives 25. The maximum itself is
		// not changed until a successful reply arrives.
		NextSlotNumber = SettingManager.instance.m_iNowMaxItemSlot + SettingManager.instance.m_iAddSlotCnt;
		
		sendPacket.iNextItemSlotNumber = NextSlotNumber;	//마지막에 적용 할 아이템의 갯수
		
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.EXPANSION_ITEM_SLOT , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.EXPANSION_ITEM_SLOT , sendPacket );
		}
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
			// Uses the value saved at send time, since the reply carries only an error code and a
			// message.
			SettingManager.instance.m_iNowMaxItemSlot = NextSlotNumber;
			// The gem cost deducted here and the one reported below both come from m_iAddSlotGem
			// at reply time.
			Game_Ui_Controller.instance.SetMinusGem(SettingManager.instance.m_iAddSlotGem);
			Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS, 0L );
			// The gem amount is negated so the event records a spend: a cost of 10 is sent as -10,
			// together with the new slot count.
			KontagentManager.instance.CallC2SKontagentEvent( KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Slot_Expand, KontagentManager.ST3INDEX.Item_Slot, NextSlotNumber, SettingManager.instance.m_iAddSlotGem * -1 );		//슬롯 확장 시
		}
		else
		{
			// Every nonzero error code is shown as the gem shortage popup here. The code is not
			// passed to ViewErrorCheck.
			Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0 );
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
		public int		iNextItemSlotNumber;
		
	}
		
	// 리시브 패킷 구조
	class ReceivePacket
	{		
		public int  	iErrorCode;
		public string 	szErrorMsg = string.Empty;	
	}
	
	//====================================================================================
	
	bool m_bReceiveSuccessFlag;
    
    /// <summary>
    /// Target slot count, set at send time and read back when the reply arrives.
    /// </summary>
    int NextSlotNumber;
	
}
