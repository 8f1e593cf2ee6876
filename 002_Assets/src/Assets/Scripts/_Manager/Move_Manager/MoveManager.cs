/*
 * Lets the player pick up a placed building, drag it across the map snapped to a grid, and then
 * confirm, cancel or sell it. Input comes from the mouse in the editor and from touch elsewhere.
 * An outside caller drives it through UpdateProcess each frame, between calls to EnterMoveMode and
 * ExitMoveMode. Selecting a building stores it, its size, its grid offset and its start position
 * in fields that the drag, confirm, cancel and sell steps then share. Raycasts against two layer
 * masks decide what input hits: the cursor layer for dragging, and the event layer for grid cells
 * and the Ok, Sell and Back buttons.
 */
using UnityEngine;
using System;

public class MoveManager : MonoBehaviour
{
	/// <summary>
	/// Mask for the raycast that finds colliders tagged Grid, Edit_Ok, Edit_Sell and Edit_Back.
	/// </summary>
	public LayerMask m_lEventLayer;
	/// <summary>
	/// Mask for colliders tagged Corsor_Col. A hit here starts or continues a drag, and on release
	/// it blocks grid selection underneath.
	/// </summary>
	public LayerMask m_lCorsorLayer;

	RaycastHit m_hitRaycast;
	Ray m_rayCamera;

	bool m_bApplicationEditer;
	bool m_bMoveObjectSelected;
	/// <summary>
	/// Set on the frame the left button goes down and cleared on the frame it comes up, so dragging
	/// runs on every frame in between.
	/// </summary>
	bool m_bMouseButtonLeft_Pressed;

	/// <summary>
	/// Building currently picked up. It is not set back to null on unselect, so later calls still
	/// act on the last building chosen.
	/// </summary>
	GameObject m_objBuildMove;
	int m_iBuildSize;
	float m_fMoveGrid;
	/// <summary>
	/// Side length read from WorldManager on each drag step; CheckMapInner halves it with integer
	/// division.
	/// </summary>
	int m_iMapSize;

	Vector3 m_vTouchPos = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 m_vFirstPos = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Snapped drag target. Only x and z are ever written, so y stays 0 and a moved building is
	/// always placed at height 0.
	/// </summary>
	Vector3 m_VecTouchPos = new Vector3(0.0f, 0.0f, 0.0001f);

	#region SINGLETON PATTERN

	/// <summary>
	/// Found in the scene on first use, or created on a new GameObject if none exists.
	/// </summary>
	private static MoveManager s_Instance = null;
	public static MoveManager instance {
		get{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(MoveManager)) as MoveManager;
				if (s_Instance == null)
				{
					GameObject container = new GameObject("MoveManager");
					s_Instance = container.AddComponent(typeof(MoveManager)) as MoveManager;
				}
			}

			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	void Awake()
	{
		if(Application.isEditor)
			m_bApplicationEditer = true;
		else
			m_bApplicationEditer = false;
	}

	/// <summary>
	/// Only clears the selection flag; the stored building and positions are left as they were.
	/// </summary>
	public void EnterMoveMode()
	{
		m_bMoveObjectSelected = false;
	}

	/// <summary>
	/// Confirms any pending move, or snaps it back if the spot is not buildable, before releasing
	/// the building.
	/// </summary>
	public void ExitMoveMode()
	{
		CompleteMoveObject();
		UnSelectMoveObject();
	}
	
	/// <summary>
	/// The editor branch reads the mouse. Every other platform first lets TouchCheckManager update
	/// its touch state and then reads the first touch.
	/// </summary>
	public void UpdateProcess()
	{
		if(m_bApplicationEditer)
		{
			MouseLButtonTracer();
			Mouse_MoveObjectSelect();
		}
		else
		{
			TouchCheckManager.instance.TouchCheckProcess();
			Touch_MoveObjectSelect();
		}
	}
	
	//==================================================================================================
	void MouseLButtonTracer()
	{
		if(Input.GetMouseButtonDown(0) == true)
			m_bMouseButtonLeft_Pressed = true;
		else if(Input.GetMouseButtonUp(0) == true)
			m_bMouseButtonLeft_Pressed = false;
	}
	
