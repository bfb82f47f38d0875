using UnityEngine;

/// <summary>
/// A tab of a TwoStatusTabBtnList (its parent or an ancestor): a Button whose click first makes
/// it the list's down button, so the view's own click handler already reads the new tab.
/// </summary>
public class TwoStatusTabBtn : Button
{
    protected override void OnClick()
    {
        if (enabled && isEnabled)
        {
            TwoStatusTabBtnList list = null;
            for (Transform t = transform.parent; t != null && list == null; t = t.parent)
                list = t.GetComponent<TwoStatusTabBtnList>();
            int index = list != null ? list.tabButtonList.IndexOf(this) : -1;
            if (index >= 0)
                list.SetCurrentDownButton(index);
        }
        base.OnClick();
    }
}
