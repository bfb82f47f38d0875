// Stand-in for NGUI's event side: EventDelegate lists and the components that turn the engine's OnClick /
// OnPress / OnDrag messages into callbacks (UIWidgetContainer, UIButton, UIEventListener, UIEventTrigger,
// UIToggle, UIPopupList), plus UIInput, UISlider, UIScrollBar and UICamera. Written from the callers in src.
// The callback lists are readonly, so a copy made by Instantiate starts with empty lists of its own (callbacks
// added in code are not part of a prefab).
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute() { if (mCallback != null) mCallback(); }

    // Runs a copy of the list, so a callback may change the list.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list) if (del.mCallback == callback) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del.mCallback == callback) > 0;
    }
}

// Base of the project's Button: a click calls onClick with the clicked object.
public class UIWidgetContainer : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    protected virtual void OnClick() { if (enabled && onClick != null) onClick(gameObject); }
}

public class UIButton : MonoBehaviour
{
    public readonly List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VectorDelegate onDrag;

    private void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
}

public class UIEventTrigger : MonoBehaviour
{
    public readonly List<EventDelegate> onPress = new List<EventDelegate>();
    public readonly List<EventDelegate> onRelease = new List<EventDelegate>();

    private void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
}

public class UIToggle : MonoBehaviour
{
    public readonly List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mValue;
    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    private void OnClick() { if (enabled) value = !value; }
}

// A click opens or closes the list; choosing an entry is setting value.
public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();
    public readonly List<EventDelegate> onChange = new List<EventDelegate>();
    public string backgroundSprite;
    public string highlightSprite;
    public Color textColor = Color.white;
    public bool isOpen { get; private set; }

    [SerializeField] private string mValue;
    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            isOpen = false;
            // as NGUI: clearing the choice (null) notifies no one
            if (value != null) EventDelegate.Execute(onChange);
        }
    }

    protected override void OnClick()
    {
        if (!enabled) return;
        isOpen = !isOpen;
        base.OnClick();
    }

    public void SetActive(bool state) { gameObject.SetActive(state); }
}

// The text shown is kept in value; the label under the input shows it, or defaultText when it is empty.
public class UIInput : MonoBehaviour
{
    public readonly List<EventDelegate> onChange = new List<EventDelegate>();
    public readonly List<EventDelegate> onSubmit = new List<EventDelegate>();
    public int characterLimit;
    public Color activeTextColor = Color.white;

    [SerializeField] private UILabel mLabel;
    public UILabel label
    {
        get { return mLabel != null ? mLabel : (mLabel = GetComponentInChildren<UILabel>(true)); }
        set { mLabel = value; }
    }

    private string mDefaultText = "";
    public string defaultText
    {
        get { return mDefaultText; }
        set { mDefaultText = value ?? ""; UpdateLabel(); }
    }

    [SerializeField] private string mValue = "";
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    public void Submit() { EventDelegate.Execute(onSubmit); }

    private void UpdateLabel()
    {
        if (label != null) label.text = mValue.Length > 0 ? mValue : mDefaultText;
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] private float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }

    private UILabel mLabel;
    public UILabel label
    {
        get { return mLabel != null ? mLabel : (mLabel = GetComponentInChildren<UILabel>(true)); }
        set { mLabel = value; }
    }
}

public class UIScrollBar : UISlider
{
    [SerializeField] private float mSize = 1f;
    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

public class UICamera : MonoBehaviour
{
    public static Action onScreenResize;
}
