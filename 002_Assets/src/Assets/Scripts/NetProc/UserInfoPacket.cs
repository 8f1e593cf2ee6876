/*
 * Requests the current user record (USERINFO) with only the command time. On a success code, the
 * whole local user record is replaced by the returned DTO; on a failing code, the server error is
 * shown and local data stays unchanged. The send method clears the success flag, and the reply
 * sets it.
 */
using UnityEngine;
using JsonFx.Json;

//유저 정보 패킷
public class UserInfoPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long iCommandTime;
    }
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;
        public UserManager.UserDto user = new UserManager.UserDto();
    }

    /// <summary>
    /// Found in the scene or created on first access, then kept through scene loads by Awake.
    /// </summary>
    private static UserInfoPacket s_Instance = null;

    public static UserInfoPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(UserInfoPacket)) as UserInfoPacket;

                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("UserInfoPacket");
                    s_Instance = obj.AddComponent(typeof(UserInfoPacket)) as UserInfoPacket;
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

    public void        UserInfoPacketSendMessage()
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime = UserManager.instance.GetCommandTime();   //커맨드실행After시간구하기

        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            // GET path: the request is serialized to JSON here; POST hands over the object.
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.USERINFO, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.USERINFO, request);
        }
        ///////////////////////////////////////////////////////
        m_bReceiveSuccessFlag = false;
    }

    public void         ReceiveMessage(string strMessage)
    {
        ReceivePacket   response = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (response.iErrorCode != (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            SysComManager.instance.ViewErrorCheck(response.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
        else
        {
            // Success replaces the user object wholesale; no field-by-field merge is done.
            m_bReceiveSuccessFlag = true;

            // 갱신 : dto정보만 보내고 vo데이터만 갱신
            UserManager.instance.UserInfoValue = response.user;
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
