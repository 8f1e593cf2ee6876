/*
 * Sends a TRAINING_UNIT request with the unit id and the new mastery and experience values, then
 * passes the outcome to the training center. On a success code, the trained unit and the list of
 * units unsealed by the training are given to TrainCenterManager in that order. When quest
 * tracking runs, the returned quests replace the local set. The unit is not written into
 * ArmyManager in this code; only TrainCenterManager receives it. A failing code shows the server
 * error and sets the success flag to false.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

//병사 수련 패킷
public class TrainingUnitPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long iCommandTime;
        /// <summary>
        /// Unique id of the unit to train, copied from the caller.
        /// </summary>
        public long iUnitId;            //수련대상 조작 또는 AI 병사 고유번호
        public int  iUnitMastery;       //수련으로 인한 숙련도 변경 -1은 미변경
        public int  iUnitExp;           //수련으로 인한 경험치 변경 -1은 미변경
    }
    private class ReceivePacket
    {
        public int                                  iErrorCode;
        public int 						            iExp;               //2015-02-03 첨가 수련 경험치
        public string                               szErrorMsg          = string.Empty;

        public ArmyManager.UnitDto					unit                = new ArmyManager.UnitDto();
        /// <summary>
        /// May come back empty when the training unseals nothing; it is passed on as is.
        /// </summary>
        public List<ArmyManager.UnitDto>            unsealedUnit_list   = new List<ArmyManager.UnitDto>();
        public List<QuestManager.QuestDto>          quest_list = new List<QuestManager.QuestDto>();
    }

    private static TrainingUnitPacket              s_Instance              = null;

    public static TrainingUnitPacket               instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(TrainingUnitPacket)) as TrainingUnitPacket;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("TrainingUnitPacket");
                    s_Instance = obj.AddComponent(typeof(TrainingUnitPacket)) as TrainingUnitPacket;
                }
            }

            return s_Instance;
        }
    }


    private bool    m_bReceiveSuccessFlag;


    private void    OnApplicationQuit()
    {
        s_Instance  = null;
    }

    void    Awake()
    {
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag   = false;
    }

    /// <summary>
    /// Mastery and experience go into the request as given, so callers pass -1 for a value that
    /// should stay unchanged.
    /// </summary>
    public void        TrainingUnitPacketSendMessage(long lUniqueId, int iUnitMastery, int iUnitExp)
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime    = UserManager.instance.GetCommandTime();    //커맨드실행After시간구하기
        request.iUnitId         = lUniqueId;
        request.iUnitMastery    = iUnitMastery;
        request.iUnitExp        = iUnitExp;

        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            // GET sends a serialized JSON string; POST sends the request object.
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TRAINING_UNIT, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TRAINING_UNIT, request);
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
            // On success the reply's unit and unsealed list drive the training effects before
            // quests are handled.
            m_bReceiveSuccessFlag   = true;

            // Called before the unseal step, so the experience effect for the trained unit is set
            // up first.
            TrainCenterManager.instance.Set_Train_Up_Event(response.unit);//수련 경험치 연출
            TrainCenterManager.instance.Set_Train_Up_UnSeal(response.unsealedUnit_list);//수련자동 봉인해제 연출

            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> getquest_list = response.quest_list;
                // Replaces the whole quest set; no quest UI refresh follows here.
                QuestManager.instance.Setting_AllQuest(getquest_list);
            }
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
