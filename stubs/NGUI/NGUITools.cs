// Stand-in for NGUI's helpers NGUITools and NGUIText, and for its atlas types (UIAtlas, UISpriteData,
// BetterList). Text is measured with a fixed glyph model: a character below 128 is half the font size wide,
// any other one the full size; a line is the font size high. Written from the callers in src.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
    // An instance of prefab under parent, at its origin, on parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate<GameObject>(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // A new sprite object under go, drawn above the widgets already there.
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        GameObject child = new GameObject("Sprite");
        child.transform.SetParent(go.transform, false);
        child.layer = go.layer;
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
        UISprite sp = child.AddComponent<UISprite>();
        sp.depth = depth + 1;
        sp.atlas = atlas;
        sp.spriteName = spriteName;
        return sp;
    }

    // A box collider the size of the widget on go.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = AddMissingComponent<BoxCollider>(go);
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null)
        {
            Vector2 po = w.pivotOffset;
            box.center = new Vector3((0.5f - po.x) * w.width, (0.5f - po.y) * w.height, 0f);
            box.size = new Vector3(w.width, w.height, 0f);
        }
        return box;
    }

    // A "UI Root" object (UIRoot) with a panel and a child camera.
    public static UIPanel CreateUI(bool advanced3D)
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        UIPanel panel = root.AddComponent<UIPanel>();
        GameObject cam = new GameObject("Camera");
        cam.transform.SetParent(root.transform, false);
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
        return panel;
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        return comp != null ? comp : go.AddComponent<T>();
    }

    public static void RemoveComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp != null) Object.Destroy(comp);
    }

    // Switching off affects only the object. Switching on also switches on the children, and so on down,
    // where none of them is on (so children hidden on purpose beside shown ones stay hidden).
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        go.SetActive(state);
        if (!state) return;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; i++) SetActive(t.GetChild(i).gameObject, true);
    }

    public static void SetActive(Component comp, bool state)
    {
        if (comp != null) SetActive(comp.gameObject, state);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    // Shared settings that UILabel.UpdateNGUIText sets for the measuring calls below.
    public static int fontSize = 20;
    public static bool encoding = true;
    public static Alignment alignment = Alignment.Automatic;

    private static readonly Regex Symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|[bisuBISU]|/[bisuBISU]|sub|/sub|sup|/sup)\]");

    // Glyphs of the fixed model need no loading.
    public static void Prepare(string text) { }

    public static float GetGlyphWidth(int ch, int prev)
    {
        if (ch < 32) return 0f;
        return ch < 128 ? fontSize * 0.5f : fontSize;
    }

    // Width of the widest line and height of all lines; colour and style codes are not printed when encoding is on.
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        if (encoding) text = Symbols.Replace(text, "");
        string[] lines = text.Split('\n');
        float width = 0f;
        foreach (string line in lines)
        {
            float w = 0f;
            foreach (char c in line) w += GetGlyphWidth(c, 0);
            width = Mathf.Max(width, w);
        }
        return new Vector2(width, lines.Length * fontSize);
    }
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

// An atlas's sprite list; art that is not shipped loads as an atlas with no sprites.
// A UI layout file names an atlas's sprites as the child nodes of its object; they are read on first use.
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    private void ReadSprites()
    {
        if (spriteList.Count == 0)
            foreach (Transform child in transform) spriteList.Add(new UISpriteData { name = child.name });
    }

    public UISpriteData GetSprite(string name)
    {
        ReadSprites();
        foreach (UISpriteData sp in spriteList) if (sp.name == name) return sp;
        return null;
    }

    public BetterList<string> GetListOfSprites()
    {
        ReadSprites();
        BetterList<string> list = new BetterList<string>();
        foreach (UISpriteData sp in spriteList) list.Add(sp.name);
        return list;
    }
}

public class BetterList<T>
{
    private readonly List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }
    public T this[int i] { get { return mList[i]; } set { mList[i] = value; } }
    public void Add(T item) { mList.Add(item); }
    public bool Contains(T item) { return mList.Contains(item); }
}
