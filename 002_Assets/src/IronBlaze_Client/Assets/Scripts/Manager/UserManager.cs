/*
 * Holds the logged-in player's account state for the whole session in one persistent component.
 * That state covers currency, energy, level and other counters in a UserDto, battle stats in a
 * UserBattleInfo, a copy of the server's story progress, login keys and profile images. The
 * instance property finds or creates the single object, and Awake keeps it alive across scene
 * loads. Server time is estimated from a server timestamp plus local time elapsed since start, and
 * that estimate drives the energy countdown. Client building ids come from a counter that is kept
 * above the highest id the server reports.
 */
using UnityEngine;
using System;
using JsonFx.Json;
public class UserManager : MonoBehaviour
{
	/// <summary>
	/// Values start at 1, so a status of 0 matches no member.
	/// </summary>
	public enum USER_BATTLE_STATUS //경쟁 상태
	{
		USER_STATUS_NORMAL = 1,//일반
		USER_STATUS_PROTECTION = 2,//방어무적
		USER_STATUS_DOOMSDAY = 3,//파괴됨
		USER_STATUS_COLLAPSE = 4,//붕괴중
		USER_STATUS_TRANSPARENT = 5,//군사력보호
	}
	public class UserDto{
		public int iUserCoin;
		public int iUserGem;
		public int iUserEnergy;
		public int iUserAddMaxEnergy;
		public long lNextToAddEnergyTime;
		public int iUserExpansionCount;
		public int iUserLevel;
		public int iUserExp;
		public int iMaxUnitsNumber;
		public int iTotalUnitsNumber;
		public int iLastClientBuildingId;
		public int iEquipMagicSlotNumber;
		public int iBusinessBuildingCount;
		public int iFarmBuildingCount;
		public int iManaCrystalBuildingCount;
		public int iPopulBuildingCount;

		//user battle_info
		public int iUserStatus;
		public int iUserStatusEndTime;
		public bool bBattleBoostInfinite;
		public int iBattleBoostExpireTime;

		public string szNickname;
		public int iCoupon; // 리딤쿠폰
		public int iFriendshipPoint; // 친구포인트
		public int iTrophy; // 트로피
		public int iMaterialSlotNumber; //장착가능 재료 수
		public bool isAbleToSetSkill; //스킬 세팅 상태
	}

	public class UserBattleInfo{
		public int iBirthStoneMonth;
		public int iBirthStoneNumber;
		public int iWinningPointInArena;
		public int iWinCountInGround;
		public int iLoseCountInGround;
		public int iPower;
		public int iHp;
		public int iRankingInArena;
		public string szBirthstoneEventTitle = string.Empty;
		public string szBirthstoneEventStartDate = string.Empty;
		public string szBirthstoneEventEndDate = string.Empty;
	}
	
	/// <summary>
	/// Created up front so the Add and Sub methods work before server data arrives; the
	/// UserInfoValue setter replaces the whole object.
	/// </summary>
	private UserDto m_stUserInfo = new UserDto();
	private UserBattleInfo m_stUserBattleInfo = new UserBattleInfo();
	private StoryManager.ScenarioDto m_StoryInfoServer = new StoryManager.ScenarioDto();//서버에 저장된 스토리 데이터
	
	private DateTime m_dtStartTime;
	private string m_strUserKey;
	private string m_strUserName;
	private string m_strLoginKey;
	private long m_lAccountKey;
	private string m_strUserNation;
	private string m_strUserAvataURL;
	
	private long m_lStartServerTime;	
	private long m_lClientBuildId;
	private long m_lUserUID;
	
	private Texture2D m_ImageFlag;
	private Texture2D m_ImageAvata;
	
	private int m_UserMailCount;
	private bool m_CollectionComplete;
    private bool m_NewCollectionUnit;
	
	//---------------------
	
