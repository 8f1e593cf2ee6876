/*
 * Places a new building and reconciles it with the server's reply. The send method converts the
 * building's world position to grid coordinates and queues the build request through
 * NetProcManager. It auto-starts production locally when the building is in the WAITING state,
 * then moves the building under the world building root. On a successful reply, a matching pending
 * building whose construction is complete restarts production with the server's times. The table
 * build cost for the returned static building id is subtracted from the displayed coins, and
 * quests are replaced when quest running is on.
 */
#region

using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

#endregion

public class BuildPacket : MonoBehaviour
{
    #region SendReceive

    private class SendPacket
    {
        public long iCommandTime;
        public long iClientBuildingId;
        public int iStaticBuildingId;
        public int iStaticMapId;
        public int iPosX;
        public int iPosY;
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

    private static BuildPacket s_Instance;

    public static BuildPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (BuildPacket)) as BuildPacket;

                if (s_Instance == null)
                {
                    var obj = new GameObject("BuildPacket");
                    s_Instance = obj.AddComponent(typeof (BuildPacket)) as BuildPacket;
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

    public void BuildPacketSendMessage(GameObject objBuild, bool bPackFlag)
    {
        var sendPacket = new SendPacket();
        // tmpBuild and the later lookups all read the same build table entry from the object's
        // BaseBuildObject.
        var tmpBuild = objBuild.GetComponent<BaseBuildObject>().GetBuildTableInfo();
        // Moved is a size-based offset from BuildingManager that is subtracted from the position
        // before conversion.
        var Moved = BuildingManager.instance.ConvertBuildMoveGrid(objBuild.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSize);

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iClientBuildingId = objBuild.GetComponent<BaseBuildObject>().GetClientBuildId();
        sendPacket.iStaticBuildingId = tmpBuild.iID;
        // The map id is fixed at 1 for every build request.
        sendPacket.iStaticMapId = 1;
        // The difference is truncated toward zero and then shifted by 10: an x of 5.7 with Moved
        // 0.5 gives (int)5.2 + 10 = 15. The z coordinate follows the same rule for iPosY.
        sendPacket.iPosX = (int) (objBuild.transform.position.x - Moved) + 10;
        sendPacket.iPosY = (int) (objBuild.transform.position.z - Moved) + 10;

        string sendBuff = JsonWriter.Serialize(sendPacket);
        if (bPackFlag)
        {
            if(!SettingManager.instance.GetPostUse())
                NetProcManager.instance.addPackPacket("build", sendBuff);
            else
                NetProcManager.instance.addPackPostPacket("build", sendPacket);
        }
        else if(!SettingManager.instance.GetPostUse())
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BUILD, sendBuff);
        else
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BUILD, sendPacket);

        // Only a building in the WAITING state starts producing locally, with an end time of
        // command time plus the table's iProduceTime.
        if (
            objBuild.GetComponent<BaseBuildObject>().GetBuildState() ==
            NormalGameManager.BUILD_STATE.WAITING)
        {
            objBuild.GetComponent<BaseBuildObject>().AutoStartProduceOnBuildType(sendPacket.iCommandTime,
                sendPacket.iCommandTime + objBuild.GetComponent<BaseBuildObject>().GetBuildTableInfo().iProduceTime);
        }
        // The building is reparented at send time, without waiting for the server's reply.
        objBuild.transform.parent = BuildResourceManager.instance.m_objWorldBuild.transform;
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            ReSyncAutoStartProduce(graphPacket);
            // The cost comes from the local table for the server's static id, not from anything in
            // the request.
            int iCost =
                TableManager.instance.GetBuildTableOnStaticId(graphPacket.building.iStaticBuildingId).iBuildCoin;
            Game_Ui_Controller.instance.SetMinusCoin(iCost);

            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> receiveQuest = graphPacket.quest_list;
                QuestManager.instance.Setting_AllQuest(receiveQuest);
            }
        }
        else
        {
            SysComManager.instance.ViewErrorCheck(graphPacket.iErrorCode);
        }
    }

    private void ReSyncAutoStartProduce(ReceivePacket stReceivePacket)
    {
        Transform[] objBuildTransform = BuildResourceManager.instance.m_objNotReceiveServerInfo.GetComponentsInChildren<Transform>();
        foreach (Transform tBuild in objBuildTransform)
        {
            if (tBuild.tag == "BaseBuild")
            {
                if (tBuild.GetComponent<BaseBuildObject>().GetClientBuildId() ==
                    stReceivePacket.building.iClientBuildingId)
                {
                    // Production restarts only when construction is complete, but the building is
                    // reparented either way.
                    if (stReceivePacket.building.bBuildComplete == true)
                    {
                        tBuild.GetComponent<BaseBuildObject>().AutoStartProduceOnBuildType(
                            stReceivePacket.building.iBuildingBeginTime, stReceivePacket.building.iBuildingEndTime);
                    }
                    tBuild.transform.parent = BuildResourceManager.instance.m_objWorldBuild.transform;
                }
            }
        }
    }

    #endregion
}
