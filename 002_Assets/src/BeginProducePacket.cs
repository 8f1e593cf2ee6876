/*
 * Starts production in a building, first locally and then again with the server's times. The send
 * method records the command time and reads the client building id from the object's
 * BaseBuildObject. It queues the request through NetProcManager in one of four ways and starts
 * production locally without waiting for a reply. On a successful reply, the building whose client
 * id matches the returned one is found among the objects still waiting for server data. That
 * building gets the server's begin and end times and moves under the world building root, and
 * quest data is replaced when quest running is on.
 */
#region

using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

#endregion

public class BeginProducePacket : MonoBehaviour
{
    #region SendReceive

    private class SendPacket
    {
        public long iCommandTime;
        public long iClientBuildingId;
        public int iProductionId;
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

    private static BeginProducePacket s_Instance;

    public static BeginProducePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (BeginProducePacket)) as BeginProducePacket;

                if (s_Instance == null)
                {
                    var obj = new GameObject("BeginProducePacket");
                    s_Instance = obj.AddComponent(typeof (BeginProducePacket)) as BeginProducePacket;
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
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// objParent must carry a BaseBuildObject, since both the id lookup and the local start read
    /// it.
    /// </summary>
    public void BeginProducePacketSendMessage(GameObject objParent, int iProductionId, long lProduceTime, bool bPackFlag)
    {
        var sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iClientBuildingId = objParent.GetComponent<BaseBuildObject>().GetClientBuildId();
        sendPacket.iProductionId = iProductionId;

        // With the post setting off the request goes as serialized JSON text; with it on, the
        // packet object is handed over as it is.
        string sendBuff = JsonWriter.Serialize(sendPacket);
        if (bPackFlag)
        {
            if (!SettingManager.instance.GetPostUse())
            {
                NetProcManager.instance.addPackPacket("begin_produce", sendBuff);
            }
            else
            {
                NetProcManager.instance.addPackPostPacket("begin_produce", sendPacket);
            }
        }
        else if (!SettingManager.instance.GetPostUse())
        {
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BEGINPRODUCE, sendBuff);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BEGINPRODUCE, sendPacket);
        }

        // The local start uses the client command time: a command time of 1000 and an lProduceTime
        // of 60 give a begin of 1000 and an end of 1060. ReSyncStartProduce later applies the
        // server's values instead.
        objParent.GetComponent<BaseBuildObject>().StartProduceOnBuildType(sendPacket.iCommandTime,
            sendPacket.iCommandTime + lProduceTime);
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            ReSyncStartProduce(graphPacket);

            // The quest list is replaced in full, and the quest UI is redrawn only while the game
            // is in the NORMAL state.
            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> receiveQuest = graphPacket.quest_list;
                QuestManager.instance.Setting_AllQuest(receiveQuest);
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
                {
                    Game_Ui_Controller.instance.RefreshQuest();
                }
            }
        }
        else
        {
            SysComManager.instance.ViewErrorCheck(graphPacket.iErrorCode);
        }
    }

    private void ReSyncStartProduce(ReceivePacket stReceivePacket)
    {
        // The array is taken before the loop, so moving matches out of the holder does not disturb
        // the iteration. GetComponentsInChildren also returns the holder's own Transform, which
        // passes the tag check only if it is tagged BaseBuild.
        Transform[] objBuildTransform = BuildResourceManager.instance.m_objNotReceiveServerInfo.GetComponentsInChildren<Transform>();
        foreach (Transform tBuild in objBuildTransform)
        {
            if (tBuild.tag == "BaseBuild")
            {
                if (tBuild.GetComponent<BaseBuildObject>().GetClientBuildId() ==
                    stReceivePacket.building.iClientBuildingId)
                {
                    tBuild.GetComponent<BaseBuildObject>().StartProduceOnBuildType(
                        stReceivePacket.building.iBuildingBeginTime, stReceivePacket.building.iBuildingEndTime);
                    // Moving the building under the world root takes it out of the pending holder,
                    // so later resyncs no longer find it.
                    tBuild.transform.parent = BuildResourceManager.instance.m_objWorldBuild.transform;
                }
            }
        }
    }

    #endregion
}
