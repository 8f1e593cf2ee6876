/*
 * Asks the server to disassemble one hero unit. On success it logs an analytics event, shows the
 * reward popup and records the reward. HeroDisassemblePacketSendMessage keeps the popup GameObject
 * and the hero's static unit id in fields, then sends the unit id with the command time through
 * NetProcManager as JSON or as the object. ReceiveMessage looks up the static id in TableManager
 * to get the grade and name for a Kontagent event. It then opens the disassemble popup with the
 * reply's reward and passes that reward to KontagentDisassembleRwardAnalize.
 */
using UnityEngine;
using JsonFx.Json;

public class HeroDisassemblePacket : MonoBehaviour {

    // 응답 패캣
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();
        /// <summary>
        /// Reward passed both to the popup and to the Kontagent reward analysis.
        /// </summary>
        public TreasureManager.RewardDto reward = new TreasureManager.RewardDto();
    }

    // 요청 패킷
    private class SendPacket 
    {
        public long iCommandTime;
        public long iUnitId;
    }

    private bool m_bReceiveSuccessFlag;

    /// <summary>
    /// Popup object from the most recent send, handed to Set_Hero_Disassemble_Popup when the reply
    /// arrives.
    /// </summary>
    private GameObject PopupBreakobj;
    /// <summary>
    /// Static table id of the hero, separate from the instance unit id sent to the server; it is
    /// used only for the table lookup.
    /// </summary>
    private int m_iHeroStaticUnitId = 0;

    //---------------------------------

    private static HeroDisassemblePacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates one on a new GameObject.
    /// </summary>
    public static HeroDisassemblePacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(HeroDisassemblePacket)) as HeroDisassemblePacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("HeroDisassemblePacket");
                    s_Instance = obj.AddComponent(typeof(HeroDisassemblePacket)) as HeroDisassemblePacket;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    //---------------------------------

    void Awake()
    {
        // Persists across scene loads so the stored popup and static id survive.
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }
  
    public void HeroDisassemblePacketSendMessage(GameObject obj, long UnitID,int UnitStatidID)
    {
        // Both context fields are stored before sending because the reply does not echo them; a
        // second send before the reply overwrites them.
        PopupBreakobj = obj;
        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();
        snd.iUnitId = UnitID;
        m_iHeroStaticUnitId= UnitStatidID;

        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.HERO_DISASSEMBLE, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.HERO_DISASSEMBLE, snd);
        }
        
        // Reads false until a successful reply.
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)         
    {
        ReceivePacket obj = JsonReader.Deserialize<ReceivePacket>(strMessage);
        
        if(obj.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            // Looks up the table row by the static id stored at send time, not by anything in the
            // reply.
            UnitTable _unitTable = TableManager.instance.GetUnitTableOnStaticId(m_iHeroStaticUnitId, "HeroDisassemblePacketSendMessage");
            
            string st3Grade =_unitTable.iHeroGrade.ToString();
            string st4UnitName =KontagentManager.instance.GetHeroName(_unitTable);

            // The row's hero grade and the name from GetHeroName become the event's third and
            // fourth values, with -1 as the last argument.
            KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Hero_Sink,KontagentManager.ST2INDEX.Disassemble  ,st3Grade ,st4UnitName , -1);

            // The popup opens with the server's reward before that reward is recorded for
            // Kontagent.
            Popup_UI_Controller.instance.Set_Hero_Disassemble_Popup(PopupBreakobj,obj.reward);

            //켄타젠 분해로인한 재료 저장
            KontagentManager.instance.KontagentDisassembleRwardAnalize(obj.reward);            


        }
        else
        {
            // Here the flag is cleared before the error is shown; no popup or analytics call
            // happens.
            m_bReceiveSuccessFlag = false;
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
        }
    }


}
