/*
 * Handles the server's reply to a batch of commands that other packet classes have added with
 * addPackPacket or addPackPostPacket; this class sends nothing itself. The top-level error code
 * decides the success flag and which branch runs. On success it applies quests when they are
 * running, refreshes quest UI and checks finished quests in the normal state, and refreshes the
 * tutorial unless the game is in MODIFY. It then reports the first per-command error it finds.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class PackPacket : MonoBehaviour
{
	private bool		m_bReceiveSuccessFlag;

	private static PackPacket	s_Instance = null;
	public static PackPacket	instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PackPacket)) as PackPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("PackPacket");
					s_Instance = obj.AddComponent(typeof(PackPacket)) as PackPacket;
				}
			}
			return s_Instance;
		}
	}
	//==============================================================================

	//==============================================================================
	void			OnApplicationQuit()
	{
		s_Instance = null;
	}
	//==============================================================================
	void			Awake()
	{
		DontDestroyOnLoad(this);
		// The flag starts false and changes only through a reply or SetReceiveSuccessFlag.
		m_bReceiveSuccessFlag = false;
	}
	//==============================================================================
	public void		ReceiveMessage(string strMessage)
	{
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag = true;

			// 퀘스트 시작이면 적용
			if (NetProcManager.instance.QuestRunStateValue == true)
			{
				List<QuestManager.QuestDto>	quest_info_list = receive_packet.quest_list;
				QuestManager.instance.Setting_AllQuest(quest_info_list);
			 }

			if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
			{
				Game_Ui_Controller.instance.RefreshQuest();
				QuestManager.instance.CheckFinishQuest();
			}

			// The tutorial is refreshed only when tutorial mode is on and the game is not in the
			// MODIFY state.
			if (Tutorial.instance.Tutorial_Mode_Flag() == true)
			{
				if (GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.MODIFY)
					Tutorial.instance.RefreshTutorialMode();
			}

			// Only the first failed command in the batch is reported. For result codes 0, 5, 7
			// only 5 is shown. The overall success flag stays true even when some commands failed.
			foreach(ResultInfo result_info in receive_packet.result_list)
			{
				if (result_info.iErrorCode != 0)
				{
					SysComManager.instance.ViewErrorCheck(result_info.iErrorCode);
					break;
				}
			}
		}
		else
		{
			m_bReceiveSuccessFlag = false;
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
		}
	}
	//==============================================================================
	public bool	GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
	//==============================================================================
	public void	SetReceiveSuccessFlag(bool bFlag)
	{
		// This is the only way to reset the flag from outside, since no send in this class clears
		// it.
		m_bReceiveSuccessFlag = bFlag;
	}
	//==============================================================================
	class ReceivePacket
	{
		public int				iErrorCode			= 0;
		/// <summary>
		/// Unlike the other reply classes, the message defaults to null rather than an empty
		/// string.
		/// </summary>
		public string			szErrorMsg			= null;
		public List<ResultInfo>	result_list			= new List<ResultInfo>();
		public List<QuestManager.QuestDto>	quest_list	= new List<QuestManager.QuestDto>();
	}
	//==============================================================================
	class ResultInfo
	{
		/// <summary>
		/// One entry per batched command; only its error code is read here, and the building, unit
		/// and item payloads are not used in this class.
		/// </summary>
		public int						iErrorCode;
		public BuildingManager.BuildingDto	building = new BuildingManager.BuildingDto();
		public ArmyManager.UnitDto			unit = new ArmyManager.UnitDto();
		public ItemManager.ItemDto 			item = new ItemManager.ItemDto();
		public string					szErrorMsg			= string.Empty;
	}
	//==============================================================================
}
