/*
 * Runs the game's hub account flow from one persistent component: the device registration check,
 * guest creation or guest login, full account login, guest-to-account binding, friend lists,
 * invitations, profile pictures and web dialogs. Most flows are coroutines that clear the shared
 * m_bHubCallbackFuncSuccess flag, send one plugin request naming a callback method on this
 * GameObject, and poll each frame until that callback parses the JSON reply and sets the flag.
 * Callbacks store reply fields such as uids, session key, country, picture URL and friend lists in
 * instance fields, which later steps and other managers read through the getters. On a non-zero
 * error_code most callbacks hide the SysComManager delay frame and show a system error, and
 * several stop a waiting coroutine by its string name. Flows are written to run one at a time,
 * since every wait reads the same flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using C2SHub2Plugin;

/// <summary>
/// Each request passes this GameObject and a callback method name as a string, so a callback
/// method's name and the string given with its request must stay identical.
/// </summary>
public class C2SHub2Manager : MonoBehaviour
{
	private static C2SHub2Manager s_Instance = null;
    
    /// <summary>
    /// Never returns null: it returns the stored instance, otherwise finds one in the scene,
    /// otherwise creates a new GameObject carrying this component.
    /// </summary>
    static public C2SHub2Manager instance
    {
		get
		{
			if( s_Instance == null ) {
				s_Instance = FindObjectOfType(typeof(C2SHub2Manager)) as C2SHub2Manager;
                if( s_Instance == null ) {
                    GameObject go = new GameObject("C2SHub2Manager");
                    s_Instance = go.AddComponent(typeof(C2SHub2Manager)) as C2SHub2Manager;
                }
			}
			return s_Instance;
		}
    }
    /// <summary>
    /// Drops the static reference on quit, so a later access to instance finds or creates the
    /// component again.
    /// </summary>
    void OnApplicationQuit()
    {
		s_Instance = null;
    }

    /// <summary>
    /// GUEST until a registered device is reported, a guest bind succeeds or SetStateBinded is
    /// called; IsGuest, GetHubUserID and GetHubUIDForNetProcess branch on it.
    /// </summary>
    public enum State
    {
        GUEST = 0,
        BINDED,
    }

    /// <summary>
    /// Source tag for rows in m_listQueryFriendInfo: other-friends replies get C2SHUB, Facebook
    /// invitation-list replies get FACKBOOK, and receive-list replies keep the default NONE.
    /// </summary>
    public enum FriendType
    {
        NONE = 0,
        C2SHUB,
        FACKBOOK,
    }

    /// <summary>
    /// One row of the friend query list; strGameID holds the "id" field for hub users but the
    /// "name" field for Facebook users.
    /// </summary>
    public class FriendDataInfo
    {
        public string   strSocialUID;
        public string   strGameID;
        public string   strFacePic;
        public string   strNation;
        public FriendType   eFriendType;
    };
	
    /// <summary>
    /// Set true by the guest create, guest auth, guest bind and account login callbacks, and false
    /// by a successful logout.
    /// </summary>
    bool		    m_bLoggedin = false;
    State           m_eState = State.GUEST;


    // HUB Params
    string          m_strDid = null;
    /// <summary>
    /// The uid strings start as "0", so the Convert.ToInt64 getters return 0 before any login reply
    /// arrives.
    /// </summary>
    string          m_strHubUid = "0";
    string          m_strGuestUid = "0";
    string          m_strSessionKey = null;
    string          m_strCountry = null;
    /// <summary>
    /// Uid reserved by GuestAcquireUid at the start of the bind flow, later sent to GuestBind
    /// together with the guest uid.
    /// </summary>
    string          m_strCandidateUid = null;
    string          m_strUserId = null;
    string          m_strPictureURL = null;
    string          m_strFBId       = null;
    /// <summary>
    /// Picture URL from the last user/&lt;uid&gt; reply, with backslashes already removed.
    /// </summary>
    string          m_strRequestUserPicURL = null;
    /// <summary>
    /// Handshake flag shared by every coroutine. Each one clears it, sends one request and loops a
    /// frame at a time until the matching callback sets it true. Error branches that leave it false
    /// keep the loop waiting, so several of them stop the coroutine by name instead.
    /// </summary>
    bool            m_bHubCallbackFuncSuccess = false;
    /// <summary>
    /// Last uid given to RequestHubFriend; GetRequestFriendUID returns it as text, and 0 before any
    /// request.
    /// </summary>
    long            m_lRequestFriendUID = 0;
    long            m_lAcceptFriendUID = 0;
    /// <summary>
    /// While true, ChangeRealHubAccountSchedule pauses after the bind check packet; it is set from
    /// outside through SetOpenExistCandidateUI.
    /// </summary>
    bool            m_bOpenExistCandidateUI = false;
    /// <summary>
    /// Handed to FriendManager.SetFaceBookRewardUI each time GetAllOtherFriendListSchedule rebuilds
    /// the invite list.
    /// </summary>
    bool            m_bBindFaceboolReward = false;
    /// <summary>
    /// Sent with BindHub2PacketSendMessage during binding; Start resets it to true.
    /// </summary>
    bool            m_bSelectBindGuestUID = true;
    

    /// <summary>
    /// Friend uids from friends/game, replaced whenever a reply has at least one entry.
    /// </summary>
    List<long>                          m_listFriendUID = new List<long>();
    /// <summary>
    /// Combined invite list: flows clear it first, then the Facebook and other-friends callbacks
    /// append to it in that order.
    /// </summary>
    List<FriendDataInfo>                m_listQueryFriendInfo = new List<FriendDataInfo>();
    /// <summary>
    /// Image objects waiting for a face picture, keyed by hub uid; GetUserPicInfo adds entries, and
    /// the download or error paths remove them after setting a texture.
    /// </summary>
    Dictionary<long, GameObject>        m_objFaceImage = new Dictionary<long, GameObject>();

	/// <summary>
	/// The first instance claims the static slot and survives scene loads. A later duplicate
	/// destroys only this component, so its GameObject remains.
	/// </summary>
	void Awake()
	{
        if( s_Instance == null ) {
            s_Instance = this;
            DontDestroyOnLoad( gameObject );
        }
        else if (s_Instance != this) {
            Destroy( this );
        }
    }

	/// <summary>
	/// Resets the UI-related flags whenever the component starts; m_strCountry becomes empty rather
	/// than null until user/me fills it.
	/// </summary>
	void Start()
    {
        m_bLoggedin = false;
        m_bOpenExistCandidateUI = false;
        m_bBindFaceboolReward = false;
        m_bSelectBindGuestUID = true;
        m_strCountry = string.Empty;
    }

    public void InitC2SHubModule()
    {
        C2SHub2Plugin.C2SHub.plugin.Initialize();
    }

    /// <summary>
    /// Forgets all pending picture targets; downloads that finish afterwards update no object but
    /// still cache their texture through AddFaceImage.
    /// </summary>
    public void ClearFaceImageObjectList()
    {
        m_objFaceImage.Clear();
    }

    public void SetBindFacebookReward( bool bFlag )
    {
        m_bBindFaceboolReward = bFlag;
    }

    public void SetSelectBindGuestUID( bool bFlag )
    {
        m_bSelectBindGuestUID = bFlag;
    }

    public void SetOpenExistCandidateUI( bool bFlag )
    {
        m_bOpenExistCandidateUI = bFlag;
    }

    public string GetFBId()
    {
        return m_strFBId;
    }

    /// <summary>
    /// Convert.ToInt64 returns 0 for a null string, so this is 0 until RequestUidCallback stores a
    /// uid; text that is not numeric throws FormatException.
    /// </summary>
    public long GetCandidateUid()
    {
        long lCandidateUid = System.Convert.ToInt64( m_strCandidateUid );
        return lCandidateUid;
    }

    public string GetSessionKey()
    {
        return m_strSessionKey;
    }

    /// <summary>
    /// Uid used by game-server packets. When the hub switch is ON it is the guest uid or the
    /// account uid, depending on state. Otherwise it comes from SettingManager test settings: pass
    /// id NONE negates the test UDID (for example "12345" gives -12345), and any other pass id
    /// indexes m_lHubUid by its enum value.
    /// </summary>
    public long GetHubUIDForNetProcess()
    {
        long lHubUid = 0;
        if( SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON )
        {
            if( IsGuest() )
            {
                lHubUid = System.Convert.ToInt64( m_strGuestUid );
            }
            else
            {
                lHubUid = System.Convert.ToInt64( m_strHubUid );
            }
        }
        else
        {
            if( SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE )
            {
                lHubUid = -System.Convert.ToInt64( SettingManager.instance.m_strTestUDID );
            }
            else
            {
                lHubUid = SettingManager.instance.m_lHubUid[ (int)SettingManager.instance.m_eDRATADEXPassID ];
            }
        }
		return lHubUid;
    }

    /// <summary>
    /// A guest gets the guest uid string; a bound user gets the "id" from user/me, which is null
    /// until that reply has arrived.
    /// </summary>
    public string GetHubUserID()
    {
        if( IsGuest() )
        {
            return m_strGuestUid;
        }
        else
        {
            return m_strUserId;
        }
    }

    public long GetHubUID()
    {
        long lHubUid = System.Convert.ToInt64( m_strHubUid );
        return lHubUid;
    }

    public long GetGuestUID()
    {
        long lGuestUid = System.Convert.ToInt64( m_strGuestUid );
        return lGuestUid;
    }

    public long GetDID()
    {
        long lDID = System.Convert.ToInt64( m_strDid );
        return lDID;
    }

    public bool GetHubLoggedIn()
    {
		return m_bLoggedin;
    }

    /// <summary>
    /// Stored under the same PlayerPrefs key that DeviceRegisterdCallback reads to choose between
    /// guest login and guest creation.
    /// </summary>
    public void SaveGuestuid( string strGuestuid )
    {
        PlayerPrefs.SetString( "Hub20_guestuid", strGuestuid );
    }

    public bool IsGuest()
    {
        return m_eState == State.GUEST;
    }

    /// <summary>
    /// Linked only when a user/me reply has set an fbid; before any reply m_strFBId is null.
    /// </summary>
    public bool IsFacebookLinked()
    {
        if( m_strFBId == null )
        {
            return false;
        }
        return true;
    }

    public void SetStateBinded()
    {
        m_eState = State.BINDED;
    }

    /// <summary>
    /// Returns the live list, so later game-friend replies change what the caller holds.
    /// </summary>
    public List<long> GetListHudGameFriendUID()
    {
        return m_listFriendUID;
    }

    /// <summary>
    /// Returns the live list that the invite and receive callbacks clear and refill.
    /// </summary>
    public List<FriendDataInfo> GetListQueryFriendInfo()
    {
        return m_listQueryFriendInfo;
    }


    

    



    /// <summary>
    /// Starts the login chain by asking the plugin whether this device is registered. The delay
    /// frame shown here is hidden by DeviceRegisterdCallback only on its error paths; on success
    /// the next flow takes over the frame.
    /// </summary>
    public void CheckRegistDevice()
	{
       	SysComManager.instance.ViewDelayFrame( "C2SHubManager.CheckRegistDevice" );
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "device/registered", null, gameObject, "DeviceRegisterdCallback" );
    }

    /// <summary>
    /// A registered device becomes BINDED and runs the full account login. An unregistered one
    /// stays GUEST and reads the saved guest uid; PlayerPrefs.GetString returns "" for a missing
    /// key, so the first launch creates a guest and later launches authenticate the saved one.
    /// </summary>
    public void DeviceRegisterdCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            if( jsonObj.GetField("is_registered").b == true )
            {
                m_eState = State.BINDED;
                HubUserLogin();
            }
            else
            {
                m_eState = State.GUEST;

                m_strGuestUid = PlayerPrefs.GetString( "Hub20_guestuid" );
                if( m_strGuestUid == string.Empty )
                {
                    StartCoroutine( "CreateGuestUserSchedule" );
                }
                else
                {
                    StartCoroutine( "GuestUserLoginSchedule" );
                }
            }
		}
		else if( (int)error_code.n == 1400 || (int)error_code.n == 1401 )	// 클라이언트 시간이랑 서버시간 체크 에러 스트링이 틀리다.
		{
			SysComManager.instance.HideDelayFrame( "DeviceRegisterdCallback" );
			SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED );
		}
		else
        {
            SysComManager.instance.HideDelayFrame( "DeviceRegisterdCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DEVICEREGISTERD_ERROR );
        }
    }

	/// <summary>
	/// Success ends HubLogoutSchedule's wait. Failure keeps the logged-in state, stops that
	/// coroutine by name, hides the frame and shows the logout error.
	/// </summary>
	void LogoutCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_bLoggedin = false;
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            m_bLoggedin = true;
            StopCoroutine( "HubLogoutSchedule" );
            SysComManager.instance.HideDelayFrame( "Error!!! C2SHub2Manager.LogoutCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_LOGOUTCALLBACK_ERROR );
        }
    }

    /// <summary>
    /// Reply from the Facebook-edit dialog. Code 0 does nothing, and any code other than 0 or 2001
    /// shows an error. Code 2001 hides the frame and starts CheckFacebookLinkedSchedule, which
    /// re-reads the profile to see whether Facebook is now linked.
    /// </summary>
    void FacekbookBindHubWebCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
        }
		else if( (int)error_code.n == 2001 )
        {
            SysComManager.instance.HideDelayFrame( "C2SHub2Manager.FacekbookBindHubWebCallback DIALOG_CLOSE" );
            StartCoroutine( CheckFacebookLinkedSchedule() );
        }
		else
        {
            string strErrMag = ((int)error_code.n).ToString() + "\nErrorMsg : " + jsonObj.GetField("error_msg").str;
            SysComManager.instance.HideDelayFrame( "Error!!! C2SHub2Manager.FacekbookBindHubWebCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_FACEKBOOKBINDHUBWEBCALLBACK_ERROR );
        }
    }

    /// <summary>
    /// Only code 2001 acts, switching off the more-games check in ModuleManager.
    /// </summary>
    void MoreGamesCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        if( null != error_code && (int)error_code.n == 0 )
        {
        }
        else if((int)error_code.n == 2001)
        {
            ModuleManager.instance.SetMoreGameCheck( false );
        }
        else
        {
        }
    }

    /// <summary>
    /// Shared by the home and cafe dialogs. Code 2001 re-requests user/me, so
    /// GetHubUserInfoCallback refreshes the cached profile fields; no coroutine waits on that
    /// request.
    /// </summary>
    void HubBasePageCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        if( null != error_code && (int)error_code.n == 0 )
        {
        }
        else if((int)error_code.n == 2001)
        {
            C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "user/me", string.Empty, gameObject, "GetHubUserInfoCallback" );
        }
        else
        {
        }
    }

    public void HubLogOut()
    {
        StartCoroutine( "HubLogoutSchedule" );
    }

    /// <summary>
    /// Logs out, waits for LogoutCallback to set the flag, then returns the title screen to login
    /// selection.
    /// </summary>
    IEnumerator HubLogoutSchedule()
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.HubLogout()" );
        m_bHubCallbackFuncSuccess = false;

        C2SHub2Plugin.C2SHub.plugin.Logout( gameObject, "LogoutCallback" );

        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
        
        MainTitle_Controller.instance.LoginSelect();
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.HubLogout()" );
    }

    /// <summary>
    /// Stores the new guest uid and device id and releases CreateGuestUserSchedule. Codes 1400 and
    /// 1401 show the hub-denied error; other codes show the guest-creation error.
    /// </summary>
    void CreateGuestCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_strGuestUid       = jsonObj.GetField("guest_uid").str;
            m_strDid            = jsonObj.GetField("did").str;
            m_bLoggedin         = true;
            m_bHubCallbackFuncSuccess = true;
        }
		else if( (int)error_code.n == 1400 || (int)error_code.n == 1401 )	// 클라이언트 시간이랑 서버시간 체크 에러 스트링이 틀리다.
		{
			SysComManager.instance.HideDelayFrame( "CreateGuestCallback" );
			SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED );
		}
		else
        {
            SysComManager.instance.HideDelayFrame( "CreateGuestCallback " );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_CREATEGUEST_ERROR );
        }
    }

    /// <summary>
    /// Only the device id is taken from the reply; the guest uid stays the value read from
    /// PlayerPrefs.
    /// </summary>
    void GuestLoginCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_strDid            = jsonObj.GetField("did").str;

            m_bLoggedin         = true;
            m_bHubCallbackFuncSuccess = true;
        }
		else if( (int)error_code.n == 1400 || (int)error_code.n == 1401 )	// 클라이언트 시간이랑 서버시간 체크 에러 스트링이 틀리다.
		{
			SysComManager.instance.HideDelayFrame( "GuestLoginCallback" );
			SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_DENIED );
		}
		else
        {
            SysComManager.instance.HideDelayFrame( "GuestLoginCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GUESTLOGIN_ERROR );
        }
    }

    /// <summary>
    /// Stores the reserved uid for the later GuestBind. Code 2001 stops
    /// ChangeRealHubAccountSchedule at its first wait and hides the frame; other codes show the
    /// request-uid error.
    /// </summary>
    void RequestUidCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_strCandidateUid   = jsonObj.GetField("uid").str;
            m_bHubCallbackFuncSuccess = true;
            SysComManager.instance.HideDelayFrame( "C2SHub2Manager.RequestUidCallback Success" );
        }
		else if( (int)error_code.n == 2001 )
        {
            StopCoroutine( "ChangeRealHubAccountSchedule" );
            SysComManager.instance.HideDelayFrame( "C2SHub2Manager.RequestUidCallback DIALOG_CLOSE" );
        }
		else
        {
            SysComManager.instance.HideDelayFrame( "RequestUidCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTUID_ERROR );
        }
    }
    
    /// <summary>
    /// A successful bind switches to BINDED and replaces the device id, uid and session key with
    /// those of the bound account. Code 2001 and other failures both stop
    /// ChangeRealHubAccountSchedule, but only other failures hide the frame.
    /// </summary>
    void GuestBindCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_eState = State.BINDED;

            m_bLoggedin         = true;
            m_strDid            = jsonObj.GetField("did").str;
            m_strHubUid         = jsonObj.GetField("uid").str;
            m_strSessionKey     = jsonObj.GetField("sessionkey").str;
            m_bHubCallbackFuncSuccess = true;
        }
		else if( (int)error_code.n == 2001 )
        {
            StopCoroutine( "ChangeRealHubAccountSchedule" );
        }
        else
        {
            StopCoroutine( "ChangeRealHubAccountSchedule" );
            SysComManager.instance.HideDelayFrame( "C2SHub2Manager.GuestBindCallback Error" );
        }
    }
    
    /// <summary>
    /// Full-account auth reply: stores uid, device id and session key. Any failure stops
    /// HubUserLoginSchedule, returns to login selection and hides the frame.
    /// </summary>
    void HubLoginCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_bLoggedin         = true;
            m_strHubUid         = jsonObj.GetField("uid").str;
            m_strDid            = jsonObj.GetField("did").str;
            m_strSessionKey     = jsonObj.GetField("sessionkey").str;
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            StopCoroutine( "HubUserLoginSchedule" );
            MainTitle_Controller.instance.LoginSelect();
            SysComManager.instance.HideDelayFrame( "Error!!! HubLoginCallback" );
        }
    }

    /// <summary>
    /// Profile reply shared by every user/me request in this class; on success it also resets
    /// SysComManager's hub error count.
    /// </summary>
    void GetHubUserInfoCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_strCountry        = jsonObj.GetField("country").str;
            m_strUserId         = jsonObj.GetField("id").str;
            m_strPictureURL     = jsonObj.GetField("picture").str;
            m_strFBId           = jsonObj.GetField("fbid").str;
            
            SysComManager.instance.InitHubErrorCount();

            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            string strErrMag = ((int)error_code.n).ToString() + "\nErrorMsg : " + jsonObj.GetField("error_msg").str;
            SysComManager.instance.HideDelayFrame( "Error!!! GetHubUserInfoCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBUSERINFO_ERROR );
        }
    }

	/// <summary>
	/// Rebuilds m_listFriendUID from the "uid" strings in friend_list; for example, uids "7" and
	/// "9" give [7, 9]. An empty friend_list skips the Clear, so the previous uids remain.
	/// </summary>
	void GetHubGameFriendCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            JSONObject friend_list = jsonObj.GetField("friend_list");
            if( 0 < friend_list.list.Count )
            {
                m_listFriendUID.Clear();
                for( int iTempCnt = 0; iTempCnt < friend_list.list.Count; ++iTempCnt )
                {
                    JSONObject temp = friend_list[ iTempCnt ];
					// Convert.ToInt64 throws FormatException if a uid string is not numeric.
					long tempFriendUID = System.Convert.ToInt64( temp.GetField("uid").str );
                    m_listFriendUID.Add( tempFriendUID );
                }
            }
            else
            {
            }
			
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            SysComManager.instance.HideDelayFrame( "Error!!! GetHubGameFriendCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBGAMEFRIEND_ERROR );
        }
    }

	/// <summary>
	/// Appends friends who have not played yet as C2SHUB rows without clearing, so rows added
	/// earlier by the Facebook callback stay in front.
	/// </summary>
	void GetHubOtherFriendCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            JSONObject friend_list = jsonObj.GetField("friend_list");
            if( 0 < friend_list.list.Count )
            {
                for( int iTempCnt = 0; iTempCnt < friend_list.list.Count; ++iTempCnt )
                {
                    FriendDataInfo stTempData = new FriendDataInfo();
                    JSONObject temp = friend_list[ iTempCnt ];
                    stTempData.strSocialUID = temp.GetField("uid").str;
                    stTempData.strGameID    = temp.GetField("id").str;
                    stTempData.strFacePic   = temp.GetField("picture").str;
                    stTempData.strNation    = temp.GetField("country").str;
                    stTempData.eFriendType  = FriendType.C2SHUB;
                    m_listQueryFriendInfo.Add( stTempData ); 
                }
            }
            else
            {
            }
			
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            SysComManager.instance.HideDelayFrame( "Error!!! GetHubOtherFriendCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_GETHUBOTHERFRIENDCALLBACK_ERROR );
        }
    }

    /// <summary>
    /// Appends Facebook friends as FACKBOOK rows, using "name" as the display id. Unlike the other
    /// callbacks, the error branch also sets the flag, so the waiting schedule goes on to the
    /// other-friends request after showing the error.
    /// </summary>
    void FBInvitationListCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            JSONObject users = jsonObj.GetField("users");
            if( 0 < users.list.Count )
            {
                for( int iTempCnt = 0; iTempCnt < users.list.Count; ++iTempCnt )
                {
                    FriendDataInfo stTempData = new FriendDataInfo();
                    JSONObject temp = users[ iTempCnt ];
                    stTempData.strSocialUID = temp.GetField("uid").str;
                    stTempData.strGameID    = temp.GetField("name").str;
                    stTempData.strFacePic   = temp.GetField("picture").str;
                    stTempData.strNation    = temp.GetField("country").str;
                    stTempData.eFriendType  = FriendType.FACKBOOK;
                    m_listQueryFriendInfo.Add( stTempData ); 
                }

            }
            else
            {
            }
			
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            string strErrMag = ((int)error_code.n).ToString() + "\nErrorMsg : " + jsonObj.GetField("error_msg").str;
            m_bHubCallbackFuncSuccess = true;
            SysComManager.instance.HideDelayFrame( "Error!!! FBInvitationListCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_FBINVITATIONLISTCALLBACK_ERROR );
        }
    }

	/// <summary>
	/// Ends SendInviteGameMsgHubUserSchedule's wait on success.
	/// </summary>
	void SendHubInviteMsgCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            SysComManager.instance.HideDelayFrame( "Error!!! SendHubInviteMsgCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_HUBAPPINVITATIONCALLBACK_ERROR );
        }
    }

	/// <summary>
	/// Success requires a non-empty receivers list. An empty list or an error stops both invite
	/// schedules by name and hides the frame, so the InvFriendPacket step in
	/// SendInviteGameMsgAllUserSchedule never runs.
	/// </summary>
	void FBAppInvitationCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            JSONObject receivers = jsonObj.GetField("receivers");
            if( 0 < receivers.list.Count )
            {
                m_bHubCallbackFuncSuccess = true;
            }
            else
            {
                m_bHubCallbackFuncSuccess = false;
                StopCoroutine( "SendInviteGameMsgFacebookUserSchedule" );
                StopCoroutine( "SendInviteGameMsgAllUserSchedule" );
                SysComManager.instance.HideDelayFrame( "C2SHub2Manager.FBAppInvitationCallback()" );
            }
		}
		else
        {
            m_bHubCallbackFuncSuccess = false;
            StopCoroutine( "SendInviteGameMsgFacebookUserSchedule" );
            StopCoroutine( "SendInviteGameMsgAllUserSchedule" );
            SysComManager.instance.HideDelayFrame( "Error!!! C2SHub2Manager.FBAppInvitationCallback" );
        }
    }

	void RequestHubFriendCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_bHubCallbackFuncSuccess = true;
        }
		else
        {
            SysComManager.instance.HideDelayFrame( "Error!!! RequestHubFriendCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_REQUESTHUBFRIENDCALLBACK_ERROR );
        }
    }

	/// <summary>
	/// Same handling as RequestHubFriendCallback, with its own error code; no coroutine in this
	/// class waits on either flag.
	/// </summary>
	void AcceptHubFriendCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
            string strErrMag = ((int)error_code.n).ToString() + "\nErrorMsg : " + jsonObj.GetField("error_msg").str;
            SysComManager.instance.HideDelayFrame( "Error!!! AcceptHubFriendCallback" );
            SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_HUB_ACCEPTHUBFRIENDCALLBACK_ERROR );
        }
    }

    /// <summary>
    /// Replaces the query list with incoming friend requests, leaving eFriendType at NONE. It
    /// clears only when the reply has entries, and the error branch leaves the flag unset.
    /// </summary>
    void GetReceiveFriendListCallback( string strJSON )
    {
         JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
		if( null != error_code && (int)error_code.n == 0 )
		{
            JSONObject receive_list = jsonObj.GetField("receive_list");
            if( 0 < receive_list.list.Count )
            {
                m_listQueryFriendInfo.Clear();
                for( int iTempCnt = 0; iTempCnt < receive_list.list.Count; ++iTempCnt )
                {
                    FriendDataInfo stTempData = new FriendDataInfo();
                    JSONObject temp = receive_list[ iTempCnt ];
                    stTempData.strSocialUID = temp.GetField("uid").str;
                    stTempData.strGameID    = temp.GetField("id").str;
                    stTempData.strFacePic   = temp.GetField("picture").str;
                    stTempData.strNation    = temp.GetField("country").str;
                    m_listQueryFriendInfo.Add( stTempData ); 
                }
            }
            else
            {
            }
			
            m_bHubCallbackFuncSuccess = true;
		}
		else
        {
        }
    }

    public string GetRequestUserPicURL()
    {
        return m_strRequestUserPicURL;
    }



	/// <summary>
	/// Guest creation path for a device with no saved guest uid. After the reply, the uid is saved
	/// so the next launch takes GuestUserLoginSchedule, and the guest uid is reported as the login
	/// id.
	/// </summary>
	IEnumerator CreateGuestUserSchedule()
	{
		SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.CreateGuestUser()" );
        m_bHubCallbackFuncSuccess = false;

        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "guest/create", string.Empty, gameObject, "CreateGuestCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
        
        SaveGuestuid( m_strGuestUid );
		MainTitle_Controller.instance.Login_Success( m_strGuestUid );
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.CreateGuestUser()" );
	}

    IEnumerator GuestUserLoginSchedule()
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.GuestUserLogin()" );
        m_bHubCallbackFuncSuccess = false;

        // The uid is inserted as a bare JSON number: a guest uid of "42" gives {"guest_uid":42}.
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "guest/auth", "{\"guest_uid\":" + m_strGuestUid + "}", gameObject, "GuestLoginCallback" );

        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
        
        MainTitle_Controller.instance.Login_Success( m_strGuestUid );
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.GuestUserLogin()" );
    }
    
    public void HubUserLogin()
    {
        StartCoroutine( "HubUserLoginSchedule" );
    }

    /// <summary>
    /// Runs the requests in order: auth, user/me, friends/game, then the flag and face images.
    /// Login_Success needs m_strUserId, so it comes after user/me. The flag is cleared before each
    /// request so a stale true cannot end the next wait.
    /// </summary>
    IEnumerator HubUserLoginSchedule()
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.HubUserLogin()" );
        m_bHubCallbackFuncSuccess = false;

        C2SHub2Plugin.C2SHub.plugin.Auth( gameObject, "HubLoginCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
        
        m_bHubCallbackFuncSuccess = false;
        
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "user/me", string.Empty, gameObject, "GetHubUserInfoCallback" );

        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        MainTitle_Controller.instance.Login_Success( m_strUserId );

        m_bHubCallbackFuncSuccess = false;
        
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/game", string.Empty, gameObject, "GetHubGameFriendCallback" );
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        // Images are loaded from the country, uid and picture URL stored by the earlier callbacks,
        // one after the other, before the frame is hidden.
        yield return StartCoroutine( ImageStreamManager.instance.SetMyFlagImageSchedule( m_strCountry ) );
        yield return StartCoroutine( ImageStreamManager.instance.SetMyFaceImageSchedule( m_strHubUid, m_strPictureURL ) );
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.HubUserLogin()" );
    }

    /// <summary>
    /// Started by name so CancelChangeRealHubAccountSchedule and the bind callbacks can stop it.
    /// </summary>
    public void ChangeRealHubAccount()
    {
        StartCoroutine( "ChangeRealHubAccountSchedule" );
    }
    
    public void CancelChangeRealHubAccountSchedule()
	{
        StopCoroutine( "ChangeRealHubAccountSchedule" );
    }

    /// <summary>
    /// Binds the current guest to a real account. The order is: reserve a candidate uid, check with
    /// the game server, pause while the existing-candidate UI is open, send the bind packet, call
    /// GuestBind, refresh the profile and game friends for the new account, load images, show the
    /// success popup, and wait for the login packet.
    /// </summary>
    IEnumerator ChangeRealHubAccountSchedule()
    {
        // 임시 uid를 받아온다.
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.ChangRealHubAccount() : 1" );
        m_bHubCallbackFuncSuccess = false;
        C2SHub2Plugin.C2SHub.plugin.GuestAcquireUid( gameObject, "RequestUidCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        CheckBindHub2Packet.instance.CheckBindHub2PacketSendMessage();
        // Each game-server step is awaited through its packet's receive flag instead of
        // m_bHubCallbackFuncSuccess.
        while( CheckBindHub2Packet.instance.GetReceiveSuccessFlag() == false )
        {
            yield return null;
        }


        // 중복생성때문에 강제 종료 했을때 헙 연동 UI가 떠 있어야함.
        while( m_bOpenExistCandidateUI )
        {
            yield return null;
        }



        // 현재 유저 정보를 서버에 보내 계정 연동(qos 디비 hub 프리픽스 uid를 예약한다.)
        BindHub2Packet.instance.BindHub2PacketSendMessage( m_bSelectBindGuestUID );
        
        // The hub bind below uses the candidate uid only after the game server has answered the
        // bind packet.
        while( BindHub2Packet.instance.GetReceiveSuccessFlag() == false )
        {
            yield return null;
        }
        
        // Shows the frame again for the hub half of the flow; it is hidden once the images are
        // loaded.
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.ChangRealHubAccount() : 2" );
        m_bHubCallbackFuncSuccess = false;
        // C2SHub 게스트 id와 qos DB에 예약된 real uid를 보내 연동 요청
        C2SHub2Plugin.C2SHub.plugin.GuestBind( m_strGuestUid, m_strCandidateUid, gameObject, "GuestBindCallback" );

        // A failed GuestBind stops this coroutine from its callback, so execution goes past this
        // loop only after a successful bind.
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        m_bHubCallbackFuncSuccess = false;
        
        // 유져 정보 획득
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "user/me", string.Empty, gameObject, "GetHubUserInfoCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
        
        m_bHubCallbackFuncSuccess = false;
        
        // 게임 한 친구 목록 정보를 가져온다.
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/game", string.Empty, gameObject, "GetHubGameFriendCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        yield return StartCoroutine( ImageStreamManager.instance.SetMyFlagImageSchedule( m_strCountry ) );
        yield return StartCoroutine( ImageStreamManager.instance.SetMyFaceImageSchedule( m_strHubUid, m_strPictureURL ) );
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.ChangRealHubAccount()" );
		
		Ui_Link.instance.Destroy_Popup_Card();
		Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_SUCCESS, 0 );
		// The schedule ends only after Hub2LoginPacket reports its reply.
		while( Hub2LoginPacket.instance.GetReceiveSuccessFlag() == false )
		{
			yield return null;
		}
    }

    /// <summary>
    /// Public and returning IEnumerator, so callers must start it themselves. It refreshes user/me
    /// to learn the current fbid, then clears the list before the optional Facebook request and the
    /// friends/other request, so the invite scroll shows Facebook rows ahead of hub rows.
    /// </summary>
    public IEnumerator GetAllOtherFriendListSchedule()
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.GetAllOtherFriendListSchedule()" );
        m_bHubCallbackFuncSuccess = false;
        
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "user/me", string.Empty, gameObject, "GetHubUserInfoCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        // Uses the reward flag last set through SetBindFacebookReward.
        FriendManager.instance.SetFaceBookRewardUI( m_bBindFaceboolReward );

        m_listQueryFriendInfo.Clear();
        if( IsFacebookLinked() == true )
        {
            m_bHubCallbackFuncSuccess = false;
            // faceboo 친구 목록 획득 ( 친구가 앱 사용중이 아니면 제외됨. )
            C2SHub2Plugin.C2SHub.plugin.SocialRequest( "facebook", "social/request_invitation_list", null, gameObject, "FBInvitationListCallback" );

            while( !m_bHubCallbackFuncSuccess )
            {
                yield return null;
            }
        }

        m_bHubCallbackFuncSuccess = false;
        // 게임 안한 친구 정보를 가져온다.
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/other", string.Empty, gameObject, "GetHubOtherFriendCallback" );
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }

        // The scroll is rebuilt from the freshly filled m_listQueryFriendInfo.
        Total_Scroll_Manager.instance.Destroy_Card();
        Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.GetAllOtherFriendListSchedule()" );
    }

    /// <summary>
    /// Joins the uids with ", ": "11", "22", "33" give "11, 22, 33", and a single entry gives just
    /// "11". With a post table the body is its description formatted with GetHubUserID as {0};
    /// otherwise a fixed English line is used.
    /// </summary>
    IEnumerator SendInviteGameMsgHubUserSchedule( List<InvFriendPacket.InviteInfo> listInviteInfo )
    {
        string strFriendUidList = null;
        for( int iTempCnt = 0; iTempCnt < listInviteInfo.Count; ++iTempCnt )
        {
            if( iTempCnt < listInviteInfo.Count - 1 )
            {
                strFriendUidList = strFriendUidList + listInviteInfo[ iTempCnt ].szInviteFriendUid + ", ";
            }
            else
            {
                strFriendUidList = strFriendUidList + listInviteInfo[ iTempCnt ].szInviteFriendUid;
            }
        }

        string BodyMessage = null;
        SocialPostTable tempSocialPostTable = SocialPostManager.instance.GetHubAndFacebookSocialPostTable();
        if( tempSocialPostTable != null )
        {
            BodyMessage = SocialPostMessage( tempSocialPostTable.szDescription, GetHubUserID() );
        }
        else
        {
            BodyMessage = "Become the magician you've always dreamed of in Wizcraft!";
        }
        // The uid list and body text are inserted into the JSON exactly as built, with push and
        // invite both true.
        string strSendMessage = "{ \"uid\":\""+ strFriendUidList +"\",\"text\":\""+BodyMessage+"\", \"push\":true, \"invite\":true }";

        m_bHubCallbackFuncSuccess = false;
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "message/write", strSendMessage, gameObject, "SendHubInviteMsgCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
    }

    /// <summary>
    /// Builds the uid list and body the same way as the hub version, but sends them as "to" and
    /// "message" through the Facebook social request. If FBAppInvitationCallback finds no
    /// receivers, it stops this schedule instead of releasing it.
    /// </summary>
    IEnumerator SendInviteGameMsgFacebookUserSchedule( List<InvFriendPacket.InviteInfo> listInviteInfo )
    {
        string strFriendUidList = null;
        for( int iTempCnt = 0; iTempCnt < listInviteInfo.Count; ++iTempCnt )
        {
            if( iTempCnt < listInviteInfo.Count - 1 )
            {
                strFriendUidList = strFriendUidList + listInviteInfo[ iTempCnt ].szInviteFriendUid + ", ";
            }
            else
            {
                strFriendUidList = strFriendUidList + listInviteInfo[ iTempCnt ].szInviteFriendUid;
            }
        }

        string BodyMessage = null;
        SocialPostTable tempSocialPostTable = SocialPostManager.instance.GetHubAndFacebookSocialPostTable();
        if( tempSocialPostTable != null )
        {
            BodyMessage = SocialPostMessage( tempSocialPostTable.szDescription, GetHubUserID() );
        }
        else
        {
            BodyMessage = "Become the magician you've always dreamed of in Wizcraft!";
        }
        string strSendMessage = "{ \"message\": \"" + BodyMessage + "\", \"to\": \"" + strFriendUidList + "\" }";
        
        m_bHubCallbackFuncSuccess = false;
        C2SHub2Plugin.C2SHub.plugin.SocialRequest( "facebook", "social/send_app_invitation", strSendMessage, gameObject, "FBAppInvitationCallback" );
        
        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
    }

    public void SendInviteGameMsgAllUser( List<InvFriendPacket.InviteInfo> listInviteInfo )
    {
        // The string form passes the list as the coroutine's single argument and allows
        // FBAppInvitationCallback to stop it by name.
        StartCoroutine( "SendInviteGameMsgAllUserSchedule", listInviteInfo );
    }

    /// <summary>
    /// Splits the invites by type; entries of any other type go to neither sublist but remain in
    /// the full list sent with InvFriendPacket. Facebook invites go out first, then hub invites,
    /// each only when its sublist is non-empty.
    /// </summary>
    IEnumerator SendInviteGameMsgAllUserSchedule( List<InvFriendPacket.InviteInfo> listInviteInfo )
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.SendInviteGameMsgAllUserSchedule()" );

        List<InvFriendPacket.InviteInfo>    listHubInviteInfo = new List<InvFriendPacket.InviteInfo>();
        List<InvFriendPacket.InviteInfo>    listFacebookInviteInfo = new List<InvFriendPacket.InviteInfo>();
        foreach( InvFriendPacket.InviteInfo stInviteInfo in listInviteInfo )
        {
            if( stInviteInfo.iInviteType == FriendManager.InviteType.hub )
            {
                listHubInviteInfo.Add( stInviteInfo );
            }
            else if( stInviteInfo.iInviteType == FriendManager.InviteType.facebook )
            {
                listFacebookInviteInfo.Add( stInviteInfo );
            }
        }
        
        if( 0 < listFacebookInviteInfo.Count )
        {
            // Started by name so FBAppInvitationCallback can stop this step by name.
            yield return StartCoroutine( "SendInviteGameMsgFacebookUserSchedule", listFacebookInviteInfo );
        }
        
        if( 0 < listHubInviteInfo.Count )
        {
            yield return StartCoroutine( "SendInviteGameMsgHubUserSchedule", listHubInviteInfo );
        }
            
        // The game server is told about every invite only after both hub sends have finished.
        InvFriendPacket.instance.InvFriendPacketSendMessage( listInviteInfo );
        
        while( InvFriendPacket.instance.GetReceiveSuccessFlag() == false )
        {
            yield return null;
        }
        
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.SendInviteGameMsgAllUserSchedule()" );
    }
    
    public string GetRequestFriendUID()
    {
        return m_lRequestFriendUID.ToString();
    }

    /// <summary>
    /// No coroutine waits here: the uid is stored and sent as the raw request body, and the reply
    /// goes to RequestHubFriendCallback.
    /// </summary>
    public void RequestHubFriend( long lRequestFriendUID )
    {
        m_lRequestFriendUID = lRequestFriendUID;
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/request", lRequestFriendUID.ToString(), gameObject, "RequestHubFriendCallback" );
    }

    public string GetAcceptFriendUID()
    {
        return m_lAcceptFriendUID.ToString();
    }

    /// <summary>
    /// Uses the same "friends/request" endpoint as RequestHubFriend, differing only in the stored
    /// field and the callback.
    /// </summary>
    public void AcceptHubFriend( long lAcceptFriendUID )
    {
        m_lAcceptFriendUID = lAcceptFriendUID;
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/request", lAcceptFriendUID.ToString(), gameObject, "AcceptHubFriendCallback" );
    }

    public void FacekbookBindHubWeb()
    {
        C2SHub2Plugin.C2SHub.plugin.ShowDialog( "edit/facebook", gameObject, "FacekbookBindHubWebCallback" );
    }

    public void ShowBaseHubWeb()
    {
        C2SHub2Plugin.C2SHub.plugin.ShowDialog( "home", gameObject, "HubBasePageCallback" );
    }

    public void ShowCafeHubWeb()
    {
        C2SHub2Plugin.C2SHub.plugin.ShowDialog( "cafe", gameObject, "HubBasePageCallback" );
    }

    public void ShowMoreGames()
    {
        C2SHub2Plugin.C2SHub.plugin.ShowDialog( "game", gameObject, "MoreGamesCallback" );
    }

    /// <summary>
    /// Refreshes user/me first. If an fbid is now present, it tells the game server through
    /// BindFBPacket, reloads the Facebook and other-friends lists into a cleared list, and rebuilds
    /// the invite scroll. Without an fbid it only hides the frame.
    /// </summary>
    IEnumerator CheckFacebookLinkedSchedule()
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.CheckFacebookLinkedSchedule()" );
        m_bHubCallbackFuncSuccess = false;

        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "user/me", string.Empty, gameObject, "GetHubUserInfoCallback" );

        while( !m_bHubCallbackFuncSuccess )
        {
            yield return null;
        }
        
        if( IsFacebookLinked() == true )
        {
            BindFBPacket.instance.BindFBPacketSendMessage();
            
            while( BindFBPacket.instance.GetReceiveSuccessFlag() == false )
            {
                yield return null;
            }

            m_listQueryFriendInfo.Clear();
            m_bHubCallbackFuncSuccess = false;
            // faceboo 친구 목록 획득 ( 친구가 앱 사용중이 아니면 제외됨. )
            C2SHub2Plugin.C2SHub.plugin.SocialRequest( "facebook", "social/request_invitation_list", null, gameObject, "FBInvitationListCallback" );

            while( !m_bHubCallbackFuncSuccess )
            {
                yield return null;
            }

            m_bHubCallbackFuncSuccess = false;
            // 게임 안한 친구 정보를 가져온다.
            C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/other", string.Empty, gameObject, "GetHubOtherFriendCallback" );
            while( !m_bHubCallbackFuncSuccess )
            {
                yield return null;
            }

            Total_Scroll_Manager.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Create_Friend_Invite_Scroll_Frame();
        }
        SysComManager.instance.HideDelayFrame( "C2SHub2Manager.CheckFacebookLinkedSchedule()" );
    }

    void GetReceiveFriendList()
    {
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "friends/receive_list", string.Empty, gameObject, "GetReceiveFriendListCallback" );
    }

    /// <summary>
    /// Registers the target object only if the uid is not already present, so a second call for the
    /// same uid keeps the first object, while the request is sent every time.
    /// </summary>
    public void GetUserPicInfo( long lHubUID, GameObject objFriendImg )
    {
        if( !m_objFaceImage.ContainsKey( lHubUID ) )
        {
            m_objFaceImage.Add( lHubUID, objFriendImg );
        }
        
        C2SHub2Plugin.C2SHub.plugin.AsyncRequest( "user/" + lHubUID.ToString(), string.Empty, gameObject, "GetUserPicInfoCallback" );
    }

    /// <summary>
    /// On success the downloaded texture goes to the registered object, the registration is
    /// removed, and the texture is cached in ImageStreamManager even when no object was registered.
    /// On failure the default face texture is applied and the registration is removed, without
    /// caching.
    /// </summary>
    IEnumerator SetDownFaceImage( long lHubUid, string strFaceURL )
    {
        WWW		www = new WWW( strFaceURL );
        yield return www;

        if( www.error == null )
        {
            if( m_objFaceImage.ContainsKey( lHubUid ) )
            {
				ImageStreamManager.instance.ChangeTexture( m_objFaceImage[ lHubUid ], www.texture );
                
                if( m_objFaceImage.ContainsKey( lHubUid ) )
                {
                    m_objFaceImage.Remove( lHubUid );
                }
            }

            ImageStreamManager.instance.AddFaceImage( lHubUid, www.texture );
        }
        else
        {
            if( m_objFaceImage.ContainsKey( lHubUid ) )
            {
				ImageStreamManager.instance.ChangeTexture( m_objFaceImage[ lHubUid ], ImageStreamManager.instance.GetDefaultFaceTexture() );
                
                if( m_objFaceImage.ContainsKey( lHubUid ) )
                {
                    m_objFaceImage.Remove( lHubUid );
                }
            }
        }
    }

    /// <summary>
    /// A reply of exactly "{}" is ignored, so the target stays registered. On success the uid and
    /// picture URL from the reply start the download. On failure the uid is recovered from "type"
    /// by removing "user", backslashes and slashes, so "user/123" gives "123", and the default face
    /// is shown.
    /// </summary>
    void GetUserPicInfoCallback( string strJSON )
    {
        if( strJSON == "{}" )
        {
        }
        else
        {
            JSONObject jsonObj = new JSONObject( strJSON );
            JSONObject error_code = jsonObj.GetField("error_code");
            
		    if( null != error_code && (int)error_code.n == 0 )
		    {
                long lHubUID = System.Convert.ToInt64(jsonObj.GetField("uid").str);
                m_strRequestUserPicURL = jsonObj.GetField("picture").str;
                // Removing backslashes turns escaped slashes such as \/ into plain /.
                m_strRequestUserPicURL = m_strRequestUserPicURL.Replace( "\\", string.Empty );
                
                StartCoroutine( SetDownFaceImage( lHubUID, m_strRequestUserPicURL ) );
            }
            else
            {
                string strHubUid = jsonObj.GetField("type").str;
                strHubUid = strHubUid.Replace( "user", string.Empty );
                strHubUid = strHubUid.Replace( "\\", string.Empty );
                strHubUid = strHubUid.Replace( "/", string.Empty );

                // Convert.ToInt64 throws FormatException if any characters other than the number
                // remain after these replacements.
                long lHubUID = System.Convert.ToInt64( strHubUid );
                if( m_objFaceImage.ContainsKey( lHubUID ) )
                {
					ImageStreamManager.instance.ChangeTexture( m_objFaceImage[ lHubUID ], ImageStreamManager.instance.GetDefaultFaceTexture() );
                    
                    if( m_objFaceImage.ContainsKey( lHubUID ) )
                    {
                        m_objFaceImage.Remove( lHubUID );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the frame, which FBShareAppCallback hides, and builds the share JSON. Its name is the
    /// table caption formatted with the user id, its link is the market link, its description is
    /// the caller's text, and its picture is the table's link picture; values are inserted without
    /// escaping.
    /// </summary>
    public void SocialShareMessage(SocialPostTable stPostTable, string bodyMessage )
    {
        SysComManager.instance.ViewDelayFrame( "C2SHub2Manager.FBShareAppCallback()" );
        
        string strSendMessage = "{" +
            "\"name\": \"" + SocialPostMessage(stPostTable.szCaption, GetHubUserID()) + "\"," +
            "\"link\": \"" + SocialPostManager.instance.GetMarketLink() + "\"," +
            "\"description\": \"" + bodyMessage + "\"," +
            "\"picture\": \"" + stPostTable.uLinkPicture + "\"" +
            "}";
        
        C2SHub2Plugin.C2SHub.plugin.SocialRequest( "facebook", "social/share_app_activity", strSendMessage, gameObject, "FBShareAppCallback" );
    }

    /// <summary>
    /// string.Format replaces numbered placeholders with the arguments: body "Join {0}!" with "123"
    /// gives "Join 123!".
    /// </summary>
    public string SocialPostMessage(string body, params object[] Msg) {
        return string.Format (body, Msg);
    }

    /// <summary>
    /// Hides the frame for every result; codes 0 and 2001 get no extra handling.
    /// </summary>
    private void FBShareAppCallback( string strJSON )
    {
        JSONObject jsonObj = new JSONObject( strJSON );
        JSONObject error_code = jsonObj.GetField("error_code");
        
        if( null != error_code && (int)error_code.n == 0 )
		{
        }
        else if( (int)error_code.n == 2001 )
        {
        }
		SysComManager.instance.HideDelayFrame( "C2SHub2Manager.FBShareAppCallback()" );
	}
}
