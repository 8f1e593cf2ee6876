using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;

// What the tests of the game's screens share: a fresh engine, the scene's sound object, blank
// placeholders of the UI singletons the scene held, and a NetProcManager that queues the packets
// the game sends (disabled, so nothing goes out) for the test to read.
static class Scene
{
    public static void Start(params Type[] more)
    {
        Engine.Reset();
        GameObject sound = new GameObject("Sound_Effect_Manager");
        LevelTable.WireSound(sound);
        sound.AddComponent<Sound_Effect_Manager_fix>();
        List<Type> types = new List<Type> { typeof(SysComManager), typeof(Ui_Link), typeof(Popup_UI_Controller), typeof(Game_Ui_Controller) };
        types.AddRange(more);
        // Each placeholder is named after its type, which is the name the game looks it up by.
        foreach (Type t in types) Engine.MakePlaceholder(t.Name, t);
        Engine.MakePlaceholder("Total_Scroll_Manager", typeof(Total_Scroll_Manager), c => LevelTable.WireScrollManager(c.transform));
        // Disabled, it sends nothing, and the commands pile up in m_NetCommandList for Sent to
        // read.
        NetProcManager.instance.enabled = false;
    }

    /// <summary>The commands queued for the server so far, in order: message type and packet.</summary>
    public static List<KeyValuePair<NetProcManager.NetMessageType, string>> Sent()
    {
        // Read by reflection from a private field; if that field is renamed, f is null and Sent
        // throws.
        FieldInfo f = typeof(NetProcManager).GetField("m_NetCommandList", BindingFlags.NonPublic | BindingFlags.Instance);
        List<KeyValuePair<NetProcManager.NetMessageType, string>> sent = new List<KeyValuePair<NetProcManager.NetMessageType, string>>();
        foreach (NetCommand c in (IEnumerable)f.GetValue(NetProcManager.instance))
            sent.Add(new KeyValuePair<NetProcManager.NetMessageType, string>(c.getMessageType(), c.getPacket()));
        return sent;
    }
}
