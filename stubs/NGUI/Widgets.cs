// Plain stand-in of NGUI 2.x, written for this project from the game's calls (map/gaps.md E.NGUI);
// it is not NGUI's code. Widgets keep and hand back their values; nothing is drawn.
using System;
using UnityEngine;

/// <summary>Base of the drawn widgets: a colour and a material.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] Material mMaterial;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public virtual Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    /// <summary>Sizes the widget to its source pixels in NGUI; nothing to size here.</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    [SerializeField] string mText = "";
    [SerializeField] UIFont mFont;
    [SerializeField] Effect mEffect = Effect.None;

    /// <summary>The label's text; as in NGUI, setting null leaves the text as it was.</summary>
    public string text
    {
        get { return mText; }
        set { if (value != null) mText = value; }
    }

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public Effect effectStyle
    {
        get { return mEffect; }
        set { mEffect = value; }
    }

    // The game's own additions to its NGUI copy (used by the story dialog to cut long lines):
    // the label wraps its text every LineChars characters and at each '\n'.
    const int LineChars = 20;
    const int StoryLines = 4;

    /// <summary>Set for Korean story text; held only.</summary>
    public bool StoryMode { get; set; }

    /// <summary>The number of lines the text wraps into.</summary>
    public int GetLineCount()
    {
        int lines = 1, column = 0;
        foreach (char c in mText)
        {
            if (c == '\n' || column == LineChars) { lines++; column = 0; if (c == '\n') continue; }
            column++;
        }
        return mText.Length == 0 ? 0 : lines;
    }

    /// <summary>The index of the last character of the dialog's last line (the fourth), or of the text's end.</summary>
    public int GetCutPos()
    {
        int lines = 1, column = 0;
        for (int i = 0; i < mText.Length; i++)
        {
            char c = mText[i];
            if (c == '\n' || column == LineChars)
            {
                if (lines == StoryLines) return i - 1;
                lines++; column = 0;
                if (c == '\n') continue;
            }
            column++;
        }
        return mText.Length - 1;
    }

    /// <summary>A label draws with its font's material unless one was set.</summary>
    public override Material material
    {
        get
        {
            Material m = base.material;
            if (m == null && mFont != null) m = mFont.material;
            return m;
        }
        set { base.material = value; }
    }
}

/// <summary>A widget showing one sprite of an atlas, by name.</summary>
public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [NonSerialized] UIAtlas.Sprite mSprite;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>The sprite's entry in its atlas. No atlas ships, so this is the widget's own entry,
    /// named after spriteName, one unit square unless a caller gave it another size.</summary>
    public UIAtlas.Sprite GetAtlasSprite()
    {
        if (mSprite == null) mSprite = new UIAtlas.Sprite { outer = new Rect(0f, 0f, 1f, 1f) };
        mSprite.name = mSpriteName;
        return mSprite;
    }
}

/// <summary>A nine-sliced sprite; for the game only a kind of sprite.</summary>
public class UISlicedSprite : UISprite { }

/// <summary>A widget showing a texture (through its material), with a UV rectangle.</summary>
public class UITexture : UIWidget
{
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }
}

/// <summary>A sprite atlas; the game only meets its sprite entries.</summary>
public class UIAtlas : MonoBehaviour
{
    [Serializable]
    public class Sprite
    {
        public string name = "";
        /// <summary>The sprite's rectangle in the atlas, in pixels.</summary>
        public Rect outer;
    }
}

/// <summary>A bitmap font; the game reads and changes its material.</summary>
public class UIFont : MonoBehaviour
{
    [SerializeField] Material mMat;

    /// <summary>Never null: a font that shipped without one gets a blank material on first use,
    /// since the game sets the shader of it straight away.</summary>
    public Material material
    {
        get
        {
            if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
            return mMat;
        }
        set { mMat = value; }
    }
}