	/// <summary>
	/// A right-button release selects the building above a grid collider. The held left button
	/// drives the drag.
	/// </summary>
	void Mouse_MoveObjectSelect()
	{
		if(Input.GetMouseButtonUp(1) == true)
		{
			m_rayCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer) == false)
			{
				if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lEventLayer) == true)
				{
					if(m_hitRaycast.collider.gameObject.tag == "Grid")
					{
						if(m_bMoveObjectSelected == true)
						{
							CompleteMoveObject();
							UnSelectMoveObject();
						}
						
						SelectMoveBuild(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject);
					}
				}
			}
		}
		
		// While the button is held, hitting a Corsor_Col collider sets MODIFY_MOVE and drags;
		// missing the cursor layer switches back to MODIFY.
		if(m_bMouseButtonLeft_Pressed == true)
		{
			m_rayCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer) == true)
			{
				switch(m_hitRaycast.collider.gameObject.tag)
				{
				case "Corsor_Col":
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.MODIFY_MOVE);
					MoveSelectObject(m_hitRaycast.collider.gameObject, m_rayCamera);
					break;
				}
			}
			else
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.MODIFY);
			}
		}
		
		// Runs on the same release frame as the first block. Here only the event layer is tested,
		// so the buttons respond even over a cursor collider.
		if(Input.GetMouseButtonUp(1) == true)
		{
			m_rayCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lEventLayer) == true)
			{
				switch(m_hitRaycast.collider.gameObject.tag)
				{
				case "Edit_Ok":
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_PUTDOWNOBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					CompleteMoveObject();
					UnSelectMoveObject();
					break;
				case "Edit_Sell":
					SellBuild();
					break;
				case "Edit_Back":
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					m_objBuildMove.transform.position = m_vFirstPos;
					UnSelectMoveObject();
					break;
				}
			}
		}
	}
	//==============================================================================================
	void Touch_MoveObjectSelect()
	{
		// Only single-touch input is handled; with zero or several fingers nothing happens this
		// frame.
		if(Input.touchCount == 1)
		{
			#region NEW BUILD TOUCH
			// A finished tap mirrors the mouse right-click. Buttons and grid cells are tested only
			// when no cursor collider is under the finger.
			if(TouchCheckManager.instance.GetTouchPressed() == true && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				m_rayCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer) == false)
				{
					if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lEventLayer) == true)
					{
						switch(m_hitRaycast.collider.gameObject.tag)
						{
						case "Edit_Ok":
							Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_PUTDOWNOBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
							CompleteMoveObject();
							UnSelectMoveObject();
							break;
						case "Edit_Sell":
							SellBuild();
							break;
						case "Edit_Back":
							Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
							m_objBuildMove.transform.position = m_vFirstPos;
							UnSelectMoveObject();
							break;
						case "Grid":
							if(m_bMoveObjectSelected == true)
							{
								CompleteMoveObject();
								UnSelectMoveObject();
							}
							
							SelectMoveBuild(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject);
							break;
						}
					}
				}
			}
			else
			{
				// A touch start only sets the game state; the drag itself happens in later phases.
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					m_rayCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer) == true)
					{
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.MODIFY_MOVE);
					}
					else
					{
						GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.MODIFY);
					}
				}
				else
				{
					// Any other phase that is not a finished tap drags the building when the
					// cursor collider is hit.
					m_rayCamera = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					if(Physics.Raycast(m_rayCamera, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer) == true)
					{
						switch(m_hitRaycast.collider.gameObject.tag)
						{
						case "Corsor_Col":
							MoveSelectObject(m_hitRaycast.collider.gameObject, m_rayCamera);
							break;
						}
					}
				}
			}
			#endregion
		}
	}
	//==================================================================================================
	
	void MoveSelectObject(GameObject objSelected, Ray rayCamera)
	{
		// Dragging is ignored unless the building that owns the cursor collider reports itself
		// movable.
		if(objSelected.transform.parent.GetComponent<BaseBuildObject>().GetMovebleObjectFlag() == true)
		{
			m_vTouchPos = m_hitRaycast.point;
			
			// IEEERemainder(a, 1) is a minus its nearest integer, so each coordinate becomes
			// m_fMoveGrid plus round(coordinate minus m_fMoveGrid). With m_fMoveGrid 0.5, a hit at
			// x 2.3 gives 2.3 - (-0.2) = 2.5; with 1.0 it gives 2.0.
			m_VecTouchPos.x = m_vTouchPos.x - (float)Math.IEEERemainder(m_vTouchPos.x - m_fMoveGrid, 1.0);
			m_VecTouchPos.z = m_vTouchPos.z - (float)Math.IEEERemainder(m_vTouchPos.z - m_fMoveGrid, 1.0);

			m_iMapSize = WorldManager.instance.GetGridArray()[WorldManager.instance.GetMapSizeCount()];
			
			// Targets outside the map are dropped, so the building stays at its last valid cell
			// while the cursor is outside the map.
			if(CheckMapInner(m_fMoveGrid, m_VecTouchPos) == true)
			{
				m_objBuildMove.transform.position = m_VecTouchPos;
				CameraManager.instance.CheckScreenEnableMoveCamera(m_VecTouchPos);
			}
		}
	}
	
	/// <summary>
	/// True when the footprint, the snapped centre plus or minus fMoveGrid, lies between -(size/2 -
	/// 1) and size/2 on both axes. For a map size of 20 and fMoveGrid 0.5, the centre may range
	/// from -8.5 to 9.5.
	/// </summary>
	bool CheckMapInner(float fMoveGrid, Vector3 vec3TouchPos)
	{
		if(-(m_iMapSize/2 - 1) <= vec3TouchPos.x - fMoveGrid && vec3TouchPos.x + fMoveGrid <= (m_iMapSize/2) && 
		   -(m_iMapSize/2 - 1) <= vec3TouchPos.z - fMoveGrid && vec3TouchPos.z + fMoveGrid <= (m_iMapSize/2))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Nothing happens when no building has ever been selected.
	/// </summary>
	void CompleteMoveObject()
	{
		if(m_objBuildMove == null)
			return;
		
		// If the spot is buildable, the move is sent only when the last raw hit point differs from
		// the start position; otherwise the building returns to where the move began.
		if(m_objBuildMove.GetComponent<BaseBuildObject>().GetCorsorEnableBuild() == true)
		{
			if(m_vFirstPos != m_vTouchPos)
				MoveBuildingPacket.instance.MoveBuildingSendMessage(m_objBuildMove, true);
		}
		else
		{
			m_objBuildMove.transform.position = m_vFirstPos;
		}
		
		// Marks the footprint at the final position with true, the opposite of the false used when
		// the move started.
		BuildingManager.instance.SetMarkBuildAreaOnUseClientPos(m_objBuildMove.transform.position.x, m_objBuildMove.transform.position.z, m_iBuildSize, true);
		
		m_bMoveObjectSelected = false;
	}
	
	/// <summary>
	/// Marks the footprint again even after CompleteMoveObject did so, and refreshes the tutorial
	/// when it is running.
	/// </summary>
	void UnSelectMoveObject()
	{
		if(m_objBuildMove)
		{
			m_objBuildMove.GetComponent<BaseBuildObject>().SetBuildUnMove();
			BuildingManager.instance.SetMarkBuildAreaOnUseClientPos(m_objBuildMove.transform.position.x, m_objBuildMove.transform.position.z, m_iBuildSize, true);
		}
		
		m_bMoveObjectSelected = false;
		
		if(Tutorial.instance.Tutorial_Mode_Flag() == true)
			Tutorial.instance.RefreshTutorialMode();
	}
	
	void SelectMoveBuild(GameObject objParent)
	{
		// Buildings whose table entry has bMovable 0 cannot be picked up, and the current
		// selection stays untouched.
		if(objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().bMovable == 0)
			return;
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		m_objBuildMove = objParent;
		m_iBuildSize = m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSize;
		m_fMoveGrid = BuildingManager.instance.ConvertBuildMoveGrid(m_iBuildSize);
		
		// Start and touch positions begin equal, so confirming without dragging sends no move
		// message.
		m_vFirstPos = m_objBuildMove.transform.position;
		m_vTouchPos = m_objBuildMove.transform.position;
		
		m_objBuildMove.GetComponent<BaseBuildObject>().SetBuildMove();
		SortManager.instance.SortingProcess();
		
		// Called with false while the building is picked up; CompleteMoveObject and
		// UnSelectMoveObject call it with true at the final position.
		BuildingManager.instance.SetMarkBuildAreaOnUseClientPos(m_objBuildMove.transform.position.x, m_objBuildMove.transform.position.z, m_iBuildSize, false);
		
		m_bMoveObjectSelected = true;
	}
	
	/// <summary>
	/// Acts on the currently selected building. It sends the sale, credits iSellCost, logs the
	/// event and shows a sell progress bar before removing the object.
	/// </summary>
	void SellBuild()
	{	
		SellBuildingPacket.instance.SellBuildingSendMessage(m_objBuildMove.GetComponent<BaseBuildObject>().GetClientBuildId(), true);
		
		//판매가에 대한 골드량 가감
		Game_Ui_Controller.instance.SetPlusCoin(m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSellCost);		

		KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Source,  // st1
														KontagentManager.ST2INDEX.Selling,   // st2
														KontagentManager.ST3INDEX.Sell_Building,  // st3
														m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
														m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSellCost);
		
		ProgressManager.instance.Create_Stage_ProgressBar(
						m_objBuildMove,
						ProgressManager.Bar_Type.BUILDING_SELL,
						0, // Level
						false, false, true, false, false,
						m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSellCost);
		
		// Unity destroys the object only after the current frame's update, so the GetComponent
		// calls below still reach its components.
		Destroy(m_objBuildMove);
		
		ClearIconEvent(m_objBuildMove, (NormalGameManager.BUILD_TYPE)m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType);
		
		switch((NormalGameManager.BUILD_TYPE)m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType)
		{
		case NormalGameManager.BUILD_TYPE.POPULHOUSE:
			// Houses still in BUILD_STEP1 or BUILD_STEP2 skip the max-population reduction; the
			// population count is reduced in either case.
			if(m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildState() ==  NormalGameManager.BUILD_STATE.BUILD_STEP1 ||
		   	   m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BUILD_STEP2)
			{}
			else
			{
				Game_Ui_Controller.instance.SetMinuteMaxHuman(m_objBuildMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iPH_Popul);
			}
			Game_Ui_Controller.instance.SetMinutePopul();
			break;
		case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING: 
			Game_Ui_Controller.instance.SetMinuteBusiness();
			m_objBuildMove.GetComponent<BizObject>().ClearIconEvent();
			break;

		case NormalGameManager.BUILD_TYPE.FARMBUILDING: 
			Game_Ui_Controller.instance.SetMinuteFarm();
			break;

		case NormalGameManager.BUILD_TYPE.CIRCLETOWER: 
			Game_Ui_Controller.instance.SetMinuteCircle(); 
			break;
		}
		
		m_bMoveObjectSelected = false;
		
		if(Tutorial.instance.Tutorial_Mode_Flag() == true)
			Tutorial.instance.RefreshTutorialMode();
	}
	
	/// <summary>
	/// Only military, business, farm and circle tower types have an icon component to clear; any
	/// other type does nothing.
	/// </summary>
	void ClearIconEvent(GameObject objBuildMove, NormalGameManager.BUILD_TYPE eBuildType)
	{
		if(objBuildMove == null)
			return;
		
		switch(eBuildType)
		{
		case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:
			objBuildMove.GetComponent<ArmyObject>().ClearIconEvent();
			break;
		case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING:
			objBuildMove.GetComponent<BizObject>().ClearIconEvent();
			break;
		case NormalGameManager.BUILD_TYPE.FARMBUILDING:
			objBuildMove.GetComponent<FarmObject>().ClearIconEvent();
			break;
		case NormalGameManager.BUILD_TYPE.CIRCLETOWER:
			objBuildMove.GetComponent<CristalObject>().ClearIconEvent();
			break;
		}
	}
}
