/*
 * Queues game requests from the rest of the client, sends them to one server URL, and routes each
 * reply to the handler for the command it names. Callers only append commands to m_NetCommandList
 * through the add...Packet methods. The NetProcessSchedule coroutine ticks every 0.1 s: it moves
 * that queue into m_SendNetCommandList, builds one GET query or one signed POST body from the head
 * of the queue, and waits for the reply. Consecutive PACK commands are merged into one pack
 * request, while interrupt and ALIVE commands go alone. A request with no reply within the resend
 * time is sent again with resend set, and after the retry limit an error is raised through
 * SysComManager. Every request in both formats carries the login key, account id and a command_idx
 * counter shared by the two formats.
 */
using UnityEngine;
using System.Text;
using System;
using JsonFx.Json;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// A single shared instance is reached through the instance property. Awake marks it
/// DontDestroyOnLoad, so the two queues, the command_idx counter and the running coroutine survive
/// scene loads.
/// </summary>
public class NetProcManager : MonoBehaviour 
{
    /// <summary>
    /// Filled lazily by the instance getter rather than by Awake, and cleared by OnApplicationQuit.
    /// </summary>
    private static NetProcManager s_Instance = null;
    /// <summary>
    /// Returns the cached manager if there is one. Otherwise it uses a manager already in the
    /// loaded scenes, or else creates a GameObject named NetProcManager and adds the component.
    /// Adding the component runs Awake at once, so setInit has already run when the new instance is
    /// returned.
    /// </summary>
    public static NetProcManager instance
    {
        get
        {
            // The scene search runs only while the cache is empty, so FindObjectOfType is paid
            // once per cache lifetime, not on every access.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(NetProcManager)) as NetProcManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("NetProcManager");
                    s_Instance = container.AddComponent(typeof(NetProcManager)) as NetProcManager;
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Commands added by callers wait here until a WAIT-state flush. Only setSendStatus(true) moves
    /// them to the send queue, so anything added while a reply is awaited stays here until the next
    /// flush.
    /// </summary>
    private List<NetCommand> m_NetCommandList = new List<NetCommand>();
    /// <summary>
    /// Commands already handed to the sender. sendPacket and sendPostPacket remove from the front
    /// only the entries they put into the current request, so the rest keep their order for the
    /// next round.
    /// </summary>
    private List<NetCommand> m_SendNetCommandList = new List<NetCommand>();

    public enum INFLOW_TYPE
    {
        INFLOW_TYPE_EMULATOR = 0,
        INFLOW_TYPE_DUMY,
        INFLOW_TYPE_GALRAREX_HUB,
    }

    /// <summary>
    /// Client-side request kinds. Requests carry the command name returned by GetPacketCommand, not
    /// these numbers. Each CHECK_ login type shares its name with its login counterpart, and the
    /// echo flag of the reply picks the handler.
    /// </summary>
    public enum NetMessageType
    {
        /// <summary>
        /// NONE is what the send methods return when no command was picked from the queue.
        /// GetPacketCommand has no name for it.
        /// </summary>
        NONE = -1,
        FAIL = 0,
        BUILD = 2,
        NEXTBUILDSTEP = 3,
        EXPANSIONFIELD = 4,
        MOVEBUILDING = 5,
        SELLBUILDING = 6,
        BUILDINFO = 7,
        USERINFO = 8,
        ENDPRODUCE = 9,
        BEGINPRODUCE = 10,
        ADDTURN = 11,
        SEARCHENEMYS = 12,
        HIDDENENEMY = 13,
        BATTLEENEMY = 14,
        ARMIESINFO = 15,
        ITEMSINFO = 16,
        ITEMIVEN = 17,
        BATTLERESULT = 18,
        BATTLEREWARD = 19,
        ALLBUILDINFO = 20,
        REMOVEARMY = 21,
        SET_TEST_MODE = 23,
        QUESTS_INFO = 25,
        COMPLETE_QUEST = 26,
        BUY_SUB_QUEST = 27,
        START_QUEST = 28,
        CANCEL_SUB_QUEST = 29,
        SIMPLE_SYNCHRONIZE = 31,
        /// <summary>
        /// PACK entries at the head of the send queue are batched: all of them up to the first
        /// interrupt or ALIVE command go into one pack request.
        /// </summary>
        PACK = 32,
        SEARCH_SUB_QUEST_PRODUCT = 33,
        ACCELERATE_PRODUCE = 34,
        SEARCH_CASH_PRODUCT = 35,
        BUY_CASH_PRODUCT = 36,
        EMULATOR_LOGIN = 37,
        NOTICE = 38,
        EQUIP_UNIT = 39,
        PASS_HUB_LOGIN = 40,
        MAIL_LIST = 41,
        MAIL_FUNCTION = 42,
        SEARCH_USER = 43,
        READY_BUY_CASH_PRODUCT = 44,
        CHECK_VER = 45,
        CHANGE_PRESENT_OPTION = 47,
        SEND_MAIL = 50,
        ENTER_NODE = 51,
        RESET_ACCOUNT = 52,
        GACHA = 53,
        REVIVE_UNIT = 54,
        BATTLE_BONUS = 55,
        TRAINING_UNIT = 56,
        COME_IN_GACHA = 57,
        TS_MOD_UNIT = 58,
        MAIL_COUNT = 59,
        CHECK_PASS_HUB_LOGIN = 60,
        CHECK_EMULATOR_LOGIN = 62,
        FULL_SYNCHRONIZE = 66,
        SCENARIO_INFO = 67,
        INFO_PACK = 68,
        TS_MOD_ITEM = 69,
        BATTLE_START = 70,
        SEARCH_BATTLE_ENEMYS = 71,
        BATTLE_CONTINUE = 72,
        BATTLE_RECORD = 73,
        REQUEST_FRIEND = 74,
        REMOVE_FRIEND = 75,
        FRIEND_LIST = 76,
        COME_IN_BATTLE = 77,
        SEARCH_TROPHY_PRODUCT = 78,
        BUY_TROPHY_PRODUCT = 79,
        STRENGTHEN_UNIT = 80,
        EVOLVE_UNIT = 81,
        EXP_MATERIAL_SLOT = 82, 
        SKILL_INFO = 83,
        RESET_SKILL_POINT = 84,
        SET_SKILL = 85,
        INVEST_ADD_SKILL_EFFECT = 86,
        COME_IN_STRENGTHEN_UNIT = 87,
        TAKE_REWARD_STAGE_MISSION = 88,
        STAGE_EVENT_INFO = 89,
        LEVEL_UP = 90,
        SELL_UNIT = 91,
        HUB2_GUEST_LOGIN = 92,
        CHECK_HUB2_GUEST_LOGIN = 93,
        HUB2_LOGIN = 94,
        CHECK_HUB2_LOGIN = 95,
        BIND_HUB2 = 96,
        CHECK_BIND_HUB2 = 97,
        BIND_FACEBOOK = 98,
        INVITE_FRIEND = 99,
        COME_IN_INVITE = 100,
        RECOMMEND_SEARCH_USER = 101,
        REVIEW_REWARD = 102,
        SERVER_PUSH = 103,
        CHANGE_OPTION = 104,
        OPTION_SYNC = 105,
        EXPANSION_ITEM_SLOT = 106, 
        EXPANSION_UNIT_SLOT = 107, 
        HERO_DISASSEMBLE = 108,
        RANKING_CONNECT = 109,
        TAKE_BATTLE_SOCIAL_POINT = 110,
        BUY_GEM_PRODUCT = 111,
        /// <summary>
        /// ALIVE is sent on its own. Unlike other types, the schedule returns to WAIT right after
        /// sending it instead of waiting for a reply, and the next send disposes that request.
        /// </summary>
        ALIVE = 112,
        COME_IN_RANK_REWARD = 113,
        TAKE_RANK_REWARD = 114,
        COME_IN_COLLECTION = 115,
        TAKE_COLLECTION_REWARD = 116,
    }

    /// <summary>
    /// One entry of a POST pack's command_list. Its field names are the keys addPackPacket writes
    /// by hand for GET, so both paths produce entries shaped {"szCommandName":...,
    /// "param_list":...}.
    /// </summary>
    public class addPacket
    {
        public string szCommandName;

        public object param_list;
    }

    /// <summary>
    /// Serialized as the POST req_jsondata value, giving {"bQuestList":true}, the same text
    /// AddQuestPacket escapes into the GET query.
    /// </summary>
    private class AddQuestPacketInfo
    {
        public bool bQuestList = true;
    }

    /// <summary>
    /// Body of a POST pack command, serialized with the same keys as the {"iCommandTime":...,
    /// "command_list":[...]} text that AddPackCommand builds for GET.
    /// </summary>
    public class addPackSend
    {
        public long iCommandTime;

        public List<object> command_list;
    }

    /// <summary>
    /// States of the NetProcessSchedule loop. The normal cycle is WAIT, SEND, RECEIVE, then back to
    /// WAIT, or to SEND when leftovers remain. RECEIVE moves to RESEND on timeout, and RESEND
    /// returns to RECEIVE after each retry.
    /// </summary>
    public enum NetWorkProcessStatus
    {
        WAIT = 0,
        SEND,
        RECEIVE,
        RESEND,
        DISCONNECTED
    }

    /// <summary>
    /// Read once per tick by NetProcessSchedule and changed only through the set...Status methods.
    /// </summary>
    private NetWorkProcessStatus m_NetworkProcessStatus;

    //경과시간 카운트
    private const float m_fPacketWaitTime = 0.1f;

    //송신 관련
    private const int m_iResendMaxCount = 3;
    /// <summary>
    /// Retries already made for the request now awaiting a reply; reset to 0 by setWaitStatus and
    /// setInit. RESEND gives up once this exceeds m_iResendMaxCount (3). At counts 0, 1, 2 and 3 it
    /// retries and increments, so a request is sent once plus four retries, and at count 4 the
    /// resend-count error is shown.
    /// </summary>
    private int m_iResendCount;

    /// <summary>
    /// Set by the addInterrupt methods so that WAIT flushes on the next 0.1 s tick instead of
    /// waiting out the 2-second window. setSendStatus(true) and an empty WAIT flush clear it.
    /// </summary>
    private bool m_bInterruptFlush;
    /// <summary>
    /// Decides whether the second and later retries show CLIENT_PACKET_ERROR. Interrupt adds set
    /// it, setSendStatus(true) keeps it only for a flush caused by an interrupt, and setWaitStatus
    /// clears it, so background traffic retries without that popup.
    /// </summary>
    private bool m_bVeiewNetError;

    /// <summary>
    /// Full GET query last built by sendPacket, including its resend and client_time suffix;
    /// resendPacket trims and resends it.
    /// </summary>
    private string m_SentPacket;
    /// <summary>
    /// Last POST body object built by MakeSendPacketPosyType. resendPostPacket changes its resend
    /// and client_time fields and serializes it again, so a retry carries the same command_idx as
    /// the first send.
    /// </summary>
    private object m_SentObjPacket;
    /// <summary>
    /// Working text for the request being built; each send method overwrites it.
    /// </summary>
    private string m_strMakeSendPacket;

    /// <summary>
    /// Start of the current WAIT window; pending commands are flushed once Time.time is 2 seconds
    /// past it.
    /// </summary>
    private float m_BeginWaitTime;
    /// <summary>
    /// Time the latest send or resend entered RECEIVE. It is compared with GetfPacketResendTime to
    /// decide when to retry.
    /// </summary>
    private float m_BeginReceiveTime;

    /// <summary>
    /// Value written into command_idx. It rises by one for each newly built request in either
    /// format, while retries keep the earlier value because they reuse the stored request.
    /// </summary>
    private int m_iSendCountIdx = 0;
    
    //WWW 클래스
    private WWW m_WWW;

    /// <summary>
    /// Read only when a request is built. Changing it therefore affects every request built
    /// afterwards, including commands already queued but not yet sent, but never a retry.
    /// </summary>
    private bool m_bQuestRunState = false; // 퀘스트 정보를 같이 보낼건지에 대한 bool 변수
    public bool QuestRunStateValue
    {
        get { return m_bQuestRunState; } 
        set { m_bQuestRunState = value; }
    }

    /// <summary>
    /// With the cache dropped, any access to instance after this point searches the scene or
    /// creates a new manager again.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    //함수명 : Awake
    //기능 : 객체가 생성되었을때 호출되는 함수\n
    void Awake()
    {
        // Keeps this manager, its queues and its running coroutine alive when scenes change.
        DontDestroyOnLoad(this);

        // setInit ends in setWaitStatus, which reads frames on SysComManager.instance, so
        // SysComManager must be reachable when this component wakes.
        setInit();

        // Numbering restarts at 0 only when a manager is created; setInit leaves it alone.
        m_iSendCountIdx = 0;
    }

    //함수명 : Start
    //기능   : 첫 번째 스크립트상의 위치에서 최초로 Update함수가 호출되기 전에 한번 호출.
    void Start()
    {
        // The coroutine is started by name, which is what lets StopCoroutine with the same string
        // end it.
        StartCoroutine("NetProcessSchedule");
    }

    /// <summary>
    /// Drops every queued and half-sent command, clears the retry count and enters WAIT. The
    /// interrupt flag and command_idx are left unchanged. A request still in flight is not disposed
    /// here; the next send disposes it and its reply is never read.
    /// </summary>
    public void setInit()     
    {
        m_iResendCount = 0;
        m_NetCommandList.Clear();
        m_SendNetCommandList.Clear();
        setWaitStatus();
    }

    /// <summary>
    /// Returns to idle. It hides the network delay frame and the error frame if shown, clears the
    /// retry count and the error flag, and restarts the 2-second window.
    /// </summary>
    private void setWaitStatus() 
    {
        if (SysComManager.instance.m_DelayFrameNet.activeSelf == true)
        {
            // In scene 0 the delay frame is always hidden. In later scenes it stays up while
            // CallDRATADEXGetInAppSwitchFlag returns true.
            if (Application.loadedLevel == 0)
            {
                SysComManager.instance.HideNetDelayFrame("NetProcManager.setWaitStatus");
            }
            else
            {
                if (ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag() == false)
                {
                    SysComManager.instance.HideNetDelayFrame("NetProcManager.setWaitStatus");
                }
            }
        }

        if (SysComManager.instance.m_NetErrorFrame.activeSelf == true)
        {
            SysComManager.instance.HideViewErrorFrame();
        }

        // The next request starts its retry count from zero.
        m_iResendCount = 0;
        m_bVeiewNetError = false;
        m_BeginWaitTime = Time.time;
        m_NetworkProcessStatus = NetWorkProcessStatus.WAIT;
    }

    /// <summary>
    /// bWaitToSend is true when WAIT flushes; the whole pending queue is then pulled into the send
    /// queue. It is false when RECEIVE finds leftovers; only those are sent next, and commands
    /// added meanwhile wait for the next flush.
    /// </summary>
    private void setSendStatus(bool bWaitToSend) 
    {
        m_NetworkProcessStatus = NetWorkProcessStatus.SEND;

        if (bWaitToSend == true)
        {
            if (m_bInterruptFlush == true)
            {
                // Retry popups are enabled only for a flush caused by an interrupt. A timed
                // 2-second flush sends with them off.
                m_bVeiewNetError = true;
            }
            else
            {
                m_bVeiewNetError = false;
            }

            m_bInterruptFlush = false;

            // Appending after any leftovers keeps the overall order: older unsent commands go out
            // before the newly flushed ones.
            m_SendNetCommandList.AddRange(m_NetCommandList);
            m_NetCommandList.Clear();
        }
    }
    
    /// <summary>
    /// Starting the timer here means the same timeout applies to a first send and to every retry.
    /// </summary>
    private void setReceiveStatus() 
    {
        m_NetworkProcessStatus = NetWorkProcessStatus.RECEIVE;
        m_BeginReceiveTime = Time.time;
    }

    /// <summary>
    /// Public, so another caller can force a retry; the next tick then resends the stored request
    /// and restarts the reply timer.
    /// </summary>
    public void setResendStatus() 
    {
        m_NetworkProcessStatus = NetWorkProcessStatus.RESEND;
    }

    private void setDisconnectStatus() 
    {
        m_NetworkProcessStatus = NetWorkProcessStatus.DISCONNECTED;
    }

    /// <summary>
    /// POST version of the head-of-queue selection. An interrupt or ALIVE command at the head is
    /// taken alone. If one appears after PACK entries, the scan stops before it so it waits for the
    /// next round. PACK entries are collected into one list. The method returns the type sent, or
    /// NONE if nothing was picked.
    /// </summary>
    private NetMessageType sendPostPacket()
    {
        NetMessageType eSendMessageType = NetMessageType.NONE;

        int miSendCount = 0;
        object strSendMessageObj = null;
        List<object> strSendMessageObjList = new List<object>();

        // Example: with [PACK a, PACK b, interrupt c] the loop collects a and b, breaks at c
        // without counting it, and removes 2 entries, leaving c at the head for the next SEND.
        for (int iJdx = 0; iJdx < m_SendNetCommandList.Count; iJdx++)
        {
            NetCommand netCommand = (NetCommand)m_SendNetCommandList[iJdx];

            if (netCommand.isInterrupt() == true)
            {
                // Checking that the pack list is still empty is what keeps an interrupt from
                // joining a batch already started.
                if (strSendMessageObjList.Count < 1)
                {
                    eSendMessageType = netCommand.getMessageType();
                    strSendMessageObj = netCommand.getObject();

                    miSendCount++;
                }

                break;
            }
            else
            {
                if (netCommand.getMessageType() == NetMessageType.ALIVE)
                {
                    if (strSendMessageObjList.Count < 1)
                    {
                        eSendMessageType = netCommand.getMessageType();
                        strSendMessageObj = netCommand.getObject();

                        miSendCount++;
                    }

                    break;
                }
                else
                {
                    // An entry that is neither interrupt, ALIVE nor PACK is still counted below
                    // and so removed from the queue, but it adds nothing to the request.
                    if (netCommand.getMessageType() == NetMessageType.PACK)
                    {
                        if (strSendMessageObjList.Count < 1)
                        {
                            eSendMessageType = NetMessageType.PACK;

                            strSendMessageObjList.Add(netCommand.getObject());
                        }
                        else
                        {
                            strSendMessageObjList.Add(netCommand.getObject());
                        }
                    }
                }
            }

            // Counts each entry passed without a break; this is exactly the number RemoveRange
            // takes off the front.
            miSendCount++;
        }

        m_SendNetCommandList.RemoveRange(0, miSendCount);

        if (eSendMessageType == NetMessageType.PACK)
        {
            // Wraps the collected entries with UserManager's current command time in an
            // addPackSend object.
            strSendMessageObj = AddPackPostCommand(strSendMessageObjList);
        }

        // Besides returning the JSON text, this stores the body object in m_SentObjPacket and
        // advances command_idx.
        m_strMakeSendPacket = MakeSendPacketPosyType(eSendMessageType, strSendMessageObj);

        sendPost(m_strMakeSendPacket);

        return eSendMessageType;
    }
    
    //기능 : 어떤 명령어? 어떤 명령을 실행중인가 찾는다. 
    private NetMessageType sendPacket()
    {
        // GET version of the same selection as sendPostPacket. PACK entries are joined as JSON
        // text separated by commas, then wrapped, URL-escaped into the query and sent. The full
        // query is kept in m_SentPacket for resendPacket.
        NetMessageType eSendMessageType = NetMessageType.NONE;

        int miSendCount = 0;
        // null marks that nothing has been picked yet; the loop tests this instead of a count.
        m_strMakeSendPacket = null;

        for (int iJdx = 0; iJdx < m_SendNetCommandList.Count; iJdx++)
        {
            NetCommand netCommand = (NetCommand)m_SendNetCommandList[iJdx];  

            if (netCommand.isInterrupt() == true) 
            {                
                if (m_strMakeSendPacket == null) 
                {
                    m_strMakeSendPacket = netCommand.getPacket();

                    eSendMessageType = netCommand.getMessageType();

                    miSendCount++;
                }

                break;
            }
            else 
            {
                if (netCommand.getMessageType() == NetMessageType.ALIVE)
                {
                    if (m_strMakeSendPacket == null)
                    {
                        m_strMakeSendPacket = netCommand.getPacket();

                        eSendMessageType = netCommand.getMessageType();

                        miSendCount++;
                    }

                    break;
                }
                else
                {
                    if (netCommand.getMessageType() == NetMessageType.PACK)
                    {
                        // Example: packs a = {"szCommandName":"build", "param_list":{"x":1}} and b
                        // = {"szCommandName":"gacha", "param_list":{}} become the text "a,b" here.
                        // AddPackCommand then gives {"iCommandTime":T, "command_list":[a,b]}.
                        if (m_strMakeSendPacket == null)
                        {
                            // ex) enter_gacha&change_hero&end_gacha
                            m_strMakeSendPacket = netCommand.getPacket();

                            eSendMessageType = NetMessageType.PACK;
                        }
                        else
                        {
                            // ex) enter_gacha&change_hero&end_gacha,change_hero&end_gacha
                            StringBuilder strTempPacket = new StringBuilder();
                            strTempPacket.Append(m_strMakeSendPacket);
                            strTempPacket.Append(",");
                            strTempPacket.Append(netCommand.getPacket());
                            m_strMakeSendPacket = strTempPacket.ToString();
                        }
                    }
                }
            }

            miSendCount++;
        }       

        // As in the POST path, entries stopped at by the break remain at the head for the next
        // SEND.
        m_SendNetCommandList.RemoveRange(0, miSendCount);

        if (eSendMessageType == NetMessageType.PACK)
        {
            // ex) command=pack&iCommandTime=0927384663748274&command_list=[enter_gacha&change_hero&end_gacha],[change_hero&end_gacha] 
            m_strMakeSendPacket = AddPackCommand(m_strMakeSendPacket);
        }

        // ex) login_key~~~
        m_strMakeSendPacket = MakeSendPacketGetType(eSendMessageType, m_strMakeSendPacket);

        // ex) commadn=pack&command_jsondata=enter_node&currentArea=ddd&..... // 공백은 변환해서 보내줌
        send(m_strMakeSendPacket);

        // Saved after MakeSendPacketGetType, so the stored text ends with the resend=false and
        // client_time fields that resendPacket cuts off.
        m_SentPacket = m_strMakeSendPacket;
   
        return eSendMessageType;
    }

    /// <summary>
    /// Rebuilds the last GET query with resend=true and a new client_time and sends it again.
    /// command_idx and every other field stay as first sent.
    /// </summary>
    private void resendPacket()
    {
        // Cuts a fixed 38 characters off the end of the stored query before the new suffix is
        // appended.
        string sendPacket = m_SentPacket.Remove(m_SentPacket.Length - 38);

        StringBuilder strResendPacket = new StringBuilder();
        strResendPacket.Append(sendPacket);
        strResendPacket.Append("&resend=true");
        strResendPacket.Append("&client_time=");
        // Same format as the first send: nine integer digits and two decimals, so 12.3 seconds
        // since startup gives 000000012.30.
        strResendPacket.Append(string.Format("{0:000000000.00}", Time.realtimeSinceStartup));
        string strResendMassagePacket = strResendPacket.ToString();

        send(strResendMassagePacket);
    }

    /// <summary>
    /// Reuses the stored PostBodyJson: sets resend to true, refreshes client_time, serializes it
    /// again and posts it through sendPost. sendPost computes new WZTIME and VKEY headers for the
    /// changed body.
    /// </summary>
    private void resendPostPacket()
    {
        ((PostBodyJson)m_SentObjPacket).resend = true;
        ((PostBodyJson)m_SentObjPacket).client_time = string.Format("{0:000000000.00}", Time.realtimeSinceStartup);

        string JsonData;
        JsonData = JsonWriter.Serialize(m_SentObjPacket);

        sendPost(JsonData);
    }

    /// <summary>
    /// Sends a GET by appending the query to the connect URL. Any earlier request object is
    /// disposed first, so a reply it was still waiting for is lost.
    /// </summary>
    private void send(string sendPacket)
    {
        if (m_WWW != null)
        {
            m_WWW.Dispose();
            m_WWW = null;
        }

        // The query starts with "?", so GetConnectURL must return the bare URL without its own
        // query string.
        sendPacket = SettingManager.instance.GetConnectURL() + sendPacket;

        m_WWW = new WWW(sendPacket);
    }

    /// <summary>
    /// Sends a POST. The JSON text is signed and encoded through SecretManager and posted to the
    /// connect URL, replacing any earlier request object.
    /// </summary>
    private void sendPost(string sendPacket)
    {
        if (m_WWW != null)
        {
            m_WWW.Dispose();
            m_WWW = null;
        }
        WWWForm JsonHead = new WWWForm();
        Hashtable JsonHeaders = JsonHead.headers;
        // One tick value feeds the WZTIME header, the VKEY input and the body encoding, so all
        // three describe the same request.
        long lSendTicks = DateTime.Now.Ticks;
        JsonHeaders["WZTIME"] = lSendTicks.ToString();
        JsonHeaders["VKEY"] = SecretManager.instance.GetPostHeader_VKEY(sendPacket, lSendTicks.ToString());
        JsonHeaders["Content-Type"] = "text/html";

        //Encrypt
        byte[] JsonBody = SecretManager.instance.GetPostBody(sendPacket, lSendTicks);
        
        // The encoded bytes are sent as Base64 text, converted to UTF-8 bytes for the request
        // body.
        string Body = System.Convert.ToBase64String(JsonBody);
        m_WWW = new WWW(SettingManager.instance.GetConnectURL(), System.Text.Encoding.UTF8.GetBytes(Body), JsonHeaders);       
    }

    /// <summary>
    /// Returns true only once the request has finished without an error. A failed request keeps
    /// returning false, so RECEIVE waits out the resend time and then retries it like a lost reply.
    /// </summary>
    private bool isExistReceivePacket()
    {
        if (m_WWW.error != null)
        {
            return false;
        }

        if (m_WWW.isDone == true) 
        {
            return true;
        }
        else 
        {
            if (m_WWW == null) 
            {
                return false;
            }

            return false;
        }
    }

    /// <summary>
    /// Passes the raw reply text to ReceivePacketProcess, then disposes the request so that the
    /// next send starts with no request object.
    /// </summary>
    private void processReceivePacket()
    {
        ReceivePacketProcess(NetMessageType.NONE, m_WWW.text);

        m_WWW.Dispose();
        m_WWW = null;
    }

    /// <summary>
    /// SecretManager decodes the reply from its response headers and text. A null result is
    /// reported as the SYSTEM_ERROR code named below and is not dispatched.
    /// </summary>
    private void processReceivePostPacket()
    {
        Dictionary<string, string> responseHeader = m_WWW.responseHeaders;
        string receiveJsonBody = SecretManager.instance.GetResponseJsonBody(responseHeader, m_WWW.text);

        if (receiveJsonBody != null)
        {
            ReceivePacketProcess(NetMessageType.NONE, receiveJsonBody);
        }
        else
        {
            SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLITEN_HACKING_ERROR);
        }

        // The request is disposed in both branches, so a rejected reply is never read twice.
        m_WWW.Dispose();
        m_WWW = null;
    }

    /// <summary>
    /// Checks only the send queue; commands still in m_NetCommandList are invisible here until the
    /// next WAIT flush.
    /// </summary>
    private bool isExistHaveToSendPacket()
    {
        if (m_SendNetCommandList.Count > 0) 
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Queues a background command. It is sent at the next 2-second flush, or earlier when an
    /// interrupt forces one, without showing the delay frame or retry popups.
    /// </summary>
    public void addStateCheckPacket(NetMessageType eMessageType, string strPacket)
    {
        m_NetCommandList.Add(new NetCommand(false, eMessageType, strPacket));
    }

    /// <summary>
    /// POST form of addStateCheckPacket; the object becomes command_jsondata and is serialized only
    /// when the request is built.
    /// </summary>
    public void addStateCheckPostPacket(NetMessageType eMessageType, object ObjPacket)
    {
        m_NetCommandList.Add(new NetCommand(false, eMessageType, ObjPacket));
    }

    /// <summary>
    /// Queues a command that must travel alone, shows the delay frame and makes the next tick
    /// flush. setWaitStatus later hides the frame once a reply leaves nothing to send, subject to
    /// its scene check.
    /// </summary>
    public void addInterruptPacket(NetMessageType eMessageType, string strPacket)
    {
        m_NetCommandList.Add(new NetCommand(true, eMessageType, strPacket));

        SysComManager.instance.ViewNetDelayFrame("NetProcManager.addInterruptPacket");

        // The flush flag makes WAIT send on the next tick; setSendStatus(true) sees it and keeps
        // the error flag on for that request.
        m_bVeiewNetError = true;
        m_bInterruptFlush = true;
    }

    public void addInterruptPostPacket(NetMessageType eMessageType, object ObjPacket)
    {
        // Same as addInterruptPacket but with an object, which MakeSendPacketPosyType serializes
        // later.
        m_NetCommandList.Add(new NetCommand(true, eMessageType, ObjPacket));

        SysComManager.instance.ViewNetDelayFrame("NetProcManager.addInterruptPostPacket");

        m_bVeiewNetError = true;
        m_bInterruptFlush = true;
    }

    /// <summary>
    /// Wraps one call as JSON text {"szCommandName":"name", "param_list":strPacket} and queues it
    /// as PACK. strPacket is inserted verbatim, so it must already be JSON, and the name is not
    /// escaped. Example: ("gacha", "{}") queues {"szCommandName":"gacha", "param_list":{}}.
    /// </summary>
    public void addPackPacket(string strCommandName, string strPacket)
    {
        //strPacket에 command_list를 만드는 작업

        StringBuilder m_StringData = new StringBuilder();
        m_StringData.Append("{\"szCommandName\":\"");
        m_StringData.Append(strCommandName);
        m_StringData.Append("\", \"param_list\":");
        m_StringData.Append(strPacket);
        m_StringData.Append("}");

        strPacket = m_StringData.ToString();

        m_NetCommandList.Add(new NetCommand(false, NetMessageType.PACK, strPacket));
    }

    /// <summary>
    /// POST form: stores an addPacket object, which is later serialized inside the addPackSend
    /// command_list.
    /// </summary>
    public void addPackPostPacket(string strCommandName, object ObjPacket)
    {
        addPacket data = new addPacket();
        data.szCommandName = strCommandName;
        data.param_list = ObjPacket;

        m_NetCommandList.Add(new NetCommand(false, NetMessageType.PACK, data));
    }

    //함수명 : IEnumerator NetProcessSchedule
    //기능   : switch문으로 현재state에 맞는 함수 호출
    //설명   : m_NetworkProcessStatus 상태에 따라 함수를 호출함.\n
    private IEnumerator NetProcessSchedule()
    {
        // One state step runs per 0.1 s tick for as long as the manager lives. Clearing the flush
        // flag here means an interrupt queued before Start waits for the 2-second window instead
        // of going out on the first tick.
        this.setWaitStatus();
        m_bInterruptFlush = false;

        while (true)
        {
            switch (m_NetworkProcessStatus)
            {
                case NetWorkProcessStatus.WAIT:
                    {
                        // Example: a background command queued 0.5 s into a WAIT window goes out
                        // about 1.5 s later, while an interrupt goes out on the next tick.
                        if (((Time.time - m_BeginWaitTime) >= 2) || (m_bInterruptFlush == true))
                        {
                            if (m_NetCommandList.Count > 0)
                            {
                                // Moves the pending queue into the send queue; SEND builds the
                                // request on the next tick.
                                setSendStatus(true);
                            }
                            else
                            {
                                // Nothing was pending, so the window restarts and the flush
                                // request is dropped; this keeps an empty flush from repeating
                                // every tick.
                                setWaitStatus();
                                m_bInterruptFlush = false;
                            }
                        }
                    }
                    break;
                case NetWorkProcessStatus.SEND:
                    {
                        // If nothing is left to send, the loop falls back to WAIT instead of
                        // building an empty request.
                        if (isExistHaveToSendPacket())
                        {                           
                            NetMessageType eSendMessage;

                            // GetPostUse picks the format; the same setting decides the receive
                            // and retry paths below, so both must see the same value for one
                            // request.
                            if (SettingManager.instance.GetPostUse() == false)
                            {
                                eSendMessage = this.sendPacket();
                            }
                            else
                            {
                                eSendMessage = this.sendPostPacket();
                            }

                            // Only ALIVE skips RECEIVE; every other type waits for a reply or a
                            // timeout.
                            if (eSendMessage == NetMessageType.ALIVE)
                            {
                                setWaitStatus();
                            }
                            else
                            {
                                this.setReceiveStatus();
                            }
                        }
                        else
                        {
                            setWaitStatus();
                        }
                    }
                    break;
                case NetWorkProcessStatus.RECEIVE:
                    {
                        // Once a reply is processed, commands left in the send queue go out on the
                        // next tick without waiting for the 2-second window.
                        if (isExistReceivePacket())
                        {
                            if (SettingManager.instance.GetPostUse() == false)
                            {
                                processReceivePacket();
                            }
                            else
                            {
                                processReceivePostPacket();
                            }

                            // Only leftovers count here; commands added during the wait stay
                            // pending until the next WAIT flush.
                            if (this.isExistHaveToSendPacket())
                            {
                                setSendStatus(false);
                            }
                            else
                            {
                                setWaitStatus();
                            }
                        }
                        else 
                        {
                            // No reply yet: once GetfPacketResendTime seconds have passed since
                            // the last send or retry, the next tick retries.
                            if ((Time.time - m_BeginReceiveTime) >= SettingManager.instance.GetfPacketResendTime())
                            {
                                this.setResendStatus();
                            }
                        }                         
                    }
                    break;
                case NetWorkProcessStatus.RESEND:
                    {
                        // Retry limit passed; see m_iResendCount for the count trace.
                        if (m_iResendCount > m_iResendMaxCount)
                        {
                            // Outside scene 0, and while CallDRATADEXGetInAppSwitchFlag is true,
                            // the in-app module has its resend and switch processes set to false
                            // before the error is shown.
                            if ((Application.loadedLevel != 0) && (ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag() == true))
                            {
                                ModuleManager.instance.CallC2SInAppResendProcess(false); 
                                // 네트워크 연결이 실패해서 어플을 초기화하여 처음부터 시작할 때, 인앱 클래스의 모드도 변경해줌.
                                ModuleManager.instance.CallC2SInAppSwitchProcess(false);
                            }

                            SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_PACKET_RESEND_COUNTOVER);

                            // AndroidBackBtnManager is reinitialised. From scene 1 onward a
                            // further ModuleManager call is also made.
                            AndroidBackBtnManager.instance.AndroidBackBtnInit();

                            if (Application.loadedLevel >= 1)
                            {
                                ModuleManager.instance.CallC2SMopubHiddenSize();
                            }
                        }
                        else
                        {
                            // The first retry is silent. Later retries show CLIENT_PACKET_ERROR
                            // only for a request that came from an interrupt flush.
                            if (m_bVeiewNetError == true && m_iResendCount != 0)
                            {
                                if ((Application.loadedLevel != 0) && (ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag() == true))
                                {
                                    ModuleManager.instance.CallC2SInAppResendProcess(false);
                                    // 네트워크 연결이 실패해서 어플을 초기화하여 처음부터 시작할 때, 인앱 클래스의 모드도 변경해줌.
                                    ModuleManager.instance.CallC2SInAppSwitchProcess(false);
                                }

                                SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_PACKET_ERROR);
                            }
                            
                            if (SettingManager.instance.GetPostUse() == false)                            
                            {
                                resendPacket();
                            }
                            else
                            {
                                resendPostPacket();
                            }

                            // Re-entering RECEIVE restarts the reply timer, so each retry gets the
                            // full resend time.
                            setReceiveStatus();

                            m_iResendCount++;
                        }
                    }
                    break;
                case NetWorkProcessStatus.DISCONNECTED:
                    {
                    }
                    break;
            }

            // All timings above are measured at this step, so they are accurate only to about 0.1
            // s.
            yield return new WaitForSeconds(m_fPacketWaitTime);
        }
    }

