/*
 * Sends a request that adds an effect to a skill chosen by static id with a given pay type, and
 * handles the server's JSON reply. InvestSkillPacketSendMessage stores the skill id and pay type
 * in fields because ReceivePacket does not carry them. ReceiveMessage reads them back to look up
 * the skill's table row, report the spent cost and start the skill-up effect. Only the latest send
 * is remembered, so a second send before the reply changes what the first reply is matched with.
 */
using UnityEngine;


public class InvestSkillPacket : MonoBehaviour
{
	private class SendPacket
	{
		public long iCommandTime;           // 현재 클라이언트 시간
		public int iStaticSkillId;
		public int iPayType;
	}
	
	private class ReceivePacket
	{
		public int iErrorCode;
		public int iAddSkillEffect;
		public string szErrorMsg = string.Empty;
		
		public UserManager.UserDto user = new UserManager.UserDto();
	}
	
	/// <summary>
	/// False from each send until a reply with error code zero arrives, and false again after an
	/// error reply.
	/// </summary>
	private bool m_bReceiveSuccessFlag;
	private int m_Select_Skill_Number;
	private int m_iPayType;
	
	private static InvestSkillPacket s_Instance = null;
	
	public static InvestSkillPacket instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(InvestSkillPacket)) as InvestSkillPacket;
				
				if (s_Instance == null)
				{
					var obj = new GameObject("InvestSkillPacket");
					s_Instance = obj.AddComponent(typeof(InvestSkillPacket)) as InvestSkillPacket;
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
	/// Picks the transport from SettingManager.GetPostUse: when it is false the packet is
	/// serialized to a JSON string with JsonFx, otherwise the object itself is handed over.
	/// </summary>
	public void InvestSkillPacketSendMessage(int iSelectedSkillId, int iPayType)
	{
		SendPacket oSendPacket = new SendPacket();
		oSendPacket.iCommandTime = UserManager.instance.GetCommandTime();
		oSendPacket.iStaticSkillId = iSelectedSkillId;
		oSendPacket.iPayType = iPayType;
		m_Select_Skill_Number = iSelectedSkillId;
		m_iPayType = iPayType;
		
		if(!SettingManager.instance.GetPostUse ()) {
			string strMessage = JsonFx.Json.JsonWriter.Serialize(oSendPacket);
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.INVEST_ADD_SKILL_EFFECT, strMessage);
		}
		else {
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.INVEST_ADD_SKILL_EFFECT, oSendPacket);
		}
		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket oReceivePacket = JsonFx.Json.JsonReader.Deserialize <ReceivePacket>(strMessage);

		if (oReceivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;
			UserManager.instance.UserInfoValue = oReceivePacket.user;
			
			UserSkillTable oData = TableManager.instance.GetUserSkillTableOnStaticId(m_Select_Skill_Number);
			// Event label built as type, underscore, file name; a skill with iSkillType 3 and
			// szFilename "fire" gives "3_fire".
			string tstring = oData.iSkillType.ToString() + "_" + oData.szFilename;
			
			// Pay type 1 reports the gem cost and 0 the FP cost, both negated, so an iCostGem of
			// 50 is sent as -50. Any other pay type reports nothing but still plays the effect.
			if(m_iPayType == 1)
			{
				//1 : Gem_Sink
				//2 : Skill
				//3.Add_SkillEffect
				//4 : 사용한 스킬(i.e. aggrSkill_up, potion_cool_up)
				//5 : 사용한 젬량
				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Skill, KontagentManager.ST3INDEX.Add_SkillEffect, tstring, oData.iCostGem * -1);
			}
			else if(m_iPayType == 0)
			{
				//1 : FP_Sink
				//2 : Skill
				//3 : Add_SkillEffect
				//4 : 사용한 스킬(i.e. aggrSkill_up, potion_cool_up)
				//5 : 사용한 FP량
				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.FP_Sink, KontagentManager.ST2INDEX.Skill, KontagentManager.ST3INDEX.Add_SkillEffect, tstring, oData.iCostFP * -1);
			}
			
			StartCoroutine(SkillTreeManager.instance.Skill_Up_Effect(m_Select_Skill_Number, oReceivePacket.iAddSkillEffect));
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(oReceivePacket.iErrorCode);
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
