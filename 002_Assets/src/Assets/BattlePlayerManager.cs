/*
 * Drives the battle scene: it loads backgrounds, effects and title prefabs, computes the whole
 * battle outcome up front from hidden card cores, then replays that outcome wave by wave with
 * animated cards, gauges and labels. Start calls MakeWaveBattleStory and then PlayWaveBattle,
 * which builds the shown cards in the same order in m_objUseCardArray, so card indices in each
 * StoryInfo address that list. After the last played wave the enemies are saved in
 * m_LastBattleInfo so a gem-paid continue can resume from that wave. Time.timeScale is shared
 * state: titles and wave changes force 1, and SetBattleBoostSetting restores the step or boost
 * speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BattlePlayerManager : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////
	private class BattleAttackerInfo
	{
		public ArmyManager.UNIT_BATTLE_TYPE	eBattleUnitType;
		public BattleManager.ATTACKER_TYPE	eAttackerType;
	}
	////////////////////////////////////////////////////////////////////
	public class LastBattleInfo
	{
		/// <summary>
		/// Holds the CardAniObject components of the enemies still on the field when the last
		/// played wave ended. Restart code matches them to freshly built enemies by static slot id
		/// and copies their state across.
		/// </summary>
		public List<CardAniObject>	listEnemyCardInfo;
		/// <summary>
		/// Wave index, 0-based and counted across the whole battle, that was playing when the
		/// snapshot was taken. ReMakeWaveBattleStory and RePlayWaveBattle restart their wave
		/// counting from it.
		/// </summary>
		public int					iLastWave;

		/// <summary>
		/// Starts at wave 0 with an empty list, so a snapshot can be iterated even when no enemy
		/// was recorded.
		/// </summary>
		public LastBattleInfo()
		{
			iLastWave = 0;
			listEnemyCardInfo = new List<CardAniObject>();
		}
	}
	////////////////////////////////////////////////////////////////////
	private const int m_iMaxBattleSpeedStep = 1;
	/// <summary>
	/// Speed steps run from this value to m_iMaxBattleSpeedStep, so only 0 or 1. The step indexes
	/// m_fBattleSpeedArray, which gives timeScale 3 at step 0 and 4 at step 1; the label shows '*1'
	/// or '*2'.
	/// </summary>
	private const int m_iFirstBattleSpeedStep = 0;

	/// <summary>
	/// Stays null until a battle's final played wave has finished. ContinuePlayBattle,
	/// ReMakeWaveBattleStory and RePlayWaveBattle dereference it, so a continue is only valid after
	/// PlayWaveBattle or RePlayWaveBattle has reached its last wave.
	/// </summary>
	private LastBattleInfo	m_LastBattleInfo = null;

	/// <summary>
	/// Output of the Physics.Raycast in MouseUpdate. It is reused on every click, and only the
	/// collider from the latest click is read.
	/// </summary>
	private RaycastHit 		m_hitRaycast;
	/// <summary>
	/// The click raycast only considers colliders on these layers, so a drop must sit on one of
	/// them to be collected.
	/// </summary>
	public LayerMask		m_lEventLayer;

	/// <summary>
	/// Searched by child name for 'Speed_number', 'skill_icon_my_frame' and
	/// 'skill_icon_enemy_frame'. It is also the parent of the skill-ready popups.
	/// </summary>
	public GameObject		m_Life_Frame;			// 스킬대기 프레임(2캐릭터, 생명게이지)
	/// <summary>
	/// The gauge runs in reverse: sliderValue is 1 minus the gauge percent, so a full gauge (100)
	/// shows 0 and an empty one shows 1. The slider is also set to 0 once a side has no magic left.
	/// </summary>
	public UISlider			m_My_Anger;				// 필살기 게이지(나용)
	public UISlider			m_Enemy_Anger;			// 필살기 게이지(상대)
	public UILabel			m_My_Unit_Info_Text;	// 유닛 정보(나용)
	public UILabel			m_Enemy_Unit_Info_Text;	// 유닛 정보(상대)
	public GameObject		m_My_Anger_Effect;		// 필살기 빛나는 이펙트(나용)
	public GameObject		m_Enemy_Anger_Effect;	// 필살기 빛나는 이펙트(상대)
	/// <summary>
	/// SetUserProfileImage looks under this object for a child named 'profile_icon'.
	/// </summary>
	public GameObject		m_objMeIcon;			// 내 얼굴 이미지
	/// <summary>
	/// SetUserProfileImage looks under this object for a child named 'profile_icon_enemy'.
	/// </summary>
	public GameObject		m_objEnemyIcon;

	/// <summary>
	/// Parent of the start, restart, next and final title instances.
	/// </summary>
	public GameObject       m_BattleUIAnchor;
	/// <summary>
	/// SetUnitySpecies shows the species icon of the last player unit that acted (left) or the last
	/// enemy unit that acted (right).
	/// </summary>
	public GameObject		m_Attribute_L;			// 속성 왼쪽
	public GameObject		m_Attribute_R;			// 속성 오른쪽
	/// <summary>
	/// Shown while the normal speed steps apply, and hidden while a boost item sets the speed; see
	/// SetBattleBoostSetting.
	/// </summary>
	public GameObject       m_BoostOnOff;

	// 라운드 정보 (몇라운드인지에 대한 수치로서 1/3, 2/3, 3/3 로 표시된다)
	public UILabel			m_LabelBattleRound;




	/// <summary>
	/// Background prefab that SetBattleBGImage picks during Awake. Start instantiates it twice, as
	/// m_objBattleBG_A and m_objBattleBG_B.
	/// </summary>
	private GameObject		r_objBattleBG;
	private GameObject      r_objDeadCard;			// 배틀시 죽었을때 쓰는 빈 카드 이미지
	private GameObject		r_objBattleCardFrame;
	/// <summary>
	/// Fields with the r_ prefix hold loaded prefabs, and the matching m_ fields hold the current
	/// instance. Each Create*UI overwrites the instance and the matching Destroy*UI removes it, so
	/// the two must be called in pairs.
	/// </summary>
	private GameObject		r_objBattleStart;
	private GameObject		m_objBattleStart;
	private GameObject      r_objBattleRestart;
	private GameObject      m_objBattleRestart;
	private GameObject      r_objBattleNext;
	private GameObject      m_objBattleNext;
	private GameObject      r_objBattleFinal;
	private GameObject      m_objBattleFinal;

	/// <summary>
	/// Two copies of the same background, so a wave change can play the leaving animation on one
	/// while the other is already shown. PlayChangeWave alternates which copy is active.
	/// </summary>
	private GameObject		m_objBattleBG_A;
	private GameObject		m_objBattleBG_B;

	// 각종 캐릭터의 SpriteEffect 를 모두 메모리로 올린다.
	private UnityEngine.Object[] 		r_objEffect;

	/// <summary>
	/// Loaded together with r_objEffect in LoadBattleResource. GetEffectObject and
	/// GetEffectCharObject index both arrays directly with enum values.
	/// </summary>
	private UnityEngine.Object[]		r_objEffectChar;

	/// <summary>
	/// Running slot number. It names each card's anchor ('Slot' + n) and is the slot index given to
	/// InitUnitInfoCreate. It is reset to 0 before each rebuild and incremented once per created
	/// card.
	/// </summary>
	private int				m_iSlotCount;
	/// <summary>
	/// World positions for up to five player slots. Rows 0–1 are the front column at x = -2, and
	/// rows 2–4 the back column at x = -5.2; for example, slot 3 sits at (-5.2, 0). CreateSlotMe
	/// reads row i, so a unit list longer than five has no position.
	/// </summary>
	private float[,]		m_fMyCardPos  = { {-2f, 1.5f}, {-2f, -1.7f}, {-5.2f, 2.8f}, {-5.2f, 0f}, {-5.2f, -2.8f} };
	/// <summary>
	/// Mirror of m_fMyCardPos with positive x, used for enemy slots.
	/// </summary>
	private float[,]		m_fEnemyCardPos = { {  2f, 1.5f}, {  2f, -1.7f}, { 5.2f, 2.8f}, { 5.2f, 0f}, { 5.2f, -2.8f} };

	/// <summary>
	/// Shown card frames in creation order: the player's cards first, then the current wave's
	/// enemies. StoryInfo indices (iAttackCard, iHitCard, iReceiveEffectCardIndex,
	/// FirstAttackIndexList) index this list, so its order must match the order of the cores given
	/// to CreateBattleStory. RemovePlayerEnemyCard drops the enemies so the next wave's enemies
	/// take the same indices.
	/// </summary>
	private ArrayList		m_objUseCardArray = new ArrayList();

	/// <summary>
	/// Drop rewards collected by clicks in DropUp during this battle. They are reset in Start and
	/// read through the GetBouns* methods.
	/// </summary>
	private int 			m_Bouns_Coin;
	private int 			m_Bouns_Mana;
	private int 			m_Bouns_Gem;

	/// <summary>
	/// Filled from the second unit of the player's battle list when that list has at least two
	/// units; otherwise it keeps its default values.
	/// </summary>
	private ArmyManager.AlliesUnitDto m_AlliesUnitInfo = new ArmyManager.AlliesUnitDto();
	/// <summary>
	/// Cache of skill icon textures keyed by file name; GetSkillTextureDynamic fills it.
	/// </summary>
	private Dictionary<string, Texture2D> m_SkillIconTextureMap = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Stage status read from the server at the first wave of a stage battle. EndBattleProcess uses
	/// it to decide whether to play the win or lose story. It keeps its Awake value NONE for other
	/// battle types.
	/// </summary>
	private StoryManager.STAGE_STATE	m_eStageStatus;


	/// <summary>
	/// Cache of user skill effect prefabs keyed by name; GetEffectMagicDynamic fills it.
	/// </summary>
	private Dictionary<string, GameObject>	m_SkillMagicEffect = new Dictionary<string, GameObject>();

	//------------------------------------------------------------------
	// 매직 게이지
	// 매직 스킬 리스트를 복사한다.
	private List<SkillTreeUserManager.SkillDto>	m_listMeMagicOnPlayer = new List<SkillTreeUserManager.SkillDto>();
	/// <summary>
	/// Enemy counterpart of m_listMeMagicOnPlayer. Both lists are replaced from the RoundInfo at
	/// the start of each BattlePlay and read by index with the use counters below.
	/// </summary>
	private List<SkillTreeUserManager.SkillDto>	m_listEnemyMagicOnPlayer = new List<SkillTreeUserManager.SkillDto>();

	// 매직 사용 횟수와 회전 횟수
	private int				m_iMeMagicUseCount;
	private int				m_iEnemyMagicUseCount;
	/// <summary>
	/// Use counts index the magic lists. Rotate counts track how often a list has restarted from
	/// its first entry, up to BattleManager's GetMeMagicRotateCount or GetEnemyMagicRotateCount.
	/// </summary>
	private int				m_iMeMagicRotateCount;
	private int				m_iEnemyMagicRotateCount;

	/// <summary>
	/// Current speed step. It is kept between m_iFirstBattleSpeedStep and m_iMaxBattleSpeedStep and
	/// saved in PlayerPrefs under 'BattleSpeedStep'.
	/// </summary>
	private int				m_iNowBattleSpeedStep;

	/// <summary>
	/// Time.timeScale for each speed step. With steps held to 0..1, the speed is 3 or 4.
	/// </summary>
	private float[]			m_fBattleSpeedArray = { 3f, 4f, 5f, 6f };

	/// <summary>
	/// Backgrounds for friend battles; SetBattleBGImage picks one at random.
	/// </summary>
	private string[]		m_strBattleBGName = { "0_BattleFieldForest", 
												  "1_BattleFieldCity",
												  "2_BattleFieldHarbor",
												  "3_BattleFieldSea",
												  "4_BattleFieldUnderwaterCastle",
												  "5_BattleFieldDesert",
												  "6_BattleFieldTemple",
												  "7_BattleFieldRava",
												  "8_BattleFieldPampareaCastle",
												  "9_BattleFieldIcePlain",
												  "10_BattleFieldElradCastle",
												  "11_BattleFieldChaosHill",
												  "12_BattleFieldMorsenCastle" };

	/// <summary>
	/// Scene instance returned by the instance property.
	/// </summary>
	private static BattlePlayerManager s_Instance = null;

	/// <summary>
	/// Resolved lazily. It returns the cached instance, or else the first BattlePlayerManager found
	/// in the scene, or else a new GameObject with one added. A newly added component runs Awake,
	/// which loads this class's resources.
	/// </summary>
	public static BattlePlayerManager instance
	{
		get
		{
			if( BattlePlayerManager.s_Instance == null )
			{
				BattlePlayerManager.s_Instance = FindObjectOfType( typeof( BattlePlayerManager ) ) as BattlePlayerManager;
				if( BattlePlayerManager.s_Instance == null )
				{
					GameObject Obj = new GameObject( "BattlePlayerManager" );
					BattlePlayerManager.s_Instance = Obj.AddComponent( typeof( BattlePlayerManager ) ) as BattlePlayerManager;
				}
			}
			return BattlePlayerManager.s_Instance;
		}
	}



	/// <summary>
	/// Clears the cached reference on quit, so later getter calls search again instead of returning
	/// the old reference.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	/// <summary>
	/// Loads a background prefab from Resources when the CDN setting is OFF, or otherwise from the
	/// already-downloaded 'battlebg' asset bundle. Either load returns null when the name is not
	/// found.
	/// </summary>
	GameObject LoadBattleBGImage(string strBGName)
	{
		GameObject objTemp;
		if (SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF)
		{
			objTemp = Resources.Load("AssetBundle/battlebg/" + strBGName) as GameObject;
		}
		else
		{
			AssetBundle tempAsset = AssetManager.instance.GetAssetBundle("battlebg");
			objTemp = tempAsset.Load(strBGName, typeof(GameObject)) as GameObject;
		}
		return objTemp;
	}

	/// <summary>
	/// Chooses the background by battle type. Stage, event and hero battles use the stage story's
	/// name, arena battles use the arena table's image, and friend battles use a random entry of
	/// m_strBattleBGName. Every other type, PVP included, gets the forest field, and a null name
	/// also falls back to the forest field.
	/// </summary>
	void SetBattleBGImage()
	{
		string	strBGName = null;
		switch(BattleManager.instance.BattleTypeValue)
		{
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE:
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT:
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE:
			if(BattleManager.instance.GetStageStoryInfo().szBattleBGName == null)
			{
				r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
			}
			else
			{
				r_objBattleBG = LoadBattleBGImage(BattleManager.instance.GetStageStoryInfo().szBattleBGName);
			}
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP:
			r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA:
			strBGName = TableManager.instance.GetArenaTableOnStaticID(BattleManager.instance.ArenaIdValue).szArenaBgImage;
			if (strBGName == null)
			{
				r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
			}
			else
			{
				r_objBattleBG = LoadBattleBGImage(strBGName);
			}
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND:
			// Random.Range with int bounds excludes the upper bound, so this yields 0..12 for the
			// 13 names.
			int iBGType = UnityEngine.Random.Range(0, m_strBattleBGName.Length);
			if (iBGType < 0)
			{
				iBGType = 0;
			}
			if (iBGType > m_strBattleBGName.Length)
			{
				iBGType = m_strBattleBGName.Length;
			}
			r_objBattleBG = LoadBattleBGImage(m_strBattleBGName[iBGType]);
			break;
		default:
			r_objBattleBG = LoadBattleBGImage("0_BattleFieldForest");
			break;
		}
	}

	/// <summary>
	/// Runs from Awake, so every prefab and the chosen background are loaded before Start
	/// instantiates them. The two effect arrays are loaded once per scene with LoadAll.
	/// </summary>
	void LoadBattleResource()
	{
		r_objEffect = Resources.LoadAll( "Prefab/Battle/1_UnitEffect", typeof(GameObject) );

		r_objEffectChar = Resources.LoadAll( "Prefab/Battle/3_EffectChar", typeof(GameObject) );

		SetBattleBGImage();

		r_objDeadCard = Resources.Load( "Prefab/Battle/unitCard_Death" ) as GameObject;

		r_objBattleCardFrame = Resources.Load("Prefab/Battle/Battle_Card_Case", typeof(GameObject)) as GameObject;

		r_objBattleStart = Resources.Load( "Prefab/Battle/Battle_Start" ) as GameObject;

		r_objBattleRestart = Resources.Load( "Prefab/Battle/Battle_Start_Re" ) as GameObject;

		r_objBattleNext = Resources.Load( "Prefab/Battle/Battle_Start_Next" ) as GameObject;

		r_objBattleFinal = Resources.Load( "Prefab/Battle/Battle_Start_Final" ) as GameObject;
	}

	/// <summary>
	/// The enum value is the array index itself, so it must be below r_objEffect.Length.
	/// </summary>
	public UnityEngine.Object GetEffectObject( BattleManager.EFFECT_ID eEffectID )
	{
		return r_objEffect[(int)eEffectID];
	}

	/// <summary>
	/// Loads a user skill effect prefab once and serves it from m_SkillMagicEffect afterwards. A
	/// failed load also stores null under that name, so later calls return null without loading
	/// again.
	/// </summary>
	public GameObject GetEffectMagicDynamic(string strSkillEffectName)
	{
		if (m_SkillMagicEffect.ContainsKey(strSkillEffectName))
		{
			return m_SkillMagicEffect[strSkillEffectName];
		}
		GameObject temp = Resources.Load("Prefab/Battle_UserSkill/" + strSkillEffectName, typeof(GameObject)) as GameObject;
		m_SkillMagicEffect.Add(strSkillEffectName, temp);
		return temp;
	}

	/// <summary>
	/// As in GetEffectObject, the enum value must be below r_objEffectChar.Length.
	/// </summary>
	public UnityEngine.Object GetEffectCharObject( BattleManager.EFFECT_CHAR_ID eEffectCharId )
	{
		return r_objEffectChar[(int)eEffectCharId];
	}

	public GameObject GetDeadCardImage()
	{
		return r_objDeadCard;
	}



	/// <summary>
	/// Resources load here rather than in Start so they are ready before any Start runs. The skip
	/// button ends up visible only when the current node index is not 0 and a story is playing,
	/// because the second check hides it whenever no story plays. Example: node 3 with no story
	/// shows the button, then hides it.
	/// </summary>
	void Awake()
	{
		LoadBattleResource();

		m_iSlotCount = 0;
		m_eStageStatus = StoryManager.STAGE_STATE.NONE;

		if (UserManager.instance.GetNowNodeIdx() != 0)                                    // 현재 KnowNodeIndex를 통해 첫스테이지인지 판단!
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(true);             // 스킵버튼 Active On
		}
		else
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);            // 스킵버튼 Active Off
		}

		if (StoryManager.instance.GetStoryPlay() == false)
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);
		}

	}


	//----
	// 속도 배율을 알리는 이미지
	public void SpeedButtonSetting()
	{
		// Leaves the label unchanged when the step is outside 0..1. Otherwise every child named
		// 'Speed_number' under m_Life_Frame shows the step plus one; for example, step 1 shows
		// '*2'.
		if (m_iNowBattleSpeedStep > m_iMaxBattleSpeedStep)
		{
			return;
		}
		if (m_iNowBattleSpeedStep < m_iFirstBattleSpeedStep)
		{
			return;
		}
		Transform[] tfAllChildren = m_Life_Frame.GetComponentsInChildren<Transform>();
		foreach( Transform Trans_Child in tfAllChildren )
		{
			if( Trans_Child.name == "Speed_number" )
			{
				Trans_Child.GetComponent<UILabel>().text = "*" + (m_iNowBattleSpeedStep+1).ToString();
			}
		}
	}

	/// <summary>
	/// Loads the saved step, clamps it into 0..1, and writes any clamped value back so the stored
	/// value stays in range. Example: a saved 3 becomes 1, and 1 is saved. Without a saved key the
	/// step stays 0.
	/// </summary>
	void BattleSpeedStepOnStart()
	{
		m_iNowBattleSpeedStep = m_iFirstBattleSpeedStep;
		if (PlayerPrefs.HasKey("BattleSpeedStep"))
		{
			m_iNowBattleSpeedStep = PlayerPrefs.GetInt("BattleSpeedStep");
			if (m_iNowBattleSpeedStep > m_iMaxBattleSpeedStep)
			{
				m_iNowBattleSpeedStep = m_iMaxBattleSpeedStep;
				PlayerPrefs.SetInt("BattleSpeedStep", m_iNowBattleSpeedStep);
			}
			else if (m_iNowBattleSpeedStep < m_iFirstBattleSpeedStep)
			{
				m_iNowBattleSpeedStep = m_iFirstBattleSpeedStep;
				PlayerPrefs.SetInt("BattleSpeedStep", m_iNowBattleSpeedStep);
			}
		}
	}

	/// <summary>
	/// Runs after the start title. It shows the skip button on any node except index 0, applies the
	/// step or boost speed, and enables the speed button.
	/// </summary>
	void ControlBattleSpeed()
	{
		if (UserManager.instance.GetNowNodeIdx() != 0)                                   // 현재 KnowNodeIndex를 통해 첫스테이지인지 판단!
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(true);            // 스킵버튼 Active On
		}
		else
		{
			WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);            // 스킵버튼 Active Off
		}
		SetBattleBoostSetting();
		WinLose_Controller.instance.Set_Battle_Speed_Click(true);
	}

	/// <summary>
	/// Ignored while a story plays; otherwise it reapplies the boost or step speed.
	/// </summary>
	public void SetBattleSkip()
	{
		if (StoryManager.instance.GetStoryPlay() == true)                                    // 시나리오가 play 중일때
		{
			return;
		}
		SetBattleBoostSetting();
	}


	//--
	// 속도 배율을 조절할 수 있게 하는
	// 속도 조절 버튼을 눌렀을때의 이벤트
	public void IncreaseGameSpeed()
	{
		if (StoryManager.instance.GetStoryPlay() == true)                                    // 시나리오가 exit 되기전까지 조절버튼 수정 못하게 막음
		{
			return;
		}
		// Cycles the step 0 → 1 → 0, wrapping past m_iMaxBattleSpeedStep, and saves it.
		// SetBattleBoostSetting then applies it, unless a boost item sets the speed instead.
		m_iNowBattleSpeedStep++;
		if (m_iNowBattleSpeedStep > m_iMaxBattleSpeedStep)
		{
			m_iNowBattleSpeedStep = m_iFirstBattleSpeedStep;
		}
		PlayerPrefs.SetInt("BattleSpeedStep", m_iNowBattleSpeedStep);
		SetBattleBoostSetting();
	}

	// 개발모드 전용. 넘어감. 
	void SetGameSpeed()
	{
		// Keyboard control of Time.timeScale: Up adds 1, Down subtracts 0.1, and Backspace resets
		// to 1. Example: 1 → 2 → 1.9.
		if (Input.GetKeyDown(KeyCode.UpArrow))
			Time.timeScale += 1.0f;
		if (Input.GetKeyDown(KeyCode.DownArrow))
			Time.timeScale -= 0.1f;
		if (Input.GetKeyDown(KeyCode.Backspace))
			Time.timeScale = 1.0f;
	}

	void Start()
	{
		// Marks the battle as not ended before any wave starts; EndBattleProcess sets the flag
		// back to true.
		BattleManager.instance.SetEndBattleFlag(false);

		// Both copies sit at z = 1, behind the cards at z 0.5 and 0.75, and are scaled to 1.05. B
		// starts hidden, and PlayChangeWave reveals it.
		m_objBattleBG_A = Instantiate( r_objBattleBG, new Vector3(0f, 0f, 1f), Quaternion.Euler(0f, 0f, 0.0001f) ) as GameObject;
		m_objBattleBG_A.transform.parent = transform;
		m_objBattleBG_A.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);

		m_objBattleBG_B = Instantiate(r_objBattleBG, new Vector3(0f, 0f, 1f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		m_objBattleBG_B.transform.parent = transform;
		m_objBattleBG_B.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
		m_objBattleBG_B.SetActive(false);

		// 배틀 BGM init
		switch (BattleManager.instance.BattleTypeValue)
		{
		// Event stages play the BGM stored on the instantiated background. Hero battles and the
		// types in the default and last groups use fixed tracks. The position of the default label
		// does not change which case matches.
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT:
			BattleManager.instance.SetEventStageAudioClip(m_objBattleBG_A.GetComponent<BattleBGObject>().m_EventBGM);
			Sound_BGM_Manager_fix.instance.EventStageBGMPlay();
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_02, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;
		default:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_03, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP:
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE:
		case BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND:
			Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
			break;
		}

		SetUserProfileImage();


		// PVP 배틀 여부에 따른 배틀 시나리오 생성
		List<RoundInfo>	listRoundInfo = MakeWaveBattleStory();

		// The whole battle outcome is computed synchronously above, before any card is shown. Only
		// then is the delay frame hidden and the playback coroutine started.
		SysComManager.instance.HideDelayFrame( "BattlePlayerManager.Start()" );
		StartCoroutine(PlayWaveBattle(listRoundInfo));

		// StartCoroutine runs PlayWaveBattle at once up to its first yield. That is before any
		// title finishes, so the step loaded here is already set when DestroyBattleStartUI reads
		// it to set the speed.
		BattleSpeedStepOnStart();

		SpeedButtonSetting();
		// Bonus counters restart at 0 for each battle scene.
		m_Bouns_Coin = 0;
		m_Bouns_Mana = 0;
		m_Bouns_Gem = 0;
		WinLose_Controller.instance.Set_Get_Reward_Clear();

		// The wave progress and wave reward bars are hidden for PVP, arena and friend battles.
		if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP ||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA ||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND)
		{
			WinLose_Controller.instance.m_Wave_Stage_Bar.gameObject.SetActive(false);
			WinLose_Controller.instance.m_Wave_Reward_Bar.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Simulates the whole battle. The player's cores are created once and kept across waves, while
	/// each wave's enemy cores replace the previous wave's. The loop stops on WIN or LOSE, and
	/// reaching the last wave with any other result turns into LOSE. Example: three waves returning
	/// CONTINUE, CONTINUE and DRAW give three RoundInfos, and the last is set to LOSE.
	/// </summary>
	List<RoundInfo>	MakeWaveBattleStory()
	{
		List<RoundInfo>		listRoundInfo = new List<RoundInfo>();
		List<GameObject>	listCardCore = new List<GameObject>();

		// Player magic is set once for the battle; enemy magic is set per wave inside the loop.
		BattleManager.instance.SetMeMagicOnBattle();

		listCardCore = CreateSlotMeCore();
		bool	bIsEnd = false;
		int		i = 0;

		while (bIsEnd == false)
		{
			// 이전 웨이브의 Enemy 적 결과 지우기
			for (int j = listCardCore.Count - 1; j >= 0; j--)
			{
				// The loop walks backwards, so removing an entry does not skip the one after it.
				if (listCardCore[j].GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
				{
					listCardCore.Remove(listCardCore[j]);
				}
			}


			BattleManager.instance.SetEnemyMagicOnBattle(i);

			List<GameObject>	listCardEnemy;
			// The start index equals the number of player cores left after the removal. With three
			// player units, for example, the enemies get slots 3, 4, and so on.
			listCardEnemy = CreateSlotEnemyCore(listCardCore.Count, i);

			for (int j = 0; j < listCardEnemy.Count; j++)
			{
				listCardCore.Add(listCardEnemy[j]);
			}

			RoundInfo roundInfo = BattleCreateManager.instance.CreateBattleStory(listCardCore, i);
			if (roundInfo.eResult == BattleCreateManager.RESULT.WIN || roundInfo.eResult == BattleCreateManager.RESULT.LOSE)
			{
				bIsEnd = true;
			}
			else if (i >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
			{
				bIsEnd = true;
				roundInfo.eResult = BattleCreateManager.RESULT.LOSE;
			}

			listRoundInfo.Add(roundInfo);
			i++;
		}
		// The last RoundInfo's result is the battle's result, and it is reported together with all
		// cores.
		BattleManager.instance.SetBattleResult(listCardCore, listRoundInfo[listRoundInfo.Count-1].eResult);

		// userInfo에 battleResult를 덮어씌운다.
		BattleResultPacket.instance.BattleResultPacketSendMessage(false);
		return listRoundInfo;
	}


	/// <summary>
	/// Plays the precomputed waves in order. Each wave builds its shown enemy cards and shows a
	/// title: the start title on wave 0, the final title on the last configured wave, and the next
	/// title otherwise. It then plays the rounds, and afterwards either retreats and removes the
	/// enemies or, on the last played wave, saves them for a continue. bPlayStartStory is false on
	/// a replay, so the stage opening story does not play again.
	/// </summary>
	IEnumerator PlayWaveBattle( List<RoundInfo> listRoundInfo, bool bPlayStartStory = true )
	{
		// A new card list and a zero slot count make indices restart at 0 with the player's cards,
		// matching the cores used by MakeWaveBattleStory.
		m_objUseCardArray = new ArrayList();
		m_iSlotCount = 0;

		CreateSlotMe();

		for (int i = 0; i < listRoundInfo.Count; i++)
		{
			WinLose_Controller.instance.SetWaveStepSlideBar(i, BattleManager.instance.GetBattleEnemyInfo().iTotalWave);
			// The enemies are appended after the player's cards in m_objUseCardArray.
			CreateSlotEnemy(i);

			// 첫 웨이브 일때
			if (i == 0)
			{
				// BattleStart() 가 서버로부터 Sucess 사인이 올 때까지 기다리기....
				while (BattleResultPacket.instance.GetReceiveSuccessFlag() == false)
				{
					yield return null;
				}
				// 스테이지 전투일때는 BattleStart때 시나리오를 띄운다.
				// 스킵한 유저라면 StoryInfo.STAGE_STATE.END 이상의 status가 된다.
				// 이벤트 스테이지나 PVP를 할때는 시나리오를 중간중간 껴넣지 않는다.
				if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
				{
					// Stored for EndBattleProcess. It is only set here, so it is only refreshed in
					// stage battles.
					m_eStageStatus = (StoryManager.STAGE_STATE)(UserManager.instance.GetStoryInfoOnServer.iStageStatus);
					if (BattleManager.instance.GetStageStoryInfo().iStartScene != 0)
					{
						// The opening story plays only when the server's stage id is not past this
						// stage, the stage is still at BEGIN, and this is not a replay. The loop
						// below holds the wave until the story ends.
						if (UserManager.instance.GetStoryInfoOnServer.iStaticStageId <= BattleManager.instance.PveBattleInfoValue.iStageId
							&& m_eStageStatus == StoryManager.STAGE_STATE.BEGIN
							&& bPlayStartStory == true)
						{
							StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
							StoryManager.instance.EnterStory(BattleManager.instance.GetStageStoryInfo().iStartScene);
							while (StoryManager.instance.GetStoryPlay() == true)
							{
								yield return null;
							}
						}
					}
				}
				yield return StartCoroutine(ViewBattleStartTitle());
			}
			else if (i >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
			{
				// 마지막 웨이브
				yield return StartCoroutine(ViewBattleFinalTitle());
			}
			else
			{
				// Middle waves get the next title. The title depends on iTotalWave, not on
				// listRoundInfo.Count, so a battle decided before its last configured wave never
				// shows the final title.
				yield return StartCoroutine(ViewBattleNextTitle());
			}


			//-------------------------------------------------
			// 한라운드 배틀 플레이!
			yield return StartCoroutine("BattlePlay", listRoundInfo[i]);

			// 다음 웨이브를 위해서 이전 웨이브의 웨이브 모션 싹 밀어주기
			if (i < listRoundInfo.Count - 1)
			{
				// After a middle wave the enemies retreat and the background changes first. Only
				// then are the enemy cards removed, which frees their indices for the next wave.
				yield return StartCoroutine(PlayChangeWave(i));
				RemovePlayerEnemyCard(listRoundInfo.Count);
			}
			else
			{
				//restart 를 위해 enemy 정보 Dump 하기
				m_LastBattleInfo = SaveLastWaveEnemyInfo(i);
			}

			// Sends one keep-alive packet per played wave.
			AlivePacket.instance.AlivePacketSendMessage();
		}
		// 배틀 종료 과정시작
		StartCoroutine( EndBattleProcess( listRoundInfo[listRoundInfo.Count-1].eResult ) );
	}

	/// <summary>
	/// Forces timeScale 1, so the retreat and background change run at normal speed whatever step
	/// is chosen; the next title later restores the speed. The active background plays its leaving
	/// animation while the other copy is shown. After 2 seconds the old copy is hidden, so A and B
	/// swap on every wave change.
	/// </summary>
	IEnumerator PlayChangeWave( int iWaveCount )
	{
		Time.timeScale = 1.0f;
		yield return new WaitForSeconds(0.5f);
		// 적군 카드 철수 준비
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_WAVE_END, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		foreach (GameObject objEnemyCard in m_objUseCardArray)
		{
			if (objEnemyCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
			{
				objEnemyCard.GetComponent<CardAniObject>().Play_Retreat();
			}
		}
		yield return new WaitForSeconds(1.0f);

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_WAVE_MOVE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		// 웨이브 변경 연출
		if (m_objBattleBG_A.activeSelf == true)
		{
			m_objBattleBG_A.GetComponent<BattleBGObject>().PlayAni_ca_Battle_next_fighting();
			m_objBattleBG_B.SetActive(true);
			yield return new WaitForSeconds(2.0f);
			m_objBattleBG_A.SetActive(false);
		}
		else
		{
			m_objBattleBG_B.GetComponent<BattleBGObject>().PlayAni_ca_Battle_next_fighting();
			m_objBattleBG_A.SetActive(true);
			yield return new WaitForSeconds(2.0f);
			m_objBattleBG_B.SetActive(false);
		}

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_WAVE_START, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	}

	/// <summary>
	/// Stores the CardAniObject component references of the enemy cards now in m_objUseCardArray,
	/// together with the wave index.
	/// </summary>
	LastBattleInfo SaveLastWaveEnemyInfo(int iLastWave)
	{
		LastBattleInfo		objLastBattleInfo = new LastBattleInfo();

		objLastBattleInfo.iLastWave = iLastWave;
		foreach (GameObject objEnemyCard in m_objUseCardArray)
		{
			if (objEnemyCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
			{
				objLastBattleInfo.listEnemyCardInfo.Add( objEnemyCard.GetComponent<CardAniObject>() );
			}
		}
		return objLastBattleInfo;
	}

	/// <summary>
	/// For each freshly built enemy core, copies the saved enemy's current HP through
	/// RestartEnemyCardInfoCreater when the static slot ids match. Cores with no saved match stay
	/// unchanged. The list is changed in place and also returned.
	/// </summary>
	List<GameObject>	RestoreLastWaveEnemyCard(List<GameObject> listEnemyCard)
	{
		foreach (GameObject objEnemyCard in listEnemyCard)
		{
		    foreach (CardAniObject scEnemyCard in m_LastBattleInfo.listEnemyCardInfo )
		    {
			    if (objEnemyCard.GetComponent<CardAniObject>().GetCardStaticSlotID() == scEnemyCard.GetCardStaticSlotID())
			    {
				    objEnemyCard.GetComponent<CardAniObject>().RestartEnemyCardInfoCreater(scEnemyCard.NowHPValue);
			    }
		    }
		}
		return	listEnemyCard;
	}

	/// <summary>
	/// Runs the same simulation as MakeWaveBattleStory, but starts at the saved wave. That wave's
	/// enemy cores first get their saved HP, so a continue resumes against the damaged enemies,
	/// while the player's cores are built again from the army list.
	/// </summary>
	List<RoundInfo>	ReMakeWaveBattleStory()
	{
		List<RoundInfo>		listRoundInfo = new List<RoundInfo>();
		List<GameObject>	listCardBattle = new List<GameObject>();

		BattleManager.instance.SetMeMagicOnBattle();
		listCardBattle = CreateSlotMeCore();

		bool	bIsEnd = false;
		// Wave numbering stays absolute, so iTotalWave - 1 still marks the last wave. Example: a
		// continue saved at wave 2 of 3 simulates only wave 2.
		int		i = m_LastBattleInfo.iLastWave;
		while (bIsEnd == false)
		{
			// 이전 웨이브의 Enemy 적 결과 지우기
			for (int j = listCardBattle.Count - 1; j >= 0; j--)
			{
				if (listCardBattle[j].GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
				{
					listCardBattle.Remove(listCardBattle[j]);
				}
			}

			BattleManager.instance.SetEnemyMagicOnBattle(i);

			List<GameObject>	listCardEnemy;
			listCardEnemy = CreateSlotEnemyCore(listCardBattle.Count, i);

			// restart의 경우 마지막 웨이브의 적 카드 정보를 복구한다.
			if (i == m_LastBattleInfo.iLastWave)
			{
				RestoreLastWaveEnemyCard(listCardEnemy);
			}
			for (int j = 0; j < listCardEnemy.Count; j++)
			{
				listCardBattle.Add(listCardEnemy[j]);
			}

			RoundInfo roundInfo = BattleCreateManager.instance.CreateBattleStory(listCardBattle, i);
			if (roundInfo.eResult == BattleCreateManager.RESULT.WIN || roundInfo.eResult == BattleCreateManager.RESULT.LOSE)
			{
				bIsEnd = true;
			}
			else if (i >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
			{
				bIsEnd = true;
				roundInfo.eResult = BattleCreateManager.RESULT.LOSE;
			}

			listRoundInfo.Add(roundInfo);
			i++;
		}

		BattleManager.instance.SetBattleResult(listCardBattle, listRoundInfo[listRoundInfo.Count-1].eResult);

		// userInfo에 battleResult를 덮어씌운다.
		BattleResultPacket.instance.BattleResultPacketSendMessage(false);
		return listRoundInfo;
	}


	/// <summary>
	/// Shown counterpart of ReMakeWaveBattleStory. It destroys the existing card objects, rebuilds
	/// the player's cards and plays the remaining waves, with wave numbers offset by the saved
	/// iLastWave. The first wave's enemies start in the idle animation and take their state from
	/// the saved cards. The lose story is not played again at the end.
	/// </summary>
	IEnumerator RePlayWaveBattle( List<RoundInfo> listRoundInfo )
	{
		m_objUseCardArray = new ArrayList();
		m_iSlotCount = 0;

		// 웨이브 별로 초기화만 하도록 하자
		Transform[] transChildArray = gameObject.GetComponentsInChildren<Transform>();
		// For any child whose name contains 'MeCard' or 'EnemyCard', the child's parent, its slot
		// anchor, is destroyed.
		foreach( Transform transChild in transChildArray )
		{
			if( transChild.name.Contains( "MeCard" ) == true )
			{
				Destroy( transChild.parent.gameObject );
			}
			if( transChild.name.Contains( "EnemyCard" ) == true )
			{
				Destroy( transChild.parent.gameObject );
			}
		}


		CreateSlotMe();

		for (int i = 0; i < listRoundInfo.Count; i++)
		{
			// The shown wave is i plus the saved wave. The snapshot saved at the end uses the same
			// sum, read before m_LastBattleInfo is replaced; for example, resuming at wave 1 and
			// playing two waves saves wave 2.
			WinLose_Controller.instance.SetWaveStepSlideBar( i + m_LastBattleInfo.iLastWave, BattleManager.instance.GetBattleEnemyInfo().iTotalWave );

			if (i == 0)
			{
				CreateSlotEnemy(i + m_LastBattleInfo.iLastWave, true);
			}
			else
			{
				CreateSlotEnemy(i + m_LastBattleInfo.iLastWave, false);
			}

			//모든 카드 복구하기
			if (i == 0)
			{
				// Runs after CreateSlotEnemy, so the new enemies are already in m_objUseCardArray.
				// Each is matched to a saved enemy by force and static slot id.
				foreach (GameObject objEnemyCard in m_objUseCardArray)
				{
					// enemy obj 리스트 에서 enemyobj를 찾는다.
					foreach (CardAniObject scEnemyCard in m_LastBattleInfo.listEnemyCardInfo)
					{
						// enemyobj를 찾았다.
						if (objEnemyCard.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY
							&& objEnemyCard.GetComponent<CardAniObject>().GetCardStaticSlotID() == scEnemyCard.GetCardStaticSlotID())
						{
							objEnemyCard.GetComponent<CardAniObject>().RestartEnemyCardInfoOnPlayer(scEnemyCard);
						}
					}
				}

				// BattleResult가 서버로부터 Sucess 사인이 올 때까지 기다리기....
				while( BattleResultPacket.instance.GetReceiveSuccessFlag() == false )
				{
					yield return null;
				}

				yield return StartCoroutine(ViewBattleStartTitle());
			}
			else if (i + m_LastBattleInfo.iLastWave >= BattleManager.instance.GetBattleEnemyInfo().iTotalWave - 1)
			{
				// 마지막 웨이브
				yield return StartCoroutine(ViewBattleFinalTitle());
			}
			else
			{
				yield return StartCoroutine(ViewBattleNextTitle());
			}


			//-------------------------------------------------
			// 한라운드 배틀 플레이!
			yield return StartCoroutine("BattlePlay", listRoundInfo[i]);

			// 다음 웨이브를 위해서 이전 웨이브의 웨이브 모션 싹 밀어주기
			if (i < listRoundInfo.Count - 1)
			{
				yield return StartCoroutine(PlayChangeWave(i));
				RemovePlayerEnemyCard(listRoundInfo.Count);
			}
			else
			{
				//restart 를 위해 enemy 정보 Dump 하기
				m_LastBattleInfo = SaveLastWaveEnemyInfo(i + m_LastBattleInfo.iLastWave);
			}
		}
		// 배틀 종료 과정시작
		StartCoroutine(EndBattleProcess(listRoundInfo[listRoundInfo.Count-1].eResult, false));
	}

	// 한라운드간의 배틀을 실행
	IEnumerator BattlePlay(RoundInfo roundInfo)
	{
		// 우선 첫 매직 게이지 조작.
		SetFirstMagicProcess(roundInfo);

		// Plays one wave's rounds. WaitForSeconds uses scaled time, so at timeScale 3 a 1 s wait
		// lasts about 0.33 s of real time. A turn followed by a MAGIC turn skips its trailing
		// wait, and the UNIT_MAGIC and MAGIC branches then also skip releasing the first-attack
		// bars. Consecutive magic turns therefore run back to back with the bars still paused.
		int iRoundCount = 0;

		// 라운드 단위 loop
		while (iRoundCount < roundInfo.RoundInfoList.Count)
		{
			// 라운드 정보 그리기
			DrawRoundLabel( iRoundCount );

			// FirstAttackList gives card indices in first-attack order, and each living card
			// receives its position in that order.
			TurnInfo turnList = roundInfo.RoundInfoList[iRoundCount];

			List<int> FirstAttackList = roundInfo.RoundInfoList[iRoundCount].FirstAttackIndexList;

			for (int i = 0; i < FirstAttackList.Count; i++)
			{
				int FirstIndex = FirstAttackList[i];
				GameObject objCard = (GameObject)m_objUseCardArray[FirstIndex];
				CardAniObject scCardAniObject = objCard.GetComponent<CardAniObject>();
				if (scCardAniObject.GetDead() == false)
				{
					scCardAniObject.SetFistAttckProgressIndex(i);
				}
			}

			// Gives the first-attack bars a second before the first turn plays.
			yield return new WaitForSeconds(1f);

			for (int i = 0; i < turnList.TurnInfoList.Count; i++)
			{
				// 단순 내용확인에 불과한 경우에는....
				if (turnList.TurnInfoList[i].bEnableStory == false)
				{
					continue;
				}


				// Reset on every turn, so the MAGIC branch always passes NONE to
				// PlayMagicHitCardAction.
				ArmyManager.UNIT_BATTLE_TYPE	eBattleUnitType = ArmyManager.UNIT_BATTLE_TYPE.NONE;


				// 일반타격 처리
				if (turnList.TurnInfoList[i].eAttackerType == BattleManager.ATTACKER_TYPE.UNIT)
				{
					// The attacker's battle type selects its attack animation and, in the next
					// call, the hit effect on each target.
					eBattleUnitType = PlayAttackCardAction(turnList.TurnInfoList[i].iAttackCard);
					PlayNormalHitCardAction(turnList.TurnInfoList[i], eBattleUnitType);

					// 다음 순서가 매직이면 대기하지 않는다.
					if (i + 1 < turnList.TurnInfoList.Count
						&& turnList.TurnInfoList[i + 1].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC)
					{
						continue;
					}
					yield return new WaitForSeconds(1f);
				}
				// Add Skill Story 처리
				else if( turnList.TurnInfoList[i].eAttackerType == BattleManager.ATTACKER_TYPE.UNIT_MAGIC)
				{
					// Add Skill Story
					PlayActiveSkillReadyCardAction(turnList.TurnInfoList[i]);

					// 버프, 데미지성 스킬인 경우
					PlayActiveSkillDefenseCardOnlyEffect(turnList.TurnInfoList[i]);

					// FirstAttack 게이지 멈춰~
					PauseFirstAttackProgresssAllCard();
					// The bars stay paused across both 2 s waits: the first covers the ready
					// motion and target effects, the second the offensive and defensive motions.
					yield return new WaitForSeconds(2f);

					PlayActiveSkillOpenseCardAction(turnList.TurnInfoList[i]);
					// 버프, 데미지성 스킬인 경우
					PlayActiveSkillDefenseCardAction(turnList.TurnInfoList[i]);

					yield return new WaitForSeconds(2f);

					// FirstAttack 게이지 풀어~
					if (i + 1 < turnList.TurnInfoList.Count
						&& turnList.TurnInfoList[i + 1].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC)
					{
						continue;
					}
					ReleaseFirstAttackProgressAllCard();
					yield return new WaitForSeconds(1f);
				}
				else if( turnList.TurnInfoList[i].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC )
				{
					// Shows the magic banner and advances the magic counters; the hits are applied
					// only after the 3 s wait.
					PlayMagicCardAction(turnList.TurnInfoList[i].eAttackerForce);
					// FirstAttack 게이지 멈춰~
					PauseFirstAttackProgresssAllCard();
					yield return new WaitForSeconds(3f);
					
					bool	bMagicEffect = PlayMagicHitCardAction(turnList.TurnInfoList[i], eBattleUnitType);

					// FirstAttack 게이지 풀어~
					if (i + 1 < turnList.TurnInfoList.Count
						&& turnList.TurnInfoList[i + 1].eAttackerType == BattleManager.ATTACKER_TYPE.MAGIC)
					{
						continue;
					}
					if (bMagicEffect == true)
					{
						// A longer wait leaves time for the magic effects when at least one card
						// was hit.
						yield return new WaitForSeconds(5f);
					}
					else
					{
						yield return new WaitForSeconds(1f);
					}
					ReleaseFirstAttackProgressAllCard();
				}
			}
			iRoundCount++;
		}
	}

	//------------------
	// wave배틀 진행간 enemy 지우기
	void RemovePlayerEnemyCard(int iNumRound)
	{
		// Destroys the slot anchor of each enemy card and lowers m_iSlotCount once for each child
		// whose name contains 'EnemyCard', as long as it is above 1. It then removes the enemy
		// entries from m_objUseCardArray, walking backwards so indices stay valid. Destroy only
		// takes effect at the end of the frame, so the list removal is what frees the indices at
		// once.
		Transform[] transChildArray = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transChild in transChildArray)
		{
			// 오브젝트를 찾았는지 검사
			if (transChild.name.Contains("EnemyCard") == true)
			{
				Destroy(transChild.parent.gameObject);
				// 슬롯 카운트가 1보다 클 경우 1을 감소시킨다.
				if (m_iSlotCount > 1)
				{
					m_iSlotCount--;
				}
			}
		}

		// 그후 enemy 물리제거하기
		for (int i = m_objUseCardArray.Count - 1; i >= 0; i--)
		{
			GameObject objUnit = (GameObject)m_objUseCardArray[i];
			if (objUnit.GetComponent<CardAniObject>().GetCardForce() == BattleManager.FORCE_STATE.ENEMY)
			{
				m_objUseCardArray.Remove(m_objUseCardArray[i]);
			}
		}
	}

	//--
	// 리플레이를 할 경우 로딩.
	public void ReplayBattle()
	{
		// Entry point for replaying the whole battle from wave 0; ReplayBattleSchedule does the
		// work.
		StartCoroutine(ReplayBattleSchedule());
	}

	private IEnumerator ReplayBattleSchedule()
	{
		// Stage battles resend the scenario start packet and all other types the event start
		// packet, both with RESTART_PLAY. The loop below waits for the server before the outcome
		// is recomputed.
		if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
		{
			BattleStartPacket.instance.ForScenarioBattleStartPacketSendMessage(BattleManager.instance.PveBattleInfoValue.iStageId,
				ArmyManager.instance.GetEquipList(),
				BattleManager.instance.PveBattleInfoValue.listUnitInfo,
				BattleManager.PVE_TYPE.RESTART_PLAY);
		}
		else
		{
			BattleStartPacket.instance.ForStageEventBattleStartPacketSendMessage(BattleManager.instance.PveBattleInfoValue.iStageId,
				ArmyManager.instance.GetEquipList(),
				BattleManager.instance.PveBattleInfoValue.listUnitInfo,
				BattleManager.PVE_TYPE.RESTART_PLAY);
		}

		while (BattleStartPacket.instance.GetReceiveSuccessFlag() == false)
		{
			yield return null;
		}

		// The new outcome is built before the old card objects are destroyed; MakeWaveBattleStory
		// works only on cores, not on the shown cards.
		List<RoundInfo>		listRoundInfo = MakeWaveBattleStory();

		// wave 처럼 해당 라운드만 초기화만 하도록 하자
		Transform[] transChildArray = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform transChild in transChildArray)
		{
			if (transChild.name.Contains("MeCard") == true)
			{
				Destroy(transChild.parent.gameObject);
			}
			if (transChild.name.Contains("EnemyCard") == true)
			{
				Destroy(transChild.parent.gameObject);
			}
		}
		// 슬롯 넘버를 초기화 한다
		m_iSlotCount = 0;

		// false skips the stage opening story. PlayWaveBattle resets m_objUseCardArray itself.
		StartCoroutine(PlayWaveBattle(listRoundInfo, false));

	}

	// 일정 스테이지부터의 restart 
	private void ContinuePlayBattle()
	{
		// Recomputes the remaining waves from the saved snapshot and plays them; m_LastBattleInfo
		// must come from a finished wave.
		List<RoundInfo>	listRoundInfo = ReMakeWaveBattleStory();

		StartCoroutine(RePlayWaveBattle(listRoundInfo));
	}

	// Battle Start UI
	private IEnumerator ViewBattleStartTitle()
	{
		// Shows the start title at timeScale 1 for 3.5 s. DestroyBattleStartUI then restores the
		// step speed, and ControlBattleSpeed lets a boost item override it.
		Time.timeScale = 1f;

		CreateBattleStartUI();

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_START, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		yield return new WaitForSeconds(3.5f);

		DestroyBattleStartUI();
		ControlBattleSpeed();
	}

	// Battle Final UI
	private IEnumerator ViewBattleFinalTitle()
	{
		// Waits 1 s, shows the final title for 2 s at timeScale 1, then applies the step or boost
		// speed.
		Time.timeScale = 1f;

		yield return new WaitForSeconds(1f);

		CreateBattleFinalUI();

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_FINALBATTLE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		yield return new WaitForSeconds(2f);
		DestroyBattleFinalUI();
		SetBattleBoostSetting();
	}

	// Battle Next UI
	private IEnumerator ViewBattleNextTitle()
	{
		// Works like the final title, but sets the step speed itself before SetBattleBoostSetting,
		// which either applies it again or replaces it with the boost speed.
		Time.timeScale = 1f;

		yield return new WaitForSeconds(1f);

		CreateBattleNextUI();

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_NEXT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		yield return new WaitForSeconds(2f);
		DestroyBattleNextUI();

		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
		SetBattleBoostSetting();
	}

	/// <summary>
	/// Creates the start title and fills it with item slots and player info; DestroyBattleStartUI
	/// undoes it.
	/// </summary>
	private void CreateBattleStartUI()
	{
		Time.timeScale = 1f;

		m_objBattleStart = Instantiate( r_objBattleStart, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f) ) as GameObject;
		m_objBattleStart.transform.parent = m_BattleUIAnchor.transform;
		// Assigning transform.parent keeps the world position, so the prefab's local position and
		// scale are copied afterwards to place the title under the anchor as authored.
		m_objBattleStart.transform.localPosition = r_objBattleStart.gameObject.transform.localPosition;
		m_objBattleStart.transform.localScale = r_objBattleStart.gameObject.transform.localScale;
		m_objBattleStart.SetActive(true);

		// The item slots and names are written into the new instance, so these calls must follow
		// the Instantiate above.
		SetBattleStartItemSlot();

		SetBattleStartInfo(m_objBattleStart.GetComponent<BattleStart>());
	}
	/// <summary>
	/// SetActive(false) hides the title at once, while Destroy removes it at the end of the frame;
	/// the speed step then applies again.
	/// </summary>
	private void DestroyBattleStartUI()
	{
		m_objBattleStart.SetActive(false);
		Destroy(m_objBattleStart);
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}

	/// <summary>
	/// Same pattern as the start title, without item slots or player info.
	/// </summary>
	private void CreateBattleRestartUI()
	{
		Time.timeScale = 1f;

		m_objBattleRestart = Instantiate( r_objBattleRestart, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f) ) as GameObject;
		m_objBattleRestart.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleRestart.transform.localPosition = r_objBattleRestart.transform.localPosition;
		m_objBattleRestart.transform.localScale = r_objBattleRestart.transform.localScale;
		m_objBattleRestart.SetActive(true);
	}
	
	private void DestroyBattleRestartUI()
	{
		m_objBattleRestart.SetActive(false);
		Destroy(m_objBattleRestart);
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}

	private void CreateBattleNextUI()
	{
		Time.timeScale = 1f;

		m_objBattleNext = Instantiate( r_objBattleNext, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f) ) as GameObject;
		m_objBattleNext.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleNext.transform.localPosition = r_objBattleNext.transform.localPosition;
		m_objBattleNext.transform.localScale = r_objBattleNext.transform.localScale;
		m_objBattleNext.SetActive(true);
	}
	
	private void DestroyBattleNextUI()
	{
		m_objBattleNext.SetActive(false);
		Destroy(m_objBattleNext);
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}

	private void CreateBattleFinalUI()
	{
		Time.timeScale = 1f;

		m_objBattleFinal = Instantiate( r_objBattleFinal, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f) ) as GameObject;
		m_objBattleFinal.transform.parent = m_BattleUIAnchor.transform;
		m_objBattleFinal.transform.localPosition = r_objBattleFinal.transform.localPosition;
		m_objBattleFinal.transform.localScale = r_objBattleFinal.transform.localScale;
		m_objBattleFinal.SetActive(true);
	}
	
	private void DestroyBattleFinalUI()
	{
		m_objBattleFinal.SetActive(false);
		Destroy(m_objBattleFinal);
		Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];
	}

	/// <summary>
	/// For heroes, iFrameColor 1–5 activates the matching Card_Case_N, destroys the other cases and
	/// hides Info_man_(F); a hero with any other color keeps its cases as they were. Non-heroes
	/// show Card_Case_0 and deactivate cases 1–5. Example: a hero with color 3 keeps only
	/// Card_Case_3.
	/// </summary>
	private void SetCardFrameImage( GameObject objCardFrame, ArmyManager.SendBattleUnitInfo stBattleUnitInfo )
	{
		UnitTable tableUnit = TableManager.instance.GetUnitTableOnStaticId( stBattleUnitInfo.unitInfo.iStaticUnitId, "SetCardFrameImage" );

		// true includes inactive children, so a case that starts inactive can still be found and
		// switched on.
		Transform[] temp = objCardFrame.GetComponentsInChildren<Transform>(true);

		// 카드 프레임 영웅분류
		foreach( Transform obj in temp )
		{
			if( tableUnit.bHero == 1 )
			{
				// Card_Silver
				if(tableUnit.iFrameColor == 1)
				{
					if( obj.name == "Card_Case_0" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_1" )			obj.gameObject.SetActive(true);
					if( obj.name == "Card_Case_2" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_3" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_4" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_5" )			Destroy( obj.gameObject );
				}
				else if( tableUnit.iFrameColor == 2 )
				{// Card_Gold
					if( obj.name == "Card_Case_0" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_1" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_2" )			obj.gameObject.SetActive(true);
					if( obj.name == "Card_Case_3" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_4" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_5" )			Destroy( obj.gameObject );
				}
				else if( tableUnit.iFrameColor == 3 )
				{// Card_Jewel
					if( obj.name == "Card_Case_0" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_1" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_2" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_3" )			obj.gameObject.SetActive(true);
					if( obj.name == "Card_Case_4" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_5" )			Destroy( obj.gameObject );
				}
				else if( tableUnit.iFrameColor == 4 )
				{// Card_Light
					if( obj.name == "Card_Case_0" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_1" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_2" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_3" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_4" )			obj.gameObject.SetActive(true);
					if( obj.name == "Card_Case_5" )			Destroy( obj.gameObject );
				}
				else if( tableUnit.iFrameColor == 5 )
				{// Card_Dark
					if( obj.name == "Card_Case_0" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_1" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_2" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_3" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_4" )			Destroy( obj.gameObject );
					if( obj.name == "Card_Case_5" )			obj.gameObject.SetActive(true);
				}
				if( obj.name == "Info_man_(F)" )		obj.gameObject.SetActive(false);	// 등급 움직이는 모양 빼기
			}
			else
			{
				if( obj.name == "Card_Case_0" )			obj.gameObject.SetActive(true);
				if( obj.name == "Card_Case_1" )			obj.gameObject.SetActive(false);
				if( obj.name == "Card_Case_2" )			obj.gameObject.SetActive(false);
				if( obj.name == "Card_Case_3" )			obj.gameObject.SetActive(false);
				if( obj.name == "Card_Case_4" )			obj.gameObject.SetActive(false);
				if( obj.name == "Card_Case_5" )			obj.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds one hidden core per player unit for the simulation: a bare GameObject with
	/// CardAniObject in story-create mode and slot index i. Option effects from the player's item
	/// buffer are applied to the unit list first.
	/// </summary>
	private List<GameObject> CreateSlotMeCore()
	{
		List<GameObject>	listCore = new List<GameObject>();

		List<ArmyManager.SendBattleUnitInfo>	listBattleUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();

		// The second unit (index 1) is recorded as the allied unit, together with the friend user
		// id from that entry.
		if (listBattleUnitInfo.Count >= 2)
		{
			m_AlliesUnitInfo.iStaticUnitId = listBattleUnitInfo[1].unitInfo.iStaticUnitId;
			m_AlliesUnitInfo.iFriendUserId = listBattleUnitInfo[1].lUserID;
		}

		ArmyBufferManager.instance.SetAllOptionEffectMe(BattleUserManager.instance.GetItemBufferMeInfo().listOptionEffect, listBattleUnitInfo);

		for (int i = 0; i < listBattleUnitInfo.Count; i++)
		{
			// 스토리 생성만 체크하는 카드 오브젝트
			GameObject CardCore = new GameObject();

			CardCore.AddComponent("CardAniObject");
			
			// CardAnimation을 사용하지 않는다.
			CardCore.GetComponent<CardAniObject>().SetBattleStoryCreateMode();

			CardCore.GetComponent<CardAniObject>().InitUnitInfoCreate(i, listBattleUnitInfo[i], BattleManager.FORCE_STATE.ME, BattleUserManager.instance.GetItemBufferMeInfo());
			CardCore.GetComponent<CardAniObject>().SetSlotType(i);

			listCore.Add( CardCore );

			// Destroy is deferred to the end of the frame, so the cores stay usable while
			// MakeWaveBattleStory finishes synchronously, but not in a later frame.
			Destroy(CardCore);
		}
		return listCore;
	}

	/// <summary>
	/// Offline, the player's own battle list serves as the enemy. Online, the wave's enemy units
	/// are wrapped in SendBattleUnitInfo, and the wave's enemy items and option effects are
	/// installed before the cores are made. Slot indices continue from iStartSlotIdx, while
	/// SetSlotType uses the position within the wave.
	/// </summary>
	private List<GameObject> CreateSlotEnemyCore( int iStartSlotIdx, int iWaveCount )
	{
		int								slotIndex = iStartSlotIdx;
		List<GameObject>				listCore = new List<GameObject>();
		List<ArmyManager.SendBattleUnitInfo>		listBattleUnitInfo = new List<ArmyManager.SendBattleUnitInfo>();

		// 오프 라인 모드일때는 복제를 하는 것으로....
		if (SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
		{
			listBattleUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
		}
		else
		{
			// Only unitInfo is set on each wrapper; its other fields keep their defaults.
			foreach (ArmyManager.EnemyUnitDto stEnemyUnit in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyUnit_list)
			{
				ArmyManager.SendBattleUnitInfo safeUnitInfo = new ArmyManager.SendBattleUnitInfo();
				safeUnitInfo.unitInfo = stEnemyUnit.unit;

				listBattleUnitInfo.Add(safeUnitInfo);
			}

			// 각종 아이템 버프 적용
			AddEnemyItemBuffer(iWaveCount);
			ArmyBufferManager.instance.SetAllOptionEffectEnemy(BattleUserManager.instance.GetItemBufferEnemyInfo().listOptionEffect, listBattleUnitInfo, iWaveCount);
		}
		for (int i = 0; i < listBattleUnitInfo.Count; i++)
		{
			// 스토리 생성만 체크하는 카드 오브젝트
			GameObject CardCore = new GameObject();

			// CardAnimation을 사용하지 않는다.
			CardCore.AddComponent("CardAniObject");
			CardCore.GetComponent<CardAniObject>().SetBattleStoryCreateMode();
			CardCore.GetComponent<CardAniObject>().InitUnitInfoCreate(slotIndex, listBattleUnitInfo[i], BattleManager.FORCE_STATE.ENEMY, BattleUserManager.instance.GetItemBufferEnemyInfo());
			CardCore.GetComponent<CardAniObject>().SetSlotType(i);

			listCore.Add(CardCore);

			Destroy(CardCore);

			slotIndex++;
		}
		return listCore;
	}

	/// <summary>
	/// Creates the shown player cards. For each unit an anchor named 'Slot' + m_iSlotCount is
	/// placed at its slot position, and a card frame is made its child, set up with the same data
	/// as the core and appended to m_objUseCardArray. The temporary CardAnchor only serves as a
	/// template for Instantiate and is destroyed at the end.
	/// </summary>
	private void CreateSlotMe()
	{
		GameObject	CardAnchor = new GameObject();
		List<ArmyManager.SendBattleUnitInfo>	listBattleUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();

		if (listBattleUnitInfo.Count >= 2)
		{
			m_AlliesUnitInfo.iStaticUnitId = listBattleUnitInfo[1].unitInfo.iStaticUnitId;
			m_AlliesUnitInfo.iFriendUserId = listBattleUnitInfo[1].lUserID;
		}

		ArmyBufferManager.instance.SetAllOptionEffectMe(BattleUserManager.instance.GetItemBufferMeInfo().listOptionEffect, listBattleUnitInfo);

		for (int i = 0; i < listBattleUnitInfo.Count; i++)
		{
			// 설정할 좌표값 초기화
			Vector3 vecCardPos = new Vector3(0.0f, 0.0f, 0.0f);
			UnitTable tableUnit = TableManager.instance.GetUnitTableOnStaticId(listBattleUnitInfo[i].unitInfo.iStaticUnitId, "BattlePalyerManger.CreateSlotMe()");

			// 슬롯포지션에서 해당 기사의 이미지만 우선 만들고
			if (i < 2)
			{
				// Front slots 0–1 sit at z 0.5 and back slots at z 0.75.
				vecCardPos = new Vector3( m_fMyCardPos[i, 0], m_fMyCardPos[i, 1], 0.5f );
			}
			else
			{
				vecCardPos = new Vector3( m_fMyCardPos[i, 0], m_fMyCardPos[i, 1], 0.75f );
			}

			GameObject CardCore = Instantiate( CardAnchor, vecCardPos, Quaternion.Euler( 0f, 0f, 0.0001f ) ) as GameObject;
			CardCore.name = "Slot" + m_iSlotCount;


			// 추가적으로 슬롯 프레임을 인스턴스로 가져오고....
			GameObject CardFrame = Instantiate( r_objBattleCardFrame, new Vector3(0f,   0f, 0.0001f ), Quaternion.Euler( 0f, 0f, 0.0001f ) ) as GameObject;
			SetCardFrameImage( CardFrame, listBattleUnitInfo[i] );

			// m_iSlotCount is the slot index here, so it must be 0 when CreateSlotMe starts for
			// these indices to match the cores.
			CardFrame.GetComponent<CardAniObject>().InitUnitInfoCreate(m_iSlotCount, listBattleUnitInfo[i], BattleManager.FORCE_STATE.ME, BattleUserManager.instance.GetItemBufferMeInfo() );
		
			// cardAnimation에 신규 추가된 CardObject 계층 구조와 관련된 정보를 넘겨 준다.
			CardFrame.GetComponent<CardAniObject>().SetSlotType(i);

			CardFrame.GetComponent<CardAniObject>().AddCardImage(listBattleUnitInfo[i].unitInfo.iStaticUnitId);
			CardFrame.GetComponent<CardAniObject>().AddCardAttributeImage(listBattleUnitInfo[i].unitInfo.iStaticUnitId, listBattleUnitInfo[i].unitInfo.iUnitMastery);
			
			CardFrame.transform.parent = CardCore.transform;
			CardCore.transform.parent = transform;

			// 영웅은 크고(1.1f, 1.1f, 1f), 일반 유닛은 작은(0.92f, 0.92f, 1f) 고정 포지션각 값이 각각 존재해야 한다.
			if( i < 2 )
			{
				if( tableUnit.bHero == 1 )
					CardCore.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
				else
					CardCore.transform.localScale = new Vector3(0.92f, 0.92f, 1f);
			}
			else
			{
				if( tableUnit.bHero == 1 )
					CardCore.transform.localScale = new Vector3(1f, 1f, 1f);
				else
					CardCore.transform.localScale = new Vector3(0.92f, 0.92f, 1f);
			}
		
			CardCore.transform.localPosition = vecCardPos;

			m_objUseCardArray.Add( CardFrame);

			// 첫번째 영웅 정보 세팅.
			if( CardFrame.GetComponent<CardAniObject>().GetSlotType() == CardAniObject.SLOT_TYPE.FIRST_CHEF )
			{
				// Only the FIRST_CHEF slot writes the left name label and species icon while the
				// cards are built; later attacks update them. The unit mastery fills the Level
				// argument.
				SetMyUnitNameSetting( listBattleUnitInfo[i].unitInfo.iStaticUnitId, listBattleUnitInfo[i].unitInfo.iUnitMastery );
			}

			m_iSlotCount++;

		}
		Destroy( CardAnchor );
	}

	/// <summary>
	/// Shown counterpart of CreateSlotEnemyCore for one wave. Anchors are turned 180° on Y and some
	/// frame children mirrored, frames are chosen by hero color, and double-drop rewards are
	/// assigned in stage-like battles. Each frame is appended to m_objUseCardArray after the
	/// player's cards. The item-buffer setup done for the cores runs again here.
	/// </summary>
	private void CreateSlotEnemy( int iWaveCount, bool bIdlePlayAnimation = false )
	{
		GameObject 							CardAnchor = new GameObject();
		List<ArmyManager.SendBattleUnitInfo>			listBattleUnitInfo = new List<ArmyManager.SendBattleUnitInfo>();
		List<int>							listDoubleRewardList = new List<int>();

		// 오프 라인 모드일때는 복제를 하는 것으로....
		if (SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
		{
			listBattleUnitInfo = ArmyManager.instance.GetArmyUnitListOnBattlePlay();
		}
		else
		{
			foreach (ArmyManager.EnemyUnitDto stEnemyUnit in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyUnit_list)
			{
				ArmyManager.SendBattleUnitInfo safeUnitInfo = new ArmyManager.SendBattleUnitInfo();
				safeUnitInfo.unitInfo = stEnemyUnit.unit;

				listBattleUnitInfo.Add(safeUnitInfo);
			}

			// 각종 아이템 버프 적용
			AddEnemyItemBuffer(iWaveCount);
			ArmyBufferManager.instance.SetAllOptionEffectEnemy(BattleUserManager.instance.GetItemBufferEnemyInfo().listOptionEffect, listBattleUnitInfo, iWaveCount );
		}

		// 두배 보상 배치 연산값을 미리 받아오기(0부터 밑에 slot 갯수 까지의 값 중 random한 값)
		listDoubleRewardList = CheckBattleScenarioReward(listBattleUnitInfo.Count, iWaveCount);
		

		for (int i = 0; i < listBattleUnitInfo.Count; i++)
		{
			// 설정할 좌표값 초기화
			Vector3 vecCardPos = new Vector3(0.0f, 0.0f, 0.0f);
			UnitTable tableUnit = TableManager.instance.GetUnitTableOnStaticId(listBattleUnitInfo[i].unitInfo.iStaticUnitId, "BattlePlayerManger.CreateSlotEnemy()");
			// 슬롯포지션에서 해당 기사의 이미지만 우선 만들고
			if (i < 2)
			{
				vecCardPos = new Vector3( m_fEnemyCardPos[i, 0], m_fEnemyCardPos[i, 1], 0.5f );
			}
			else
			{
				vecCardPos = new Vector3( m_fEnemyCardPos[i, 0], m_fEnemyCardPos[i, 1], 0.75f );
			}

			GameObject CardCore = Instantiate( CardAnchor, vecCardPos, Quaternion.Euler( 0f, 180f, 0f ) ) as GameObject;
			CardCore.name = "Slot" + m_iSlotCount;


			// 추가적으로 슬롯 프레임을 인스턴스로 가져오고....
			GameObject CardFrame = Instantiate(r_objBattleCardFrame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;

			if (bIdlePlayAnimation == true)
			{
				// Only the first wave after a continue starts its enemies in the idle animation.
				CardFrame.GetComponent<CardAniObject>().Play_Idle();
			}
			// 상대쪽의 배틀 카드 프레임 바탕을 180도 회전시킨다
			// 180도 회전 후 광 번짐 방지를 위해 우향좌향 플립(-1f)도 실행
			Transform[] FlipTemp = CardFrame.GetComponentsInChildren<Transform>();

			foreach( Transform obj in FlipTemp )
			{
				// 기반 프레임 방향 좌향우향 전환
				if( obj.name == "Card_Case_(FR)" )
				{
					obj.transform.localRotation = Quaternion.Euler( 0f, 180f, 0f );
					obj.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				// 속성창 이미지 좌향우향 전환
				if( obj.name == "attribute_(F)" )
				{
					obj.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				// 체력바 바닥 이미지 좌향우향 전환
				if( obj.name == "HP_(F)" )
				{
					obj.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				// 영웅 상세 등급창 이미지 좌향우향 전환
				if( obj.name == "Info_man_(F)" )
				{
					obj.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				// 영웅 정보 이미지 좌향우향 전환
				if( obj.name == "_info_Hero_(F)" )
				{
					obj.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
				// 평범한 유닛 이미지 좌향우향 전환
				if( obj.name == "_info_Unit_(F)" )
				{
					obj.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
			}
			// In stage-like battles the frame selection is written out inline; unlike
			// SetCardFrameImage, this copy leaves Info_man_(F) untouched.
			if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
				|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
				|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			// 카드 프레임 전달사항
			{
				Transform[] temp = CardFrame.GetComponentsInChildren<Transform>(true);

				// 카드 프레임 영웅분류
				foreach (Transform obj in temp)
				{
					if (tableUnit.bHero == 1)
					{
						// Card_Silver
						if (tableUnit.iFrameColor == 1)
						{
							if (obj.name == "Card_Case_0")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_1")		obj.gameObject.SetActive(true);
							if (obj.name == "Card_Case_2")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_3")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_4")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_5")		Destroy( obj.gameObject );
						}
						else if (tableUnit.iFrameColor == 2)
						{// Card_Gold
							if (obj.name == "Card_Case_0")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_1")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_2")		obj.gameObject.SetActive(true);
							if (obj.name == "Card_Case_3")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_4")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_5")		Destroy( obj.gameObject );
						}
						else if (tableUnit.iFrameColor == 3)
						{// Card_Jewel
							if (obj.name == "Card_Case_0")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_1")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_2")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_3")		obj.gameObject.SetActive(true);
							if (obj.name == "Card_Case_4")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_5")		Destroy( obj.gameObject );
						}
						else if (tableUnit.iFrameColor == 4)
						{// Card_Light
							if (obj.name == "Card_Case_0")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_1")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_2")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_3")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_4")		obj.gameObject.SetActive(true);
							if (obj.name == "Card_Case_5")		Destroy( obj.gameObject );
						}
						else if (tableUnit.iFrameColor == 5)
						{// Card_Dark
							if (obj.name == "Card_Case_0")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_1")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_2")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_3")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_4")		Destroy( obj.gameObject );
							if (obj.name == "Card_Case_5")		obj.gameObject.SetActive(true);
						}
					}
					else
					{
						if (obj.name == "Card_Case_0")			obj.gameObject.SetActive(true);
						if (obj.name == "Card_Case_1")			obj.gameObject.SetActive(false);
						if (obj.name == "Card_Case_2")			obj.gameObject.SetActive(false);
						if (obj.name == "Card_Case_3")			obj.gameObject.SetActive(false);
						if (obj.name == "Card_Case_4")			obj.gameObject.SetActive(false);
						if (obj.name == "Card_Case_5")			obj.gameObject.SetActive(false);
					}
				}
			}
			else
			{
				SetCardFrameImage(CardFrame, listBattleUnitInfo[i]);
			}

			CardFrame.GetComponent<CardAniObject>().InitUnitInfoCreate(m_iSlotCount, listBattleUnitInfo[i], BattleManager.FORCE_STATE.ENEMY, BattleUserManager.instance.GetItemBufferEnemyInfo());
			// cardAnimation에 신규 추가된 CardObject 계층 구조와 관련된 정보를 넘겨 준다.
			CardFrame.GetComponent<CardAniObject>().SetSlotType(i);

			CardAniObject cardScriptInfo = CardFrame.GetComponent<CardAniObject>();

			cardScriptInfo.AddCardImage(listBattleUnitInfo[i].unitInfo.iStaticUnitId);
			cardScriptInfo.AddCardAttributeImage(listBattleUnitInfo[i].unitInfo.iStaticUnitId, listBattleUnitInfo[i].unitInfo.iUnitMastery);

			CardFrame.transform.parent = CardCore.transform;
			CardCore.transform.parent = transform;

			// 상대방 유닛도 회전한 포지션 설정
			if( i < 2 )
			{
				if( tableUnit.bHero == 1 )
					CardCore.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
				else
					CardCore.transform.localScale = new Vector3(0.92f, 0.92f, 1f);
			}
			else
			{
				if( tableUnit.bHero == 1 )
					CardCore.transform.localScale = new Vector3(1f, 1f, 1f);
				else
					CardCore.transform.localScale = new Vector3(0.92f, 0.92f, 1f);
			}
			CardCore.transform.localPosition = vecCardPos;
			// 에너미 입장에서 보상 검사
			if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
				|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
				|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			{
				// Rewards are only assigned in stage, event-stage and hero battles, the same types
				// for which CheckBattleScenarioReward returns slots.
				AddBattleScenarioReward(i, CardFrame, listDoubleRewardList, iWaveCount);
			}

			// 상대방 배틀 이미지를 보관한다
			m_objUseCardArray.Add(CardFrame);

			// 첫번째 영웅 정보 세팅.
			if( CardFrame.GetComponent<CardAniObject>().GetSlotType() == CardAniObject.SLOT_TYPE.FIRST_CHEF )
			{
				// For enemies the unit table's iLevel fills the level.
				SetEmemyUnitNameSetting( listBattleUnitInfo[i].unitInfo.iStaticUnitId, tableUnit.iLevel );
			}

			m_iSlotCount++;
		}
		Destroy( CardAnchor );
	}

	/// <summary>
	/// If this slot is among the picked slots, it takes the wave's first remaining double reward,
	/// which is then removed from the list. CreateSlotEnemy walks the slots in order and the picks
	/// are sorted, so rewards go out in slot order; for example, picks [1, 3] give the first reward
	/// to slot 1 and the next to slot 3.
	/// </summary>
	private void AddBattleScenarioReward(int iEnemySlotIndex, GameObject objCardObject, List<int> listRewardNumber, int iWaveCount)
	{
		foreach (int iRewardNumber in listRewardNumber)
		{
			// 몬스터에게 두배 드랍 보상을 추가한다(맨처음값을 제거)
			if (iEnemySlotIndex == iRewardNumber)
			{
				objCardObject.GetComponent<CardAniObject>().AddRewardInfo(true, BattleManager.instance.GetBattleEnemyInfo().DoublelistDropReward[iWaveCount][0] );
				BattleManager.instance.GetBattleEnemyInfo().DoublelistDropReward[iWaveCount].RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Returns an empty list for non-stage battles, for a wave with no double rewards, or when
	/// there are fewer enemies than rewards; otherwise it returns one distinct random slot per
	/// reward. The last check keeps CheckRandomNum able to find enough distinct values.
	/// </summary>
	private List<int> CheckBattleScenarioReward(int iEnemyNum, int iWaveCount)
	{
		List<int> listEmptySlot = new List<int>();

		if (BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
			&& BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
			&& BattleManager.instance.BattleTypeValue != BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			return listEmptySlot;
		}

		int iRewardNum = BattleManager.instance.GetBattleEnemyInfo().DoublelistDropReward[iWaveCount].Count;

		if (iRewardNum <= 0)
		{
			return listEmptySlot;
		}

		if (iEnemyNum < iRewardNum)
		{
			return listEmptySlot;
		}

		listEmptySlot = CheckRandomNum(iEnemyNum, iRewardNum);
		return listEmptySlot;
	}

	/// <summary>
	/// Draws random slots in [0, iEnemyNum), keeps only values not picked yet until iRewardNum are
	/// collected, then sorts them. It only ends when iEnemyNum &gt;= iRewardNum, which the caller
	/// ensures. Example: with 5 enemies and 2 rewards, draws of 3, 3 and 0 give [0, 3].
	/// </summary>
	private List<int> CheckRandomNum(int iEnemyNum, int iRewardNum)
	{
		List<int>	iTemp = new List<int>();
		bool	bStop = false;

		// 랜덤한 숫자에 대하여 영역을 벗어나지 않는지 확인
		while(bStop == false)
		{
			bool bIsDupl = false;
			int iRandom = UnityEngine.Random.Range(0, iEnemyNum);
			foreach (int iCompareNumber in iTemp)
			{
				if (iRandom == iCompareNumber)
				{
					bIsDupl = true;
				}
			}
			if (bIsDupl == false)
			{
				iTemp.Add(iRandom);
			}
			if (iTemp.Count >= iRewardNum)
			{
				bStop = true;
			}
		}
		iTemp.Sort();
		return iTemp;
	}

	/// <summary>
	/// Turns the wave's enemy item list into ItemDtos for the enemy buffer. A null entry becomes id
	/// 0 with mastery 0, so positions in the list are kept.
	/// </summary>
	void AddEnemyItemBuffer(int iWaveCount)
	{
		List<ItemManager.ItemDto>	iEnemyItemDto = new List<ItemManager.ItemDto>();
		foreach (BattleManager.EnemyItemDto enemyItem in BattleManager.instance.GetBattleEnemyInfo().listEnemyWave[iWaveCount].enemyItem_list)
		{
			ItemManager.ItemDto		itemDto = new ItemManager.ItemDto();
			if (enemyItem == null)
			{
				itemDto.iStaticItemId = 0;
				itemDto.iItemMastery = 0;
			}
			else
			{
				itemDto.iStaticItemId = enemyItem.iStaticItemId;
				itemDto.iItemMastery = enemyItem.iItemMastery;
			}
			iEnemyItemDto.Add( itemDto );
		}
		BattleUserManager.instance.InstallItemBuffer(BattleManager.FORCE_STATE.ENEMY, iEnemyItemDto);
	}



	/// <summary>
	/// While a story plays, only the story updates, and clicks on drops are ignored.
	/// </summary>
	private void LateUpdate()
	{
		if (StoryManager.instance.GetStoryPlay() == true)
		{
			StoryManager.instance.UpdateProcess();
		}
		else
		{
			MouseUpdate();
		}
	}

	/// <summary>
	/// Writes '&lt;name&gt; LV&lt;n&gt;' to the left label. Player callers pass the unit mastery
	/// here, so n is the mastery; for example, mastery 7 gives 'Name LV7'.
	/// </summary>
	void SetMyUnitNameSetting(int UnitID, int Level)
	{
		UnitTable	tableUnit = TableManager.instance.GetUnitTableOnStaticId(UnitID, "SetMyUnitNameSetting()");

		m_My_Unit_Info_Text.text = tableUnit.szName + " LV" + Level.ToString();

		LocalizeManager.instance.SetLaocalizeFont(m_My_Unit_Info_Text.gameObject);

		SetUnitySpecies(m_Attribute_L, tableUnit.iSpeciesType);
	}

	/// <summary>
	/// Writes '&lt;name&gt; LV&lt;n&gt;' to the right label; callers pass the unit's level.
	/// </summary>
	void SetEmemyUnitNameSetting(int UnitID, int Level)
	{
		UnitTable	tableUnit = TableManager.instance.GetUnitTableOnStaticId(UnitID, "SetEmemyUnitNameSetting");

		m_Enemy_Unit_Info_Text.text = tableUnit.szName + " LV" + Level.ToString();

		LocalizeManager.instance.SetLaocalizeFont(m_Enemy_Unit_Info_Text.gameObject);

		SetUnitySpecies(m_Attribute_R, tableUnit.iSpeciesType);
	}

	/// <summary>
	/// Shows the one species icon whose name is the species minus 1 followed by a suffix such as
	/// '_SpeciseHuman', and hides every other child except any named Icon_attribute_L. Example:
	/// iSpeciesType 3 matches children named '2_Specise…'.
	/// </summary>
	void SetUnitySpecies(GameObject objAttribute, int findUnitInfo)
	{
		// 액티브로 해서 보이게끔 바꾼 후...
		objAttribute.SetActiveRecursively(true);

		// Activating everything first matters because GetComponentsInChildren without true skips
		// inactive objects. The array also holds objAttribute's own transform, which is handled
		// like any child.
		findUnitInfo = findUnitInfo - 1;

		// 일단 속성의 이미지를 풀어 놓는다.... 해당 하는 속성 이외는 모두 액티브를 끔.
		Transform[] tfAllChildren = objAttribute.GetComponentsInChildren<Transform>();
		foreach (Transform Trans_Child in tfAllChildren)
		{
			if (Trans_Child.name != "Icon_attribute_L")
			{
				// 휴먼의 경우
				if (Trans_Child.name == findUnitInfo + "_SpeciseHuman")
				{
					Trans_Child.gameObject.SetActive(true);
				}
				// 정령의 경우
				else if (Trans_Child.name == findUnitInfo + "_SpeciseSpirit")
				{
					Trans_Child.gameObject.SetActive(true);
				}
				// 야수의 경우
				else if (Trans_Child.name == findUnitInfo + "_SpeciseBeast")
				{
					Trans_Child.gameObject.SetActive(true);
				}
				// 암흑의 경우
				else if (Trans_Child.name == findUnitInfo + "_SpeciseDarkness")
				{
					Trans_Child.gameObject.SetActive(true);
				}
				// 신성의 경우
				else if (Trans_Child.name == findUnitInfo + "_SpeciseHoly")
				{
					Trans_Child.gameObject.SetActive(true);
				}
				// 다 이외의 경우는 모두 false
				else
				{
					Trans_Child.GetComponent<Transform>().gameObject.SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// Clears the previous icon and then sets the given skill's icon in skill_icon_my_frame under
	/// m_Life_Frame.
	/// </summary>
	void SetMyMagicSetting( int MagicID )
	{
		// 마법 사용 순서에 맞춤.
		DeleteMagicImage("skill_icon_my_frame");
		SetMagicImage( m_Life_Frame, "skill_icon_my_frame", MagicID );
	}

	void SetEnemyMagicSetting( int MagicID )
	{
		// 마법 사용 순서에 맞춤.
		DeleteMagicImage("skill_icon_enemy_frame");
		SetMagicImage( m_Life_Frame, "skill_icon_enemy_frame", MagicID );
	}

	// 이미지 지우기
	private void DeleteMagicImage(string strFrameName)
	{
		// Setting the material of every child named strFrameName to null leaves its UITexture
		// without an image.
		Transform[] tfAllChildren = m_Life_Frame.GetComponentsInChildren<Transform>();
		foreach (Transform trChild in tfAllChildren)
		{
			if (trChild.name == strFrameName)
			{
				trChild.gameObject.GetComponent<UITexture>().material = null;
			}
		}
	}

	// 대상 프레임의 이미지를 바꾼다
	private void SetMagicImage(GameObject objFrame, string strFrameName, int iSkillStaticId)
	{
		// Each matching child gets a new Material with the 'Unlit/Transparent Colored' shader and
		// the skill texture. A missing texture arrives from GetSkillTextureDynamic as a blank 1×1
		// texture.
		Transform[] tfAllChildren = objFrame.GetComponentsInChildren<Transform>();
		foreach (Transform trChild in tfAllChildren)
		{
			if (trChild.name == strFrameName)
			{
				Texture2D	temp;
				Material	material;
				temp = GetSkillTextureDynamic(iSkillStaticId);

				material = new Material(Shader.Find("Unlit/Transparent Colored"));
				material.SetTexture("_MainTex", temp);

				trChild.gameObject.GetComponent<UITexture>().material = material;
				material = null;
				temp = null;
			}
		}
	}

	/// <summary>
	/// Pauses the first-attack bar of every card in m_objUseCardArray, for both forces.
	/// </summary>
	void PauseFirstAttackProgresssAllCard()
	{
		foreach( GameObject objEnemyCard in m_objUseCardArray )
		{
			objEnemyCard.GetComponent<CardAniObject>().PauseFSProgressBar();
		}
	}

	/// <summary>
	/// Resumes the first-attack bar of every card in m_objUseCardArray, for both forces.
	/// </summary>
	void ReleaseFirstAttackProgressAllCard()
	{
		foreach( GameObject objEnemyCard in m_objUseCardArray )
		{
			objEnemyCard.GetComponent<CardAniObject>().PlayFSProgressBar();
		}
	}

	// 첫 매직 상황 세팅
	// 상하단 의 몬스터 마법 게이지 상황, 상단의 몬스터 아이콘 이미지 등을 초기화 해준다.
	void SetFirstMagicProcess(RoundInfo roundInfo)
	{
		// magic count 초기화
		m_iMeMagicUseCount = 0;
		// Both sides start each wave with their magic list unused and no rotations.
		m_iEnemyMagicUseCount = 0;

		// 회전 횟수 초기화
		m_iMeMagicRotateCount = 0;
		m_iEnemyMagicRotateCount = 0;


		// 게이지 초기화
		m_My_Anger.sliderValue = 1f - (float)(SettingManager.instance.m_iGetAngryBase) / 100.0f;
		// Gauges start at 1 − base/100, so a base of 30 gives 0.7, on the same reversed scale as
		// PlayAngerGage.
		m_Enemy_Anger.sliderValue = 1f - (float)(SettingManager.instance.m_iGetAngryBase) / 100.0f;

		// The lists come from this wave's RoundInfo. A side with no magic gets its gauge set to 0
		// and its glow turned off.
		m_listMeMagicOnPlayer		= roundInfo.meMagicList;
		m_listEnemyMagicOnPlayer	= roundInfo.enemyMagicList;

		if (m_listMeMagicOnPlayer.Count > 0)
		{
			SetMyMagicSetting(m_listMeMagicOnPlayer[0].iStaticSkillId);
		}
		else
		{
			m_My_Anger.sliderValue = 0f;
			if( m_My_Anger_Effect )
			{
				m_My_Anger_Effect.gameObject.SetActive( false );	
			}
		}
		if (m_listEnemyMagicOnPlayer.Count > 0)
		{
			SetEnemyMagicSetting(m_listEnemyMagicOnPlayer[0].iStaticSkillId);
		}
		else
		{
			m_Enemy_Anger.sliderValue = 0f;
			if( m_Enemy_Anger_Effect )
			{
				m_Enemy_Anger_Effect.gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Marks the battle ended, disables the skip and speed controls, pauses all bars, and waits 3 s
	/// of scaled time before forcing timeScale 1. WIN and LOSE may first play the stage's win or
	/// lose story: only in stage battles whose stage is not past this one, with a scene id set and
	/// a status other than END. bPlayLoseStory is false after a continue. Finally every card's
	/// battle drop items are destroyed.
	/// </summary>
	private IEnumerator EndBattleProcess(BattleCreateManager.RESULT eResult, bool bPlayLoseStory = true)
	{
		BattleManager.instance.SetEndBattleFlag(true);
		int iWinScene = BattleManager.instance.GetStageStoryInfo().iWinScene;
		int iLoseScene = BattleManager.instance.GetStageStoryInfo().iLoseScene;
		WinLose_Controller.instance.m_Popup_Skip_Button.SetActive(false);
		WinLose_Controller.instance.Set_Battle_Speed_Click(false);
		PauseFirstAttackProgresssAllCard();
		// Scaled wait: at timeScale 4 this lasts about 0.75 s of real time.
		yield return new WaitForSeconds(3.0f);
		Time.timeScale = 1f;

		switch (eResult)
		{
		case BattleCreateManager.RESULT.DRAW:
			StartCoroutine(WinLose_Controller.instance.Set_WinLose_Popup_Setting(WinLose_Controller.Result.DRAW));
			break;
		case BattleCreateManager.RESULT.WIN:
			// 스테이지 전투일때는 승리 시나리오를 띄운다.
			// 스킵한 유저라면 StoryInfo.STAGE_STATE.END 이상의 status가 된다.
			if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
				&& UserManager.instance.GetStoryInfoOnServer.iStaticStageId <= BattleManager.instance.PveBattleInfoValue.iStageId
				&& iWinScene != 0
				&& m_eStageStatus != StoryManager.STAGE_STATE.END)
			{
				StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
				StoryManager.instance.EnterStory(iWinScene);
				while (StoryManager.instance.GetStoryPlay() == true)
				{
					yield return null;
				}
			}

			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.WIN);

			// Both background copies hide their effects, since either one may be the active copy
			// after wave changes.
			m_objBattleBG_A.GetComponent<BattleBGObject>().HideBattleBGEffect();
			m_objBattleBG_B.GetComponent<BattleBGObject>().HideBattleBGEffect();

			// 승리한 유닛을 삭제
			BattleUserManager.instance.ClearBattleUserInfo();
			break;
		case BattleCreateManager.RESULT.LOSE:
			// 스테이지 전투일때는 패배 시나리오를 띄운다.
			// 스킵한 유저라면 StoryInfo.STAGE_STATE.END 이상의 status가 된다.
			if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
				&& UserManager.instance.GetStoryInfoOnServer.iStaticStageId <= BattleManager.instance.PveBattleInfoValue.iStageId
				&& iLoseScene != 0
				&& m_eStageStatus != StoryManager.STAGE_STATE.END
				&& bPlayLoseStory == true )
			{
				StoryManager.instance.SetBackGameState(StoryManager.BACKGROUND_GAMESTATE.GAME_BATTLE);
				StoryManager.instance.EnterStory(iLoseScene);
				while (StoryManager.instance.GetStoryPlay() == true)
				{
					yield return null;
				}
			}

			LoseBattleUI();
			break;
		case BattleCreateManager.RESULT.CONTINUE:
			BattleUserManager.instance.ClearBattleUserInfo();
			break;
		}

		// 배틀 드랍 아이템 정리
		foreach (GameObject objCard in m_objUseCardArray)
		{
			objCard.GetComponent<CardAniObject>().Destroy_Battle_Drop_Item();
		}
	}

	/// <summary>
	/// Every branch shows LOSE. Stage battles past node 0 and event or hero battles keep the battle
	/// user info, while all other cases, including a stage at node 0, clear it at once.
	/// </summary>
	void LoseBattleUI()
	{
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLELOSE);

		// 1. 스테이지 모드일 경우
		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
			&& UserManager.instance.GetNowNodeIdx() != 0 )
		{
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.LOSE);
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
			BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
		{
			// stage_event의 부활은 베틀이 끝난 후에 결정함 (가부결정은 재도전)
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.LOSE);
		}
		else
		{
			WinLose_Controller.instance.Set_Battle_Result(WinLose_Controller.Result.LOSE);
			BattleUserManager.instance.ClearBattleUserInfo();
		}
	}

	/// <summary>
	/// Accepts the continue. It clears the end flag, sends the continue packet and deducts
	/// m_iReviveGem from the local gem count (for example 50 − 10 = 40). It then hides the restart
	/// offer and waits for the packet before ContinuePlayBattle runs.
	/// </summary>
	public void BattleEndOKBtnProcess()
	{
		BattleManager.instance.SetEndBattleFlag(false);
		BattleContinuePacket.instance.BattleContinuePacketSendMessage();

		// 패배후 restart가 가능할 시
		// 젬 감소 후 restart 하는 부분
		UserManager.instance.UserInfoValue.iUserGem -= SettingManager.instance.m_iReviveGem;
		WinLose_Controller.instance.Restart_Setting(false);
		StartCoroutine("RestartOKBattleSchedule");
	}

	/// <summary>
	/// Polls every frame until the continue packet succeeds.
	/// </summary>
	private IEnumerator RestartOKBattleSchedule()
	{
		while (BattleContinuePacket.instance.GetReceiveSuccessFlag() == false)
		{
			yield return null;
		}
		ContinuePlayBattle();
	}


	public void BattleEndNOBtnProcess()
	{
		WinLose_Controller.instance.Restart_Setting(false);	// NO버튼 클릭 후 리스타트 불가능으로 재도전 팝업이 두번 뜨는 것을 방지하기 위해 함수 추가
		StartCoroutine(WinLose_Controller.instance.Set_WinLose_Popup_Setting(WinLose_Controller.Result.LOSE));
		BattleUserManager.instance.ClearBattleUserInfo();
	}


	/// <summary>
	/// Plays the caster's ready motion and effect, and applies the skill's effects on the caster
	/// itself. ADD_HP sets max HP to the first value, then heals by the second. SPELL_DAMAGE_ADD_HP
	/// and MELEE_LEECH_ATTACK heal by the first value. The HP text shows the amount
	/// SetHealingOnBattlePlayer returns, and other types change nothing here.
	/// </summary>
	void PlayActiveSkillReadyCardAction(StoryInfo stStoryInfo)
	{
		int								iDmgHP = 0;
		GameObject						objCard = (GameObject)m_objUseCardArray[stStoryInfo.iAttackCard];
		CardAniObject					scCardAniObject = objCard.GetComponent<CardAniObject>();
		HeroSkillTable					tableHeroSkill;

		scCardAniObject.UseFirstAttackProgrssBar();

		// 해당 스킬 정보를 HeroSkill Data에서 가져온다.
		tableHeroSkill = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);

		// 스킬 준비 모션과 이펙트를 수행한다.
		scCardAniObject.PlayAction( "25_m_Ready" );
		scCardAniObject.PlayReadyEffect( tableHeroSkill.szReadyEffect );

		switch( (ActiveSkillManager.ACTIVE_SKILL_TYPE)tableHeroSkill.iSkillType )
		{
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_HP:
			objCard.GetComponent<CardAniObject>().SetMaxHP( stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue );
			iDmgHP = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer( stStoryInfo.stActiveSkillOpenseInfo.iOpenseSecondValue );
			objCard.GetComponent<CardAniObject>().SetCardHPInfo( iDmgHP, false );
			break;
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP:
		case ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK:
			iDmgHP = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer( stStoryInfo.stActiveSkillOpenseInfo.iOpenseFirstValue );
			objCard.GetComponent<CardAniObject>().SetCardHPInfo( iDmgHP, false );
			break;
		}

		// The caster's name goes to the left or right label according to its force.
		if (scCardAniObject.GetCardForce() == BattleManager.FORCE_STATE.ME)
		{
			SetMyUnitNameSetting( scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUintMastery() );

		}
		else
		{
			SetEmemyUnitNameSetting( scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUnitInfo().iLevel );
		}
	}


	/// <summary>
	/// Shows the caster's offensive motion; damage to the targets is applied separately in
	/// PlayActiveSkillDefenseCardAction.
	/// </summary>
	void PlayActiveSkillOpenseCardAction(StoryInfo stStoryInfo)
	{
		GameObject						objCard = (GameObject)m_objUseCardArray[stStoryInfo.iAttackCard];
		CardAniObject					scCardAniObject = objCard.GetComponent<CardAniObject>();
		HeroSkillTable					tableHeroSkill;

		scCardAniObject.UseFirstAttackProgrssBar();

		// 해당 스킬 정보를 HeroSkill Data에서 가져온다.
		tableHeroSkill = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);

		// 스킬 모션을 수행한다.
		scCardAniObject.PlayAction( tableHeroSkill.szOffenseMotion );
	}

	/// <summary>
	/// First half of the target side: each target plays the ready-to-be-hit motion and the skill's
	/// defense effect, with no HP change yet.
	/// </summary>
	void PlayActiveSkillDefenseCardOnlyEffect(StoryInfo stStoryInfo)
	{
		HeroSkillTable					tableHeroSkill;

		// 해당 스킬 정보를 HeroSkill Data에서 가져온다.
		tableHeroSkill = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);

		// 스킬에 속한 타격 유닛들에 대하여 준비 모션과 이펙트를 수행한다.
		foreach (ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo in stStoryInfo.listActiveSkillInfo)
		{
			// 타격 유닛 인덱스를 가져온다. 
			int			iReceiveHitIndex = stActiveSkillInfo.iReceiveEffectCardIndex;

			GameObject		objReceiveCard = (GameObject)m_objUseCardArray[iReceiveHitIndex];

			objReceiveCard.GetComponent<CardAniObject>().PlayAction( "26_m_ReadyBeHit" );
			objReceiveCard.GetComponent<CardAniObject>().PlaySkillEffcet( tableHeroSkill.szDefenseEffect );
		}
	}

	/// <summary>
	/// Second half of the target side. Each target plays the defense motion, plus a critical effect
	/// when flagged. Damage types then subtract iReceiveValue and show it, and healing types heal
	/// and show the amount actually healed. ADD_DEFENSE and ADD_AVOID change nothing shown, and
	/// types in no case are skipped. Vampire and mirror entries then act on the caster.
	/// </summary>
	void PlayActiveSkillDefenseCardAction(StoryInfo stStoryInfo)
	{
		int								iDmgHP;
		HeroSkillTable					tableHeroSkill;

		// 해당 스킬 정보를 HeroSkill Data에서 가져온다.
		tableHeroSkill = TableManager.instance.GetHeroSkillTableStaticID(stStoryInfo.iActiveSkillId);

		// 스킬에 속한 타격 유닛들에 대하여 모션을 수행한다.
		foreach( ActiveSkillManager.ActiveSkillInfo stActiveSkillInfo in stStoryInfo.listActiveSkillInfo )
		{
			iDmgHP = 0;

			// 타격 유닛 인덱스, 타격 수치를 가져온다. 
			int			iReceiveHitIndex = stActiveSkillInfo.iReceiveEffectCardIndex;
			int			iReceiveValue = stActiveSkillInfo.iReceiveValue;

			GameObject		objReceiveCard = (GameObject)m_objUseCardArray[iReceiveHitIndex];

			objReceiveCard.GetComponent<CardAniObject>().PlayAction( tableHeroSkill.szDefenseMotion );
			
			// 치명타의 경우 크리티컬 이펙트 출력
			if( stActiveSkillInfo.bCritical == true )
			{
				objReceiveCard.GetComponent<CardAniObject>().PlayCharEffect( "00_Char_Critical" );
			}

			switch( (ActiveSkillManager.ACTIVE_SKILL_TYPE)tableHeroSkill.iSkillType )
			{
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_PHYSICAL_ATTACK:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_SPELL_ATTACK:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.PHYSICAL_DAMAGE:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_CRITICAL:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_ADD_HP:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.SPELL_DAMAGE_CHOICE:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_PER_DAMAGE:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.MELEE_LEECH_ATTACK:
				// 입장: 대미지 + 체력 데미지
				objReceiveCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(iReceiveValue);
				objReceiveCard.GetComponent<CardAniObject>().SetCardHPInfo(iReceiveValue, true);
				break;
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_HP:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.HEAL_CHOICE:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.PER_HEAL:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.FIXED_HEAL:
				// 입장: 회복 + 체력 회복
				iDmgHP = objReceiveCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(iReceiveValue);
				objReceiveCard.GetComponent<CardAniObject>().SetCardHPInfo(iDmgHP, false);
				break;
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_DEFENSE:
			case ActiveSkillManager.ACTIVE_SKILL_TYPE.ADD_AVOID:
				break;
			}
		}
		// vampire와 mirror 효과는 적용대상이 ActiveSkillManager.ACTIVE_SKILL_TYPE와 별개이므로 처리방식이 다르다.
		PlayVampireEffect(stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.MAGIC_ATTACK_VAMPIRE_MULTI_HP);
		PlayMirrorEffect(stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.MAGIC_ATTACK_MIRROR_MULTI_HP);
	}

	/// <summary>
	/// The unit's category is cast to UNIT_BATTLE_TYPE and drives both the attack animation and the
	/// attack effect. BattlePlay reuses the return value for the hit effects.
	/// </summary>
	ArmyManager.UNIT_BATTLE_TYPE	PlayAttackCardAction(int iAttackCardIndex)
	{
		//일반 공격!
		GameObject objCard = (GameObject)m_objUseCardArray[iAttackCardIndex];
		CardAniObject scCardAniObject = objCard.GetComponent<CardAniObject>();
		scCardAniObject.UseFirstAttackProgrssBar();

		// 공격 유닛의 카테고리를 구별하여 공격 유닛의 애니메이션과 이펙트를 출력하도록 한다.
		ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType = (ArmyManager.UNIT_BATTLE_TYPE)scCardAniObject.GetUnitInfo().iCategory;
		scCardAniObject.AttackAction(eBattleUnitType);
		scCardAniObject.AttackEffect(eBattleUnitType);

		// 공격 유닛 정보 표시
		if (scCardAniObject.GetCardForce() == BattleManager.FORCE_STATE.ME)
		{
			SetMyUnitNameSetting( scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUintMastery() );

		}
		else
		{
			SetEmemyUnitNameSetting( scCardAniObject.GetUnitInfo().iID, scCardAniObject.GetUnitInfo().iLevel );
		}

		return	eBattleUnitType;
	}

	/// <summary>
	/// Shows the given side's next magic and advances its counter. When the list is used up and the
	/// rotate limit allows, the counter wraps to 0 and the rotate count grows; otherwise the gauge
	/// drops to 0, the icon is removed and the glow turns off. Example with two magics and a rotate
	/// limit of 1: four casts, after which icons 1, 0 and 1 show, then none.
	/// </summary>
	void PlayMagicCardAction(BattleManager.FORCE_STATE eAttackerForce)
	{
		if( eAttackerForce == BattleManager.FORCE_STATE.ME )
		{
			m_My_Unit_Info_Text.text = "Magic Attack !!!";

			// The counter must be below the list size here, so the story may schedule no more
			// casts than the list length times (rotate limit + 1).
			Set_Use_My_Magic(m_listMeMagicOnPlayer[m_iMeMagicUseCount].iStaticSkillId);

			// 현재 몇번째 마법 사용인지를 카운팅한다.
			m_iMeMagicUseCount++;

			// 리스트의 마법을 다 쓴 경우 회전 횟수가 남아있으면 처음부터 다시 사용한다.
			if( m_iMeMagicUseCount >= m_listMeMagicOnPlayer.Count
			    && BattleManager.instance.GetMeMagicRotateCount > 0
			    && BattleManager.instance.GetMeMagicRotateCount > m_iMeMagicRotateCount )
			{
				m_iMeMagicUseCount = 0;
				m_iMeMagicRotateCount++;
			}

			// 아직 마법 사용이 끝나지 않은 경우에 다음 마법 이미지를 표시한다.
			if( m_iMeMagicUseCount < m_listMeMagicOnPlayer.Count )
			{
				SetMyMagicSetting( m_listMeMagicOnPlayer[m_iMeMagicUseCount].iStaticSkillId );
			}
			// 그 경우가 아닌 경우, 마무리
			else
			{
				// 게이지를 전부 0으로 초기화
				m_My_Anger.sliderValue = 0;
				DeleteMagicImage("skill_icon_my_frame");
				
				// 불 번짐 이펙트도 끈다.
				if( m_My_Anger_Effect )
				{
					m_My_Anger_Effect.gameObject.SetActive( false );	
				}
			}
		}
		// Enemy의 경우.....
		else
		{
			m_Enemy_Unit_Info_Text.text = "Magic Attack !!!";

			Set_Use_Enemy_Magic( m_listEnemyMagicOnPlayer[m_iEnemyMagicUseCount].iStaticSkillId );

			// 현재 몇번째 마법 사용인지를 카운팅한다.
			m_iEnemyMagicUseCount++;

			// 리스트의 마법을 다 쓴 경우 회전 횟수가 남아있으면 처음부터 다시 사용한다.
			if( m_iEnemyMagicUseCount >= m_listEnemyMagicOnPlayer.Count
			    && BattleManager.instance.GetEnemyMagicRotateCount > 0
			    && BattleManager.instance.GetEnemyMagicRotateCount > m_iEnemyMagicRotateCount )
			{
				m_iEnemyMagicUseCount = 0;
				m_iEnemyMagicRotateCount++;
			}

			// 아직 마법 사용이 끝나지 않은 경우에 다음 마법 이미지를 표시한다.
			if( m_iEnemyMagicUseCount < m_listEnemyMagicOnPlayer.Count )
			{
				SetEnemyMagicSetting( m_listEnemyMagicOnPlayer[m_iEnemyMagicUseCount].iStaticSkillId );
			}
			// 그 경우가 아닌 경우, 마무리
			else
			{
				// 게이지를 전부 0으로 초기화
				m_Enemy_Anger.sliderValue = 0;

				DeleteMagicImage("skill_icon_enemy_frame");
				
				// 불 번짐 이펙트도 끈다.
				if( m_Enemy_Anger_Effect )
				{
					m_Enemy_Anger_Effect.gameObject.SetActive( false );	
				}
			}
		}
	}

	//--
	// 리턴값에 따라 magic 이펙트 이후 시간을 더 둔다.
	bool	PlayMagicHitCardAction(StoryInfo storyInfo, ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{
		// Updates both gauges once, then applies each hit. The card plays its hit animation and
		// the magic's effect. Unless it avoided, damage magics subtract iAttackDmg, heal magics
		// heal by iHealPower, SHOUTOFPATIENCE sets max HP and then heals by the buff delta,
		// REVIVAL revives the card, and buff magics change nothing shown. Returns true when any
		// card was hit, which BattlePlay turns into a 5 s wait.
		int	iAngerMeValue = storyInfo.iMeAngerGage;
		int	iAngerEnemyValue = storyInfo.iEnemyAngerGage;

		// 이때 한번만 실행하도록 한다.
		PlayAngerGage(iAngerMeValue, iAngerEnemyValue);

		for (int i = 0; i < storyInfo.HitCardList.Count; i++)
		{
			int		iCardIndex = storyInfo.HitCardList[i].iHitCard;
			int		iAttackDmg = storyInfo.HitCardList[i].iAttackDmg;
			int		iHealPower = storyInfo.HitCardList[i].iHealPower;
			int		iDmgHP = 0;

			BattleManager.MagicBuffInfo		stMagicBufferInfo = storyInfo.HitCardList[i].stMagicBuffInfo;

			GameObject	objCard = (GameObject)m_objUseCardArray[iCardIndex];
			objCard.GetComponent<CardAniObject>().HitAction(storyInfo.HitCardList[i].eDamageAnimationType);

			// 매직 스킬에 따른 이펙트 출력
			objCard.GetComponent<CardAniObject>().MagicEffect( storyInfo.HitCardList[i].MagicTableInfo.szEffectname );

			// Accessory 효과 관련 Avoid 적용
			if (storyInfo.HitCardList[i].eDamageAnimationType != BattleManager.DAMAGE_ANIMATION_TYPE.AVOID)
			{
				// MAGICSKILL_TYPE에 의거하여 값을 적용한다.
				switch ((BattleManager.MAGICSKILL_TYPE)storyInfo.HitCardList[i].MagicTableInfo.iSkillTypeOptionlist)
				{
				case BattleManager.MAGICSKILL_TYPE.NONE:
				default:
					// 해당없음...
					break;
				case BattleManager.MAGICSKILL_TYPE.LIGHTNINGBOLT:           // 라이트닝 볼트. 1. 연산 수식에 의한 마법 대미지
				case BattleManager.MAGICSKILL_TYPE.RAINROCK:                // 레인락. 3. 연산 수식에 의한 마법 대미지
				case BattleManager.MAGICSKILL_TYPE.ICEBLADE:                // 아이스 블레이드. 5. 연산 수식에 의한 마법 대미지
				case BattleManager.MAGICSKILL_TYPE.SHOWEROFGALAXY:          //샤워오브갤럭시. 고정 횟수 데미지
				case BattleManager.MAGICSKILL_TYPE.METEOR:                  // 메테오. 운석우; 6 연산수식으로 대미지
					// 입장: 대미지 + 체력 데미지
					objCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer( iAttackDmg );
					objCard.GetComponent<CardAniObject>().SetCardHPInfo( iAttackDmg, true );
					break;
				case BattleManager.MAGICSKILL_TYPE.HEALING:	                // 힐링. 2. 연산 수식에 의한 매직 회복				
				case BattleManager.MAGICSKILL_TYPE.GREATHEALING:            // 그레이트 힐. 4. 연산 수식에 의한 매직 회복			
				case BattleManager.MAGICSKILL_TYPE.HOLYWATERFALL:           // 홀리워터폴. 3. 연산수식으로 매직 회복 				
					// 입장: 회복 + 체력 회복
					iDmgHP = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer( iHealPower );
					objCard.GetComponent<CardAniObject>().SetCardHPInfo( iDmgHP, false );
					break;
				case BattleManager.MAGICSKILL_TYPE.SHOUTOFPATIENCE:         // 인내의 포효.
					// 입장: 최대 체력 설정 + 체력 회복
					objCard.GetComponent<CardAniObject>().SetMaxHP( stMagicBufferInfo.iSetMaxHP );
					iDmgHP = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer( stMagicBufferInfo.iDeltaHPValue );
					objCard.GetComponent<CardAniObject>().SetCardHPInfo( iDmgHP, false );
					break;
				case BattleManager.MAGICSKILL_TYPE.REVIVAL:                 // 리바이벌의 기사. 한번 죽는 경우에 한해서만 살려냅니다.
					objCard.GetComponent<CardAniObject>().RevialBattlePlayer();
					break;
				case BattleManager.MAGICSKILL_TYPE.SHOUTOFFORCE:            // 샤우트오브포스. 6. 버프
				case BattleManager.MAGICSKILL_TYPE.RUSHOFFORCE:             // 러쉬오브포스. 4. 버프
				case BattleManager.MAGICSKILL_TYPE.DARKCUFFS:               // 다크커프스. 7. 디버프
					break;
				}
			}
		}

		// 이펙트 출력이 있는 경우.
		if( storyInfo.HitCardList.Count > 0 )
		{
			return	true;
		}
		return false;
	}

	//---
	// 카드에 공격당했을때의 평소 대미지 모션
	void PlayNormalHitCardAction(StoryInfo storyInfo, ArmyManager.UNIT_BATTLE_TYPE eBattleUnitType)
	{

		// Each hit plays the hit animation and effect. Unless avoided, the damage is applied;
		// damage above 0 is shown as HP loss, while 0 damage shows the avoid effect instead.
		// Vampire and mirror entries for normal attacks then act on the attacker.
		int	iAngerMeValue = storyInfo.iMeAngerGage;
		int	iAngerEnemyValue = storyInfo.iEnemyAngerGage;

		// 이때 한번만 실행하도록 한다.
		PlayAngerGage(iAngerMeValue, iAngerEnemyValue);

		for (int i = 0; i < storyInfo.HitCardList.Count; i++)
		{
			int		iCardIndex = storyInfo.HitCardList[i].iHitCard;
			int		iAttackDmg = storyInfo.HitCardList[i].iAttackDmg;

			GameObject objCard = (GameObject)m_objUseCardArray[iCardIndex];

			// 공격을 당한 유닛의 피격 모션
			objCard.GetComponent<CardAniObject>().HitAction(storyInfo.HitCardList[i].eDamageAnimationType);
			
			// 근접 데미지를 받는 유닛의 카드에 반응하는 이펙트 발동
			objCard.GetComponent<CardAniObject>().HitEffect(storyInfo.HitCardList[i].eDamageAnimationType, eBattleUnitType);

			// Avoid 적용에 대한 로직 추가
			if (storyInfo.HitCardList[i].eDamageAnimationType != BattleManager.DAMAGE_ANIMATION_TYPE.AVOID)
			{
				objCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(iAttackDmg);
				if (iAttackDmg > 0)
				{
					objCard.GetComponent<CardAniObject>().SetCardHPInfo(iAttackDmg, true);
				}
				else
				{
					objCard.GetComponent<CardAniObject>().HitEffect(BattleManager.DAMAGE_ANIMATION_TYPE.AVOID, eBattleUnitType);
				}
			}

		}
        //Vampire 및 Mirror 발동시 해당 이펙트 출력(비교항목:StoryInfo.listPostOptionBuffer)
        PlayVampireEffect(storyInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_VAMPIRE_MULTI_HP);
        PlayMirrorEffect(storyInfo, ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_MIRROR_MULTI_HP);
    }

    void PlayVampireEffect(StoryInfo stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE eTypeSelected)
    {
        // Each matching buffer entry heals the attacker by its iDeltaHp and shows the amount
        // actually healed, so several matching entries heal several times.
        int iDmgHP = 0;
        // Vampire에 대한 Buf효과 리스트를 비교
        foreach (BattleManager.PostBufferInfo postOptionBuff in stStoryInfo.listPostOptionBuffer)
        {
            if (postOptionBuff.eOptionType == eTypeSelected)
            {
                GameObject objCard = (GameObject)m_objUseCardArray[stStoryInfo.iAttackCard];
                iDmgHP = objCard.GetComponent<CardAniObject>().SetHealingOnBattlePlayer(postOptionBuff.iDeltaHp);
                objCard.GetComponent<CardAniObject>().SetCardHPInfo(iDmgHP, false);
            }
        }
    }

    /// <summary>
    /// Each matching entry with a positive iDeltaHp damages the attacker and shows the loss;
    /// entries of 0 or less are ignored.
    /// </summary>
    void PlayMirrorEffect(StoryInfo stStoryInfo, ArmyBufferManager.OPTION_EFFECT_TYPE eTypeSelected)
    {
        // Mirror에 대한 Buf효과 리스트를 비교
        foreach (BattleManager.PostBufferInfo postOptionBuff in stStoryInfo.listPostOptionBuffer)
        {
            if (postOptionBuff.eOptionType == eTypeSelected)
            {
                GameObject objCard = (GameObject)m_objUseCardArray[stStoryInfo.iAttackCard];
                if (postOptionBuff.iDeltaHp > 0)
                {
                    objCard.GetComponent<CardAniObject>().SetDamageOnBattlePlayer(postOptionBuff.iDeltaHp);
                    objCard.GetComponent<CardAniObject>().SetCardHPInfo(postOptionBuff.iDeltaHp, true);
                }
            }
        }
    }

	//---
	void PlayAngerGage(int iAngerMeValue, int iAngerEnemyValue)
	{
		// 값이 넘어온 순간 그대로 적용한다.
		float fAngMe = (float)(iAngerMeValue) / 100.0f;
		// Percent values become reversed slider values: 40 gives 0.6, and 100 gives 0 with the
		// glow turned on. A side whose magic list is used up, or whose glow object is unassigned,
		// stays at 0.
		float fAngEnemy = (float)(iAngerEnemyValue) / 100.0f;

		if( m_My_Anger_Effect && m_iMeMagicUseCount < m_listMeMagicOnPlayer.Count )
		{
			m_My_Anger.sliderValue = 1 - fAngMe;

			// 게이지가 100%일 경우, 불 번쩍번쩍 이펙트를 추가한다
			if( iAngerMeValue == 100 )
			{
				m_My_Anger_Effect.gameObject.SetActive( true );
			}
			else
			{
				m_My_Anger_Effect.gameObject.SetActive( false );
			}
		}
		else
		{
			m_My_Anger.sliderValue = 0;
		}

		if( m_Enemy_Anger_Effect && m_iEnemyMagicUseCount < m_listEnemyMagicOnPlayer.Count )
		{
			m_Enemy_Anger.sliderValue = 1 - fAngEnemy;
			if( iAngerEnemyValue == 100 )
			{
				m_Enemy_Anger_Effect.gameObject.SetActive( true );
			}
			else
			{
				m_Enemy_Anger_Effect.gameObject.SetActive( false );
			}
		}
		else
		{
			m_Enemy_Anger.sliderValue = 0;
		}
	}



	/// <summary>
	/// Plays the ready sound and spawns the left skill-ready popup with the magic's icon under
	/// m_Life_Frame. The prefab is loaded on every call, and the instance is destroyed after 5 s.
	/// </summary>
	void Set_Use_My_Magic( int Magic_ID )
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_READY, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		// 게이지가 100%일 경우 사용할 필살기 표시판
		GameObject objSkillReadyL = Resources.Load("Prefab/Battle/Skill_Icon_Ready_L") as GameObject;
		GameObject objSkillReadyIcon = Instantiate( objSkillReadyL, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f,0f,0.0001f) ) as GameObject;

		SetMagicImage( objSkillReadyIcon, "my_icon_effect", Magic_ID );
		objSkillReadyIcon.transform.parent = m_Life_Frame.gameObject.transform;
		objSkillReadyIcon.transform.localPosition = objSkillReadyL.transform.localPosition;
		objSkillReadyIcon.transform.localScale = objSkillReadyL.transform.localScale;

		// 5초 뒤 삭제
		Destroy( objSkillReadyIcon, 5f );
	}

	void Set_Use_Enemy_Magic( int Magic_ID )
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_READY, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		// 게이지가 100%일 경우 사용할 필살기 표시판
		GameObject objSkillReadyR = Resources.Load( "Prefab/Battle/Skill_Icon_Ready_R" ) as GameObject;
		GameObject objSkillReadyIcon = Instantiate( objSkillReadyR, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f,0f,0.0001f) ) as GameObject;

		SetMagicImage( objSkillReadyIcon, "enemy_icon_effect", Magic_ID );
		objSkillReadyIcon.transform.parent = m_Life_Frame.gameObject.transform;
		objSkillReadyIcon.transform.localPosition = objSkillReadyR.transform.localPosition;
		objSkillReadyIcon.transform.localScale = objSkillReadyR.transform.localScale;

		// 5초 뒤 삭제
		Destroy( objSkillReadyIcon, 5f );
	}

	/// <summary>
	/// On a left click, casts a ray from the main camera through the mouse position, limited to
	/// m_lEventLayer; only hits tagged 'Money_Ani' are collected.
	/// </summary>
	void MouseUpdate()
	{
		if (Input.GetMouseButtonDown(0))  //마우스 왼쪽버튼 누르면
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer.value))
			{
				switch (m_hitRaycast.collider.gameObject.tag)
				{
				case "Money_Ani" :
					DropUp( m_hitRaycast.collider.gameObject );
					break;
				}
			}
		}
	}

	/// <summary>
	/// Adds the drop's coin, gem and mana to the bonus counters. It then disables the drop's
	/// collider so the same drop cannot be clicked again, attaches a star effect to it, and hands
	/// it to BattleFieldNumberManager.
	/// </summary>
	void DropUp( GameObject obj )
	{
		m_Bouns_Coin = m_Bouns_Coin + obj.GetComponent<BattleAniController>().GetCoin();
		m_Bouns_Gem += (obj.GetComponent<BattleAniController>().GetGem());
		m_Bouns_Mana += (obj.GetComponent<BattleAniController>().GetMana());

		obj.GetComponent<BoxCollider>().enabled = false;

		GameObject objMyTempStar = Resources.Load( "Prefab/UI/harvest_Icon/Battle/ef_harvest_star" ) as GameObject;
		GameObject objMyShiningStar = Instantiate( objMyTempStar, new Vector3(0f,   0f, 0.0001f), Quaternion.Euler( 20f, 225f, 0f )) as GameObject;

		Vector3 vecMyStarPos = new Vector3( 0f, 0f, 0f );

		objMyShiningStar.transform.parent = obj.transform;
		objMyShiningStar.transform.localPosition = vecMyStarPos;

		objMyShiningStar.transform.localRotation = objMyTempStar.transform.localRotation;
		objMyShiningStar.transform.localScale = objMyTempStar.transform.localScale;

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_GEM, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		BattleFieldNumberManager.instance.Box_Drop_Up( obj );
	}

	/// <summary>
	/// Totals collected through DropUp since Start.
	/// </summary>
	public int GetBounsCoin()
	{
		return m_Bouns_Coin;
	}

	public int GetBounsMana()
	{
		return m_Bouns_Mana;
	}

	public int GetBounsGem()
	{
		return m_Bouns_Gem;
	}




	//------------------------------------------------------------------------------
	// 유저 얼굴 정보
	private void SetUserProfileImage()
	{
		// The player icon always uses the user's avatar. In stage-like battles the enemy icon is a
		// hero face whose unit id is parsed from szProfileImageName; other battles load the enemy
		// user's image from hub_uid and the inflow type.
		Texture2D	objMe;

		objMe = UserManager.instance.GetAvataImage();

		// 자신이미지를 셋팅
		Transform[] tfAllChildren = m_objMeIcon.GetComponentsInChildren<Transform>();
		foreach (Transform Trans_Child in tfAllChildren)
		{
			if (Trans_Child.name == "profile_icon")
			{
				ImageStreamManager.instance.ChangeTexture(Trans_Child.gameObject, objMe);
			}
		}

		Transform[] tfAllChildren2 = m_objEnemyIcon.GetComponentsInChildren<Transform>();
		foreach (Transform Trans_Child in tfAllChildren2)
		{
			if (Trans_Child.name == "profile_icon_enemy")
			{
				if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT
					|| BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
				{
					// Convert.ToInt32 throws FormatException for a non-numeric name and returns 0
					// for null.
					int iStatitUnitIdTemp = Convert.ToInt32(BattleManager.instance.GetStageStoryInfo().szProfileImageName);
					UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(iStatitUnitIdTemp, null);
					ArmyManager.instance.HeroFace_Setting(unitTable, Trans_Child.gameObject, false);

					// The UV rect starts at 14.5% of the height and covers the remaining 85.5%,
					// which crops the bottom strip of the face texture.
					Rect uvRect = new Rect(0.0f, 0.145f, 1.0f, 0.855f);
					Trans_Child.GetComponent<UITexture>().uvRect = uvRect;
				}
				else
				{
					ImageStreamManager.instance.SetFriendImage(
						Trans_Child.gameObject, 
						BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.hub_uid,
						BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.iInflowType);
				}
			}
		}
	}

	// 배틀 스타트때 넣을 정보
	private void SetBattleStartInfo(BattleStart scBattleStartLink)
	{
		// Fills the start title. The player's avatar, nickname and level are always set.
		// Stage-like battles show a hero face and no level, with the stage's versus name (stage)
		// or the event's versus string (event and hero). Other battles show the enemy user's
		// image, nickname and level.
		Texture2D objMyIcon = UserManager.instance.GetAvataImage();

		// BattleStart Icon
		ImageStreamManager.instance.ChangeTexture(scBattleStartLink.m_objMeIcon, objMyIcon);

		// BattleStart 닉네임
		scBattleStartLink.m_objMeName.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.szNickname;

		//폰트 로컬라이즈
		LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objMeName.gameObject);

		// BattleStart 레벨
		scBattleStartLink.m_objMeLevel.GetComponent<UILabel>().text = "Lv." + UserManager.instance.UserInfoValue.iUserLevel.ToString();

		if( BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE 
		   || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT 
		   || BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE )
		{
			int			iStatitUnitIdTemp = Convert.ToInt32( BattleManager.instance.GetStageStoryInfo().szProfileImageName );
			UnitTable	unitTable = TableManager.instance.GetUnitTableOnStaticId( iStatitUnitIdTemp, null );
			ArmyManager.instance.HeroFace_Setting( unitTable, scBattleStartLink.m_EnemyIcon.gameObject, false );

			Rect	uvRect = new Rect( 0.0f, 0.145f, 1.0f, 0.855f );
			scBattleStartLink.m_EnemyIcon.GetComponent<UITexture>().uvRect = uvRect;

			// BattleStart 닉네임
			if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
			{
				scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = BattleManager.instance.GetStageStoryInfo().szVSname;

				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName.gameObject);
			}
			if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT ||
				BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
			{
				scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = TableManager.instance.GetEventVsNameString(BattleManager.instance.GetStageStoryInfo().iStageIndex);

				LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName);
			}

			// BattleStart 레벨
			scBattleStartLink.m_objEnemyLevel.SetActive(false);
		}
		else
		{
			ImageStreamManager.instance.SetFriendImage(
				scBattleStartLink.m_EnemyIcon,
				BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.hub_uid,
				BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.iInflowType
				);

			// BattleStart 닉네임
			scBattleStartLink.m_objEnemyName.GetComponent<UILabel>().text = BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.szNickname;

			// BattleStart 레벨
			scBattleStartLink.m_objEnemyLevel.GetComponent<UILabel>().text = "Lv." + BattleManager.instance.GetBattleEnemyInfo().stEnemyUserInfo.iUserLevel;

			//폰트 로컬라이즈
			LocalizeManager.instance.SetLaocalizeFont(scBattleStartLink.m_objEnemyName.gameObject);
		}

	}
	
	/// <summary>
	/// Must run after m_objBattleStart exists; it fills both sides' item slots from their item
	/// buffers.
	/// </summary>
	private void SetBattleStartItemSlot()
	{
		// 자신과 상대방의 아이템 장착상황을 배틀시작시 보내주는 프로세스
		List<ItemManager.ItemDto>		listEquipItemMe = BattleUserManager.instance.GetItemBufferMeInfo().listEquipItem;
		List<ItemManager.ItemDto>		listEquipItemEnemy = BattleUserManager.instance.GetItemBufferEnemyInfo().listEquipItem;
		ViewBattleItem( listEquipItemMe, m_objBattleStart.GetComponent<BattleStart>(), BattleManager.FORCE_STATE.ME);
		ViewBattleItem( listEquipItemEnemy, m_objBattleStart.GetComponent<BattleStart>(), BattleManager.FORCE_STATE.ENEMY);
	}

	// 아이템 슬롯에 아이템들을 세팅시켜준다...
	private void ViewBattleItem( List<ItemManager.ItemDto> listEquipItem, BattleStart scBattleStartLink, BattleManager.FORCE_STATE eForceState )
	{
		for (int i = 0; i < listEquipItem.Count; i++)
		{
			// Ids of 0 or less mark empty slots and are skipped. Item types 1–5 map to slots 1–5,
			// and items of any other type are not shown.
			if (listEquipItem[i].iStaticItemId > 0)
			{
				ItemManager.DropItemTable	table = ItemManager.instance.FindDropItemCacheInfo(listEquipItem[i].iStaticItemId );

				int	iItemId = table.iID;
				int	iItemRank = table.iItemRank;
				int	iItemLevel = table.iLevel;

				// 아이템의 종류에 따른 슬롯키를 자동조정해준다.
				if( eForceState == BattleManager.FORCE_STATE.ENEMY )
				{
					if( table.iType == 1 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objEnemyItem1);
					if( table.iType == 2 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objEnemyItem2);
					if( table.iType == 3 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objEnemyItem3);
					if( table.iType == 4 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objEnemyItem4);
					if( table.iType == 5 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objEnemyItem5);
				}
				else
				{
					if( table.iType == 1 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objMeItem1);
					if( table.iType == 2 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objMeItem2);
					if( table.iType == 3 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objMeItem3);
					if( table.iType == 4 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objMeItem4);
					if( table.iType == 5 )						SetBattleStart_ItemInit( iItemId, iItemRank, iItemLevel,  scBattleStartLink.m_objMeItem5);
				}
			}
		}
	}

	void SetBattleStart_ItemInit( int Item_ID, int Item_Rank, int Item_Level, GameObject TransChild_Obj )
	{
		GameObject objItemCase2 = Resources.Load("Prefab/UI/ItemRank/" + Item_Rank.ToString() + "_Item_case") as GameObject;
		GameObject objImageInstance = Instantiate( objItemCase2, new Vector3(0f,   0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;

		Transform[] tfChildArray2 = objImageInstance.GetComponentsInChildren<Transform>(true);
		foreach( Transform transChild2 in tfChildArray2 )
		{
			if( Item_ID > SettingManager.instance.m_ItemCutNumber )
			{
				if( transChild2.name == "_Level" )
				{
					transChild2.GetComponent<UILabel>().text = "@" + Item_Level.ToString();
				}
			}
			else
			{
				if( transChild2.name == "info_level" )
				{
					transChild2.gameObject.SetActive( false );
				}
			}
		}
		GameObject dropItemObj = ItemManager.instance.SetDropItemImage( TransChild_Obj.transform, Item_ID, -15f);


		objImageInstance.transform.parent = TransChild_Obj.transform;
		objImageInstance.transform.localPosition = new Vector3( objItemCase2.transform.localPosition.x, objItemCase2.transform.localPosition.y, -20f);
		objImageInstance.transform.localScale = objItemCase2.gameObject.transform.localScale;

		dropItemObj.transform.localPosition = new Vector3( dropItemObj.transform.localPosition.x, dropItemObj.transform.localPosition.y, -40f );
	}

	public ArmyManager.AlliesUnitDto GetAlliesUnitInfo()
	{
		return m_AlliesUnitInfo;
	}

	/// <summary>
	/// Caches textures by the file name from the user skill table. A missing texture returns a new
	/// blank 1×1 texture that is not cached, so each later call loads again and creates another.
	/// </summary>
	private Texture2D GetSkillTextureDynamic(int iSkillId)
	{
		string	strFilename = TableManager.instance.GetUserSkillTableOnStaticId(iSkillId).szFilename;

		if (m_SkillIconTextureMap.ContainsKey(strFilename))
		{
			return m_SkillIconTextureMap[strFilename];
		}
		Texture2D textureTemp = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Skill/" + strFilename) as Texture2D;
		if (!textureTemp)
		{
			Texture2D tempofTexture = new Texture2D(1, 1);
			return tempofTexture;
		}
		m_SkillIconTextureMap.Add(strFilename, textureTemp);
		return textureTemp;
	}





	/// <summary>
	/// Either copy may be the active background after wave changes.
	/// </summary>
	public GameObject GetBattleBG_A()
	{
		return m_objBattleBG_A;
	}

	public GameObject GetBattleBG_B()
	{
		return m_objBattleBG_B;
	}

	/// <summary>
	/// A boost item sets the speed to m_fSkipBattleSpeed and hides the boost button. Otherwise the
	/// speed step applies (timeScale 3 or 4) and the button shows.
	/// </summary>
	public void SetBattleBoostSetting()
	{
		if (Boost_Item_Manager.instance.GetUseBoostItemSwitch() == true)
		{
			Time.timeScale = SettingManager.instance.m_fSkipBattleSpeed;
			m_BoostOnOff.gameObject.SetActive(false);
		}
		else
		{
			Time.timeScale = m_fBattleSpeedArray[m_iNowBattleSpeedStep];

			m_BoostOnOff.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 웨이브 배틀 라운드 카운트를 그리는 코드.
	/// 라운드가 최대값을 넘어가면 최대값으로 표시한다.
	/// </summary>
	/// <param name="iRoundCount"></param>
	private void DrawRoundLabel( int iRoundCount )
	{
		// Index 0 shows '1/max'. With a maximum of 3, index 4 still shows '3/3'. Nothing happens
		// when no label is assigned.
		if( m_LabelBattleRound )
		{
			int iTempInt = iRoundCount + 1;
			if( iTempInt > BattleCreateManager.instance.m_iMaxRound )
			{
				iTempInt = BattleCreateManager.instance.m_iMaxRound;
			}
			string strRoundInform = iTempInt + "/" + BattleCreateManager.instance.m_iMaxRound;
			m_LabelBattleRound.text = strRoundInform;
		}
	}
}
