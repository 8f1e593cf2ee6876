/*
 * Keeps the player's skill inventory as one SkillInventoryDto received from the server and answers
 * queries on it. SetSkillInfoReceiveOnServer replaces the whole inventory. GetSkillStaticInfo and
 * SetSkill_PlusPoint find entries by iStaticSkillId with a linear scan of skill_list, and
 * GetSkillTotalPoint sums iSkillPoint over it. The one instance is reached through the lazy
 * instance property, is kept across scene loads by Awake, and has its static reference cleared
 * when the application quits.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
public class SkillTreeUserManager : MonoBehaviour {

	public enum PAYTYPE
	{
		FP_PAYTYPE = 0,
		GEM_PAYTYPE = 1,

	};

	public class SkillDto
	{
		public int			iStaticSkillId;			// 스킬 아이디
		public int			iSkillPoint;
		public int			iAddSkillEffect;
		
	};

	public class EquipSkillSlotDto : object
	{
		public int iSkillEquipSlotIdx;		// db row id
		public int iStaticSkillId;
	};

	public class SkillInventoryDto
	{
		public List<SkillDto> skill_list	= new List<SkillDto>();
		public List<EquipSkillSlotDto> equipSkillSlot_list = new List<EquipSkillSlotDto>();
	};




	/// <summary>
	/// Starts as an empty inventory, so before server data arrives a lookup returns null and the
	/// total is 0.
	/// </summary>
	private SkillInventoryDto m_SkillInventoryInfo	= new SkillInventoryDto();


	//=== 싱글톤 ==================================================
	private static SkillTreeUserManager s_Instance	= null;

	public static SkillTreeUserManager instance
	{
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(SkillTreeUserManager)) as SkillTreeUserManager;
				
				if (s_Instance == null) {
					GameObject singleton = new GameObject ("SkillTreeUserManager");
					s_Instance = singleton.AddComponent (typeof(SkillTreeUserManager)) as SkillTreeUserManager;
				}
			}
			
			return s_Instance;
		}
	}

	#region Function
	void OnApplicationQuit ()
	{
		s_Instance = null;
	}
	#endregion

	void Awake()
	{
		DontDestroyOnLoad(this);	
	}


	// 서버에서 가저온 SkillTree 정보 세팅.
	public void SetSkillInfoReceiveOnServer( SkillInventoryDto stSkillInventoryInfo )
	{
		// Keeps the passed object itself rather than a copy; passing null makes the later list
		// scans throw.
		m_SkillInventoryInfo = stSkillInventoryInfo;


	}


	public SkillInventoryDto GetSkillInventoryInfo()
	{
		return m_SkillInventoryInfo;
	}

	// 스킬ID로 SkillDto구해오기.
	public SkillDto GetSkillStaticInfo( int Skill_ID )
	{
		for(int i =0; i<m_SkillInventoryInfo.skill_list.Count; i++)
		{
			if(m_SkillInventoryInfo.skill_list[i].iStaticSkillId == Skill_ID)
			{
				return m_SkillInventoryInfo.skill_list[i];
			}
		}

		return null;
	}


	// 스킬정보에서 찾아서 세팅
	public void SetSkill_PlusPoint( int Skill_ID, int AddSkillEffect)
	{
		for(int i =0; i<m_SkillInventoryInfo.skill_list.Count; i++)
		{
			if(m_SkillInventoryInfo.skill_list[i].iStaticSkillId == Skill_ID)
			{
				// Only raises the value: with 3 stored, passing 5 stores 5 and passing 2 keeps 3.
				// Every entry with the id is updated, not just the first.
				if( m_SkillInventoryInfo.skill_list[i].iAddSkillEffect < AddSkillEffect )
				{
					m_SkillInventoryInfo.skill_list[i].iAddSkillEffect = AddSkillEffect;
				}
			}
		}


	}

	// 현재 적용된 스킬 포인트
	public int GetSkillTotalPoint()
	{
		int iTotalPoint = 0;

		for(int i =0; i<m_SkillInventoryInfo.skill_list.Count; i++)
		{
			iTotalPoint += m_SkillInventoryInfo.skill_list[i].iSkillPoint;
		}

		return iTotalPoint;
	}




}
