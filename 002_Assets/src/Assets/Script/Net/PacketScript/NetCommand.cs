/*
 * Holds one queued network request: its message type, whether it is an interrupt, and the payload
 * as either JSON text or an object.
 */
using UnityEngine;

public class NetCommand
{
    bool m_bInterrupt;                              // 인터럽트 여부
    string m_strPacket;                             // 패킷
    NetProcManager.NetMessageType m_eMessageType;   // 메시지 종류
    object m_ObjPacket;                    // 패킷(객체)

    public NetCommand(bool bInterrupt, NetProcManager.NetMessageType eMessageType, string strPacket)
    {
        m_bInterrupt = bInterrupt;
        m_strPacket = strPacket;
        m_eMessageType = eMessageType;
    }

    /// <summary>
    /// Object payload path; getPacket returns null for commands built this way, just as getObject
    /// returns null for the string constructor.
    /// </summary>
    public NetCommand(bool bInterrupt, NetProcManager.NetMessageType eMessageType, object ObjPacket)
    {
        m_bInterrupt = bInterrupt;
        m_ObjPacket = ObjPacket;
        m_eMessageType = eMessageType;
    }

    public object getObject()
    {
        return m_ObjPacket;
    }

    public bool isInterrupt()
    {
        return m_bInterrupt;
    }

    public string getPacket()
    {
        return m_strPacket;
    }

    public NetProcManager.NetMessageType getMessageType()
    {
        return m_eMessageType;
    }

}