    /// <summary>
    /// POST form of the quest request. It returns an AddQuestPacketInfo for the listed types and
    /// null for all others, which leaves req_jsondata null. Its case list matches AddQuestPacket's,
    /// so both formats ask for quest data on the same commands.
    /// </summary>
    private object AddQuestPostPacket(NetMessageType eSendMessageType)
    {
        switch (eSendMessageType)
        {
            case NetMessageType.BUILD:
            case NetMessageType.NEXTBUILDSTEP:
            case NetMessageType.EXPANSIONFIELD:
            case NetMessageType.MOVEBUILDING:
            case NetMessageType.SELLBUILDING:
            case NetMessageType.ENDPRODUCE:
            case NetMessageType.BEGINPRODUCE:
            case NetMessageType.ITEMIVEN:
            case NetMessageType.BATTLEREWARD:
            case NetMessageType.REMOVEARMY:
            case NetMessageType.STRENGTHEN_UNIT:
            case NetMessageType.EVOLVE_UNIT:
            case NetMessageType.SET_SKILL:
            case NetMessageType.GACHA:
            case NetMessageType.TRAINING_UNIT:
            case NetMessageType.PACK:
            case NetMessageType.EQUIP_UNIT:
                AddQuestPacketInfo AddPacketInfo = new AddQuestPacketInfo();
                return AddPacketInfo;

        }

