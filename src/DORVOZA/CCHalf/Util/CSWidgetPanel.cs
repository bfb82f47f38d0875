/*
 * Fits a clipping NGUI panel's clip region to the UIWidget on the same object, on Start and from
 * the "Execute" context menu.
 */
using UnityEngine;

namespace DORVOZA.CCHalf.Util
{
    [RequireComponent(typeof(UIWidget))] [RequireComponent(typeof(UIPanel))]
    public class CSWidgetPanel : MonoBehaviour
    {
        UIWidget widget;
        UIPanel panel;

        void Start()
        {
            Reposition();
        }

        [ContextMenu("Execute")]
        public void Reposition()
        {
            widget = gameObject.GetComponent<UIWidget>();
            panel = gameObject.GetComponent<UIPanel>();
            if (panel.clipping != UIDrawCall.Clipping.None)
            {
                panel.clipOffset = Vector2.zero;

                // Offset from the pivot to the widget's centre: a bottom-left pivot (0,0) with
                // width 200 gives x = 0.5 * 200 = 100, while a centred pivot gives 0.
                float x = (0.5f - widget.pivotOffset.x) * widget.width;
                float y = (0.5f - widget.pivotOffset.y) * widget.height;
                panel.baseClipRegion = new Vector4(x, y, widget.width, widget.height);
            }
        }
    }
}
