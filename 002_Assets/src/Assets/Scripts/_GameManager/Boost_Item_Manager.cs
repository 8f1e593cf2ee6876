/*
 * Tracks the battle boost, which is active when the user's infinite flag is set or the expiry time
 * is still ahead of UserManager's command time. BattleBoostCheck stores that state in m_bUseBoost
 * before a battle and turns off the speed toggle once the boost has lapsed. After SetBoostTimerObj
 * supplies the village timer objects, Update refreshes the remaining-time label each frame while
 * the timer is visible, and hides the timer and animation when the boost ends.
 */
using UnityEngine;

// 전투 부스트 아이템 : 무한 사용 또는 만료 시간(서버 시간) 전까지 전투 가속을 쓸 수 있다
public class Boost_Item_Manager : MonoBehaviour
{
	private const int DayTime 	= 86400;
	private const int HourTime 	= 3600;
	private const int MinTime 	= 60;
	
	private GameObject m_ObjBoostTimer;			// 마을 부스트 타이머
	private GameObject m_ObjBoostAni;			// 부스트 되고있는 루프 애니메이션
	private GameObject m_ObjBoostTimerText;		// 남은 시간
	
	/// <summary>
	/// Only BattleBoostCheck updates this, so it can differ from the live expiry check between
	/// calls.
	/// </summary>
	private bool m_bUseBoost;					// 이번 전투에 부스트 사용 가능 (BattleBoostCheck)
	private bool m_bUseBoostItemSwitch;			// 전투 가속 켜짐
	
	private static Boost_Item_Manager s_Instance = null;
	public static Boost_Item_Manager instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(Boost_Item_Manager)) as Boost_Item_Manager;
				if(s_Instance == null)
				{
					GameObject container = new GameObject("Boost_Item_Manager");
					s_Instance = container.AddComponent(typeof(Boost_Item_Manager)) as Boost_Item_Manager;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	void Update()
	{
		// Nothing happens until SetBoostTimerObj has supplied a timer that is shown; a hidden
		// timer is not shown again from here.
		if(m_ObjBoostTimer == null || m_ObjBoostTimer.activeSelf == false)
		{
			return;
		}
		
		if(GetBoostActive() == false)
		{
			// On expiry this turns the timer and animation off, so on the next frame Update
			// returns early above.
			BoostTimerAnimationOnOff();
			return;
		}
		
		m_ObjBoostTimerText.GetComponent<UILabel>().text = GetBoostTimeText();
	}
	
	public void SetBoostTimerObj(GameObject objBoostTimer, GameObject objBoostAni, GameObject objBoostTimerText)
	{
		m_ObjBoostTimer = objBoostTimer;
		m_ObjBoostAni = objBoostAni;
		m_ObjBoostTimerText = objBoostTimerText;
	}
	
	// 무한 부스트
	public bool GetBoostInfinityCheck()
	{
		return UserManager.instance.UserInfoValue.bBattleBoostInfinite;
	}
	
	// 남은 부스트 시간 (초)
	private long GetBoostRemainTime()
	{
		// Zero or negative once the boost has expired; GetBoostActive treats that as inactive.
		return UserManager.instance.UserInfoValue.iBattleBoostExpireTime - UserManager.instance.GetCommandTime();
	}
	
	private bool GetBoostActive()
	{
		return GetBoostInfinityCheck() || GetBoostRemainTime() > 0;
	}
	
	// 전투 시작 전 (또는 서버가 부스트 만료를 알렸을 때) 사용 가능 여부 갱신, 만료되면 가속도 끈다
	public void BattleBoostCheck()
	{
		m_bUseBoost = GetBoostActive();
		if(m_bUseBoost == false)
		{
			// An expired boost forces the speed toggle off, so it does not carry into the battle.
			m_bUseBoostItemSwitch = false;
		}
	}
	
	public bool GetUseBoostCheck()
	{
		return m_bUseBoost;
	}
	
	// 전투 가속 켜기 / 끄기
	public void UseBoostItemSwitch()
	{
		m_bUseBoostItemSwitch = !m_bUseBoostItemSwitch;
	}
	
	public bool GetUseBoostItemSwitch()
	{
		return m_bUseBoostItemSwitch;
	}
	
	// 부스트 중이면 타이머와 루프 애니메이션을 켠다
	public void BoostTimerAnimationOnOff()
	{
		if(m_ObjBoostTimer == null)
		{
			return;
		}
		
		bool bActive = GetBoostActive();
		m_ObjBoostTimer.SetActive(bActive);
		m_ObjBoostAni.SetActive(bActive);
		if(bActive)
		{
			m_ObjBoostTimerText.GetComponent<UILabel>().text = GetBoostTimeText();
		}
	}
	
	private string GetBoostTimeText()
	{
		if(GetBoostInfinityCheck())
		{
			return LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BATTLE_BOOST_INFINITY);
		}
		
		// Example: 90061 seconds gives 1 day by integer division, 7200 gives 2 hours, and 59 falls
		// through to seconds.
		int iRemain = (int)GetBoostRemainTime();
		if(iRemain / DayTime > 0)
		{
			return string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BOOST_TIME_DAY), iRemain / DayTime);
		}
		else if(iRemain / HourTime > 0)
		{
			return string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BOOST_TIME_HOUR), iRemain / HourTime);
		}
		else if(iRemain / MinTime > 0)
		{
			return string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BOOST_TIME_MIN), iRemain / MinTime);
		}
		return string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BOOST_TIME_SEC), iRemain);
	}
}
