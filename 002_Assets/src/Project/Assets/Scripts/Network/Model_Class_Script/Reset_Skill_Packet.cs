/*
 * Requests a reset of the user's skill points and applies the server's reply. On success, the
 * returned skill inventory and user replace the local ones. The skill frame is then closed, its
 * equip list saved and rebuilt for the selected tab, and the mage tower's new-skill flag
 * recomputed. A gem-sink event is reported with the reset cost from SettingManager negated. On
 * failure, the error code goes to SysComManager.ViewErrorCheck.
 */
using UnityEngine;

public class ResetSkillPacket : MonoBehaviour
{
	private class SendPacket
	{
		public long iCommandTime;           // 현재 클라이언트 시간
	}
	
	private class ReceivePacket
	{
		public int iErrorCode;
		public string szErrorMsg = string.Empty;
		
		public SkillTreeUserManager.SkillInventoryDto skillInventory = new SkillTreeUserManager.SkillInventoryDto();
		public UserManager.UserDto user = new UserManager.UserDto();
	}
	
	private bool m_bReceiveSuccessFlag;
	
	private static ResetSkillPacket s_Instance = null;
	
	public static ResetSkillPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ResetSkillPacket)) as ResetSkillPacket;
				
				if (s_Instance == null)
				{
					var obj = new GameObject("ResetSkillPacket");
					s_Instance = obj.AddComponent(typeof(ResetSkillPacket)) as ResetSkillPacket;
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
	/// The request carries only the client command time, so nothing about the skills themselves is
	/// sent.
	/// </summary>
	public void ResetSkillPacketSendMessage()
	{
		SendPacket oSendPacket = new SendPacket();
		oSendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		
		if(!SettingManager.instance.GetPostUse ()) {
			string strMessage = JsonFx.Json.JsonWriter.Serialize(oSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.RESET_SKILL_POINT, strMessage);
		}
		else {
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.RESET_SKILL_POINT, oSendPacket);
		}
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket oReceivePacket = JsonFx.Json.JsonReader.Deserialize <ReceivePacket>(strMessage);

		if (oReceivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			
			// Inventory and user are stored before the frame is closed and recreated, so the
			// rebuild runs after the reset data is in place.
			SkillTreeUserManager.instance.SetSkillInfoReceiveOnServer(oReceivePacket.skillInventory);
			UserManager.instance.UserInfoValue = oReceivePacket.user;
			
			SkillTreeManager.instance.Close_Skill_Frame();
			SkillTreeManager.instance.Setting_Save_EquipList();
			SkillTreeManager.instance.Create_Skill_System(SkillTreeManager.instance.GetSelectTabType());
			
			GameObject MageTower = NormalGameManager.instance.GetMageTower();
			// Any positive point count turns the ready flag on, while 0 or less turns it off; a
			// reset that leaves 3 points sets it true.
			int iSkillPoint = MageTower.GetComponent<MageTowerObject>().SkillPointCheck();
			
			if(iSkillPoint > 0)
				MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(true);
			else
				MageTower.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(false);
			
			//ST2 : Skill
			//ST3 : Reset_SkillPoint
			//N : Reset_SkillPoint
			//D : 초기화에 사용한 젬의 양
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Skill, KontagentManager.ST3INDEX.Reset_SkillPoint, KontagentManager.N_INDEX.Reset_SkillPoint, SettingManager.instance.m_iSkillPointResetCost * -1);
		}
		else
		{
			// The flag was already cleared at send; setting it again keeps it false whatever
			// earlier reply came before.
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(oReceivePacket.iErrorCode);
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
