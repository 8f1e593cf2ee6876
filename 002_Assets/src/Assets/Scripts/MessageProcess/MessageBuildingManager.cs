/*
 * Builds and sends a request to move a building to its next construction step, then applies the
 * server's answer. NextBuildStepSendMessage turns the building's current state into a step number
 * and stamps the packet with the user's command time. It then queues the packet either inside a
 * pack batch or as an interrupt message, as JSON text or as an object depending on the post
 * setting. ReceiveMessage decodes the reply and, on error code 0, moves the building's production
 * timing to the server's values and replaces the quest list when quests are running. Any other
 * code is passed to the error display.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class NextBuildStepPacket : MonoBehaviour
{
	private static NextBuildStepPacket	s_Instance = null;
	public static NextBuildStepPacket	instance
	{
		get
		{
			// The instance is resolved lazily: first any existing component in the loaded scenes,
			// and only if none exists a new GameObject carrying a fresh component.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(NextBuildStepPacket)) as NextBuildStepPacket;
				if (s_Instance == null)
				{
					GameObject obj = new GameObject("NextBuildStepPacket");
					s_Instance = obj.AddComponent(typeof(NextBuildStepPacket)) as NextBuildStepPacket;
				}
			}
			return s_Instance;
		}
	}
	//==============================================================================

	//==============================================================================
	void			OnApplicationQuit()
	{
		// Clearing the cached reference on quit means a later access searches the scene again
		// instead of returning the cached component.
		s_Instance = null;
	}
	//==============================================================================
	void			Awake()
	{
		// Keeping the component across scene loads keeps the cached static reference pointing at a
		// live object.
		DontDestroyOnLoad(this);
	}
	//==============================================================================
	public void		NextBuildStepSendMessage(GameObject objNextBuild, bool bPackFlag)
	{
		// The step number comes from the building's current state: BUILD_STEP2 sends 1, WAITING
		// sends 2, and any other state falls through and sends 0.
		int	iBuildStep = 0;
		switch (objNextBuild.GetComponent<BaseBuildObject>().GetBuildState())
		{
			case NormalGameManager.BUILD_STATE.BUILD_STEP2:	iBuildStep = 1;	break;
			case NormalGameManager.BUILD_STATE.WAITING:		iBuildStep = 2;	break;
			default:										break;
		}

		SendPacket	send_packet		= new SendPacket();
		// The same command time is reused below as the local start of production, so the client
		// and the packet agree on the moment.
		send_packet.iCommandTime	= UserManager.instance.GetCommandTime();
		send_packet.iClientBuildingId = objNextBuild.GetComponent<BaseBuildObject>().GetClientBuildId();
		send_packet.iBuildStep		= iBuildStep;

		// With bPackFlag true the command joins a batch under the key "next_build_step", and the
		// batched reply is handled by the pack reply handler. With false it goes out alone as a
		// NEXTBUILDSTEP interrupt. In post mode the object itself is handed over instead of a
		// serialized string.
		if (bPackFlag == true)
		{
			if (SettingManager.instance.GetPostUse() == false)
			{
				string sendPacketMsg	= JsonWriter.Serialize(send_packet);
				NetProcManager.instance.addPackPacket("next_build_step", sendPacketMsg);
			}
			else
			{
				NetProcManager.instance.addPackPostPacket("next_build_step", send_packet);
			}
		}
		else
		{
			if (SettingManager.instance.GetPostUse() == false)
			{
				string sendPacketMsg	= JsonWriter.Serialize(send_packet);
				NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.NEXTBUILDSTEP, sendPacketMsg);
			}
			else
			{
				NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.NEXTBUILDSTEP, send_packet);
			}
		}


		// The state is read again after queuing. If it is still BUILD_STEP2, production starts at
		// once from the command time, for example command time 1000 and iProduceTime 60 give a
		// window of 1000 to 1060.
		if (objNextBuild.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BUILD_STEP2)	// 빌드상태가 건설단계에서 다음 단계로 넘어가는지 체크해주어야 한다는 가정에서 넣어준 코드.
		{
			objNextBuild.GetComponent<BaseBuildObject>().AutoStartProduceOnBuildType(send_packet.iCommandTime, send_packet.iCommandTime + objNextBuild.GetComponent<BaseBuildObject>().GetBuildTableInfo().iProduceTime);
		}
	}
	//==============================================================================
	public void		ReceiveMessage(string strMessage)
	{
		// The reply is decoded into ReceivePacket, so its JSON keys must match that class's field
		// names.
		ReceivePacket	receive_packet = JsonReader.Deserialize<ReceivePacket>(strMessage);
		if (receive_packet.iErrorCode == 0)
		{
			// 생산이 시작되는 경우가 발생하는 경우 서버에서 받은 값을 동기화 한다.
			ReSyncAutoStartProduce(receive_packet);

			// The returned quest list is applied only while the net manager reports quests as
			// running; otherwise it is ignored.
			if (NetProcManager.instance.QuestRunStateValue == true)
			{
				List<QuestManager.QuestDto> quest_info_list = receive_packet.quest_list;
				QuestManager.instance.Setting_AllQuest(quest_info_list);
			}
		}
		else
		{
			// On a nonzero error code only the error is shown; the production already started
			// locally by the send method is left as it is.
			SysComManager.instance.ViewErrorCheck(receive_packet.iErrorCode);
		}
	}
	//==============================================================================
	void ReSyncAutoStartProduce(ReceivePacket stReceivePacket)
	{
		// Every Transform under the holder of buildings still awaiting server data is collected
		// first, including the holder itself. Each one tagged "BaseBuild" whose client id matches
		// the reply is then handled. Because the array is built before the loop, reparenting
		// during the loop does not change what is visited.
		Transform[]	search_objs	= BuildResourceManager.instance.m_objNotReceiveServerInfo.GetComponentsInChildren<Transform>();
		foreach (var child in search_objs)
		{
			if (child.tag == "BaseBuild")
			{
				if (child.GetComponent<BaseBuildObject>().GetClientBuildId() == stReceivePacket.building.iClientBuildingId)
				{
					// Only a completed build restarts production, using the server's begin and end
					// times in place of the local estimate.
					if (stReceivePacket.building.bBuildComplete == true)
					{
						child.GetComponent<BaseBuildObject>().AutoStartProduceOnBuildType(stReceivePacket.building.iBuildingBeginTime, stReceivePacket.building.iBuildingEndTime);
					}

					// 부모 오브젝트 변경
					child.transform.parent = BuildResourceManager.instance.m_objWorldBuild.transform;
				}
			}
		}
	}
	//==============================================================================
	class SendPacket
	{
		/// <summary>
		/// The field names are the JSON keys written by JsonWriter, so renaming a field changes the
		/// message the server receives.
		/// </summary>
		public long			iCommandTime			= 0;
		public long			iClientBuildingId		= 0;
		public long			iBuildStep				= 0;
	}
	//==============================================================================
	class ReceivePacket
	{
		/// <summary>
		/// A nonzero iErrorCode marks a failed request; the building and quest_list fields are read
		/// only when it is 0.
		/// </summary>
		public int				iErrorCode			= 0;
		public string			szErrorMsg			= string.Empty;
		public BuildingManager.BuildingDto	building = new BuildingManager.BuildingDto();
		public List<QuestManager.QuestDto>	quest_list	= new List<QuestManager.QuestDto>();
	}
	//==============================================================================
}
