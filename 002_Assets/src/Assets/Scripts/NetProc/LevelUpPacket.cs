/*
 * Reports a user level to the server as LEVEL_UP and applies the server's reply. On success, the
 * user record and the full quest list replace the local copies, and the quest UI refreshes if the
 * game state is NORMAL. The mage tower's ready-skill flag is then set from its skill point check.
 * A lazily found or created persistent singleton holds the success flag: the send method clears it
 * and ReceiveMessage sets it from the reply's error code.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

//유저 레벨업 패킷
public class LevelUpPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long iCommandTime;
        public int iUserLevel;

    }

    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        public UserManager.UserDto user = new UserManager.UserDto();
        public List<QuestManager.QuestDto> quest_list = new List<QuestManager.QuestDto>();
    }

    private static LevelUpPacket s_Instance = null;

    public static LevelUpPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(LevelUpPacket)) as LevelUpPacket;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("LevelUpPacket");
                    s_Instance = obj.AddComponent(typeof(LevelUpPacket)) as LevelUpPacket;
                }
            }

            return s_Instance;
        }
    }


    private bool m_bReceiveSuccessFlag;


    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }

    /// <summary>
    /// UserLevel is sent exactly as given; no range check happens here.
    /// </summary>
    public void LevelUpPacketSendMessage(int UserLevel)
    {
        SendPacket request = new SendPacket();

        request.iCommandTime = UserManager.instance.GetCommandTime();   //커맨드실행After시간구하기
        request.iUserLevel = UserLevel;
        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            // GET sends a serialized JSON string, while POST hands the request object to
            // NetProcManager.
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.LEVEL_UP, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.LEVEL_UP, request);
        }
        ///////////////////////////////////////////////////////
        m_bReceiveSuccessFlag = false;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket response = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (response.iErrorCode == (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            m_bReceiveSuccessFlag = true;
            // Replaces the whole local user object with the server's DTO, not selected fields.
            UserManager.instance.UserInfoValue = response.user;

            // Quests are stored before RefreshQuest runs, so the UI shows the new list. Outside
            // NORMAL state the list is stored without a refresh.
            QuestManager.instance.Setting_AllQuest(response.quest_list);

            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
            {
                Game_Ui_Controller.instance.RefreshQuest();
            }
            //마법사 타워 스킬 체크
            GameObject MageTowerObj = NormalGameManager.instance.GetMageTower();
            // The check runs on every successful level-up. A count above zero, for example 1, sets
            // the ready flag; 0 or a negative count clears it.
            int  SkillPoint  =   MageTowerObj.GetComponent<MageTowerObject>().SkillPointCheck();
            if (SkillPoint > 0)
                MageTowerObj.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(true);
            else
                MageTowerObj.GetComponent<MageTowerObject>().SetReadyNewSkillFlag(false);
        }
        else
        {
            m_bReceiveSuccessFlag = false;
            // On failure no user, quest or tower data is touched.
            SysComManager.instance.ViewErrorCheck(response.iErrorCode);
        }
    }

    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
