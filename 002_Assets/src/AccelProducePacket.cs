/*
 * Queues a request to finish a building's production early and handles the server's answer. A
 * persistent singleton component builds a small request holding the current command time and the
 * client building id. It then hands the request to NetProcManager as a batched pack packet or as
 * an immediate interrupt packet. The post setting decides whether it goes as JSON text or as the
 * object itself. The reply is read as JSON, and any code other than success is passed to the error
 * display.
 */
#region

using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

#endregion

public class AccelProducePacket : MonoBehaviour
{
    #region SendReceive

    /// <summary>
    /// Request body; its field names become the JSON keys, so renaming them changes what the server
    /// receives.
    /// </summary>
    private class SendPacket
    {
        public long iCommandTime;
        public long iClientBuildingId;
    }

    #endregion

    #region JsonReceive

    private class ReceivePacket
    {
        public BuildingManager.BuildingDto building = new BuildingManager.BuildingDto();

        public int iErrorCode;

        public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();

        public string szErrorMsg = string.Empty;
    }

    #endregion

    #region New Method

    private static AccelProducePacket s_Instance;

    /// <summary>
    /// Reuses an instance already in the scene and creates a GameObject carrying this component
    /// only when none is found.
    /// </summary>
    public static AccelProducePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (AccelProducePacket)) as AccelProducePacket;

                if (s_Instance == null)
                {
                    var obj = new GameObject("AccelProducePacket");
                    s_Instance = obj.AddComponent(typeof (AccelProducePacket)) as AccelProducePacket;
                }
            }
            return s_Instance;
        }
    }

    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    private void Awake()
    {
        // Keeps this component alive across scene loads so the cached instance stays valid.
        DontDestroyOnLoad(this);
    }

    public void AccelProduceSendMessage(long lClientBuildId, bool bPackFlag)
    {
        var sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iClientBuildingId = lClientBuildId;


        string sendBuff = JsonWriter.Serialize(sendPacket);
        // Pack packets are named by a command string, while interrupt packets are named by a
        // message type, which here is ENDPRODUCE.
        if (bPackFlag)
        {
            if (!SettingManager.instance.GetPostUse())
            {
                NetProcManager.instance.addPackPacket("accelerate_produce", sendBuff);
            }
            else
            {
                NetProcManager.instance.addPackPostPacket("accelerate_produce", sendPacket);
            }
        }
        else if (!SettingManager.instance.GetPostUse())
        {
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ENDPRODUCE, sendBuff);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ENDPRODUCE, sendPacket);
        }
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        // Only the error branch does any work; the error code goes to SysComManager for display.
        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
        }
        else
        {
            SysComManager.instance.ViewErrorCheck(graphPacket.iErrorCode);
        }
    }

    #endregion
}
