/*
 * Sells one unit by its unique id (SELL_UNIT) and applies the result locally. The singleton
 * remembers the hero flag from the send call because the reply does not include it. On a success
 * code, ReceiveMessage replaces the local user record with the returned one and deletes the unit
 * through ArmyManager, passing true as the hero argument only when the stored flag was set. On
 * failure it shows the server error and leaves local data unchanged. GetReceiveSuccessFlag reports
 * whether the latest reply succeeded.
 */
using UnityEngine;

using JsonFx.Json;

//병사 판매 패킷
public class SellUnitPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long iCommandTime;
        public long iUnitId;     // 판매될 유닛 고유 번호
    }
    private class ReceivePacket
    {
        public int                  iErrorCode;
        public string               szErrorMsg              = string.Empty;
        public UserManager.UserDto  user        = new UserManager.UserDto();
        /// <summary>
        /// Only iUnitId of this returned unit is read; it names the unit to delete locally.
        /// </summary>
        public ArmyManager.UnitDto	unit        = new ArmyManager.UnitDto();
    }

    private static SellUnitPacket s_Instance = null;

    public static SellUnitPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(SellUnitPacket)) as SellUnitPacket;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("SellUnitPacket");
                    s_Instance = obj.AddComponent(typeof(SellUnitPacket)) as SellUnitPacket;
                }
            }

            return s_Instance;
        }
    }


    private bool    m_bReceiveSuccessFlag;
    /// <summary>
    /// Hero flag of the latest send. A later send before the reply arrives replaces it.
    /// </summary>
    private bool m_bHeroFlag;
    private void	OnApplicationQuit()
    {
        s_Instance  = null;
    }

    void        Awake()
    {
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag   = false;
    }

    /// <summary>
    /// Hero_Flag defaults to false, selecting the ordinary deletion call on success.
    /// </summary>
    public void        SellUnitPacketSendMessage(long UnitID, bool Hero_Flag = false)
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime = UserManager.instance.GetCommandTime();   //커맨드실행After시간구하기
        request.iUnitId = UnitID;
        m_bHeroFlag = Hero_Flag;
        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            // GET serializes the request to JSON here; POST passes the object unchanged.
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SELL_UNIT, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SELL_UNIT, request);
        }
        ///////////////////////////////////////////////////////
        m_bReceiveSuccessFlag   = false;
    }

    public void         ReceiveMessage(string strMessage)
    {
        ReceivePacket   response    = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (response.iErrorCode != (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            SysComManager.instance.ViewErrorCheck(response.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
        else
        {
            m_bReceiveSuccessFlag   = true;

            // 갱신 : dto정보만 보내고 vo데이터만 갱신
            if (m_bHeroFlag == true)
            {
                // Both branches replace the user record with the reply's copy. They differ only in
                // whether DeleteArmyUnit gets true as its second argument.
                UserManager.instance.UserInfoValue  = response.user;
                ArmyManager.instance.DeleteArmyUnit(response.unit.iUnitId, true);
            }
            else
            {
                UserManager.instance.UserInfoValue  = response.user;
                ArmyManager.instance.DeleteArmyUnit(response.unit.iUnitId);
            }
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
