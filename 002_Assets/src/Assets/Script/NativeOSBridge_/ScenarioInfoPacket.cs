/*
 * Loads scenario progress from the server and, on success, switches the game into story map mode.
 * ScenarioInfoPacketSendMessage queues a request holding only the command time. ReceiveMessage
 * stores the returned scenario in UserManager, sets the game state, enters the story map and sets
 * the battle type to stage. It also pushes a tutorial step when tutorial mode is on. A nonzero
 * error code only clears the flag and is passed to SysComManager.
 */
using UnityEngine;
using JsonFx.Json;

public class ScenarioInfoPacket : MonoBehaviour
{
    bool m_bReceiveSuccessFlag;

    static ScenarioInfoPacket s_Instance = null;

    public static ScenarioInfoPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ScenarioInfoPacket)) as ScenarioInfoPacket;
                if (s_Instance == null)
                {
                    GameObject ScenarioInfoPacket_obj = new GameObject("ScenarioInfoPacket");
                    s_Instance = ScenarioInfoPacket_obj.AddComponent(typeof(ScenarioInfoPacket)) as ScenarioInfoPacket;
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

        public StoryManager.ScenarioDto scenario = new StoryManager.ScenarioDto();
        public string szErrorMsg = string.Empty;

    }

    public void ScenarioInfoPacketSendMessage()
    {
        ScenarioInfoPacket.SendPacket packet = new ScenarioInfoPacket.SendPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();

        // When posting is off, the packet is serialized to JSON here; otherwise NetProcManager
        // receives the object itself.
        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SCENARIO_INFO, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SCENARIO_INFO, packet);
        }
        
    }

    public void ReceiveMessage(string strMessage)
    {

        ScenarioInfoPacket.ReceivePacket receivePacket = JsonFx.Json.JsonReader.Deserialize<ScenarioInfoPacket.ReceivePacket>(strMessage);

        if (receivePacket.iErrorCode == 0)
        {
            m_bReceiveSuccessFlag = true;

            UserManager.instance.SetScenarioInfoOnServer(receivePacket.scenario);

            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE);
            StoryMapManager.instance.EnterStoryMapMode();

            // Entering the story map through this reply always resets the battle type to stage,
            // whatever it was before.
            BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;

            // The STORY tutorial step is pushed only while tutorial mode is on; otherwise the
            // tutorial is left alone.
            if (Tutorial.instance.Tutorial_Mode_Flag() == true)
            {
                Tutorial.instance.Push_Button(Tutorial.TUTORIAL_TYPE.STORY, false, 0);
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
