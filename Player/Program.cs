// The start: the Unity player's part and no more. It hands the engine stand-in the level table, points
// SettingManager's server address at the game-server stand-in, loads level 0 and runs frames paced to
// the clock, and between frames carries out the lines typed on standard input:
//   tap <name> [field=value ...]   a touch on that object (made as a blank placeholder if the scene lacks it);
//                                  <name>#<k>: the k-th of the active objects of that name (oldest first), as look lists them
//   drag <name> <x> <z>            a touch on that object whose pointer moves to the town's ground point (x, 0, z)
//   wait <seconds>                 let that much game time pass before the next line
//   look [name]                    print the active objects (under name) with their labels' text
//   key <KeyCode>                  a key pressed (key Escape)
//   slide <name> <value>           drag that slider to the value (0 to 1)
//   pause <seconds>                the app goes to the background for that long, then comes back
//   wheel <n>                      the mouse wheel turned n notches (forward: n > 0; the editor's pinch)
//   scroll <name> <dx>             a finger drags that list's panel dx pixels to the left (its later cards come in)
//   quit                           end the run (so does the end of input)
// Options: --server <url> (the game-server stand-in's address), --hub (SettingManager's hub switch on),
// --test <stage id> (SettingManager's test mode on: after login ts_mod_user_info gives the account its test
// values and, unless 0, that story stage),
// --cdn (SettingManager's CDN switch on: the tables come from the bundles at the address check_ver gives),
// --avatar (SettingManager's avatar switch on), --udid <digits> (SettingManager.m_strTestUDID: the device id the
// editor login sends, so another device logs in to another account).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityHost;

public static class Program
{
    /// <summary>
    /// Returns 0 when the engine recorded no exceptions, otherwise 1. Unknown options are ignored,
    /// and an option missing its value at the end is skipped.
    /// </summary>
    public static int Main(string[] args)
    {
        string server = "http://127.0.0.1:18080/";
        bool hub = false, cdn = false, avatar = false;
        int testStage = -1;
        string udid = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--server" && i + 1 < args.Length) server = args[i + 1];
            if (args[i] == "--hub") hub = true;
            // int.Parse throws on a non-number here, and nothing catches it, so a bad --test value
            // ends the run before the engine starts.
            if (args[i] == "--test" && i + 1 < args.Length) testStage = int.Parse(args[i + 1]);
            if (args[i] == "--cdn") cdn = true;
            if (args[i] == "--avatar") avatar = true;
            if (args[i] == "--udid" && i + 1 < args.Length) udid = args[i + 1];
        }

        // Standard input is read on its own thread so a blocking ReadLine never stalls frames.
        // CompleteAdding at end of input lets the loop below finish.
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string l;
            while ((l = Console.In.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        });
        // It is a background thread, so a reader still blocked in ReadLine does not keep the
        // process alive after Main returns.
        reader.IsBackground = true;
        reader.Start();

        Start(server, hub, cdn, udid);
        // -1 means --test was not given, and test mode is left as the settings had it. --test 0
        // still turns test mode on.
        if (testStage >= 0)
        {
            SettingManager.instance.m_eLevelTest = SettingManager.SWITCH.ON;
            SettingManager.instance.m_iStaticStageId = testStage;
        }
        if (avatar) SettingManager.instance.m_eViewAvata = SettingManager.SWITCH.ON;   // the town avatars walk where the town is tapped
        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0, gameTime = 0;
        while (!Engine.QuitRequested)
        {
            string line;
            // Lines are taken only once game time reaches the last wait. For example, "wait 2"
            // holds back the rest of the input for 2 game seconds, while zero-wait lines run back
            // to back before the same frame.
            while (gameTime >= waitUntil && lines.TryTake(out line))
            {
                double wait;
                try { wait = Command(line); }
                catch (FormatException e) { Console.WriteLine(line + ": " + e.Message); wait = 0; }
                catch (OverflowException e) { Console.WriteLine(line + ": " + e.Message); wait = 0; }
                // quit returns -1, and any negative wait ends the run the same way.
                if (wait < 0) { Engine.QuitRequested = true; break; }
                waitUntil = gameTime + wait;
            }
            // End of input ends the run only after the last wait has passed.
            if (Engine.QuitRequested || (gameTime >= waitUntil && lines.IsCompleted)) break;
            Engine.Frame();
            gameTime += Engine.FrameStep;
            // Game time grows by a fixed step per frame. If it gets 0.5 s ahead of the stopwatch,
            // the thread sleeps 0.5 s; when it is behind, frames run without sleeping.
            double ahead = gameTime - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        Engine.Shutdown();
        Engine.SavePrefs();
        return Engine.Exceptions.Count == 0 ? 0 : 1;
    }

