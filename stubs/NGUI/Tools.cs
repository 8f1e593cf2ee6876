// Plain stand-in of NGUI 2.x, written for this project from the game's calls (map/gaps.md E.NGUI);
// it is not NGUI's code. The helpers the game calls, and the reader of `key = value` text files.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>The first T on the object or on one of its parents, nearest first; null if none.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        // GetComponents, not GetComponent: a lookup must not make blank components on placeholders.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] found = t.gameObject.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }

    /// <summary>The colour written as six hex digits RRGGBB at text[offset]; alpha 1.</summary>
    public static Color ParseColor(string text, int offset)
    {
        return new Color(Byte(text, offset) / 255f, Byte(text, offset + 2) / 255f,
                         Byte(text, offset + 4) / 255f, 1f);
    }

    /// <summary>The colour's red, green and blue as six upper-case hex digits, "RRGGBB".</summary>
    public static string EncodeColor(Color c)
    {
        return Channel(c.r).ToString("X2") + Channel(c.g).ToString("X2") + Channel(c.b).ToString("X2");
    }

    static int Byte(string text, int i) { return (Digit(text[i]) << 4) | Digit(text[i + 1]); }

    // A character that is not a hex digit counts as 0.
    static int Digit(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return 0;
    }

    static int Channel(float v)
    {
        if (v < 0f) v = 0f; else if (v > 1f) v = 1f;
        return (int)Math.Round(v * 255f);
    }
}

/// <summary>Reads a text asset made of `key = value` lines.</summary>
public class ByteReader
{
    readonly string mText;

    /// <summary>
    /// In this stub a null asset, or one with null text, gives an empty reader with no entries.
    /// NGUI's ByteReader reads the asset's bytes, so it throws on a null asset.
    /// </summary>
    public ByteReader(TextAsset asset) { mText = asset != null ? asset.text ?? "" : ""; }

    /// <summary>One entry per `key = value` line (split at the first '=', both sides trimmed; a later
    /// line wins). Blank lines, lines starting with // and lines with no '=' are skipped.</summary>
    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (string raw in mText.Split('\n'))
        {
            string line = raw.Trim().TrimStart('\uFEFF');
            if (line.Length == 0 || line.StartsWith("//")) continue;
            int eq = line.IndexOf('=');
            if (eq < 0) continue;
            string key = line.Substring(0, eq).Trim();
            if (key.Length > 0) dict[key] = line.Substring(eq + 1).Trim();
        }
        return dict;
    }
}
