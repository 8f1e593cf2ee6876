/*
 * Sends a take-ranking-reward request to the server and handles the reply. The component is a
 * singleton that is found or created on first access and kept across scene loads. The send method
 * checks the three ids, stores the arena and class ids in fields, and queues the packet.
 * ReceiveMessage reads those stored fields to pick the success popup, so it depends on a send
 * having happened earlier on the same instance.
 */
using UnityEngine;

public class Take_Rank_Reward_Packet : MonoBehaviour {

    /// <summary>
    /// Written by each valid send and read by ReceiveMessage; a newer request overwrites the values
    /// from an older one.
    /// </summary>
    int RankingRewardArenaId = 0;
    int RankingClass = 0;

	//< Single Tone
	private static Take_Rank_Reward_Packet s_Instance = null;
	public static Take_Rank_Reward_Packet instance
	{
		get
		{
			// Uses an existing component in the scene if one exists; otherwise it creates a new
			// GameObject that carries one.
			if (s_Instance == null)
			{
				// Search.
				s_Instance = FindObjectOfType(typeof(Take_Rank_Reward_Packet)) as Take_Rank_Reward_Packet;
				
				if(s_Instance == null)
				{
					GameObject a_newObj = new GameObject("Take_Rank_Reward_Packet");
					s_Instance 			= a_newObj.AddComponent(typeof(Take_Rank_Reward_Packet)) as Take_Rank_Reward_Packet;
				}
			}
			
			return s_Instance;
		}
	}
	
	
	//< Single Tone ::	Game End Event
	void OnApplicationQuit()
	{
		// release reference on exit
		s_Instance = null;
	}

	//< Single Tone ::	Game Init Event
	void Awake()
    {
		// Keeps this object alive across scene loads, so a reply that arrives after a scene change
		// still finds the stored ids.
		DontDestroyOnLoad(this);
	}

    ///////////////////////////서버에게 송신////////////////////////

    class SendPacket
    {
        public long iCommandTime;

        public int iRankingTimerId;

        public int iArenaId;

        public int iRankClassId;
    }

    public void TakeRankRwardSendMessage(int iRankTimerID,int iArenaID, int iRankClassID)
    {
        // All three ids must be positive. For example, (5, 1, 0) sends nothing and only shows the
        // RANKINGREWARDING notice.
        if(iRankTimerID > 0 && iArenaID > 0 && iRankClassID > 0)
        {
            SendPacket send = new SendPacket();

            send.iCommandTime = UserManager.instance.GetCommandTime();

            send.iRankingTimerId = iRankTimerID;

            send.iArenaId = iArenaID;

            send.iRankClassId = iRankClassID;

            RankingRewardArenaId = iArenaID;
            RankingClass = iRankClassID;

            // When the post setting is off, the packet is serialized to a JSON string with JsonFx;
            // when it is on, the packet object itself is passed to the post queue.
            if (SettingManager.instance.GetPostUse() == false)
            {
                string sendMessageString = JsonFx.Json.JsonWriter.Serialize(send);
                
                NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.TAKE_RANK_REWARD, sendMessageString);
            }
            else
            {
                NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.TAKE_RANK_REWARD, send);
            }
        }
        else
        {
            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARDING, 0);
        }
    }

    class ReceivePacket
    {
        public int iErrorCode;
    }

    public void ReceiveMessage(string strMessage)
    {
        ReceivePacket recv = JsonFx.Json.JsonReader.Deserialize<ReceivePacket>(strMessage);

        // On success, arena 1 and arena 2 each have their own popup that shows RankingClass; any
        // other arena id shows nothing.
        if(recv.iErrorCode == 0)
        {
            if (RankingRewardArenaId == 1)
            {
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_TAREN, RankingClass);
            }
            else if (RankingRewardArenaId == 2)
            {
                Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_LORENSIA, RankingClass);
            }
            
        }
        else if(recv.iErrorCode == 24001)
        {
            Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.RANKINGREWARD_ALREADY, 0);
        }
        else
        {
            SysComManager.instance.ViewErrorCheck(recv.iErrorCode);
        }
    }
}
