/*
 * Saves changed push notification options and the language on the server, and can return to the
 * title screen afterwards. The send method records the chosen flags and an exit flag on the
 * singleton, adds the language from ValrefenModuleManager, and queues an interrupt request. A
 * successful reply does nothing unless exit was requested, in which case the game loop is reset
 * and the title scene is loaded. An error reopens the option popup with the flags the user had
 * chosen.
 */
#region

using JsonFx.Json;
using UnityEngine;

#endregion

public class OptionPacket : MonoBehaviour
{
    #region SendReceive

    public class OptionChangePacket
    {
        public long iCommandTime;
        public string language = string.Empty;
        public PushOption pushOption;
    }

    public class PushOption
    {
        public bool bAbleToBattleMessage = true;
        public bool bAbleToEtcMessage = true;
        public bool bAbleToFriendMessage = true;
        public bool bAbleToGiftMessage = true;
    }

    #endregion

    #region CheckedOptions

    /// <summary>
    /// These hold the last flags passed to OptionSendMessage and refill the popup when the server
    /// rejects the change.
    /// </summary>
    public bool isCheckedGift = true;
    public bool isCheckedBattle = true;
    public bool isCheckedFriend = true;
    public bool isCheckedEtc = true;

    #endregion

    #region JsonReceive

    private class ReceivePacket
    {
        public int iErrorCode;
    }

    #endregion

    #region New Method

    private static OptionPacket s_Instance;

    /// <summary>
    /// Set by each send and read by the next reply, so only the most recent request decides whether
    /// a success exits.
    /// </summary>
    private bool m_bExitFlag;

    public static OptionPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (OptionPacket)) as OptionPacket;

                if (s_Instance == null)
                {
                    var obj = new GameObject("OptionPacket");
                    s_Instance = obj.AddComponent(typeof (OptionPacket)) as OptionPacket;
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

    public void OptionSendMessage(bool Gift, bool Battle, bool Friend, bool Etc, bool exit = false)
    {
        var sendPacket = new OptionChangePacket();
        var pushOption = new PushOption();

        // The same four values go into both the request and the isChecked fields.
        pushOption.bAbleToGiftMessage = Gift;
        pushOption.bAbleToBattleMessage = Battle;
        pushOption.bAbleToFriendMessage = Friend;
        pushOption.bAbleToEtcMessage = Etc;

        isCheckedGift = Gift;
        isCheckedBattle = Battle;
        isCheckedFriend = Friend;
        isCheckedEtc = Etc;

        m_bExitFlag = exit;

        sendPacket.iCommandTime = UserManager.instance.GetCommandTime();
        sendPacket.language = ValrefenModuleManager.instance.CallC2SGetLanguage();
        sendPacket.pushOption = pushOption;

        if (!SettingManager.instance.GetPostUse())
        {
            string sendBuff = JsonWriter.Serialize(sendPacket);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.CHANGE_OPTION, sendBuff);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.CHANGE_OPTION, sendPacket);
        }
    }

    public void ReceiveMessage(string strMessage)
    {
        var graphPacket = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (graphPacket.iErrorCode == (int) SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            if (m_bExitFlag)
            {
                // The loaded flag is cleared and the loop is set to wait for game start before the
                // title scene is loaded and the network manager is reset.
                GameLoopManager.instance.SetGameLoadedFlag(false);
                GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
                Application.LoadLevel((int) GameLoopManager.GAME_SCENE.GAME_TITLE);
                NetProcManager.instance.setInit();
            }
        }
        else
        {
            // The error path puts the game back in the option view state and rearranges the bars
            // before reopening the popup; it does not pass the code to the error display.
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_OPTION);
            Game_Ui_Controller.instance.MainBar_Down_Button();
            Game_Ui_Controller.instance.SetPushMenuBar(true);
            Game_Ui_Controller.instance.LMainBar_Hide();
            Game_Ui_Controller.instance.Main_Move_Bar_Down_Button();
            Game_Ui_Controller.instance.SubBar_Down_Button();
            Game_Ui_Controller.instance.TopBar_Up_Button();
            Popup_UI_Controller.instance.OptionPopup(isCheckedGift, isCheckedBattle, isCheckedFriend, isCheckedEtc);
        }
    }

    #endregion
}
