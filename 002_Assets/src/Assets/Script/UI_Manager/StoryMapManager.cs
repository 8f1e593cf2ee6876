/*
 * Drives the story world map. On entry it shows nodes up to the player's current node, moves the
 * map camera there, puts the balloon on it and may start that node's story. While the map is
 * shown, UpdateProcess runs each frame: it first reports a finished new-node story to the server,
 * then turns taps on open nodes into a selection that moves the balloon. It also builds the stage
 * info panel, the mission reward popup and the drop-item slots, and keeps the selected stage type
 * for the top tabs. Entry state is held in m_iNodeNumber, m_bReBattle and m_bEnterNewNode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryMapManager : MonoBehaviour
{
	//==================================================================================================================
	// Attribute
	//==================================================================================================================
	public enum STORY_STAGE_TYPE
	{
		STORY_MODE = 0,		// 스토리
		EVENT_MODE,			// 이벤트
		HERO_MODE,			// 영웅 시련
		NORMAL_MODE,		// 월드맵 밖
	}

	public GameObject m_objStoryMap;			// 스토리 월드맵 (scenario_map, 노드 Node_1 ~, 월드맵 카메라)
	public GameObject r_objNodeBalloon;			// 노드 위 말풍선 (bt_Box : 스토리/이벤트/영웅 버튼)
	public GameObject r_objStageInfo;			// 스테이지 정보 (StoryInfoBack)
	public GameObject r_objStoryReward;			// 스테이지 미션 보상 (StoryRewardOutButton)

	/// <summary>
	/// Reset to NORMAL_MODE on exit and set through SetStoryStageType when a stage is chosen.
	/// </summary>
	private STORY_STAGE_TYPE m_eStoryStageType = STORY_STAGE_TYPE.NORMAL_MODE;
	private int m_iNodeNumber = 0;				// 월드맵에서 선택한 노드
	/// <summary>
	/// Set from outside through ReBattleValue. EnterStoryMapMode reads it once and clears it, so it
	/// only affects the next entry.
	/// </summary>
	private bool m_bReBattle = false;			// 전투 후 바로 재전투로 들어올 때
	/// <summary>
	/// Set on entry to a new node and consumed by the next UpdateProcess call, which sends the
	/// server packets once.
	/// </summary>
	private bool m_bEnterNewNode = false;		// 새 노드 진입 (노드 스토리 후 서버에 알린다)
	/// <summary>
	/// The single balloon instance; CreateBalloon destroys the previous one before making another.
	/// </summary>
	private GameObject m_objMainBalloon = null;


	//==================================================================================================================
	// Singletone
	//==================================================================================================================
	private static StoryMapManager s_Instance = null;
	/// <summary>
	/// Lazy singleton: it finds an existing component in the scene, or else creates an empty
	/// GameObject with one. A component created this way has none of the inspector references, such
	/// as m_objStoryMap, assigned.
	/// </summary>
	public static StoryMapManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(StoryMapManager)) as StoryMapManager;

				if (s_Instance == null)
				{
					GameObject container = new GameObject("StoryMapManager");
					s_Instance = container.AddComponent(typeof(StoryMapManager)) as StoryMapManager;
				}
			}

			return s_Instance;
		}
	}

	/// <summary>
	/// Clearing the static reference on quit keeps the getter from handing back the destroyed
	/// instance afterwards.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	//==================================================================================================================
	// Story Map Mode
	//==================================================================================================================
	// 월드맵 진입 : 현재 노드에 카메라와 말풍선, 새 노드면 노드 스토리
	public void EnterStoryMapMode()
	{
		// The map always opens at the user's current node, which is the highest open node, not at
		// a node selected during an earlier visit.
		m_iNodeNumber = UserManager.instance.GetNowNodeIdx();

		m_objStoryMap.SetActive(true);
		// The town camera stays disabled while the map is active; ExitStoryMapMode turns it back
		// on through CameraView.
		GameStateManager.instance.m_camWorldMainCamera.enabled = false;

		// 열린 노드 (현재 노드까지) 만 보인다.
		for(int iNode = 1; iNode <= SettingManager.instance.MaxNodeIndexValue; ++iNode)
		{
			// Example: with current node 3 and a maximum of 5, Node_1..Node_3 are shown and Node_4
			// and Node_5 are hidden. Every node from 1 to MaxNodeIndexValue must exist as a child
			// named Node_n, or GetNodeObject throws.
			GetNodeObject(iNode).SetActive(iNode <= m_iNodeNumber);
		}

		// Entry uses SetCameraMoveToNode, while a tap uses SetCameraMoveDummyPos; both take the
		// node's local position.
		StoryMapCameraManager.instance.SetCameraMoveToNode(GetNodeObject(m_iNodeNumber).transform.localPosition);

		CreateBalloon();

		// 재전투로 들어올 때는 노드 스토리를 다음 진입으로 미룬다.
		if(m_bReBattle == false && UserManager.instance.GetStoryInfoOnServer.bNewNode == true)
		{
			// The flag is set even when the node has no opening scene, so the next UpdateProcess
			// still reports the node. The packets are sent there rather than here, after any node
			// story has run.
			m_bEnterNewNode = true;

			StoryNodeTable stNodeTable = TableManager.instance.GetStoryNodeTableOnStaticId(m_iNodeNumber);
			// A value of zero or less means the node has no opening story.
			if(stNodeTable.iStartScene > 0)
			{
				// The return state is set before EnterStory so the story goes back to the map when
				// it ends.
				StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_STORYMAP);
				StoryManager.instance.EnterStory(stNodeTable.iStartScene);
			}
		}

		// Cleared unconditionally, so a re-battle skips the node story only once.
		m_bReBattle = false;
	}

	public void ExitStoryMapMode()
	{
		// Dropping a pending flag here means that leaving the map before the next UpdateProcess
		// sends no enter-node packet.
		m_bEnterNewNode = false;
		m_eStoryStageType = STORY_STAGE_TYPE.NORMAL_MODE;

		SetGameTip(false);

		m_objStoryMap.SetActive(false);
		CameraView();
	}

	// GameStateManager.LateUpdate : VIEW_STORYMAP_MODE 에서 스토리가 없을 때 매 프레임
	public void UpdateProcess()
	{
		// 새 노드 스토리가 끝나면 노드 진입을 알리고 시나리오 정보를 다시 받는다.
		if(m_bEnterNewNode == true)
		{
			// Cleared before sending so the two packets go out only once.
			m_bEnterNewNode = false;

			EnterNodePacket.instance.EnterNodePacketSendMessage(m_iNodeNumber);
			ScenarioInfoPacket.instance.ScenarioInfoPacketSendMessage();
			// Returning here skips touch handling for this frame.
			return;
		}

		// 열린 노드를 터치하면 그 노드를 선택한다.
		if(Input.GetMouseButtonDown(0))
		{
			// RaycastAll returns every collider on the ray in no guaranteed order, and the first
			// hit that matches an open node wins.
			Ray ray = StoryMapCameraManager.instance.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hitArray = Physics.RaycastAll(ray, Mathf.Infinity);

			foreach(RaycastHit hit in hitArray)
			{
				// Only nodes up to the current progress can be picked, the same range that entry
				// shows.
				for(int iNode = 1; iNode <= UserManager.instance.GetNowNodeIdx(); ++iNode)
				{
					if(hit.collider.gameObject == GetNodeObject(iNode))
					{
						SelectNode(iNode);
						return;
					}
				}
			}
		}
	}

	// 마을 카메라로 돌아간다.
	public void CameraView()
	{
		GameStateManager.instance.EnableWorldMainCamera();
	}

	// 스테이지 목록 뒤 터치 영역을 닫는다.
	public void Setting_Collider_ViewSetting()
	{
		Ui_Link.instance.m_Scenario_Scroll_Back.SetActive(false);
	}

	public bool ReBattleValue
	{
		get { return m_bReBattle; }
		set { m_bReBattle = value; }
	}

	//==================================================================================================================
	// Node
	//==================================================================================================================
	public int GetNodeNumber()
	{
		return m_iNodeNumber;
	}

	/// <summary>
	/// Finds Node_n by name under the story map. A missing child makes FindChild return null, and
	/// reading .gameObject then throws NullReferenceException.
	/// </summary>
	private GameObject GetNodeObject(int iNode)
	{
		return m_objStoryMap.transform.FindChild("Node_" + iNode.ToString()).gameObject;
	}

	private void SelectNode(int iNode)
	{
		// Only the local selection changes; UserManager's current node is left alone, so the next
		// EnterStoryMapMode returns to it.
		m_iNodeNumber = iNode;

		StoryMapCameraManager.instance.SetCameraMoveDummyPos(GetNodeObject(m_iNodeNumber).transform.localPosition);

		CreateBalloon();
	}

	//==================================================================================================================
	// Balloon
	//==================================================================================================================
	private void CreateBalloon()
	{
		// Removing the old balloon first keeps exactly one balloon on the map.
		DestroyBalloon();

		GameObject objNode = GetNodeObject(m_iNodeNumber);

		// The spawn position is overwritten right after: the balloon is parented to the node and
		// given the prefab's local position and scale, so it sits relative to the node.
		m_objMainBalloon = Instantiate(r_objNodeBalloon, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		m_objMainBalloon.transform.parent = objNode.transform;
		m_objMainBalloon.transform.localPosition = r_objNodeBalloon.transform.localPosition;
		m_objMainBalloon.transform.localScale = r_objNodeBalloon.transform.localScale;
	}

	/// <summary>
	/// Returns null before the first CreateBalloon and after DestroyBalloon.
	/// </summary>
	public GameObject GetMainBalloonObj()
	{
		return m_objMainBalloon;
	}

	public void DestroyBalloon()
	{
		if(m_objMainBalloon != null)
		{
			Destroy(m_objMainBalloon);
			m_objMainBalloon = null;
		}
	}

	//==================================================================================================================
	// Stage Type, Button, Tip
	//==================================================================================================================
	public void SetStoryStageType(STORY_STAGE_TYPE eType)
	{
		m_eStoryStageType = eType;
	}

	public STORY_STAGE_TYPE GetStoryStageType()
	{
		return m_eStoryStageType;
	}

	// 상단 스토리/영웅/이벤트 탭 중 선택된 탭 표시
	public void SetStoryButton(STORY_STAGE_TYPE eType)
	{
		// Exactly one tab turns white for a matching type; NORMAL_MODE turns all three grey.
		SetTopButtonSelect(Ui_Link.instance.m_SenarioTop_Story, eType == STORY_STAGE_TYPE.STORY_MODE);
		SetTopButtonSelect(Ui_Link.instance.m_SenarioTop_Event, eType == STORY_STAGE_TYPE.EVENT_MODE);
		SetTopButtonSelect(Ui_Link.instance.m_SenarioTop_Hero, eType == STORY_STAGE_TYPE.HERO_MODE);
	}

	private void SetTopButtonSelect(GameObject objTopButton, bool bSelect)
	{
		if(bSelect)
		{
			objTopButton.GetComponent<UILabel>().color = Color.white;
		}
		else
		{
			objTopButton.GetComponent<UILabel>().color = Color.gray;
		}
	}

	public void SetGameTip(bool bFlag)
	{
		Ui_Link.instance.m_Scenario_Tip_Frame.SetActive(bFlag);

		if(bFlag)
		{
			// The tip text comes from TableManager each time the frame is shown, and the localized
			// font is applied after the text is set.
			Ui_Link.instance.m_Scenario_Tip_Text.GetComponent<UILabel>().text = TableManager.instance.GetGameTipString();
			LocalizeManager.instance.SetLaocalizeFont(Ui_Link.instance.m_Scenario_Tip_Text);
		}
	}

	//==================================================================================================================
	// Stage Select
	//==================================================================================================================
	// 스테이지 선택 -> 출전 부대 설정 (FriendListPacket 수신에서 VIEW_STORY_STAGE 로 부대 설정을 연다)
	public void EnterScenarioScrollSelected(STORY_STAGE_TYPE eType, int iStageId)
	{
		// Stage number and type are stored before the state change and the packet, so the setup
		// opened when the friend list arrives can read them.
		StoryManager.instance.SelectStageNumber(iStageId);
		SetStoryStageType(eType);
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORY_STAGE);

		FriendListPacket.instance.FriendListPacketSendMessage(true);
	}

	//==================================================================================================================
	// Stage Info
	//==================================================================================================================
	private GameObject CreateStageInfo()
	{
		// Shared by both stage info builders. It instantiates the info prefab under the stage info
		// frame and registers it with the back-button manager.
		GameObject objInfo = Instantiate(r_objStageInfo, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		objInfo.transform.parent = Ui_Link.instance.m_Scenario_Stage_Info_Frame.transform;
		objInfo.transform.localPosition = r_objStageInfo.transform.localPosition;
		objInfo.transform.localScale = r_objStageInfo.transform.localScale;

		// StoryInfoBack 이 닫는다.
		AndroidBackBtnManager.instance.SetParentObj(objInfo);

		return objInfo;
	}

	public void Create_Stage_Info(int iStageNum)
	{
		StoryStageTable stStageTable = TableManager.instance.GetStoryStageTableOnStaticId(iStageNum);
		GameObject objInfo = CreateStageInfo();

		GameObject objTitle = objInfo.transform.FindChild("_text_title").gameObject;
		// The title reads node, dash, stage part, then the title, where the stage part is iID mod
		// 100. For example, iNode 3 and iID 305 give "3-5 " followed by szTitle.
		objTitle.GetComponent<UILabel>().text = stStageTable.iNode.ToString() + "-" + (stStageTable.iID % 100).ToString() + " " + stStageTable.szTitle;
		LocalizeManager.instance.SetLaocalizeFont(objTitle);

		LocalizeManager.instance.SetLocalTextKey(objInfo.transform.FindChild("_text_drop_title").gameObject, String_Define.T_String.TB_STORY_GET_ITEM_INFO);

		int iDropIdx = GetDropListIdx(stStageTable.iDroplistID);

		// The same drop index feeds both the drop text from Popup_UI_Controller and the item slots
		// below.
		objInfo.transform.FindChild("_text_drop").GetComponent<UILabel>().text = Popup_UI_Controller.instance.Setting_Story_DropList(iDropIdx, 0);
		Setting_Story_DropList(iDropIdx, objInfo.transform.FindChild("Slot_Frame").gameObject);
	}

	public void Create_Event_Stage_Info(StoryManager.StageEventDto stStageEventDto)
	{
		GameObject objInfo = CreateStageInfo();

		GameObject objTitle = objInfo.transform.FindChild("_text_title").gameObject;
		objTitle.GetComponent<UILabel>().text = TableManager.instance.GetEventNameString(stStageEventDto.iStaticStageEventId);
		LocalizeManager.instance.SetLaocalizeFont(objTitle);

		LocalizeManager.instance.SetLocalTextKey(objInfo.transform.FindChild("_text_drop_title").gameObject, String_Define.T_String.TB_STORY_GET_ITEM_INFO);

		// Event stages set no drop text, only slots, and read the event drop table instead of the
		// story one.
		Setting_Story_Event_DropList(GetDropListIdx(stStageEventDto.iDroplistID), objInfo.transform.FindChild("Slot_Frame").gameObject);
	}

	//==================================================================================================================
	// Stage Mission Reward
	//==================================================================================================================
	// 보상 팝업 : 닫기(StoryRewardOutButton)에서 take_reward_stage_mission 을 보낸다.
	public void RewardPopup(int iStageId, string[] strMission)
	{
		GameObject objReward = Instantiate(r_objStoryReward, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		objReward.transform.parent = Ui_Link.instance.m_Popup_Frame.transform;
		objReward.transform.localPosition = r_objStoryReward.transform.localPosition;
		objReward.transform.localScale = r_objStoryReward.transform.localScale;

		AndroidBackBtnManager.instance.SetParentObj(objReward);
		AndroidBackBtnManager.instance.SetBackID(iStageId);

		LocalizeManager.instance.SetLocalTextKey(objReward.transform.FindChild("_text_title").gameObject, String_Define.T_String.TB_STORY_MISSION_NAME);
		LocalizeManager.instance.SetLocalTextKey(objReward.transform.FindChild("_text_reward").gameObject, String_Define.T_String.TB_STORY_MISSION_REWARD_NAME);

		// A null mission array leaves the mission labels as they are in the prefab. Labels are
		// looked up as _text_mission_01, _02 and so on, and each entry needs a matching child, or
		// the GetComponent call on the null result throws.
		if(strMission != null)
		{
			for(int i = 0; i < strMission.Length; ++i)
			{
				objReward.transform.FindChild("_text_mission_0" + (i + 1).ToString()).GetComponent<UILabel>().text = strMission[i];
			}
		}

		// Every StoryRewardOutButton, inactive ones included, gets the stage ID, so whichever one
		// closes the popup claims the reward for this stage.
		foreach(StoryRewardOutButton scOutButton in objReward.GetComponentsInChildren<StoryRewardOutButton>(true))
		{
			scOutButton.RewardStageIdx(iStageId);
		}
	}

	//==================================================================================================================
	// Drop List
	//==================================================================================================================
	// iDroplistID "a;b;..." 의 마지막 번호 (Story_Card 와 같다)
	private int GetDropListIdx(string strDropListID)
	{
		// "None", or a string with no non-empty parts, gives 0. Each non-empty part overwrites the
		// result, so "101;205;" gives 205, and a non-numeric part makes Convert.ToInt32 throw
		// FormatException.
		int iDropIdx = 0;

		if(strDropListID != "None")
		{
			string[] strDropFormat = strDropListID.Split(';');

			for(int i = 0; i < strDropFormat.Length; ++i)
			{
				if(strDropFormat[i] != string.Empty)
				{
					iDropIdx = Convert.ToInt32(strDropFormat[i]);
				}
			}
		}

		return iDropIdx;
	}

	// "i아이템;u유닛;..." 중 아이템만 중복 없이
	private void AddDropItemList(List<int> listDropItem, string strDropID)
	{
		string[] strDropArray = strDropID.Split(';');

		for(int i = 0; i < strDropArray.Length; ++i)
		{
			// Only entries that start with "i" and are longer than one character count. For
			// example, "i1001;u20;i1001;i1002" adds 1001 and 1002 once each, while a bare "i" or
			// "u20" is skipped.
			if(strDropArray[i].Length > 1 && strDropArray[i].Substring(0, 1) == "i")
			{
				int iStaticItemId = Convert.ToInt32(strDropArray[i].Substring(1));

				if(listDropItem.Contains(iStaticItemId) == false)
				{
					listDropItem.Add(iStaticItemId);
				}
			}
		}
	}

	// 슬롯 slot_01, slot_02 ... 에 아이템 이미지
	private void SetDropItemSlot(List<int> listDropItem, GameObject objSlotFrame)
	{
		// Includes inactive children. Item i goes to the slot named "slot_0" + (i+1), so items
		// beyond the slots that exist are not shown.
		Transform[] transSlotArray = objSlotFrame.GetComponentsInChildren<Transform>(true);

		for(int i = 0; i < listDropItem.Count; ++i)
		{
			foreach(Transform transSlot in transSlotArray)
			{
				if(transSlot.name == "slot_0" + (i + 1).ToString())
				{
					ItemManager.instance.SetDropItemImage(transSlot, listDropItem[i]);
				}
			}
		}
	}

	public void Setting_Story_DropList(int iDropIdx, GameObject objSlotFrame)
	{
		List<int> listDropItem = new List<int>();

		// Every drop row with the given iID is merged, so several rows can add items. With no
		// match the list stays empty and no slot is filled.
		foreach(DropListTable stDropTable in TableManager.instance.GetDropListTableMap().Values)
		{
			if(stDropTable.iID == iDropIdx)
			{
				AddDropItemList(listDropItem, stDropTable.iDropID);
			}
		}

		SetDropItemSlot(listDropItem, objSlotFrame);
	}

	public void Setting_Story_Event_DropList(int iDropIdx, GameObject objSlotFrame)
	{
		List<int> listDropItem = new List<int>();

		foreach(DropListEventTable stDropTable in TableManager.instance.GetDropListEventTableMap().Values)
		{
			if(stDropTable.iID == iDropIdx)
			{
				AddDropItemList(listDropItem, stDropTable.iDropID);
			}
		}

		SetDropItemSlot(listDropItem, objSlotFrame);
	}
}
