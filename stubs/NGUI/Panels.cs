// Plain stand-in of NGUI 2.x, written for this project from the game's calls (map/gaps.md E.NGUI);
// it is not NGUI's code. Panels, layout and input widgets keep their values; nothing is drawn.
using UnityEngine;

/// <summary>Top of a UI tree: its height in virtual pixels, and the broadcast to the whole UI.</summary>
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>Sends the message (if anyone has such a method) to every active object.</summary>
    public static void Broadcast(string funcName, object param)
    {
        // Collected first: a receiver may add or remove objects.
        Object[] all = Object.FindObjectsOfType(typeof(GameObject));
        foreach (Object o in all)
        {
            GameObject go = o as GameObject;
            if (go != null && go.activeInHierarchy)
                go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A panel: the clip rectangle (centre x, y, size z, w) its widgets are shown through.</summary>
public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector4 mClipRange;

    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    // The game's own additions to its NGUI copy: the scroll position is the clip offset, which moves
    // against the panel's local position as a drag does.
    public void Set_Scroll_Pos_X(float x) { mClipRange.x = x; }
    public void Set_Scroll_Pos_Y(float y) { mClipRange.y = y; }
    public float Get_Scroll_Pos_X() { return mClipRange.x; }
    public float Get_Scroll_Pos_Y() { return mClipRange.y; }
}

/// <summary>A panel the player drags; ResetPosition puts its content back where it started.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    bool mKnown;
    Vector3 mStartPos;
    Vector2 mStartClip;

    void Start() { Remember(); }

    void Remember()
    {
        if (mKnown) return;
        mKnown = true;
        mStartPos = transform.localPosition;
        UIPanel p = FindPanel();
        if (p != null) mStartClip = new Vector2(p.clipRange.x, p.clipRange.y);
    }

    UIPanel FindPanel()
    {
        UIPanel[] ps = gameObject.GetComponents<UIPanel>();
        return ps.Length > 0 ? ps[0] : null;
    }

    /// <summary>Back to the start: the panel's position and its clip offset as they were at Start
    /// (a drag moves both, the one against the other); the clip size stays.</summary>
    public void ResetPosition()
    {
        Remember();
        transform.localPosition = mStartPos;
        UIPanel p = FindPanel();
        if (p != null)
        {
            Vector4 c = p.clipRange;
            p.clipRange = new Vector4(mStartClip.x, mStartClip.y, c.z, c.w);
        }
    }
}

/// <summary>Put on a widget inside a draggable panel so that dragging it drags the panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
    public UIPanel panel;
}

/// <summary>Lays its (active) children out in a row or a column, one cell apart, at Start.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start() { Reposition(); }

    /// <summary>Horizontal: child i at x = i * cellWidth, y = 0; Vertical: x = 0, y = -i * cellHeight.
    /// Each child keeps its z.</summary>
    void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(i * cellWidth, 0f, z)
                : new Vector3(0f, -i * cellHeight, z);
            i++;
        }
    }
}

/// <summary>A text input: the label that shows it, and the text shown while it is empty.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public string defaultText = "";
}

/// <summary>A progress bar or slider; its value is kept between 0 and 1. A change is sent to the
/// inspector's event receiver (eventReceiver.SendMessage(functionName, value)).</summary>
public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (v == mValue) return;
            mValue = v;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Scales a button when hovered or pressed; the game only turns it on and off.</summary>
public class UIButtonScale : MonoBehaviour { }