        return null;
    }

    //함수명 : string AddQuestPacket
    //인   수 : NetMessageType eSendMessageType, string strSendMessage
    //기   능 : QuestList 패킷을 추가
    //설   명 : SendMessageType이 추가할 패킷 유형인지 확인하고 strSendMessageType에 추가(ex. 빌드 명령을 실행할 경우 strSendMessage에 퀘스트 리스트 요청 추가)\n
    private string AddQuestPacket(NetMessageType eSendMessageType, string strSendMessage) 
    {
        // For a pack request only the outer PACK type is checked, so quest data is asked for on
        // every pack, whatever it contains.
        switch (eSendMessageType) 
        {
            case NetMessageType.BUILD:
            case NetMessageType.NEXTBUILDSTEP:
            case NetMessageType.EXPANSIONFIELD:
            case NetMessageType.MOVEBUILDING:
            case NetMessageType.SELLBUILDING:
            case NetMessageType.ENDPRODUCE:
            case NetMessageType.BEGINPRODUCE:
            case NetMessageType.ITEMIVEN:
            case NetMessageType.BATTLEREWARD:
            case NetMessageType.REMOVEARMY:
            case NetMessageType.STRENGTHEN_UNIT:
            case NetMessageType.EVOLVE_UNIT:
            case NetMessageType.SET_SKILL:
            case NetMessageType.GACHA:
            case NetMessageType.TRAINING_UNIT:
            case NetMessageType.PACK:
            case NetMessageType.EQUIP_UNIT:
                {
                    // Escaped separately because it is appended after the rest of the query has
                    // already been escaped and assembled.
                    string strMassaage = WWW.EscapeURL("{\"bQuestList\":true}");

                    StringBuilder strTempPacket = new StringBuilder();
                    strTempPacket.Append(strSendMessage);
                    strTempPacket.Append("&req_jsondata=");
                    strTempPacket.Append(strMassaage);

                    strSendMessage = strTempPacket.ToString();
                }
                break;
        }

        return strSendMessage;
    }

