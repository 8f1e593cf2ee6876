/*
 * Fetches the user's push notification options from the server and either shows them or hands them
 * to the push manager. The send method stores two flags that decide what the reply does, then
 * queues an interrupt request carrying only the command time. On success, the reply may open the
 * option popup using either the server's values or values already held by ValrefenPushManager.
 * When no view was asked for, it instead passes the user key and the server's values to
 * ValrefenPushManager.
 */
#region

using JsonFx.Json;
using UnityEngine;

#endregion

public class OptionInfoSync : MonoBehaviour
{
    /// <summary>
    /// Set by each send and read by the next reply, so a second send before a reply arrives changes
    /// how that reply is handled.
    /// </summary>
    private bool m_bViewReset;
    private bool m_bViewOption = true;

    #region SendReceive

    public class OptionInfo
    {
        public long iCommandTime;
    }

    #endregion

    #region JsonReceive

    public class ReceivePacket
    {
        public int iErrorCode;
        public PushOption pushOption;
    }

    public class PushOption
    {
        /// <summary>
        /// Each flag starts true until it is overwritten by the deserialized reply.
        /// </summary>
        public bool bAbleToBattleMessage = true;
        public bool bAbleToEtcMessage = true;
        public bool bAbleToFriendMessage = true;
        public bool bAbleToGiftMessage = true;
    }

    #endregion

    #region New Method

    private static OptionInfoSync s_Instance;

    public static OptionInfoSync instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (OptionInfoSync)) as OptionInfoSync;
                if (s_Instance == null)
                {
                    var obj = new GameObject("OptionInfoSync");
                    s_Instance = obj.AddComponent(typeof (OptionInfoSync)) as OptionInfoSync;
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

    public void OptionInfoSendMessage(bool OptionView = true, bool ResetView = false)
    {
        var sendPacket = new OptionInfo();
        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        m_bViewOption = OptionView;
        m_bViewReset = ResetView;

        // This is always an interrupt packet; the post setting only chooses between JSON text and
        // the object.
        if (!SettingManager.instance.GetPostUse())
        {
            string sendBuff = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.OPTION_SYNC, sendBuff);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.OPTION_SYNC, sendPacket);
        }
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            if (m_bViewOption)
            {
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_OPTION);

                // A fresh view shows the server's options and moves the main, sub and top bars. A
                // reset view ignores the server's options and reuses ValrefenPushManager's current
                // ones, without moving any bars.
                if (!m_bViewReset)
                {
                    Game_Ui_Controller.instance.Set_Open_Option_PopUP(graphPacket.pushOption.bAbleToGiftMessage,
                        graphPacket.pushOption.bAbleToBattleMessage,
                        graphPacket.pushOption.bAbleToFriendMessage,
                        graphPacket.pushOption.bAbleToEtcMessage);

                    Game_Ui_Controller.instance.Main_Move_Bar_Down_Button();
                    Game_Ui_Controller.instance.SubBar_Down_Button();
                    Game_Ui_Controller.instance.TopBar_Up_Button();
                }
                else
                {
                    Game_Ui_Controller.instance.Set_Open_Option_PopUP(ValrefenPushManager.instance.GetPresentOption(),
                        ValrefenPushManager.instance.GetBattleOption(), ValrefenPushManager.instance.GetFriendOption(),
                        ValrefenPushManager.instance.GetEtcOption());
                }
            }
            else
            {
                // With the view flag off, the user key goes to first-run setup before the server's
                // options are applied.
                ValrefenPushManager.instance.CallDRATADEXFirstRunSet(UserManager.instance.GetUserKey());
                ValrefenPushManager.instance.CallDRATADEXPushOptionSetting(graphPacket.pushOption.bAbleToGiftMessage,
                    graphPacket.pushOption.bAbleToBattleMessage,
                    graphPacket.pushOption.bAbleToFriendMessage,
                    graphPacket.pushOption.bAbleToEtcMessage);
            }
        }
        else
        {
            SysComManager.instance.ViewErrorCheck(graphPacket.iErrorCode);
        }
    }

    #endregion
}