	private static UserManager s_Instance = null;
	/// <summary>
	/// Returns the component already in the scene if there is one, otherwise hosts a new one on a
	/// fresh GameObject named UserManager.
	/// </summary>
	public static UserManager instance
	{
		get
		{
			if(s_Instance == null)
            {
				s_Instance = FindObjectOfType(typeof(UserManager)) as UserManager;
				if (s_Instance == null)
                {
					GameObject go = new GameObject("UserManager");
					s_Instance = go.AddComponent(typeof(UserManager)) as UserManager;
				}	
            }				
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
    {
        // Dropping the static reference makes the next access look the component up again instead
        // of keeping the old one.
        s_Instance = null;
    }
	
	void Awake()
    {
        DontDestroyOnLoad(this);
		
		m_lClientBuildId = 0;
		
		// Default flag and avatar textures, kept until SetFlagImage or SetAvataImage replaces
		// them.
		m_ImageFlag = Resources.Load("Profile/flag_default") as Texture2D;
		m_ImageAvata = Resources.Load("Profile/hub_default_s") as Texture2D;
    }
	
	void Start ()
	{
		// Start runs after Awake, so any key, name, nation or avatar URL set on the component
		// before its first frame is wiped here.
		m_strUserKey = null;
		m_strUserName = null;
		m_strLoginKey = null;
		m_strUserNation = null;
		m_strUserAvataURL = null;
		m_stUserInfo.lNextToAddEnergyTime = 0;
	}
	
	public string UserNation{
		get{return m_strUserNation;}
		set{m_strUserNation = value;}
	}
	
	public string UserAvataURL{
		get{return m_strUserAvataURL;}
		set{m_strUserAvataURL = value;}
	}
	
	public string UserNameValue{
		get{return m_strUserName;}
		set{m_strUserName = value;}
	}
	
	public long UserUIDValue{
		get{return m_lUserUID;}
		set{m_lUserUID = value;}
	}
	
	public long GetClientBuildId()
	{
		// Pre-increment: with the counter at 0 from Awake, the first id handed out is 1, and each
		// later call returns a higher value.
		m_lClientBuildId++;
		return m_lClientBuildId;
	}
	
	public Texture2D GetFlagIamage(){return m_ImageFlag;}
	public Texture2D GetAvataImage(){return m_ImageAvata;}
	
	public void SetFlagImage(Texture2D ImageFlag){
		m_ImageFlag = ImageFlag;
	}
	
	public void SetAvataImage(Texture2D ImageAvata){
		m_ImageAvata = ImageAvata;
	}
	
	public void SetUserKey(long strUserKey){
		m_strUserKey = strUserKey.ToString();
	}
	
	public string GetUserKey(){
		return m_strUserKey;
	}
	
	public void SetLoginKey(string strLoginKey){
		m_strLoginKey = strLoginKey;
	}
	
	public string GetLoginKey(){
		return m_strLoginKey;
	}
	
	public void SetAccountKey(long lAccountKey){
		m_lAccountKey = lAccountKey;
	}	
	
	public long GetAccountKey(){
		return m_lAccountKey;
	}
	
	public void SetStartServerTime(long lTime)
	{
		m_lStartServerTime = lTime;
	}
	
	public long GetStartServerTime(){
		return m_lStartServerTime;
	}
	
	public void SetUserMailCount(int MailCount){
		m_UserMailCount = MailCount;
	}
	
	
	public void SetCollectionComplete(bool bNew, bool bNewUnit){
		m_CollectionComplete = bNew;
        m_NewCollectionUnit = bNewUnit;
	}
	
	public int GetUserMailCount(){
		return m_UserMailCount;
	}
	
	public bool GetCollectionComplete(){
		return m_CollectionComplete;
	}
	
	public bool GetNewCollectionUnit(){
		return m_NewCollectionUnit;
	}

	public int GetUserMaxEnergy()
	{
		// The level table is zero-based, so level 1 reads entry 0 and the level must be at least
		// 1. Example: level 3 with iMaxEnergy 30 and iUserAddMaxEnergy 5 gives 35.
		return UserInfoValue.iUserAddMaxEnergy + TableManager.instance.GetUserLevelTableList()[instance.UserInfoValue.iUserLevel-1].iMaxEnergy;
	}
	
	public UserDto UserInfoValue
	{
		get{ 
			return m_stUserInfo;
		}
		set
		{
			// The counter is only ever raised, never lowered, so new client ids stay above any id
			// the server holds. With the counter at 3 and iLastClientBuildingId at 10, it becomes
			// 10 and the next GetClientBuildId returns 11.
			m_stUserInfo = value;
			if(m_lClientBuildId < m_stUserInfo.iLastClientBuildingId)
			{
				m_lClientBuildId = m_stUserInfo.iLastClientBuildingId;
			}
		}
	}
	
	public void SetScenarioInfoOnServer(StoryManager.ScenarioDto stScenarioDto)//서버에 저장된 scenario 데이타를 따로 보관하도록 한다
    {        
        // Copies the three fields into the held object instead of keeping the caller's reference,
        // so later changes to the argument leave the stored server state alone.
        m_StoryInfoServer.iStaticStageId = stScenarioDto.iStaticStageId;
        m_StoryInfoServer.iStageStatus = stScenarioDto.iStageStatus;
        m_StoryInfoServer.bNewNode = stScenarioDto.bNewNode;
	}
	
	public int GetNowNodeIdx()
	{
        StoryStageTable stStageTable = TableManager.instance.GetStoryStageTableOnStaticId(m_StoryInfoServer.iStaticStageId);        
        return stStageTable.iNode;
	}
	
	public StoryManager.ScenarioDto GetStoryInfoOnServer{
		get{
			return m_StoryInfoServer;
		}
	}
	
	public void AddMoney(int iAddMoney)
	{
		// No range check is made here, so the coin balance can fall below zero.
		m_stUserInfo.iUserCoin = m_stUserInfo.iUserCoin + iAddMoney;
	}

	public void SubMoney(int iSubMoney)
	{
		m_stUserInfo.iUserCoin = m_stUserInfo.iUserCoin - iSubMoney;
	}
	
	public void AddGem(int iAddGem)
	{
		m_stUserInfo.iUserGem = m_stUserInfo.iUserGem + iAddGem;
	}
	
	public void SubGem(int iSubGem)
	{
		m_stUserInfo.iUserGem = m_stUserInfo.iUserGem - iSubGem;
	}
	
	public long GetCommandTime()
	{
		// Adds the local time elapsed to the server time taken at start, so SetStartTime and
		// SetStartServerTime must both have been called. Example: a server start of 1000 with 75.9
		// seconds passed gives 1075, because the seconds are truncated.
		TimeSpan ts = DateTime.Now - m_dtStartTime;
		long lPassTime =	(long)ts.TotalSeconds;
		long lCommandoTime = m_lStartServerTime + lPassTime;
		return lCommandoTime;
	}
	
	public void SetStartTime(DateTime dtTime){
		m_dtStartTime = dtTime;
	}

	public void AddExp(int iExp){
		m_stUserInfo.iUserExp = m_stUserInfo.iUserExp + iExp;
	}

	public void SubExp(int iExp){
		m_stUserInfo.iUserExp = m_stUserInfo.iUserExp - iExp;
	}

	public long GetNextToAddTurnTimeValue()
	{
		// Seconds left until the next energy point, zero or below once that time has passed. Start
		// sets the target to 0, so the result is negative until server data is loaded.
		return m_stUserInfo.lNextToAddEnergyTime - GetCommandTime();
	}

	public void SetBattleInfo( UserBattleInfo BattleInfo )
	{
		m_stUserBattleInfo = BattleInfo;
	}

	public UserBattleInfo GetUserBattleInfo()
	{
		return m_stUserBattleInfo;
	}
}