    // 에드에 명령 커멘드 붙여주기(여러개의 패킷이 있을경우 사용)
    private string AddPackCommand(string strMessage)
    {
        // Wraps the comma-joined entries: "a,b" becomes {"iCommandTime":T, "command_list":[a,b]},
        // where T is UserManager's command time when the request is built, not when the entries
        // were queued.
        StringBuilder strTempPacket = new StringBuilder();
        strTempPacket.Append("{\"iCommandTime\":");
        strTempPacket.Append(UserManager.instance.GetCommandTime());
        strTempPacket.Append(", \"command_list\":[");
        strTempPacket.Append(strMessage);
        strTempPacket.Append("]}");

        strMessage = strTempPacket.ToString();

        return strMessage;
    }

    /// <summary>
    /// Like AddPackCommand, it reads the command time at build time; the list object is used as is,
    /// not copied into a new list.
    /// </summary>
    private object AddPackPostCommand(List<object> objMessage)
    {      
        addPackSend data = new addPackSend();
        data.iCommandTime = UserManager.instance.GetCommandTime();
        data.command_list = objMessage;

        return data;
    }

    /// <summary>
    /// Shape of a POST request. JsonWriter turns each field into a key named like the matching GET
    /// query parameter. The object is also kept in m_SentObjPacket so retries can reuse it.
    /// </summary>
    private class PostBodyJson
    {
        public string login_key;
        public long account_id;
        public string command;
        public object command_jsondata;
        public object req_jsondata;
        public int command_idx;
        public long hub_uid;
        public bool resend;
        public string client_time;
    }

