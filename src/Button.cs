using UnityEngine;

/// <summary>
/// The project's button: an NGUI widget container (onClick) on a node with a collider, answering
/// NGUI's OnClick and OnPress messages. Its parts are looked up among its children each time: "Label" (UILabel),
/// "background" (UISprite) and "highlight" (UISprite). While pressed the highlight shows instead
/// of the background; the release puts back what the press found.
/// </summary>
public class Button : UIWidgetContainer
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public BoolDelegate onPress;
    /// <summary>False (like a disabled component) makes the button ignore clicks and presses.</summary>
    public bool isEnabled = true;

    private bool pressed;
    private bool highLightBeforePress;

    public UILabel label { get { return Part<UILabel>("Label"); } }
    public UISprite background { get { return Part<UISprite>("background"); } }
    public UISprite highLight { get { return Part<UISprite>("highlight"); } }

    public GameObject FindChild(string name)
    {
        Transform t = transform.FindChild(name);
        return t == null ? null : t.gameObject;
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>Shows the highlight and hides the background, or the other way round.</summary>
    public void SetHighLightState(bool state)
    {
        UISprite hl = highLight;
        UISprite bg = background;
        if (hl != null) hl.gameObject.SetActive(state);
        if (bg != null) bg.gameObject.SetActive(!state);
    }

    protected override void OnClick()
    {
        if (isEnabled)
            base.OnClick();
    }

    /// <summary>A release is passed on only after a press that was taken.</summary>
    protected virtual void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (!enabled || !isEnabled) return;
            pressed = true;
            UISprite hl = highLight;
            highLightBeforePress = hl != null && hl.gameObject.activeSelf;
            SetHighLightState(true);
        }
        else
        {
            if (!pressed) return;
            pressed = false;
            SetHighLightState(highLightBeforePress);
        }
        if (onPress != null)
            onPress(gameObject, isPressed);
    }

    private T Part<T>(string childName) where T : Component
    {
        Transform t = transform.FindChild(childName);
        return t != null ? t.GetComponent<T>() : null;
    }
}
