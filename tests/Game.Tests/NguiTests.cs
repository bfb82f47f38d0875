using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Rules of the NGUI stand-in that the views rest on: typed input reaches the callbacks, tweens end on
// their target, tables lay out by name.
[Collection("Engine")]
public class NguiTests
{
    [Fact]
    public void TypedInputReachesCallbacks()
    {
        GameObject root = new GameObject("NguiRoot");
        GameObject btnGo = new GameObject("Btn");
        btnGo.transform.SetParent(root.transform, false);
        UIButton btn = btnGo.AddComponent<UIButton>();
        int clicks = 0;
        EventDelegate.Callback onClick = () => clicks++;
        EventDelegate.Add(btn.onClick, onClick);
        EventDelegate.Add(btn.onClick, onClick);
        GameObject copy = Object.Instantiate(btnGo, root.transform);
        copy.name = "Copy";

        GameObject inputGo = new GameObject("Input");
        inputGo.transform.SetParent(root.transform, false);
        UIInput input = inputGo.AddComponent<UIInput>();
        GameObject labelGo = new GameObject("Label");
        labelGo.transform.SetParent(inputGo.transform, false);
        UILabel label = labelGo.AddComponent<UILabel>();
        List<string> changes = new List<string>();
        EventDelegate.Add(input.onChange, () => changes.Add(input.value));

        Host.Command("click NguiRoot/Btn");
        Host.Command("click NguiRoot/Copy");
        Host.Command("type NguiRoot/Input hello");
        Assert.Equal(1, clicks);
        Assert.Equal(new[] { "hello" }, changes);
        Assert.Equal("hello", label.text);
        Assert.Contains("NguiRoot/Input/Label  [UILabel hello]", Host.Screen());

        Assert.True(EventDelegate.Remove(btn.onClick, onClick));
        Host.Command("click NguiRoot/Btn");
        Assert.Equal(1, clicks);
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void TweenEndsOnTargetAndIsReused()
    {
        GameObject go = new GameObject("NguiTween");
        UISprite sprite = go.AddComponent<UISprite>();
        TweenAlpha tw = TweenAlpha.Begin(go, 0.5f, 0f);
        int finished = 0;
        EventDelegate.Add(tw.onFinished, () => finished++);
        Host.RunFrame(0.2f);
        Assert.InRange(sprite.alpha, 0.01f, 0.99f);
        for (int i = 0; i < 5; i++) Host.RunFrame(0.2f);
        Assert.Equal(0f, sprite.alpha);
        Assert.False(tw.enabled);
        Assert.Equal(1, finished);
        Assert.Same(tw, TweenAlpha.Begin(go, 0.5f, 1f));
        Assert.Equal(0f, tw.from);
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void TableOrdersActiveChildrenByName()
    {
        GameObject go = new GameObject("NguiTable");
        UITable table = go.AddComponent<UITable>();
        table.columns = 1;
        foreach (string name in new[] { "00000010", "00000009", "hidden" })
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(go.transform, false);
            child.AddComponent<UILabel>().height = 30;
            child.SetActive(name != "hidden");
        }
        bool called = false;
        table.onReposition = () => called = true;
        table.Reposition();
        Assert.True(called);
        Assert.Equal(-15f, go.transform.Find("00000009").localPosition.y);
        Assert.Equal(-45f, go.transform.Find("00000010").localPosition.y);
        Object.DestroyImmediate(go);
    }
}
