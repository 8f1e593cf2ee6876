/*
 * Sends a list of items to the server under the TS_MOD_ITEM message and records only whether the
 * reply succeeded. The reply carries no data. Success sets the flag, while failure shows the error
 * and clears the flag. No client item state is changed here.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class TestItemPacket : MonoBehaviour
{
	private bool m_bReceiveSuccessFlag;
		
	
	private class SendPacket
	{
		public long iCommandTime;
		/// <summary>
		/// The list passed to TestItemPacketSendMessage replaces this default, so the caller's list
		/// object is what gets serialized or queued.
		/// </summary>
		public List<ItemManager.ItemDto> item_list = new List<ItemManager.ItemDto>();
	}
	
	private class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
	}
	
	private static TestItemPacket s_Instance = null;
	public static TestItemPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(TestItemPacket)) as TestItemPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("TestItemPacket");
					s_Instance = container.AddComponent(typeof(TestItemPacket)) as TestItemPacket;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	public void TestItemPacketSendMessage(List<ItemManager.ItemDto> listItemDto)
	{
		SendPacket kPacket = new SendPacket();
		kPacket.iCommandTime = UserManager.instance.GetCommandTime();
		kPacket.item_list = listItemDto;

		// When the post setting is off the packet is sent as a JSON string; when it is on, the
		// object itself is queued.
		if(!SettingManager.instance.GetPostUse())
		{
			string szMessage = JsonWriter.Serialize(kPacket);
			
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.TS_MOD_ITEM, szMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.TS_MOD_ITEM, kPacket);
		}
		m_bReceiveSuccessFlag = false;
	}

	public void ReceiveMessage(string strMessage )
	{
		ReceivePacket newPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		// Error code 0 is the only success case, and the flag is the only effect.
		if(newPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
		}
		else
		{
			SysComManager.instance.ViewErrorCheck(newPacket.iErrorCode);
			m_bReceiveSuccessFlag = false;
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