    //함수명 : string MakeSendPacketPosyType
    //인  수 : NetMessageType eMessageType, object strMessageObj
    //기  능 : 패킷을 생산(POST type)
    //설  명 : 서버에 보낼 로그인 키, 어카운트 아이디, 코멘드, 코멘드_JSON값, 패킷 인덱스 등을 담아 하나의 패킷을 만든다. \n
    //      : 코멘드_JSON값에 전달된 메세지를 복사해서 패킷에 추가하고, 마지막으로 패킷에 만들어진 json형태를 문자열화해서 반환.
    private string MakeSendPacketPosyType(NetMessageType eMessageType, object strMessageObj)
    {
        // For a pack, command_jsondata is the addPackSend object, so the entries are nested JSON
        // rather than one escaped string as in GET.
        PostBodyJson data = new PostBodyJson();
        data.login_key = UserManager.instance.GetLoginKey();
        data.account_id = UserManager.instance.GetAccountKey();
        data.command = GetPacketCommand(eMessageType);
        data.command_jsondata = strMessageObj;
        // The index is written before it is incremented, so the first request after Awake carries
        // 0.
        data.command_idx = m_iSendCountIdx;
        data.hub_uid = C2SHub2Manager.instance.GetHubUIDForNetProcess();
        data.resend = false;
        data.client_time = string.Format("{0:000000000.00}", Time.realtimeSinceStartup);

        // req_jsondata stays null unless QuestRunStateValue is on and the type is one
        // AddQuestPostPacket accepts.
        if (instance.QuestRunStateValue == true)
        {
            data.req_jsondata = AddQuestPostPacket(eMessageType);
        }

        m_iSendCountIdx++;              // 인덱스 증가
        // Stored before serializing so resendPostPacket can resend the same object with the same
        // command_idx.
        m_SentObjPacket = data;
        string strTempPacket = JsonWriter.Serialize(data);

        return strTempPacket;
    }

    //함수명 : string MakeSendPacketGetType
    //인  수 :  NetMessageType eMessageType, string strMessage
    //기  능 :  패킷을 생산(GET type) 
    //설  명 :  서버에 보낼 로그인 키, 어카운트 아이디, 커멘드, 커멘드_JSON값, 퀘스트_리스트, 패킷 인덱스, 클라이언트 경과 타임 등을\n
    //       :  담아 하나의 패킷을 만든다. 커멘드_JSON값에 전달된 메세지를 복사해서 패킷에 추가하고 
    private string MakeSendPacketGetType(NetMessageType eMessageType, string strMessage)
    {
        // The whole command JSON travels URL-escaped in one parameter. The finished query looks
        // like
        // ?login_key=K&account_id=A&command=build&command_jsondata=...&command_idx=5&hub_uid=H&resend=false&client_time=000000012.30.
        // When quest data is on, req_jsondata sits just before resend.
        strMessage = WWW.EscapeURL(strMessage);

        StringBuilder strTempPacket = new StringBuilder();
        strTempPacket.Append("?");
        strTempPacket.Append("login_key=");
        strTempPacket.Append(UserManager.instance.GetLoginKey());
        strTempPacket.Append("&account_id=");
        strTempPacket.Append(UserManager.instance.GetAccountKey());
        strTempPacket.Append("&");
        // On this path GetPostUse is false, so GetPacketCommand returns the complete command=name
        // pair, and the preceding "&" joins it to the query.
        strTempPacket.Append(GetPacketCommand(eMessageType));
        strTempPacket.Append("&command_jsondata=");
        strTempPacket.Append(strMessage);
        strTempPacket.Append("&command_idx=");
        strTempPacket.Append(m_iSendCountIdx);
        strTempPacket.Append("&hub_uid=");
        strTempPacket.Append(C2SHub2Manager.instance.GetHubUIDForNetProcess());

        strMessage = strTempPacket.ToString();

        // The index was already written above, so incrementing before the quest append does not
        // change the value sent.
        m_iSendCountIdx++;          //인덱스 증가

        if (instance.QuestRunStateValue == true)
        {
            strMessage = AddQuestPacket(eMessageType, strMessage);
        }

        // resend and client_time are always appended last; resendPacket relies on them being at
        // the very end when it trims the stored query.
        strTempPacket = new StringBuilder();
        strTempPacket.Append(strMessage);
        strTempPacket.Append("&resend=false");
        strTempPacket.Append("&client_time=");
        strTempPacket.Append(string.Format("{0:000000000.00}", Time.realtimeSinceStartup));

        strMessage = strTempPacket.ToString();

        return strMessage;
    }

    /// <summary>
    /// Only the routing fields are deserialized here. Each handler receives the full reply string
    /// and parses the rest itself.
    /// </summary>
    private class ReceiveCommandType
    {
        public string command;
        /// <summary>
        /// For login replies, true routes to CheckReceiveMessage and false to ReceiveMessage.
        /// </summary>
        public bool echo;
        /// <summary>
        /// Used only when the command matches no case, and then passed to ViewErrorCheck.
        /// </summary>
        public int iErrorCode;
    }

