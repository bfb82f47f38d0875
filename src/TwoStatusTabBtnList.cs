using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of two-state tabs with one down (highlight shown, background hidden) and the rest up.
/// The tabs are the TwoStatusTabBtn children of this node in sibling order, read on first use;
/// views may add more. Tab 0 counts as down until another is chosen.
/// </summary>
public class TwoStatusTabBtnList : MonoBehaviour
{
    private List<TwoStatusTabBtn> tabs;
    private int currentIndex = 0;

    public List<TwoStatusTabBtn> tabButtonList
    {
        get
        {
            if (tabs == null)
            {
                tabs = new List<TwoStatusTabBtn>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    TwoStatusTabBtn tab = transform.GetChild(i).GetComponent<TwoStatusTabBtn>();
                    if (tab != null) tabs.Add(tab);
                }
            }
            return tabs;
        }
    }

    public TwoStatusTabBtn CurrentBtn
    {
        get { return currentIndex >= 0 && currentIndex < tabButtonList.Count ? tabButtonList[currentIndex] : null; }
    }

    public int GetCurrentDownButtonIndex()
    {
        return currentIndex;
    }

    public void SetCurrentDownButton(int index)
    {
        currentIndex = index;
        for (int i = 0; i < tabButtonList.Count; i++)
        {
            if (tabButtonList[i] != null)
                tabButtonList[i].SetHighLightState(i == index);
        }
    }
}
