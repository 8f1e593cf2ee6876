/*
 * Moves an existing building and relays the server's quest updates. The send method turns the
 * building's world position into grid coordinates using the same offset and truncation as the
 * build request. It then queues the request through NetProcManager as a pack or interrupt packet,
 * in JSON text or object form. No local building state is changed here. A successful reply only
 * replaces quest data when quest running is on, and an error code goes to the error display.
 */
#region

using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

#endregion

public class MoveBuildingPacket : MonoBehaviour
{
    #region SendReceive

    private class SendPacket
    {
        public long iCommandTime;
        public long iClientBuildingId;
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

    private static MoveBuildingPacket s_Instance;

    public static MoveBuildingPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (MoveBuildingPacket)) as MoveBuildingPacket;

                if (s_Instance == null)
                {
                    var obj = new GameObject("MoveBuildingPacket");
                    s_Instance = obj.AddComponent(typeof (MoveBuildingPacket)) as MoveBuildingPacket;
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

    public void MoveBuildingSendMessage(GameObject objMove, bool bPackFlag)
    {
        var sendPacket = new SendPacket();
        // The offset depends on the building's table size and is subtracted before truncation.
        var Moved = BuildingManager.instance.ConvertBuildMoveGrid(objMove.GetComponent<BaseBuildObject>().GetBuildTableInfo().iSize);

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.iClientBuildingId = objMove.GetComponent<BaseBuildObject>().GetClientBuildId();
        sendPacket.iStaticMapId = 1;
        // An x of 3.4 with an offset of 1 gives (int)2.4 + 10 = 12, while a difference such as
        // -0.6 truncates to 0 and gives 10.
        sendPacket.iPosX = (int) (objMove.transform.position.x - Moved) + 10;
        sendPacket.iPosY = (int) (objMove.transform.position.z - Moved) + 10;

        string sendBuff = JsonWriter.Serialize(sendPacket);
        // Pack packets carry the command name string, while interrupt packets carry the
        // MOVEBUILDING type.
        if (bPackFlag)
        {
            if (!SettingManager.instance.GetPostUse())
            {
                NetProcManager.instance.addPackPacket("move_building", sendBuff);
            }
            else
            {
                NetProcManager.instance.addPackPostPacket("move_building", sendPacket);
            }
        }
        else if (!SettingManager.instance.GetPostUse())
        {
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.MOVEBUILDING, sendBuff);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.MOVEBUILDING, sendPacket);
        }
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> receiveQuest = graphPacket.quest_list;
                QuestManager.instance.Setting_AllQuest(receiveQuest);
                // Outside the NORMAL state only the quest data is replaced, and the quest UI is
                // not redrawn here.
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

    #endregion
}
