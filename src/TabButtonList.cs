/*
 * Tracks which button in a group of tabs is selected. Each added button selects its own index when
 * clicked, and Select swaps the background and highlight objects before reporting the index to the
 * callback. With auto-position on, hiding or showing a button packs the visible ones into the
 * slots recorded from the buttons' positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理一组选项卡按钮
/// </summary>
public class TabButtonList
{
    private List<Button> buttons = new List<Button>();
    private List<GameObject> highlights = new List<GameObject>();
    private List<GameObject> background = new List<GameObject>();
    private int currTab = 0;
    private Action<int> onSelect;

    private List<Vector3> positions = new List<Vector3>(); //用于自动排列按钮位置
    private bool isAutoPosition = false;

    public int Tab
    {
        get { return currTab; }
    }

    public void AddButton(Button button)
    {
        int index = buttons.Count;
        buttons.Add(button);
        // The index is captured per button, so each click selects the position at which it was
        // added.
        button.onClick = delegate(GameObject go) { Select(index); };
        background.Add(button.transform.FindChild("background").gameObject);
        highlights.Add(button.transform.FindChild("highlight").gameObject);
        if (isAutoPosition)
            positions.Add(button.transform.localPosition);
    }

    public void SetOnSelectAction(Action<int> onSelect)
    {
        this.onSelect = onSelect;
    }

    /// <summary>
    /// SetOnSelectAction must have been called first, or onSelect is null when invoked.
    /// </summary>
    public void Select(int tab)
    {
        // The old tab is reset before the new one is lit, so selecting the current tab leaves it
        // highlighted.
        background[currTab].SetActive(true);
        highlights[currTab].SetActive(false);
        currTab = tab;
        background[tab].SetActive(false);
        highlights[tab].SetActive(true);
        onSelect(tab);
    }

    public bool IsAutoPosition
    {
        get { return isAutoPosition; }
        // Turning the flag on or off snapshots every button's current position as the slot list.
        set
        {
            isAutoPosition = value;
            positions.Clear();
            for (int i = 0; i < buttons.Count; i++)
            {
                positions.Add(buttons[i].transform.localPosition);
            }
        }
    }

    public void SetButtonActive(int index, bool active)
    {
        buttons[index].gameObject.SetActive(active);
        if (!isAutoPosition)
            return;
        // With slots p0, p1 and p2 and button 1 hidden, button 2 moves to p1; hidden buttons keep
        // their position.
        int numOn = 0;
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].gameObject.activeSelf)
            {
                buttons[i].transform.localPosition = positions[numOn];
                numOn++;
            }
        }
    }
}
