/*
 * Builds bare GameObjects carrying the tab and button components, sends them Unity's OnClick and
 * OnPress messages, and checks the order of list update and handler, the highlight sprites, and
 * that a disabled button drops clicks.
 */
using UnityEngine;
using Xunit;

public class ButtonTests
{
    /// <summary>
    /// Each tab gets children named background and highlight with a UISprite, which the tests reach
    /// afterward through highLight.
    /// </summary>
    private static TwoStatusTabBtn AddTab(Transform list, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = list;
        TwoStatusTabBtn tab = go.AddComponent<TwoStatusTabBtn>();
        foreach (string part in new[] { "background", "highlight" })
        {
            GameObject child = new GameObject(part);
            child.transform.parent = go.transform;
            child.AddComponent<UISprite>();
        }
        return tab;
    }

    [Fact]
    public void TabClickMovesTheListBeforeTheViewHandlerRuns()
    {
        GameObject root = new GameObject("GoTab");
        TwoStatusTabBtnList list = root.AddComponent<TwoStatusTabBtnList>();
        TwoStatusTabBtn tab0 = AddTab(root.transform, "Tab0");
        TwoStatusTabBtn tab1 = AddTab(root.transform, "Tab1");
        // Tab0 starts down, so the click on Tab1 is a real change of selection.
        list.SetCurrentDownButton(0);
        int seen = -1;
        // The handler reads the index when it runs; seeing 1 means the list moved first.
        tab1.onClick = go => seen = list.GetCurrentDownButtonIndex();

        tab1.gameObject.SendMessage("OnClick");

        Assert.Equal(1, seen);
        Assert.Same(tab1, list.CurrentBtn);
        Assert.True(tab1.highLight.gameObject.activeSelf);
        Assert.False(tab0.highLight.gameObject.activeSelf);
    }

    [Fact]
    public void ReleaseRestoresTheHighlightAndDisabledButtonIgnoresClicks()
    {
        GameObject root = new GameObject("Root");
        Button btn = AddTab(root.transform, "Btn");
        btn.SetHighLightState(true);
        bool? last = null;
        btn.onPress = (go, pressed) => last = pressed;

        btn.gameObject.SendMessage("OnPress", true);
        btn.gameObject.SendMessage("OnPress", false);
        Assert.False(last);
        Assert.True(btn.highLight.gameObject.activeSelf);

        // With isEnabled false, the OnClick message must not reach onClick.
        int clicks = 0;
        btn.onClick = go => clicks++;
        btn.isEnabled = false;
        btn.gameObject.SendMessage("OnClick");
        Assert.Equal(0, clicks);
    }
}
