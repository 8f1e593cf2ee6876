/*
 * Drives an orthographic camera from input: one-finger touch or left-mouse drags pan, and
 * two-finger pinch or the scroll wheel zooms, between limits chosen per iOS device generation.
 * Input never moves the camera directly. It moves a hidden dummy object, a raycast from the dummy
 * undoes the step if it misses m_lCenterCheckLayer, and the camera then eases toward the dummy
 * with SmoothDamp. Zoom works the same way, with m_fOrthSize as the eased target. UpdateProcess
 * must be called every frame by the owner, since Unity does not call it on its own.
 */
using UnityEngine;
using System.Collections;

public class CameraManager : MonoBehaviour
{
	private static CameraManager s_Instance = null;
	public static CameraManager instance
	{
		get
		{
			if ( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof( CameraManager ) as System.Type ) as CameraManager;
				if ( s_Instance == null )
				{
					GameObject obj = new GameObject( "CameraManager" );
					s_Instance = obj.AddComponent ( typeof( CameraManager ) ) as CameraManager ;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	public delegate void EventHandler();

	public event EventHandler OnHideIconEvent;
	public event EventHandler OnViewIconEvent;
	
	/// <summary>
	/// Stays true until the first held frame of the left button records the drag origin; it is set
	/// back to true on release.
	/// </summary>
	private bool m_bFirstClick = true;
	private Vector2 m_vStartTouchPos = new Vector2( 0.0f , 0.0f );

	/// <summary>
	/// When true, the next two-finger move only records the starting finger distance instead of
	/// zooming.
	/// </summary>
	private bool m_bFirstTwoTouch = true;

	public LayerMask m_lCenterCheckLayer;
	private RaycastHit m_hitRaycast;

	/// <summary>
	/// A smaller orthographic size shows less of the world, so zooming in lowers the size toward
	/// m_fMizZoomSize. CameraSetting overwrites all three values in Start.
	/// </summary>
	public float m_fMizZoomSize = 3.0f;
	public float m_fStartZoomSize = 4.9f;
	public float m_fMaxZoomSize = 8.0f;

	private float m_fTransDampSmoothTime = 0.1f;
	private float m_fMoveSpeed = 0.5f;
	private float m_fZoomSpeed_OnMouse = 30.0f;
	private float m_fZoomSpeed_OnTouch = 0.05f;
	private float m_fScaleDampSmoothTime = 0.05f;

	private float m_fTouchBeginTime;
	private int m_iTouchCount;
	private Vector2 m_vDeltaPos = new Vector2( 0.0f , 0.0f );
	private Vector3 m_vecTransVelocity = Vector3.zero;
	private float m_fScaleDampVelocity;	

	private bool m_bEditer;
	
	public enum ZoomType
	{
		NONE     = 0,
		ZOOM_IN  = 1,
		ZOOM_OUT = 2,
	}
	private ZoomType m_eZoomType;
	
	/// <summary>
	/// The pan target the camera chases.
	/// </summary>
	private GameObject m_objCameraMoveDummy;

	/// <summary>
	/// The dummy's local position before the latest pan step; it is restored when the bound raycast
	/// misses.
	/// </summary>
	private Vector3 m_vec3PreWolrdCamDummyPos = new Vector3( 0.0f , 0.0f , 0.0f );

	private float m_fFirstDistance;
	private float m_fNowDistance;

	/// <summary>
	/// The size SmoothDamp eases toward. GetOrthSize reports this target, which can differ from the
	/// camera's current size.
	/// </summary>
	private float m_fOrthSize;

	void Awake()
	{
		m_objCameraMoveDummy = new GameObject();
		m_objCameraMoveDummy.name = "CamMoveDummy";
		m_objCameraMoveDummy.transform.position = transform.position;
		m_objCameraMoveDummy.transform.rotation = transform.rotation;
		// The camera must have a parent, because the dummy is placed under it so its local
		// position shares the camera's space.
		m_objCameraMoveDummy.transform.parent = transform.parent.transform;
		
		// Editerの場合.
		if ( Application.isEditor == true )
		{
			m_bEditer = true;
		}
		else
		{
			m_bEditer = false;
		}
	}
	
	void Start()
	{
		CameraSetting();

		// Set directly, so the first frame already uses the device's start size without easing.
		transform.camera.orthographicSize = m_fStartZoomSize;
		m_fOrthSize = m_fStartZoomSize;
	}

	public void SetCameraDummyPos( Vector3 vecPos )
	{
		m_objCameraMoveDummy.transform.position = vecPos;
	}

	public float GetOrthSize()
	{
		return m_fOrthSize;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Camera Shake 로직
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void ShakeMainCamera( float fCameraShakeTime )
	{
		StartCoroutine( "PlayCameraAnimationSchedule", fCameraShakeTime );
	}
	
	IEnumerator PlayCameraAnimationSchedule( float fCameraShakeTime )
	{
		// Plays and then stops the named clip on the parent's Animation component, which must
		// exist. Stop runs after the given number of seconds.
		transform.parent.transform.gameObject.GetComponent<Animation>().Play("ca_world_shake");
		yield return new WaitForSeconds( fCameraShakeTime );
		
		transform.parent.transform.gameObject.GetComponent<Animation>().Stop();
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Platform별 게임카메라 최대최소줌 세팅 함수
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private void CameraSetting()
	{
		// Any generation not listed falls to default. iPads wider than 1500 pixels get larger
		// sizes, so more of the world fits on screen.
		switch( iPhone.generation )
		{
		case iPhoneGeneration.iPhone3G:
		case iPhoneGeneration.iPhone3GS:
		case iPhoneGeneration.iPhone4:
		case iPhoneGeneration.iPhone4S:
		case iPhoneGeneration.iPhone5:
			m_fMizZoomSize = 3.5f;
			m_fStartZoomSize = 5.3f;
			m_fMaxZoomSize = 8.0f;
			break;
			
		case iPhoneGeneration.iPad1Gen:
		case iPhoneGeneration.iPad2Gen:
		case iPhoneGeneration.iPad3Gen:
		case iPhoneGeneration.iPadUnknown:
			if( Screen.width > 1500 )
			{
				m_fMizZoomSize = 4.35f;
				m_fStartZoomSize = 6.6f;
				m_fMaxZoomSize = 10.0f;
			}
			else
			{
				m_fMizZoomSize = 3.5f;
				m_fStartZoomSize = 5.3f;
				m_fMaxZoomSize = 8.0f;				
			}
			
			break;
			
		default:
			m_fMizZoomSize = 3.5f;
			m_fStartZoomSize = 5.3f;
			m_fMaxZoomSize = 8.0f;			
			break;
		}
	}

	private void HideIconOnOrthoSize()
	{
		// For example, with a start size of 5.3 and a margin of 1, icons hide at sizes above 6.3.
		if ( transform.camera.orthographicSize > m_fStartZoomSize + SettingManager.instance.m_fHideWorldIconMagin )
		{
			OnHideIconEvent();
		}
		else
		{
			OnViewIconEvent();
		}
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Scene에서 Main Camera 업데이트
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void UpdateProcess()
	{
		// Mouse input in the editor and touch input elsewhere; the choice is fixed in Awake.
		if ( m_bEditer == true )
		{
			MouseUpdate();
		}
		else
		{
			TouchUpdate();
		}
	}

	private void TouchUpdate()
	{
		m_iTouchCount = Input.touchCount;

		SetTransOnTouch();
		SetScaleOnTouch();
	}
		
	private void MouseUpdate()
	{
		SetScaleOnMouseZoom();
		SetTransOnMouseMove();
	}

	private void SetScaleOnTouch()
	{
		float fZoom = 0.0f;
		
		// Zooms only while both touches are in the Moved phase. Any other phase or touch count
		// re-arms m_bFirstTwoTouch, so the next pinch records a new base distance. The base stays
		// fixed for the whole pinch, so the rate grows with total spread: fingers 100 pixels
		// further apart than at start give 100 * 0.05 = 5 size units per second, clamped to
		// 0.001–20.
		if ( m_iTouchCount == 2 )
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				if ( Input.GetTouch(1).phase == TouchPhase.Moved )
				{
					if ( m_bFirstTwoTouch == true )
					{
						m_fFirstDistance = Vector2.Distance( Input.touches[0].position , Input.touches[1].position );
						m_bFirstTwoTouch = false;
					}
					else
					{
						m_fNowDistance = Vector2.Distance( Input.touches[0].position , Input.touches[1].position );
						float fSub = 0.0f;
						
						if ( m_fNowDistance > m_fFirstDistance )
						{
							fSub = m_fNowDistance - m_fFirstDistance;
							fZoom = Mathf.Clamp( fSub * m_fZoomSpeed_OnTouch , 0.001f , 20.0f );							
							ZoomIn( fZoom );
						}
						else if ( m_fNowDistance < m_fFirstDistance )
						{
							fSub = m_fFirstDistance - m_fNowDistance;
							fZoom = Mathf.Clamp( fSub * m_fZoomSpeed_OnTouch , 0.001f , 20.0f );							
							ZoomOut( fZoom );
						}
					}
					
					// Every zooming frame starts another TouchCheckManager coroutine with a 0.5
					// second argument.
					StartCoroutine( TouchCheckManager.instance.TwoTouchEndSchdule( 0.5f ) );
				}
				else
				{
					m_bFirstTwoTouch = true;
				}
			}
			else
			{
				m_bFirstTwoTouch = true;
			}
		}
		else
		{
			m_bFirstTwoTouch = true;
		}

		// Easing starts only after the first zoom sets m_eZoomType. It is never set back to NONE,
		// so from then on the size keeps tracking m_fOrthSize.
		switch ( m_eZoomType )
		{
		case ZoomType.ZOOM_IN :
		case ZoomType.ZOOM_OUT :
			transform.camera.orthographicSize = Mathf.SmoothDamp( 	transform.camera.orthographicSize , 
			                                                      m_fOrthSize , 
			                                                      ref m_fScaleDampVelocity , 
			                                                      m_fScaleDampSmoothTime );
			break;
		}
	}
	
	private void ZoomIn( float fZoomSpeed )
	{
		m_eZoomType = ZoomType.ZOOM_IN;
		
		// The target is built from the camera's current size, not the last target, and then
		// clamped to the minimum. For example, size 5.0, speed 30 and a 0.02 second frame give
		// 4.4.
		m_fOrthSize = transform.camera.orthographicSize - ( fZoomSpeed * Time.deltaTime );
		
		if ( m_fOrthSize < m_fMizZoomSize )
		{
			m_fOrthSize = m_fMizZoomSize;
		}
	}
	
	private void ZoomOut( float fZoomSpeed )
	{
		m_eZoomType = ZoomType.ZOOM_OUT;
		
		// Mirror of ZoomIn, clamped to the maximum. For example, 7.9 + 30 * 0.02 = 8.5 becomes
		// 8.0.
		m_fOrthSize = transform.camera.orthographicSize + ( fZoomSpeed * Time.deltaTime );
		
		if ( m_fOrthSize > m_fMaxZoomSize )
		{
			m_fOrthSize = m_fMaxZoomSize;
		}
	}

	private void SetScaleOnMouseZoom()
	{
		// Every scroll step uses the fixed speed of 30, whatever the wheel amount.
		if ( Input.GetAxis( "Mouse ScrollWheel") > 0.0f )
		{
			ZoomIn( m_fZoomSpeed_OnMouse );
		}
		else if ( Input.GetAxis( "Mouse ScrollWheel") < 0.0f )
		{
			ZoomOut( m_fZoomSpeed_OnMouse );
		}

		switch ( m_eZoomType )
		{
		case ZoomType.ZOOM_IN :
		case ZoomType.ZOOM_OUT :
			transform.camera.orthographicSize = Mathf.SmoothDamp( 	transform.camera.orthographicSize , 
			                                                      m_fOrthSize , 
			                                                      ref m_fScaleDampVelocity , 
			                                                      m_fScaleDampSmoothTime );
			break;
		}
	}

	/// <summary>
	/// Rescales a touch's movement to this frame's length. A touch deltaTime of 0 makes the ratio
	/// NaN or infinite, and it falls back to 1. For example, a 0.016 second frame and a 0.032
	/// second touch delta halve deltaPosition.
	/// </summary>
	public static Vector2 FixTouchDelta( Touch aT )
	{
		float f = Time.deltaTime / aT.deltaTime;
		
		if ( float.IsNaN(f) || float.IsInfinity(f) )
		{
			f = 1;
		}
		
		return  aT.deltaPosition * f;
	}
	
	void OnPress( bool isPessed )
	{
		if ( isPessed == true )
		{
			SetTransOnTouch();
		}
	}

	private void SetTransOnTouch()
	{
		///////////////////////////////////////////////////////////////////////////////////////////////
		// 모바일 멀티 터치 부분
		if( Input.touchCount == 1 )
		{
			switch( Input.GetTouch(0).phase )
			{
			case TouchPhase.Began: 
				m_fTouchBeginTime = Time.time;
				// Syncing the dummy to the camera at touch start stops a leftover offset from
				// making the camera jump.
				m_objCameraMoveDummy.transform.position = transform.position;
				m_objCameraMoveDummy.transform.rotation = transform.rotation;
				break;
				
			case TouchPhase.Moved:
				// Moves within 0.05 seconds of the touch starting are ignored.
				if ( ( Time.time - m_fTouchBeginTime ) > 0.05f )
				{
					m_vec3PreWolrdCamDummyPos = m_objCameraMoveDummy.transform.localPosition;
					// The screen delta is negated so the dummy moves against the finger, then
					// scaled by frame time and m_fMoveSpeed. For example, 10 pixels at 0.02
					// seconds gives 10 * 0.02 * 0.5 = 0.1 units.
					m_vDeltaPos = Input.GetTouch(0).deltaPosition;
					m_vDeltaPos.x = -m_vDeltaPos.x;
					m_vDeltaPos.y = -m_vDeltaPos.y;
					
					m_vDeltaPos = m_vDeltaPos * ( Time.deltaTime * m_fMoveSpeed );
					
					// Translate uses the dummy's own axes, which match the camera's because its
					// rotation was copied when the touch began.
					m_objCameraMoveDummy.transform.Translate(m_vDeltaPos.x , m_vDeltaPos.y , 0.0f );
					
					SetWorldBoundCheckRayCast();
				}
				break;
			}
		}
		
		// Runs every frame, with or without a touch, so the camera keeps settling after release.
		transform.position = Vector3.SmoothDamp( transform.position, m_objCameraMoveDummy.transform.position, ref m_vecTransVelocity, m_fTransDampSmoothTime );
	}
	
	private void SetTransOnMouseMove()
	{
		if ( Input.GetMouseButton( 0) == true )
		{
			if ( m_bFirstClick == true )
			{
				m_bFirstClick = false;
				m_objCameraMoveDummy.transform.position = transform.position;
				m_objCameraMoveDummy.transform.rotation = transform.rotation;
				m_vStartTouchPos.x = Input.mousePosition.x;
				m_vStartTouchPos.y = Input.mousePosition.y;
			}
			else
			{
				m_vec3PreWolrdCamDummyPos = m_objCameraMoveDummy.transform.localPosition;

				// The delta is measured from the press point, not the previous frame, so holding
				// still away from that point keeps panning at a rate proportional to the distance.
				m_vDeltaPos.x = Input.mousePosition.x - m_vStartTouchPos.x;
				m_vDeltaPos.y = Input.mousePosition.y - m_vStartTouchPos.y;
				
				m_vDeltaPos.x = -m_vDeltaPos.x;
				m_vDeltaPos.y = -m_vDeltaPos.y;

				m_vDeltaPos = m_vDeltaPos * ( Time.smoothDeltaTime * m_fMoveSpeed );
				
				m_objCameraMoveDummy.transform.Translate(m_vDeltaPos.x , m_vDeltaPos.y , 0.0f );

				SetWorldBoundCheckRayCast();
			}
		}
		else if ( Input.GetMouseButtonUp( 0 ) == true )
		{
			m_bFirstClick = true;
		}
		
		transform.position = Vector3.SmoothDamp( transform.position, m_objCameraMoveDummy.transform.position, ref m_vecTransVelocity, m_fTransDampSmoothTime );
	}
	
	private void SetWorldBoundCheckOnMapPoint()
	{
		//맵정보에 정중앙 좌표에 도달할 수 있는 레이캐스트를 이용해서 처리 
		int iMapCenter = WorldManager.instance.GetMapInfo().iMapSize / 2;
		Vector3 vEndPosFromCenter = new Vector3( iMapCenter , 0.0f , iMapCenter );
		Vector3 screenPos = Camera.main.WorldToScreenPoint( vEndPosFromCenter );
	}
	
	private void SetWorldBoundCheckRayCast()
	{
		// The ray starts at the dummy and points along the camera's forward. A miss on
		// m_lCenterCheckLayer puts the dummy back where it was before this step, so panning only
		// reaches places where that layer lies along the view direction.
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		if ( Physics.Raycast( m_objCameraMoveDummy.transform.position, fwd , out m_hitRaycast, Mathf.Infinity, m_lCenterCheckLayer ) == false )
		{
			m_objCameraMoveDummy.transform.localPosition = m_vec3PreWolrdCamDummyPos;
		}
	}
	
	private void MoveCamManual( Vector2 vec2MoveDelta )
	{
		m_vec3PreWolrdCamDummyPos = m_objCameraMoveDummy.transform.localPosition;
		m_vDeltaPos = vec2MoveDelta;
		// Applies one step per call, so the caller has to keep calling to keep moving.
		m_vDeltaPos = -m_vDeltaPos * ( Time.deltaTime * m_fMoveSpeed );
		m_objCameraMoveDummy.transform.Translate( m_vDeltaPos.x , m_vDeltaPos.y , 0.0f );
		SetWorldBoundCheckRayCast();
		transform.position = Vector3.SmoothDamp( transform.position, m_objCameraMoveDummy.transform.position, ref m_vecTransVelocity, m_fTransDampSmoothTime );
	}

	public void CheckScreenEnableMoveCamera( Vector3 vecFindPos )
	{
		bool bTransFlag = false;

		Vector2 vec2MoveDelta = new Vector2( 0.0f , 0.0f );
		Vector3 screenPos = Camera.main.WorldToScreenPoint( vecFindPos );

		// A point within 100 pixels of an edge triggers a 20 unit delta that MoveCamManual
		// negates. For example, a point near the left edge moves the dummy left by 20 * 0.02 * 0.5
		// = 0.2 units on a 0.02 second frame.
		if ( screenPos.x < 100.0f )
		{
			vec2MoveDelta.x = 20.0f;
			bTransFlag = true;
		}
		if ( screenPos.y < 100.0f )
		{
			vec2MoveDelta.y = 20.0f;
			bTransFlag = true;
		}

		// The right and top checks run after the left and bottom ones, so they win when both apply
		// on the same axis.
		if ( screenPos.x > Screen.width - 100 )
		{
			vec2MoveDelta.x = -20.0f;
			bTransFlag = true;
		}
		if ( screenPos.y > Screen.height - 100 )
		{
			vec2MoveDelta.y = -20.0f;
			bTransFlag = true;
		}

		if ( bTransFlag == true )
		{
			MoveCamManual( vec2MoveDelta );
		}
	}
}
