// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and panels (UIPanel, UIDrawCall):
// they keep what is set; a label measures its printed size through NGUIText. Written from the callers in src.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

    public float alpha { get { return color.a; } set { color.a = value; } }

    // The share of the size that lies left of and below the widget's origin (0, 0.5 or 1).
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)pivot;
            return new Vector2(p % 3 * 0.5f, 1f - p / 3 * 0.5f);
        }
    }

    public virtual void MakePixelPerfect() { }

    public void SetActive(bool state) { gameObject.SetActive(state); }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] private string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }

    public int fontSize = 20;
    public Font trueTypeFont;
    public bool supportEncoding = true;
    public int maxLineCount;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;

    // Sets NGUIText's shared state to this label's font settings, as later NGUIText calls measure with it.
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = fontSize;
        NGUIText.encoding = supportEncoding;
        NGUIText.alignment = alignment;
    }

    public Vector2 printedSize
    {
        get
        {
            UpdateNGUIText();
            return NGUIText.CalculatePrintedSize(mText);
        }
    }
}

public class UISprite : UIWidget
{
    // The prefab's atlas; its art is not shipped, so unless one is set a blank atlas (no sprites).
    [SerializeField] private UIAtlas mAtlas;
    public UIAtlas atlas { get { return mAtlas ?? (mAtlas = Resources.Load<UIAtlas>("atlas")); } set { mAtlas = value; } }
    [SerializeField] private string mSpriteName;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    [SerializeField] private float mFill = 1f;
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }

    // Takes the sprite's size from the atlas.
    public override void MakePixelPerfect()
    {
        UISpriteData sp = atlas != null ? atlas.GetSprite(mSpriteName) : null;
        if (sp == null) return;
        width = sp.width;
        height = sp.height;
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    // The clipped area's size, or the screen's when the panel does not clip.
    public Vector2 GetViewSize()
    {
        if (clipping == UIDrawCall.Clipping.None) return new Vector2(Screen.width, Screen.height);
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }
}

public class UIDrawCall
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}
