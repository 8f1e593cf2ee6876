using UnityEngine;

public class SettingManager : MonoBehaviour
{
    private static SettingManager s_Instance = null;
    public static SettingManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(SettingManager)) as SettingManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("SettingManager");
                    s_Instance = container.AddComponent(typeof(SettingManager)) as SettingManager;
                }
            }

            return s_Instance;
        }
    }

    public enum SWITCH
    {
        OFF = 0,
        ON,
    }

    public enum NETWORK
    {
        OFF_LINE = 0,
        ON_LINE,
    }

    // 테스트 계정 번호 (m_lHubUid 의 인덱스), NONE 이면 에뮬레이터 로그인
    public enum C2SHUB_PASS_ID
    {
        NONE = 0,
    }

    //--------------------------------------
    // 네트워크
    //--------------------------------------
    public string   m_strServerURL          = "http://127.0.0.1:18080/";   // 게임 서버 주소 (GET 은 뒤에 ?login_key=... 를 붙인다)
    public bool     m_bPostUse              = false;                        // true : POST(SecretManager) , false : GET
    public float    m_fPacketResendTime     = 10.0f;                        // 응답 대기 시간(초), 넘으면 재전송
    public NETWORK  m_eSetNetState          = NETWORK.ON_LINE;
    public string   m_szQAVersion           = "1.0.0";                      // 앱 버전 (check_ver, notice, CDN 리스트)
    public string   m_szReleaseVersion      = "1.0.0";                      // 옵션 화면 표시 버전

    // CDN
    public SWITCH   m_eAllowCDN             = SWITCH.OFF;                   // OFF : Resources 에서 읽는다
    public float    m_fCDNListWaitTime      = 10.0f;
    public float    m_fCDNTotalWaitTime     = 60.0f;

    // HUB
    public SWITCH           m_eDRATADEXHub      = SWITCH.OFF;
    public C2SHUB_PASS_ID   m_eDRATADEXPassID   = C2SHUB_PASS_ID.NONE;
    public long[]           m_lHubUid           = new long[1];
    public string           m_strTestUDID       = "12345";                  // 에디터(에뮬레이터) 로그인 UDID, 숫자

    //--------------------------------------
    // 테스트 모드 (m_eLevelTest == ON 일 때 ts_mod_user_info 로 보낸다)
    //--------------------------------------
    public SWITCH   m_eLevelTest                    = SWITCH.OFF;
    public int      m_iTestLevel                    = 10;
    public int      m_iUserCoin                     = 100000;
    public int      m_iUserGem                      = 1000;
    public int      m_iUserTurn                     = 10;
    public int      m_iStaticQuestId                = 0;
    public int      m_iStaticLevelQuestId           = 1001;         // tb_questlevel 의 첫 퀘스트 (0 이면 TestModePacket 이 1 로 보낸다)
    public bool     m_bInitPresentRecord            = false;
    public int      m_iStaticStageId                = 0;
    public bool     m_bAcceptAllianceFromFriends    = true;
    public int      m_iUserCoupon                   = 0;
    public int      m_iUserFriendShipPoint          = 0;
    public int      m_iUserTrophyPoint              = 0;
    public int      m_iUserMatchPoint               = 0;

    public SWITCH   m_eViewAvata                    = SWITCH.OFF;
    public SWITCH   m_ePrintConsole                 = SWITCH.OFF;
    public SWITCH   m_eActiveSkillTest              = SWITCH.OFF;

    //--------------------------------------
    // 밸런스
    //--------------------------------------
    public int      m_ItemCutNumber                 = 4000000;      // 이 번호 이상은 드랍 아이템(tb_item_csv), 미만은 사용 아이템(tb_useitem_csv)
    public int      m_iMaxCoin                      = 99999999;
    public int      m_iMaxGem                       = 99999;
    public int      m_iMaxFriendCnt                 = 50;
    public int      m_iMaxPostCnt                   = 100;
    public int      m_iDeleteMail                   = 30;           // 우편 보관 일수
    public int      m_iCurrentMaxLevel              = 50;

    // 슬롯
    public int      m_iMaxHeroSlot                  = 100;
    public int      m_iMaxItemSlot                  = 100;
    public int      m_iNowMaxUnitSlot               = 30;           // full_synchronize 에서 갱신
    public int      m_iNowMaxItemSlot               = 30;           // 아이템 인벤 응답에서 갱신
    public int      m_iAddSlotCnt                   = 5;            // 한번에 늘어나는 슬롯 수
    public int      m_iAddSlotGem                   = 10;           // 슬롯 확장 비용
    public int      m_iAddSlotNumber                = -1;           // 슬롯 추가 카드 표시값
    public float    m_iAddSlotViewPersent           = 0.8f;         // 보유 수가 (슬롯 * 이 값) 이상이면 슬롯 추가 카드 표시

    // 비용 (tb_manage_csv 가 있으면 ModifyManageSetting 에서 덮어쓴다)
    public int      m_iFriendshipGachaCost          = 200;
    public int      m_iGemGachaCost                 = 30;
    public int      m_iStraightGachaCost            = 270;
    public int      m_iReviveGem                    = 5;
    public int      m_iSkillPointResetCost          = 30;
    public int      m_iSubQuestRefreshGem           = 5;
    public int      m_iOpenUserCoin                 = 100;          // 적 정보 보기 비용 (레벨당)

    // 보상
    public int      m_iFacebookLoginBonus           = 10;
    public int      m_iHubLoginBonus                = 10;

    // 오픈 레벨
    public int      m_iGateOpen                     = 10;           // 영웅 모드
    public int      m_iResetOpen                    = 5;            // 계정 초기화
    public string   m_iMasteryPossibleLv            = "5;10;15";    // 0 스킬습득 ; 1 영웅 탭 ; 2 부대 탭
    public int      m_iCard_View_Plus_Level         = 5;            // 현재 레벨 + 이 값 까지 건물 카드 표시

    public int      m_iRecoveryEnergyTime           = 300;          // 에너지 1 회복 시간(초)

    // 전투
    public int      m_iGetAngryBase                 = 0;            // 분노 게이지 시작값 (0~100)
    public int      m_iNormalAnger                  = 5;
    public int      m_iSpecialAnger                 = 10;
    public float    m_fBattleLoseWaitTime           = 10.0f;
    public float    m_fSkipBattleSpeed              = 10.0f;

    // 화면
    public float    m_fScreen_Width                 = 960.0f;
    public float    m_fScreen_Height                = 640.0f;
    public float    m_fHideWorldIconMagin           = 1.0f;

    private bool    m_bTitleImageFlag       = false;
    private string  m_strNoticeDate         = string.Empty;
    private string  m_strNoticeTitle        = string.Empty;
    private string  m_strNoticeMessage      = string.Empty;
    private int     m_iMaxNodeIndex         = 0;

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public string GetConnectURL()
    {
        return m_strServerURL;
    }

    public bool GetPostUse()
    {
        return m_bPostUse;
    }

    public float GetfPacketResendTime()
    {
        return m_fPacketResendTime;
    }

    public string GetReleaseVersion()
    {
        return m_szReleaseVersion;
    }

    public float GetCDNListWaitTime()
    {
        return m_fCDNListWaitTime;
    }

    public float GetCDNTotalWaitTime()
    {
        return m_fCDNTotalWaitTime;
    }

    // 인트로 타이틀 이미지가 떠 있는지
    public void SetTitleImageFlag(bool bFlag)
    {
        m_bTitleImageFlag = bFlag;
    }

    public bool GetTitleImageFlag()
    {
        return m_bTitleImageFlag;
    }

    // 공지 (notice 응답)
    public void Set_Notice(string strDate, string strTitle, string strMessage)
    {
        m_strNoticeDate = strDate;
        m_strNoticeTitle = strTitle;
        m_strNoticeMessage = strMessage;
    }

    public string Get_Notice_Date()
    {
        return m_strNoticeDate;
    }

    public string Get_Notice_Title()
    {
        return m_strNoticeTitle;
    }

    public string Get_Notice_Message()
    {
        return m_strNoticeMessage;
    }

    // 스토리 노드 중 첫 미공개 노드의 인덱스 (tb_node_csv)
    public int MaxNodeIndexValue
    {
        get { return m_iMaxNodeIndex; }
        set { m_iMaxNodeIndex = value; }
    }

    // tb_manage_csv 로드 후 설정값 갱신
    public void ModifyManageSetting()
    {
        ManageTable manageTable = TableManager.instance.GetManageTable();

        m_iFriendshipGachaCost  = manageTable.iFriendshipGachaCost;
        m_iGemGachaCost         = manageTable.iGemGachaCost;
        m_iStraightGachaCost    = manageTable.iStraightGachaCost;
    }
}
