/*
 * Keeps one back-button manager component alive for the whole game, reached through a static
 * accessor. The accessor finds or creates it, and Awake keeps it across scene loads. The nested
 * enum names back-button states as integers, and the public methods take or return those states,
 * flags, IDs and a parent object.
 */
using UnityEngine;

public class AndroidBackBtnManager : MonoBehaviour
{
	private static AndroidBackBtnManager s_Instance = null;
	/// <summary>
	/// On first use it searches loaded objects; if none is found, it creates a GameObject with this
	/// component. Unity's overloaded == treats a destroyed instance as null, so a destroyed one is
	/// replaced on the next access.
	/// </summary>
	public static AndroidBackBtnManager instance 
	{ 
		get 
		{ 
			if (s_Instance == null) 
			{
				
				s_Instance = FindObjectOfType(typeof(AndroidBackBtnManager)) as AndroidBackBtnManager;
				if (s_Instance == null) 
				{
					GameObject android = new GameObject("AndroidBackBtnManager");
					s_Instance = android.AddComponent(typeof(AndroidBackBtnManager)) as AndroidBackBtnManager;
				}
			}

			return s_Instance;
		} 
	}

	void Awake()
	{
		// Passing the component keeps its whole GameObject across scene loads, so the cached
		// static reference stays valid.
		DontDestroyOnLoad(this);		
	}

	public void AndroidGameExit()
	{

	}

	/// <summary>
	/// Values run INIT -1, NOTICEOPEN 0, and no member is 1. GACHAPOPUP is 2, and each later member
	/// counts up by one, e.g. STAGEINFO 3 through COLLECTIONHERO 22.
	/// </summary>
	public enum ANDROIDBACKINDEX : int
	{
		INIT = -1,	NOTICEOPEN = 0, 				// 게임 시작

		GACHAPOPUP = 2, 			// 가챠 윈도우
		STAGEINFO ,				//스테이지 정보입니다.
		GACHASTART,				//가차를 돌리는곳
		SKILLPOPUP,				//스킬정보입니다.
		SKILLHELP,
		ARMYHELP,
		SHORTAGE_FB,			//주화부족
		SHORTAGE_GEM,			//보석부족
		SHORTAGE_COIN,			//코인부족
		STRORYREWARD,			//스토리 보상
		BATTLEWIN,				//승리
		BATTLELOSE,				//패배...
		ALLIANCE,				//얼라이언스
		BATTLEGEM,				//게임내의 보석 구입
		BATTLEINAPP,			//게임안 인앱결제
		LOGINSELECT,  
		CREDIT,
		HERODISASSEM,
		ITEMHELP,
		UNITHELP,
		COLLECTIONHERO
	}

	public void SetAndroidBackState(ANDROIDBACKINDEX idx)
	{

	}

	public ANDROIDBACKINDEX GetAndroidBackState()
	{

		return ANDROIDBACKINDEX.INIT;
	}

	public void SetParentObj(GameObject obj)
	{

	}

	public GameObject GetParentObj()
	{
		return null;

	}

	public void SetBackID(int id)
	{

	}

	public int GetBackID()
	{

		return 0;
	}

	public void SetSenarioFlag(bool flag)
	{

	}

	public bool GetSenarioFlag()
	{
		return false;
	}

	public void SetBattleFlag(bool flag)
	{

	}

	public void SetBattleStartFlag(bool flag)
	{

	}

	public bool GetBattleStartFlag()
	{
		return false;
	}


	public void SetBtnIdxInit()
	{

	}

	public void SetTitleExit(bool flag)
	{

	}

	public bool GetTitleExit()
	{

		return false;
	}

	public void OutOfVillage()
	{

	}

	public bool GetInVillage()
	{
		return false;
	}

	public void InitVillage()
	{
	
	}

	public void SetInAppPurchase()
	{

	}

	public void InitInappPurchase()
	{
	
	}

	public void AndroidBackBtnInit()
	{

	}

	private bool KeyPressCheck()
	{

		return false;
	}

	public void AndroidBackBtnProcess(GameLoopManager.INIT_STEP GameState)
	{

	}

}
