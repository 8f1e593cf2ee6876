using UnityEngine;
using System;

[RequireComponent(typeof(UIWidget))]
public class UILocalize_ex : MonoBehaviour
{
    //=============================================================
    //
    //  다국어설정
    //
    //=============================================================

    public string key;
    public object[] AddMsg = null;
    public string PreMsg = null;//접두어 붙는 메세지
    public string LastMsg = null;//접미어 붙는 메세지

    //=============================================================
    //
    //  다국어 설정 초기화
    //
    //=============================================================
    /// <summary>
    /// Name of the language the labels have been localized for last time.
    /// </summary>
    private string mLanguage;

    /// <summary>
    /// Localize the widget on enable, but only if it has been localized already.
    /// </summary>
    bool mStarted = false;

    /// <summary>
    /// Localize the widget if the localization file changes.
    /// </summary>

    void OnLocalize(Localization_ex loc)
    {
        // Skips widgets already localized for this language.
        if (mLanguage != loc.GetCurentLanguage()) Localize();
    }

    /// <summary>
    /// Localize the widget on start.
    /// </summary>

    void Start()
    {
        mStarted = true;
        if (Localization_ex.instance != null) Localize();
    }
    /// <summary>
    /// Localize the widget on enable.
    /// 차이점 
    /// NGUI : 항상 로컬라이즈
    /// 여기서는 mStarted true 일 경우에만
    /// </summary>
    void OnEnable()
    {
        // Unity calls OnEnable before Start on first activation; mStarted leaves that first pass
        // to Start, so only later re-enables localize here.
        if (mStarted && Localization_ex.instance != null) Localize();
    }


    //=============================================================
    //
    //  다국어 적용
    //
    //=============================================================
    /// <summary>
    /// Force-localize the widget.
    /// </summary>

    public void Localize()
    {
        Localization_ex loc = Localization_ex.instance;
        UIWidget widget = GetComponent<UIWidget>();
        UILabel lbl = widget as UILabel;
        UISprite sp = widget as UISprite;

        // Only before the first localization: an empty key is taken from the label's current text,
        // which then serves as the key.
        if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null)
        {
            key = lbl.text;
        }

        // With no key the widget gets an empty string instead of a lookup.
        string val = string.IsNullOrEmpty(key) ? string.Empty : loc.Get(key);

        if (lbl != null)
        {
            UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);
            // An input's own label gets defaultText; format arguments, prefix and suffix are not
            // applied there.
            if (input != null && input.label == lbl) input.defaultText = val;
            else
            {
                /////////////////////////////////////////////////////////////////////
                if (AddMsg != null)
                {
                    if (AddMsg.Length > 0)
                    {
                        // val must hold placeholders within AddMsg's length, or string.Format
                        // throws FormatException; e.g. "Lv {0}" with {5}, PreMsg "[" and LastMsg
                        // "]" shows "[Lv 5]".
                        lbl.text = string.Format(val, AddMsg);
                    }
                    else
                    {
                        lbl.text = val;
                    }
                }
                else
                {
                    lbl.text = val;
                }

                // Prefix and suffix are added after formatting, so braces in them are not parsed.
                if (PreMsg != null && !PreMsg.Equals(string.Empty))
                {
                    lbl.text = PreMsg + lbl.text;
                }

                if (LastMsg != null && !LastMsg.Equals(string.Empty))
                {
                    lbl.text = lbl.text + LastMsg;
                }

                LocalizeManager.instance.SetLaocalizeFont(lbl.gameObject);
                /////////////////////////////////////////////////////////////////////
            }
        }
        else if (sp != null)
        {
            // For sprites the localized value is the sprite name.
            sp.spriteName = val;
            sp.MakePixelPerfect();
        }
        // Recorded last so OnLocalize skips this widget until the language changes.
        mLanguage = loc.GetCurentLanguage();
    }
    public void SetAddMsg(object[] ArrayMsg)
    {
        // Clears the old array in place, which anyone else holding it also sees; passing the array
        // already held leaves it empty. UpdateAddMsg swaps without clearing. Neither setter
        // relocalizes until Localize is called.
        if (AddMsg != null)
        {
            Array.Clear(AddMsg, 0, AddMsg.Length);
        }
        AddMsg = ArrayMsg;
    }
    public void SetPreMsg(string msg)
    {
        PreMsg = msg;
    }
    public void SetLastMsg(string msg)
    {
        LastMsg = msg;
    }

    public void UpdateAddMsg(object[] ArrayMsg)
    {
        AddMsg = ArrayMsg;
    }
}
