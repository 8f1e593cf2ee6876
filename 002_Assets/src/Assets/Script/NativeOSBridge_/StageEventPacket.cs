/*
 * Fetches the stage event list from the server and, when asked, rebuilds the stage card scroll for
 * the current battle type. StageEventPacketSendMessage queues a request carrying the command time
 * and remembers its flag argument in m_bRefreshStage. ReceiveMessage stores the events in
 * StoryManager, hides the scenario event button, and uses that remembered flag to decide whether
 * to refresh the scroll. A nonzero error code leaves StoryManager untouched and is shown through
 * SysComManager.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class StageEventPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;
    /// <summary>
    /// Set by each send and read by the next successful reply. It is cleared only after a refresh,
    /// so a failed reply leaves it set until the next send overwrites it.
    /// </summary>
    bool m_bRefreshStage;

    static StageEventPacket s_Instance = null;

    public static StageEventPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(StageEventPacket)) as StageEventPacket;
                if (s_Instance == null)
                {
                    GameObject StageEventPacket_obj = new GameObject("StageEventPacket");
                    s_Instance = StageEventPacket_obj.AddComponent(typeof(StageEventPacket)) as StageEventPacket;
                }
            }
            return s_Instance;
        }
    }


    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    void Awake()
    {
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //서버전송 포맷
    private class SendPacket
    {
        public long iCommandTime = new long();
    }

    //서버 수신 포맷
    private class ReceivePacket
    {
        public int iErrorCode = new int();

        public List<StoryManager.StageEventDto> stageEvent_list = new List<StoryManager.StageEventDto>();
        public string szErrorMsg = string.Empty;

    }

    public void StageEventPacketSendMessage(bool flag = false)
    {
        StageEventPacket.SendPacket packet = new StageEventPacket.SendPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.STAGE_EVENT_INFO, szPacket);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.STAGE_EVENT_INFO, packet);
        }
        // Stored after queuing. With the default false, the reply only updates the event data and
        // hides the button.
        m_bRefreshStage = flag;
    }

    public void ReceiveMessage(string strMessage)
    {

        StageEventPacket.ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<StageEventPacket.ReceivePacket>(strMessage);

        if (receivePacket.iErrorCode == 0)
        {
            // The success flag is not cleared on send, so it reports the last reply's result until
            // the next one is processed.
            m_bReceiveSuccessFlag = true;

            StoryManager.instance.SetStageEventReceiveOnServer(receivePacket.stageEvent_list);

            Ui_Link.instance.m_Scenario_Event_Button.gameObject.SetActive(false);

            // Each matched battle type destroys the current cards, sets the story button mode, and
            // builds that mode's scroll: story stages for the current node, event stages, or hero
            // stages. Any other battle type gets only Reset_Story_Scroll before the state change.
            if (m_bRefreshStage)
            {
                Game_Ui_Controller.instance.Reset_Story_Scroll();

                if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE)
                {
                    Total_Scroll_Manager.instance.Destroy_Card();
                    StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE);
                    Total_Scroll_Manager.instance.Create_Story_Stage_Scroll(StoryMapManager.instance.GetNodeNumber(), true, true);
                }
                else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
                {                   
                    Total_Scroll_Manager.instance.Destroy_Card();
                    StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE);
                    
                    Total_Scroll_Manager.instance.Create_Event_Stage_Scroll(true);
                }
				else if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                {
					Total_Scroll_Manager.instance.Destroy_Card();
					StoryMapManager.instance.SetStoryButton(StoryMapManager.STORY_STAGE_TYPE.HERO_MODE);
					Total_Scroll_Manager.instance.Create_Hero_Stage_Scroll();
                }

                m_bRefreshStage = false;
                // Runs for every battle type once a refresh was requested, switching to the story
                // map scroll state.
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE);
            }
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
        }
    }
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