    /// <summary>What the player does before the first frame: the level table, the server address, the hub
    /// switch (on: the title signs in through the hub plug-in and logs in with hub2_login / hub2_guest_login),
    /// the CDN switch (on: CDNManager downloads the bundles the tables load from), the device id (null: the
    /// setting's own), level 0.</summary>
    public static void Start(string server, bool hub = false, bool cdn = false, string udid = null)
    {
        Engine.SetLevels(LevelTable.Levels);
        // The handler is added before LoadLevel(0), so level 0 is wired as well.
        Engine.LevelLoaded += LevelTable.Wire;
        Engine.LoadPrefs();
        SettingManager.instance.m_strServerURL = server;
        SettingManager.instance.m_eDRATADEXHub = hub ? SettingManager.SWITCH.ON : SettingManager.SWITCH.OFF;
        SettingManager.instance.m_eAllowCDN = cdn ? SettingManager.SWITCH.ON : SettingManager.SWITCH.OFF;
        // null keeps the setting's own device id.
        if (udid != null) SettingManager.instance.m_strTestUDID = udid;
        Application.LoadLevel(0);
    }

    /// <summary>Carries out one typed line; returns the game seconds to wait before the next, or -1 to quit.</summary>
    public static double Command(string line)
    {
        // Words are split on spaces only, so a tab stays inside a word.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return 0;
        switch (words[0])
        {
            case "quit": return -1;
            // A bare wait waits 1 second. The invariant culture makes "0.5" parse the same on
            // every locale.
            case "wait": return words.Length > 1 ? double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1;
            case "look": Look(words.Length > 1 ? words[1] : null, Console.Out); return 0;
            case "key":
                KeyCode key;
                if (words.Length > 1 && Enum.TryParse(words[1], out key)) Engine.Key(key);
                else Console.WriteLine("key: no key named " + (words.Length > 1 ? words[1] : "") + " (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
                return 0;
            case "wheel":
                if (words.Length > 1) Engine.Wheel(int.Parse(words[1]));
                return 0;
            case "tap":
                if (words.Length < 2) return 0;
                GameObject target = Find(words[1], words);
                if (target == null) Console.WriteLine("tap: no object or script named " + words[1]);
                else Engine.Tap(target);
                return 0;
            case "slide":
                // Engine.FindActive is called directly, so the name#k form does not work for
                // slide.
                GameObject slider = words.Length > 2 ? Engine.FindActive(words[1]) : null;
                if (slider == null || slider.GetComponent<UISlider>() == null) Console.WriteLine("slide: no slider named " + (words.Length > 1 ? words[1] : ""));
                else slider.GetComponent<UISlider>().sliderValue = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                return 0;
            case "pause":
                Engine.Pause(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                return 0;
            case "scroll":
                GameObject list = words.Length > 2 ? Active(words[1]) : null;
                if (list == null || list.GetComponent<UIPanel>() == null) Console.WriteLine("scroll: no list named " + (words.Length > 1 ? words[1] : "") + " (scroll <name> <dx>)");
                else
                {
                    // NGUI's drag: the panel moves, its clip the other way, so the same part of the screen shows the list further on
                    float dx = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                    Vector4 clip = list.GetComponent<UIPanel>().clipRange;
                    // Example: scroll with dx 100 moves the panel x by -100 and the clip x by
                    // +100, so the content shows 100 pixels further on.
                    list.transform.localPosition -= new Vector3(dx, 0f, 0f);
                    list.GetComponent<UIPanel>().clipRange = new Vector4(clip.x + dx, clip.y, clip.z, clip.w);
                }
                return 0;
            case "drag":
                // drag needs a name, x and z. With fewer words it prints the usage.
                GameObject dragged = words.Length < 4 ? null : Active(words[1]);
                if (dragged == null) Console.WriteLine("drag: no active object named " + (words.Length > 1 ? words[1] : "") + " (drag <name> <x> <z>)");
                else Engine.Drag(dragged, new Vector3(float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), 0f,
                                                      float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture)));
                return 0;
            default:
                Console.WriteLine("commands: tap <name> [field=value ...], drag <name> <x> <z>, wait <seconds>, look [name], key <KeyCode>, slide <name> <value>, pause <seconds>, wheel <n>, scroll <name> <dx>, quit");
                return 0;
        }
    }

