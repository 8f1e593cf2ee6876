/*
 * Expands the unit slot limit. At send time it works out the next slot count as the current
 * maximum plus the configured step, keeps it in a field and sends it with the command time. The
 * reply carries only an error code. On success, the stored count becomes the new maximum, the
 * configured gem cost is deducted in the UI, a success notice is shown and an event is reported.
 * Any failure code shows the gem-shortage popup instead of the generic server error check. The
 * value committed is always the one computed at send time.
 */
using UnityEngine;

using JsonFx.Json;

//유닛슬롯 확장 패킷 지휘소 병사 슬롯 숫자 이용
public class UnitExpansionSlotPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long iCommandTime;
        public int  iNextUnitSlotNumber;    //현재 슬롯 갯수 + 1 소모될 비 = 설정테이블의 [ADD_SLOT_TYPE]이아이디 + (ADD_SLOT_CNT [이수치] * 병사의 총슬롯 수치)   // 다음 확장 슬롯의 수치==클라이언트는 비용 검증 수치로 사용
    }
    private class ReceivePacket
    {
        public int      iErrorCode;
        public string   szErrorMsg = string.Empty;
    }

    private static UnitExpansionSlotPacket s_Instance = null;

    public static UnitExpansionSlotPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(UnitExpansionSlotPacket)) as UnitExpansionSlotPacket;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("UnitExpansionSlotPacket");
                    s_Instance = obj.AddComponent(typeof(UnitExpansionSlotPacket)) as UnitExpansionSlotPacket;
                }
            }

            return s_Instance;
        }
    }


    private bool m_bReceiveSuccessFlag;
    /// <summary>
    /// Slot count computed at send time and committed only on a successful reply. For example, a
    /// maximum of 20 and a step of 5 give 25.
    /// </summary>
    private int NextSlotNumber;

    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void 	Awake()
    {
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }

    public void        UnitExpansionSlotPacketSendMessage()
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime = UserManager.instance.GetCommandTime();       //커맨드실행After시간구하기
        //NextSlotNumber확장되는 숫자
        NextSlotNumber = SettingManager.instance.m_iNowMaxUnitSlot + SettingManager.instance.m_iAddSlotCnt;
        // The server receives the resulting total, not the increment.
        request.iNextUnitSlotNumber = NextSlotNumber;
        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            string strSendMessage = JsonWriter.Serialize(request);
            // GET serializes the request; POST passes the object.
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.EXPANSION_UNIT_SLOT, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.EXPANSION_UNIT_SLOT, request);
        }
        ///////////////////////////////////////////////////////
        m_bReceiveSuccessFlag   = false;
    }

    public void         ReceiveMessage(string strMessage)
    {
        ReceivePacket   response = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (response.iErrorCode != (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            // Every failing code shows the gem-shortage popup with 0 as its value. The slot
            // maximum and the gem count are left unchanged.
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
            
            m_bReceiveSuccessFlag = false;
        }
        else
        {
            m_bReceiveSuccessFlag   = true;

            // 갱신 : dto정보만 보내고 vo데이터만 갱신
            SettingManager.instance.m_iNowMaxUnitSlot   = NextSlotNumber;
            // The slot total comes from the stored field, while the gem cost is read from settings
            // at reply time.
            Game_Ui_Controller.instance.SetMinusGem(SettingManager.instance.m_iAddSlotGem);

            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS, 0L);



            // Reports the new slot total and the gem cost negated; for example, a cost of 30 is
            // passed as -30.
            KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Sink, KontagentManager.ST2INDEX.Slot_Expand, KontagentManager.ST3INDEX.Hero_Slot, NextSlotNumber, SettingManager.instance.m_iAddSlotGem * - 1);
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
