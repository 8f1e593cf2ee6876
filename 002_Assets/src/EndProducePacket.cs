/*
 * Finishes a building's production, optionally paying with gems, and applies the server's result.
 * The send method queues a request with the command time, client building id and gem flag, then
 * ends production locally without waiting. A successful reply finds the matching building among
 * those still waiting for server data, applies the server's begin and end times, and moves it
 * under the world building root. The reply also replaces quests when quest running is on,
 * refreshes the tutorial when it is active, and returns the game state to NORMAL.
 */
#region

using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

#endregion

public class EndProducePacket : MonoBehaviour
{
    #region SendReceive

    private class SendPacket
    {
        public long iCommandTime;
        public long iClientBuildingId;
        public bool bUseGem;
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

    private static EndProducePacket s_Instance;

    public static EndProducePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (EndProducePacket)) as EndProducePacket;

                if (s_Instance == null)
                {
                    var obj = new GameObject("EndProducePacket");
                    s_Instance = obj.AddComponent(typeof (EndProducePacket)) as EndProducePacket;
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
    /// objProduce must carry a BaseBuildObject, which is read three times here.
    /// </summary>
    public void EndProduceSendMessage(GameObject objProduce, bool bUseGem, bool bPackFlag)
    {
        var sendPacket = new SendPacket();

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iClientBuildingId = objProduce.GetComponent<BaseBuildObject>().GetClientBuildId();
        sendPacket.bUseGem = bUseGem;

        // The post setting chooses between sending JSON text and sending the packet object;
        // bPackFlag chooses between pack and interrupt queuing.
        string sendBuff = JsonWriter.Serialize(sendPacket);
        if (bPackFlag)
        {
            if (!SettingManager.instance.GetPostUse())
            {
                NetProcManager.instance.addPackPacket("end_produce", sendBuff);
            }
            else
            {
                NetProcManager.instance.addPackPostPacket("end_produce", sendPacket);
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

        // The local times are the command time and the command time plus the table's iProduceTime;
        // a command time of 1000 and a produce time of 30 give 1000 and 1030.
        objProduce.GetComponent<BaseBuildObject>().EndProduceOnBuildType(sendPacket.iCommandTime,
            sendPacket.iCommandTime + objProduce.GetComponent<BaseBuildObject>().GetBuildTableInfo().iProduceTime);
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            if (!ReSyncEndProduce(graphPacket))
            {
                //서버로부터의 정보 재동기가 실패했을 때.
            }
            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> receiveQuest = graphPacket.quest_list;
                QuestManager.instance.Setting_AllQuest(receiveQuest);
            }

            if (Tutorial.instance.Tutorial_Mode_Flag())
            {
                Tutorial.instance.RefreshTutorialMode();
            }
            // This runs on every successful reply, whether or not the resync found the building.
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
        }
        else
        {
            // On an error the game state is left unchanged and the error code goes to the error
            // display.
            SysComManager.instance.ViewErrorCheck(graphPacket.iErrorCode);
        }
    }

    /// <summary>
    /// Returns true when at least one pending building with the returned client id was found and
    /// updated, and false when none matched.
    /// </summary>
    private bool ReSyncEndProduce(ReceivePacket stReceivePacket)
    {
        bool bComplete = false;
        // The array is captured before the loop, so reparenting inside it does not affect the
        // iteration.
        Transform[] objBuildTransform = BuildResourceManager.instance.m_objNotReceiveServerInfo.GetComponentsInChildren<Transform>();
        foreach (Transform tBuild in objBuildTransform)
        {
            if (tBuild.tag == "BaseBuild")
            {
                if (tBuild.GetComponent<BaseBuildObject>().GetClientBuildId() ==
                    stReceivePacket.building.iClientBuildingId)
                {
                    tBuild.GetComponent<BaseBuildObject>().EndProduceOnBuildType(
                        stReceivePacket.building.iBuildingBeginTime, stReceivePacket.building.iBuildingEndTime);
                    tBuild.transform.parent = BuildResourceManager.instance.m_objWorldBuild.transform;
                    bComplete = true;
                }
            }
        }

        return bComplete;
    }

    #endregion
}
