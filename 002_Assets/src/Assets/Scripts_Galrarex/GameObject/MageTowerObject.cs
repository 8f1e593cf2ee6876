using UnityEngine;

public class MageTowerObject : MonoBehaviour {

	/// <summary>
	/// Set by a hide event, then consumed by the next view event.
	/// </summary>
	bool m_bCheckExitMoveMode;		//이동 모드 flag

	bool m_bReadyNewSkill;			//새로운 스킬 login flag
	GameObject m_objMagicCompleteUIEx;				//특성 UserUI to Text

	
	void Awake()
	{
		m_bCheckExitMoveMode = false;
		
		//플레이어가 처음 생성이 될 때 특성 ㅍㅍㅍ가 떠 있는 state check
		FirstCreateMagicCompleteUIEx();
		
		//옵션 처리 or 스킬 발동에 대한 조건이 보이지 않으므로 실 계산값으로 체크
		if (UserManager.instance.GetNowNodeIdx() != 0)
		{
			if (SkillPointCheck() > 0)
			{
				SetReadyNewSkillFlag(true);
			}
			else
			{
				SetReadyNewSkillFlag(false);
			}
		}
		else
		{
			SetReadyNewSkillFlag(false);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		
		GameStateManager.instance.OnHideIconEvent += OnHideIconEvent;
		GameStateManager.instance.OnViewIconEvent += OnViewIconEvent;
		
		if (m_bReadyNewSkill == false)
		{
			HideIcon();
		}
	}
	
	public void SetReadyNewSkillFlag(bool bFlag)
	{
		if (bFlag)
		{
			ViewIcon();
		}
		else
		{
			HideIcon();
		}
		
		// Remembered so OnViewIconEvent can restore the icon only when a skill is ready.
		m_bReadyNewSkill = bFlag;
	}

	//! 특성 ui 숨기기
	void HideIcon()
	{
		if (m_objMagicCompleteUIEx && m_objMagicCompleteUIEx.activeSelf)
		{
			m_objMagicCompleteUIEx.SetActive(false);
		}
	}

	//! 특성 ui 보이기
	void ViewIcon()
	{
		if (m_objMagicCompleteUIEx)
		{
			m_objMagicCompleteUIEx.SetActive(true);
		}
	}

	//! 모든 ui가 숨겨지는 event
	void OnHideIconEvent()
	{
		m_bCheckExitMoveMode = true;
		HideIcon();
	}
	
	//! 모든 ui가 켜지는 event
	void OnViewIconEvent()
	{
		if (m_bCheckExitMoveMode == true)
		{
			if (m_bReadyNewSkill == true)
			{
				// The icon is restored only if a skill is still ready.
				ViewIcon();
			}
			m_bCheckExitMoveMode = false;
		}
	}	
	
	//! 특성 ui 생성
	void FirstCreateMagicCompleteUIEx()
	{
		// Create Ballon UI
		Vector3 vCreatePosition = transform.position;
		vCreatePosition.y += 1;   // UI 위치 살ㅉㄱ높임 (강제로 높임)
		m_objMagicCompleteUIEx = GameObject.Instantiate(BuildResourceManager.instance.r_Balloon_Default, vCreatePosition, Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;
		m_objMagicCompleteUIEx.transform.parent = transform;
		
		Transform[] transArray = m_objMagicCompleteUIEx.GetComponentsInChildren<Transform>();
		foreach (Transform trans in transArray)
		{
			if (trans.name == "_icon")
			{
				GameObject objTemp = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_alarm") as GameObject;
				GameObject objCropImage = GameObject.Instantiate(objTemp, new Vector3(0,0,0.0001f), Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;
				
				objCropImage.transform.parent = trans.gameObject.transform;		// Balloon Ui에 직접부착
				objCropImage.transform.localPosition = ((GameObject)objTemp).gameObject.transform.localPosition;
				objCropImage.transform.localRotation = ((GameObject)objTemp).gameObject.transform.localRotation;
				objCropImage.transform.localScale = ((GameObject)objTemp).gameObject.transform.localScale;			// 이미지 리로드 되지 못하게수정
				
			}
			else if (trans.name == "_number")
			{
				UILabel uiLabel = trans.gameObject.GetComponent<UILabel>();
				// The balloon carries no count, so its number label is emptied.
				uiLabel.text = "";
				
			}
		}
	}
	
	//! 남은 특성 포인트 체크
	public int SkillPointCheck()
	{
		int iNowUserIdx = UserManager.instance.UserInfoValue.iUserLevel;
		
		int iNowPoint = SkillTreeUserManager.instance.GetSkillTotalPoint();
		
		// Table rows are indexed by level minus 1, so level 1 reads row 0.
		int iMaxTablePoint = TableManager.instance.GetUserLevelTableList()[iNowUserIdx - 1].iUserskillPoint;
		
		// A positive result means unspent points. It can be zero or below when the spent total
		// reaches the table value.
		int iSkillPoint = iMaxTablePoint - iNowPoint;
		
		return iSkillPoint;
	}
}
