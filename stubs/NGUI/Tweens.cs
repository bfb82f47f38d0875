// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale) and UISpriteAnimation: they
// advance over frames in Update; at the end they set the end value, switch off and run onFinished.
// Written from the callers in src.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    public readonly List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private float mDir = 1f;

    // Sets the value at eased factor f (0: from, 1: to).
    protected abstract void OnUpdate(float f);

    private void Update()
    {
        mFactor += mDir * (duration > 0f ? Time.deltaTime / duration : 1f);
        bool done = mDir > 0f ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor);
        if (!done) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    private void Sample(float f)
    {
        const float pi = 3.14159265f;
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * pi * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * pi * f);
        else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * pi * f) / (2f * pi);
        OnUpdate(f);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        enabled = true;
    }

    // Plays the other way from where it is; from the start it plays forward.
    public void Toggle() { Play(mFactor <= 0f || mDir < 0f); }

    public void ResetToBeginning()
    {
        mFactor = mDir > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    public void Replay(bool forward = true)
    {
        mDir = forward ? 1f : -1f;
        ResetToBeginning();
        Play(forward);
    }

    // The tween on go (added when missing), set to run from the current value over duration.
    protected static T Setup<T>(GameObject go, float duration) where T : UITweener
    {
        T tw = go.GetComponent<T>() ?? go.AddComponent<T>();
        tw.duration = duration;
        tw.mFactor = 0f;
        tw.mDir = 1f;
        tw.enabled = true;
        return tw;
    }

    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f);
        enabled = false;
    }
}

// Fades the widget on the object, or its panel when there is no widget.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            UIPanel p = GetComponent<UIPanel>();
            if (w != null) w.alpha = value;
            else if (p != null) p.alpha = value;
        }
    }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tw = Setup<TweenAlpha>(go, duration);
        tw.from = tw.value;
        tw.to = alpha;
        tw.FinishIfInstant();
        return tw;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }

    // Plays from `from` to `to` with the values set on it.
    public void Begin()
    {
        Replay(true);
        FinishIfInstant();
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tw = Setup<TweenScale>(go, duration);
        tw.from = tw.transform.localScale;
        tw.to = scale;
        tw.FinishIfInstant();
        return tw;
    }
}

// Shows the atlas sprites whose names start with namePrefix, in name order, framesPerSecond a second (0: stopped).
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";

    private readonly List<string> mFrames = new List<string>();
    private int mIndex;
    private float mDelta;

    private UISprite sprite { get { return GetComponent<UISprite>(); } }

    public void Reset()
    {
        mFrames.Clear();
        UISprite sp = sprite;
        if (sp != null && sp.atlas != null)
            foreach (UISpriteData d in sp.atlas.spriteList)
                if (d.name.StartsWith(namePrefix)) mFrames.Add(d.name);
        mFrames.Sort(System.StringComparer.Ordinal);
        mIndex = 0;
        mDelta = 0f;
        if (sp != null && mFrames.Count > 0) sp.spriteName = mFrames[0];
    }

    private void Start() { Reset(); }

    private void Update()
    {
        if (framesPerSecond <= 0 || mFrames.Count < 2) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            mIndex = (mIndex + 1) % mFrames.Count;
            sprite.spriteName = mFrames[mIndex];
        }
    }
}
