using UnityEngine;

namespace DORVOZA.CCHalf.Util
{
    /// <summary>
    /// Lays the active children out in one row centred on this object, _padding.x apart (a row
    /// has no use for _padding.y). Runs every LateUpdate, so showing or hiding a child moves the
    /// others.
    /// </summary>
    public class CSLayoutGroup : MonoBehaviour
    {
        public Vector2 _padding;

        void LateUpdate()
        {
            float total = -_padding.x;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.gameObject.activeSelf)
                    total += Width(child) + _padding.x;
            }
            float x = -total / 2;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                    continue;
                float w = Width(child);
                child.localPosition = new Vector3(x + w / 2, child.localPosition.y, child.localPosition.z);
                x += w + _padding.x;
            }
        }

        private static float Width(Transform t)
        {
            UIWidget widget = t.GetComponent<UIWidget>();
            return widget != null ? widget.width : 0;
        }
    }
}
