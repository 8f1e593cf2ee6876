/*
 * Sends a caller-built list of unit records under the TS_MOD_UNIT message type and records whether
 * the server accepted it. TestUnitPacketSendMessage attaches the list to the request with the
 * command time and passes it to NetProcManager, as JSON or as the object depending on
 * SettingManager's post setting. ReceiveMessage sets the success flag on error code 0 or shows the
 * error otherwise; nothing else is read from the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class TestUnitPacket : MonoBehaviour {

    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
    }

    private class SendPacket 
    {
        public long iCommandTime;
        /// <summary>
        /// The default empty list is replaced at send time by the caller's list.
        /// </summary>
        public List<ArmyManager.UnitDto> unit_list = new List<ArmyManager.UnitDto>();
    }

    private bool m_bReceiveSuccessFlag;
    
    //---------------------------------
    
    private static TestUnitPacket s_Instance = null;
    /// <summary>
    /// Lazy singleton: finds an existing component or creates one on a new GameObject.
    /// </summary>
    public static TestUnitPacket instance
    {
        get
        {
            if(s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(TestUnitPacket)) as TestUnitPacket;

                if(s_Instance == null)
                {
                    var obj = new GameObject("TestUnitPacket");
                    s_Instance = obj.AddComponent(typeof(TestUnitPacket)) as TestUnitPacket;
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
        // Persists across scene loads so the singleton and flag survive.
        DontDestroyOnLoad(this);
        
        m_bReceiveSuccessFlag = false;
    }


    public void TestUnitPacketSendMessage(List<ArmyManager.UnitDto> listUnitDto) 
    {
        SendPacket snd = new SendPacket();
        snd.iCommandTime = UserManager.instance.GetCommandTime();
        // Assigned by reference, so a null argument leaves unit_list null in the request.
        snd.unit_list = listUnitDto;

        if(SettingManager.instance.GetPostUse() == false)
        {
            string sz = JsonWriter.Serialize(snd);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TS_MOD_UNIT, sz);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TS_MOD_UNIT, snd);
        }
        
        // Reads false until a successful reply arrives.
        m_bReceiveSuccessFlag = false;
    }


    public void ReceiveMessage(string strMessage)         
    {
        ReceivePacket obj = JsonReader.Deserialize<ReceivePacket>(strMessage);

        // Only the flag is updated; the client's unit data is not refreshed from this reply.
        if(obj.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;
        }
        else
        {
            // Shows the server error and leaves the flag false.
            SysComManager.instance.ViewErrorCheck(obj.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }

}
