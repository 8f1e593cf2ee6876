// Plain stand-in of NGUI 2.x, written for this project from the game's calls (map/gaps.md E.NGUI);
// it is not NGUI's code. A tween does not animate: at its first Update after being enabled (or
// started) it puts its end value in place and turns itself off, as a finished NGUI tween does.
using UnityEngine;

/// <summary>Base of the tweens: how long the tween would run, and the finish on Update.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    /// <summary>Puts the tween's end value in place.</summary>
    protected abstract void Finish();

    // protected, not private, so that a lookup by reflection on the subclass finds it.
    protected void Update()
    {
        Finish();
        enabled = false;
    }
}

/// <summary>Moves its object's local position from `from` to `to`.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Finish() { transform.localPosition = to; }
}

/// <summary>Fades the widget of its object (or, if it has none, the widgets below it) to alpha `to`.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget[] Widgets()
    {
        UIWidget[] own = gameObject.GetComponents<UIWidget>();
        return own.Length > 0 ? own : gameObject.GetComponentsInChildren<UIWidget>();
    }

    float Alpha()
    {
        UIWidget[] ws = Widgets();
        return ws.Length > 0 ? ws[0].color.a : 1f;
    }

    protected override void Finish()
    {
        foreach (UIWidget w in Widgets())
        {
            Color c = w.color;
            c.a = to;
            w.color = c;
        }
    }

    /// <summary>Starts (or restarts) a fade of the object to `alpha` over `duration` seconds;
    /// with no duration the alpha is set at once.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha[] have = go.GetComponents<TweenAlpha>();
        TweenAlpha tw = have.Length > 0 ? have[0] : go.AddComponent<TweenAlpha>();
        tw.from = tw.Alpha();
        tw.to = alpha;
        tw.duration = duration;
        tw.enabled = true;
        if (duration <= 0f)
        {
            tw.Finish();
            tw.enabled = false;
        }
        return tw;
    }
}
