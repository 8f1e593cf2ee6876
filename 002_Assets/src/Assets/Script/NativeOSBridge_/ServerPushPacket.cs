/*
 * Sends server push requests carrying a message id, a list of target user ids and the current
 * command time. The three ServerPushSendPacket overloads differ only in how the target list is
 * filled: taken from the caller, built from one id, or left empty. Each queues the packet under
 * SERVER_PUSH, as JSON text when posting is off and as the packet object otherwise. Unlike the
 * other packet classes, it keeps no success flag and has no Awake, so it is not marked
 * DontDestroyOnLoad.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class ServerPushPacket : MonoBehaviour {


    static ServerPushPacket s_Instance = null;

    public static ServerPushPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ServerPushPacket)) as ServerPushPacket;
                if (s_Instance == null)
                {
                    GameObject ServerPushPacket_obj = new GameObject("ServerPushPacket");
                    s_Instance = ServerPushPacket_obj.AddComponent(typeof(ServerPushPacket)) as ServerPushPacket;
                }
            }
            return s_Instance;
        }
    }


    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    // 서버 전송 포맷
    public class SendPushPacket
    {
        public long iCommandTime = new long();
        public int iMessageId = new int();
        public List<long> toUserId_list = new List<long>();
    }


    public void ServerPushSendPacket(int MessageID, List<long> UserId)
    {
        ServerPushPacket.SendPushPacket packet = new ServerPushPacket.SendPushPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();
        // The caller's list object itself is stored, not a copy. A null argument leaves
        // toUserId_list null.
        packet.toUserId_list = UserId;
        packet.iMessageId = MessageID;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SERVER_PUSH, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SERVER_PUSH, packet);
        }
    }


    public void ServerPushSendPacket(int MessageID, long UserId)
    {
        ServerPushPacket.SendPushPacket packet = new ServerPushPacket.SendPushPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();
        packet.iMessageId = MessageID;
        // The single id is appended to the empty list created by the field initializer, giving a
        // one-element list.
        packet.toUserId_list.Add(UserId);


        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SERVER_PUSH, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SERVER_PUSH, packet);
        }
    }

    public void ServerPushSendPacket(int MessageID)
    {
        ServerPushPacket.SendPushPacket packet = new ServerPushPacket.SendPushPacket();
        packet.iCommandTime = UserManager.instance.GetCommandTime();
        // toUserId_list stays as the empty list from the field initializer, so the request names
        // no target users.
        packet.iMessageId = MessageID;

        if (SettingManager.instance.GetPostUse() == false)
        {
            string szPacket = JsonWriter.Serialize(packet);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.SERVER_PUSH, szPacket);
        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.SERVER_PUSH, packet);
        }
    }
    public void CallC2SServerRecivePacket(string strMessage)
    {
    }
}
