/*
 * Moves the GameObject it sits on toward a point picked on screen. In the editor a left mouse
 * release, and on devices a single-finger tap, is cast as a ray from the main camera against
 * m_lCollisionLayer. A hit stores the destination and starts movement. The class has no Update of
 * its own, so UpdateProcess must be called every frame; it chooses the input path, and each call
 * steps the CharacterController toward the destination until it is within 0.1 units. A lazily
 * created singleton gives access.
 */
using UnityEngine;

public class AvataManager : MonoBehaviour {

	
	private static AvataManager s_Instance = null;
	public static AvataManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AvataManager)) as AvataManager;
				
				if (s_Instance == null)
				{
					GameObject go = new GameObject("AvataManager");
					s_Instance = go.AddComponent(typeof(AvataManager)) as AvataManager;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	
	//==================================================================================================================
	// Awake, Start
	//==================================================================================================================
	private bool m_bApplicationEditer;
	void Awake()
	{
		if(Application.isEditor)
		{
			// Set once in Awake, so UpdateProcess never switches between mouse and touch input at
			// runtime.
			m_bApplicationEditer = true;
		}
		else
		{
			m_bApplicationEditer = false;
		}
		
		// Move drives this controller, so it must sit on the same GameObject.
		m_ConCharacterMove = gameObject.GetComponent<CharacterController>();
	}
	
	// Use this for initialization
	void Start () 
	{
		m_bIsMove = false;
	}

	//==================================================================================================================
	// Update
	//==================================================================================================================
	
	public float m_fMoveVelocity = 10.0f;
	CharacterController m_ConCharacterMove;
	TouchPhase m_prvTouchState;
	private RaycastHit m_Rayhit = new RaycastHit();
	private Vector3 m_vDestination = new Vector3(0.0f, 0.0f, 0.0001f);
	public LayerMask m_lCollisionLayer;
	
	public void UpdateProcess()
	{
		if(m_bApplicationEditer)
		{
			MouseLateUpdate();
		}
		else
		{
			TouchLateUpdate();
		}
	}
	
	private int m_iTouchCount;
	private bool m_bIsMove;
	Ray m_rRay;
	void TouchLateUpdate()
	{
		m_iTouchCount = Input.touchCount;
		if(m_iTouchCount == 1)
		{
			// A tap counts only when the phase stored on the frame before Ended was Stationary. A
			// drag leaves Moved stored, so lifting the finger after it sets no destination.
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(m_prvTouchState == TouchPhase.Stationary)
				{
					m_rRay = Camera.main.ScreenPointToRay(Input.touches[0].position);
	
  					if (Physics.Raycast(m_rRay, out m_Rayhit, Mathf.Infinity, m_lCollisionLayer))
	  				{
						m_vDestination = m_Rayhit.point;
						m_bIsMove = true;
  					}
				}						
			}
			else
			{
				m_prvTouchState = Input.GetTouch(0).phase;
			}
		}
		
		if(m_bIsMove)
		{
			Move();
		}	
	}	
	
	void MouseLateUpdate()
	{
		if(Input.GetMouseButtonUp(0))
		{
			m_rRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
  			if (Physics.Raycast(m_rRay, out m_Rayhit, Mathf.Infinity, m_lCollisionLayer))
  			{
				m_vDestination = m_Rayhit.point;
				m_bIsMove = true;
  			}			
		}
		
		if(m_bIsMove)
		{
			Move();
		}	
	}
	
	
	void Move () 
	{
		// Stops within 0.1 units rather than at exact equality, since fixed-size steps would step
		// past the point and never land on it exactly.
		if(Vector3.Distance(transform.position, m_vDestination) <= 0.1f)
		{
			m_bIsMove = false;
			return;
		}
		
		Vector3 vMove = m_vDestination - transform.position;
		
		// The normalised direction is scaled to a per-frame step: with m_fMoveVelocity 10 and a
		// 0.02 s frame the avatar advances 0.2 units.
		vMove = Vector3.Normalize(vMove);
		vMove *= Time.deltaTime * m_fMoveVelocity;
		
		m_ConCharacterMove.Move(vMove);
	}
	
}
