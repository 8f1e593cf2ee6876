using UnityEngine;
using System.Collections.Generic;

public class CashManager : MonoBehaviour
{
	/*
		캐쉬 상점 / 명예의 상점 상품 정보
	 * 		SEARCH_CASH_PRODUCT 	: 캐쉬 상품 목록 (Cash_Setting)
	 * 		SEARCH_TROPHY_PRODUCT 	: 명예의 상점 상품 목록 (Trophy_Setting)
	*/

	// 캐쉬 상점 탭 (CashProductDto.iGoodsTap 값과 같다)
	public enum CASH_TAB
	{
		BATTLE_PACK			= 0,		// 전투 결과창 젬 상점 (젬 상품)
		HOT_ITEM_PACK		= 1,		// 핫 아이템 (이벤트 상품 포함)
		GEM_PACK			= 2,		// 젬
		COIN_PACK			= 3,		// 코인
		ENERGY_PACK			= 4,		// 에너지(마나)
		BOOST_PACK			= 5,		// 부스터
		EVENT_HOT_ITEM_PACK	= 6,		// 이벤트 복합 상품 팝업
		NONE				= 7,
	}

	// 캐쉬 상품 정보
	public class CashProductDto
	{
		public int iStaticCashProductId;		// 캐쉬 상품 아이디
		public int iStaticItemId;				// 사용 아이템 아이디 (tb_useitem)
		public int iGoodsTap;					// 상점 탭 (CASH_TAB)
		public string szPid = string.Empty;		// 마켓 상품 아이디
		public float fPrice;					// 현금 가격
		public int iBuyGem;						// 젬 가격
		public int iRealBuyGem;					// 실제 젬 가격 (할인 적용)
		public int iGiveCoin;					// 지급 코인
		public int iGiveGem;					// 지급 젬
		public int iRealGiveCoin;				// 실제 지급 코인 (보너스 포함)
		public int iRealGiveGem;				// 실제 지급 젬 (보너스 포함)
		public int iRealGiveMana;				// 실제 지급 마나
		public int iRealGiveCoupon;				// 실제 지급 쿠폰
		public int iRealGiveBoost;				// 실제 지급 부스터 (0 : 무한)
		public int iBonusPercent;				// 보너스 %
		public int iSalePercent;				// 할인 %
		public bool bInstant;					// 한정 상품
		public int iInstant;					// 한정 수량
		public int iEventType;					// 이벤트 표시 (DataTable.STATIC_CASHPROUCT)
	}

	// 명예의 상점 상품 정보
	public class TrophyProductDto
	{
		public int iStaticTrophyProductId;		// 명예의 상점 상품 아이디
		public int iStaticItemId;				// 아이템 아이디
		public int iTrophyPrice;				// 트로피 가격
		public int iCategory;					// 상점 탭 (Game_Ui_Controller.TROPHY_TAB)
	}

	private List<CashProductDto> m_CashInfoList = new List<CashProductDto>();
	private List<CashProductDto> m_BattleGemCashInfoList = new List<CashProductDto>();
	private List<TrophyProductDto> m_TrophyInfoList = new List<TrophyProductDto>();

	private CASH_TAB m_CashType = CASH_TAB.NONE;

	private static CashManager s_Instance = null;
	public static CashManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(CashManager)) as CashManager;

				if (s_Instance == null)
				{
					GameObject container = new GameObject("CashManager");
					s_Instance = container.AddComponent(typeof(CashManager)) as CashManager;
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

	// 캐쉬 상품 목록 설정 (탭, 이벤트, 상품 아이디 순으로 정렬)
	public void Cash_Setting(List<CashProductDto> CashList)
	{
		m_CashInfoList.Clear();
		m_BattleGemCashInfoList.Clear();

		for (int i = 0; i < CashList.Count; i++)
		{
			m_CashInfoList.Add(CashList[i]);
		}

		m_CashInfoList.Sort(SortingManager.instance.CashSort);

		// 전투 결과창 젬 상점은 젬 탭 상품
		for (int i = 0; i < m_CashInfoList.Count; i++)
		{
			if (m_CashInfoList[i].iGoodsTap == (int)CASH_TAB.GEM_PACK)
			{
				m_BattleGemCashInfoList.Add(m_CashInfoList[i]);
			}
		}
	}

	public List<CashProductDto> GetCashInfo()
	{
		return m_CashInfoList;
	}

	public List<CashProductDto> GetBattleGemCashInfo()
	{
		return m_BattleGemCashInfoList;
	}

	// 캐쉬 상품 아이디로 상품 정보 찾기 (없으면 null)
	public CashProductDto GetCashInfoItemID(int iStaticCashProductId)
	{
		for (int i = 0; i < m_CashInfoList.Count; i++)
		{
			if (m_CashInfoList[i].iStaticCashProductId == iStaticCashProductId)
			{
				return m_CashInfoList[i];
			}
		}

		return null;
	}

	// 캐쉬 상품 아이디 -> 사용 아이템 아이디 (없으면 0)
	public int GetCashProductIDtoItemID(int iStaticCashProductId)
	{
		CashProductDto findCashInfo = GetCashInfoItemID(iStaticCashProductId);

		if (findCashInfo == null)
		{
			return 0;
		}

		return findCashInfo.iStaticItemId;
	}

	// 명예의 상점 상품 목록 설정
	public void Trophy_Setting(List<TrophyProductDto> TrophyList)
	{
		m_TrophyInfoList.Clear();

		for (int i = 0; i < TrophyList.Count; i++)
		{
			m_TrophyInfoList.Add(TrophyList[i]);
		}

		m_TrophyInfoList.Sort(SortingManager.instance.TrophyItemSort);
	}

	public List<TrophyProductDto> GetTrophyInfo()
	{
		return m_TrophyInfoList;
	}

	// 명예의 상점 상품 아이디로 상품 정보 찾기 (없으면 null)
	public TrophyProductDto GetTrophyItemInfo(int iStaticTrophyProductId)
	{
		for (int i = 0; i < m_TrophyInfoList.Count; i++)
		{
			if (m_TrophyInfoList[i].iStaticTrophyProductId == iStaticTrophyProductId)
			{
				return m_TrophyInfoList[i];
			}
		}

		return null;
	}

	// 허브 로그인 후 열어줄 캐쉬 상점 탭
	public void SetCashType(CASH_TAB CashType)
	{
		m_CashType = CashType;
	}
}
