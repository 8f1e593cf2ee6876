/*
 * Fetches the full item inventory from the server and hands it to ItemManager. The send queues an
 * ITEMSINFO message with the command time and clears the success flag. On error code 0,
 * ReceiveMessage sets the flag and passes itemInventory to SetItemInfoReceiveOnServer. Otherwise
 * it reports the code through ViewErrorCheck. ItemInvenFuncPacket clears this flag when it sends
 * and triggers this request after its own successful reply, so a true flag there means the
 * inventory was reloaded.
 */
using UnityEngine;
using JsonFx.Json;
public class ItemsInfoPacket : MonoBehaviour {
	
	// Static singleton property
	private static ItemsInfoPacket s_Instance = null;
	public static ItemsInfoPacket instance
	{
	    get
		{
	        if (s_Instance == null)
			{
	            s_Instance = FindObjectOfType(typeof (ItemsInfoPacket)) as ItemsInfoPacket;
			    if (s_Instance == null)
				{
					GameObject obj = new GameObject("ItemsInfoPacket");
				    s_Instance = obj.AddComponent(typeof (ItemsInfoPacket)) as ItemsInfoPacket;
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

	public void		ItemsInfoPacketSendMessage()
	{
		SendPacket sendPacket = new SendPacket();
		sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		
		if( !SettingManager.instance.GetPostUse() )
		{
			var jsonString = JsonWriter.Serialize(sendPacket);
		    NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.ITEMSINFO , jsonString );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.ITEMSINFO , sendPacket );
		}
		
		// False from here until a code-0 reply has been applied.
		m_bReceiveSuccessFlag = false;		
	}
	
	public void		ReceiveMessage( string strMessage )
	{
		ReceivePacket receivePacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if( receivePacket.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;
			// The flag is set before the inventory is applied, but both happen within this one
			// call.
			ItemManager.instance.SetItemInfoReceiveOnServer( receivePacket.itemInventory );		//서버에서 받은 아이템 정보 셋팅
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
	
	
	/// <summary>
	/// Used by ItemInvenFuncPacket to mark the inventory stale as soon as an item action is sent.
	/// </summary>
	public void		SetReceiveSuccessFlag( bool bReceiveSuccessFlag )
	{
		m_bReceiveSuccessFlag = bReceiveSuccessFlag;
	}
	
	//====================================================================================
	// Private Component 
	// DRATADEX Magnage -> SendPacket -> ReceivePacket
	//====================================================================================		
	class SendPacket
	{
		public long 	iCommandTime;
	}
		
	// 리시브 패킷 구조
	class ReceivePacket
	{		
		public int  	iErrorCode;
		public string 	szErrorMsg = string.Empty;	
		
		/// <summary>
		/// Starts as an empty DTO rather than null.
		/// </summary>
		public ItemManager.ItemInventoryDto		itemInventory = new ItemManager.ItemInventoryDto();
	}
	//====================================================================================
	
	bool m_bReceiveSuccessFlag;
	
	
}
