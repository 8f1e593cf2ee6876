/*
 * Holds one loaded language table as a singleton that survives scene loads. The instance getter
 * reuses an existing component or creates a GameObject to hold one. Load replaces the whole
 * key-to-text dictionary from a text asset and broadcasts OnLocalize, so UILocalize_ex widgets
 * refresh when the language name changed. Get resolves keys against that dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

//=============================================================
//
//  색인 처리 
//
//=============================================================

public class Localization_ex : MonoBehaviour
{
    private static Localization_ex s_Instance = null;
    static public Localization_ex instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Localization_ex)) as Localization_ex;

                if (s_Instance == null)
                {
                    GameObject go = new GameObject("Localization_ex");
                    s_Instance = go.AddComponent(typeof(Localization_ex)) as Localization_ex;
                }
            }
            return s_Instance;
        }
    }

    //=============================================================
    //
    //  초기화 
    //
    //=============================================================

    void Awake()
    {
        DontDestroyOnLoad(this);
    }
    //=============================================================
    //
    //  다국어
    //
    //=============================================================
    /// <summary>
    /// All the languages available in the localization file.
    /// </summary>

    public TextAsset[] languages;

    private string currentLanguage;

    /// <summary>
    /// Load the specified asset.
    /// </summary>

    public void Load(TextAsset asset)
    {
        // The asset name becomes the language name that widgets compare with to decide whether to
        // localize again.
        currentLanguage = asset.name;
        ByteReader reader = new ByteReader(asset);
        // The dictionary is replaced wholesale, so no key from the previous language remains.
        mDictionary = reader.ReadDictionary();

        // NGUI 2.3.2
        UIRoot.Broadcast("OnLocalize", this);
    }

    /// <summary>
    /// Localize the specified value.
    /// </summary>
    public string Get(string key)
    {
        string val;
        // A key with a " Mobile" suffix wins over the plain key: Get("Title") returns the "Title
        // Mobile" entry if present, else "Title", else the text "Title" itself. Before any Load
        // the dictionary is empty, so every key comes back unchanged.
        if (mDictionary.TryGetValue(key + " Mobile", out val)) return val;
        return mDictionary.TryGetValue(key, out val) ? val : key;
    }

    public string GetCurentLanguage()
    {
        return currentLanguage;
    }

    /// <summary>
    /// Localize the specified value.
    /// </summary>

    static public string Localize(string key) { return (instance != null) ? instance.Get(key) : key; }

    /// <summary>
    /// Dictionary of localization values referenced by keys.
    /// </summary>
    private Dictionary<string, string> mDictionary = new Dictionary<string, string>();

}
