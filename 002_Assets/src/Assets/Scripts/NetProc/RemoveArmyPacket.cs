/*
 * Asks the server to remove one army unit by its unique id (REMOVEARMY) and mirrors the removal
 * locally. The send method stores the hero flag in a field because the reply does not carry it.
 * ReceiveMessage reads that field later to choose how the unit is deleted, so a second send before
 * the first reply arrives replaces the flag the first reply will use. On success, a unit whose
 * returned iUnitNumber is 0 is deleted. When quest tracking is running, the returned quests
 * replace the local ones and the quest UI refreshes in NORMAL state.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;
//모집된 무기 또는 병사를 제거하는 패킷처리
public class RemoveArmyPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long         iCommandTime;
        public long         iUnitId;    //유닛 고유아이디           
    }
    private class ReceivePacket
    {
        public int                  iErrorCode;
        public string               szErrorMsg              = string.Empty;

        public ArmyManager.UnitDto  unit        = new ArmyManager.UnitDto();
        public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
    }

    private static RemoveArmyPacket s_Instance  = null;

    public static RemoveArmyPacket  instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(RemoveArmyPacket)) as RemoveArmyPacket;
                
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("RemoveArmyPacket");
                    s_Instance = obj.AddComponent(typeof(RemoveArmyPacket)) as RemoveArmyPacket;
                }
            }

            return s_Instance;
        }
    }


    private bool    m_bReceiveSuccessFlag;
    /// <summary>
    /// Hero flag of the most recent send, held until ReceiveMessage reads it.
    /// </summary>
    private bool m_HeroFlag;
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
    /// HeroFlag defaults to false, so a call without it takes the non-hero deletion path, which
    /// also removes the unit's equipment entry.
    /// </summary>
    public void        RemoveArmyPacketSendMessage(long lArmyUniqueId, bool HeroFlag = false)
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime = UserManager.instance.GetCommandTime();   //커맨드실행After시간구하기
        request.iUnitId = lArmyUniqueId;
        m_HeroFlag = HeroFlag;
        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.REMOVEARMY, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.REMOVEARMY, request);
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
            if (response.unit.iUnitNumber == 0)
            {
                // Deletion happens only when the reply's unit number is 0; any other number leaves
                // the local unit in place. The id used comes from the reply, not from the request.
                if (m_HeroFlag == true)
                    ArmyManager.instance.DeleteArmyUnit(response.unit.iUnitId, true);
                else 
                {
                    // Non-hero path: the unit is removed first, then its equipment entry, both
                    // keyed by the same id.
                    ArmyManager.instance.DeleteArmyUnit(response.unit.iUnitId);
                    ArmyManager.instance.Delete_Equip_Unit(response.unit.iUnitId);
                }
            }

            // Quest data is applied only while NetProcManager reports quests as running; otherwise
            // the returned list is ignored.
            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> getquest_list = response.quest_list;
                QuestManager.instance.Setting_AllQuest(getquest_list);
                //이것은 병사가 제거 되면 움직이는 퀘스트 변동 이므로  퀘스트의 처리하고 난 후에 뿌려줌
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
                {
                    // Runs after Setting_AllQuest, so the refresh shows the quests changed by the
                    // removal.
                    Game_Ui_Controller.instance.RefreshQuest();
                }
            }
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