    //함수명 : void ReceivePacketProcess
    //인  수 : NetMessageType eReceiveMessageType, string strReceiveMessage
    //기  능 : 받은 패킷 처리
    //설  명 : string값으로 전달받은 패킷인 JsonData를 사전에 정의한 ReceivePacketType형식의 'message'인 JSON 형태로 포멧을 변환해주고 \n
    //       : 이 JSON 형태의 message가 안전한 형태인지 확인후(ex Password, ErrorCode 등), 적용할 스크립트(Inventory change 등)로\n
    //       : 이 message를 반환하여 처리.  
    private void ReceivePacketProcess(NetMessageType eReceiveMessageType, string strReceiveMessage)
    {
        // Runs for every reply before it is parsed, including replies that fail to parse.
        SysComManager.instance.CheckNetworkErrorFrame();

        ReceiveCommandType receivePacketInfo = JsonReader.Deserialize<ReceiveCommandType>(strReceiveMessage);

        // A reply that deserializes to null is reported as CLIENT_PACKET_RECEIVE_NULL and goes no
        // further.
        if (receivePacketInfo == null)
        {
            SysComManager.instance.ViewErrorCheck((int)SysComManager.SYSTEM_ERROR.CLIENT_PACKET_RECEIVE_NULL);
            return;
        }

        // Each case string must equal the name GetPacketCommand sends for the request; for
        // example, ARMIESINFO is both sent and answered as units_info.
        switch (receivePacketInfo.command)  
        {
            case "notice" :
                {
                    NoticePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "pack":
                {
                    // Pack replies are dropped without processing while the game state is
                    // INIT_BATTLE, INGAME_BATTLE or HERO_COLLECTION.
                    if (((GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.INIT_BATTLE) && 
                        (GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.INGAME_BATTLE)) &&
                         (GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.HERO_COLLECTION))
                    {
                        PackPacket.instance.ReceiveMessage(strReceiveMessage);
                    }
                }
                break;
            // A login reply with echo set goes to the check handler; the CHECK_EMULATOR_LOGIN
            // request shares this command name.
            case "emulator_login":
                {
                    if (receivePacketInfo.echo == true)
                    {
                        EmulatorLoginPacket.instance.CheckReceiveMessage(strReceiveMessage);
                    }
                    else
                    {
                       EmulatorLoginPacket.instance.ReceiveMessage(strReceiveMessage);
                    }
                }
                break;
            // Same echo split as emulator_login, shared with CHECK_PASS_HUB_LOGIN.
            case "pass_hub_login":
                {
                    if (receivePacketInfo.echo == true)
                    {
                        PassHubLoginPacket.instance.CheckReceiveMessage(strReceiveMessage);
                    }
                    else
                    {
                        PassHubLoginPacket.instance.ReceiveMessage(strReceiveMessage);
                    }
                }
                break;
            case "full_synchronize":
                {
                    FullSyncPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;

            case "build":
                {
                    BuildPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "user_info":
                {
                    UserInfoPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "next_build_step":
                {   //빌딩 고급화
                    NextBuildStepPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "expansion_field":
                { // 필드 확장
                    ExpansionFieldPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "sell_building":
                { //빌딩 팔기
                    SellBuildingPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "move_building":
                { //빌딩 이동
                    MoveBuildingPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "end_produce":
                { //빌딩 프로잭트 종료
                    EndProducePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "begin_produce":
                { //빌딩 프로잭트 시작
                    BeginProducePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "add_turn":
                {    //스테미나 추가 요청
                    AddTurnPacket.instance.ReceiveMessage(strReceiveMessage);  //턴수 추가 
                }
                break;
            case "hidden_enemy_info":
                { //서버 배틀화면 뿌려주기
                    HiddenEnemyPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "units_info":
                {
                    ArmiesInfoPacket.instance.ReceiveMessage(strReceiveMessage);    //제작된 유닛들의 정보 패킷   
                }
                break;
            case "items_info":
                {
                    ItemsInfoPacket.instance.ReceiveMessage(strReceiveMessage); //장비 아이템 정보 패킷     
                }
                break;
            case "item_inventory_function":
                {
                    ItemInvenFuncPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "battle_result":
                { //배틀이 끝난후 결과 정산-> 맵에 보여줌
                    BattleResultPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "remove_unit":
                { //유닛 빼기
                    RemoveArmyPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "ts_mod_user_info":
                { //테스트 유저 기본 정보 변경
                    TestModePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "quests_info":
                { //스크립트 내 퀘스트 정보 배치
                    QuestsInfoPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;

            case "complete_quest":
                { //서브 퀘스트 완료
                    CompleteQuestPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "buy_sub_quest":
                { //서브 퀘스트 구매(코인으로)
                    BuySubQuestPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "start_quest":
                { //퀘스트 시작 중복된다면 자동으로 리젝트됨
                    StartQuest.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "cancel_sub_quest":
                { //서브 퀘스트 취소
                    CancelQuestPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
                
            // The handlers below each receive the same unparsed reply string.
            case "simple_synchronize":  // 심플싱크
                {
                    SyncPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "search_sub_quest_product":    // 상점 - 필드맵에서 필드 구매
                {
                    SearchQuestPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "accelerate_produce":  // 개발속도 즉시 완료 
                {
                    AccelProducePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "search_cash_product":  // 상점 - 진열된 상품 정보(캐시 상품)
                {
                    SearchCashPodPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "buy_cash_product":   // 보석의 정보만 얻기 
                {
                    BuyCashPodPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "ready_buy_cash_product":   // 구매 요청 
                {
                    ReadyCashPodPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "check_ver":
                {   //버젼 업데이트
                    CheckVerPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "mail_list":
                {   //메일정보
                    MailListPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "mail_function":
                {   //메일처리
                    MailFucPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "search_user" :        // 프렌드 > 검색
                {
                    SearchUserPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "change_present_option": 
                {   //수신 차단 설정
                    PresentOptionPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "send_mail":
                {   //우편 보내기
                    SendMailPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "enter_node":
                {   //월드맵 팝업 리스트 노드 입장
                    EnterNodePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "reset_account":
                {
                    ResetAccountPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "gacha":
                {   //뽑기, 소환 패킷
                    GachaPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "training_unit":
                {   //강화하기
                    TrainingUnitPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "come_in_gacha": //뽑기 입장시
                {
                    ComeInGachaPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "ts_mod_unit":
                {   //테스트 유닛
                    TestUnitPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "mail_count":
                {
                    MailCountPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "scenario_info":   //스테이지 정보
                {
                    ScenarioInfoPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "equip_unit":
                {
                    EquipUnitPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "info_pack":
                {
                    InfoPackPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "ts_mod_item":
                {
                    TestItemPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "battle_start":
                {
                    BattleStartPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "search_battle_enemys":    //스테이지가 시작될 때 상대편 유닛 보여줌
                {
                    SearchGroundPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "scenario_battle_continue":    //스테이지 끝난 후 진행할지 말지 선택창
                {
                    BattleContinuePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "battle_record":               //스테이지 끝난 후 전투 기록의 정보
                {
                    BattleRecordPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "request_friend":              //친구 신청
                {
                    RequestFriendPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "remove_friend":               //친구 제거
                {
                    RemoveFriendPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "friend_list":                 //친구 목록
                {
                    FriendListPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "come_in_battle":              //랭크전 진입시 상대방 정보 및 가진 허니 보석의 정보
                {
                    ComeInBattlePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "search_trophy_product":       //랭크전 상점
                {
                    SearchHonorPodPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "buy_trophy_product":
                {
                    BuyTrophyPodPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "strengthen_unit":
                {
                    StrengthUnitPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "evolve_unit":                 //진화
                {
                    EvolveUnitPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "expansion_material_slot":
                {
                    ExpMaterialSlotPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "skill_info":      //스킬 정보
                {
                    SkillInfoPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "reset_skill_point":   //스킬 초기화
                {
                    ResetSkillPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "set_skill":           //스킬 설정
                {
                    SetSkillPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "invest_add_skill_effect":     //특정 스킬을 가지고 있는 유닛에게 나누어줄 스킬 포인트
                {
                    InvestSkillPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "come_in_strengthen_unit":
                {
                    ComeInStrengthPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "take_reward_stage_mission":
                {
                    RewardStagePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "stage_event_info":
                {
                    StageEventPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "level_up":
                {
                    LevelUpPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "sell_unit":
                {
                    SellUnitPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            // Guest and normal hub2 logins use the same echo split, matching their CHECK_ request
            // types.
            case "hub2_guest_login":   // FHUB2LOGIN : 게스트 계정으로 hub2 로그인
                {
                    if (receivePacketInfo.echo == true)
                    {
                        Hub2GuestLoginPacket.instance.CheckReceiveMessage(strReceiveMessage);
                    }
                    else
                    {
                        Hub2GuestLoginPacket.instance.ReceiveMessage(strReceiveMessage);
                    }
                }
                break;
            case "hub2_login":
                {
                    if (receivePacketInfo.echo == true)
                    {
                        Hub2LoginPacket.instance.CheckReceiveMessage(strReceiveMessage);
                    }
                    else
                    {
                        Hub2LoginPacket.instance.ReceiveMessage(strReceiveMessage);
                    }
                }
                break;
            case "bind_hub2":   //FHUB2BIND
                {
                    BindHub2Packet.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "check_bind_hub2": //FHUB2BIND
                {
                    CheckBindHub2Packet.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "bind_facebook":   //FB(미사용 유저)
                {
                    BindFBPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "invite_friend":   // FINIVITEFRIEND : 이벤트 페이지에서 친구 초대
                {
                    InvFriendPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "come_in_invite":  // FINIVITEFRIEND : 이벤트 페이지에서 친구 초대 - 이벤트 페이지 접속시
                {
                    ComeInInvitePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;

            case "come_in_collection":  // 영웅 컬렉션
                {
                    ComeInCollectionPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "take_collection_reward":  // 영웅 컬렉션
                {
                    TakeCollectionRewardPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "recommend_search_user":           //친구 찾기
                {
                    RecomFriendPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "complete_review":                 // 리뷰 이벤트 보상 수령
                {
                    ReviewPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            // send_push is the only case routed to CallC2SServerRecivePacket instead of
            // ReceiveMessage.
            case "send_push":       // 서버 푸시
                {
                    ServerPushPacket.instance.CallC2SServerRecivePacket(strReceiveMessage);
                }
                break;
            case "change_option":                   // PUSH Option
                {
                    OptionPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            // OPTION_SYNC requests are answered under push_option_info.
            case "push_option_info":                // Push option Sync
            {
                OptionInfoSync.instance.ReceiveMessage(strReceiveMessage);
            }
            break;
            case "expansion_item_slot":
                {
                    ItemExpansionSlotPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "expansion_unit_slot":
                {
                    UnitExpansionSlotPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            // HERO_DISASSEMBLE requests are answered under analyze_unit.
            case "analyze_unit":                    // Hero Disassemble
                {
                    HeroDisassemblePacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "ranking":
                {
                    RankingPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "take_battle_social_point":
                {
                    TakePointPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;
            case "buy_gem_product":
                {
                    BuyGemPodPacket.instance.ReceiveMessage(strReceiveMessage);
                }
                break;

            // This case and take_rank_reward have their break after the block; the effect is the
            // same as in the other cases.
            case "come_in_rank_reward":
                {
                    Come_In_Rank_Reward_Packet.instance.ReceiveMessage(strReceiveMessage);
                }break;
             

            case "take_rank_reward":
                {
                    Take_Rank_Reward_Packet.instance.ReceiveMessage(strReceiveMessage);
                }break;

            

            // An unknown or absent command is treated as an error reply. If the reply had no
            // iErrorCode, the field keeps its default of 0.
            default:
                {
                    SysComManager.instance.ViewErrorCheck(receivePacketInfo.iErrorCode);
                }
                break;
        }
    }


    //함수명 : string GetPacketCommand
    //인  수 : NetMessageType eSendMessageType
    //기  능 : POST/GET Type에 맞는 명령(commnad, req_type) 반환 
    //설  명 : SendMesageType에서 전송할 유형의 명령(ex : TEST)을 체크한 후 POST Type 혹은 GET Type에 맞게 명령을 문자열화하여 반환
    private string GetPacketCommand(NetMessageType eSendMessageType)             
    {
        // GET needs the full command=name pair and POST needs the bare name, so both are set and
        // the format picks one at the end.
        string temp = null;
        string tempB = null;
        // Types without a case, including NONE, FAIL, BUILDINFO and BATTLEREWARD, leave both
        // strings null.
        switch (eSendMessageType)
        {
            case NetMessageType.NOTICE:
                {
                    temp = "command=notice";
                    tempB = "notice";
                }
                break;
            case NetMessageType.PACK:
                {
                    temp = "command=pack";
                    tempB = "pack";
                }
                break;
            // The check and login variants share one command; the reply's echo flag tells them
            // apart.
            case NetMessageType.EMULATOR_LOGIN:
            case NetMessageType.CHECK_EMULATOR_LOGIN:
                {
                    temp = "command=emulator_login";
                    tempB = "emulator_login";
                }
                break;
            case NetMessageType.PASS_HUB_LOGIN:
            case NetMessageType.CHECK_PASS_HUB_LOGIN:
                {
                    temp = "command=pass_hub_login";
                    tempB = "pass_hub_login";
                }
                break;
            case NetMessageType.FULL_SYNCHRONIZE:
                {
                    temp = "command=full_synchronize";
                    tempB = "full_synchronize";
                }
                break;
            case NetMessageType.BUILD:
                {
                    temp = "command=build";
                    tempB = "build";
                }
                break;
            case NetMessageType.USERINFO:
                {
                    temp = "command=user_info";
                    tempB = "user_info";
                }
                break;
            case NetMessageType.NEXTBUILDSTEP:
                {
                    temp = "command=next_build_step";
                    tempB = "next_build_step";
                }
                break;
            case NetMessageType.EXPANSIONFIELD:
                {
                    temp = "command=expansion_field";
                    tempB = "expansion_field";
                }
                break;
            case NetMessageType.SELLBUILDING:
                {
                    temp = "command=sell_building";
                    tempB = "sell_building";
                }
                break;
            case NetMessageType.MOVEBUILDING:
                {
                    temp = "command=move_building"; 
                    tempB = "move_building";
                }
                break;
            case NetMessageType.ENDPRODUCE:
                {
                    temp = "command=end_produce";
                    tempB = "end_produce";
                }
                break;
            case NetMessageType.BEGINPRODUCE:
                {
                    temp = "command=begin_produce";
                    tempB = "begin_produce";
                }
                break;
            case NetMessageType.ADDTURN:
                {
                    temp = "command=add_turn";
                    tempB = "add_turn";
                }
                break;
            case NetMessageType.HIDDENENEMY:
                {
                    temp = "command=hidden_enemy_info";
                    tempB = "hidden_enemy_info";
                }
                break;
            // Several names differ from their enum member: ARMIESINFO is units_info, REMOVEARMY is
            // remove_unit and SET_TEST_MODE is ts_mod_user_info.
            case NetMessageType.ARMIESINFO:
                {
                    temp = ("command=units_info");
                    tempB = ("units_info");
                }
                break;
            case NetMessageType.ITEMSINFO:
                {
                    temp = ("command=items_info");
                    tempB = ("items_info");
                }
                break;
            case NetMessageType.ITEMIVEN:
                {
                    temp = ("command=item_inventory_function");
                    tempB = ("item_inventory_function");
                }
                break;
            case NetMessageType.BATTLERESULT:
                {
                    temp = ("command=battle_result");
                    tempB = ("battle_result");
                }
                break;
            case NetMessageType.REMOVEARMY:
                {
                    temp = ("command=remove_unit");
                    tempB = ("remove_unit");
                }
                break;
            case NetMessageType.SET_TEST_MODE:
                {
                    temp = ("command=ts_mod_user_info");
                    tempB = ("ts_mod_user_info");
                }
                break;
            case NetMessageType.QUESTS_INFO:
                {
                    temp = ("command=quests_info");
                    tempB = ("quests_info");
                }
                break;
            case NetMessageType.COMPLETE_QUEST:
                {
                    temp = ("command=complete_quest");
                    tempB = ("complete_quest");
                }
                break;
            case NetMessageType.BUY_SUB_QUEST:
                {
                    temp = ("command=buy_sub_quest");
                    tempB = ("buy_sub_quest");
                }
                break;
            case NetMessageType.START_QUEST:
                {
                    temp = ("command=start_quest");
                    tempB = ("start_quest");
                }
                break;
            case NetMessageType.CANCEL_SUB_QUEST:
                {
                    temp = ("command=cancel_sub_quest");
                    tempB = ("cancel_sub_quest");
                }
                break;
            case NetMessageType.SIMPLE_SYNCHRONIZE:
                {
                    temp = ("command=simple_synchronize");
                    tempB = ("simple_synchronize");
                }
                break;
            case NetMessageType.SEARCH_SUB_QUEST_PRODUCT:
                {
                    temp = ("command=search_sub_quest_product");
                    tempB = ("search_sub_quest_product");
                }
                break;
            case NetMessageType.ACCELERATE_PRODUCE:
                {
                    temp = ("command=accelerate_produce");
                    tempB = ("accelerate_produce");
                }
                break;
            case NetMessageType.SEARCH_CASH_PRODUCT:
                {
                    temp = ("command=search_cash_product");
                    tempB = ("search_cash_product");
                }
                break;
            case NetMessageType.BUY_CASH_PRODUCT:
                {
                    temp = ("command=buy_cash_product");
                    tempB = ("buy_cash_product");
                }
                break;
            case NetMessageType.READY_BUY_CASH_PRODUCT:
                {
                    temp = ("command=ready_buy_cash_product");
                    tempB = ("ready_buy_cash_product");
                }
                break;
            case NetMessageType.CHECK_VER:
                {
                    temp = ("command=check_ver");
                    tempB = ("check_ver");
                }
                break;
            case NetMessageType.MAIL_LIST:
                {
                    temp = ("command=mail_list");
                    tempB = ("mail_list");
                }
                break;
            case NetMessageType.MAIL_FUNCTION:
                {
                    temp = ("command=mail_function");
                    tempB = ("mail_function");
                }
                break;
            case NetMessageType.SEARCH_USER:
                {
                    temp = ("command=search_user");
                    tempB = ("search_user");
                }
                break;
            case NetMessageType.CHANGE_PRESENT_OPTION:
                {
                    temp = ("command=change_present_option");
                    tempB = ("change_present_option");
                }
                break;
            case NetMessageType.SEND_MAIL:
                {
                    temp = ("command=send_mail");
                    tempB = ("send_mail");
                }
                break;
            case NetMessageType.ENTER_NODE:
                {
                    temp = ("command=enter_node");
                    tempB = ("enter_node");
                }
                break;
            case NetMessageType.RESET_ACCOUNT:
                {
                    temp = ("command=reset_account");
                    tempB = ("reset_account");
                }
                break;
            case NetMessageType.GACHA:
                {
                    temp = ("command=gacha");
                    tempB = ("gacha");
                }
                break;
            case NetMessageType.TRAINING_UNIT:
                {
                    temp = ("command=training_unit");
                    tempB = ("training_unit");
                }
                break;
            case NetMessageType.COME_IN_GACHA:
                {
                    temp = ("command=come_in_gacha");
                    tempB = ("come_in_gacha");
                }
                break;
            case NetMessageType.TS_MOD_UNIT:
                {
                    temp = ("command=ts_mod_unit");
                    tempB = ("ts_mod_unit");
                }
                break;
            case NetMessageType.MAIL_COUNT:
                {
                    temp = ("command=mail_count");
                    tempB = ("mail_count");
                }
                break;
            case NetMessageType.SCENARIO_INFO:
                {
                    temp = ("command=scenario_info");
                    tempB = ("scenario_info");
                }
                break;
            case NetMessageType.EQUIP_UNIT:
                {
                    temp = ("command=equip_unit");
                    tempB = ("equip_unit");
                }
                break;
            case NetMessageType.INFO_PACK:
                {
                    temp = ("command=info_pack");
                    tempB = ("info_pack");
                }
                break;
            case NetMessageType.TS_MOD_ITEM:
                {
                    temp = ("command=ts_mod_item");
                    tempB = ("ts_mod_item");
                }
                break;
            case NetMessageType.BATTLE_START:
                {
                    temp = ("command=battle_start");
                    tempB = ("battle_start");
                }
                break;
            case NetMessageType.SEARCH_BATTLE_ENEMYS:
                {
                    temp = ("command=search_battle_enemys");
                    tempB = ("search_battle_enemys");
                }
                break;
            // BATTLE_CONTINUE is sent as scenario_battle_continue, which is the reply case
            // ReceivePacketProcess matches.
            case NetMessageType.BATTLE_CONTINUE:
                {
                    temp = ("command=scenario_battle_continue");
                    tempB = ("scenario_battle_continue");
                }
                break;
            case NetMessageType.BATTLE_RECORD:
                {
                    temp = ("command=battle_record");
                    tempB = ("battle_record");
                }
                break;
            case NetMessageType.REQUEST_FRIEND:
                {
                    temp = ("command=request_friend");
                    tempB = ("request_friend");
                }
                break;
            case NetMessageType.REMOVE_FRIEND:
                {
                    temp = ("command=remove_friend");
                    tempB = ("remove_friend");
                }
                break;
            case NetMessageType.FRIEND_LIST:
                {
                    temp = ("command=friend_list");
                    tempB = ("friend_list");
                }
                break;
            case NetMessageType.COME_IN_BATTLE:
                {
                    temp = ("command=come_in_battle");
                    tempB = ("come_in_battle");
                }
                break;
            case NetMessageType.SEARCH_TROPHY_PRODUCT:
                {
                    temp = ("command=search_trophy_product");
                    tempB = ("search_trophy_product");
                }
                break;
            case NetMessageType.BUY_TROPHY_PRODUCT:
                {
                    temp = ("command=buy_trophy_product");
                    tempB = ("buy_trophy_product");
                }
                break;
            case NetMessageType.STRENGTHEN_UNIT:
                {
                    temp = ("command=strengthen_unit");
                    tempB = ("strengthen_unit");
                }
                break;
            case NetMessageType.EVOLVE_UNIT:
                {
                    temp = ("command=evolve_unit");
                    tempB  = ("evolve_unit");
                }
                break;
            // EXP_MATERIAL_SLOT is sent as expansion_material_slot.
            case NetMessageType.EXP_MATERIAL_SLOT:
                {
                    temp = ("command=expansion_material_slot");
                    tempB = ("expansion_material_slot");
                }
                break;
            case NetMessageType.SKILL_INFO:
                {
                    temp = ("command=skill_info");
                    tempB = ("skill_info");
                }
                break;
            case NetMessageType.RESET_SKILL_POINT:
                {
                    temp = ("command=reset_skill_point");
                    tempB = ("reset_skill_point");
                }
                break;
            case NetMessageType.SET_SKILL:
                {
                    temp = ("command=set_skill");
                    tempB = ("set_skill");
                }
                break;
            case NetMessageType.INVEST_ADD_SKILL_EFFECT:
                {
                    temp = ("command=invest_add_skill_effect");
                    tempB = ("invest_add_skill_effect");
                }
                break;
            case NetMessageType.COME_IN_STRENGTHEN_UNIT:
                {
                    temp = ("command=come_in_strengthen_unit");
                    tempB = ("come_in_strengthen_unit");
                }
                break;
            case NetMessageType.TAKE_REWARD_STAGE_MISSION:
                {
                    temp = ("command=take_reward_stage_mission");
                    tempB = ("take_reward_stage_mission");
                }
                break;
            case NetMessageType.STAGE_EVENT_INFO:
                {
                    temp = ("command=stage_event_info");
                    tempB = ("stage_event_info");
                }
                break;
            case NetMessageType.LEVEL_UP:
                {
                    temp = ("command=level_up");
                    tempB = ("level_up");
                }
                break;
            case NetMessageType.SELL_UNIT:
                {
                    temp = ("command=sell_unit");
                    tempB = ("sell_unit");
                }
                break;
            case NetMessageType.HUB2_GUEST_LOGIN:
            case NetMessageType.CHECK_HUB2_GUEST_LOGIN:
                {
                    temp = ("command=hub2_guest_login");
                    tempB = ("hub2_guest_login");
                }
                break;
            case NetMessageType.HUB2_LOGIN:
            case NetMessageType.CHECK_HUB2_LOGIN:
                {
                    temp = ("command=hub2_login");
                    tempB = ("hub2_login");
                }
                break;
            case NetMessageType.BIND_HUB2:
                {
                    temp = ("command=bind_hub2");
                    tempB = ("bind_hub2");
                }
                break;
            case NetMessageType.CHECK_BIND_HUB2:
                {
                    temp = ("command=check_bind_hub2");
                    tempB = ("check_bind_hub2");
                }
                break;
            case NetMessageType.BIND_FACEBOOK:
                {
                    temp = ("command=bind_facebook");
                    tempB = ("bind_facebook");
                }
                break;
            case NetMessageType.INVITE_FRIEND:
                {
                    temp = ("command=invite_friend");
                    tempB = ("invite_friend");
                }
                break;
            case NetMessageType.COME_IN_INVITE:
                {
                    temp = ("command=come_in_invite");
                    tempB = ("come_in_invite");
                }
                break;
            case NetMessageType.COME_IN_COLLECTION:
                {
                    temp = ("command=come_in_collection");
                    tempB = ("come_in_collection");
                }
                break;
            case NetMessageType.TAKE_COLLECTION_REWARD:
                {
                    temp = ("command=take_collection_reward");
                    tempB = ("take_collection_reward");
                }
                break;
            case NetMessageType.RECOMMEND_SEARCH_USER:
                {
                    temp = ("command=recommend_search_user");
                    tempB = ("recommend_search_user");
                }
                break;
            // REVIEW_REWARD is sent and answered as complete_review.
            case NetMessageType.REVIEW_REWARD:
                {
                    temp = ("command=complete_review");
                    tempB = ("complete_review");
                }
                break;
            case NetMessageType.SERVER_PUSH:        // 서버 푸시
                {
                    temp = ("command=send_push");
                    tempB = ("send_push");
                }
                break;
            case NetMessageType.CHANGE_OPTION:      // push Option
                {
                    temp = ("command=change_option");
                    tempB = ("change_option");
                }
                break;
            case NetMessageType.OPTION_SYNC:        // push Option Sync
                {
                    temp = ("command=push_option_info");
                    tempB = ("push_option_info");
                }
                break;

            case NetMessageType.EXPANSION_ITEM_SLOT:
                {
                    temp = ("command=expansion_item_slot");
                    tempB = ("expansion_item_slot");
                }
                break;
            case NetMessageType.EXPANSION_UNIT_SLOT:
                {
                    temp = ("command=expansion_unit_slot");
                    tempB = ("expansion_unit_slot");
                }
                break;
            case NetMessageType.HERO_DISASSEMBLE:       // Hero Collection
                {
                    temp = ("command=analyze_unit");
                    tempB = ("analyze_unit");
                }
                break;
            case NetMessageType.RANKING_CONNECT:
                {
                    temp = ("command=ranking");
                    tempB = ("ranking");
                }
                break;
            case NetMessageType.TAKE_BATTLE_SOCIAL_POINT:
                {   // 3.61 친목도 보상
                    temp = ("command=take_battle_social_point");
                    tempB = ("take_battle_social_point");
                }
                break;
            case NetMessageType.BUY_GEM_PRODUCT:    //  3.55 [REQ20150608] 젬상점
                {
                    temp = ("command=buy_gem_product");
                    tempB = ("buy_gem_product");
                }
                break;
            // ALIVE has no reply case in ReceivePacketProcess, and the schedule never waits for
            // its reply.
            case NetMessageType.ALIVE:
                {
                    temp = ("command=alive");
                    tempB = ("alive");
                }
                break;
            case NetMessageType.COME_IN_RANK_REWARD:
                {
                    temp = ("command=come_in_rank_reward");
                    tempB = ("come_in_rank_reward");
                }break;

            case NetMessageType.TAKE_RANK_REWARD:
                {
                    temp = ("command=take_rank_reward");
                    tempB = ("take_rank_reward");
                }break;
        }

        // The format is read at call time, so it matches the builder that called this method as
        // long as GetPostUse has not changed in between.
        if (SettingManager.instance.GetPostUse() == false)
        {
            return temp;
        }
        else
        {
            return tempB;
        }
    }
}
