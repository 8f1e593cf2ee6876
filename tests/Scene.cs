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
        for (int i = 0; i < (int)Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAX; i++) sound.AddComponent<AudioSource>();
        sound.AddComponent<Sound_Effect_Manager_fix>();
        List<Type> types = new List<Type> { typeof(SysComManager), typeof(Ui_Link), typeof(Popup_UI_Controller), typeof(Game_Ui_Controller) };
        types.AddRange(more);
        foreach (Type t in types) Engine.MakePlaceholder(t.Name, t);
        // the scroll manager finds its panels and their grids among its children by name, in its Awake
        Engine.MakePlaceholder("Total_Scroll_Manager", typeof(Total_Scroll_Manager), c =>
        {
            foreach (string s in ScrollPanels) Child(Child(c.transform, s + "_Scroll_Panel"), s + "_Scroll_Grid");
            foreach (string s in UpgradePanels) Child(Child(c.transform, s + "_Panel"), s + "_Grid");
            foreach (string s in new[] { "In_Menu_Bar", "Out_Menu_Bar", "Friend_Menu_Bar", "Help_Scroll_Panel" }) Child(c.transform, s);
        });
        NetProcManager.instance.enabled = false;
    }

    static readonly string[] ScrollPanels = { "In", "Out", "Friend", "Friend_Invite", "Friend_Invite_Count", "Setting_Friend_Arena",
        "Setting_Second_Hero_Arena", "Setting_Friend", "Setting_Hero", "Setting_Unit", "Post", "GaCha", "Scenario", "Unit_Inven",
        "Unit_Make", "Hero", "Item", "Game_Friend", "PVP", "Battle_Hero", "Honor_1" };
    static readonly string[] UpgradePanels = { "Upgrade_Hero", "Upgrade_Hero_Evolve", "Upgrade_Material", "Upgrade_Evolve" };

    static Transform Child(Transform parent, string name)
    {
        Transform t = Engine.MakePlaceholder(name, null).transform;
        t.parent = parent;
        return t;
    }

    /// <summary>The commands queued for the server so far, in order: message type and packet.</summary>
    public static List<KeyValuePair<NetProcManager.NetMessageType, string>> Sent()
    {
        FieldInfo f = typeof(NetProcManager).GetField("m_NetCommandList", BindingFlags.NonPublic | BindingFlags.Instance);
        List<KeyValuePair<NetProcManager.NetMessageType, string>> sent = new List<KeyValuePair<NetProcManager.NetMessageType, string>>();
        foreach (NetCommand c in (IEnumerable)f.GetValue(NetProcManager.instance))
            sent.Add(new KeyValuePair<NetProcManager.NetMessageType, string>(c.getMessageType(), c.getPacket()));
        return sent;
    }
}
