/*
 * Requests ADDTURN from the server with only the current command time, then applies the reply to
 * local user state. The static accessor finds or creates one component that persists across scene
 * loads. AddTurnPacketSendMessage builds the request and queues it, either as a GET string or as a
 * POST object depending on the settings, then clears the success flag. ReceiveMessage parses the
 * JSON reply and shows the error for a failing code. On success it copies the next energy time and
 * the mail count, but only while the game loop is in its INGAME step. Callers poll the outcome
 * through GetReceiveSuccessFlag.
 */
using UnityEngine;
using System.Collections;

using JsonFx.Json;

//우편함
public class AddTurnPacket : MonoBehaviour
{
    private class SendPacket
    {
        /// <summary>
        /// Taken from UserManager when the request is built. It is the only field the send method
        /// fills, so mailType_lists goes out as its initial empty list.
        /// </summary>
        public long             iCommandTime;
        public ArrayList        mailType_lists  = new ArrayList();
    }
    private class ReceivePacket
    {
        public int                  iErrorCode;
        public int                  iMailCount;
        public string               szErrorMsg      = string.Empty;
        public UserManager.UserDto         user            = new UserManager.UserDto();
        public ArrayList            mailCount_list  = new ArrayList();
    }   

    private static AddTurnPacket s_Instance = null;

    /// <summary>
    /// Returns the cached instance if there is one. Otherwise it uses an AddTurnPacket already in
    /// the scene, or adds the component to a new GameObject, so the first access may create an
    /// object.
    /// </summary>
    public static AddTurnPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(AddTurnPacket)) as AddTurnPacket;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("AddTurnPacket");
                    s_Instance = obj.AddComponent(typeof(AddTurnPacket)) as AddTurnPacket;
                }
            }

            return s_Instance;
        }
    }


    /// <summary>
    /// False from each send until a reply with the success code has been parsed.
    /// </summary>
    private bool m_bReceiveSuccessFlag;


    private void OnApplicationQuit()
    {
        // Clearing the static reference at quit stops a later access from returning the destroyed
        // component.
        s_Instance = null;
    }

    void Awake()
    {
        // Keeps the component through scene loads so the cached static reference stays valid.
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag = false;
    }

    public void        AddTurnPacketSendMessage()
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime = UserManager.instance.GetCommandTime();   //커맨드실행After시간구하기



        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            // GET path: the request is serialized to a JSON string here. The POST path below
            // passes the request object itself.
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.ADDTURN, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.ADDTURN, request);
        }
        ///////////////////////////////////////////////////////
        m_bReceiveSuccessFlag = false;

    }

    public void         ReceiveMessage(string strMessage)
    {
        ReceivePacket   response = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (response.iErrorCode != (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            m_bReceiveSuccessFlag = false;
            SysComManager.instance.ViewErrorCheck(response.iErrorCode);
        }
        else
        {
            m_bReceiveSuccessFlag = true;

            // 갱신 : dto정보만 보내고 vo데이터만 갱신
            if (GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME)
            {
                // Only the energy timer and the mail count are taken from the reply; the rest of
                // the returned user DTO is dropped. Outside INGAME, a successful reply sets the
                // flag but updates nothing.
                UserManager.instance.UserInfoValue.lNextToAddEnergyTime = response.user.lNextToAddEnergyTime;
                UserManager.instance.SetUserMailCount(response.iMailCount);

                // Runs after the new time is stored, so the UI reset can read the updated value.
                Game_Ui_Controller.instance.ResetEnergyTime();
            }
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
