// Stand-in for NGUI's layout and scrolling: UIGrid, UITable, UIScrollView, UIDragScrollView, UICenterOnChild,
// SpringPanel, UIRoot, UIAnchor, UIViewport and NGUIMath's widget bounds. Written from the callers in src.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NGUIMath
{
    // The box around every active widget under content (content included), in content's local space.
    public static Bounds CalculateRelativeWidgetBounds(Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            foreach (Vector3 corner in new[] { new Vector3(x0, y0, 0f), new Vector3(x0 + w.width, y0 + w.height, 0f) })
            {
                Vector3 p = content.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any) { min = max = p; any = true; }
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    // The active children of t, ordered by name (a stable sort, so equal names keep their sibling order).
    internal static List<Transform> ActiveChildren(Transform t)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
        return list.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList();
    }
}

// Places the active children in cells, maxPerLine to a row (0: one row).
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public void Reposition()
    {
        List<Transform> list = NGUIMath.ActiveChildren(transform);
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, list[i].localPosition.z);
        }
    }
}

// Lays the active children out by their widget bounds, top to bottom, `columns` to a row (0: one row).
public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public int columns;
    public OnReposition onReposition;

    public void Reposition()
    {
        List<Transform> list = NGUIMath.ActiveChildren(transform);
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < list.Count; i++)
        {
            if (columns > 0 && i > 0 && i % columns == 0)
            {
                x = 0f;
                y += rowHeight;
                rowHeight = 0f;
            }
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            list[i].localPosition = new Vector3(x - b.min.x, -y - b.max.y, list[i].localPosition.z);
            x += b.size.x;
            rowHeight = Mathf.Max(rowHeight, b.size.y);
        }
        if (onReposition != null) onReposition();
    }
}

// Keeps the content's start position and clip offset, so ResetPosition can go back to them.
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;
    public UIScrollBar verticalScrollBar;

    private Vector3 mStartPos;
    private Vector2 mStartClip;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    private void Awake()
    {
        // the inspector's link to the view's bar, which a layout file gives as a UIScrollBar child
        if (verticalScrollBar == null) verticalScrollBar = GetComponentInChildren<UIScrollBar>(true);
        mStartPos = transform.localPosition;
        if (panel != null) mStartClip = panel.clipOffset;
    }

    public void ResetPosition()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        transform.localPosition = mStartPos;
        if (panel != null) panel.clipOffset = mStartClip;
        UpdateScrollbars(true);
    }

    public void UpdatePosition() { UpdateScrollbars(true); }

    // The bar's size is the share of the content that the view shows; its value how far the content is scrolled.
    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (verticalScrollBar == null) return;
        float content = NGUIMath.CalculateRelativeWidgetBounds(transform).size.y;
        float view = panel != null ? panel.GetViewSize().y : content;
        bool scrolls = content > view && view > 0f;
        verticalScrollBar.barSize = scrolls ? view / content : 1f;
        verticalScrollBar.value = scrolls ? (transform.localPosition.y - mStartPos.y) / (content - view) : 0f;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
}

// Moves a scroll view's content towards a target over frames, shifting the panel's clip with it.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, strength * Time.deltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}

// Scales the UI's root to world units per pixel (pixel perfect: the screen's height is 2 units), so its
// children's local units are pixels.
public class UIRoot : MonoBehaviour
{
    private void Awake() { transform.localScale = Vector3.one * (2f / Screen.height); }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
}
