/*
 * Requests the player's skill inventory from the server and stores the reply in
 * SkillTreeUserManager. The send queues the request and clears the success flag. A reply with
 * error code 0 sets the flag, stores the inventory and sets the mage tower's new-skill marker. Any
 * other code leaves the flag false and shows the error.
 */
using UnityEngine;
using JsonFx.Json;

public class SkillInfoPacket : MonoBehaviour
{
	private bool m_bReceiveSuccessFlag;
	
	
	private class SendPacket
	{
		public long iCommandTime;
	}
	
	private class ReceivePacket
	{
		public int iErrorCode = 0;
		public string szErrorMsg = string.Empty;
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
	}
	
	private static SkillInfoPacket s_Instance = null;
	public static SkillInfoPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SkillInfoPacket)) as SkillInfoPacket;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("SkillInfoPacket");
					s_Instance = container.AddComponent(typeof(SkillInfoPacket)) as SkillInfoPacket;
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
	/// <summary>
	/// The packet carries only the command time. It is queued as JSON text when the post setting is
	/// off, or as an object when it is on.
	/// </summary>
	public void SkillInfoPacketSendMessage()
	{
		SendPacket kPacket = new SendPacket();
		kPacket.iCommandTime = UserManager.instance.GetCommandTime();

		if(!SettingManager.instance.GetPostUse())
		{
			string szMessage = JsonWriter.Serialize(kPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SKILL_INFO, szMessage);
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SKILL_INFO, kPacket);
		}

		m_bReceiveSuccessFlag = false;

	}

	public void ReceiveMessage(string strMessage )
	{
		ReceivePacket newPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if(newPacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			foreach (SkillTreeUserManager.SkillDto list in newPacket.skillInventory.skill_list)
			{
			}
			
			foreach( SkillTreeUserManager.EquipSkillSlotDto list in newPacket.skillInventory.equipSkillSlot_list)
			{
			}

			// The inventory must be stored before SkillPointCheck below runs, so the marker
			// reflects the reply.
			SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(newPacket.skillInventory);

			GameObject MageTower = NormalGameManager.instance.GetMageTower();
			
			int SkillPoint = MageTower.GetComponent<MageTowerObject>().SkillPointCheck();
			// The marker is set on only when the point count is positive; zero or less turns it
			// off.
			if(SkillPoint > 0)
			{
				MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(true);
			}
			else
			{
				MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(false);
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(newPacket.iErrorCode);
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
