/*
 * Drives one battle card in a Unity scene: it builds the card's visuals, keeps the unit's combat
 * stats and hit points, settles damage and healing, and plays the card's animations and effects.
 * Awake runs first. It finds the card-case frame and the first-attack bar and prepares a hidden
 * dead-card image. InitUnitInfoCreate then fills stUnitInfo from the unit table and the
 * ArmyBufferManager buffs, and sets the HP pool and the force side. AddCardImage,
 * AddCardAttributeImage, SetSlotType and AddRewardInfo all read that side or those stats. The
 * methods ending in OnCreate change only HP, damage totals, death and anger, while
 * SetDamageOnBattlePlayer and the UI methods also refresh or swap the card's visuals.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class CardAniObject : MonoBehaviour
{
	/// <summary>
	/// Combat stats for this card, built by InitUnitInfoCreate from the unit table and then
	/// overwritten with buffed values; every damage formula below reads it.
	/// </summary>
	private BattleManager.BattleUnitInfo stUnitInfo = new BattleManager.BattleUnitInfo();
	/// <summary>
	/// Reward this card holds when it is an enemy, filled by AddRewardInfo or copied from another
	/// card, and shown by DropSystem when the card dies.
	/// </summary>
	private TreasureManager.RewardDto stReward			= new TreasureManager.RewardDto();
	
	/// <summary>
	/// Dead-card image created in Awake under the case frame and kept hidden until the card's HP
	/// reaches zero, when it replaces objCard.
	/// </summary>
	private GameObject objDeadCard = null;
	/// <summary>
	/// Unit artwork created by AddCardImage; hidden on death and shown again on revival.
	/// </summary>
	private GameObject objCard = null;
	private GameObject objCardFrame = null;
	/// <summary>
	/// The "HP_(F)" and "info_x_man" nodes are cached by AddCardImage so that RevialBattlePlayer
	/// can show them again after death has hidden them.
	/// </summary>
	private GameObject objHp = null;
	private GameObject objUnitCount = null;
	/// <summary>
	/// The "Card_Case_(FR)" node found in Awake; both objCard and objDeadCard are parented under
	/// it, so AddCardImage needs Awake to have found it.
	/// </summary>
	private GameObject objInCaseFrame = null;
	
	/// <summary>
	/// Each value is turned into a clip name by DoPlay, and AttackAction and HitAction choose among
	/// them.
	/// </summary>
	public enum ANI_TYPE {
		IDLE = 0,			// 대기.
		WARREADY,			// 전투 시작.
		GROUNDATTACK,		// 지상 공격 대기
		RANGEATTACK,		// 원거리 공격 대기
		AIRATTACK,			// 공중 공격 대기
		BEHIT,
		CRITICALBEHIT,
		MAGICBEHIT,
		BUFF,
		RETREAT,
		MISS,
	};

	public enum BATTLE_TYPE {
		MY = 0,
		ENENY,
	}
	
	public enum SLOT_TYPE {
		NORMAL_SLOT = 0,
		FIRST_CHEF,
		SECOND_CHEF,
	}
	
	/// <summary>
	/// The numbering 1 to 5 matches the iSpeciesType values that AddCardAttributeImage checks to
	/// pick a species icon.
	/// </summary>
	public enum UNIT_SPECIES {
		HUMAN = 1,
		SPRIT,
		BEAST,
		DARK,
		HOLY,
	}

	/// <summary>
	/// Which side the card fights for. InitUnitInfoCreate sets it, and nearly every method branches
	/// on it, so they must run after that call.
	/// </summary>
	private BattleManager.FORCE_STATE eForceState;

	private bool bDead = false;

	/// <summary>
	/// HP pool at creation. It stays fixed so that revival and the below-half-HP damage bonus in
	/// GetTotalAttack are measured from the starting pool, even when SetMaxHP changes iMaxlHP.
	/// </summary>
	private int iStaticMaxHP = 0;
	/// <summary>
	/// Current cap for HP and the denominator of the HP bar. It can be changed through SetMaxHP,
	/// and healing clamps to it.
	/// </summary>
	private int iMaxlHP = 0;
	private int iNowHP = 0;

	/// <summary>
	/// HP of one unit in the card's stack. GetNowUnitNumber divides current HP by it to count the
	/// units still standing.
	/// </summary>
	private float fBaseUnitHP = 0.0f;
	
	private int iStaticSlotID = 0;
	
	/* 전투 상대정보 추가 7.12 읽기 */
	private int iUnitMastery = 0;
	/* 전투 상대정보 추가 7.12 읽기 */
	
	/* Me, Me Apponent Bar */
	private int iTotalDamage = 0;
	
	/// <summary>
	/// When true, Update stops advancing the first-attack bar. Pausing, using the attack, death and
	/// the bar reaching full all set it.
	/// </summary>
	private bool bMagicDelay = false;
	/// <summary>
	/// Set once the first attack has been used, so that PlayFSProgressBar cannot restart the bar
	/// until SetFistAttckProgressIndex clears it again.
	/// </summary>
	private bool bUsedAttack = false;
	private bool bMercenary = false;
	
	private bool bReward = false;
	
	private bool bActiveSkillEnable = false;
	
	/// <summary>
	/// When set, Update returns at once and the first-attack bar never moves.
	/// </summary>
	private bool bStoryCreateMode = false;

	/* First Attack  : 딜레이시간 */
	private float iFirstAttackNowTime = 0.0f;
	/// <summary>
	/// Seconds the bar takes to fill. Update divides each frame's delta time by this.
	/// </summary>
	private float fFirstAttackDelayTime = 0.0f;

	private Transform TransProgressBar_FA = null;
	private Transform TransProgressBar_FA_Effect = null;
	
	private SLOT_TYPE eSlotType = SLOT_TYPE.NORMAL_SLOT;

	// Use this for initialization
	void Awake() {
		bDead = false;
		bMagicDelay = false;
		bUsedAttack = false;
		bMercenary = false;
		bReward = false;
		bStoryCreateMode = false;
		bActiveSkillEnable = false;
		
		Transform[] transChildArray;
		transChildArray = gameObject.GetComponentsInChildren<Transform>(true);

		foreach(Transform transChild in transChildArray) {
			if(transChild.name == "ProgressBar_FA") {
				TransProgressBar_FA = transChild;
			}

			// The glow on the first-attack bar starts hidden. Update turns it on near the end of
			// the fill, and OffFSProgressBar turns it off.
			if(transChild.name == "_effect_FA") {
				TransProgressBar_FA_Effect = transChild;
				TransProgressBar_FA_Effect.gameObject.SetActive(false);
			}
			
			if(transChild.name == "Card_Case_(FR)") {
				objInCaseFrame = transChild.gameObject;
				
				// The dead-card image is created at once but hidden, so death only needs to swap
				// which object is active. Its position is given in local space after parenting,
				// then nudged up 0.2.
				objDeadCard = (GameObject)Instantiate(BattlePlayerManager.instance.GetDeadCardImage() , 
														new Vector3(0.0f , 0.0f , 0.0001f) , 
														Quaternion.Euler(0.0f , 0.0f , 0.0f)) as GameObject;
				objDeadCard.transform.localScale = new Vector3(1.7f , 1.9f , 1.0f ) ;
				objDeadCard.transform.parent = objInCaseFrame.transform;
				objDeadCard.transform.localPosition = new Vector3(objDeadCard.transform.localPosition.x , objDeadCard.transform.localPosition.y + 0.2f , objDeadCard.transform.localPosition.z);
				objDeadCard.SetActive(false);
			}
		}
	}
	
	public void SetBattleStoryCreateMode() {
		bStoryCreateMode = true;
	}
	
	/// <summary>
	/// Only enemy cards keep a reward; for the player's own cards the call does nothing. Because
	/// this tests eForceState, it has to come after InitUnitInfoCreate.
	/// </summary>
	public void AddRewardInfo(
				bool bRewardFlag,
				TreasureManager.RewardDto stRewardInfo) {
		if(eForceState == BattleManager.FORCE_STATE.ME)
		{
			return;
		}
		
		bReward = bRewardFlag;
		stReward = stRewardInfo;
	}

	public TreasureManager.RewardDto GetRewardInfo()
	{
		return stReward;
	}
	
	public bool GetRewardValue()
	{
		return bReward;
	}

	/// <summary>
	/// Builds the unit artwork from the soldier frame for the given unit id and sets up the labels.
	/// Heroes sit higher (y 0.22 against 0.17) and have a slightly shorter y scale than regular
	/// units.
	/// </summary>
	public void AddCardImage(int iStaticId ) {

		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(iStaticId);
		
		if(stUnitTable.bHero == 1) {
			// Enemy cards are turned 180 degrees about Y so that they face the player's side.
			if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
				objCard = (GameObject)Instantiate(ArmyManager.instance.GetSoldierSetFrame() , 
														new Vector3(0.0f , 0.22f , 0.0f) , 
														Quaternion.Euler(0.0f , 180.0f , 0.0f)) as GameObject;
			}
			else {
				objCard = (GameObject)Instantiate(ArmyManager.instance.GetSoldierSetFrame() , 
														new Vector3(0.0f , 0.22f , 0.0f) , 
														Quaternion.Euler(0.0f , 0.0f , 0.0f)) as GameObject;
			}
			objCard.transform.localScale = new Vector3(1.6848f , 1.89f , 1.0f ) ;
		}
		else {
			if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
				objCard = (GameObject)Instantiate(ArmyManager.instance.GetSoldierSetFrame() , 
														new Vector3(0.0f , 0.17f , 0.0f) , 
														Quaternion.Euler(0.0f , 180.0f , 0.0f)) as GameObject;
			}
			else {
				objCard = (GameObject)Instantiate(ArmyManager.instance.GetSoldierSetFrame() , 
														new Vector3(0.0f , 0.17f , 0.0f) , 
														Quaternion.Euler(0.0f , 0.0f , 0.0f)) as GameObject;
			}
			
			objCard.transform.localScale = new Vector3(1.6848f , 1.9656f , 1.0f) ;
		}
		

		objCard.transform.parent = objInCaseFrame.transform;
		ArmyManager.instance.SetUnitImage(objCard.transform , iStaticId  , false);

		Transform[] transChildArray;
		// This search skips inactive children, so the name label and the cached HP and unit-count
		// nodes must be active when this runs.
		transChildArray = gameObject.GetComponentsInChildren<Transform>();

		foreach(Transform transChild in transChildArray) {
			if(transChild.name == "_Name") {
				transChild.GetComponent<UILabel>().text = stUnitTable.szName;

				LocalizeManager.instance.SetLaocalizeFont(transChild.gameObject);
			}

			// Shows only one info panel: heroes hide the unit panel and regular units hide the
			// hero panel.
			if(stUnitTable.bHero == 1) {
				if(transChild.name == "_info_Unit_(F)") {
					transChild.gameObject.SetActive(false);
				}
			}
			else if(transChild.name == "_info_Hero_(F)") {
				transChild.gameObject.SetActive(false);
			}
				
			if(transChild.name == "HP_(F)") {
				objHp = transChild.gameObject;
			}
			
			if(transChild.name == "info_x_man") {
				objUnitCount = transChild.gameObject;
			}
		}
		
		ArmyManager.instance.HeroBattle_Setting(stUnitTable , objCard , false);
	}
	
	/// <summary>
	/// Fills in the grade stars, mastery label and species icon. On enemy cards it first mirrors
	/// the star and text nodes so that they read correctly on the rotated card.
	/// </summary>
	public void AddCardAttributeImage(int UnitId , int Mastery) {
		
		Vector3 vVetor;
				
		// Rotation given to the species icon: enemy icons turn 180 degrees about Y to match the
		// rotated card.
		if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
			vVetor = new Vector3(0.0f , 180.0f , 0.0f);
		}
		else {
			vVetor = new Vector3(0.0f , 0.0f , 0.0001f);
		}

		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(UnitId);

		Transform[] transChildArray;
		transChildArray = gameObject.GetComponentsInChildren<Transform>(true);

		foreach(Transform transChild in transChildArray) {
			if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
				if(transChild.name == "Grade_star_(F)"){					
					// x - 2x leaves -x, which flips the node horizontally. Each call flips it
					// again, so this should run once per card.
					transChild.gameObject.transform.localScale = new Vector3(transChild.gameObject.transform.localScale.x - transChild.gameObject.transform.localScale.x *2.0f, 
																				transChild.gameObject.transform.localScale.y, 
																				transChild.gameObject.transform.localScale.z);
				}
				if(transChild.name == "_text_unit_info_(F)"){					
					transChild.gameObject.transform.localScale = new Vector3(transChild.gameObject.transform.localScale.x - transChild.gameObject.transform.localScale.x *2.0f, 
																				transChild.gameObject.transform.localScale.y, 
																				transChild.gameObject.transform.localScale.z);
				}
			}
			
			if(eForceState == BattleManager.FORCE_STATE.ENEMY){
				if(stUnitTable.bHero == 1) {
					if(transChild.name == "_Text_(info_level)"){
						// Only heroes show a mastery level; regular units hide the unit-info text
						// instead.
						transChild.GetComponent<UILabel>().text = (Mastery).ToString() + "&";
					}
				}
				else if(transChild.name == "_text_unit_info_(F)") {
					transChild.gameObject.SetActive(false);
				}				
			}
			else if(stUnitTable.bHero == 1) {
				if(transChild.name == "_Text_(info_level)"){
					transChild.GetComponent<UILabel>().text = (Mastery).ToString() + "&";
				}	
			}
			else if(transChild.name == "_text_unit_info_(F)") {
				transChild.gameObject.SetActive(false);
			}
			
			if(transChild.name == "grade_star") {
				if(stUnitTable.bHero == 1) {
					Transform[] transChildArray2;
					transChildArray2 = transChild.gameObject.GetComponentsInChildren<Transform>(true);
					
					foreach(Transform transChild2 in transChildArray2) {
						// Stars are named grade_star_1 to grade_star_10, and a star is active when
						// its number is no higher than the grade. For example, iHeroGrade 3 shows
						// stars 1 to 3 and hides 4 to 10.
						for(int i=0; i<10; i++) {
							if(transChild2.name == "grade_star_" + (i+1).ToString()) {
								if(stUnitTable.iHeroGrade >= (i+1)) {
									transChild2.gameObject.SetActive(true);
								}
								else {
									transChild2.gameObject.SetActive(false);
								}
							}
						}
					}
				}
				else {
					transChild.gameObject.SetActive(false);
				}
			}
			
			if(transChild.name == "grade_star_blank") {
				if(stUnitTable.bHero == 1) {
					Transform[] transChildArray2;
					transChildArray2 = transChild.gameObject.GetComponentsInChildren<Transform>(true);

					foreach(Transform transChild2 in transChildArray2) {
						for(int i=0; i<10; i++) {
							if(transChild2.name == "grade_star_" + (i+1).ToString()) {
								// The blank row uses the same naming but follows iHeroGradeMax,
								// which outlines how many stars the hero can reach.
								if(stUnitTable.iHeroGradeMax >= (i+1)) {
									transChild2.gameObject.SetActive(true);
								}
								else {
									transChild2.gameObject.SetActive(false);
								}
							}
						}
					}
				}
				else {
					transChild.gameObject.SetActive(false);
				}
			}
			
			if(transChild.name == "Icon_attribute") {
				// Species types 1 to 5 each load their own icon prefab under "Icon_attribute" and
				// copy the prefab's local position and scale. Any other value adds no icon.
				if(stUnitTable.iSpeciesType == 1) {
					GameObject objTemp = Resources.Load("Prefab/UI/Other/0_SpeciseHuman") as GameObject;
					GameObject objGameObject = (GameObject)Instantiate(objTemp , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(vVetor)) as GameObject;
					objGameObject.transform.parent = transChild.gameObject.transform;
					objGameObject.transform.localPosition = objTemp.gameObject.transform.localPosition;
					objGameObject.transform.localScale = objTemp.gameObject.transform.localScale;
				}
				else if(stUnitTable.iSpeciesType == 2) {
					GameObject objTemp = Resources.Load("Prefab/UI/Other/1_SpeciseSpirit") as GameObject;
					GameObject objGameObject = (GameObject)Instantiate(objTemp , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(vVetor)) as GameObject;
					objGameObject.transform.parent = transChild.gameObject.transform;
					objGameObject.transform.localPosition = objTemp.gameObject.transform.localPosition;
					objGameObject.transform.localScale = objTemp.gameObject.transform.localScale;
				}
				else if(stUnitTable.iSpeciesType == 3) {
					GameObject objTemp = Resources.Load("Prefab/UI/Other/2_SpeciseBeast") as GameObject;
					GameObject objGameObject = (GameObject)Instantiate(objTemp , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(vVetor)) as GameObject;
					objGameObject.transform.parent = transChild.gameObject.transform;
					objGameObject.transform.localPosition = objTemp.gameObject.transform.localPosition;
					objGameObject.transform.localScale = objTemp.gameObject.transform.localScale;
				}
				else if(stUnitTable.iSpeciesType == 4) {
					GameObject objTemp = Resources.Load("Prefab/UI/Other/3_SpeciseDarkness") as GameObject;
					GameObject objGameObject = (GameObject)Instantiate(objTemp , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(vVetor)) as GameObject;
					objGameObject.transform.parent = transChild.gameObject.transform;
					objGameObject.transform.localPosition = objTemp.gameObject.transform.localPosition;
					objGameObject.transform.localScale = objTemp.gameObject.transform.localScale;
				}
				else if(stUnitTable.iSpeciesType == 5) {
					GameObject objTemp = Resources.Load("Prefab/UI/Other/4_SpeciseHoly") as GameObject;
					GameObject objGameObject = (GameObject)Instantiate(objTemp , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(vVetor)) as GameObject;
					objGameObject.transform.parent = transChild.gameObject.transform;
					objGameObject.transform.localPosition = objTemp.gameObject.transform.localPosition;
					objGameObject.transform.localScale = objTemp.gameObject.transform.localScale;
				}
			}
		}
	}
	
	public bool GetActiveSkillEnable() {
		return bActiveSkillEnable;
	}
	
	public bool GetMercenaryFlag() {
		return bMercenary;
	}
	
	public int GetCardStaticSlotID() {
		return iStaticSlotID;
	}
	
	public bool GetDead() {
		return bDead;
	}

	public int GetTotalDamage() {
		return iTotalDamage;
	}
	
	/// <summary>
	/// Replaces the running damage total outright instead of adding to it.
	/// </summary>
	public void SetTotlaDamge( int iTotalDamage) {
		this.iTotalDamage = iTotalDamage;
	}

	public BattleManager.BattleUnitInfo GetUnitInfo() {
		return stUnitInfo;
	}
	
	/// <summary>
	/// Copies the unit's base values from the table into stUnitInfo. The table's integer defense,
	/// magic resist and HP go into the float fields. SetArmyOptionBuffer then overwrites most of
	/// these with buffed values.
	/// </summary>
	private void SetInitUnitInfoOnTable(UnitTable stUnitTable) {
		stUnitInfo.iID = stUnitTable.iID;
		stUnitInfo.szFileName = stUnitTable.szFileName;
		stUnitInfo.szName = stUnitTable.szName;
		stUnitInfo.iLevel = stUnitTable.iLevel;
		
		stUnitInfo.iCategory = stUnitTable.iCategory;
		stUnitInfo.iSpeciesType = stUnitTable.iSpeciesType;
		stUnitInfo.szSpeciesType = stUnitTable.szSpeciesType;
		
		stUnitInfo.fAttHero = stUnitTable.fAttHero;
		stUnitInfo.iAttack = stUnitTable.iAttack;
		stUnitInfo.iSpell = stUnitTable.iSpell;
		stUnitInfo.fDefense = stUnitTable.iDefense;
		stUnitInfo.iFirstStrike = stUnitTable.iFirstStrike;
		stUnitInfo.fMagicRes = stUnitTable.iMagicRes;
		stUnitInfo.iAttackCrit = stUnitTable.iAttackCrit;
		stUnitInfo.iAccuracy = stUnitTable.iAccuracy;
		stUnitInfo.fHP = stUnitTable.iHP;
		stUnitInfo.iAvoid = stUnitTable.iAvoid;
		stUnitInfo.iElasticity = stUnitTable.iElasticity;
		stUnitInfo.iPower = stUnitTable.iPower;
		stUnitInfo.iHero = stUnitTable.bHero;
		
		stUnitInfo.iPercent = stUnitTable.iPercent;
		stUnitInfo.iActiveSkill = stUnitTable.iActiveSkill;
	}
	
	/// <summary>
	/// Starts from the table values and replaces each stat with the ArmyBufferManager result for
	/// the card's side, using the item buffer and the unit data from the server. Defense and skill
	/// rate pass in their base values; the other stats are computed fresh. It works on the
	/// stUnitInfo field itself and returns it.
	/// </summary>
	private BattleManager.BattleUnitInfo SetArmyOptionBuffer(UnitTable stUnitTable , BattleManager.FORCE_STATE eForceState , BattleUserManager.BattleUserInfo stItemBufferInfo , ArmyManager.SendBattleUnitInfo stArmyUnitOnServer) {
		SetInitUnitInfoOnTable(stUnitTable);
		
		// The side tested here is the parameter, because InitUnitInfoCreate calls this before it
		// stores eForceState in the field.
		if(eForceState == BattleManager.FORCE_STATE.ME) {
			stUnitInfo.iAttack = (int)ArmyBufferManager.instance.GetAttack_MyArmy(stArmyUnitOnServer);
			stUnitInfo.fDefense = ArmyBufferManager.instance.GetDefense_MyArmy(stUnitInfo.fDefense , stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iSpell = (int)ArmyBufferManager.instance.GetSpell_MyArmy(stItemBufferInfo , stArmyUnitOnServer);
			stUnitInfo.fMagicRes = ArmyBufferManager.instance.GetMagicResist_MyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iAttackCrit = (int)ArmyBufferManager.instance.GetCritical_MyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iElasticity = (int)ArmyBufferManager.instance.GetElastic_MyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iAvoid = (int)ArmyBufferManager.instance.GetAvoid_MyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iAccuracy = (int)ArmyBufferManager.instance.GetAccuracy_MyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iFirstStrike = (int)ArmyBufferManager.instance.GetFirstStrike_MyArmy(stItemBufferInfo , stArmyUnitOnServer);
			stUnitInfo.fHP = ArmyBufferManager.instance.GetTotalHP_MyArmy(stItemBufferInfo , stArmyUnitOnServer);
			stUnitInfo.iPercent = (int)ArmyBufferManager.instance.GetTotalSkillRunRate_MeArmy(stUnitInfo.iPercent , stUnitInfo.iHero);
			stUnitInfo.stRunTimeOpEffect = ArmyBufferManager.instance.GetTotalRunTimeEffect_MyArmy(stUnitInfo.iHero);
		}
		else {
			stUnitInfo.iAttack = (int)ArmyBufferManager.instance.GetAttack_EnemyArmy(stArmyUnitOnServer);
			stUnitInfo.fDefense = ArmyBufferManager.instance.GetDefense_EnemyArmy(stUnitInfo.fDefense , stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iSpell = (int)ArmyBufferManager.instance.GetSpell_EnemyArmy(stItemBufferInfo , stArmyUnitOnServer);
			stUnitInfo.fMagicRes = ArmyBufferManager.instance.GetMagicResist_EnemyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iAttackCrit = (int)ArmyBufferManager.instance.GetCritical_EnemyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iElasticity = (int)ArmyBufferManager.instance.GetElastic_EnemyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iAvoid = (int)ArmyBufferManager.instance.GetAvoid_EnemyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iAccuracy = (int)ArmyBufferManager.instance.GetAccuracy_EnemyArmy(stItemBufferInfo , stUnitInfo.iHero);
			stUnitInfo.iFirstStrike = (int)ArmyBufferManager.instance.GetFirstStrike_EnemyArmy(stItemBufferInfo , stArmyUnitOnServer);
			stUnitInfo.fHP = ArmyBufferManager.instance.GetTotalHP_EnemyArmy(stItemBufferInfo , stArmyUnitOnServer);
			stUnitInfo.iPercent = (int)ArmyBufferManager.instance.GetTotalSkillRunRate_EnemyArmy(stUnitInfo.iPercent , stUnitInfo.iHero);
			stUnitInfo.stRunTimeOpEffect = ArmyBufferManager.instance.GetTotalRunTimeEffect_EnemyArmy(stUnitInfo.iHero);
		}
				
		return stUnitInfo;
	}
	
	/// <summary>
	/// Sets up a card from the unit data sent by the server. It must run before the visual, slot
	/// and reward methods, since they read the stats and the side it stores.
	/// </summary>
	public void InitUnitInfoCreate(int iStaticSlotID , 
											ArmyManager.SendBattleUnitInfo stArmyUnitOnServer , 
											BattleManager.FORCE_STATE eForceState , 
											BattleUserManager.BattleUserInfo stItemBufferInfo) {
		UnitTable stUnitTable = TableManager.instance.GetUnitTableOnStaticId(stArmyUnitOnServer.unitInfo.iStaticUnitId);
		stUnitInfo = SetArmyOptionBuffer(stUnitTable , eForceState , stItemBufferInfo , stArmyUnitOnServer);

		this.eForceState = eForceState;
		this.bDead = false;
		
		// The HP pool is per-unit HP times the number of units in the stack. For example, fHP 120
		// with 5 units gives 600, which becomes the current, max and static max HP.
		this.iNowHP = (int)(stUnitInfo.fHP * stArmyUnitOnServer.unitInfo.iUnitNumber);
		iMaxlHP = iNowHP;
		iStaticMaxHP = iNowHP;
		fBaseUnitHP = stUnitInfo.fHP;
		this.iStaticSlotID = iStaticSlotID;
		
		this.iUnitMastery = stArmyUnitOnServer.unitInfo.iUnitMastery;
		
		iTotalDamage = 0;
		
		bReward = false;

		// Names the object after side and unit id, for example "EnemyCard" followed by the id.
		if(eForceState == BattleManager.FORCE_STATE.ME) {
			gameObject.name = "MeCard" + stArmyUnitOnServer.unitInfo.iStaticUnitId;
		}
		else if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
			gameObject.name = "EnemyCard" + stArmyUnitOnServer.unitInfo.iStaticUnitId;
		}

		// Draws the starting HP bar and unit count with no damage popup.
		SetCardHPInfo(0 , false);
	}
	
	public SLOT_TYPE GetSlotType() {
		return eSlotType;
	}
	
	/// <summary>
	/// Index 0 makes the card the first chief and registers its spell value as the side's leader
	/// spell with BattleManager. Index 1 makes it the second chief, and any other index a normal
	/// slot.
	/// </summary>
	public void SetSlotType(int iIndex) {
		if(iIndex == 0) {
			eSlotType = SLOT_TYPE.FIRST_CHEF;
			
			if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
				BattleManager.instance.SetEnemyLeaderSpell(stUnitInfo.iSpell);
			}
			else {
				BattleManager.instance.SetMeLeaderSpell(stUnitInfo.iSpell);
			}
		}
		else if(iIndex == 1) {
			eSlotType = SLOT_TYPE.SECOND_CHEF;
		}
		else {
			eSlotType = SLOT_TYPE.NORMAL_SLOT;
		}
		
		// Works the active-skill flag out again from stUnitInfo, so this must run after
		// InitUnitInfoCreate.
		bActiveSkillEnable = SetActiveSkillEnableFlag();
	}
	
	/// <summary>
	/// True only for a hero (iHero not 0) that has an active skill id that is not 0.
	/// </summary>
	private bool SetActiveSkillEnableFlag() {
		if(stUnitInfo.iHero == 0) {
			return false;
		}
		
		if(stUnitInfo.iActiveSkill == 0) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Hides the "Level" and "Level_Text" nodes. Only active children are searched.
	/// </summary>
	private void SetCardLevelInfo() {
		Transform[] transChildArray;
		transChildArray = gameObject.GetComponentsInChildren<Transform>();

		foreach(Transform transChild in transChildArray) {
			if(transChild.name == "Level") {
				transChild.gameObject.SetActive(false);
			}
			
			if(transChild.name == "Level_Text") {
				transChild.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Optionally shows a damage number, then refreshes the HP bar, the HP text and the unit count
	/// from iNowHP.
	/// </summary>
	public void SetCardHPInfo(int iDamage, bool bDamageNumberEnableFlag) {
		// The popup appears only when there is damage to show and the caller asks for it.
		if((iDamage != 0) && (bDamageNumberEnableFlag)) {
			BattleNumberManager.instance.Battle_Number_Setting(gameObject.transform.position , iDamage);
		}
		
		Transform[] transChildArray;
		transChildArray = gameObject.GetComponentsInChildren<Transform>();

		foreach(Transform transChild in transChildArray) {
			if(transChild.name == "ProgressBar") {
				// Negative HP is clamped to zero here, before the bar value is computed.
				if(iNowHP <= 0) {
					iNowHP = 0;
				}
				// Bar fill is current over max HP. For example, 300 of 1000 gives 0.3.
				float fSliderValue = (float)iNowHP / (float)iMaxlHP;
				transChild.GetComponent<UISlider>().sliderValue = fSliderValue;
			}

			if(transChild.name == "HP_Bar") {
				transChild.GetComponent<UILabel>().text = iNowHP.ToString();
			}

			// At zero HP the unit icon node is destroyed and a regular unit's count reads "*1".
			if(iNowHP <= 0) {
				if(transChild.name == "Info_man") {
					Destroy(transChild.gameObject);
				}
				
				if(transChild.name == "info_x_man") {
					if(stUnitInfo.iHero == 0) {
						transChild.GetComponent<UILabel>().text = "*1";
					}
				}
			}
			else if(transChild.name == "info_x_man") {
				if(stUnitInfo.iHero == 0) {
					transChild.GetComponent<UILabel>().text = "*" + GetNowUnitNumber().ToString();
				}
				else {
					// A hero's count is clamped to 0 or 1, since a hero card holds a single unit.
					transChild.GetComponent<UILabel>().text = Mathf.Clamp(GetNowUnitNumber() , 0, 1).ToString();
				}
			}
		}
	}

	/// <summary>
	/// Brings the card back with 30% of its static max HP, for example 1000 giving 300. The max
	/// goes back to the static max and the damage total is cleared. It changes numbers only.
	/// </summary>
	public void RevivalBattleHP() {
		bDead = false;
		bReward = false;
		iMaxlHP = iStaticMaxHP;
		iNowHP = (int)(iMaxlHP * 0.3f);
		iTotalDamage = 0;
	}
	
	/// <summary>
	/// Shows the HP and unit-count nodes and the unit art again, hides the dead image and redraws
	/// the bar. It needs AddCardImage to have created objCard.
	/// </summary>
	public void RevialBattlePlayer() {
		if(objHp != null) {
			objHp.SetActive(true);
		}
		
		if(objUnitCount != null) {
			objUnitCount.SetActive(true);
		}
		
		RevivalBattleHP();
		objCard.SetActive(true);
		objDeadCard.SetActive(false);
		SetCardHPInfo(0 , false);
	}
	
	/// <summary>
	/// Enemy cards only. Sets HP from a saved value and marks the card dead when that value is zero
	/// or below. It does not refresh the visuals.
	/// </summary>
	public void RestartEnemyCardInfoCreater(int iContinueHP) {
		if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
			this.iNowHP = iContinueHP;
			
			if(iContinueHP > 0) {
				bDead = false;
			}
			else {
				bDead = true;
			}
		}
	}

	/// <summary>
	/// Enemy cards only. Takes HP and, for a card still alive, the reward state from another card.
	/// When that HP is zero or below it shows the card as dead, the same way
	/// SetDamageOnBattlePlayer does.
	/// </summary>
	public void RestartEnemyCardInfoOnPlayer(CardAniObject scCardAniObject) {
		if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
			iNowHP = scCardAniObject.NowHPValue;
			
			if(iNowHP > 0) {
				bDead = false;
				// The reward info is copied only when the source card still has a reward flagged.
				bReward = scCardAniObject.GetRewardValue();
				if(bReward) {
					stReward = scCardAniObject.GetRewardInfo();
				}
			}
			else {
				bDead = true;
				OffFSProgressBar();

				Transform[] transChildArray;
				transChildArray = gameObject.GetComponentsInChildren<Transform>();

				foreach(Transform transChild in transChildArray) {
					if(transChild.name == "HP_(F)") {
						transChild.gameObject.SetActive(false);
					}
					if(transChild.name == "info_x_man") {
						transChild.gameObject.SetActive(false);
					}
				}
				
				objCard.SetActive(false);
				objDeadCard.SetActive(true);
			}
			SetCardHPInfo(0 , false);
		}
	}
	
	public int GetUintMastery() {
		return iUnitMastery;
	}

	public int GetMaxHPValue {
		get {
			return iMaxlHP;
		}
	}
	
	/// <summary>
	/// Sets the HP cap alone; iNowHP is left as it is, even when it is above the new cap.
	/// </summary>
	public void SetMaxHP(int iNewMaxHP) {
		iMaxlHP = iNewMaxHP;
	}
	
	public float GetBaseUnitHP() {
		return fBaseUnitHP;
	}

	/// <summary>
	/// The setter writes HP directly, with no clamping, death check or UI refresh.
	/// </summary>
	public int NowHPValue {
		get {
			return iNowHP;
		}

		set {
			iNowHP = value;
		}
	}
	
	/* 전투 카드 프로그스바 */
	public void SetFistAttckProgressIndex(int iIndex) {
		bMagicDelay = false;
		bUsedAttack = false;
		
		float iProgressTime = (iIndex + 1) * 1.0f;
		Set_FirstAttack_Time(iProgressTime);
	}
	
	/* When the First_attack_time set one by one unit */
	public void Set_FirstAttack_Time(float FirstAttackTime)
	{
		// Restarts the fill from zero with the new duration. It does not unpause the bar.
		iFirstAttackNowTime = 0;
		fFirstAttackDelayTime = FirstAttackTime;
	}
	
	/* First_attack progress . using only One time */
	public void UseFirstAttackProgrssBar () {
		OffFSProgressBar();
		bUsedAttack = true;
	}
	
	/* When a unit die, all the progressbar should stop it's action*/
	public void PauseFSProgressBar() {
		bMagicDelay = true;
	}

	public void PlayFSProgressBar() {
		// Resumes only a living card whose first attack is not yet used.
		if(!bDead && !bUsedAttack) {
			bMagicDelay = false;
		}
	}

	/// <summary>
	/// Sets the slider to zero, hides the glow, resets the progress and stops Update from advancing
	/// it.
	/// </summary>
	private void OffFSProgressBar() {
		TransProgressBar_FA.GetComponent<UISlider>().sliderValue = 0.0f;
		
		TransProgressBar_FA_Effect.gameObject.SetActive(false);
		iFirstAttackNowTime = 0.0f;
		bMagicDelay = true;
	}

	// Update is called once per frame
	void Update () {
		if(bStoryCreateMode == true) {
			return;
		}
		
		// Progress goes up by deltaTime / delay each frame, so it reaches 1 after delay seconds.
		// For example, with a 2 second delay a 0.5 second frame adds 0.25.
		if(bMagicDelay == false) {
			iFirstAttackNowTime = iFirstAttackNowTime + (Time.deltaTime / fFirstAttackDelayTime);
			TransProgressBar_FA.GetComponent<UISlider>().sliderValue = iFirstAttackNowTime;
			
			// The glow turns on while the bar reads from 0.9 to 0.98, and the bar stops once it
			// reads from 0.99 to 1.0.
			if(TransProgressBar_FA.GetComponent<UISlider>().sliderValue >= 0.9f && TransProgressBar_FA.GetComponent<UISlider>().sliderValue <= 0.98f) {
				TransProgressBar_FA_Effect.gameObject.SetActive(true);
			}
			
			if(TransProgressBar_FA.GetComponent<UISlider>().sliderValue >= 0.99f && TransProgressBar_FA.GetComponent<UISlider>().sliderValue <= 1.0f) {
				bMagicDelay = true;
			}
		}
	}

	/* 기본 데미지 계산식 ! */
	/* 크리티컬 적용 최대 대미지 */
	
	public BattleManager.AttackInfo GetMaxCriticalTotalAttack(CardAniObject scDefender , float fCriticalSuccessRate , float fCriticalDamageRate)
	{
		BattleManager.AttackInfo stAttackInfo = new BattleManager.AttackInfo();
		int iDamageBase = (int)ArmyBufferManager.instance.OnBattleAttack(gameObject , scDefender);
		
		int iElasticRatio = (int)(fCriticalSuccessRate * 10000);
		int iPossible = Random.Range(0, 10000);
		if(iPossible < iElasticRatio) {
			stAttackInfo.bCritical = true;
		}
		else {
			stAttackInfo.bCritical = false;
		}

		if(stAttackInfo.bCritical) {
			stAttackInfo.iDamage = (int)(iDamageBase * fCriticalDamageRate);
		}
		else {
			stAttackInfo.iDamage = iDamageBase;
		}

		return stAttackInfo;
	}
	
	/// <summary>
	/// Works out the damage this card deals to scDefender, including the critical roll and the
	/// low-HP bonus. The defender's defense is applied later, in SetDamageOnCreate.
	/// </summary>
	public BattleManager.AttackInfo GetTotalAttack(CardAniObject scDefender) {
		BattleManager.AttackInfo stAttackInfo = new BattleManager.AttackInfo();
		
		int iDamageBase = (int)ArmyBufferManager.instance.OnBattleAttack(gameObject , scDefender);
		
		if(stUnitInfo.iAttackCrit > 0) {
			int iApponentElastic = scDefender.GetUnitInfo().iElasticity;

			// Critical chance out of 10000 is this card's crit minus the defender's elasticity,
			// capped at 7000 (70%). For example, crit 3000 against elasticity 1000 gives 2000, a
			// 20% chance; zero or less never crits.
			int iElasticRatio = Mathf.Min(stUnitInfo.iAttackCrit - iApponentElastic , 7000);

			int iPossible = Random.Range(0, 10000);
			if(iPossible < iElasticRatio) {
				stAttackInfo.bCritical = true;			
			}	
			else {
				stAttackInfo.bCritical = false;
			}
		}
		else {
			stAttackInfo.bCritical = false;
		}

		if(stAttackInfo.bCritical) {
			// A critical multiplies base damage by the side's critical rate from
			// ArmyBufferManager.
			stAttackInfo.iDamage = (int)(iDamageBase * ArmyBufferManager.instance.GetCriticalRate(eForceState));
		}
		else {
			stAttackInfo.iDamage = iDamageBase;
		}
		
		// Below half the static max HP, damage goes up by 1% per point of BattleManager's
		// adrenaline value. For example, 100 damage with a value of 20 becomes 120.
		if((iStaticMaxHP * 0.5f) > iNowHP) {
			stAttackInfo.iDamage = (int)(stAttackInfo.iDamage * (1.0f + (0.01f * BattleManager.instance.GetMeAdrenalinDamageValue)));
		}

		return stAttackInfo;
	}
	
	/// <summary>
	/// Units standing, rounded up. For example, 250 HP at 100 per unit gives 3. It relies on
	/// fBaseUnitHP, which InitUnitInfoCreate sets.
	/// </summary>
	public int GetNowUnitNumber() {
		float fTemp = iNowHP / fBaseUnitHP;
		int iUnitNumber = Mathf.CeilToInt(fTemp);
	
		return iUnitNumber;
	}
	
	/// <summary>
	/// Marks the card dead at zero HP without touching its visuals.
	/// </summary>
	private void SetDeadOnCreate() {
		iNowHP = 0;
		bDead = true;
	}
	
	/// <summary>
	/// Subtracts reflected damage and adds it to the total, overkill included; no anger is added.
	/// </summary>
	public void SetMirroDamageOnCreate(int iMirrorDamage) {
		iNowHP = iNowHP - iMirrorDamage;
		iTotalDamage = iTotalDamage + iMirrorDamage;
		
		if(iNowHP <= 0) {
			SetDeadOnCreate();
		}
	}
	
	/// <summary>
	/// Magic damage is reduced by the fraction stored in fMagicRes. For example, 200 damage with
	/// 0.25 resist deals 150. The resulting value is returned even when it is more than the HP
	/// left.
	/// </summary>
	public int SetMagicDamageOnCreate(int iMagicDamage) {
		int iRealMagicDamage = (int)(iMagicDamage * (1.0f - stUnitInfo.fMagicRes));
		
		// Only the HP actually removed is counted. Here total + real - (real - HP) comes to total
		// + HP, so with 50 HP left and 80 damage, 50 is added.
		if(iNowHP < iRealMagicDamage) {
			iTotalDamage = iTotalDamage + iRealMagicDamage - (iRealMagicDamage - iNowHP);
		}
		else {
			iTotalDamage = iTotalDamage + iRealMagicDamage;
		}

		iNowHP = iNowHP - iRealMagicDamage;
		
		if(iNowHP <= 0) {
			SetDeadOnCreate();
		}

		// Normal anger is added for the card's side even when the damage is zero.
		if(eForceState == BattleManager.FORCE_STATE.ME) {
			BattleManager.instance.AddAngerMe(SettingManager.instance.m_iNormalAnger);
		}
		else {
			BattleManager.instance.AddAngerEnemy(SettingManager.instance.m_iNormalAnger);
		}
		
		return iRealMagicDamage;
	}

	/// <summary>
	/// Physical skill damage is reduced by defense and then scaled. For example, 200 with defense
	/// 0.25 gives 150, and with fMultiDamage 1.5 gives 225. Zero or negative damage is reported as
	/// 0 and leaves HP and anger unchanged.
	/// </summary>
	public int SetActiveSkillDamageOnCreate(BattleManager.AttackInfo stAttackInfo , float fMultiDamage = 1.0f) {
		int iRealDamage = (int)(stAttackInfo.iDamage * (1.0f - stUnitInfo.fDefense));
		iRealDamage = (int)(iRealDamage * fMultiDamage);

		if(iRealDamage <= 0) {
			iRealDamage = 0;
		}
		else {
			iNowHP = iNowHP - iRealDamage;
			
			iTotalDamage = iTotalDamage + iRealDamage;

			if(iNowHP <= 0) {
				SetDeadOnCreate();
			}

			if(eForceState == BattleManager.FORCE_STATE.ME) {
				BattleManager.instance.AddAngerMe(SettingManager.instance.m_iSpecialAnger);
			}
			else {
				BattleManager.instance.AddAngerEnemy(SettingManager.instance.m_iSpecialAnger);
			}
		}

		return iRealDamage;
	}
	
	/// <summary>
	/// Same as SetActiveSkillDamageOnCreate, but the spell value is reduced by magic resist instead
	/// of defense.
	/// </summary>
	public int SetActiveSkillSpellDamageOnCreate(int iOpenseAllSpell , float fMultiDamage = 1.0f) {
		int iRealDamage = (int)(iOpenseAllSpell * (1.0f - stUnitInfo.fMagicRes));
		iRealDamage = (int)(iRealDamage * fMultiDamage);
		
		if(iRealDamage <= 0) {
			iRealDamage = 0;
		}
		else {
			iNowHP = iNowHP - iRealDamage;
			
			iTotalDamage = iTotalDamage + iRealDamage;

			if(iNowHP <= 0) {
				SetDeadOnCreate();
			}
			
			if(eForceState == BattleManager.FORCE_STATE.ME) {
				BattleManager.instance.AddAngerMe(SettingManager.instance.m_iSpecialAnger);
			}
			else {
				BattleManager.instance.AddAngerEnemy(SettingManager.instance.m_iSpecialAnger);
			}
		}

		return iRealDamage;
	}
	
	/// <summary>
	/// Fixed damage ignores defense and resist. It always adds special anger, even when the damage
	/// is zero.
	/// </summary>
	public int SetActiveSkillFixedDamageOnCreate(int iFixedDamage) {
		iNowHP = iNowHP - iFixedDamage;
		
		iTotalDamage = iTotalDamage + iFixedDamage;
		
		if(iNowHP <= 0) {
			SetDeadOnCreate();
		}
		
		if(eForceState == BattleManager.FORCE_STATE.ME) {
			BattleManager.instance.AddAngerMe(SettingManager.instance.m_iSpecialAnger);
		}
		else {
			BattleManager.instance.AddAngerEnemy(SettingManager.instance.m_iSpecialAnger);
		}
		
		return iFixedDamage;
	}

	/// <summary>
	/// Settles a normal attack against this card: a dodge roll first, then defense. It returns the
	/// damage and which hit animation to play.
	/// </summary>
	public BattleManager.DamageInfo SetDamageOnCreate(BattleManager.AttackInfo stAttackInfo , CardAniObject scAttacker) {
		BattleManager.DamageInfo stDamageInfo = new BattleManager.DamageInfo();
		bool bMiss = false;

		// 명중 회피 수식.
		int iAvoidValue = stUnitInfo.iAvoid - scAttacker.GetUnitInfo().iAccuracy;
		// Miss chance out of 10000 is this card's avoid minus the attacker's accuracy, capped at
		// 5000 (50%). For example, avoid 3000 against accuracy 1000 gives 2000, a 20% miss chance.
		// A difference of zero or less never misses.
		if(iAvoidValue > 0) {
			int iCriticalValue = Mathf.Min(iAvoidValue, 5000);

			int iPossible = Random.Range(0, 10000);
			if(iPossible < iCriticalValue) {
				bMiss = true;
			}
			else {
				bMiss = false;
			}
		}
		else {
			bMiss = false;
		}
		
		if(bMiss) {
			stDamageInfo.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.AVOID;
			stDamageInfo.iDamage = 0;
		}
		else {
			// Defense is a fraction taken off. For example, 200 attack with defense 0.25 deals
			// 150.
			int iRealDamage = (int)(stAttackInfo.iDamage * (1.0f - stUnitInfo.fDefense));
			if(iRealDamage <= 0) {
				stDamageInfo.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.NORMAL;
				iRealDamage = 0;
			}
			else {
				iNowHP = iNowHP - iRealDamage;

				iTotalDamage = iTotalDamage + iRealDamage;
				if(iNowHP <= 0) {
					SetDeadOnCreate();
				}
				
				// A critical hit gives the hit side special anger and the critical animation;
				// other hits give normal anger.
				if(stAttackInfo.bCritical) {
					stDamageInfo.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.CRITICAL;

					if(eForceState == BattleManager.FORCE_STATE.ME) {
						BattleManager.instance.AddAngerMe(SettingManager.instance.m_iSpecialAnger);
					}
					else {
						BattleManager.instance.AddAngerEnemy(SettingManager.instance.m_iSpecialAnger);
					}
				}
				else {
					stDamageInfo.eDamageAnimationType = BattleManager.DAMAGE_ANIMATION_TYPE.NORMAL;

					if(eForceState == BattleManager.FORCE_STATE.ME) {
						BattleManager.instance.AddAngerMe(SettingManager.instance.m_iNormalAnger);
					}
					else {
						BattleManager.instance.AddAngerEnemy(SettingManager.instance.m_iNormalAnger);
					}
				}
			}

			stDamageInfo.iDamage = iRealDamage;
		}

		return stDamageInfo;
	}

	/// <summary>
	/// Adds HP and returns the amount actually healed once capped at max HP. When HP already stood
	/// above the cap, the returned amount is clamped to 0 rather than going negative.
	/// </summary>
	public int SetHealingOnBattlePlayer(int iAddHP) {
		iNowHP = iNowHP + iAddHP;
		
		// 만빵 차면 반환할 iAddHP = iAddHp - (iNowHP - iMaxlHP)
		// ex : MaxHP : 300 NowHP : 290            AddHP : 20
		// 반환할  20 - ((290 + 20) - 300(MaxHP) )
		// == * 300 - 290 == 10  회복시킨 수치는 10!!!!
		if(iNowHP > iMaxlHP) {
			iAddHP = iAddHP - (iNowHP - iMaxlHP);
			if(iAddHP < 0) {
				iAddHP = 0;
			}
			iNowHP = iMaxlHP;
		}
		
		return iAddHP;
	}
	
	/// <summary>
	/// Applies damage and, on death, updates the visuals. A negative amount heals, but only up to
	/// the max HP.
	/// </summary>
	public void SetDamageOnBattlePlayer(int iDamage) {
		iNowHP = iNowHP - iDamage;

		if(iNowHP > iMaxlHP) {
			iNowHP = iMaxlHP;
		}		
		
		if(iNowHP <= 0) {
			iNowHP = 0;
			bDead = true;
		}

		// On death the first-attack bar is stopped, the death sound plays, and the HP and
		// unit-count nodes are hidden. The unit art is then swapped for the dead-card image.
		if(bDead) {
			OffFSProgressBar();

			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_DIE , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			if(eForceState == BattleManager.FORCE_STATE.ENEMY) {
				// A reward drop appears only for enemies in stage, stage event or hero battles. It
				// also needs a node index other than 0 and a reward flagged on this card.
				if(	(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE) ||
					(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT) ||
					(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)) {
				
					if(UserManager.instance.GetNowNodeIdx() != 0) {
						if(bReward) {
    						DropSystem();						
						}
					}
				}
			}
			
			Transform[] transChildArray;
			transChildArray = gameObject.GetComponentsInChildren<Transform>();

			foreach(Transform transChild in transChildArray) {
				if(transChild.name == "HP_(F)") {
					transChild.gameObject.SetActive(false);
				}
				if(transChild.name == "info_x_man") {
					transChild.gameObject.SetActive(false);
				}
			}
		
			objCard.SetActive(false);
			objDeadCard.SetActive(true);
		}
	}
	
	//*********************************
	private void DropSystem() {
		if(	(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE) ||
					(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT) ||
					(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)) {
			if((stReward.iRewardType == 1) || (stReward.iRewardType == 3)) {			
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_DROPBOX , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

				Vector3 vPosition = new Vector3(0.0f , 0.0f , 0.0001f);
				Quaternion vRotation = Quaternion.Euler(-30.0f , 180.0f , 0.0f);
				
				int iGoldRot = 30;
				// 30 - 60 gives -30, so the icon turns the opposite way from its parent rotation.
				int iManaGemRot = iGoldRot - (iGoldRot * 2);
				
				GameObject objTemp = Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Battle_jump") as GameObject;
				GameObject objGameObject = (GameObject)Instantiate(objTemp , vPosition , vRotation);
				
				Transform[] transChildArray;
				transChildArray = objGameObject.GetComponentsInChildren<Transform>();

				foreach(Transform transChild in transChildArray) {
					if(transChild.name == "harvest_icon_jump") {

						// The number picked here chooses which of the named jump clips the icon
						// plays.
						int iMoveAni = Random.Range(1 , 3);
						if(iMoveAni == 1) {
							transChild.animation.Play("harvest_icon_jump_1");
						}
						else if(iMoveAni == 2) {
							transChild.animation.Play("harvest_icon_jump_2");
						}
						else {
							transChild.animation.Play("harvest_icon_jump_3");
						}
					}
				
					// Sweep Complate + Dorp
					if(transChild.name == "Rotation") {
						transChild.gameObject.transform.localRotation = Quaternion.Euler(transChild.gameObject.transform.localRotation.x , iGoldRot , transChild.gameObject.transform.localRotation.z);
					}
				
					if(transChild.name == "bt_icon") {
						transChild.gameObject.GetComponent<BattleAniController>().SetGem(100);
						transChild.gameObject.transform.localRotation = Quaternion.Euler(transChild.gameObject.transform.localRotation.x , iManaGemRot , transChild.gameObject.transform.localRotation.z);
					}
				
					if(transChild.name == "position") {
						//----------------------------------------------------
						GameObject objTemp2 = Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Icon_All") as GameObject;
						GameObject objGameObject2 = (GameObject)Instantiate(objTemp2 , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
						
						objGameObject2.transform.parent = transChild.transform;
						objGameObject2.transform.localPosition = objTemp2.transform.localPosition;
						objGameObject2.transform.localRotation = objTemp2.transform.localRotation;
						objGameObject2.transform.localScale = objTemp2.transform.localScale;
												
						objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(1);
					}
				}
				
				// The drop is parented to the card's parent rather than the card, so it is not
				// hidden along with the dead card.
				objGameObject.transform.parent = gameObject.transform.parent.gameObject.transform;
				objGameObject.transform.localPosition = objTemp.transform.localPosition;
				objGameObject.transform.localScale = objTemp.transform.localScale;
				StartCoroutine(Harvest_Fade_Coin(objGameObject));
				
				WinLose_Controller.instance.Set_Middle_Setting(stReward);
				
				// The delay is scaled by the time scale; at timeScale 2 the argument is 9.0.
				Destroy(objGameObject , 4.5f * Time.timeScale);
				
				objDropItem.Add(objGameObject);
			}
			else if((stReward.iRewardType == 20) || (stReward.iRewardType == 21)) {
				// Picks 1 to 6, with 6 changed to 11, so the Rotation node turns 30, 60, 90, 120,
				// 150 or 330 degrees. The icon turns by the negative of that.
				int iRanDom = Random.Range(1 , 7);
				if(iRanDom == 6) {
					iRanDom = 11;
				}
				
				int iRotAngle = iRanDom * 30;
				int iRotAngle2 = iRotAngle - (iRotAngle * 2);
				
				Vector3 vPosition = new Vector3(0.0f , 0.0f , 0.0001f);
				Quaternion vRotation = Quaternion.Euler(-30.0f , 180.0f , 0.0f);
				
				GameObject objTemp = Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Battle_jump") as GameObject;
				GameObject objGameObject = (GameObject)Instantiate(objTemp , vPosition , vRotation) as GameObject;
					if(stReward.iRewardType == 20) Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_DROPBOX , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				Transform[] transChildArray;
				transChildArray = objGameObject.GetComponentsInChildren<Transform>();
				
				foreach(Transform transChild in transChildArray) {
					if(transChild.name == "harvest_icon_jump") {

						int iMoveAni = Random.Range(1 , 3);
						if(iMoveAni == 1) {
							transChild.animation.Play("harvest_icon_jump_1");
						}
						else if(iMoveAni == 2) {
							transChild.animation.Play("harvest_icon_jump_2");
						}
						else {
							transChild.animation.Play("harvest_icon_jump_3");
						}
					}
				
					// Sweep Complate + Dorp
					if(transChild.name == "Rotation") {
						transChild.gameObject.transform.localRotation = Quaternion.Euler(transChild.gameObject.transform.localRotation.x , iRotAngle , transChild.gameObject.transform.localRotation.z);
					}
					
					if(transChild.name == "bt_icon") {
						transChild.gameObject.GetComponent<BattleAniController>().SetGem(100);
						transChild.gameObject.transform.localRotation = Quaternion.Euler(transChild.gameObject.transform.localRotation.x , iRotAngle2 , transChild.gameObject.transform.localRotation.z);
					}
				
					if(transChild.name == "position") {
						//----------------------------------------------------
						GameObject objTemp2 = Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Icon_All") as GameObject;
						GameObject objGameObject2 = (GameObject)Instantiate(objTemp2 , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
						
						objGameObject2.transform.parent = transChild.transform;
						objGameObject2.transform.localPosition = objTemp2.transform.localPosition;
						objGameObject2.transform.localRotation = objTemp2.transform.localRotation;
						objGameObject2.transform.localScale = objTemp2.transform.localScale;
						
						if(stReward.iRewardType == 20) {
							// Item ids above the setting's cut number are looked up in the
							// drop-item cache; others are looked up in the use-item table.
							if(stReward.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
							{
								ItemManager.DropItemTable stItemInfo = ItemManager.instance.FindDropItemCacheInfo(stReward.item.iStaticItemId);
								// Rank picks the box: rank 1 gives box 1, ranks 2 and 3 box 2,
								// rank 4 box 3, and ranks 5 and 6 box 4. Other ranks set no box.
								if(stItemInfo.iItemRank == 1) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(1);
								}
								if(stItemInfo.iItemRank == 2) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(2);
								}
								if(stItemInfo.iItemRank == 3) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(2);
								}
								if(stItemInfo.iItemRank == 4) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(3);
								}
								if(stItemInfo.iItemRank == 5) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(4);
								}
								if(stItemInfo.iItemRank == 6) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(4);
								}
							}
							else 
							{
								UseItemTable stItemInfo = TableManager.instance.GetUseItemTableOnStaticId(stReward.item.iStaticItemId);
								if(stItemInfo.iItemRank == 1) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(1);
								}
								if(stItemInfo.iItemRank == 2) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(2);
								}
								if(stItemInfo.iItemRank == 3) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(2);
								}
								if(stItemInfo.iItemRank == 4) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(3);
								}
								if(stItemInfo.iItemRank == 5) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(4);
								}
								if(stItemInfo.iItemRank == 6) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(4);
								}
							}
						}
						else if (stReward.iRewardType == 21) {
							UnitTable stUnitInfo =  TableManager.instance.GetUnitTableOnStaticId(stReward.unit.iStaticUnitId);
							
							// A regular unit gives box 6. Hero grades 1 and 2 give box 5, 3 and 4
							// box 6, 5 and 6 box 7, and 7 to 10 box 8.
							if(stUnitInfo.bHero == 0) {
								objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(6);
							}
							
							if(stUnitInfo.bHero == 1) {
								if(stUnitInfo.iHeroGrade == 1) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(5);
								}
								if(stUnitInfo.iHeroGrade == 2) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(5);
								}
								if(stUnitInfo.iHeroGrade == 3) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(6);
								}
								if(stUnitInfo.iHeroGrade == 4) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(6);
								}
								if(stUnitInfo.iHeroGrade == 5) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(7);
								}
								if(stUnitInfo.iHeroGrade == 6) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(7);
								}
								if(stUnitInfo.iHeroGrade == 7) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(8);
								}
								if(stUnitInfo.iHeroGrade == 8) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(8);
								}
								if(stUnitInfo.iHeroGrade == 9) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(8);
								}
								if(stUnitInfo.iHeroGrade == 10) {
									objGameObject2.GetComponent<Battle_Drop_Box>().SetViewBox(8);
								}	
							}
						}
						//----------------------------------------------------
					}
				}
				
				objGameObject.transform.parent = gameObject.transform.parent.gameObject.transform;
				objGameObject.transform.localPosition = objTemp.transform.localPosition;
				objGameObject.transform.localScale = objTemp.transform.localScale;

				StartCoroutine(Harvest_Fade(objGameObject));
				
				WinLose_Controller.instance.Set_Middle_Setting(stReward);
				objDropItem.Add(objGameObject);
				Destroy(objGameObject , 4.5f * Time.timeScale);
			}
		}
		else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_TUTORIAL)
		{
			int iRanDom = Random.Range(1 , 7);
			if(iRanDom == 6) {
				iRanDom = 11;
			}

			int iRotAngle = iRanDom * 30;
			int iRotAngle2 = iRotAngle - (iRotAngle * 2);

			Vector3 vPosition = new Vector3(0.0f , 0.0f , 0.0001f);
			Quaternion vRotation = Quaternion.Euler(-30.0f , 180.0f , 0.0f);

			GameObject objTemp = Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Battle_jump") as GameObject;
			GameObject objGameObject = (GameObject)Instantiate(objTemp , vPosition , vRotation) as GameObject;

			Transform[] transChildArray;
			transChildArray = objGameObject.GetComponentsInChildren<Transform>();

			foreach(Transform transChild in transChildArray) {
				if(transChild.name == "harvest_icon_jump") {

					int iMoveAni = Random.Range(1 , 3);
					if(iMoveAni == 1) {
						transChild.animation.Play("harvest_icon_jump_1");
					}
					else if(iMoveAni == 2) {
						transChild.animation.Play("harvest_icon_jump_2");
					}
					else {
						transChild.animation.Play("harvest_icon_jump_3");
					}		
				}
				
				// Sweep Complate + Dorp
				if(transChild.name == "Rotation") {
					transChild.gameObject.transform.localRotation = Quaternion.Euler(transChild.gameObject.transform.localRotation.x , iRotAngle , transChild.gameObject.transform.localRotation.z);
				}

				if(transChild.name == "bt_icon") {
					transChild.gameObject.GetComponent<BattleAniController>().SetGem(100);
					transChild.gameObject.transform.localRotation = Quaternion.Euler(transChild.gameObject.transform.localRotation.x , iRotAngle2 , transChild.gameObject.transform.localRotation.z);
				}

				if(transChild.name == "position") {
					//----------------------------------------------------
					GameObject objTemp2 = Resources.Load("Prefab/UI/harvest_Icon/Battle/harvest_Icon_All") as GameObject;
					GameObject objGameObject2 = (GameObject)Instantiate(objTemp2 , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
					
					objGameObject2.transform.parent = transChild.transform;
					objGameObject2.transform.localPosition = objTemp2.transform.localPosition;
					objGameObject2.transform.localRotation = objTemp2.transform.localRotation;
					objGameObject2.transform.localScale = objTemp2.transform.localScale;
					
					Transform[] transChildArray2;
					transChildArray2 = objGameObject2.GetComponentsInChildren<Transform>();
					
					foreach(Transform transChild2 in transChildArray2) {

						if(transChild2.name == "jewel") {
							GameObject objTemp3 = Resources.Load("Prefab/UI/Icon_jewel") as GameObject;
							GameObject objGameObject3 = (GameObject)Instantiate(objTemp3 , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;

							objGameObject3.transform.parent = transChild2.transform;
							objGameObject3.transform.localPosition = objTemp3.transform.localPosition;
							objGameObject3.transform.localRotation = objTemp3.transform.localRotation;
							objGameObject3.transform.localScale = objTemp3.transform.localScale;
							
							// The "d2" format gives names jewel_01 to jewel_12. Every one is
							// hidden except the one whose number equals WinLose_Controller's
							// m_Reward_Jewel_Morth.
							for(int i=0; i<12; i++) 
							{
								Transform[] transChildArray3;
								transChildArray3 = objGameObject3.GetComponentsInChildren<Transform>();
								
								foreach(Transform transChild3 in transChildArray3) {
									if(transChild3.name == "jewel_" + (i + 1).ToString("d2") && ((i+1) != WinLose_Controller.instance.m_Reward_Jewel_Morth)) {
										transChild3.gameObject.SetActive(false);
									}
								}
							}
						}
					
						if(transChild2.name == "harvest_Box_fade") {
							transChild2.gameObject.SetActive(false);
						}
						
						// The tutorial drop shows only the jewel, so the box fade, gem and mana
						// nodes are hidden.
						if(transChild2.name == "Gem" || transChild2.name == "Mana") {
							transChild2.gameObject.SetActive(false);
						}
					}
				}
			}
			
			objGameObject.transform.parent = gameObject.transform.parent;
			objGameObject.transform.localPosition = objTemp.transform.localPosition;
			objGameObject.transform.localScale = objTemp.transform.localScale;

			StartCoroutine(Harvest_Fade(objGameObject));
			
			objDropItem.Add(objGameObject);
			Destroy(objGameObject , 4.5f * Time.timeScale);
		}
	}
	
	/// <summary>
	/// Every drop object that DropSystem spawns, so that Destroy_Battle_Drop_Item can remove those
	/// still showing.
	/// </summary>
	ArrayList objDropItem = new ArrayList();

	/// <summary>
	/// Destroys each tracked drop and empties the list.
	/// </summary>
	public void Destroy_Battle_Drop_Item() {
		foreach(GameObject obj in objDropItem) 
		{
			Destroy(obj);
		}
		objDropItem.Clear();
	}
	
	/// <summary>
	/// After 3.5 times the time scale in seconds, plays the fade animation on the drop's
	/// "harvest_Icon_fade" node.
	/// </summary>
	IEnumerator Harvest_Fade_Coin (GameObject obj){
		yield return new WaitForSeconds(3.5f * Time.timeScale);
		
		if(obj.gameObject != null) {
			Transform[] transChildArray;
			transChildArray = obj.GetComponentsInChildren<Transform>();
			
			foreach(Transform transChild in transChildArray) {
				if(transChild.name == "harvest_Icon_fade") {
					transChild.gameObject.animation.Play();
				}
			}
		}
	}

	/// <summary>
	/// Same timing as Harvest_Fade_Coin, but fades by enabling the node's TweenAlpha component
	/// instead of playing an animation.
	/// </summary>
	IEnumerator Harvest_Fade (GameObject obj){
		yield return new WaitForSeconds(3.5f * Time.timeScale);
		
		if(obj.gameObject != null) {
			Transform[] transChildArray;
			transChildArray = obj.GetComponentsInChildren<Transform>();
			
			foreach(Transform transChild in transChildArray) {
				if(transChild.name == "harvest_Icon_fade") {
					transChild.gameObject.GetComponent<TweenAlpha>().enabled = true;
				}
			}
		}
	}
	
	//***************************************

	public BattleManager.FORCE_STATE GetCardForce() {
		return eForceState;
	}
	
	/// <summary>
	/// Spawns a motion blur at the card's position, turned 180 degrees about Y for enemies, and
	/// destroys it after 3 seconds.
	/// </summary>
	public void AttackEffect(ArmyManager.UNIT_BATTLE_TYPE eUnitiBattleType) {
	
		/* 모션 블러 생성 */
		GameObject objEffect;
		if(eForceState == BattleManager.FORCE_STATE.ME) {
			objEffect = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.EFFECT_MOTIONBLUR) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
			objEffect.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
		}
		else {
			objEffect = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.EFFECT_MOTIONBLUR) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 180.0f , 0.0f)) as GameObject;
			objEffect.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
		}
		
		Destroy(objEffect , 3.0f);
	}

	public void AttackAction(ArmyManager.UNIT_BATTLE_TYPE eUnitiBattleType) {
		// Unknown battle types fall through to the ground attack animation.
		switch(eUnitiBattleType)
		{
			case ArmyManager.UNIT_BATTLE_TYPE.GROUND_UNIT :
			default:
				DoPlay(CardAniObject.ANI_TYPE.GROUNDATTACK);
				break;

			case ArmyManager.UNIT_BATTLE_TYPE.RANGE_UNIT :
				DoPlay(CardAniObject.ANI_TYPE.RANGEATTACK);
				break;

			case ArmyManager.UNIT_BATTLE_TYPE.AIR_UNIT :
				DoPlay(CardAniObject.ANI_TYPE.AIRATTACK);
				break;
		}
	}
	
	public void PlayAction(string strMotionName) {
		// "none" means no motion is set, and nothing plays.
		if(strMotionName == "none") {
			return;
		}
		
		this.animation.Play(strMotionName);
	}
	
	public void PlayReadyEffect(string strEffectName) {
		if(strEffectName == "none") {
			return;
		}

		// Loads the ready effect from the Ready_Effect prefab folder by name; "none" skips it.
		CreatePlayEffect("Prefab/Battle_Effect/Ready_Effect/" + strEffectName);
	}
	
	public void PlaySkillEffcet(string strEffectName) {
		if(strEffectName == "none") {
			return;
		}

		CreatePlayEffect("Prefab/Battle_Effect/Skill_Effect/" + strEffectName);
	}
	
	public void PlayCharEffect(string strEffectName) {
		if(strEffectName == "none") {
			return;
		}

		CreateCharEffect("Prefab/Battle_Effect/Char_Effect/" + strEffectName);
	}

	/// <summary>
	/// Spawns the effect at z -1, in front of the card. Enemy effects are mirrored with a negative
	/// x scale. These are not destroyed here.
	/// </summary>
	private void CreatePlayEffect(string strEffectName) {
		//Caching Effect
		if(strEffectName == "none") {
			return;
		}

		GameObject objTemp = (GameObject)Instantiate(Resources.Load(strEffectName), new Vector3(this.transform.position.x , this.transform.position.y , -1.0f), Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
		if(eForceState == BattleManager.FORCE_STATE.ME) {
			objTemp.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
		}
		else {
			objTemp.transform.localScale = new Vector3(-0.2f , 0.2f , 0.2f);
		}
	}
	
	/// <summary>
	/// Character effects are never mirrored and are destroyed after 3 seconds.
	/// </summary>
	private void CreateCharEffect(string strCharEffectName) {
		//Caching Effect
		if(strCharEffectName == "none") {
			return;
		}
		
		GameObject objTemp = (GameObject)Instantiate(Resources.Load(strCharEffectName), new Vector3(this.transform.position.x , this.transform.position.y , -1.0f), Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
		objTemp.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
		
		Destroy(objTemp , 3.0f);
	}
	
	/// <summary>
	/// Spawns the visual feedback for a hit based on how the damage resolved. Only a normal hit
	/// also spawns an effect for the attacker's unit type.
	/// </summary>
	public void HitEffect(BattleManager.DAMAGE_ANIMATION_TYPE eDamageAnimationType , ArmyManager.UNIT_BATTLE_TYPE eAttackType) {
		switch(eDamageAnimationType)
		{
			//******************** NORMAL INEERVAL STATE
			case BattleManager.DAMAGE_ANIMATION_TYPE.NORMAL :
			{
				// The white flash is parented to the card, so it follows the card's animation.
				GameObject objTemp = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.WHITECARD) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
				objTemp.transform.parent = transform;
				objTemp.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
				Destroy(objTemp,3.0f);
				
				GameObject objGameObject;
				switch(eAttackType) {
					default :
						break;

					case ArmyManager.UNIT_BATTLE_TYPE.GROUND_UNIT :
						objGameObject = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.GROUND_BEHIT) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
						objGameObject.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
						Destroy(objGameObject, 3.0f);
						break;

					case ArmyManager.UNIT_BATTLE_TYPE.RANGE_UNIT :
						objGameObject = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.RANGE_BEHIT) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
						objGameObject.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
						Destroy(objGameObject, 3.0f);
						break;
						
					case ArmyManager.UNIT_BATTLE_TYPE.AIR_UNIT :
						objGameObject = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.AIR_BEHIT) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
						objGameObject.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
						Destroy(objGameObject, 3.0f);
						break;
				}
			}
			break;
			
			//******************** CRITICAL
			case BattleManager.DAMAGE_ANIMATION_TYPE.CRITICAL :
			{
				// A critical plays its sound and spawns the hit effect, a screen-focus effect and
				// the critical text. The text is at z -7, further toward the camera than the
				// others.
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_CRITICALBEHIT , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

				GameObject objTemp = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.CRITIACL_BEHIT) , new Vector3(this.transform.position.x , this.transform.position.y , -1.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
				objTemp.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
				Destroy(objTemp,3.0f);

				GameObject objBeHitScreenFocus = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectObject(BattleManager.EFFECT_ID.EFFECT_SCREENFOCUS) , new Vector3(this.transform.position.x , this.transform.position.y , -1.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
				objBeHitScreenFocus.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
				Destroy(objBeHitScreenFocus,3.0f);
				
				GameObject objBeHitChar = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectCharObject(BattleManager.EFFECT_CHAR_ID.CRITICAL) , new Vector3(this.transform.position.x , this.transform.position.y , -7.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
				objBeHitChar.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
				Destroy(objBeHitChar,3.0f);
			}
			break;
			
			//******************** AVOID
			case BattleManager.DAMAGE_ANIMATION_TYPE.AVOID :
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MISS , Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

				GameObject objBeHitChar = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectCharObject(BattleManager.EFFECT_CHAR_ID.MISS) , new Vector3(this.transform.position.x , this.transform.position.y , 0.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
				objBeHitChar.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
				Destroy(objBeHitChar,3.0f);
			}
			break;

			//******************** old story
			case BattleManager.DAMAGE_ANIMATION_TYPE.MAGIC :
			{

			}
			break;
			
			case BattleManager.DAMAGE_ANIMATION_TYPE.BUF :
			{

			}
			break;
		}
	}
	
	public void MagicEffect(string strEffectName) {
		// "0" means no magic effect. Enemy effects are mirrored, and each lasts 10 seconds.
		if(strEffectName != "0") {
			GameObject objTemp = (GameObject)Instantiate(BattlePlayerManager.instance.GetEffectMagicDynamic(strEffectName) , new Vector3(this.transform.position.x , this.transform.position.y , -1.0f) , Quaternion.Euler(0.0f , 0.0f , 0.0001f)) as GameObject;
			if(eForceState == BattleManager.FORCE_STATE.ME) {
				objTemp.transform.localScale = new Vector3(0.2f , 0.2f , 0.2f);
			}
			else {
				objTemp.transform.localScale = new Vector3(-0.2f , 0.2f , 0.2f);
			}
			Destroy(objTemp , 10.0f);
		}
	}
	
	/// <summary>
	/// Turns a damage result into a hit animation through DoPlay. Damage types with no case play
	/// nothing.
	/// </summary>
	public void HitAction(BattleManager.DAMAGE_ANIMATION_TYPE eDamageAnimationType) {
		switch(eDamageAnimationType)
		{
			//******************** NORMAL INEERVAL STATE
			case BattleManager.DAMAGE_ANIMATION_TYPE.NORMAL :
				DoPlay(CardAniObject.ANI_TYPE.BEHIT);
				break;

			//******************** CRITICAL
			case BattleManager.DAMAGE_ANIMATION_TYPE.CRITICAL :
				DoPlay(CardAniObject.ANI_TYPE.CRITICALBEHIT);
				break;

			//******************** old story
			case BattleManager.DAMAGE_ANIMATION_TYPE.MAGIC :
				DoPlay(CardAniObject.ANI_TYPE.MAGICBEHIT);
				break;
			
			case BattleManager.DAMAGE_ANIMATION_TYPE.BUF :
				DoPlay(CardAniObject.ANI_TYPE.BUFF);
				break;
				
			case BattleManager.DAMAGE_ANIMATION_TYPE.RETREAT :
				DoPlay(CardAniObject.ANI_TYPE.RETREAT);
				break;

			//******************** AVOID
			case BattleManager.DAMAGE_ANIMATION_TYPE.AVOID :
				DoPlay(CardAniObject.ANI_TYPE.MISS);
				break;
		}
	}

	/// <summary>
	/// Each animation type is played as a fixed clip name on the card's Animation component, and
	/// those clips must exist on it.
	/// </summary>
	public void DoPlay(ANI_TYPE eAniType) {
		switch(eAniType) {
			case ANI_TYPE.IDLE :
				Play_Idle();
				break;
				
			case ANI_TYPE.WARREADY :
				Play_WarReady();
				break;
				
			case ANI_TYPE.GROUNDATTACK 	:
				Play_GroundAttack();
				break;

			case ANI_TYPE.RANGEATTACK :
				Play_RangeAttack();
				break;
				
			case ANI_TYPE.AIRATTACK 	:
				Play_AirAttack();
				break;
				
			case ANI_TYPE.BEHIT :
				Play_BeHit();
				break;

			case ANI_TYPE.CRITICALBEHIT :
				Play_BeHitCritical();
				break;
				
			case ANI_TYPE.MAGICBEHIT :
				Play_BeHitMagic();
				break;
				
			case ANI_TYPE.BUFF :
				Play_Buff();
				break;
				
			case ANI_TYPE.RETREAT :
				Play_Retreat();
				break;
				
			case ANI_TYPE.MISS :
				Play_BeHitMiss();
				break;
				
			default:
				break;
		}
	}
	
	public void Play_Idle() {
		animation.Play("0_Ani_Idle");
	}
	
	public void Play_WarReady() {
		animation.Play("1_Ani_WarReady");
	}
	
	public void Play_GroundAttack () {
		animation.Play("2_Ani_GroundAttack");
	}
	
	public void Play_RangeAttack () {
		animation.Play("3_Ani_RangeAttack");
	}
	
	public void Play_AirAttack() {
		animation.Play("4_Ani_AirAttack");
	}
	
	public void Play_BeHit () {
		animation.Play("5_Ani_BeHit");
	}
	
	public void Play_BeHitMagic () {
		animation.Play("6_Ani_BeHit_Magic");
	}
	
	public void Play_BeHitCritical () {
		animation.Play("7_Ani_BeHit_Critical");
	}
	
	public void Play_BeHitMiss () {
		animation.Play("8_Ani_BeHit_Miss");
	}
	
	public void Play_Buff () {
		animation.Play("9_Ani_buff");
	}
	
	public void Play_Retreat () {
		animation.Play("10_Ani_Retreat");
	}
	
	//---------------------------
	public void Play_20_m_Attack () {
		animation.Play("20_m_Attack");
	}

	public void Play_21_m_MagicAttack () {
		animation.Play("21_m_MagicAttack");
	}

	public void Play_22_m_BeHit () {
		animation.Play("22_m_BeHit");
	}
	
	public void Play_23_m_MagicBeHit () {
		animation.Play("23_m_MagicBeHit");
	}
	
	public void Play_24_m_Buff () {
		animation.Play("24_m_Buff");
	}

	public void Play_25_m_Ready () {
		animation.Play("25_m_Ready");
	}
}
