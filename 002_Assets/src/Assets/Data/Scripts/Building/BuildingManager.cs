/*
 * Places buildings on a 30 by 30 bool grid in which true marks a blocked cell and false a
 * buildable one. InitMarkBuildArea opens the map's square and SetExtendMapArea opens the ring
 * added when the map grows. LoadBuilding and each confirmed placement block a building's
 * footprint. UpdateProcess runs placement as a state machine: spawn at the nearest free cell, drag
 * with mouse or touch snapped to the grid, then confirm, which charges gems or coins, sends a
 * packet and sets the state that spawns another copy nearby. Array index equals world position
 * minus the half-width offset, plus 14; server coordinates are index minus 4.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using IndexType = KontagentManager.ST1INDEX;
using IndexType2 = KontagentManager.ST2INDEX;
using IndexType3 = KontagentManager.ST3INDEX;

public class BuildingManager : MonoBehaviour {

	//====================================================================
	//헬퍼변수
	//====================================================================
	
	const int				m_iMapMaxSize				= 30;
	
	/// <summary>
	/// Only colliders on these layers are hit by the screen-centre raycast that picks where a first
	/// building appears.
	/// </summary>
	public LayerMask 		m_lCenterCheckLayer;		//건물배치시 중심점을 이 레이어 마스크가 인식하는 콜라이더에서 
														//찾기 위해 게임오브젝트의 레이어 마스크를 제한해 둔다.
	public LayerMask 		m_lEventLayer;				//건축용 버튼 USE
	/// <summary>
	/// MouseMove and TouchMove raycast against this floor layer to find the drag position.
	/// </summary>
	public LayerMask 		m_lCorsorLayer;				//바닥용 콜라이더가 있는 레이어 마스크
	
	/// <summary>
	/// LoadBuilding and OffModeTempBuild store these values in BuildingDto.iBuildingStatus as ints;
	/// NOT_EXIST is -1, so WAIT starts the rest at 0.
	/// </summary>
	public enum BUILDSERVERSTATE {
		NOT_EXIST = -1,
		WAIT,
		BUILD,
		UPGRADE,
		PRODUCTION,
		BREAK
	};
	
	/// <summary>
	/// UpdateProcess dispatches on these states; BUILD_READY and BUILD_FINISH do nothing there.
	/// </summary>
	public enum BUILDSTATE {
		BUILD_READY,
		BUILD_CREATE,
		BUILD_MOVE,
		BUILD_CONTINUE,
		BUILD_FINISH,
		FIRST_BUILD
	};

	private GameObject			m_OnBuildCorsorObject;
	/// <summary>
	/// The building being placed. Building creates it and SetBuildCancle destroys it; after a
	/// successful Complete it stays in the scene as the placed building.
	/// </summary>
	private GameObject			m_OnBuildObject;
	private Vector3				m_vTouchPos 				= new Vector3(0, 0, 0.0001f);
	/// <summary>
	/// Only x and z are ever written, so y stays 0 and the dragged building stays on the ground
	/// plane.
	/// </summary>
	private Vector3				m_VecCorrectionTouchPos		= new Vector3(0, 0, 0.0001f);

	/// <summary>
	/// Position of the last completed building; the BUILD_CREATE branch of Building searches for a
	/// free cell around it.
	/// </summary>
	private Vector3				m_vNextBuildPos				= new Vector3(0, 0, 0.0001f);
	private Vector3				m_vPrevBuildPos				= new Vector3(0, 0, 0.0001f);

	private RaycastHit			m_hitRaycast;

	/// <summary>
	/// Caches the last CheckBuildGrid result, which Complete reads to decide whether to place or go
	/// back to moving.
	/// </summary>
	private bool				m_bBuildEnableforSpaceKey;
	/// <summary>
	/// Picks the mouse and keyboard path in Moving instead of the touch path.
	/// </summary>
	private bool				m_bApplicationEditer;
	private int					m_iBuildSize;
	/// <summary>
	/// Half-width offset of the current building from ConvertBuildMoveGrid, used by snapping and by
	/// CheckMapMaxGrid.
	/// </summary>
	private float				m_fMoveGrid;
	/// <summary>
	/// Table id set by SetBuildStart and reused for every further copy spawned in BUILD_CREATE.
	/// </summary>
	private int					m_iStaticBuildId;
	
	private BUILDSTATE			m_eBuildState;

	/// <summary>
	/// true means blocked. Every cell is false until InitMarkBuildArea runs.
	/// </summary>
	private bool[,] 			m_arrayBuildMark 	= new bool[m_iMapMaxSize,m_iMapMaxSize];
	
	
	//====================================================================
	//Instance
	//====================================================================
	
	private static BuildingManager				s_Instance 						= null;
	
	public static BuildingManager instance {
		get { 
			// Uses the first BuildingManager in the scene; a new GameObject carrying one is
			// created only if none exists.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BuildingManager)) as BuildingManager;

				if (s_Instance == null)
				{
					GameObject newObject = new GameObject("BuildingManager");
					s_Instance = newObject.AddComponent(typeof(BuildingManager)) as BuildingManager;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		// Clears the cached reference so the instance getter searches the scene again.
		s_Instance = null;
	}

	//====================================================================
	//기본 라이프 곡선
	//====================================================================

	void Awake() {
		// Sets the flag that Moving later uses to choose mouse or touch input.
		if(Application.isEditor) {
			m_bApplicationEditer = true;
		} else {
			m_bApplicationEditer = false;
		}
	}

	//초기화
	void Start () {
		m_bBuildEnableforSpaceKey = false;
		// Starts idle; nothing is spawned until SetBuildStart or SetBuildState changes this.
		m_eBuildState = BUILDSTATE.BUILD_READY;

		m_vNextBuildPos.x = 0.0f;
		m_vNextBuildPos.y = 0.0f;
		m_vNextBuildPos.z = 0.0f;
	
		AvataEnable();
		OffModeTempBuild();
	}
	
	void AvataEnable() {
		if(SettingManager.instance.m_eViewAvata == SettingManager.SWITCH.ON) {
		}
	}
	
	//임시 오프라인 모드용 건물 생성 
	void OffModeTempBuild() {
		// Runs only in offline mode and then loads one finished building through the same path as
		// server data.
		if(SettingManager.instance.m_eSetNetState != SettingManager.NETWORK.OFF_LINE) {
			return;
		}
		
		BuildingDto stBuildingPacketInfo 	= new BuildingDto();
		
		stBuildingPacketInfo.iClientBuildingId 		= 0;
		stBuildingPacketInfo.iStaticBuildingId 		= 1;
		stBuildingPacketInfo.iBuildStep 			= 2;
		stBuildingPacketInfo.bBuildComplete 		= true;
		stBuildingPacketInfo.iStaticMapId 			= 0;
		// Server position 13,13 becomes array cell 17,17 and world position 3 plus the half-width
		// offset.
		stBuildingPacketInfo.iPosX 					= 13;
		stBuildingPacketInfo.iPosY 					= 13;
		stBuildingPacketInfo.iBuildingStatus 		= (int)BUILDSERVERSTATE.WAIT;
		stBuildingPacketInfo.iBuildingBeginTime 	= 0;
		stBuildingPacketInfo.iBuildingEndTime 		= 0;
		stBuildingPacketInfo.iBuildingProductId 	= 0;
	
		LoadBuilding(stBuildingPacketInfo);
	}
	
	//건물 로딩
	public void LoadBuilding(BuildingDto stBuildingPacketInfo) {
		// An unknown static id loads nothing and marks no cells.
		BuildTable pTempBuildTask 	= TableManager.instance.GetBuildTableOnStaticId(stBuildingPacketInfo.iStaticBuildingId);
		
		if(pTempBuildTask != null)
		{
			float				fMoveGrid 			= ConvertBuildMoveGrid(pTempBuildTask.iSize);
			// Server to world: world = pos + offset - 10. Example: pos 13 with size 2 (offset 0.5)
			// gives 3.5, and SetMarkBuildAreaOnUseClientPos maps 3.5 back to cell (int)(3.0)+14 =
			// 17 = 13+4.
			float				fBuildPosX			= (float)stBuildingPacketInfo.iPosX + fMoveGrid - 10.0f;
			float				fBuildPosY			= (float)stBuildingPacketInfo.iPosY + fMoveGrid - 10.0f;
			
			// The footprint is blocked before the object exists, so later placement searches skip
			// these cells.
			SetMarkBuildAreaOnUseServerPos(stBuildingPacketInfo.iPosX, stBuildingPacketInfo.iPosY, pTempBuildTask.iSize);
			
			GameObject			pTempBuildCorsor	= Instantiate(BuildResourceManager.instance.r_BaseObject, 
													new Vector3(fBuildPosX, 0.0f, fBuildPosY), 
													Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

			pTempBuildCorsor.GetComponent<BaseBuildObject>().LoadBuilding(stBuildingPacketInfo, pTempBuildTask);
		}
	}

	//서버에게 준 건설값으로 작업 : 서버데이터가 있을 경우 활성화
	public void SetMarkBuildAreaOnUseServerPos(int iPosX, int iPosY, int iBuildSize) {
		// Server coordinates are 4 below array indices. Callers must keep pos+4+size within the
		// 30-cell grid, because an index past 29 throws IndexOutOfRangeException.
		iPosX += 4;
		iPosY += 4;
		//----------------------------------------
		//좌표 범위를 벗어날 경우 잘못연산할 수 도 있으므로 임시로 차단
		//----------------------------------------
		if(iPosX < 0 || iPosY < 0) {
			return;
		}
		//----------------------------------------
		//건설 지역 표시 작업
		//----------------------------------------
		m_arrayBuildMark[iPosX, iPosY] = true;
		
		// Covers size by size cells from the origin corner. The origin was already marked before
		// the loop, so size 0 still blocks that single cell.
		for(int i = 0; i < iBuildSize; i++) {
			for(int j = 0; j < iBuildSize; j++) {
				m_arrayBuildMark[iPosX + i, iPosY + j] = true;
			}
		}
	}
	
	//건설지역 초기화
	public void InitMarkBuildArea() {
		// Blocks the whole array first so that every cell outside the map's current square stays
		// unbuildable.
		for(int i = 0; i < m_iMapMaxSize; i++) {
			for(int j = 0; j < m_iMapMaxSize; j++) {
				m_arrayBuildMark[i, j] = true;
			}
		}
		
		BoundMarkArea(WorldManager.instance.GetMapInfo().iMinSize, WorldManager.instance.GetMapInfo().iMaxSize);
	}
	
	//맵의 지역의 x,y 가 구별되어 있으므로 0 이 되어 있는 부분은
	//건설이 가능한 지역으로서 가능한 바운더리를 설정한다.
	private void BoundMarkArea(int iMinSize, int iMaxSize) {
		// Opens the half-open square [min, max) on both axes. Example: min 10 and max 20 open
		// cells 10 to 19.
		for(int i = iMinSize; i < iMaxSize; i++) {
			for(int j = iMinSize; j < iMaxSize; j++) {
				m_arrayBuildMark[i, j] = false;
			}
		}
	}
	
	//건설구역 Z열을 확장한다.
	public void SetExtendMapArea(int iBeforeMapCount, int iAfterMapCount) {
		// GetMapSector rows hold a minimum in column 0 and a maximum in column 1 for each map
		// count.
		int iBeforeMapMin 		= WorldManager.instance.GetMapSector()[iBeforeMapCount, 0];
		int iBeforeMapMax 		= WorldManager.instance.GetMapSector()[iBeforeMapCount, 1];
		int iAfterMapMin 		= WorldManager.instance.GetMapSector()[iAfterMapCount, 0];
		int iAfterMapMax 		= WorldManager.instance.GetMapSector()[iAfterMapCount, 1];

		// Opens only the ring between the old and new squares, writing each band and its
		// transpose. Example: old 10..20 and new 8..22 give i from 8 to 21, j 8..9 and k 20..21,
		// so rows and columns 8, 9, 20 and 21 open across the new span.
		for(int i = iAfterMapMin; i < iAfterMapMax; i++)
		{
			//한방향
			for(int j = iAfterMapMin; j < iBeforeMapMin; j++ )
			{
				m_arrayBuildMark[i,j] = false;
				
				//건축가능 지역을 바뀐 지역만큼 확장해준다.
				m_arrayBuildMark[j,i] = false;
			}
			//다른방향
			for(int k = iBeforeMapMax; k < iAfterMapMax; k++ )
			{
				m_arrayBuildMark[i,k] = false;
				
				//건축가능 지역을 바뀐 지역만큼 확장해준다.
				m_arrayBuildMark[k,i] = false;
			}
		}
	}
	
	//건설사이즈 체크
	private bool CheckBuildSize(int iPosX, int iPosY, int iBuildSize, int iMinSize, int iMaxSize) {
		// Returns false as soon as any cell of the size by size footprint, taken from (iPosX,
		// iPosY) upward, is blocked.
		for(int i = 0; i < iBuildSize; i++) {
			for(int j = 0; j < iBuildSize; j++) {
				if(m_arrayBuildMark[iPosX + i, iPosY + j] == true) {
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// A candidate cell with its distance from the search origin.
	/// </summary>
	private struct AreaInfo { public int x; public int y; public float fLength;}
	
	/// <summary>
	/// Finds the free cell nearest the given world x,z whose full footprint fits and is on screen,
	/// and returns its world position. The search covers a window of iCheckAreaSize cells on each
	/// side of the origin, clamped to the map square. If nothing fits, it returns the input
	/// position nudged one unit inward wherever it lies past the map edge.
	/// </summary>
	private	Vector3	CheckMarkBuildAreaOnBuild(float fBuildPosX, float fBuildPosY, int iBuildSize, int iCheckAreaSize) {
		Vector3				vTempPos 			= new Vector3(0, 0, 0.0001f);
		List<AreaInfo>		listTempXYArea 		= new List<AreaInfo>();
		
		float				fMoveGrid		= ConvertBuildMoveGrid(iBuildSize);
		// World to index: subtract the half-width offset, truncate, add 14. Example: world 3.5
		// with offset 0.5 gives (int)3 + 14 = 17.
		int					iOriginPosX			= (int)(fBuildPosX - fMoveGrid) + 14;
		int					iOriginPosY			= (int)(fBuildPosY - fMoveGrid) + 14;
		
		int	MapBoundMin =	WorldManager.instance.GetMapInfo().iMinSize;
		int	MapBoundMax =	WorldManager.instance.GetMapInfo().iMaxSize;
		
		
		int iBaseMinPosX 	= iOriginPosX - iCheckAreaSize;
		int iBaseMaxPosX 	= iOriginPosX + iCheckAreaSize;
		
		// Clamping to the map bounds keeps the scan within the cells that InitMarkBuildArea
		// opened; the upper bound is exclusive, like BoundMarkArea.
		if(iBaseMinPosX < MapBoundMin)
		{
			iBaseMinPosX = MapBoundMin;
		}
		
		if(iBaseMaxPosX > MapBoundMax)
		{
			iBaseMaxPosX = MapBoundMax;
		}		
		
		
		int iBaseMinPosY 	= iOriginPosY - iCheckAreaSize;
		int iBaseMaxPosY 	= iOriginPosY + iCheckAreaSize;
		
		if(iBaseMinPosY < MapBoundMin)
		{
			iBaseMinPosY = MapBoundMin;
		}

		if(iBaseMaxPosY > MapBoundMax)
		{
			iBaseMaxPosY = MapBoundMax;
		}	
		
		
		// Only a candidate's own cell must be free to enter this test; CheckBuildSize then checks
		// the rest of the footprint.
		for(int i = iBaseMinPosX; i < iBaseMaxPosX; i++) {
			for(int j = iBaseMinPosY; j < iBaseMaxPosY; j++)  {
				if(!m_arrayBuildMark[i, j]) {
					//건설가상위치가 화면에 있는 범위 체크 후 건설가능 판단
					if(!CheckScreenEnableOnBuildArea(i, j)) {
						//하위코드 진행 불가
						continue;
					}
					
					//건설 사이즈 체크
					if(!CheckBuildSize(i, j, iBuildSize, MapBoundMin, MapBoundMax)) {
						//하위코드 진행 불가
						continue;
					}
					
					//중점과의 거리 계산
					int iLegX 		= iOriginPosX - i;
					int iLegY 		= iOriginPosY - j;
					// Euclidean distance in cells. Example: origin 17,17 and candidate 20,13 give
					// sqrt(9+16) = 5.
					float fSqrtLen	= Mathf.Sqrt(iLegX*iLegX + iLegY*iLegY);
					
					AreaInfo temp;
					temp.x = i;
					temp.y = j;
					temp.fLength = fSqrtLen;
					
					listTempXYArea.Add(temp);
				}
			}
		}
		
		if(listTempXYArea.Count > 0) {
			// Ascending distance puts the nearest fitting cell first; List.Sort is unstable, so
			// equal distances have no fixed order.
			listTempXYArea.Sort((AreaInfo PosA, AreaInfo PosB) => 
			{  
				return PosA.fLength.CompareTo( PosB.fLength ); 
			} );
			
			// Index back to world: index - 14 + offset, the inverse of the conversion above.
			vTempPos.x = listTempXYArea[0].x - 14 + fMoveGrid;
			vTempPos.y = 0.0f;
			vTempPos.z = listTempXYArea[0].y - 14 + fMoveGrid;
		} else {
			vTempPos.x = fBuildPosX;
			vTempPos.y = 0.0f;
			vTempPos.z = fBuildPosY;
			
			int iMapSize = WorldManager.instance.GetMapInfo().iMapSize;
			
			// Integer division halves the map size. Example: size 20 allows x from -9 to 10, so
			// 10.5 becomes 9.5 and -9.5 becomes -8.5, matching CheckMapMaxGrid's range.
			if(vTempPos.x > (iMapSize / 2)) {
				vTempPos.x = fBuildPosX - 1.0f;
			}
			
			if(vTempPos.x < -(iMapSize / 2 - 1)) {
				vTempPos.x = fBuildPosX + 1.0f;
			}
			
			if(vTempPos.z > (iMapSize / 2)) {
				vTempPos.z = fBuildPosY - 1.0f;
			}
			
			if(vTempPos.z < -(iMapSize / 2 - 1)) {
				vTempPos.z = fBuildPosY + 1.0f;
			}
		}
		
		return vTempPos;
	}
	
	//건설지역에 클라이언트 건설정보를 바탕으로 건설가능 지역을 파악한다.
	public void SetMarkBuildAreaOnUseClientPos(float fBuildPosX, 
														float fBuildPosY, 
														int iBuildSize, 
														bool bBuildFlag)
	{
		//건설 지역 표시 작업
		float	fMoveGrid 	= ConvertBuildMoveGrid(iBuildSize);
		
		
		// Uses the same world to index conversion as CheckMarkBuildAreaOnBuild; true blocks the
		// footprint and false frees it.
		int iPosX 			= (int)(fBuildPosX - fMoveGrid) + 14;
		int iPosY 			= (int)(fBuildPosY - fMoveGrid) + 14;
		//-------------------------
		//잘못된 건축 위치입력 오류 방지를 위한 임시코드
		//-------------------------
		if(iPosX < 0 || iPosY < 0)
		{
			return;
		}
		
		m_arrayBuildMark[iPosX, iPosY] = bBuildFlag;
		
		// The footprint starts at the origin corner and covers iBuildSize cells on each axis.
		for(int i = 0; i < iBuildSize; i++)
		{
			for(int j = 0; j < iBuildSize; j++)
			{
				m_arrayBuildMark[iPosX + i, iPosY + j] = bBuildFlag;
			}
		}
	}
	
	//GameFramework에서 계속 반복 호출될 경우 상황 별로 실행되는 코드
	public void UpdateProcess() {
		// Called repeatedly from outside. Building always ends in BUILD_MOVE, and Complete moves
		// on to BUILD_CREATE, back to BUILD_MOVE, or to BUILD_READY.
		switch(m_eBuildState) {
		//----------------------------
		//건물 건설 대기
		//----------------------------
		case BUILDSTATE.BUILD_READY:
			break;

		//----------------------------
		//건물 새로운 건물 건설 시작
		//----------------------------
		case BUILDSTATE.FIRST_BUILD:
			// Reached only when the state was set to FIRST_BUILD from outside, because
			// SetBuildStart already calls Building itself and leaves BUILD_MOVE.
			Building();
			break;
			
		//----------------------------
		//건물 다음 건물 건설
		//----------------------------
		case BUILDSTATE.BUILD_CREATE:
			//건물 다음 건설
			Building();
			break;
			
		//----------------------------
		//건물 건설 변경 동작
		//----------------------------
		case BUILDSTATE.BUILD_MOVE:
			Moving();
			break;
			
		//----------------------------
		//건물 건설 완료
		//----------------------------
		case BUILDSTATE.BUILD_CONTINUE:
			// Confirming was requested by a button, the Space key or a touch, so try to pay for
			// and place the building.
			Complete();
			break;

		default:
			break;
		}
	}

	//INPUT_EDIT
	private void MouseBuildButton()
	{
		// Confirmation and cancel buttons are found by raycasting the click onto the event layer
		// and switching on the hit object's tag.
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer))
			{
				switch(m_hitRaycast.collider.gameObject.tag)
				{
				case "Edit_Ok":
					Sound_Effect_Manager_fix.instance.SetEffectandPlay
					(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_PUTDOWNOBJECT,
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	
					// Complete runs on the next UpdateProcess call, not here.
					m_eBuildState = BUILDSTATE.BUILD_CONTINUE;
					break;
	
				case "Edit_Cancel":
					Sound_Effect_Manager_fix.instance.SetEffectandPlay
					(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	
					SetBuildCancle();
					break;
				}
			}
		}
	}

	private void TutorialMode()
	{
		// In the tutorial step for the make button, the continuous chain is stopped after one
		// placement: the state returns to ready with the placed building kept, the UI bars are
		// restored and the step is reported.
		if( Tutorial.instance.Tutorial_Mode_Flag()
			&& Tutorial.instance.Get_Now_Button_Name() == Tutorial.instance.Get_Enum_String(Tutorial.TUTORIAL_TYPE.MAKE_BUTTON)					
			)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Game_Ui_Controller.instance.Build_Mode_Cancel();
			Game_Ui_Controller.instance.MainBar_Up_Button();
			Game_Ui_Controller.instance.LMainBar_View();
			Game_Ui_Controller.instance.TopBar_Down_Button();
			Tutorial.instance.Push_Button(Tutorial.TUTORIAL_TYPE.MAKE_BUTTON, false, 0);
		}
	}

	//INPUT_EDIT
	private void TouchBuildButton()
	{
		// Reacts only to a single touch that TouchCheckManager reports as pressed and that has
		// just ended, so buttons fire on release.
		if(Input.touchCount == 1)
		{
			if(TouchCheckManager.instance.GetTouchPressed())
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer))
					{
						switch(m_hitRaycast.collider.gameObject.tag)
						{
						case "Edit_Ok":
							Sound_Effect_Manager_fix.instance.SetEffectandPlay
							(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_PUTDOWNOBJECT,
							Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
							m_eBuildState = BUILDSTATE.BUILD_CONTINUE;
							break;
			
						case "Edit_Cancel":
							Sound_Effect_Manager_fix.instance.SetEffectandPlay
							(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,
							Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
							SetBuildCancle();
							break;
						}
					}
				}
			}
		}
	}
	
	//BUILD_STATE : BUILD_MOVE
	private void Moving()
	{
		// The editor uses mouse and keyboard; other builds refresh TouchCheckManager's state first
		// and then read touches.
		if(m_bApplicationEditer)
		{
			MouseMove();
			MouseBuildButton();
		}
		else
		{
            TouchCheckManager.instance.TouchCheckProcess();
			TouchMove();
			TouchBuildButton();
		}
	}
	
	//BUILD_STATE : BUILD_MOVE
	//EDIT
    //터치체크에서 마우스 정보 활용함
    //마이 터치포지션 변경하는 부분 : 마우스 버튼 다운, 기본
    private void MouseMove()
    {
        // Each frame updates TouchCheckManager's right-button tracking before this method queries
        // it. X cancels, Space confirms, and otherwise the building follows the right-button drag.
        TouchCheckManager.instance.MouseRButtonTracer();
		//건설 취소
        if (Input.GetKeyUp(KeyCode.X))
        {
            SetBuildCancle();
			Game_Ui_Controller.instance.Build_Mode_Cancel();
        }
        //건설 마무리
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            m_eBuildState = BUILDSTATE.BUILD_CONTINUE;
        }
        else
        {
            if(TouchCheckManager.instance.GetMouseButtonRight_Pressed())
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer))
                {
                    m_vTouchPos = m_hitRaycast.point;
                    
                    // Snaps to the nearest value of the form integer plus offset, since x -
                    // IEEERemainder(x - g, 1) equals g + round(x - g). Example: offset 0.5 and x
                    // 3.2 give 3.5; offset 0 gives the nearest integer.
                    m_VecCorrectionTouchPos.x = m_vTouchPos.x - (float)Math.IEEERemainder(m_vTouchPos.x - m_fMoveGrid, 1);
                    m_VecCorrectionTouchPos.z = m_vTouchPos.z - (float)Math.IEEERemainder(m_vTouchPos.z - m_fMoveGrid, 1);
                    
                    // Out-of-bounds positions are ignored, so the building keeps its last valid
                    // spot.
                    if(CheckMapMaxGrid(m_VecCorrectionTouchPos))
                    {
                        m_OnBuildObject.transform.position = m_VecCorrectionTouchPos;
                    
                        // CameraManager receives the building's new position after each move.
                        CameraManager.instance.CheckScreenEnableMoveCamera(m_OnBuildObject.transform.position);
                        
                        if(m_vPrevBuildPos != m_VecCorrectionTouchPos)
                        {
                            m_vPrevBuildPos = m_VecCorrectionTouchPos;
                        }
                    }
                }
            }
        }
    }

	//맵 그리드체크
	private bool CheckMapMaxGrid(Vector3 vecPos)
	{
		//맵의 최대 크기
		int iMapMax		= WorldManager.instance.GetMapInfo().iMapSize;

		//이동 그리드 오프셋
		if( (-(iMapMax/2 - 1) <= vecPos.x - m_fMoveGrid) && (vecPos.x + m_fMoveGrid <= iMapMax/2) &&
			(-(iMapMax/2 - 1) <= vecPos.z - m_fMoveGrid) && (vecPos.z + m_fMoveGrid <= iMapMax/2))
		{
			// The footprint, position ± offset, must lie within [-(size/2-1), size/2] on both x
			// and z. Example: size 20 and offset 1 allow centres from -8 to 9.
			return true;
		}
		return false;
	}
	
	//BUILD_STATE : BUILD_MOVE
	private void TouchMove()
	{
		if(Input.touchCount == 1)
		{
			// Unlike the mouse path, the drag follows the touch position on every frame with one
			// finger, with no pressed test.
			Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
			if(Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lCorsorLayer))
			{	
				m_vTouchPos = m_hitRaycast.point;
				
				m_VecCorrectionTouchPos.x = m_vTouchPos.x - (float)Math.IEEERemainder(m_vTouchPos.x - m_fMoveGrid, 1);
				m_VecCorrectionTouchPos.z = m_vTouchPos.z - (float)Math.IEEERemainder(m_vTouchPos.z - m_fMoveGrid, 1);

				if(CheckMapMaxGrid(m_VecCorrectionTouchPos))
				{
					m_OnBuildObject.transform.position = m_VecCorrectionTouchPos;
				
					CameraManager.instance.CheckScreenEnableMoveCamera(m_OnBuildObject.transform.position);
				}
				
				// The game state reports whether the finger is over the floor layer:
				// BUILDING_BUILDMOVE when the ray hits it and BUILDING when it does not.
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.BUILDING_BUILDMOVE);
			}
			else
			{
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.BUILDING);
			}
		}
	}
	
	private bool CheckBuildGrid()
	{
		// The placed object itself decides whether its cursor spot is buildable; the result is
		// cached for Complete.
		if(m_OnBuildObject.GetComponent<BaseBuildObject>().GetCorsorEnableBuild())
		{
			m_bBuildEnableforSpaceKey = true;
		}
		else
		{
			m_bBuildEnableforSpaceKey = false;
		}
		return m_bBuildEnableforSpaceKey;
	}
	
	//건물건설 시작 : 
	public void SetBuildStart(int iStaticId)
	{
		// Building runs at once, so the building appears in the same call and the state is already
		// BUILD_MOVE on return.
		m_eBuildState = BUILDSTATE.FIRST_BUILD;
		m_iStaticBuildId = iStaticId;
		Building();
	}
	
	//건물 건설을 시작했을 때 코드
	private void Building()
	{
		Vector3	vTempBuildPos 				= new Vector3(0, 0, 0.0001f);
		BuildTable TempBuildTable 			= TableManager.instance.GetBuildTableOnStaticId(m_iStaticBuildId);
		
		// Size and offset must be set before SearchCenterPosInWorld, which snaps with m_fMoveGrid.
		m_iBuildSize			= TempBuildTable.iSize;
		m_fMoveGrid 			= ConvertBuildMoveGrid(TempBuildTable.iSize);
		
		
		switch(m_eBuildState) {
			case BUILDSTATE.FIRST_BUILD : 
				//최초 건물은 화면의 중앙에 생성한다.
				vTempBuildPos 	= SearchCenterPosInWorld();
				
				// The first building starts from the snapped screen centre and searches 8 cells
				// around it.
				vTempBuildPos 	= CheckMarkBuildAreaOnBuild(vTempBuildPos.x, vTempBuildPos.z, m_iBuildSize, 8);
			break;
		
			case BUILDSTATE.BUILD_CREATE :
				// Each further copy searches only 5 cells around the last placed one.
				vTempBuildPos	= CheckMarkBuildAreaOnBuild(m_vNextBuildPos.x, m_vNextBuildPos.z, m_iBuildSize, 5);
			break;
		}
		
		// For any other state the position stays at the initial value with z at 0.0001.
		m_OnBuildObject 	= Instantiate(BuildResourceManager.instance.r_BaseObject, 
										vTempBuildPos,
										Quaternion.Euler(0, 0, 0)) as GameObject;

		m_OnBuildObject.GetComponent<BaseBuildObject>().Building(BuildResourceManager.instance.GetBuildResourceDynamic(m_iStaticBuildId), TempBuildTable);

		//건설이 시작되었음을 알리는 스테이트
		m_eBuildState	= BUILDSTATE.BUILD_MOVE;
	}
	
	//건물의 건설이 완료되었을 경우
	private void Complete()
	{
		// A blocked spot sends the state back to moving, so the player can keep dragging instead
		// of losing the building.
		CheckBuildGrid();
		
		
		if(!m_bBuildEnableforSpaceKey)
		{
			m_eBuildState = BUILDSTATE.BUILD_MOVE;
			return;
		}
		
		
		int iTempGem 		=		0;
		// An active sale price replaces the gem price. Example: iEvent 1, iSaleCost 30 and
		// iBuildGem 50 give 30 gems; iEvent 0 gives 50.
		if(m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iEvent == 1 && m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSaleCost > 0 )
		{
			iTempGem		=		m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSaleCost;
		}
		else
		{
			iTempGem		=		m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildGem;
		}
		
		int iTempCoin 		= 		m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildCoin;		

		int iTempExp 		= 		m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().iDecoBonusExp;

		int iMyCoin = 	Game_Ui_Controller.instance.GetCoin();
		int iMyGem 	= 	Game_Ui_Controller.instance.GetGem();

		// A positive gem price means gems are charged and coins ignored; otherwise coins are
		// charged, and a coin price of 0 always passes.
		if(iTempGem > 0)
		{
			if(iMyGem < iTempGem)
			{
				// DeleteBuildingBar already cancels and destroys the building; the calls after it
				// reset the state and UI again.
				DeleteBuildingBar();
				BuildingManager.instance.SetBuildCancleNoCorsor();
				Game_Ui_Controller.instance.Build_Mode_Cancel();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.TopBar_Down_Button();

				return;
			}
		}
		else
		{
	        if(iMyCoin < iTempCoin)
	        {
	            DeleteBuildingBar();
				BuildingManager.instance.SetBuildCancleNoCorsor();
				Game_Ui_Controller.instance.Build_Mode_Cancel();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				return;
	        }
    	}
		
		
		// The event gets a negative amount for spending. Example: a coin price of 200 reports -200
		// and takes 200 coins.
		if(iTempGem > 0)
		{
			KontagentManager.instance.CallC2SKontagentEvent(IndexType.Gem_Sink, IndexType2.Building, IndexType3.Structure_Building, m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName, iTempGem * (-1));
			Game_Ui_Controller.instance.SetMinusGem(iTempGem);
		}
		else
		{
			KontagentManager.instance.CallC2SKontagentEvent(IndexType.Gold_Sink, IndexType2.Building, IndexType3.Structure_Building, m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName, iTempCoin * (-1));
			Game_Ui_Controller.instance.SetMinusCoin(iTempCoin);
		}

		// Decoration bonus experience is granted and reported only when the table gives a positive
		// amount.
		if(iTempExp > 0)
		{
			Game_Ui_Controller.instance.SetPlusExp(iTempExp);
			KontagentManager.instance.CallC2SKontagentEvent(IndexType.EXP_Source, IndexType2.TOWN, IndexType3.Deco, m_OnBuildObject.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName, iTempExp);
		}
	
		// The building receives a new client id from UserManager before BuildPacket sends it.
		m_OnBuildObject.GetComponent<BaseBuildObject>().BuildCompelete(UserManager.instance.GetClientBuildId());

		BuildPacket.instance.BuildPacketSendMessage(m_OnBuildObject, true);
		
		// The next copy searches around this position, and the drag restarts from here.
		m_vNextBuildPos = m_OnBuildObject.transform.position;
		m_vTouchPos = m_OnBuildObject.transform.position;
		m_eBuildState = BUILDSTATE.BUILD_CREATE;
		// The footprint must be blocked before the next Building call, or the nearest-cell search
		// would choose this same spot again.
		SetMarkBuildAreaOnUseClientPos(m_OnBuildObject.transform.position.x, m_OnBuildObject.transform.position.z, 
									   m_iBuildSize, true);
		
		// Runs last because it may stop the BUILD_CREATE chain set above.
		TutorialMode();
	}
	
	//월드의 중심지점을 스크린의 중앙을 바탕으로 검색
	//BUILD_STATE : BUILD_INIT_BUILD
	private Vector3 SearchCenterPosInWorld()
	{
		Vector3 			vTempFocusPoint 		= new Vector3(0, 0, 0.0001f);
		// Integer halves of the screen size give the screen centre in pixels.
		Vector2 			vCreatePos = new Vector2(Screen.width/2, Screen.height/2);

		Ray 			ray = Camera.main.ScreenPointToRay(vCreatePos);
		

		// Without a hit on the centre-check layer, the world origin with z 0.0001 is returned.
		if(	Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lCenterCheckLayer) )
		{
			vTempFocusPoint = m_hitRaycast.point;
			vTempFocusPoint.x = vTempFocusPoint.x - (float)Math.IEEERemainder(vTempFocusPoint.x - m_fMoveGrid, 1);
			vTempFocusPoint.z = vTempFocusPoint.z - (float)Math.IEEERemainder(vTempFocusPoint.z - m_fMoveGrid, 1);
		}
		
		return vTempFocusPoint;
	}
	
	//건설 될 지역이 화면의 영역에 있는지 검토
	private bool CheckScreenEnableOnBuildArea(int iPosX, int iPoxY)
	{
		Vector3 			vTempFocusPoint 		= new Vector3(0, 0, 0);

		// Index to world uses cell - 14 without the offset, so only that single cell point is
		// tested, not the whole footprint.
		vTempFocusPoint.x		= iPosX - 14;
		vTempFocusPoint.y 		= 0;
		vTempFocusPoint.z		= iPoxY - 14;
		
		vTempFocusPoint 		= Camera.main.WorldToScreenPoint(vTempFocusPoint);
		
		// The point must project at least one pixel inside every screen edge.
		if(vTempFocusPoint.x < 1 || vTempFocusPoint.y < 1 || 
			vTempFocusPoint.x > Screen.width - 1 || vTempFocusPoint.y > Screen.height - 1) 
		{
			return false;
		}
		
		return true;
	}
	
	//BUILD_STATE : BUILD_CONTINUE
	public void SetBuildCancle() {
		// Full cancel: restore the UI bars, reset the back-button index, destroy the building
		// being placed, return to ready and normal game state, and reset the tutorial.
		AndroidBackBtnManager.instance.SetBtnIdxInit();
		Game_Ui_Controller.instance.MainBar_Up_Button();
		Game_Ui_Controller.instance.LMainBar_View();
		Game_Ui_Controller.instance.TopBar_Down_Button();
		Game_Ui_Controller.instance.Build_Mode_Cancel();
		
		Destroy(m_OnBuildObject);
		
		m_eBuildState = BUILDSTATE.BUILD_READY;
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

		Tutorial.instance.Tutorial_State_Reset();
		Tutorial.instance.RefreshTutorialMode();
	}

	/// <summary>
	/// Resets only the states and leaves m_OnBuildObject in the scene, for cases where the object
	/// is kept or was already destroyed.
	/// </summary>
	public void SetBuildCancleNoCorsor() {
		m_eBuildState = BUILDSTATE.BUILD_READY;
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
	}
	
	//BuildState를 세팅해준다.
	public void SetBuildState(BUILDSTATE eBuildState) {
		m_eBuildState = eBuildState;
	}
	
	//BuildState를 Return 해준다.
	public BUILDSTATE GetBuildState() {
		return m_eBuildState;
	}
	
	/// <summary>
	/// The offset is half of size minus one: 1 gives 0, 2 gives 0.5 and 3 gives 1. Any other size
	/// returns 0.
	/// </summary>
	public float ConvertBuildMoveGrid(int iSize) {
		float			fMoveGrid 		= 0.0f;
		
		//사이즈에 알맞은 이동가능한 그리드 수 연산
		switch(iSize) {
			case 1 :
				fMoveGrid = 0;
			break;
			
			case 2 :
				fMoveGrid = 0.5f;
			break;
			
			case 3 :
				fMoveGrid = 1.0f;
			break;
		}
		
		return fMoveGrid;
	}
	
	public void DeleteEditMoveBar()
	{
		// Removes the move UI and cursor but keeps the building and the build state.
		m_OnBuildObject.GetComponent<BaseBuildObject>().HideMoveUI();
		m_OnBuildObject.GetComponent<BaseBuildObject>().DeleteMoveUI();
		m_OnBuildObject.GetComponent<BaseBuildObject>().HideCorsor();
	}
	
	public void DeleteBuildingBar()
	{
		// Removes the building UI and cursor, then SetBuildCancle destroys the building itself.
		m_OnBuildObject.GetComponent<BaseBuildObject>().HideBuildingUI();
		m_OnBuildObject.GetComponent<BaseBuildObject>().DeleteBuildingUI();
		m_OnBuildObject.GetComponent<BaseBuildObject>().HideCorsor();
		SetBuildCancle();
	}
	
	/// <summary>
	/// Building data as exchanged with the server and handed to BaseBuildObject.LoadBuilding.
	/// </summary>
	public class BuildingDto {
		public long	iClientBuildingId;			//클라이언트에서 발생시킨 건물 구분자 ID = UID
		public int	iStaticBuildingId;			//스태틱 건물 ID = BID
		public int	iBuildStep;					//건설 단계
		public bool bBuildComplete;				//건설시작 유무
		public int	iStaticMapId;				//건물을 배치한 맵 ID
		/// <summary>
		/// Server grid coordinates, 4 below the array index; LoadBuilding turns them into world x
		/// and z.
		/// </summary>
		public int	iPosX;						//맵 중 건물 건설 X좌표
		public int	iPosY;						//맵 중 건물 건설 Y좌표
		public int	iBuildingStatus;			//건물 상태
		public int	iBuildingBeginTime;			//건설시작 시간
		public int	iBuildingEndTime;			//건설종료 예상 시간
		public int	iBuildingProductId;			//주민생산건물일 경우 생산 상품 ID
	};
}
