using UnityEngine;


public class StoryMapCameraManager : MonoBehaviour
{
	public enum ZoomType
	{
		NONE = 0,
		ZOOM_IN,
		ZOOM_OUT,
	}

	//=============================================================
// INSTANCE
//=============================================================
	private static StoryMapCameraManager s_Instance = null;
	public static StoryMapCameraManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(StoryMapCameraManager))	as StoryMapCameraManager;
				if(s_Instance == null)
				{
					GameObject go = new GameObject("StoryMapCameraManager");
					s_Instance = go.AddComponent(typeof(StoryMapCameraManager))	as StoryMapCameraManager;
				}
			}
			return s_Instance;
		}
	}

	public GameObject m_objTopBox;
	public GameObject m_objBottomBox;
	public GameObject m_objRightBox;
	public GameObject m_objLeftBox;

	//터치
	private int m_iTouchCount;
	
	//터치 OR 마우스
	private bool m_bEditer;
	
	//트랜스폼이 DumVec3으로 이동
	private Vector3 m_Velocity = Vector3.zero;
	
	//실제 카메라가 움직일 DummyCamVec;
	private GameObject m_objCameraMoveDummy;
	
	//Dum Vec3에 탭이나 드래그를 할때 이전 더비의 벡터값을 임시 저장하는 백터
	private Vector3 m_vec3PreCamDummyPos = new Vector3(0,0,0.0001f);
	//World bound 넘어 갈때 처리용
	private Vector3 m_vecCheckLastPos = new Vector3(0,0,0.0001f);
	
	//카메라 무빙시 필요한 변수들
	// Transform Process
	//Cam Move Speed - 클수록 빠르게 변경
	private float m_fDampSmoothTime = 0.1f;
	
	//카메라 이동 스피드 - 작을수록 민감도 좋음
	private float m_fMoveSpeed = 0.1f;
	
	//PicMaxSize - 배경이미지 px 절반 size - X Margin / Y Margin - 배경이미지가 움직이는 바운더리
	private float m_fMapMargin = 70;
	private float m_fMapPicHalfWidth = 1424;
	private float m_fMapPicHalfHeight = 762;
	private float m_fMapPicScale = 1.57f;
	
	//스타트 Pos
	private Vector2 m_vStartPos = new Vector2(0,0);
	private Vector2 m_vDeltaMovePos = new Vector2(0,0);
	//End Trans---------------------------------
	
	//줌 값-------------------------------------
	private float m_fStartZoomSize = 1; //시작 줌 값
	private float m_fMizZoomSize = 1; //줌으로 설정되는 최소 Size
	private float m_fMaxZoomSize = 2.2f; //Max Size - 임시로 설정
	
	//카메라 Scale시 필요한 변수들
	private float m_fScaleDampVelocity;//스케일 방향값
	private float m_fScaleDampSmoothTime = 0.15f; // Cam Zoom 동작시 스케일 DampTime
	//Zoom Speed Mouse - Mouse ScrollWheel- Mouse Zoom 설정한 고정 값
	// Zoom Speed Touch - touch 이동거리에 timedelta - Touch Zoom 설정한 고정 값
	private float m_fZoomSpeed_OnMouse = 10;
	private float m_fZoomSpeed_OnTouch = 30;
	private Vector3 m_ScaleTunePos = new Vector3 (0,0,0.0001f); //스케일시 경계면 넘어갈때 Dummy 카메라 위치 변경 값에 필요
	//End Scale--------------------------------
	
	// Check two Pinch Begin
	private bool m_bFirstClick = true;
	private bool m_bFirstTwoTouch = true;
	private float m_fFirstDistance;
	private float m_fNowDistance;
	private float m_fOrthSize; //줌 - 레벨지정값
	private ZoomType m_eZoomType;
	// Check two Pinch End

	void OnApplicationQuit() {
		// Clearing the reference on quit keeps a destroyed instance from being returned.
		s_Instance = null;
	}

	
	void Awake()
	{
		CreateCameraMoveDummy();
		
		if(Application.isEditor)
		{
			m_bEditer = true;
		}
		else
		{
			m_bEditer = false;
		}

	}

	//카메라 무비용 Dum생성
	void CreateCameraMoveDummy()
	{	
		m_objCameraMoveDummy = new GameObject();
		m_objCameraMoveDummy.name = "StoryCamMoveDummy";
		m_objCameraMoveDummy.transform.position = this.transform.position;
		m_objCameraMoveDummy.transform.rotation  = this.transform.rotation; 
		// The dummy shares the camera's parent, so its localPosition is in the same space the map
		// bounds use. The camera must have a parent.
		m_objCameraMoveDummy.transform.parent = transform.parent.transform;
	}
	
	

    void Start()
    {
        SetMapScale();
		
        // SetMapScale must run first so the half sizes use the scale read from "scenario_map".
        // With the default scale 1.57 they become 1424 × 1.57 = 2235.68 and 762 × 1.57 = 1196.34.
        m_fMapPicHalfWidth = m_fMapPicHalfWidth * m_fMapPicScale;
        m_fMapPicHalfHeight = m_fMapPicHalfHeight * m_fMapPicScale;

        transform.camera.orthographicSize = m_fStartZoomSize;
    }

    private void SetMapScale()
    {
        Transform[] TrArray = this.gameObject.transform.parent.transform.GetComponentsInChildren<Transform>();

        foreach (Transform tr in TrArray)
        { 
            if(tr.name == "scenario_map")
            {
                // If several children share this name the last one found wins. If none match, the
                // default 1.57 stays.
                m_fMapPicScale = tr.localScale.x;
            }
        }
    }

    //스토리 시나리오 맵 이동 - 최초 위치용
	public void SetCameraMoveToNode(Vector3 vecTransPos)
	{
		// Screen.width is in pixels but is subtracted from a local position. Example: at 1920 px
		// width this shifts x by 320.
		vecTransPos.x -= Screen.width / 6f;
		
		m_fOrthSize = m_fMizZoomSize ;
		transform.camera.orthographicSize = m_fMizZoomSize;
	
		m_objCameraMoveDummy.transform.localPosition = vecTransPos;
		// The camera snaps to the dummy here with no smoothing.
		this.transform.position	=  m_objCameraMoveDummy.transform.position;
	}
	
	//맵이 움직여도 현제 Node를 중심으로 카메라가 이동 하기 위함
	//퀘스트 리스트가 움직일 경우 - update 때 마다 호출
	public void SetCameraMoveDummyPos(Vector3 vecTransPos)
	{
		m_objCameraMoveDummy.transform.localPosition = vecTransPos;
		this.transform.position	=  m_objCameraMoveDummy.transform.position;
	}
	
	
	//Process - Update
	public void UpdateProcess()
	{
		if(m_bEditer)
		{
			MouseUpdate();
		}
		else
		{
			TouchUpdate();
		}
	}
	

	/// <summary>
	/// This runs the zoom and position smoothing and the edge clamp without reading input.
	/// </summary>
	public void FakeUpdateProcess()
	{
		transform.camera.orthographicSize = Mathf.SmoothDamp(transform.camera.orthographicSize, m_fOrthSize,ref m_fScaleDampVelocity, m_fScaleDampSmoothTime);
        
		this.transform.position	= Vector3.SmoothDamp(this.transform.position, m_objCameraMoveDummy.transform.position, ref m_Velocity, m_fDampSmoothTime);
		
		CheckWorldMapPosTune();
	}

    // 월드맵 - 오픈무비 처리
	public void SetFirstClickFlag(bool bFlag)
	{
		m_bFirstClick = bFlag;
	}

	
	//UPDATE
	//TouchProcess
	//터치 상태 - 터치마우스 앤드로이드
	private void TouchUpdate()
	{
		//Touch Count On Screen this time
		m_iTouchCount = Input.touchCount;

		SetTransOnTouch();
		
		SetScaleOnTouch();
	}
	
	//마우스 상태 - 에디터 상태
	private void MouseUpdate()
	{
		SetScaleOnMouseZoom();
		
		SetTransOnMouseMove();
	}
	
	
	private void ZoomIn(float fZoomSpeed)
	{
		m_eZoomType = StoryMapCameraManager.ZoomType.ZOOM_IN;
		// The step starts from the current size, not the previous target, so the target leads the
		// smoothed size by at most fZoomSpeed × deltaTime. Example: 10 × 0.016 = 0.16. The result
		// is kept within [m_fMizZoomSize, m_fMaxZoomSize], that is [1, 2.2].
		m_fOrthSize = transform.camera.orthographicSize - fZoomSpeed * Time.deltaTime;
		if(m_fOrthSize < m_fMizZoomSize)
		{
			m_fOrthSize = m_fMizZoomSize;
		}
	}
	
	private void ZoomOut(float fZoomSpeed)
	{
		m_eZoomType = StoryMapCameraManager.ZoomType.ZOOM_OUT;
		m_fOrthSize = transform.camera.orthographicSize + fZoomSpeed * Time.deltaTime;
		if(m_fOrthSize > m_fMaxZoomSize)
		{
			m_fOrthSize = m_fMaxZoomSize;
		}
	}

	private void SetScaleOnTouch()
	{
		//Limit Camera
		if(m_iTouchCount == 2 && Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			if(m_bFirstTwoTouch)
			{
				// The first moved frame only records the baseline. The baseline is not updated
				// while both fingers stay down, so zooming continues at a fixed rate as long as
				// the spread differs from its start.
				m_fFirstDistance = Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
				m_bFirstTwoTouch = false;
			}
			else
			{
				m_fNowDistance = Vector2.Distance(Input.touches[0].position,Input.touches[1].position);
				
				if(m_fNowDistance > m_fFirstDistance)
				{
					// Spreading the fingers lowers orthographicSize, which zooms in.
					ZoomIn(m_fZoomSpeed_OnTouch);
				}
				else if(m_fNowDistance < m_fFirstDistance)
				{
					ZoomOut(m_fZoomSpeed_OnTouch);
				}
			}
		}
		else
		{
			m_bFirstTwoTouch = true;
		}
		
		//------ Smooth damp Cam Zoom -----------
		switch(m_eZoomType)
		{
			case StoryMapCameraManager.ZoomType.ZOOM_IN:
			case StoryMapCameraManager.ZoomType.ZOOM_OUT:
				transform.camera.orthographicSize = Mathf.SmoothDamp(transform.camera.orthographicSize, m_fOrthSize,ref m_fScaleDampVelocity, m_fScaleDampSmoothTime);
			
				CheckWorldMapPosTune();
			break;

		}
		//--------------------------------------------
	}

	//마우스 Zoom 처리
	private void SetScaleOnMouseZoom()
	{
		if(Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			ZoomIn(m_fZoomSpeed_OnMouse);
		}
		else if(Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			ZoomOut(m_fZoomSpeed_OnMouse);
		}
		
		//------ Smooth damp Cam Zoom -----------
		switch(m_eZoomType){
		case StoryMapCameraManager.ZoomType.ZOOM_IN:
		case StoryMapCameraManager.ZoomType.ZOOM_OUT:
			transform.camera.orthographicSize = Mathf.SmoothDamp(transform.camera.orthographicSize, m_fOrthSize,ref m_fScaleDampVelocity, m_fScaleDampSmoothTime);
		
			CheckWorldMapPosTune();
		break;

		}
		//--------------------------------------------	
	}
	
	//카메라 Scale 할때 World 경계면 넘어가면 바운더리만큼 처리해주는 부분
	//이미지맵크기  /2, +margin + 카메라 Box 크기 = 최대 너비
	private void CheckWorldMapPosTune()
	{
		m_ScaleTunePos = m_objCameraMoveDummy.transform.localPosition;
		if(-(m_fMapPicHalfWidth + m_fMapMargin) > m_objCameraMoveDummy.transform.localPosition.x + m_objLeftBox.transform.localPosition.x)
		{
			m_ScaleTunePos.x = -(m_fMapPicHalfWidth + m_fMapMargin) - m_objLeftBox.transform.localPosition.x;
		}
		if(m_fMapPicHalfWidth + m_fMapMargin < m_objCameraMoveDummy.transform.localPosition.x + m_objRightBox.transform.localPosition.x)
		{
			m_ScaleTunePos.x = (m_fMapPicHalfWidth + m_fMapMargin) - m_objRightBox.transform.localPosition.x;
		}
		
		if(m_fMapPicHalfHeight + m_fMapMargin < m_objCameraMoveDummy.transform.localPosition.y + m_objTopBox.transform.localPosition.y)
		{
			m_ScaleTunePos.y = (m_fMapPicHalfHeight + m_fMapMargin) - m_objTopBox.transform.localPosition.y;
		}
		if(-(m_fMapPicHalfHeight + m_fMapMargin) > m_objCameraMoveDummy.transform.localPosition.y + m_objBottomBox.transform.localPosition.y)
		{
			m_ScaleTunePos.y = -(m_fMapPicHalfHeight + m_fMapMargin) - m_objBottomBox.transform.localPosition.y;
		}
		
		m_objCameraMoveDummy.transform.localPosition = m_ScaleTunePos;
	}

	
	//터치한 후 이동 처리하는 부분
	//다른 컴포넌트에서 Scale 될때 카메라가 이동될 경우 맵의 크기에대한 다른 고려 필요
	private void SetTransOnTouch()
	{
		//ContollKey Touch count 1
		//Move Process
		if(Input.touchCount == 1)
		{
			switch(Input.GetTouch(0).phase)
			{
			case TouchPhase.Began:
				//New CamDummy Set
				m_objCameraMoveDummy.transform.position = this.transform.position;
				m_objCameraMoveDummy.transform.rotation  = this.transform.rotation; 
			break;
			
			case TouchPhase.Moved:
				m_vec3PreCamDummyPos = m_objCameraMoveDummy.transform.localPosition;
			
				m_vDeltaMovePos = Input.GetTouch(0).deltaPosition; //Touch Delta Axis
				m_vDeltaMovePos = -m_vDeltaMovePos * m_fMoveSpeed;
				
				//가속 없애기
				m_vDeltaMovePos.x = Mathf.Lerp(0, m_vDeltaMovePos.x, Time.deltaTime);
				m_vDeltaMovePos.y = Mathf.Lerp(0, m_vDeltaMovePos.y, Time.deltaTime);
				
				//카메라 이동
				m_objCameraMoveDummy.transform.Translate(m_vDeltaMovePos.x,m_vDeltaMovePos.y,0);
				
				ChecKWorldBound();
			break;
			}
		}
		
		//Move To DummyCam
		this.transform.position = Vector3.SmoothDamp(this.transform.position, m_objCameraMoveDummy.transform.position, ref m_Velocity, m_fDampSmoothTime);
	}
	
	private void SetTransOnMouseMove()
	{
		if(Input.GetMouseButton(0))
		{
			// The flag can also be changed from outside through SetFirstClickFlag. If it is false
			// when a press starts, the first frame uses the old m_vStartPos.
			if(m_bFirstClick)
			{
				m_bFirstClick = false;

				m_objCameraMoveDummy.transform.position = this.transform.position;
				m_objCameraMoveDummy.transform.rotation  = this.transform.rotation; 
				
				m_vStartPos.x = Input.mousePosition.x;
				m_vStartPos.y = Input.mousePosition.y;
			}
			else
			{
				m_vec3PreCamDummyPos = m_objCameraMoveDummy.transform.localPosition;
			
				// The offset is measured from where the press began, not from the last frame.
				// Holding the mouse still away from that point keeps the camera moving.
				m_vDeltaMovePos.x = Input.mousePosition.x - m_vStartPos.x;
				m_vDeltaMovePos.y = Input.mousePosition.y - m_vStartPos.y;
				
				m_vDeltaMovePos = -m_vDeltaMovePos * m_fMoveSpeed;
				
				m_vDeltaMovePos.x = Mathf.Lerp(0, m_vDeltaMovePos.x, Time.deltaTime);
				m_vDeltaMovePos.y = Mathf.Lerp(0, m_vDeltaMovePos.y, Time.deltaTime);
				
				m_objCameraMoveDummy.transform.Translate(m_vDeltaMovePos.x,m_vDeltaMovePos.y,0);
				
				ChecKWorldBound();
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			m_bFirstClick = true;
		}
		
		this.transform.position = Vector3.SmoothDamp(this.transform.position, m_objCameraMoveDummy.transform.position, ref m_Velocity, m_fDampSmoothTime);
	}
	
	/// <summary>
	/// A drag that crosses an edge is undone per axis by returning to the position stored before
	/// the move, not clamped. The dummy's local z is then taken from m_vecCheckLastPos, which holds
	/// 0.0001 from its initializer.
	/// </summary>
	private void ChecKWorldBound()
	{
		if(-(m_fMapPicHalfWidth + m_fMapMargin) > m_objCameraMoveDummy.transform.localPosition.x + m_objLeftBox.transform.localPosition.x || m_fMapPicHalfWidth + m_fMapMargin < m_objCameraMoveDummy.transform.localPosition.x + m_objRightBox.transform.localPosition.x)
		{
			m_vecCheckLastPos.x = m_vec3PreCamDummyPos.x;
			m_vecCheckLastPos.y = m_objCameraMoveDummy.transform.localPosition.y;
			
			m_objCameraMoveDummy.transform.localPosition = m_vecCheckLastPos;
		}
		if( (m_fMapPicHalfHeight + m_fMapMargin) < (m_objCameraMoveDummy.transform.localPosition.y + m_objTopBox.transform.localPosition.y)
		|| -(m_fMapPicHalfHeight + m_fMapMargin) >  (m_objCameraMoveDummy.transform.localPosition.y + m_objBottomBox.transform.localPosition.y))
		{
			m_vecCheckLastPos.x = m_objCameraMoveDummy.transform.localPosition.x;
			m_vecCheckLastPos.y = m_vec3PreCamDummyPos.y;
			
			m_objCameraMoveDummy.transform.localPosition = m_vecCheckLastPos;
		}
	}

}
