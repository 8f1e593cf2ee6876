/*
 * Keeps the player's learned magic and equip slot data in one component that persists across
 * scenes and is reached through a singleton found or created on first use. AddMagicList either
 * adds a magic or raises its mastery, and Set_Plus_Magic_Equip_Box appends an empty box to the
 * first slot group and renumbers that group.
 */
using UnityEngine;
using System.Collections.Generic;


public class MagicManager : MonoBehaviour{
	private static MagicManager s_Instance = null;
	public static MagicManager instance {
		get{
			// Looks for a component already in the scene first, and creates a new GameObject to
			// hold one only when none is found.
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(MagicManager)) as MagicManager;
				if (s_Instance == null){
					GameObject obj = new GameObject("MagicManager");
					s_Instance =  obj.AddComponent(typeof(MagicManager)) as MagicManager;
				}
			}
			return s_Instance;
		}
	}

	public enum MAGIC_TYPE
	{
		NONE,
		ATTACK,
		BUFF,
		SUMMON,
		CURSE,
		HEAL,
		TEMP,
		COPY,
		INFLUENCE,
		ISOLATION,
		BIND,
		UNDEAD,
		DOWNHEAL,
	};

	public class MagicDto
	{
		public int			iStaticMagicId;
		public int			iMagicMastery;
	};

	public class EquipMagicSlotDto
	{
		public int 					iEquipSlotType;
		public List<EquipMagic> 	equipMagic_list = new List<EquipMagic>();
	};

	public class EquipMagic
	{
		public int			iMagicEquipSlotIdx;
		public int			iStaticMagicId;
	};

	public List<MagicDto> m_MagicInfoList = new List<MagicDto>();
	public List<EquipMagicSlotDto> m_EquipMagicSlotInfoList = new List<EquipMagicSlotDto>();

	void OnApplicationQuit(){
		// Drops the cached reference so a later access searches or creates again instead of using
		// a component that is being torn down.
		s_Instance = null;
	}

	void Awake(){
		// Keeps the manager alive across scene loads so both lists survive.
		DontDestroyOnLoad (this);
	}

	public List<MagicDto> GetMagicInfoList(){
		return m_MagicInfoList;
	}

	public List<EquipMagicSlotDto> GetEquipMagicSlotInfoList(){
		return m_EquipMagicSlotInfoList;
	}

	public void AddMagicList( int iStaticId )
	{
		bool isHaveMagic = false;
		// Every entry with a matching id gets its mastery raised. For example, calling this twice
		// with id 5 leaves one entry whose mastery is 1.
		foreach (MagicDto magic in m_MagicInfoList)
		{
			if (magic.iStaticMagicId == iStaticId) {
				magic.iMagicMastery += 1;
				isHaveMagic = true;
			}
		}
		if (isHaveMagic == false) {
			MagicDto magic = new MagicDto ();
			magic.iStaticMagicId = iStaticId;
			magic.iMagicMastery = 0;
			m_MagicInfoList.Add(magic);
		}
			


	}

	public void Send_Magic_Equip_Packet_Server(){
		
	}

	public void Set_Plus_Magic_Equip_Box(){
		EquipMagic new_equipMagic = new EquipMagic ();
		// Requires at least one slot group in m_EquipMagicSlotInfoList. The new box holds -1
		// instead of a magic id, and the loop below replaces this index anyway.
		new_equipMagic.iMagicEquipSlotIdx = m_EquipMagicSlotInfoList[0].equipMagic_list.Count+1;
		new_equipMagic.iStaticMagicId = -1;
		m_EquipMagicSlotInfoList[0].equipMagic_list.Add (new_equipMagic);

		// Renumbers every box from zero in list order, so three boxes end up with indices 0, 1 and
		// 2.
		for(int i=0;i<m_EquipMagicSlotInfoList[0].equipMagic_list.Count;i++){
			m_EquipMagicSlotInfoList [0].equipMagic_list [i].iMagicEquipSlotIdx = i;
		}
	}
}
