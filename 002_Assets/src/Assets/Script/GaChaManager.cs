using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GaChaManager : MonoBehaviour {

	/* 가차 타입 */
	public enum GACHA_TYPE
	{
		GACHA_ITEM_SUMMONS		= 0,					// 아이템 뽑기
		GACHA_HERO_SUMMONS		= 1,					// 영웅 뽑기
		GACHA_TYPE_MAX			= 2,					// 탭 최대값 (우정 포인트 뽑기 박스)
		GACHA_FP_SUMMONS		= GACHA_TYPE_MAX,		// 우정 포인트 뽑기
		GACHA_STORY_MODE		= 3,					// 스토리 중 뽑기 (CALLGACHA)
		GACHA_START_STORY_MODE	= 4,					// 게임 시작 스토리 뽑기 (STARTGACHA, 패킷 없음)
	}

	/* 가차 드랍 타입 : 서버에 iGachaType 으로 보낸다 (우정 포인트, 스토리 뽑기는 0) */
	public enum GACHA_DROP_TYPE
	{
		GACHA_ITEM_NORMAL		= 1,		// 아이템 1회 (젬)
		GACHA_ITEM_TEN			= 2,		// 아이템 10회 (젬)
		GACHA_ITEM_COUPON		= 3,		// 아이템 1회 (쿠폰)
		GACHA_HERO_NORMAL		= 4,		// 영웅 1회 (젬)
		GACHA_HERO_TEN			= 5,		// 영웅 10회 (젬)
		GACHA_HERO_COUPON		= 6,		// 영웅 1회 (쿠폰)
	}

	private GameObject m_GaCha_Popup_Frame = null;		// 열려 있는 가차 팝업
	private float m_fBoxClickTime = 0.0f;				// 박스 클릭 시간 (연출 시작)

	private static GaChaManager s_Instance = null;
	public static GaChaManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GaChaManager)) as GaChaManager;

				if (s_Instance == null)
				{
					GameObject container = new GameObject("GaChaManager");
					s_Instance = container.AddComponent(typeof(GaChaManager)) as GaChaManager;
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

	/* BeforeGaChaSetting
	 * 게임 시작시 (마을 진입) 가차 정보 초기화.
	 */
	public void BeforeGaChaSetting()
	{
		m_GaCha_Popup_Frame = null;
		m_fBoxClickTime = 0.0f;

		Ui_Link.instance.m_GaCha_Frame.gameObject.SetActive(false);
	}

	/* Set_Open_GaCha_Frame
	 * come_in_gacha 응답. 가차 화면(탭바)을 열고 공지를 보여준다.
	 */
	public void Set_Open_GaCha_Frame(GACHA_TYPE GaCha_Type, NoticePacket.NoticeDto Notice)
	{
		GameObject GaCha_Frame = Ui_Link.instance.m_GaCha_Frame;
		GaCha_Frame.gameObject.SetActive(true);

		Game_Ui_Controller.instance.GaCha_ScrollReset();

		// 뽑기 공지
		if (Notice != null)
		{
			GaCha_Frame.transform.FindChild("_Title").GetComponent<UILabel>().text = Notice.szTitle;
			GaCha_Frame.transform.FindChild("_Contents").GetComponent<UILabel>().text = Notice.szMessage;
		}
	}

	/* Set_GaCha_Button
	 * 탭 (또는 스토리) 에서 가차 팝업을 만들고 박스를 설정한다.
	 * 이미 팝업이 열려 있으면 false.
	 */
	public bool Set_GaCha_Button(GACHA_TYPE GaCha_Type)
	{
		if (m_GaCha_Popup_Frame != null)
		{
			return false;
		}

		GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;
		GameObject GaCha_Popup = Ui_Link.instance.m_GaCha_Popup_Frame;

		m_GaCha_Popup_Frame = Instantiate(GaCha_Popup, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		m_GaCha_Popup_Frame.transform.parent = Popup_Frame.transform;
		m_GaCha_Popup_Frame.transform.localPosition = GaCha_Popup.gameObject.transform.localPosition;
		m_GaCha_Popup_Frame.transform.localScale = GaCha_Popup.gameObject.transform.localScale;
		m_GaCha_Popup_Frame.SetActive(true);

		GameObject Box_One = m_GaCha_Popup_Frame.transform.FindChild("Box_01").gameObject;
		GameObject Box_Ten = m_GaCha_Popup_Frame.transform.FindChild("Box_02").gameObject;

		// 박스 타입 : 우정 포인트(0), 젬(1), 쿠폰(2) 으로 지불
		if (GaCha_Type == GACHA_TYPE.GACHA_ITEM_SUMMONS || GaCha_Type == GACHA_TYPE.GACHA_HERO_SUMMONS)
		{
			GACHA_DROP_TYPE Normal_Drop = GACHA_DROP_TYPE.GACHA_ITEM_NORMAL;
			GACHA_DROP_TYPE Coupon_Drop = GACHA_DROP_TYPE.GACHA_ITEM_COUPON;
			GACHA_DROP_TYPE Ten_Drop = GACHA_DROP_TYPE.GACHA_ITEM_TEN;

			if (GaCha_Type == GACHA_TYPE.GACHA_HERO_SUMMONS)
			{
				Normal_Drop = GACHA_DROP_TYPE.GACHA_HERO_NORMAL;
				Coupon_Drop = GACHA_DROP_TYPE.GACHA_HERO_COUPON;
				Ten_Drop = GACHA_DROP_TYPE.GACHA_HERO_TEN;
			}

			// 1회 : 기원의돌(쿠폰)이 있으면 쿠폰, 없으면 젬
			if (UserManager.instance.UserInfoValue.iCoupon > 0)
			{
				Set_Box(Box_One, GaCha_Type, Coupon_Drop, 2, 1, String_Define.T_String.TB_RARE_GACHA);
			}
			else
			{
				Set_Box(Box_One, GaCha_Type, Normal_Drop, 1, SettingManager.instance.m_iGemGachaCost, String_Define.T_String.TB_RARE_GACHA);
			}

			// 10회 : 젬
			Set_Box(Box_Ten, GaCha_Type, Ten_Drop, 1, SettingManager.instance.m_iStraightGachaCost, String_Define.T_String.TB_RARE_TEN_GACHA);
			Box_Ten.SetActive(true);
		}
		else if (GaCha_Type == GACHA_TYPE.GACHA_FP_SUMMONS)
		{
			Set_Box(Box_One, GaCha_Type, (GACHA_DROP_TYPE)0, 0, SettingManager.instance.m_iFriendshipGachaCost, String_Define.T_String.TB_FB_GACHA);
			Box_Ten.SetActive(false);
		}
		else
		{
			// 스토리 뽑기는 비용 없음
			Set_Box(Box_One, GaCha_Type, (GACHA_DROP_TYPE)0, 0, 0, String_Define.T_String.TB_FB_GACHA);
			Box_Ten.SetActive(false);
		}

		Game_Ui_Controller.instance.m_N_Gacha_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();

		return true;
	}

	private void Set_Box(GameObject Box, GACHA_TYPE GaCha_Type, GACHA_DROP_TYPE Drop_Type, int PayType, int HowMuch, String_Define.T_String Title)
	{
		GaCha_Box_Click BoxClick = Box.GetComponent<GaCha_Box_Click>();
		BoxClick.SetGaCha_Type(GaCha_Type);
		BoxClick.SetGaCha_DropType(Drop_Type);
		BoxClick.SetGaChaPayType(PayType);
		BoxClick.SetGaChaHowMuch(HowMuch);

		LocalizeManager.instance.SetLocalTextKey(Box.transform.FindChild("_Title").gameObject, Title);
		Box.transform.FindChild("_Price").GetComponent<UILabel>().text = HowMuch.ToString();
	}

	public GameObject Get_Gacha_Popup_Frame()
	{
		return m_GaCha_Popup_Frame;
	}

	/* Box_Click_Delay_Clear
	 * 박스 클릭시 연출 시간을 처음부터 다시 잰다. (시작 사운드, 마법진 사운드)
	 */
	public void Box_Click_Delay_Clear(GACHA_TYPE GaCha_Type)
	{
		m_fBoxClickTime = Time.time;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GHACHA_START,
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fGaChaCircleDelay,
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GACHA_MAGINCIRCLE,
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	}

	/* GaCha_Reward_Setting
	 * gacha 응답. 박스 연출이 끝날때까지 기다린 후 보상을 보여준다.
	 */
	public IEnumerator GaCha_Reward_Setting(List<TreasureManager.RewardDto> RewardList, GACHA_TYPE GaCha_Type, GACHA_DROP_TYPE GaCha_Drop_Type)
	{
		float fWaitTime = Sound_Effect_Manager_fix.instance.m_fGachaEndDelay - (Time.time - m_fBoxClickTime);

		if (fWaitTime > 0.0f)
		{
			yield return new WaitForSeconds(fWaitTime);
		}

		PlayGachaReward(RewardList, GaCha_Type, GaCha_Drop_Type);
	}

	/* PlayGachaReward
	 * 가차 팝업 위에 보상 창을 만들고 보상 박스를 하나씩 채운다.
	 * 스토리 뽑기는 연출이 끝나면 팝업을 닫고 스토리를 이어간다.
	 */
	public void PlayGachaReward(List<TreasureManager.RewardDto> RewardList, GACHA_TYPE GaCha_Type, GACHA_DROP_TYPE GaCha_Drop_Type)
	{
		GameObject Reward_Popup = Ui_Link.instance.m_Popup_GaCha_Frame;
		GameObject Reward_Frame = Instantiate(Reward_Popup, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		Reward_Frame.transform.parent = m_GaCha_Popup_Frame.transform;
		Reward_Frame.transform.localPosition = Reward_Popup.gameObject.transform.localPosition;
		Reward_Frame.transform.localScale = Reward_Popup.gameObject.transform.localScale;
		Reward_Frame.SetActive(true);

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GHACHA_END,
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		for (int i = 0; i < RewardList.Count; i++)
		{
			GameObject Reward_Slot = Reward_Frame.transform.FindChild("Reward_" + (i + 1).ToString("00")).gameObject;
			TreasureManager.instance.SetRewardBox(Reward_Slot, RewardList[i], 0);

			// 10회 뽑기는 박스마다 이어지는 사운드
			if (i > 0)
			{
				Sound_Effect_Manager_fix.instance.SoundDelay(Sound_Effect_Manager_fix.instance.m_fGaChaTenSoundeDelay + (i - 1) * Sound_Effect_Manager_fix.instance.m_fGaChaTenSoundDiff,
				                                                Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.GHACHA_CONTINUE,
				                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			}
		}

		Game_Ui_Controller.instance.m_N_Gacha_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();

		if (GaCha_Type == GACHA_TYPE.GACHA_STORY_MODE || GaCha_Type == GACHA_TYPE.GACHA_START_STORY_MODE)
		{
			StartCoroutine(GaCha_Story_End());
		}
	}

	// 스토리 뽑기 연출이 끝나면 팝업을 닫고 스토리 진행
	IEnumerator GaCha_Story_End()
	{
		yield return new WaitForSeconds(Sound_Effect_Manager_fix.instance.m_fGachaEndDelay);

		Destroy(m_GaCha_Popup_Frame);
		StoryManager.instance.SetContineEvent();
	}
}