    /// <summary>The active object of that name, or holding that script (with the given inspector values, where
    /// field=value pairs follow: the scene's button of that kind); else a blank placeholder holding the script.</summary>
    public static GameObject Find(string name, string[] words)
    {
        // The name is tried as a type in the game's assembly. A type that is not a Component is
        // treated as a plain object name.
        Type type = typeof(SettingManager).Assembly.GetType(name);
        if (type != null && !typeof(Component).IsAssignableFrom(type)) type = null;
        List<KeyValuePair<FieldInfo, object>> values = new List<KeyValuePair<FieldInfo, object>>();
        // Private fields count too. UILabel fields take the typed text, enums parse by name, and
        // other types go through Convert with the invariant culture.
        for (int i = 2; type != null && i < words.Length; i++)
        {
            string[] kv = words[i].Split(new[] { '=' }, 2);
            if (kv.Length != 2) continue;
            FieldInfo f = type.GetField(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null) { Console.WriteLine("tap: " + name + " has no field " + kv[0]); continue; }
            values.Add(new KeyValuePair<FieldInfo, object>(f, f.FieldType == typeof(UILabel) ? kv[1] : f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1])
                : Convert.ChangeType(kv[1], f.FieldType, System.Globalization.CultureInfo.InvariantCulture)));
        }
        // Without field values, the object is looked up by name or name#k. With values, the first
        // active object in AllObjects whose component of that type matches every pair is used.
        if (values.Count == 0)
        {
            GameObject found = Active(name);
            if (found != null) return found;
        }
        else
        {
            foreach (GameObject go in Engine.AllObjects)
                foreach (Component c in go.GetComponents<Component>())
                    if (go.activeInHierarchy && type.IsInstanceOfType(c) && values.TrueForAll(v => Equals(Value(v.Key, c), v.Value))) return go;
        }
        // A name that matches no object and is not a Component type gives null. A type gives a new
        // placeholder with the typed values applied.
        if (type == null) return null;
        return Engine.MakePlaceholder(name, type, c => values.ForEach(v =>
        {
            if (v.Key.FieldType == typeof(UILabel)) ((UILabel)v.Key.GetValue(c)).text = (string)v.Value;
            else v.Key.SetValue(c, v.Value);
        }));
    }

    // A field's value; a label's is its text (field=text is typed into it).
    static object Value(FieldInfo f, Component c) { object v = f.GetValue(c); return v is UILabel ? ((UILabel)v).text : v; }

    // The newest active object of that name or holding that script; name#k: the k-th active one of that name (from 1).
    static GameObject Active(string name)
    {
        // Example: "Button#2" gives the second active "Button" and "Button#0" gives null. A name
        // whose text after '#' is not a number is looked up whole.
        int hash = name.LastIndexOf('#'), k;
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out k)) return Engine.FindActive(name);
        GameObject[] named = Array.FindAll(Engine.AllObjects, g => g.activeInHierarchy && g.name == name.Substring(0, hash));
        return k >= 1 && k <= named.Length ? named[k - 1] : null;
    }

    /// <summary>The screen: every active object (under name), indented by depth, with its labels' text.</summary>
    public static void Look(string name, TextWriter output)
    {
        foreach (GameObject go in Engine.AllObjects)
        {
            if (!go.activeInHierarchy) continue;
            // With no name, only root objects are printed and their children come through Print.
            // With a name, every active object of that name is printed, wherever it sits.
            if (name == null ? go.transform.parent != null : go.name != name) continue;
            Print(go, 0, output);
        }
    }

    static void Print(GameObject go, int depth, TextWriter output)
    {
        string text = "";
        foreach (UILabel label in go.GetComponents<UILabel>())
            if (!string.IsNullOrEmpty(label.text)) text += " \"" + label.text.Replace("\n", "\\n") + "\"";
        output.WriteLine(new string(' ', depth * 2) + go.name + text);
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Print(child.gameObject, depth + 1, output);
    }
}
